/*
 * Shows a scrollable column of five large colored buttons, and each one pushes a different page
 * onto the navigation stack. No state is kept between taps, so each tap creates a new page
 * instance.
 */
using System;

using Xamarin.Forms;

namespace Card.ContentPages
{
	public class MenuPage:ContentPage
	{
		public MenuPage()
		{
			Title = "MENU";
			// Has no text; it only adds 40 units of space above the first button.
			var titleLabel = new Label(){HeightRequest = 40};
			var btnNewCard = new Button
			{
				Text = "NEW CARD",
				Font = Font.SystemFontOfSize(NamedSize.Small),
				TextColor = Color.White,
				BackgroundColor = Color.FromRgb(202, 26, 33),
				HeightRequest = 90,
				WidthRequest = 400,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			};
			btnNewCard.Clicked += (object sender, EventArgs e) =>
			{
				// The handler does not wait for navigation to finish, so a quick double tap can
				// push two pages.
				Navigation.PushAsync(new NewCardPage());
			};

			var btnReloadCard = new Button
			{
				Text = "RELOAD CARD",
				Font = Font.SystemFontOfSize(NamedSize.Small),
				TextColor = Color.White,
				BackgroundColor = Color.FromRgb(26, 111, 202),
				HeightRequest = 90,
				WidthRequest = 400,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			};
			btnReloadCard.Clicked += (object sender, EventArgs e) =>
			{
				Navigation.PushAsync(new ReloadCardPage());
			};

			var btnRedeemCard = new Button
			{
				Text = "REDEEM CARD",
				Font = Font.SystemFontOfSize(NamedSize.Small),
				TextColor = Color.White,
				BackgroundColor = Color.FromRgb(93, 193, 125),
				HeightRequest = 90,
				WidthRequest = 400,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			};
			btnRedeemCard.Clicked += (object sender, EventArgs e) =>
			{
				Navigation.PushAsync(new RedeemCardPage());
			};

			var btnRewardPoints = new Button
			{
				Text = "REWARD POINTS",
				Font = Font.SystemFontOfSize(NamedSize.Small),
				TextColor = Color.White,
				BackgroundColor = Color.FromRgb(190, 102, 54),
				HeightRequest = 90,
				WidthRequest = 400,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			};
			btnRewardPoints.Clicked += (object sender, EventArgs e) =>
			{
				Navigation.PushAsync(new RewardPointPage());
			};

			var btnCustomerInfo = new Button
			{
				Text = "CUSTOMER INFO",
				Font = Font.SystemFontOfSize(NamedSize.Small),
				TextColor = Color.White,
				BackgroundColor = Color.FromRgb(64, 64, 64),
				HeightRequest = 90,
				WidthRequest = 400,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			};
			btnCustomerInfo.Clicked += (object sender, EventArgs e) =>
			{
				Navigation.PushAsync(new CustomerInfoPage());
			};

			// Wrapping the column in a scroll view keeps every button reachable on short screens.
			// The content is 40 + 5 × 90 = 490 units tall before spacing.
			var scrollView = new ScrollView();
			scrollView.Content = new StackLayout ()
			{
				Orientation = StackOrientation.Vertical,
				Children =
				{
					titleLabel,
					btnNewCard,
					btnReloadCard,
					btnRedeemCard,
					btnRewardPoints,
					btnCustomerInfo
				}
			};
			this.Content = scrollView;
		}
	}
}
