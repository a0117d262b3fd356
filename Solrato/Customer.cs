/*
 * Plain holder for a customer's email and ZIP code strings.
 */
namespace Solrato
{
    public class Customer
    {
        public string Email { get; set; }
        public string ZipCode { get; set; }
    }
}
