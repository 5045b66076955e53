/*
 * Maps the UBL 2.1 Order root for XmlSerializer. It has cbc header fields, buyer and seller
 * parties, deliveries and order lines. Unlike the billing documents, it has no tax or monetary
 * totals. Null members are not written.
 */
using System.Xml.Serialization;

namespace Melrefen.Common.Formats.EHF.Schemas.Schema.UBL_2
{
	/// <summary>
	/// The UBL 2.1 Order document.
	/// </summary>
	[XmlRoot("Order", Namespace = Namespaces.Order)]
	[XmlType(Namespace = Namespaces.Cac)]
	public class OrderType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public CustomizationIDType CustomizationID { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public ProfileIDType ProfileID { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public IDType ID { get; set; }
		/// <summary>
		/// SalesOrderID and CustomerReference are header fields of the order only.
		/// </summary>
		[XmlElement(Namespace = Namespaces.Cbc)] public SalesOrderIDType SalesOrderID { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public IssueDateType IssueDate { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public NoteType[] Note { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public DocumentCurrencyCodeType DocumentCurrencyCode { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public CustomerReferenceType CustomerReference { get; set; }
		/// <summary>
		/// The buyer and seller parties use the same party types as the accounting parties of an
		/// invoice.
		/// </summary>
		public CustomerPartyType BuyerCustomerParty { get; set; }
		public SupplierPartyType SellerSupplierParty { get; set; }
		[XmlElement] public DeliveryType[] Delivery { get; set; }
		[XmlElement] public OrderLineType[] OrderLine { get; set; }
	}
}
