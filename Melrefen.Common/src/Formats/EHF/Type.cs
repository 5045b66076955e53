namespace Melrefen.Common.Formats.EHF
{
	/// <summary>
	/// The EHF document kinds: PEPPOL BIS Billing 3.0 (invoices and credit notes) and orders.
	/// </summary>
	public enum Type
	{
		EHFBilling_30,
		EHFOrder_10
	}
}
