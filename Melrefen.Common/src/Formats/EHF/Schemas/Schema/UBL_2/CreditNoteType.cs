/*
 * Maps the UBL 2.1 CreditNote root for XmlSerializer. The root element is in the CreditNote
 * namespace. Elements without their own namespace fall to the cac namespace from XmlType.
 * Properties marked Namespaces.Cbc become cbc elements. A property left null is not written.
 */
using System.Xml.Serialization;

namespace Melrefen.Common.Formats.EHF.Schemas.Schema.UBL_2
{
	/// <summary>
	/// The UBL 2.1 CreditNote document.
	/// </summary>
	[XmlRoot("CreditNote", Namespace = Namespaces.CreditNote)]
	[XmlType(Namespace = Namespaces.Cac)]
	public class CreditNoteType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public CustomizationIDType CustomizationID { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public ProfileIDType ProfileID { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public IDType ID { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public IssueDateType IssueDate { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public CreditNoteTypeCodeType CreditNoteTypeCode { get; set; }
		/// <summary>
		/// With XmlElement on an array, each note is written as its own Note element with no
		/// wrapping element around them.
		/// </summary>
		[XmlElement(Namespace = Namespaces.Cbc)] public NoteType[] Note { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public DocumentCurrencyCodeType DocumentCurrencyCode { get; set; }
		public OrderReferenceType OrderReference { get; set; }
		/// <summary>
		/// Both lists share DocumentReferenceType, so only the element name tells a contract
		/// reference from an additional one.
		/// </summary>
		[XmlElement] public DocumentReferenceType[] ContractDocumentReference { get; set; }
		[XmlElement] public DocumentReferenceType[] AdditionalDocumentReference { get; set; }
		public SupplierPartyType AccountingSupplierParty { get; set; }
		public CustomerPartyType AccountingCustomerParty { get; set; }
		[XmlElement] public DeliveryType[] Delivery { get; set; }
		[XmlElement] public PaymentMeansType[] PaymentMeans { get; set; }
		[XmlElement] public TaxTotalType[] TaxTotal { get; set; }
		public MonetaryTotalType LegalMonetaryTotal { get; set; }
		/// <summary>
		/// Each credit note line becomes one CreditNoteLine element in cac.
		/// </summary>
		[XmlElement] public CreditNoteLineType[] CreditNoteLine { get; set; }
	}
}
