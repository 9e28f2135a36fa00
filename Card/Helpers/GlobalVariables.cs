namespace Card.Helpers
{
    public static class GlobalVariables
    {
        /// <summary>The logged-in user's code, sent with every API request.</summary>
        public static string APISecretCode { get; set; }

        /// <summary>The card service provider's server.</summary>
        public static string BaseUrl { get; set; }

        /// <summary>
        /// With BaseUrl null this is just the path; a trailing slash on BaseUrl gives "//".
        /// </summary>
        public static string RegistrationUrl => BaseUrl + "/Account/Register";
    }
}
