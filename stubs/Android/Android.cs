// Stand-in for the Android host that the app names, and for Xamarin.Forms' Android platform:
// the device (stubs/Device) creates the launcher activity, which loads the app.
using System;
using System.CodeDom.Compiler;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.OS;

namespace Android.Content
{
    public class Context
    {
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public bool MainLauncher { get; set; }
        public Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Activity : Context
    {
        /// <summary>What the system does to start the activity.</summary>
        public void Create(Bundle savedInstanceState)
        {
            Runtime.ResourceIdManager.UpdateIdValues();
            OnCreate(savedInstanceState);
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        static bool updated;

        /// <summary>Gives the libraries' resource ids the app's values, once: the app's generated Resource.UpdateIdValues does it.</summary>
        public static void UpdateIdValues()
        {
            if (updated)
                return;
            updated = true;
            var update = AppDomain.CurrentDomain.GetAssemblies()
                .Select(assembly => assembly.GetType(assembly.GetName().Name + ".Resource"))
                .Where(type => type?.GetCustomAttribute<GeneratedCodeAttribute>() != null)
                .Select(type => type.GetMethod("UpdateIdValues", BindingFlags.Public | BindingFlags.Static))
                .FirstOrDefault(method => method != null);
            update?.Invoke(null, null);
        }
    }
}

namespace Java.Lang
{
    public class Object
    {
    }
}

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static Context Context { get; private set; }

        /// <summary>
        /// Only records the activity as Context, whereas Xamarin.Forms' Init also sets up the
        /// Android platform before any page can be shown.
        /// </summary>
        public static void Init(Context activity, Bundle bundle) => Context = activity;
    }
}

namespace Xamarin.Forms.Platform
{
    public static class Resource
    {
        public static class String
        {
            public static int ApplicationName;
            public static int Hello;
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsApplicationActivity : global::Android.App.Activity
    {
        /// <summary>
        /// Only sets Application.Current, whereas Xamarin.Forms also builds and shows the native
        /// views of the application's MainPage.
        /// </summary>
        protected void LoadApplication(Application application) => Application.Current = application;
    }
}
