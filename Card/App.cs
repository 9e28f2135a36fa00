/*
 * Starts the app with MainPage as the root of a NavigationPage.
 */
using Card.ContentPages;
using Xamarin.Forms;

namespace Card
{
    public class App : Application
    {
        public App()
        {
            MainPage = new NavigationPage(new MainPage());
        }
    }
}
