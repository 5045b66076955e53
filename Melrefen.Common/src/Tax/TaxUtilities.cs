/*
 * Maps the program's TaxCode values to UNCL5305 objects built by Factory.CreateUNCL5305, sorting
 * each into Exempt, StandardRate or OutsideOfScope. An overload takes a raw short and casts it to
 * TaxCode before mapping.
 */
using Melrefen.Common.Codes;

namespace Melrefen.Common.Tax
{
    public class TaxUtilities
    {
        /// <summary>
        /// The HOY, MELLOM and LAV groups all give StandardRate. The 0_SATS and OMVENDT groups give
        /// Exempt, and UTG_UTENFOR_AVG gives OutsideOfScope. Any value not listed, including one
        /// cast from an unknown number, falls through to default and gives Exempt.
        /// </summary>
        public static UNCL5305 GetTaxCode(TaxCode taxCode)
        {
            UNCL5305 code = null;
            switch (taxCode)
            {
                case TaxCode.UTG_0_SATS:
                case TaxCode.INNG_0_SATS:
                case TaxCode.INNF_0_SATS:
                    {
                        code = Factory.CreateUNCL5305(UNCL5305.Codes.Exempt);
                        break;
                    }
                case TaxCode.UTG_HOY_SATS:
                case TaxCode.INNG_HOY_SATS:
                case TaxCode.INNG_FORH_HOY_SATS:
                case TaxCode.UTG_MELLOM_SATS:
                case TaxCode.INNG_MELLOM_SATS:
                case TaxCode.INNG_FORH_MELLOM_SATS:
                case TaxCode.INNF_HOY_SATS:
                case TaxCode.INNF_MELLOM_SATS:
                case TaxCode.INNF_LAV_SATS:
                case TaxCode.INNF_FORH_HOY_SATS:
                    {
                        code = Factory.CreateUNCL5305(UNCL5305.Codes.StandardRate);
                        break;
                    }
                case TaxCode.UTG_LAV_SATS:
                case TaxCode.INNG_LAV_SATS:
                case TaxCode.INNG_FORH_LAV_SATS:
                    {
                        code = Factory.CreateUNCL5305(UNCL5305.Codes.StandardRate);
                        break;
                    }
                case TaxCode.UTG_UTENFOR_AVG:
                    {
                        code = Factory.CreateUNCL5305(UNCL5305.Codes.OutsideOfScope);
                        break;
                    }
                case TaxCode.UTG_INNF_OMVENDT:
                case TaxCode.UTG_OMVENDT:
                    {
                        code = Factory.CreateUNCL5305(UNCL5305.Codes.Exempt);
                        break;
                    }
                default:
                    code = Factory.CreateUNCL5305(UNCL5305.Codes.Exempt);
                    break;
            }
            return code;
        }

        /// <summary>
        /// Example: a short that matches no TaxCode member still casts without error and, through
        /// the default case, gives Exempt.
        /// </summary>
        public static UNCL5305 GetTaxCode(short taxCode)
        {
            return GetTaxCode((TaxCode)taxCode);
        }
    }
}
