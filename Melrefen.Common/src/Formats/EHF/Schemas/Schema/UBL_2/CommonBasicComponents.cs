using System;
using System.Xml.Serialization;

namespace Melrefen.Common.Formats.EHF.Schemas.Schema.UBL_2
{
	// UBL 2.1 basic components (cbc). Each component takes the shape of its data type below; its
	// element name and namespace come from the property that holds it.

	public class TextType
	{
		/// <summary>
		/// XmlText makes Value the element content; a set component with a null Value writes an
		/// empty element.
		/// </summary>
		[XmlText] public string Value { get; set; }
	}

	public class IdentifierType
	{
		[XmlText] public string Value { get; set; }
		/// <summary>
		/// Null attributes are omitted, so schemeID and schemeName appear only when set.
		/// </summary>
		[XmlAttribute] public string schemeID { get; set; }
		[XmlAttribute] public string schemeName { get; set; }
	}

	public class CodeType
	{
		[XmlText] public string Value { get; set; }
		[XmlAttribute] public string listID { get; set; }
		[XmlAttribute] public string name { get; set; }
	}

	public class AmountType
	{
		/// <summary>
		/// A decimal is written with invariant culture and keeps its scale, e.g. 100.50m as 100.50,
		/// so round before setting.
		/// </summary>
		[XmlText] public decimal Value { get; set; }
		[XmlAttribute] public string currencyID { get; set; }
	}

	public class QuantityType
	{
		[XmlText] public decimal Value { get; set; }
		[XmlAttribute] public string unitCode { get; set; }
	}

	public class DateType
	{
		/// <summary>
		/// DataType "date" writes only the yyyy-MM-dd part; any time of day is dropped.
		/// </summary>
		[XmlText(DataType = "date")] public DateTime Value { get; set; }
	}

	public class NumericType
	{
		[XmlText] public decimal Value { get; set; }
	}

	public class ChargeIndicatorType
	{
		/// <summary>
		/// Written as lower-case true or false.
		/// </summary>
		[XmlText] public bool Value { get; set; }
	}

	public class EmbeddedDocumentBinaryObjectType
	{
		/// <summary>
		/// XmlSerializer writes a byte[] text node as base64.
		/// </summary>
		[XmlText] public byte[] Value { get; set; }
		[XmlAttribute] public string mimeCode { get; set; }
		[XmlAttribute] public string filename { get; set; }
	}

	/// <summary>
	/// Each empty subclass gives one component its own type and inherits the content shape of its
	/// base.
	/// </summary>
	public class AccountingCostType : TextType { }
	public class AdditionalStreetNameType : TextType { }
	public class AllowanceChargeReasonType : TextType { }
	public class CityNameType : TextType { }
	public class CompanyLegalFormType : TextType { }
	public class CountrySubentityType : TextType { }
	public class CustomerReferenceType : TextType { }
	public class DescriptionType : TextType { }
	public class DocumentDescriptionType : TextType { }
	public class DocumentTypeType : TextType { }
	public class ElectronicMailType : TextType { }
	public class HolderNameType : TextType { }
	public class LineType : TextType { }
	public class NameType1 : TextType { }
	public class NoteType : TextType { }
	public class PostalZoneType : TextType { }
	public class RegistrationNameType : TextType { }
	public class StreetNameType : TextType { }
	public class TaxExemptionReasonType : TextType { }
	public class TelephoneType : TextType { }

	public class CompanyIDType : IdentifierType { }
	public class CustomizationIDType : IdentifierType { }
	public class EndpointIDType : IdentifierType { }
	public class IDType : IdentifierType { }
	public class LineIDType : IdentifierType { }
	public class NetworkIDType : IdentifierType { }
	public class PaymentIDType : IdentifierType { }
	public class PrimaryAccountNumberIDType : IdentifierType { }
	public class ProfileIDType : IdentifierType { }
	public class SalesOrderIDType : IdentifierType { }
	public class URIType : IdentifierType { }

	public class AllowanceChargeReasonCodeType : CodeType { }
	public class CreditNoteTypeCodeType : CodeType { }
	public class DescriptionCodeType : CodeType { }
	public class DocumentCurrencyCodeType : CodeType { }
	public class DocumentTypeCodeType : CodeType { }
	public class IdentificationCodeType : CodeType { }
	public class InvoiceTypeCodeType : CodeType { }
	public class PaymentMeansCodeType : CodeType { }
	public class ReminderTypeCodeType : CodeType { }
	public class TaxExemptionReasonCodeType : CodeType { }

	public class AmountType2 : AmountType { }
	public class BaseAmountType : AmountType { }
	public class LineExtensionAmountType : AmountType { }
	public class PayableAmountType : AmountType { }
	public class PayableRoundingAmountType : AmountType { }
	public class PriceAmountType : AmountType { }
	public class TaxAmountType : AmountType { }
	public class TaxExclusiveAmountType : AmountType { }
	public class TaxInclusiveAmountType : AmountType { }
	public class TaxableAmountType : AmountType { }

	public class BaseQuantityType : QuantityType { }
	public class CreditedQuantityType : QuantityType { }
	public class InvoicedQuantityType : QuantityType { }
	public class QuantityType2 : QuantityType { }

	public class ActualDeliveryDateType : DateType { }
	public class DueDateType : DateType { }
	public class EndDateType : DateType { }
	public class IssueDateType : DateType { }
	public class PaymentDueDateType : DateType { }
	public class StartDateType : DateType { }

	public class MultiplierFactorNumericType : NumericType { }
	public class PercentType1 : NumericType { }
}
