// Stand-in for the card service provider's server, in memory: accounts, customers, cards, balances,
// points and transactions, by the API that the app's DomainService calls.
using Card.Helpers;
using Card.Models;

namespace CardServer
{
    public static class CardServer
    {
        const string RegisterForm = "<form method='post'><input name='username' placeholder='Username'>"
            + "<input name='password' type='password' placeholder='Password'><button>Register</button></form>";

        public static void Main(string[] args) => Create(args).Run();

        /// <summary>The server on http://127.0.0.1:5080, or on what --urls says.</summary>
        public static WebApplication Create(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.WebHost.UseUrls(builder.Configuration["urls"] ?? "http://127.0.0.1:5080");
            builder.Services.ConfigureHttpJsonOptions(options => options.SerializerOptions.PropertyNamingPolicy = null);
            var app = builder.Build();

            var accounts = new Dictionary<string, string>(); // username: APISecretCode
            var customers = new List<CustomerDTO>();
            var transactions = new List<TransactionDTO>();

            app.MapGet("/Account/Register", () => Results.Content("<h1>Register</h1>" + RegisterForm, "text/html"));
            app.MapPost("/Account/Register", async (HttpRequest request) =>
            {
                var form = await request.ReadFormAsync();
                string username = form["username"].ToString();
                lock (accounts)
                {
                    if (accounts.ContainsKey(username))
                        return Results.Content("<p>That username is taken.</p>" + RegisterForm, "text/html", statusCode: 409);
                    accounts[username] = Utilities.GetApiSecretCode(username, form["password"]);
                }
                return Results.Content("<p>Your account is registered: log in from the app.</p>", "text/html");
            });

            var api = app.MapGroup("/api").AddEndpointFilter(async (context, next) =>
            {
                bool known;
                lock (accounts)
                    known = accounts.ContainsValue(context.HttpContext.Request.Headers["APISecretCode"].ToString());
                return known ? await next(context) : Results.Unauthorized();
            });

            api.MapGet("/user", () => Results.Ok());

            api.MapGet("/customers", (string? cardId, string? phone) =>
            {
                lock (customers)
                    return customers.Where(c => cardId != null ? c.AccountNumber == cardId : c.Phone == phone).ToList();
            });

            api.MapGet("/transactions", (string cardId) =>
            {
                lock (customers)
                    return transactions.Where(t => t.CardId == cardId).ToList();
            });

            api.MapPost("/customers", (CustomerDTO customer) =>
            {
                lock (customers)
                {
                    if (string.IsNullOrEmpty(customer.AccountNumber))
                        do customer.AccountNumber = Random.Shared.NextInt64(1_000_000_000_000_000, 10_000_000_000_000_000).ToString();
                        while (customers.Any(c => c.AccountNumber == customer.AccountNumber));
                    else if (customer.AccountNumber.Length != 16 || !customer.AccountNumber.All(char.IsAsciiDigit))
                        return Results.Text($"Card # {customer.AccountNumber} is not 16 digits", statusCode: 400);
                    else if (customers.Any(c => c.AccountNumber == customer.AccountNumber))
                        return Results.Text($"Card # {customer.AccountNumber} is already in use", statusCode: 409);
                    customer.Balance = 0;
                    customer.Point = 0;
                    customers.Add(customer);
                    return Results.Text($"New card # {customer.AccountNumber} issued to {customer.FirstName} {customer.LastName}");
                }
            });

            // Each names a card that must exist, records the transaction and answers the card's new balance or points.
            IResult Transact(TransactionDTO transaction, decimal amount, Func<CustomerDTO, string> apply)
            {
                lock (customers)
                {
                    var card = customers.Find(c => c.AccountNumber == transaction.CardId);
                    if (card == null)
                        return Results.Text($"Card # {transaction.CardId} not found", statusCode: 404);
                    if (card.Balance + amount < 0)
                        return Results.Text($"Refused: the balance of card # {card.AccountNumber} is only {card.Balance:0.00}", statusCode: 409);
                    transactions.Add(new TransactionDTO
                    {
                        TxTime = DateTime.Now,
                        CardId = card.AccountNumber,
                        CustomerName = transaction.CustomerName,
                        Description = transaction.Description,
                        Amount = amount
                    });
                    return Results.Text(apply(card));
                }
            }

            api.MapPost("/reload", (TransactionDTO t) => Transact(t, t.Amount, card =>
            {
                card.Balance += t.Amount;
                return $"Card # {card.AccountNumber} reloaded with {t.Amount:0.00}: balance {card.Balance:0.00}";
            }));

            api.MapPost("/redeem", (TransactionDTO t) => Transact(t, -t.Amount, card =>
            {
                card.Balance -= t.Amount;
                return $"Redeemed {t.Amount:0.00} from card # {card.AccountNumber}: balance {card.Balance:0.00}";
            }));

            api.MapPost("/rewardpoints", (TransactionDTO t) => Transact(t, t.Amount, card =>
            {
                int points = (int)Math.Floor(t.Amount);
                card.Point += points;
                return $"Card # {card.AccountNumber} earned {points} points: {card.Point} points";
            }));

            return app;
        }
    }
}
