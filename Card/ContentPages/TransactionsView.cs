/*
 * Builds a vertical stack that starts with a 20-unit spacer. Each transaction then adds a
 * formatted label followed by another 20-unit spacer.
 */
using Card.Models;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Card.ContentPages
{
    public class TransactionsView : ContentView
    {
        public TransactionsView(List<TransactionDTO> transactions)
        {
            var transStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                WidthRequest = 400,
                HorizontalOptions = LayoutOptions.Center
            };

            transStack.Children.Add(new Label() { HeightRequest = 20, VerticalOptions = LayoutOptions.Center });

            // The list must not be null, because Count is read directly. An empty list yields only
            // the top spacer.
            if (transactions.Count > 0)
            {
                foreach (TransactionDTO tran in transactions)
                {
                    // Amount uses the current culture's currency format.
                    var lblTransaction = new Label
                    {

                        Text = string.Format(" Time #: {0} \n Card #: {1} \n Customer: {2}\n Description: {3}\n Amount: {4:C}", tran.TxTime, tran.CardId, tran.CustomerName,
                        tran.Description, tran.Amount)

                    };

                    var spacer = new Label { HeightRequest = 20 };

                    transStack.Children.Add(lblTransaction);
                    transStack.Children.Add(spacer);
                }
            }

            // to scroll down the page
            var scrollView = new ScrollView()
            {
                Padding = new Thickness(10, 10, 10, 10),
                Content = transStack
            };

            // Only the stack becomes Content, not the scroll view that wraps it. TransactionsPage
            // supplies the scrolling.
            Content = scrollView.Content;

        }
    }
}
