/*
 * Derives the API secret code from a username and password, so the same pair always gives the same
 * 44-character Base64 string.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Card.Helpers
{
    public static class Utilities
    {
        /// <summary>Base64 of the SHA-256 of "username:password".</summary>
        public static string GetApiSecretCode(string username, string password)
        {
            return Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(username + ":" + password)));
        }
    }
}
