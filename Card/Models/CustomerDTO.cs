/*
 * Carries one customer record between the app and the card API as JSON. Its property names must
 * match the server's JSON keys exactly, since DomainService deserializes with the default,
 * case-sensitive matching.
 */
namespace Card.Models
{
    public class CustomerDTO
    {
        public string AccountNumber { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Phone { get; set; }
        public string EmailAddress { get; set; }
        public string Address { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string Province { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        public int Point { get; set; }
        public decimal Balance { get; set; }
    }
}
