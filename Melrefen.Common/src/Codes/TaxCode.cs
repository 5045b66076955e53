namespace Melrefen.Common.Codes
{
	/// <summary>
	/// VAT codes, numbered by the Norwegian standard VAT codes (SAF-T). UTG is output VAT, INNG
	/// input VAT, INNF VAT on import; HOY, MELLOM and LAV are the high, middle and low rates.
	/// </summary>
	public enum TaxCode
	{
		INNG_0_SATS = 0,
		INNG_HOY_SATS = 1,
		UTG_HOY_SATS = 3,
		UTG_0_SATS = 5,
		UTG_UTENFOR_AVG = 6,
		INNG_MELLOM_SATS = 11,
		INNG_LAV_SATS = 13,
		INNF_HOY_SATS = 14,
		INNF_MELLOM_SATS = 15,
		INNF_0_SATS = 20,
		UTG_MELLOM_SATS = 31,
		UTG_LAV_SATS = 33,
		UTG_OMVENDT = 51,
		UTG_INNF_OMVENDT = 86,

		// Proportional deduction (FORH) and import at the low rate have no standard code of their
		// own; they are numbered above the standard list so that no standard code reaches them.
		INNG_FORH_HOY_SATS = 101,
		INNG_FORH_MELLOM_SATS = 102,
		INNG_FORH_LAV_SATS = 103,
		INNF_FORH_HOY_SATS = 104,
		INNF_LAV_SATS = 105
	}
}
