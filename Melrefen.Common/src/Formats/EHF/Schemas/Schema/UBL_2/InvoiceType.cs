/*
 * Maps the UBL 2.1 Invoice root for XmlSerializer, with the same header, party and total structure
 * as the credit note. It adds a cbc DueDate and an InvoiceTypeCode, and carries InvoiceLine
 * elements. Elements not marked cbc take the cac namespace from XmlType, and null members are left
 * out.
 */
using System.Xml.Serialization;

namespace Melrefen.Common.Formats.EHF.Schemas.Schema.UBL_2
{
	/// <summary>
	/// The UBL 2.1 Invoice document.
	/// </summary>
	[XmlRoot("Invoice", Namespace = Namespaces.Invoice)]
	[XmlType(Namespace = Namespaces.Cac)]
	public class InvoiceType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public CustomizationIDType CustomizationID { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public ProfileIDType ProfileID { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public IDType ID { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public IssueDateType IssueDate { get; set; }
		/// <summary>
		/// DueDate is written only when set, as a cbc element.
		/// </summary>
		[XmlElement(Namespace = Namespaces.Cbc)] public DueDateType DueDate { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public InvoiceTypeCodeType InvoiceTypeCode { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public NoteType[] Note { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public DocumentCurrencyCodeType DocumentCurrencyCode { get; set; }
		/// <summary>
		/// Written as a single cac element named after the property.
		/// </summary>
		public OrderReferenceType OrderReference { get; set; }
		[XmlElement] public DocumentReferenceType[] ContractDocumentReference { get; set; }
		[XmlElement] public DocumentReferenceType[] AdditionalDocumentReference { get; set; }
		public SupplierPartyType AccountingSupplierParty { get; set; }
		public CustomerPartyType AccountingCustomerParty { get; set; }
		[XmlElement] public DeliveryType[] Delivery { get; set; }
		[XmlElement] public PaymentMeansType[] PaymentMeans { get; set; }
		[XmlElement] public TaxTotalType[] TaxTotal { get; set; }
		public MonetaryTotalType LegalMonetaryTotal { get; set; }
		/// <summary>
		/// Each invoice line becomes one sibling element, and a null array writes none.
		/// </summary>
		[XmlElement] public InvoiceLineType[] InvoiceLine { get; set; }
	}
}
