/*
 * Builds a two-page swipeable form for creating a customer card: the first page takes the card
 * number, name, phone and email and holds the submit button, and the second takes an optional
 * address. The entries live for the whole page so the submit handler can read both pages at once.
 * On click it copies every entry's text into a CustomerDTO with Country fixed to "USA" and passes
 * it to DomainService.SubmitNewCustomer. A response containing "new card" in any letter case
 * counts as success, is shown and closes the page; any other response is shown as a failure and
 * the form stays open.
 */
using System;
using Xamarin.Forms;

using Card.Models;
using Card.Helpers;

namespace Card.ContentPages
{
    public class NewCardPage: CarouselPage
    {
        public NewCardPage()
        {
            Title = "NEW CARD";
            
            // Unlike the other entries, the card entry is a local, and the submit handler reaches
            // it through its closure.
            Entry CardEntry;
            
            var LineSpacer = new Label() { HeightRequest = 40 };
            
            // No entry is checked before submitting, so an empty card number or name goes into the
            // DTO as it is, which matches the placeholder's promise that the card may be left
            // empty.
            CardEntry = new Entry() { Placeholder = "Swipe card, enter # or leave empty", WidthRequest = 400, HeightRequest = 50, HorizontalOptions = LayoutOptions.Center };
            FirstNameEntry = new Entry() { Placeholder = "First name", WidthRequest = 400, HeightRequest = 50, HorizontalOptions = LayoutOptions.Center };
            LastNameEntry = new Entry() { Placeholder = "Last name", WidthRequest = 400, HeightRequest = 50, HorizontalOptions = LayoutOptions.Center };
            PhoneEntry = new Entry() { Placeholder = "Phone", WidthRequest = 400, HeightRequest = 50, HorizontalOptions = LayoutOptions.Center };
            EmailEntry = new Entry() { Placeholder = "Email", WidthRequest = 400, HeightRequest = 50, HorizontalOptions = LayoutOptions.Center };
            AddressEntry = new Entry() { Placeholder = "Address", WidthRequest = 400, HeightRequest = 50, HorizontalOptions = LayoutOptions.Center };
            Address2Entry = new Entry() { Placeholder = "Address2", WidthRequest = 400, HeightRequest = 50, HorizontalOptions = LayoutOptions.Center };
            CityEntry = new Entry() { Placeholder = "City", WidthRequest = 400, HeightRequest = 50, HorizontalOptions = LayoutOptions.Center };
            StateEntry = new Entry() { Placeholder = "State/Province", WidthRequest = 400, HeightRequest = 50, HorizontalOptions = LayoutOptions.Center };
            ZipCodeEntry = new Entry() { Placeholder = "Zip/Postal code", WidthRequest = 400, HeightRequest = 50, HorizontalOptions = LayoutOptions.Center };
            
            #region Submit Button
            
            var BtnSubmissionOfNewCard = new Button
            {
                Text = " SUBMIT NEW CARD ",
                BorderWidth = 1,
                WidthRequest = 400,
                HeightRequest = 90,
                TextColor = Color.White,
                BackgroundColor = Color.FromRgb(26, 111, 202),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };

            // The whole DomainService call runs on each click, so pressing twice before the page
            // closes sends the customer twice.
            BtnSubmissionOfNewCard.Clicked += async (sender, e) =>
                {
                    CustomerDTO _newCustomer = new CustomerDTO() 
                    { 
                        AccountNumber = CardEntry.Text,
                        FirstName = FirstNameEntry.Text,
                        LastName = LastNameEntry.Text,
                        Phone = PhoneEntry.Text,
                        EmailAddress = EmailEntry.Text,
                        Address = AddressEntry.Text,
                        Address2 = Address2Entry.Text,
                        City = CityEntry.Text,
                        Province = StateEntry.Text,
                        PostalCode = ZipCodeEntry.Text,
                        Country = "USA"
                    };
                    DomainService _domainService = new DomainService();
                    var response = _domainService.SubmitNewCustomer(_newCustomer);
                    // Success is judged only by the text of the response: for example "New Card
                    // created" passes and closes the page, while any text without those words
                    // keeps the form filled for another try.
                    if (response.ToLower().Contains("new card"))
                    {
                        await DisplayAlert("Successfully Submitted", response, "close");
                        // This returns to the page that pushed this one, so the entered data is
                        // dropped only after a success.
                        await Navigation.PopAsync(true);
                    }
                    else
                        await DisplayAlert("Submission Failed", response + " Please try again", "close");
                };

            #endregion

            #region Customer Page
            // The submit button sits only on this first page, so address fields must be filled by
            // swiping to the second page and back before submitting.
            Children.Add(new ContentPage
            {
                Title = "Customer Information",
                Content = new ScrollView
                {
                    Content = new StackLayout
                    {
                        Children =
                        {
                            LineSpacer,
                            CardEntry,
                            FirstNameEntry,
                            LastNameEntry,
                            PhoneEntry,
                            EmailEntry,
                            BtnSubmissionOfNewCard
                        },
                    }
                }
            });
            #endregion

            #region Customer Address
            // A fresh spacer label is made here because a view can have only one parent, and
            // reusing LineSpacer would move it off the first page.
            Children.Add(new ContentPage
            {
                Title = "Customer Address (Optional)",
                Content = new ScrollView
                {
                    Content = new StackLayout
                    {
                        Children =
                        {
                            new Label() { HeightRequest = 40 },
                            AddressEntry,
                            Address2Entry,
                            CityEntry,
                            StateEntry,
                            ZipCodeEntry
                        },
                    }
                }
            });
            #endregion
        }

        /// <summary>
        /// These entries are fields so the handler can read pages it does not lay out itself.
        /// </summary>
        Entry FirstNameEntry, LastNameEntry, PhoneEntry, EmailEntry, AddressEntry, Address2Entry, CityEntry, StateEntry, ZipCodeEntry;
        
    }
}
