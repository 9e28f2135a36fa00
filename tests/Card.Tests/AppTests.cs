/*
 * Runs the app end to end through Session. Each test starts a fresh app and card server, taps
 * buttons and types into entries by their on-screen labels, and asserts on the text each step
 * printed. Most tests start from Session.LoggedIn, so the user ann is registered and MENU is
 * showing. Some tests call DomainService directly to check what the server holds or how a failed
 * request is answered, and these rely on the static GlobalVariables.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Card.Helpers;
using Card.Models;
using Xunit;

namespace Card.Tests
{
    public class AppTests
    {
        /// <summary>
        /// This is sixteen digits, so the server accepts it as a typed card number; data/card.png
        /// must encode this same value for the scan test.
        /// </summary>
        const string Card = "4000123412341234";

        [Fact]
        public void Start_ShowsHome_AndContinueOpensLoginWhenNobodyIsLoggedIn()
        {
            using var session = new Session();
            Assert.Contains("== HOME ==", session.Screen);
            // Session clears GlobalVariables.APISecretCode, so the app starts with nobody logged
            // in.
            Assert.Contains("== LOGIN ==", session.Tap("CONTINUE"));
        }

        [Fact]
        public void Scan_FillsTheCardEntryWithTheCodeTheCameraSees()
        {
            using var session = Session.LoggedIn();
            session.Tap("CUSTOMER INFO");

            // Session clears CAMERA_IMAGE, so the scanner finds no frame, no dialog reports a code
            // and the entry stays empty.
            Assert.DoesNotContain("Code Scanned", session.Tap("SCAN"));
            Assert.Contains("Scan card or Enter phone #: \n", session.Screen);

            // Points the scanner at a picture in the test output folder; the code in that picture
            // must equal Card for the asserts below to hold.
            Environment.SetEnvironmentVariable("CAMERA_IMAGE", Path.Combine(AppContext.BaseDirectory, "data", "card.png"));
            Assert.Contains("** Code Scanned:  Card # : " + Card + " [OK]", session.Tap("SCAN"));
            Assert.Contains("Scan card or Enter phone #: " + Card, session.Screen);
        }

        [Fact]
        public void Login_WithARegisteredAccount_OpensMenu()
        {
            using var session = new Session();
            // The account is registered by posting the server's form directly, not through the
            // app's pages.
            session.Register("ann", "secret");
            string screen = session.LogIn();
            Assert.Contains("** Logging in...", screen);
            Assert.Contains("** Success", screen);
            Assert.Contains("== MENU ==", screen);
        }

        [Fact]
        public void Register_AsksForTheProvider_SavesIt_AndShowsItsRegistrationPage()
        {
            // The argument is the answer the phone gives when an action sheet asks it to choose,
            // here the service provider.
            using var session = new Session("Prepaid Balance Hub");
            // With the setting file gone the app knows no provider, so Register has to ask for
            // one.
            File.Delete(session.SettingFile);
            session.Tap("CONTINUE");
            string screen = session.Tap("Register");
            Assert.Contains("** Select Service Provider", screen);
            Assert.Contains("web page: https://www.prepaidbalance.example/Account/Register", screen);
            // setting.txt holds only the chosen provider's base URL, with no trailing newline.
            Assert.Equal("https://www.prepaidbalance.example", File.ReadAllText(session.SettingFile));
        }

        [Fact]
        public void Logout_ForgetsTheUserAndTheProvider()
        {
            using var session = Session.LoggedIn();
            // Goes back one page from MENU to reach the LOGOUT button.
            session.Step("back");
            session.Tap("LOGOUT");
            // Logout empties setting.txt rather than deleting it, so the provider's URL is
            // forgotten.
            Assert.Equal(string.Empty, File.ReadAllText(session.SettingFile));
            Assert.Contains("== LOGIN ==", session.Tap("CONTINUE"));
        }

        [Fact]
        public void NewCard_IssuesTheTypedCardNumber_OrANewOneWhenLeftEmpty()
        {
            using var session = Session.LoggedIn();
            // IssueCard answers the number parsed from the success dialog, so equality shows the
            // typed number was kept.
            Assert.Equal(Card, session.IssueCard("Ann", "Lee", "555-0100", Card));
            Assert.Contains("** Successfully Submitted: New card # " + Card + " issued to Ann Lee [close]", session.Screen);
            Assert.Contains("== MENU ==", session.Screen);

            // An empty card entry asks the server to pick the number, and the result must still be
            // 16 digits.
            Assert.Matches("^[0-9]{16}$", session.IssueCard("Bob", "Lee", "555-0100"));
        }

        [Fact]
        public void Reload_AddsToTheBalance()
        {
            using var session = Session.LoggedIn();
            string card = session.IssueCard("Ann", "Lee", "555-0100");
            string screen = session.Transact("RELOAD CARD", "Reload amount", "SUBMIT RELOAD", card, "50");
            Assert.Contains("** Transaction Status: Card # " + card + " reloaded with 50.00: balance 50.00 [OK]", screen);
            Assert.Contains("== MENU ==", screen);
        }

        [Fact]
        public void Redeem_TakesFromTheBalance()
        {
            using var session = Session.LoggedIn();
            string card = session.IssueCard("Ann", "Lee", "555-0100");
            session.Transact("RELOAD CARD", "Reload amount", "SUBMIT RELOAD", card, "50");
            string screen = session.Transact("REDEEM CARD", "Redeem amount", "SUBMIT REDEEM", card, "20.50");
            // 50 minus 20.50 leaves 29.50, and amounts print with two decimals.
            Assert.Contains("** Transaction Status: Redeemed 20.50 from card # " + card + ": balance 29.50 [OK]", screen);
        }

        [Fact]
        public void RewardPoints_GiveOnePointPerWholeDollar()
        {
            using var session = Session.LoggedIn();
            string card = session.IssueCard("Ann", "Lee", "555-0100");
            session.Transact("REWARD POINTS", "Purchase amount", "SUBMIT PURCHASE", card, "12.75");
            string screen = session.Transact("REWARD POINTS", "Purchase amount", "SUBMIT PURCHASE", card, "3.99");
            // 12.75 earns 12 points and 3.99 earns 3, 15 in all: the fraction of each purchase is
            // dropped, not carried into the next.
            Assert.Contains("** Transaction Status: Card # " + card + " earned 3 points: 15 points [OK]", screen);
        }

        [Fact]
        public void CustomerInfo_ListsByCardOrSharedPhone_AndViewDetailsShowsTheTransactions()
        {
            using var session = Session.LoggedIn();
            string ann = session.IssueCard("Ann", "Lee", "555-0100");
            // Both cards share one phone number, so the phone lookup below must list two
            // customers.
            string bob = session.IssueCard("Bob", "Lee", "555-0100");
            session.Transact("RELOAD CARD", "Reload amount", "SUBMIT RELOAD", ann, "50");
            session.Transact("REDEEM CARD", "Redeem amount", "SUBMIT REDEEM", ann, "20");

            session.Tap("CUSTOMER INFO");
            session.Type("Scan card or Enter phone #", ann);
            string screen = session.Tap("GET CUSTOMER INFO");
            // 50 reloaded minus 20 redeemed leaves 30.00, and \D* allows a currency sign before
            // the number; Point stays 0 because no purchase was recorded.
            Assert.Matches(@" Card #: " + ann + @" \n Customer: Ann Lee\n Phone: 555-0100\n Email: \n Point: 0\n Balance: \D*30\.00", screen);
            // A lookup by card number lists only that card, not the other card on the same phone.
            Assert.DoesNotContain(bob, screen);

            session.Step("back");
            session.Tap("CUSTOMER INFO");
            session.Type("Scan card or Enter phone #", "555-0100");
            screen = session.Tap("GET CUSTOMER INFO");
            Assert.Contains("Card #: " + ann, screen);
            Assert.Contains("Card #: " + bob, screen);

            // Both of ann's transactions appear, reload before redeem, each with the description
            // Session typed, which is the lower-cased menu button.
            screen = session.Tap("View Details");
            Assert.Contains("== TRANSACTIONS ==", screen);
            Assert.Matches(@"Card #: " + ann + @" \n Customer: \n Description: reload card\n Amount: \D*50\.00[\s\S]*Description: redeem card\n Amount: \D*20\.00", screen);
        }

        [Fact]
        public void Login_Fails_OnAWrongPassword_AndWithNoServerAnswering()
        {
            using var session = new Session();
            session.Register("ann", "secret");
            // A wrong password derives a different secret code, which the server has no account
            // for.
            Assert.Contains("** Login Failed", session.LogIn("ann", "wrong"));
            // With the server stopped the login request throws, yet the app still reports the
            // failure and stays on LOGIN.
            session.StopServer();
            string screen = session.Tap("LOGIN");
            Assert.Contains("** Login Failed", screen);
            Assert.Contains("== LOGIN ==", screen);
        }

        [Fact]
        public async Task Register_RefusesATakenUsername()
        {
            using var session = new Session();
            // The GET serves the form that registration then posts.
            Assert.Contains("name='username'", await new HttpClient().GetStringAsync(session.Url + "/Account/Register"));
            Assert.Equal(HttpStatusCode.OK, session.Register("ann", "secret").StatusCode);
            Assert.Equal(HttpStatusCode.Conflict, session.Register("ann", "other").StatusCode);
            // The refused second registration kept the first password, so ann can't log in with
            // the second one.
            Assert.Contains("** Login Failed", session.LogIn("ann", "other"));
        }

        [Fact]
        public void NewCard_RefusesACardNumberInUseOrNotOf16Digits()
        {
            using var session = Session.LoggedIn();
            session.IssueCard("Ann", "Lee", "555-0100", Card);
            // A refused submission leaves no card number in the dialog, so IssueCard answers
            // empty.
            Assert.Equal(string.Empty, session.IssueCard("Bob", "Lee", "555-0100", Card));
            // The dialog shows Submit's failure text: the status, then the server's reason.
            Assert.Contains("** Submission Failed: Request failed: 409 Conflict. Card # " + Card + " is already in use Please try again", session.Screen);
            Assert.Contains("== NEW CARD ==", session.Screen);

            session.Step("back");
            // Five digits are refused with a 400 before any check for a duplicate.
            Assert.Equal(string.Empty, session.IssueCard("Bob", "Lee", "555-0100", "12345"));
            Assert.Contains("** Submission Failed", session.Screen);
        }

        [Fact]
        public void Redeem_OverTheBalance_IsRefusedAndChangesNothing()
        {
            using var session = Session.LoggedIn();
            string card = session.IssueCard("Ann", "Lee", "555-0100");
            session.Transact("RELOAD CARD", "Reload amount", "SUBMIT RELOAD", card, "10");
            string screen = session.Transact("REDEEM CARD", "Redeem amount", "SUBMIT REDEEM", card, "25");
            // Redeeming 25 from a balance of 10 would leave -15, so the server refuses.
            Assert.Contains("** Transaction Status: Request failed: 409 Conflict. Refused", screen);

            var service = new DomainService();
            // The balance is still 10 and only the reload is recorded; this DomainService relies
            // on the BaseUrl and code that the app set at login.
            Assert.Equal(10m, service.GetCustomerByCardId(card)[0].Balance);
            Assert.Single(service.GetTransactionsByCardId(card));
        }

        [Theory]
        [InlineData("RELOAD CARD", "SUBMIT RELOAD", "Swipe card or Scan")]
        [InlineData("REDEEM CARD", "SUBMIT REDEEM", "Swipe card or Scan")]
        [InlineData("REWARD POINTS", "SUBMIT PURCHASE", "Swipe card or Scan")]
        [InlineData("CUSTOMER INFO", "GET CUSTOMER INFO", "Scan card or Enter phone #")]
        public void AMissingCardNumberOrAmount_GivesDataRequired(string menuButton, string submitButton, string cardEntry)
        {
            using var session = Session.LoggedIn();
            session.Tap(menuButton);
            // The first submit is made with every entry empty.
            Assert.Contains("** Data Required", session.Tap(submitButton));
            // CUSTOMER INFO has no amount entry, so only the other pages get a second try with a
            // card number but no amount.
            if (menuButton != "CUSTOMER INFO")
            {
                session.Type(cardEntry, Card);
                Assert.Contains("** Data Required", session.Tap(submitButton));
            }
        }

        [Fact]
        public void DomainService_AnswersAFailedRequestWithoutThrowing()
        {
            using var session = new Session();
            // No login happens here, so the globals are set by hand, with a code the server has no
            // account for.
            GlobalVariables.BaseUrl = session.Url;
            GlobalVariables.APISecretCode = "unknown";
            var service = new DomainService();
            // The 401 makes GetList answer null.
            Assert.Null(service.GetCustomerByPhone("555-0100"));
            // Submit puts the status first, as in "Request failed: 401 Unauthorized. ".
            Assert.StartsWith("Request failed: 401", service.SubmitReload(new TransactionDTO { CardId = Card, Amount = 1 }));

            // From here every request throws inside Send, and each method still answers with its
            // failure value.
            session.StopServer();
            Assert.False(service.UserValidation("unknown"));
            Assert.Null(service.GetTransactionsByCardId(Card));
            Assert.StartsWith("Request failed: ", service.SubmitNewCustomer(new CustomerDTO()));
        }
    }
}
