// Stand-in for Xamarin.Forms' core: only the types and members that the app's pages use.
// Properties hold their values; the platform (stubs/Device) shows the pages and taps the buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public class Application
    {
        public static Application Current { get; set; }

        public Page MainPage { get; set; }
    }

    public interface INavigation
    {
        Task PushAsync(Page page);

        Task PopAsync();

        Task PopAsync(bool animated);
    }

    public class Page
    {
        /// <summary>The platform's dialog: title, message (null for an action sheet) and buttons; answers the button tapped.</summary>
        public static Func<string, string, string[], string> ShowDialog { get; set; }

        public string Title { get; set; }
        public Thickness Padding { get; set; }
        public INavigation Navigation { get; internal set; }

        /// <summary>
        /// The returned task is already complete, whereas Xamarin.Forms completes it only when the
        /// alert is dismissed.
        /// </summary>
        public Task DisplayAlert(string title, string message, string cancel)
        {
            ShowDialog(title, message, new[] { cancel });
            return Task.CompletedTask;
        }

        public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
        {
            var all = buttons.Append(destruction).Append(cancel).Where(button => button != null).ToArray();
            return Task.FromResult(ShowDialog(title, null, all));
        }
    }

    public class ContentPage : Page
    {
        public View Content { get; set; }
    }

    public class CarouselPage : Page
    {
        public IList<ContentPage> Children { get; } = new List<ContentPage>();
    }

    public class NavigationPage : Page, INavigation
    {
        readonly Stack<Page> stack = new Stack<Page>();

        public NavigationPage(Page root)
        {
            Navigation = this;
            PushAsync(root);
        }

        public Page CurrentPage => stack.Peek();

        public Task PushAsync(Page page)
        {
            page.Navigation = this;
            stack.Push(page);
            return Task.CompletedTask;
        }

        public Task PopAsync() => PopAsync(true);

        public Task PopAsync(bool animated)
        {
            if (stack.Count > 1)
                stack.Pop();
            return Task.CompletedTask;
        }
    }

    public static class DependencyService
    {
        static readonly Dictionary<Type, object> created = new Dictionary<Type, object>();

        public static T Get<T>() where T : class
        {
            if (!created.TryGetValue(typeof(T), out var service))
            {
                var implementation = AppDomain.CurrentDomain.GetAssemblies()
                    .SelectMany(assembly => assembly.GetCustomAttributes<DependencyAttribute>())
                    .Select(dependency => dependency.Implementor)
                    .FirstOrDefault(type => typeof(T).IsAssignableFrom(type));
                created[typeof(T)] = service = implementation == null ? null : Activator.CreateInstance(implementation);
            }
            return (T)service;
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class DependencyAttribute : Attribute
    {
        public DependencyAttribute(Type implementorType) => Implementor = implementorType;

        public Type Implementor { get; }
    }

    public static class Device
    {
        /// <summary>
        /// Always gives the Android value, whereas Xamarin.Forms picks the value for the platform
        /// it runs on.
        /// </summary>
        public static T OnPlatform<T>(T iOS, T Android, T WinPhone) => Android;
    }

    public class View
    {
        public double HeightRequest { get; set; }
        public double WidthRequest { get; set; }
        public Color BackgroundColor { get; set; }
        public LayoutOptions HorizontalOptions { get; set; }
        public LayoutOptions VerticalOptions { get; set; }
    }

    public class Label : View
    {
        public string Text { get; set; }
        public Font Font { get; set; }
    }

    public class Entry : View
    {
        public string Text { get; set; }
        public string Placeholder { get; set; }
        public bool IsPassword { get; set; }
    }

    public class Button : View
    {
        public string Text { get; set; }
        public Font Font { get; set; }
        public Color TextColor { get; set; }
        public double BorderWidth { get; set; }

        public event EventHandler Clicked;

        public void SendClicked() => Clicked?.Invoke(this, EventArgs.Empty);
    }

    public class WebView : View
    {
        public WebViewSource Source { get; set; }
    }

    public class WebViewSource
    {
    }

    public class UrlWebViewSource : WebViewSource
    {
        public string Url { get; set; }
    }

    public class Layout : View
    {
        public Thickness Padding { get; set; }
    }

    public class ScrollView : Layout
    {
        public View Content { get; set; }
    }

    public class ContentView : Layout
    {
        public View Content { get; set; }
    }

    public class StackLayout : Layout
    {
        public StackOrientation Orientation { get; set; }
        public IList<View> Children { get; } = new List<View>();
    }

    public enum StackOrientation { Vertical, Horizontal }

    public enum NamedSize { Small, Medium }

    public struct LayoutOptions
    {
        /// <summary>
        /// All five are default values here, so they compare equal, unlike Xamarin.Forms, where
        /// each has its own alignment and expand flag.
        /// </summary>
        public static readonly LayoutOptions Start, Center, End, CenterAndExpand, FillAndExpand;
    }

    public struct Thickness
    {
        /// <summary>
        /// Ignores all four sides, unlike Xamarin.Forms, which stores them.
        /// </summary>
        public Thickness(double left, double top, double right, double bottom)
        {
        }
    }

    public struct Color
    {
        public static readonly Color White;

        /// <summary>
        /// Ignores the three components and gives a default Color, unlike Xamarin.Forms.
        /// </summary>
        public static Color FromRgb(int r, int g, int b) => new Color();
    }

    public struct Font
    {
        /// <summary>
        /// Both overloads ignore the size, unlike Xamarin.Forms.
        /// </summary>
        public static Font SystemFontOfSize(NamedSize size) => new Font();

        public static Font SystemFontOfSize(double size) => new Font();
    }
}
