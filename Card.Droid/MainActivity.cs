using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Xamarin.Forms.Platform.Android;
using System.CodeDom.Compiler;
using Xamarin.Forms;

namespace Card.Droid
{
    [Activity(Label = "Card.Droid", Icon = "@drawable/icon", MainLauncher = true, 
              ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize)]
    public class MainActivity : FormsApplicationActivity
    {
        public MainActivity()
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Forms.Init(this, bundle);

            LoadApplication(new App());
        }
    }

[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
public class Resource {
	static Resource() {
		global::Android.Runtime.ResourceIdManager.UpdateIdValues();
	}
	
	public static void UpdateIdValues() {
		global::ZXing.Mobile.Resource.Id.contentFrame = global::Card.Droid.Resource.Id.contentFrame;
		global::ZXing.Mobile.Resource.Layout.zxingscanneractivitylayout = global::Card.Droid.Resource.Layout.zxingscanneractivitylayout;
		global::ZXing.Mobile.Resource.Layout.zxingscannerfragmentlayout = global::Card.Droid.Resource.Layout.zxingscannerfragmentlayout;
		global::Xamarin.Forms.Platform.Resource.String.ApplicationName = global::Card.Droid.Resource.String.ApplicationName;
		global::Xamarin.Forms.Platform.Resource.String.Hello = global::Card.Droid.Resource.String.Hello;
	}
	
	public class Attribute {
		
		static Attribute() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		private Attribute() {
		}
	}
	
	public class Drawable {
		
		// aapt resource value: 0x7f020000
		public const int icon = 2130837504;
		
		static Drawable() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		private Drawable() {
		}
	}
	
	public class Id {
		
		// aapt resource value: 0x7f080000
		public const int contentFrame = 2131034112;
		
		static Id() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		private Id() {
		}
	}
	
	public class Layout {
		
		// aapt resource value: 0x7f030000
		public const int zxingscanneractivitylayout = 2130903040;
		
		// aapt resource value: 0x7f030001
		public const int zxingscannerfragmentlayout = 2130903041;
		
		static Layout() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		private Layout() {
		}
	}
	
	public class String {
		
		// aapt resource value: 0x7f050001
		public const int ApplicationName = 2130968577;
		
		// aapt resource value: 0x7f050000
		public const int Hello = 2130968576;
		
		static String() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		private String() {
		}
	}
}
}
