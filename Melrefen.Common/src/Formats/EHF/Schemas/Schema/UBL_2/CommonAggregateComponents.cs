using System.Xml.Serialization;

namespace Melrefen.Common.Formats.EHF.Schemas.Schema.UBL_2
{
	// UBL 2.1 aggregate components (cac), with the members in the order of the UBL schema. A
	// member without an element namespace is itself an aggregate component.

	[XmlType(Namespace = Namespaces.Cac)]
	public class AddressType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public StreetNameType StreetName { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public AdditionalStreetNameType AdditionalStreetName { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public CityNameType CityName { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public PostalZoneType PostalZone { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public CountrySubentityType CountrySubentity { get; set; }
		/// <summary>
		/// XmlElement on an array writes one AddressLine per entry with no wrapper; null or empty
		/// writes none.
		/// </summary>
		[XmlElement] public AddressLineType[] AddressLine { get; set; }
		/// <summary>
		/// A null member is left out of the XML, so unset optional parts simply do not appear.
		/// </summary>
		public CountryType Country { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class AddressLineType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public LineType Line { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class AllowanceChargeType
	{
		/// <summary>
		/// True marks a charge and false an allowance; one type carries both.
		/// </summary>
		[XmlElement(Namespace = Namespaces.Cbc)] public ChargeIndicatorType ChargeIndicator { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public AllowanceChargeReasonCodeType AllowanceChargeReasonCode { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public AllowanceChargeReasonType[] AllowanceChargeReason { get; set; }
		/// <summary>
		/// In UBL, Amount = BaseAmount × MultiplierFactorNumeric, e.g. 1000.00 × 0.10 = 100.00.
		/// </summary>
		[XmlElement(Namespace = Namespaces.Cbc)] public MultiplierFactorNumericType MultiplierFactorNumeric { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public AmountType2 Amount { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public BaseAmountType BaseAmount { get; set; }
		[XmlElement] public TaxCategoryType[] TaxCategory { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class AttachmentType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public EmbeddedDocumentBinaryObjectType EmbeddedDocumentBinaryObject { get; set; }
		public ExternalReferenceType ExternalReference { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class BillingReferenceType
	{
		/// <summary>
		/// The element name comes from the property, so renaming it renames the element in the
		/// output.
		/// </summary>
		public DocumentReferenceType InvoiceDocumentReference { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class BranchType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public IDType ID { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public NameType1 Name { get; set; }
		public FinancialInstitutionType FinancialInstitution { get; set; }
		public AddressType Address { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class CardAccountType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public PrimaryAccountNumberIDType PrimaryAccountNumberID { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public NetworkIDType NetworkID { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public HolderNameType HolderName { get; set; }
	}

	/// <summary>
	/// Empty types still write their element, with no children, when a non-null instance is set.
	/// </summary>
	[XmlType(Namespace = Namespaces.Cac)]
	public class CommodityClassificationType { }

	[XmlType(Namespace = Namespaces.Cac)]
	public class ContactType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public NameType1 Name { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public TelephoneType Telephone { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public ElectronicMailType ElectronicMail { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class CountryType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public IdentificationCodeType IdentificationCode { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class CreditNoteLineType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public IDType ID { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public NoteType[] Note { get; set; }
		/// <summary>
		/// Same members as InvoiceLineType except the quantity, which is CreditedQuantity here;
		/// keep both in step.
		/// </summary>
		[XmlElement(Namespace = Namespaces.Cbc)] public CreditedQuantityType CreditedQuantity { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public LineExtensionAmountType LineExtensionAmount { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public AccountingCostType AccountingCost { get; set; }
		[XmlElement] public PeriodType[] InvoicePeriod { get; set; }
		[XmlElement] public OrderLineReferenceType[] OrderLineReference { get; set; }
		[XmlElement] public DocumentReferenceType[] DocumentReference { get; set; }
		[XmlElement] public AllowanceChargeType[] AllowanceCharge { get; set; }
		public ItemType Item { get; set; }
		public PriceType Price { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class CustomerPartyType
	{
		public PartyType Party { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class DeliveryType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public ActualDeliveryDateType ActualDeliveryDate { get; set; }
		/// <summary>
		/// The element is DeliveryLocation; LocationType1 only supplies its shape.
		/// </summary>
		public LocationType1 DeliveryLocation { get; set; }
		public PartyType DeliveryParty { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class DocumentReferenceType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public IDType ID { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public IssueDateType IssueDate { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public DocumentTypeCodeType DocumentTypeCode { get; set; }
		/// <summary>
		/// Two separate elements: a coded document type and a free-text one.
		/// </summary>
		[XmlElement(Namespace = Namespaces.Cbc)] public DocumentTypeType DocumentType { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public DocumentDescriptionType[] DocumentDescription { get; set; }
		public AttachmentType Attachment { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class ExternalReferenceType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public URIType URI { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class FinancialAccountType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public IDType ID { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public NameType1 Name { get; set; }
		public BranchType FinancialInstitutionBranch { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class FinancialInstitutionType { }

	[XmlType(Namespace = Namespaces.Cac)]
	public class InvoiceLineType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public IDType ID { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public NoteType[] Note { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public InvoicedQuantityType InvoicedQuantity { get; set; }
		/// <summary>
		/// In UBL, LineExtensionAmount is quantity × price, net of line allowances and charges,
		/// e.g. 3 × 100.00 − 20.00 = 280.00.
		/// </summary>
		[XmlElement(Namespace = Namespaces.Cbc)] public LineExtensionAmountType LineExtensionAmount { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public AccountingCostType AccountingCost { get; set; }
		[XmlElement] public PeriodType[] InvoicePeriod { get; set; }
		[XmlElement] public OrderLineReferenceType[] OrderLineReference { get; set; }
		[XmlElement] public DocumentReferenceType[] DocumentReference { get; set; }
		[XmlElement] public AllowanceChargeType[] AllowanceCharge { get; set; }
		public ItemType Item { get; set; }
		public PriceType Price { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class ItemIdentificationType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public IDType ID { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class ItemPropertyType { }

	[XmlType(Namespace = Namespaces.Cac)]
	public class ItemType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public DescriptionType[] Description { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public NameType1 Name { get; set; }
		public ItemIdentificationType BuyersItemIdentification { get; set; }
		public ItemIdentificationType SellersItemIdentification { get; set; }
		public ItemIdentificationType StandardItemIdentification { get; set; }
		[XmlElement] public ItemIdentificationType[] AdditionalItemIdentification { get; set; }
		public CountryType OriginCountry { get; set; }
		[XmlElement] public CommodityClassificationType[] CommodityClassification { get; set; }
		[XmlElement] public TaxCategoryType[] ClassifiedTaxCategory { get; set; }
		[XmlElement] public ItemPropertyType[] AdditionalItemProperty { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class LineItemType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public IDType ID { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public QuantityType2 Quantity { get; set; }
		public ItemType Item { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class LocationType1
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public IDType ID { get; set; }
		public AddressType Address { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class MonetaryTotalType
	{
		/// <summary>
		/// In UBL, TaxInclusiveAmount = TaxExclusiveAmount + tax and PayableAmount =
		/// TaxInclusiveAmount + PayableRoundingAmount, e.g. 999.68 + 249.92 = 1249.60, plus 0.40
		/// gives 1250.00.
		/// </summary>
		[XmlElement(Namespace = Namespaces.Cbc)] public LineExtensionAmountType LineExtensionAmount { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public TaxExclusiveAmountType TaxExclusiveAmount { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public TaxInclusiveAmountType TaxInclusiveAmount { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public PayableRoundingAmountType PayableRoundingAmount { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public PayableAmountType PayableAmount { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class OrderLineReferenceType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public LineIDType LineID { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class OrderLineType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public NoteType[] Note { get; set; }
		public LineItemType LineItem { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class OrderReferenceType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public IDType ID { get; set; }
		/// <summary>
		/// In UBL, ID is the buyer's order reference and SalesOrderID the seller's.
		/// </summary>
		[XmlElement(Namespace = Namespaces.Cbc)] public SalesOrderIDType SalesOrderID { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class PartyIdentificationType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public IDType ID { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class PartyLegalEntityType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public RegistrationNameType RegistrationName { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public CompanyIDType CompanyID { get; set; }
		public AddressType RegistrationAddress { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class PartyNameType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public NameType1 Name { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class PartyTaxSchemeType
	{
		/// <summary>
		/// This CompanyID is the tax registration, distinct from the one in PartyLegalEntity.
		/// </summary>
		[XmlElement(Namespace = Namespaces.Cbc)] public CompanyIDType CompanyID { get; set; }
		public TaxSchemeType TaxScheme { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class PartyType
	{
		/// <summary>
		/// Electronic address of the party, with its scheme given in schemeID.
		/// </summary>
		[XmlElement(Namespace = Namespaces.Cbc)] public EndpointIDType EndpointID { get; set; }
		[XmlElement] public PartyIdentificationType[] PartyIdentification { get; set; }
		[XmlElement] public PartyNameType[] PartyName { get; set; }
		public AddressType PostalAddress { get; set; }
		[XmlElement] public PartyTaxSchemeType[] PartyTaxScheme { get; set; }
		[XmlElement] public PartyLegalEntityType[] PartyLegalEntity { get; set; }
		public ContactType Contact { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class PaymentMandateType { }

	[XmlType(Namespace = Namespaces.Cac)]
	public class PaymentMeansType
	{
		/// <summary>
		/// Takes a UNCL 4461 value; the UNCL4461 list holds "31" for DebitTransfer.
		/// </summary>
		[XmlElement(Namespace = Namespaces.Cbc)] public PaymentMeansCodeType PaymentMeansCode { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public PaymentDueDateType PaymentDueDate { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public PaymentIDType[] PaymentID { get; set; }
		public CardAccountType CardAccount { get; set; }
		public FinancialAccountType PayeeFinancialAccount { get; set; }
		public PaymentMandateType PaymentMandate { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class PaymentTermsType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public NoteType[] Note { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class PeriodType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public StartDateType StartDate { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public EndDateType EndDate { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public DescriptionCodeType[] DescriptionCode { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class PriceType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public PriceAmountType PriceAmount { get; set; }
		/// <summary>
		/// In UBL, PriceAmount is per BaseQuantity units, e.g. 50.00 for a base of 10 is 5.00 per
		/// unit.
		/// </summary>
		[XmlElement(Namespace = Namespaces.Cbc)] public BaseQuantityType BaseQuantity { get; set; }
		[XmlElement] public AllowanceChargeType[] AllowanceCharge { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class ProjectReferenceType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public IDType ID { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class ReminderLineType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public AmountType2 Amount { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class SupplierPartyType
	{
		public PartyType Party { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class TaxCategoryType
	{
		/// <summary>
		/// ID takes a UNCL 5305 category such as "S"; Percent is the rate as a number, e.g. 25 for
		/// 25 %.
		/// </summary>
		[XmlElement(Namespace = Namespaces.Cbc)] public IDType ID { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public PercentType1 Percent { get; set; }
		[XmlElement(Namespace = Namespaces.Cbc)] public TaxExemptionReasonCodeType TaxExemptionReasonCode { get; set; }
		public TaxSchemeType TaxScheme { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class TaxSchemeType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public IDType ID { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class TaxSubtotalType
	{
		[XmlElement(Namespace = Namespaces.Cbc)] public TaxableAmountType TaxableAmount { get; set; }
		/// <summary>
		/// In UBL, TaxAmount = TaxableAmount × Percent / 100, e.g. 800.00 × 25 / 100 = 200.00.
		/// </summary>
		[XmlElement(Namespace = Namespaces.Cbc)] public TaxAmountType TaxAmount { get; set; }
		public TaxCategoryType TaxCategory { get; set; }
	}

	[XmlType(Namespace = Namespaces.Cac)]
	public class TaxTotalType
	{
		/// <summary>
		/// In UBL, TaxAmount equals the sum of the TaxSubtotal tax amounts.
		/// </summary>
		[XmlElement(Namespace = Namespaces.Cbc)] public TaxAmountType TaxAmount { get; set; }
		[XmlElement] public TaxSubtotalType[] TaxSubtotal { get; set; }
	}
}
