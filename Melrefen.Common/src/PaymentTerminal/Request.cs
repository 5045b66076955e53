/*
 * Holds a payment terminal command with its price and amount, and round-trips it as a string
 * through the shared Json helper.
 */
namespace Melrefen.Common.PaymentTerminal {
    public class Request {
        public RequestCommand Command { get; set; }
        public int Price { get; set; }
        public int Amount { get; set; }

        public string Serialize() {
            return Json.SerializeObject(this);
        }

        public static Request Deserialize(string serialized) {
            return Json.DeserializeObject<Request>(serialized);
        }
    }
}
