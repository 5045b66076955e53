/*
 * Transaction actions with explicit values 0 to 2; Save is 0, so an unset value means Save.
 */
using System.Xml.Serialization;

namespace SelviVio {
	public enum TransactionCommandType {
		Save = 0,
		Delete = 1,
		Execute = 2,
	}
}
