using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Card.Helpers;
using Device;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using Xunit;

namespace Card.Tests
{
    /// <summary>
    /// The app started from MainActivity on the device stand-in, with HOME a fresh folder whose
    /// Documents/setting.txt points at a server stand-in of its own on loopback.
    /// </summary>
    public sealed class Session : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, so sessions never collide.
        /// </summary>
        readonly WebApplication server = CardServer.CardServer.Create(new[] { "--urls", "http://127.0.0.1:0" });
        readonly StringWriter output = new StringWriter();
        readonly string home = Directory.CreateTempSubdirectory().FullName;
        readonly Phone phone;

        public Session(string actionSheetAnswers = "")
        {
            server.Start();
            // Urls holds the real port only after Start.
            Url = server.Urls.First();
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            SettingFile = Path.Combine(home, "Documents", "setting.txt");
            File.WriteAllText(SettingFile, Url);
            // The app reads Documents/setting.txt under HOME, so it must be set before Launch.
            Environment.SetEnvironmentVariable("HOME", home);
            Environment.SetEnvironmentVariable("CAMERA_IMAGE", null);
            GlobalVariables.APISecretCode = null; // a new start of the app knows no user yet
            // The reader supplies the answers to action sheets. Empty means none.
            phone = new Phone(new StringReader(actionSheetAnswers), output);
            phone.Launch();
            Screen = output.ToString();
        }

        public string Url { get; }
        public string SettingFile { get; }

        /// <summary>What the last step printed: its dialogs, then the page.</summary>
        public string Screen { get; private set; }

        public string Step(string line)
        {
            // Screen keeps only what this step appends, measured from the buffer's length before
            // it.
            int start = output.GetStringBuilder().Length;
            phone.Do(line);
            return Screen = output.ToString().Substring(start);
        }

        public string Tap(string button) => Step(Number(button));

        public string Type(string entry, string text) => Step(Number(entry) + " " + text);

        string Number(string control)
        {
            // A control prints as "[n] Label" or "[n] Label: value". The label must end there, so
            // "Card" does not match "Card #". The first match wins.
            var match = Regex.Match(Screen, @"^\[(\d+)\] " + Regex.Escape(control) + "(:|$)", RegexOptions.Multiline);
            Assert.True(match.Success, control + " is not on the screen:\n" + Screen);
            return match.Groups[1].Value;
        }

        /// <summary>Posts the server's registration form, as its web page does.</summary>
        public HttpResponseMessage Register(string username, string password)
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { ["username"] = username, ["password"] = password });
            return new HttpClient().PostAsync(Url + "/Account/Register", form).Result;
        }

        /// <summary>A session whose user "ann" has registered and logged in: MENU shows.</summary>
        public static Session LoggedIn()
        {
            var session = new Session();
            session.Register("ann", "secret");
            session.LogIn();
            return session;
        }

        public string LogIn(string username = "ann", string password = "secret")
        {
            Tap("CONTINUE");
            Type("Username", username);
            Type("Password", password);
            return Tap("LOGIN");
        }

        /// <summary>Issues a card from NEW CARD and answers its card #.</summary>
        public string IssueCard(string first, string last, string phoneNumber, string cardNumber = "")
        {
            Tap("NEW CARD");
            Type("Swipe card, enter # or leave empty", cardNumber);
            Type("First name", first);
            Type("Last name", last);
            Type("Phone", phoneNumber);
            // Empty when the submission failed, since the group then matches nothing.
            return Regex.Match(Tap("SUBMIT NEW CARD"), @"New card # (\d+)").Groups[1].Value;
        }

        /// <summary>Fills card # and amount on one of the card pages of MENU and submits them.</summary>
        public string Transact(string menuButton, string amountEntry, string submitButton, string cardNumber, string amount)
        {
            Tap(menuButton);
            Type("Swipe card or Scan", cardNumber);
            Type(amountEntry, amount);
            // The lowercased button text is what the transaction list is checked for.
            Type("Description", menuButton.ToLowerInvariant());
            return Tap(submitButton);
        }

        /// <summary>
        /// Afterwards, requests to Url get no answer, as when the provider is down.
        /// </summary>
        public void StopServer() => server.StopAsync().Wait();

        public void Dispose()
        {
            server.DisposeAsync().AsTask().Wait();
            // Deletes the temporary HOME together with its setting.txt.
            Directory.Delete(home, true);
        }
    }
}
