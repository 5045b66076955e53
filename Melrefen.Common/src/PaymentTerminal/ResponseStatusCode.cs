/*
 * The outcome a payment terminal reports: ok, declined or error.
 */
namespace Melrefen.Common.PaymentTerminal {
    public enum ResponseStatusCode {
        Ok,
        Declined,
        Error,
    }
}
