/*
 * Builds a scrollable form page that sends a card redemption. The card number is typed or swiped
 * into an entry, or filled in by the scan button, and an amount, customer name and description are
 * typed alongside it. On submit, the amount is parsed and checked together with the card number,
 * then packed into a TransactionDTO and passed to DomainService.SubmitRedeem. The returned string
 * is shown, and the page then removes itself from the navigation stack. All controls are locals
 * captured by the two click handlers, so the page has no fields and the entries hold all the
 * state.
 */
using Card.Helpers;
using Card.Models;
using System;
using Xamarin.Forms;

namespace Card.ContentPages
{
    /// <summary>
    /// REDEEM CARD VALUE
    /// </summary>
    public class RedeemCardPage : ContentPage
    {
        public RedeemCardPage()
        {
            this.Title = "REDEEM CARD VALUE";

            Label separator_one = new Label { HeightRequest = 40 };
            Label separator_two = new Label { HeightRequest = 40 };

            var CardEntry = new Entry { Placeholder = "Swipe card or Scan", WidthRequest = 400, HeightRequest = 50, HorizontalOptions = LayoutOptions.Center };

            var QRCodeScannerButton = new Button
            {
                Text = " SCAN ",
                BorderWidth = 1,
                WidthRequest = 250,
                HeightRequest = 50,
                TextColor = Color.White,
                BackgroundColor = Color.FromRgb(64, 64, 64),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };

            QRCodeScannerButton.Clicked += async (sender, e) =>
            {
                // A null or empty scan result leaves the card entry untouched.
                string code = await QRCodeHelper.QRCodeScanner();
                if (!string.IsNullOrEmpty(code))
                {
                    // The alert is awaited first, so the entry is filled only after the user
                    // dismisses the confirmation.
                    await DisplayAlert("Code Scanned", " Card # : " + code, "OK");
                    CardEntry.Text = code;
                }
            };

            var AmountEntry = new Entry { Placeholder = "Redeem amount", WidthRequest = 400, HeightRequest = 50, HorizontalOptions = LayoutOptions.Center };
            var CustomerNameEntry = new Entry { Placeholder = "Customer name", WidthRequest = 400, HeightRequest = 50, HorizontalOptions = LayoutOptions.Center };
            var DescriptionEntry = new Entry { Placeholder = "Description", WidthRequest = 400, HeightRequest = 50, HorizontalOptions = LayoutOptions.Center };

            var SubmitRedeemButton = new Button
            {
                Text = " SUBMIT REDEEM ",
                BorderWidth = 1,
                WidthRequest = 400,
                HeightRequest = 90,
                TextColor = Color.White,
                BackgroundColor = Color.FromRgb(26, 111, 202),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };

            SubmitRedeemButton.Clicked += async (sender, e) =>
            {
                decimal amount = 0;
                // On a parse failure TryParse sets amount to 0, so empty or non-numeric text fails
                // the check below. For example, "12.50" gives 12.50 and passes, while "abc" gives
                // 0 and "-5" gives -5, and both are rejected. Parsing uses the current culture's
                // number format.
                decimal.TryParse(AmountEntry.Text, out amount);

                // The card number is checked only for being non-empty, not for its format.
                if (!string.IsNullOrEmpty(CardEntry.Text) && amount > 0)
                {
                    TransactionDTO transaction = new TransactionDTO();
                    transaction.Amount = amount;
                    transaction.CardId = CardEntry.Text;
                    // Customer name and description are optional and stay null if never typed.
                    transaction.CustomerName = CustomerNameEntry.Text;
                    transaction.Description = DescriptionEntry.Text;

                    DomainService api = new DomainService();
                    // SubmitRedeem is not awaited, so the handler holds until it returns the
                    // status text shown next.
                    string result = api.SubmitRedeem(transaction);

                    await DisplayAlert("Transaction Status", result, "OK");
                    // Runs only after the status alert is dismissed, returning to the page that
                    // pushed this one.
                    await Navigation.PopAsync();
                }
                else
                {
                    // The page stays open with the typed values intact so they can be corrected.
                    await DisplayAlert("Data Required", "Card # required & Redeem amount must be greater tha zero", "Continue");
                }

            };

            var scrollView = new ScrollView();
            // Children stack top to bottom in this order, with the two empty labels acting as
            // 40-unit spacers.
            scrollView.Content = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children ={
                    separator_one,      CardEntry,
                    QRCodeScannerButton,
                    separator_two,      AmountEntry, CustomerNameEntry,  DescriptionEntry,  SubmitRedeemButton
                }
            };

            this.Content = scrollView;
        }
    }
}
