/*
 * Wraps an organisation number written in Norwegian, Swedish or Danish style, works out which
 * country it belongs to, and produces validated, formatted and alternative spellings. The
 * nationality comes from the constructor or a scheme id, or is inferred from a leading letter
 * prefix and then the digit count; it is stored in m_Nationality, and later calls such as Validate
 * may fill it in while it is still unknown. Formatting and matching work on the digits only, with
 * the raw text consulted for the prefix and an "MVA" marker.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using SelviVio.OrgNr;

namespace Melrefen.Common.OrgNr {
    public static class Factory {

        /// <summary>
        /// Null or empty text gives null; any other text is wrapped as is, even with no digits.
        /// </summary>
        public static IOrgNr Create(string orgnr) {
            if (string.IsNullOrEmpty(orgnr)) {
                return null;
            } else {
                return new OrgNr(orgnr);
            }
        }

        public static IOrgNr Create(string orgnr, Nationality nationality) {
            if (string.IsNullOrEmpty(orgnr)) {
                return null;
            } else {
                return new OrgNr(orgnr, nationality);
            }
        }

        public static IOrgNr Create(string orgnr, string schemeID) {
            if (string.IsNullOrEmpty(orgnr)) {
                return null;
            } else {
                return new OrgNr(orgnr, schemeID);
            }
        }

    }

    [System.Serializable()]
    internal class OrgNr : IOrgNr {
        /// <summary>
        /// These counts decide both the inferred nationality and the length checks: 8 Danish, 9
        /// Norwegian, 10 Swedish.
        /// </summary>
        private const int NumberOfDigitsInNorwegian = 9;
        private const int NumberOfDigitsInSwedish = 10;
        private const int NumberOfDigitsInDanish = 8;

        #region properties

        private string m_OrgNr {
            get;
            set;
        }
        private Nationality m_Nationality { get; set; } = Nationality.Unknown;

        #endregion

        #region constructors

        public OrgNr(string OrgNr) {
            m_OrgNr = OrgNr;
            m_Nationality = Nationality.Unknown;
            // The field must be Unknown before GetNationality runs, since that method only infers
            // while it is Unknown.
            m_Nationality = GetNationality();
        }

        public OrgNr(string OrgNr, Nationality nationality) {
            m_OrgNr = OrgNr;
            m_Nationality = nationality;
        }

        /// <summary>
        /// Unrecognised scheme ids, including null, fall back to the same inference as the
        /// text-only constructor.
        /// </summary>
        public OrgNr(string OrgNr, string schemeID) {
            m_OrgNr = OrgNr;
            if (schemeID == "NO:ORGNR") {
                m_Nationality = Nationality.Norwegian;
            } else if (schemeID == "NO:VAT") {
                m_Nationality = Nationality.Norwegian;
            } else if (schemeID == "SE:ORGNR") {
                m_Nationality = Nationality.Swedish;
            } else if (schemeID == "SE:VAT") {
                m_Nationality = Nationality.Swedish;
            } else if (schemeID == "DK:P") {
                m_Nationality = Nationality.Danish;
            } else if (schemeID == "DK:CPR") {
                m_Nationality = Nationality.Danish;
            } else if (schemeID == "DK:CVR") {
                m_Nationality = Nationality.Danish;
            } else if (schemeID == "DK:SE") {
                m_Nationality = Nationality.Danish;
            } else if (schemeID == "DK:VANS") {
                m_Nationality = Nationality.Danish;
            } else {
                m_Nationality = GetNationality();
            }
        }

        #endregion

        #region public methods

        public string GetAsNumerical() {
            return new string(m_OrgNr.Where(char.IsDigit).ToArray());
        }

        public string GetAsAlphaNumerical() {
            return m_OrgNr;
        }

        /// <summary>
        /// Needs at least 9 digits for Norwegian and 10 for Swedish or Substring throws, and extra
        /// digits are dropped. "923456783MVA" gives "NO 923 456 783 MVA", 1234567897 as Swedish
        /// gives "SE 123456-7897", and an unknown nationality gives an empty string.
        /// </summary>
        public string GetFormatted() {
            string result = string.Empty;
            string numeric = GetAsNumerical();
            if (m_Nationality == Nationality.Norwegian) {
                result += "NO ";
                result += numeric.Substring(0, 3);
                result += " ";
                result += numeric.Substring(3, 3);
                result += " ";
                result += numeric.Substring(6, 3);
                result += (m_OrgNr.ToUpper().Contains("MVA")) ? " MVA" : string.Empty;
            } else if (m_Nationality == Nationality.Swedish) {
                result += "SE ";
                result += numeric.Substring(0, 6);
                result += "-";
                result += numeric.Substring(6, 4);
            } else if (m_Nationality == Nationality.Danish) {
                result += "DK ";
                result += numeric;
            }

            return result;
        }

        /// <summary>
        /// Strips spaces, and for Swedish also the hyphen, from GetFormatted: "NO923456783MVA" and
        /// "SE1234567897".
        /// </summary>
        public string GetCompactFormatted() {
            string result = string.Empty;
            if (m_Nationality == Nationality.Norwegian) {
                result = GetFormatted().Replace(" ", "");
            } else if (m_Nationality == Nationality.Swedish) {
                result = GetFormatted().Replace(" ", "");
                result = result.Replace("-", "");
            } else if (m_Nationality == Nationality.Danish) {
                result = GetFormatted().Replace(" ", "");
            }

            return result;
        }

        /// <summary>
        /// The letter prefix is tried first, then digit counts 8, 9 and 10, so "DK 12345678" and
        /// "12345678" both become Danish. Other counts leave it Unknown, and the next call tries
        /// again.
        /// </summary>
        public Nationality GetNationality() {
            if (m_Nationality == Nationality.Unknown) {
                string prefix = GetPrefix();
                if (prefix.ToUpper() == "NO") {
                    m_Nationality = Nationality.Norwegian;
                } else if (prefix.ToUpper() == "SE") {
                    m_Nationality = Nationality.Swedish;
                } else if (prefix.ToUpper() == "DK") {
                    m_Nationality = Nationality.Danish;
                }
            }
            if (m_Nationality == Nationality.Unknown) {
                string numeric = GetAsNumerical();
                if (numeric.Length == NumberOfDigitsInDanish) {
                    m_Nationality = Nationality.Danish;
                } else if (numeric.Length == NumberOfDigitsInNorwegian) {
                    m_Nationality = Nationality.Norwegian;
                } else if (numeric.Length == NumberOfDigitsInSwedish) {
                    m_Nationality = Nationality.Swedish;
                }
            }
            return m_Nationality;
        }

        /// <summary>
        /// Every prefix, core and postfix is combined, giving 18 Norwegian, 12 Swedish, 3 Danish
        /// and 1 unknown strings; Norwegian 923456783 yields forms such as "NO923 456 783 MVA" and
        /// plain "923456783". Like GetFormatted, it needs enough digits for the Substring calls.
        /// </summary>
        public List<string> GetPossibleFormattedStrings() {
            string numeric = GetAsNumerical();
            Nationality nationality = GetNationality();
            List<string> prefixes = new List<string>();
            List<string> core = new List<string>();
            List<string> postfixes = new List<string>();
            if (nationality == Nationality.Norwegian) {
                prefixes.Add("NO");
                prefixes.Add("NO ");
                prefixes.Add("");

                core.Add(numeric);
                core.Add(numeric.Substring(0, 3) + " " + numeric.Substring(3, 3) + " " + numeric.Substring(6, 3));

                postfixes.Add("MVA");
                postfixes.Add(" MVA");
                postfixes.Add("");
            } else if (nationality == Nationality.Swedish) {
                prefixes.Add("SE");
                prefixes.Add("SE ");
                prefixes.Add("");

                core.Add(numeric);
                core.Add(numeric.Substring(0, 6) + "-" + numeric.Substring(6, 4));
                core.Add(numeric.Substring(0, 6) + "+" + numeric.Substring(6, 4));
                core.Add(numeric.Substring(0, 6) + " " + numeric.Substring(6, 4));

                postfixes.Add("");
            } else if (nationality == Nationality.Danish) {
                prefixes.Add("DK");
                prefixes.Add("DK ");
                prefixes.Add("");

                core.Add(numeric);

                postfixes.Add("");
            } else {
                prefixes.Add("");
                core.Add(numeric);
                postfixes.Add("");
            }

            List<string> result = new List<string>();
            foreach (string prefix in prefixes) {
                foreach (string core2 in core) {
                    foreach (string postfix in postfixes) {
                        result.Add(prefix + core2 + postfix);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// With the nationality still unknown, the Norwegian, Swedish and Danish rules are tried in
        /// turn and the first that passes is stored. Text with no digits passes the Norwegian
        /// check, so it becomes Norwegian and valid.
        /// </summary>
        public bool Validate() {
            bool isValid = false;
            if (m_Nationality == Nationality.Unknown) {
                string prefix = GetPrefix();
                if (prefix.ToUpper() == "NO") {
                    m_Nationality = Nationality.Norwegian;
                } else if (prefix.ToUpper() == "SE") {
                    m_Nationality = Nationality.Swedish;
                } else if (prefix.ToUpper() == "DK") {
                    m_Nationality = Nationality.Danish;
                }
            }
            if (m_Nationality == Nationality.Norwegian) {
                isValid = ValidateAsNorwegian();
            } else if (m_Nationality == Nationality.Swedish) {
                isValid = ValidateAsSwedish();
            } else if (m_Nationality == Nationality.Danish) {
                isValid = ValidateAsDanish();
            } else {
                if (ValidateAsNorwegian()) {
                    isValid = true;
                    m_Nationality = Nationality.Norwegian;
                } else if (ValidateAsSwedish()) {
                    isValid = true;
                    m_Nationality = Nationality.Swedish;
                } else if (ValidateAsDanish()) {
                    isValid = true;
                    m_Nationality = Nationality.Danish;
                }
            }

            return isValid;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Besides the empty case, it needs exactly nine digits starting with 8 or 9 whose last
        /// digit equals the mod-11 check digit.
        /// </summary>
        private bool ValidateAsNorwegian() {
            bool isValid = false;
            string numeric = GetAsNumerical();
            if (numeric.Length == 0) {
                isValid = true;
            } else if (numeric.Length == NumberOfDigitsInNorwegian) {
                if ((numeric.Substring(0, 1) == "8") || (numeric.Substring(0, 1) == "9")) {
                    int checksum = GetControlNumberInNorwegian();
                    if (int.Parse(numeric.Substring(8, 1)) == checksum) {
                        isValid = true;
                    }
                }
            }
            return isValid;
        }

        /// <summary>
        /// Only the digit count is checked; Danish numbers get no check digit test.
        /// </summary>
        private bool ValidateAsDanish() {
            bool isValid = false;
            string numeric = GetAsNumerical();
            if ((numeric.Length == 0) || (numeric.Length == NumberOfDigitsInDanish)) {
                isValid = true;
            }
            return isValid;
        }


        /// <summary>
        /// An empty digit string counts as valid. Ten digits must end with the Luhn check digit
        /// over the first nine. A number known to be Swedish may also have twelve digits, the VAT
        /// number's two-digit suffix after the ten.
        /// </summary>
        private bool ValidateAsSwedish() {
            bool isValid = false;
            string numeric = GetAsNumerical();
            if (numeric.Length == 0) {
                isValid = true;
            } else if ((numeric.Length == NumberOfDigitsInSwedish) || (numeric.Length == NumberOfDigitsInSwedish + 2 && m_Nationality == Nationality.Swedish)) {
                int checksum = GetControlNumberInSwedish();
                if (int.Parse(numeric.Substring(9, 1)) == checksum) {
                    isValid = true;
                }
            }
            return isValid;
        }

        /// <summary>
        /// Splits on digits and keeps the trimmed text before the first one: "no 923456783" gives
        /// "no", which callers compare upper-cased, and text starting with a digit gives "".
        /// </summary>
        private string GetPrefix() {
            char[] delimiterChars = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
            string[] prefixparts = m_OrgNr.Split(delimiterChars);
            return prefixparts[0].Trim();
        }

        //https://www.brreg.no/nyheter/slik-beregner-du-kontrollsifferet/
        private int GetControlNumberInNorwegian() {
            // ValidateAsNorwegian checks the length before calling, so the throw is not reached
            // from there.
            string orgNr = GetAsNumerical();
            int controlNumber = 0;
            if (orgNr.Length != NumberOfDigitsInNorwegian) {
                throw new System.InvalidOperationException("Invalid number of digits");
            }
            int sum = 0;
            sum += int.Parse(orgNr.Substring(0, 1)) * 3;
            sum += int.Parse(orgNr.Substring(1, 1)) * 2;
            sum += int.Parse(orgNr.Substring(2, 1)) * 7;
            sum += int.Parse(orgNr.Substring(3, 1)) * 6;
            sum += int.Parse(orgNr.Substring(4, 1)) * 5;
            sum += int.Parse(orgNr.Substring(5, 1)) * 4;
            sum += int.Parse(orgNr.Substring(6, 1)) * 3;
            sum += int.Parse(orgNr.Substring(7, 1)) * 2;
            // Weights 3,2,7,6,5,4,3,2 apply to the first eight digits: 92345678 sums to 162, 162
            // mod 11 is 8, giving 3, so 923456783 is valid. A remainder of 1 gives 10, which no
            // single digit equals, so such numbers never validate.
            controlNumber = 11 - (sum % 11);
            if (controlNumber == 11) {
                controlNumber = 0;
            }
            return controlNumber;
        }

        //http://www.edugeek.net/forums/general-discussion/70294-swedish-vat-validity-check-code.html
        private static int GetControlNumberInSwedish_Partial(int digit, int digitNum) {
            int result = digit * ((digitNum % 2 == 1) ? 2 : 1); // for odd digits count 2 otherwise 1

            // A doubled digit over 9 is replaced by its digit sum, 7×2=14 becoming 1+4=5; dividing
            // by NumberOfDigitsInSwedish works here because it equals 10.
            if (result > 9) {
                result = (result / NumberOfDigitsInSwedish) + (result % NumberOfDigitsInSwedish);
            }
            return result;
        }

        private int GetControlNumberInSwedish() {
            // There is no length check here; the only caller passes ten or twelve digits.
            string orgNr = GetAsNumerical();
            int sumPartial = 0;
            for (int i = 1; i < NumberOfDigitsInSwedish; i++) {
                sumPartial += GetControlNumberInSwedish_Partial(int.Parse(orgNr.Substring(i - 1, 1)), i);
            }
            // Luhn over the first nine digits: 123456789 sums to 43, so the check digit is
            // (10-3)%10=7 and 1234567897 is valid.
            return (NumberOfDigitsInSwedish - (sumPartial % NumberOfDigitsInSwedish)) % NumberOfDigitsInSwedish;
        }

        #endregion
    }
}
