/*
 * Carries one card transaction, both when it is posted to the API and when the API lists it back.
 */
using System;

namespace Card.Models
{
    public class TransactionDTO
    {
        public DateTime TxTime { get; set; }
        public string CardId { get; set; }
        public string CustomerName { get; set; }
        public string Description { get; set; }
        public decimal Amount { get; set; }
    }
}
