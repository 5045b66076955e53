/*
 * Holds the customer name and license number sent with every logging report.
 */
namespace Melrefen.Common.ErrorHandling.Logging
{
    public class Customer
    {
        public string Name { get; set; }
        public string LicenseNumber { get; set; }
    }
}
