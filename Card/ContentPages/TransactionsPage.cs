/*
 * Page showing a transaction list, built from TransactionsView's stack and placed inside this
 * page's own scroll view.
 */
using Card.Models;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Card.ContentPages
{
    public class TransactionsPage : ContentPage
    {
        public TransactionsPage(List<TransactionDTO> transactions)
        {
            this.Title = "TRANSACTIONS";

            var scrollView = new ScrollView();

            scrollView.Content = new TransactionsView(transactions).Content;

            this.Content = scrollView;
        }
    }
}
