/*
 * Calls the card server's HTTP API to check a login, look up customers and transactions, and post
 * new cards, reloads, redemptions and reward points. Every request goes through Send, which joins
 * GlobalVariables.BaseUrl and the path, adds the APISecretCode header and sends any body as JSON,
 * on one static HttpClient shared by all calls. Lookups go through GetList and answer null on any
 * failure. Posts go through Submit and answer the server's text or a "Request failed" message.
 * BaseUrl and the stored code are read from GlobalVariables at each call, except that
 * UserValidation passes its own code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using Card.Models;

namespace Card.Helpers
{
    /// <summary>
    /// Client of the card service provider's API at GlobalVariables.BaseUrl; it never throws to the pages.
    /// </summary>
    public class DomainService
    {
        /// <summary>
        /// Shared by every instance and call; Send uses the synchronous HttpClient.Send, so each
        /// call blocks its thread until the response arrives.
        /// </summary>
        static readonly HttpClient client = new HttpClient();

        public bool UserValidation(string apiSecretCode)
        {
            try
            {
                // Any 2xx answer to GET /api/user counts as a valid code; a server that can't be
                // reached throws inside Send, and the catch turns that into false.
                return Send(HttpMethod.Get, "/api/user", null, apiSecretCode).IsSuccessStatusCode;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public List<CustomerDTO> GetCustomerByCardId(string cardId)
        {
            // EscapeDataString stops characters in the card id from breaking the query: "a&b" goes
            // out as "a%26b".
            return GetList<CustomerDTO>("/api/customers?cardId=" + Uri.EscapeDataString(cardId));
        }

        public List<CustomerDTO> GetCustomerByPhone(string phone)
        {
            return GetList<CustomerDTO>("/api/customers?phone=" + Uri.EscapeDataString(phone));
        }

        public List<TransactionDTO> GetTransactionsByCardId(string cardId)
        {
            return GetList<TransactionDTO>("/api/transactions?cardId=" + Uri.EscapeDataString(cardId));
        }

        public string SubmitNewCustomer(CustomerDTO customer)
        {
            return Submit("/api/customers", customer);
        }

        public string SubmitReload(TransactionDTO transaction)
        {
            return Submit("/api/reload", transaction);
        }

        public string SubmitRedeem(TransactionDTO transaction)
        {
            return Submit("/api/redeem", transaction);
        }

        public string SubmitRewardPoints(TransactionDTO transaction)
        {
            return Submit("/api/rewardpoints", transaction);
        }

        static List<T> GetList<T>(string path)
        {
            try
            {
                // EnsureSuccessStatusCode throws on a non-2xx status, so a 401 for an unknown code
                // lands in the catch and the caller gets null, not an empty list.
                var response = Send(HttpMethod.Get, path, null, GlobalVariables.APISecretCode).EnsureSuccessStatusCode();
                // System.Text.Json matches property names case-sensitively by default, so the
                // server's JSON keys must match the DTOs' Pascal-case names.
                return JsonSerializer.Deserialize<List<T>>(response.Content.ReadAsStream());
            }
            catch (Exception)
            {
                return null;
            }
        }

        static string Submit(string path, object body)
        {
            try
            {
                var response = Send(HttpMethod.Post, path, body, GlobalVariables.APISecretCode);
                // The body is read before the status is checked, so the caller gets the server's
                // explanation of a refusal as well as its success message.
                string text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
                // A 409 with the body "Card # 12 is already in use" becomes "Request failed: 409
                // Conflict. Card # 12 is already in use".
                return response.IsSuccessStatusCode ? text
                    : string.Format("Request failed: {0} {1}. {2}", (int)response.StatusCode, response.ReasonPhrase, text);
            }
            catch (Exception ex)
            {
                // This covers failures with no response at all, such as no server listening; the
                // tests recognise a failure by this prefix.
                return "Request failed: " + ex.Message;
            }
        }

        static HttpResponseMessage Send(HttpMethod method, string path, object body, string apiSecretCode)
        {
            var request = new HttpRequestMessage(method, GlobalVariables.BaseUrl + path);
            // The header goes on every request, including /api/user, where the caller's code is
            // used in place of the stored one.
            request.Headers.TryAddWithoutValidation("APISecretCode", apiSecretCode);
            // GETs pass a null body and so carry no content; posts send the DTO as UTF-8 JSON.
            if (body != null)
                request.Content = new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json");
            return client.Send(request);
        }
    }
}
