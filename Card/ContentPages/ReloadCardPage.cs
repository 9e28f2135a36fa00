/*
 * Builds a single scrolling form that adds an amount to an existing card. The card number can be
 * typed, swiped into the entry, or filled from QRCodeHelper.QRCodeScanner through the scan button.
 * On submit the amount is parsed, a card number and a positive amount are required, and a
 * TransactionDTO is sent through DomainService.SubmitReload. Whatever response comes back is shown
 * and the page then closes.
 */
using System;
using Xamarin.Forms;
using Card.Models;
using Card.Helpers;

namespace Card.ContentPages
{
    public class ReloadCardPage : ContentPage
    {
        public ReloadCardPage()
        {
            Title = "RELOAD CARD";

            var LineBlockerTop = new Label{HeightRequest=40};
            var LineBlocker = new Label{HeightRequest=40};

            CardEntry = new Entry { Placeholder = "Swipe card or Scan", WidthRequest = 400, HeightRequest = 50, HorizontalOptions = LayoutOptions.Center };
            
            var ScanButton = new Button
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
            // A null or empty scan result leaves the card entry untouched and shows nothing, so
            // cancelling the scanner keeps any number already typed.
            ScanButton.Clicked +=async (sender, e) =>
            {
                string id = await QRCodeHelper.QRCodeScanner();
                if (!string.IsNullOrEmpty(id))
                {
                    await DisplayAlert("Code Scanned", " Card # : " + id, "OK");
                    // The entry is filled only after the alert is closed, because the alert is
                    // awaited first.
                    CardEntry.Text = id;
                }
            };

            AmountEntry = new Entry { Placeholder = "Reload amount", WidthRequest = 400, HeightRequest = 50, HorizontalOptions = LayoutOptions.Center };
            CustomerNameEntry = new Entry { Placeholder = "Customer name", WidthRequest = 400, HeightRequest = 50, HorizontalOptions = LayoutOptions.Center };
            DescriptionEntry = new Entry { Placeholder = "Description", WidthRequest = 400, HeightRequest = 50, HorizontalOptions = LayoutOptions.Center };
            
            
            #region Submit Button
            var BtnSubmitReload = new Button
            {
                Text = " SUBMIT RELOAD ",
                BorderWidth = 1,
                WidthRequest = 400,
                HeightRequest = 90,
                TextColor = Color.White,
                BackgroundColor = Color.FromRgb(26, 111, 202),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };

            BtnSubmitReload.Clicked +=async (sender, e) =>
            {
                // A failed parse leaves the amount at zero, which the check below rejects: empty
                // or "abc" gives 0 and the "Data Required" alert, "-5" parses but fails the
                // positive test, and "12.50" passes as 12.50 under the current culture's number
                // format.
                decimal _amount = 0;
                decimal.TryParse(AmountEntry.Text, out _amount);

                // Customer name and description are optional and may go into the DTO empty.
                if (!string.IsNullOrEmpty(CardEntry.Text) && _amount > 0)
                {
                    var _newTransaction = new TransactionDTO()
                    {
                        Amount = _amount,
                        CardId = CardEntry.Text,
                        CustomerName = CustomerNameEntry.Text,
                        Description = DescriptionEntry.Text
                    };
                    DomainService _domainService = new DomainService();
                    var response = _domainService.SubmitReload(_newTransaction);
                    await DisplayAlert("Transaction Status", response, "OK");
                    // Unlike the new card page, this closes after any response, so a failed reload
                    // is only reported through the alert text.
                    await Navigation.PopAsync(true);
                }
                else
                    await DisplayAlert("Data Required", "Card # required & Reload amount must be greater than zero", "Continue");
            };

            #endregion

            #region layout
            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Children =
                        {
                            LineBlockerTop,
                            CardEntry,
                            ScanButton,
                            LineBlocker,
                            AmountEntry,
                            CustomerNameEntry,
                            DescriptionEntry,
                            BtnSubmitReload
                        },
                }
            };
            #endregion
        }

        /// <summary>
        /// Fields let the submit handler read what the scan handler and the user have entered.
        /// </summary>
        Entry CardEntry, AmountEntry, CustomerNameEntry, DescriptionEntry;
        
    }
}
