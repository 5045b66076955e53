namespace Melrefen.Common.Formats.EHF.Schemas.Schema.UBL_2
{
	/// <summary>
	/// The UBL 2.1 namespaces of the document roots and of the aggregate (cac) and basic (cbc)
	/// components.
	/// </summary>
	public static class Namespaces
	{
		public const string Cac = "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2";
		public const string Cbc = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2";
		public const string Invoice = "urn:oasis:names:specification:ubl:schema:xsd:Invoice-2";
		public const string CreditNote = "urn:oasis:names:specification:ubl:schema:xsd:CreditNote-2";
		public const string Order = "urn:oasis:names:specification:ubl:schema:xsd:Order-2";
		public const string Reminder = "urn:oasis:names:specification:ubl:schema:xsd:Reminder-2";
	}
}
