/*
 * Builds a login screen and decides which service base address the app will use before login or
 * registration. CheckServiceDomain reuses the address saved in local file storage. If there is
 * none, it asks the user to pick a provider and saves that choice, so GlobalVariables.BaseUrl is
 * set either way. Login then derives an API secret from the credentials and checks it through
 * DomainService, storing the secret globally only when the check passes. Register swaps the whole
 * page content for a web view, and the login form is not rebuilt on this page instance.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;

using Card.Interfaces;
using Card.Helpers;

namespace Card.ContentPages
{
	public class LoginPage:ContentPage
	{
		/// <summary>
		/// Resolved once in the constructor and used by CheckServiceDomain to read and save the
		/// chosen base address.
		/// </summary>
		private readonly ILocalFileStorage localStorage;
		public LoginPage()
		{
			Title = "LOGIN";
			localStorage = DependencyService.Get<ILocalFileStorage>();
			LoginContent();
		}

		protected void LoginContent()
		{
			Title = "LOGIN";
			// Holds no text; its 40-unit height only adds space above the entries.
			Label titleLabel = new Label(){HeightRequest = 40};
			Entry UserNameEntry = new Entry
			{
				Placeholder = "Username",
				WidthRequest = 400,
				HeightRequest = 50,
				HorizontalOptions = LayoutOptions.Center
			};
			Entry PasswordEntry = new Entry
			{
				Placeholder = "Password",
				IsPassword = true,
				WidthRequest = 400,
				HeightRequest = 50,
				HorizontalOptions = LayoutOptions.Center
			};
			Button signUpButton = new Button
			{
				Text = "Register",
				Font = Font.SystemFontOfSize(NamedSize.Small),
				TextColor = Color.White,
				HeightRequest = 50,
				BackgroundColor = Color.FromRgb(93, 193, 125),
				VerticalOptions = LayoutOptions.Start,
				WidthRequest = 120
			};
			signUpButton.Clicked += async (object sender, EventArgs e) =>
			{
				Title = "ACCOUNT REGISTRATION";
				// Awaited before the web view is built, so the provider choice is made and stored
				// before the registration address is read.
				await CheckServiceDomain();

				var registerView = new WebView()
				{
					Source = new UrlWebViewSource()
					{
						Url = GlobalVariables.RegistrationUrl
					},
					VerticalOptions = LayoutOptions.FillAndExpand
				};

				// Device.OnPlatform gives a 20-unit top inset on iOS and 0 on Android and Windows
				// Phone.
				this.Padding = new Thickness(10, Device.OnPlatform(20, 0, 0), 10, 5);
				this.Content = new StackLayout
				{
					Children =
					{
						registerView
					}
				};
			};

			Button loginButton = new Button
			{
				Text = "LOGIN",
				Font = Font.SystemFontOfSize(NamedSize.Small),
				TextColor = Color.White,
				HeightRequest = 50,
				BackgroundColor = Color.FromRgb(26, 111, 202),
				VerticalOptions = LayoutOptions.End,
				WidthRequest = 250
			};
			loginButton.Clicked += async (object sender, EventArgs e) =>
			{
				// Login first awaits the provider choice and an informational alert, so the user
				// may answer two prompts before validation runs.
				if (await Login(UserNameEntry.Text, PasswordEntry.Text))
				{
					await DisplayAlert("Success", "You have logged in. Click OK to continue", "OK");
					UserNameEntry.Text = string.Empty;
					PasswordEntry.Text = string.Empty;
					// The login page is popped before MenuPage is pushed, so the menu takes its
					// place on the stack instead of sitting above it.
					Navigation.PopAsync();
					await Navigation.PushAsync(new MenuPage());
				}
				else
				{
					await DisplayAlert("Login Failed", 
						"Invalid username/password or Internet connection unavailable",
						"Continue");
				}
			};

			var loginLayout = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Children =
				{
					titleLabel,
					UserNameEntry,
					PasswordEntry,
					new StackLayout()
					{
						Orientation = StackOrientation.Horizontal,
						HorizontalOptions= LayoutOptions.Center,
						Children =
						{
							signUpButton,
							loginButton
						}
					}
				}
			};

			// The first row is an empty centered label, acting only as a spacer above the form.
			Content = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Children =
				{
					new StackLayout
					{
						Orientation = StackOrientation.Horizontal,
						Children =
						{
							new Label
							{
								HorizontalOptions = LayoutOptions.CenterAndExpand
							}
						}
					},
					loginLayout
				}
			};
		}

		protected async Task<bool> Login(string username, string password)
		{
			await CheckServiceDomain();
			await DisplayAlert("Logging in...", "Hit OK and wait for few seconds.", "OK");

			// The secret comes from the username and password together; the password itself is not
			// kept.
			var apiSecretCode = Utilities.GetApiSecretCode(username, password);
			var userService = new DomainService();
			var isValidUser = userService.UserValidation(apiSecretCode);
			if (isValidUser)
			{
				// Written only on success, so a failed attempt leaves any earlier secret in place.
				GlobalVariables.APISecretCode = apiSecretCode;
			}
			return isValidUser;
		}

		protected async Task CheckServiceDomain ()
		{
			try
			{
				// Any non-empty saved text is taken as the base address as is; an empty result
				// leads to the provider prompt.
				string LastConfigUsed = localStorage.LoadText("setting.txt");
				if (!string.IsNullOrEmpty(LastConfigUsed))
				{
					GlobalVariables.BaseUrl = LastConfigUsed;
				}
				else
				{
					// The action sheet returns the tapped label, or "Cancel" or null when
					// dismissed; those fall to the default case. For example, tapping Cancel saves
					// the same address as the first option.
					string serviceDomain = await this.DisplayActionSheet("Select Service Provider", "Cancel", null, "Loyalty Points Network", "Prepaid Balance Hub");
					switch (serviceDomain)
					{
						case "Loyalty Points Network":
							GlobalVariables.BaseUrl = "https://www.loyaltypoints.example";
							localStorage.SaveText("setting.txt", GlobalVariables.BaseUrl);
							break;
						case "Prepaid Balance Hub":
							GlobalVariables.BaseUrl = "https://www.prepaidbalance.example";
							localStorage.SaveText("setting.txt", GlobalVariables.BaseUrl);
							break;
						default:
							GlobalVariables.BaseUrl = "https://www.loyaltypoints.example";
							localStorage.SaveText("setting.txt", GlobalVariables.BaseUrl);
							break;
					}
				}
			}
			catch
			{
				// Any exception while loading the saved setting leads to the same prompt and save
				// as an empty setting.
				string serviceDomain = await this.DisplayActionSheet("Select Service Provider", "Cancel", null, "Loyalty Points Network", "Prepaid Balance Hub");
				switch (serviceDomain)
				{
					case "Loyalty Points Network":
						GlobalVariables.BaseUrl = "https://www.loyaltypoints.example";
						localStorage.SaveText("setting.txt", GlobalVariables.BaseUrl);
						break;
					case "Prepaid Balance Hub":
						GlobalVariables.BaseUrl = "https://www.prepaidbalance.example";
						localStorage.SaveText("setting.txt", GlobalVariables.BaseUrl);
						break;
					default:
						GlobalVariables.BaseUrl = "https://www.loyaltypoints.example";
						localStorage.SaveText("setting.txt", GlobalVariables.BaseUrl);
						break;
				}
			}
		}
	}
}
