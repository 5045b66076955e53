/*
 * A debit or credit indicator for SAF-T cash register XML, written by its member name, C or D.
 */
namespace Melrefen.Common.Kassesystem.Saft {
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:StandardAuditFile-Taxation-CashRegister:NO")]
    public enum Debitcredittype {
        C,
        D,
    }
}
