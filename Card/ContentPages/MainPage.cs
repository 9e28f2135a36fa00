/*
 * Home page with a logout button and a continue button. Continue goes to LoginPage when
 * GlobalVariables.APISecretCode is null or empty and to MenuPage otherwise. Logout empties the
 * stored setting file and clears that code, so the next continue leads to login.
 */
using Card.Helpers;
using Card.Interfaces;
using Xamarin.Forms;

namespace Card.ContentPages
{
    public class MainPage : ContentPage
    {
        readonly ILocalFileStorage localStorage;
        public MainPage()
        {
            this.Title = "HOME";

            // Needs a registered platform implementation, because the logout handler calls it
            // directly.
            localStorage = DependencyService.Get<ILocalFileStorage>();

            var LogoutButton = new Button()
            {
                Text = " LOGOUT ",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start
            };
            LogoutButton.Clicked += (sender, e) => {

                // Writes an empty string to setting.txt instead of deleting the file. The user
                // stays on this page.
                localStorage.SaveText("setting.txt", string.Empty);
                GlobalVariables.APISecretCode = null;
                
            };


            var CustomerButton = new Button()
            {
                Text = "CONTINUE",
                Font = Font.SystemFontOfSize(NamedSize.Medium),
                TextColor = Color.White,
                BackgroundColor = Color.FromRgb(26, 111, 202),                
                HeightRequest = 100,
                WidthRequest = 400,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            CustomerButton.Clicked += (sender, e) => {

                // Null and empty both count as logged out.
                if(string.IsNullOrEmpty(GlobalVariables.APISecretCode))
                {
                    Navigation.PushAsync(new LoginPage());
                }
                else
                {
                    Navigation.PushAsync(new MenuPage());
                }
                
            };

            var welcomestack = new StackLayout
            {
                Children = 
                {
                    LogoutButton,
                    new Label {
                        Text = " REWARD CARD SYSTEM ",
                        Font = Font.SystemFontOfSize(50),
                        HorizontalOptions = LayoutOptions.Center,
                        VerticalOptions = LayoutOptions.CenterAndExpand

                    },
                    CustomerButton,

                }
            };

            this.Content = welcomestack;
        }
    }
}
