/*
 * Operations a payment terminal request can ask for: purchase, refund, cancel.
 */
namespace Melrefen.Common.PaymentTerminal {
    public enum RequestCommand {
        Purchase,
        Refund,
        Cancel,
    }
}
