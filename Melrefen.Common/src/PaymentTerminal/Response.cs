/*
 * Holds a payment terminal's reply to a command: status code and message, card issuer, transaction
 * time as text and the command answered, round-tripped as a string through the same Json helper as
 * Request.
 */
namespace Melrefen.Common.PaymentTerminal {
    public class Response {
        public string CardIssuerName { get; set; }
        public ResponseStatusCode StatusCode;
        public string TimeOfTransaction { get; set; }
        public string StatusMessage { get; set; }
        public RequestCommand Command { get; set; }

        public string Serialize() {
            return Json.SerializeObject(this);
        }

        public static Response Deserialize(string serialized) {
            return Json.DeserializeObject<Response>(serialized);
        }
    }
}
