// Stand-in for the phone: launches the app's MainLauncher activity as Android does, shows the current
// page as text after each step, and takes the user's taps and typing, one line a step.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Xamarin.Forms;

namespace Device
{
    public class Phone
    {
        readonly TextReader input;
        readonly TextWriter output;
        readonly List<View> controls = new List<View>();

        public Phone(TextReader input, TextWriter output)
        {
            this.input = input;
            this.output = output;
            Page.ShowDialog = ShowDialog;
        }

        public static void Main()
        {
            new Phone(Console.In, Console.Out).Run();
        }

        public void Run()
        {
            Launch();
            string line;
            while ((line = input.ReadLine()) != null && line.Trim() != "quit")
                Do(line);
        }

        /// <summary>Starts the activity of Card.Droid that is marked MainLauncher = true.</summary>
        public void Launch()
        {
            // Picks the first type marked MainLauncher by reflection, unlike Android, which starts
            // the launcher named in the manifest that the attribute produces.
            var launcher = Assembly.Load("Card.Droid").GetTypes()
                .First(type => type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            ((Activity)Activator.CreateInstance(launcher)).Create(null);
            Show();
        }

        /// <summary>One step: "n" taps button n, "n text" types into entry n, "back" goes back.</summary>
        public void Do(string line)
        {
            var words = line.Trim().Split(' ', 2);
            var navigation = (NavigationPage)Application.Current.MainPage;
            if (words[0] == "back")
                navigation.PopAsync();
            else if (int.TryParse(words[0], out int n) && n >= 1 && n <= controls.Count)
            {
                if (controls[n - 1] is Entry entry)
                    entry.Text = words.Length > 1 ? words[1] : string.Empty;
                else
                    ((Button)controls[n - 1]).SendClicked();
            }
            else if (words[0] != string.Empty)
                output.WriteLine("?? " + line);
            Show();
        }

        string ShowDialog(string title, string message, string[] buttons)
        {
            // An alert with a message is answered at once with its one button and reads no input,
            // whereas a real device keeps it open until the user taps.
            if (message != null)
            {
                output.WriteLine("** {0}: {1} [{2}]", title, message, buttons[0]);
                return buttons[0];
            }
            output.WriteLine("** " + title);
            for (int i = 0; i < buttons.Length; i++)
                output.WriteLine("   {0}. {1}", i + 1, buttons[i]);
            string answer = input.ReadLine()?.Trim();
            return int.TryParse(answer, out int n) && n >= 1 && n <= buttons.Length ? buttons[n - 1]
                : buttons.FirstOrDefault(button => button == answer) ?? buttons.Last();
        }

        void Show()
        {
            controls.Clear();
            output.WriteLine();
            Show(((NavigationPage)Application.Current.MainPage).CurrentPage);
        }

        void Show(Page page)
        {
            output.WriteLine("== {0} ==", page.Title);
            if (page is CarouselPage carousel)
                carousel.Children.ToList().ForEach(Show);
            else
                Show(((ContentPage)page).Content);
        }

        void Show(View view)
        {
            switch (view)
            {
                case Label label when !string.IsNullOrEmpty(label.Text):
                    output.WriteLine(label.Text);
                    break;
                case Entry entry:
                    controls.Add(entry);
                    string text = entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text;
                    output.WriteLine("[{0}] {1}: {2}", controls.Count, entry.Placeholder, text);
                    break;
                case Button button:
                    controls.Add(button);
                    output.WriteLine("[{0}] {1}", controls.Count, button.Text.Trim());
                    break;
                case WebView web:
                    output.WriteLine("web page: " + ((UrlWebViewSource)web.Source).Url);
                    break;
                case ScrollView scroll:
                    Show(scroll.Content);
                    break;
                case ContentView content:
                    Show(content.Content);
                    break;
                case StackLayout stack:
                    foreach (var child in stack.Children)
                        Show(child);
                    break;
            }
        }
    }
}
