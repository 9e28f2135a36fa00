/*
 * Lets the user type or scan a card or phone number, look up matching customers, and open a
 * customer's transactions. The scan handler fills CardEntry from QRCodeHelper's result, and the
 * lookup handler reads it back. The length of the text chooses the DomainService query. A non-null
 * result goes to ShowCustomerList, which replaces the page content with one entry per customer.
 * Each entry's details button fetches that customer's transactions when clicked and pushes a
 * TransactionsPage.
 */
using Card.Helpers;
using Card.Interfaces;
using Card.Models;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Card.ContentPages
{
    public class CustomerInfoPage : ContentPage
    {
        public CustomerInfoPage()
        {
            this.Title = "CUSTOMER INFORMATION";

            // Empty label that only acts as a 40-unit spacer above the entry.
            Label label = new Label() { HeightRequest = 40 };

            // Shared by both button handlers: the scan handler writes it and the lookup handler
            // reads it to choose which query to run.
            var CardEntry = new Entry()
            {
                Placeholder = "Scan card or Enter phone #",
                WidthRequest = 400,
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.Center
            };

            var ScanButton = new Button()
            {
                Text = " SCAN ",
                BorderWidth = 1,
                WidthRequest = 250,
                HeightRequest = 50,
                TextColor = Color.White,
                BackgroundColor = Color.FromRgb(64, 64, 64),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };

            ScanButton.Clicked += async (sender, e) => {

                string qrCode = await QRCodeHelper.QRCodeScanner();

                // A null or empty scan result leaves the entry unchanged and shows no alert.
                if (!String.IsNullOrEmpty(qrCode))
                {
                    // The alert is awaited, so the entry is filled only after the user dismisses
                    // it.
                    await DisplayAlert("Code Scanned", " Card # : " + qrCode, "OK");
                    CardEntry.Text = qrCode;
                }

            };

            var GetCustomerInfoButton = new Button()
            {
                Text = " GET CUSTOMER INFO ",
                BorderWidth = 1,
                WidthRequest = 400,
                HeightRequest = 90,
                TextColor = Color.White,
                BackgroundColor = Color.FromRgb(26, 111, 202),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            GetCustomerInfoButton.Clicked += async (sender, e) => {

                if (!String.IsNullOrEmpty(CardEntry.Text))
                {
                    DomainService services = new DomainService();

                    List<CustomerDTO> customers = null;

                    // Exactly 16 characters is treated as a card number. Any other length goes to
                    // the phone lookup, so a 10-digit phone number such as 5551234567 does. The
                    // characters themselves are not checked.
                    if (CardEntry.Text.Length == 16)
                    {
                        customers = services.GetCustomerByCardId(CardEntry.Text);
                    }
                    else
                    {
                        customers = services.GetCustomerByPhone(CardEntry.Text);
                    }

                    // A null result leaves the page as it is. A non-null empty list still replaces
                    // the page, and the result is an empty list.
                    if (customers != null)
                    {
                        ShowCustomerList(customers);
                    }
                }
                else
                {
                    await DisplayAlert("Data Required", "Missing Card # or Phone #  ", "Try again");
                }
            
            };

            // to scroll down the page
            var scrollView = new ScrollView();

            scrollView.Content = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children = 
                {
                    label,
                    CardEntry,
                    ScanButton,
                    GetCustomerInfoButton,

                }
            };

            this.Content = scrollView;

        }


        /// <summary>
        /// Replaces the whole page content, so after a lookup the entry and buttons are no longer
        /// shown on this page.
        /// </summary>
        protected void ShowCustomerList(List<CustomerDTO> customerList)
        {
            var scrollview = new ScrollView() { Padding = new Thickness(10, 10, 10, 10) };

            var stackLayout = new StackLayout()
            {
                Orientation = StackOrientation.Vertical,
                WidthRequest = 300,
                HorizontalOptions = LayoutOptions.Center                 
            };

            // With no customers the scroll view holds an empty stack.
            if(customerList.Count > 0)
            {

                foreach (CustomerDTO customer in customerList)
                {
                    
                    // Balance uses the current culture's currency format, so 12.5 shows as $12.50
                    // under en-US.
                    var lblCustomer = new Label
                    {

                        Text = string.Format(" Card #: {0} \n Customer: {1} {2}\n Phone: {3}\n Email: {4}\n Point: {5}\n Balance: {6:c}", 
                        customer.AccountNumber, customer.FirstName, customer.LastName, 
                        customer.Phone, customer.EmailAddress, customer.Point, customer.Balance)

                    };


                    var btnDetail = new Button
                    {
                        Text = " View Details ",
                        BorderWidth = 1,
                        WidthRequest = 300
                    };

                    // The lambda captures this iteration's customer, so each button queries its
                    // own account number. Transactions are fetched on click, not when the list is
                    // built.
                    btnDetail.Clicked += async (sender, e) => {

                        DomainService services = new DomainService();

                        List<TransactionDTO> transactions = services.GetTransactionsByCardId(customer.AccountNumber);

                        // A null transaction list means no navigation. An empty one still opens
                        // TransactionsPage.
                        if (transactions != null)
                        {
                            await Navigation.PushAsync(new TransactionsPage(transactions));
                        }

                    };
                    
                    var spacer = new Label { HeightRequest = 20 };

                    stackLayout.Children.Add(lblCustomer);
                    stackLayout.Children.Add(btnDetail);
                    stackLayout.Children.Add(spacer);
                }
            }

            scrollview.Content = stackLayout;

            this.Content = scrollview;

        }
    }
}
