/*
 * Holds an organisation number string and treats it as Norwegian (9 digits), Swedish (10, or 12
 * when known to be Swedish) or Danish (8). The nationality comes from an explicit value, a scheme
 * ID, a letter prefix or the digit count. It is cached in a field that GetNationality and Validate
 * may fill in later by different rules, so formatting and validation results can depend on which
 * of them ran first. Formatting methods slice the digits-only form into display, compact or every
 * accepted written variant, and Validate applies a country-specific check-digit rule.
 */
using System.Linq;
using System;

namespace SelviVio.OrgNr
{
    [Serializable]
    class OrgNr : IOrgNr
    {
        /// <summary>
        /// Digit counts, ignoring separators, that GetNationality uses to infer the country when no
        /// prefix names it.
        /// </summary>
        const int NumberOfDigitsInNorwegian = 9;
        const int NumberOfDigitsInSwedish = 10;
        const int NumberOfDigitsInDanish = 8;

        private string m_OrgNr { get; set; }
        private Nationality m_Nationality { get; set; } = Nationality.Unknown;

        public OrgNr(string OrgNr)
        {
            m_OrgNr = OrgNr;
            m_Nationality = Nationality.Unknown;
            // GetNationality infers only while the field is Unknown, so the field is reset first.
            // Inference tries the letter prefix, then the digit count.
            m_Nationality = GetNationality();
        }

        /// <summary>
        /// Takes the nationality as given; an Unknown value is inferred later by GetNationality or
        /// Validate.
        /// </summary>
        public OrgNr(string OrgNr, Nationality nationality)
        {
            m_OrgNr = OrgNr;
            m_Nationality = nationality;
        }

        /// <summary>
        /// This ctor attempts to guess the nationality of the OrgNr based on the input
        /// </summary>
        /// <param name="OrgNr"/>
        /// <param name="schemeID"></param>
        public OrgNr(string OrgNr, string schemeID)
        {
            m_OrgNr = OrgNr;

            // Scheme IDs are matched exactly and case-sensitively: two NO schemes and two SE
            // schemes set those countries, and five DK schemes set Danish.
            if (schemeID == "NO:ORGNR")
            {
                m_Nationality = Nationality.Norwegian;
                return;
            }

            if (schemeID == "NO:VAT")
            {
                m_Nationality = Nationality.Norwegian;
                return;
            }

            if (schemeID == "SE:ORGNR")
            {
                m_Nationality = Nationality.Swedish;
                return;
            }

            if (schemeID == "SE:VAT")
            {
                m_Nationality = Nationality.Swedish;
                return;
            }

            if (schemeID == "DK:P")
            {
                m_Nationality = Nationality.Danish;
                return;
            }

            if (schemeID == "DK:CPR")
            {
                m_Nationality = Nationality.Danish;
                return;
            }

            if (schemeID == "DK:CVR")
            {
                m_Nationality = Nationality.Danish;
                return;
            }

            if (schemeID == "DK:SE")
            {
                m_Nationality = Nationality.Danish;
                return;
            }

            if (schemeID == "DK:VANS")
            {
                m_Nationality = Nationality.Danish;
                return;
            }

            // Any other scheme ID, including null, falls back to inference from the prefix and the
            // digit count.
            m_Nationality = GetNationality();
        }

        /// <summary>
        /// Keeps only the characters Char.IsDigit accepts, dropping letters, spaces, dashes and
        /// prefixes; "NO 812 345 672 MVA" gives "812345672".
        /// </summary>
        public string GetAsNumerical()
        {
            return new string(m_OrgNr.Where(Char.IsDigit).ToArray());
        }

        public string GetAsAlphaNumerical()
        {
            return m_OrgNr;
        }

        /// <summary>
        /// Builds display text from the digits only, so the output is the same however the input
        /// was spaced. With Unknown nationality it returns an empty string.
        /// </summary>
        public string GetFormatted()
        {
            string retString = String.Empty;
            string numOrgNr = GetAsNumerical();
            if (m_Nationality == Nationality.Norwegian)
            {
                retString += "NO ";
                // Norwegian needs at least nine digits and Swedish at least ten, or Substring
                // throws; any digits beyond these are left out.
                retString += numOrgNr.Substring(0, 3);
                retString += " ";
                retString += numOrgNr.Substring(3, 3);
                retString += " ";
                retString += numOrgNr.Substring(6, 3);
                // The MVA suffix is kept when the raw input contains it in any letter case, so
                // "no812345672mva" formats as "NO 812 345 672 MVA".
                retString += m_OrgNr.ToUpper().Contains("MVA") ? " MVA" : String.Empty;
            }
            else if (m_Nationality == Nationality.Swedish)
            {
                retString += "SE ";
                retString += numOrgNr.Substring(0, 6);
                retString += "-";
                retString += numOrgNr.Substring(6, 4);
            }
            else if (m_Nationality == Nationality.Danish)
            {
                retString += "DK ";
                // Danish digits are appended ungrouped, whatever their count.
                retString += numOrgNr;
            }

            return retString;
        }

        /// <summary>
        /// Strips the spaces from GetFormatted, and for Swedish also the dash: "SE 123456-7897"
        /// becomes "SE1234567897". Unknown nationality gives an empty string.
        /// </summary>
        public string GetCompactFormatted()
        {
            string retString = String.Empty;
            if (m_Nationality == Nationality.Norwegian)
            {
                retString = GetFormatted().Replace(" ", "");
            }
            else if (m_Nationality == Nationality.Swedish)
            {
                retString = GetFormatted().Replace(" ", "");
                retString = retString.Replace("-", "");
            }
            else if (m_Nationality == Nationality.Danish)
            {
                retString = GetFormatted().Replace(" ", "");
            }

            return retString;
        }

        public Nationality GetNationality()
        {
            // Only fills an Unknown field and stores the result, so later calls return the cached
            // country and never override an explicit or scheme-given nationality.
            if (m_Nationality == Nationality.Unknown)
            {
                string prefix = GetPrefix();
                if (prefix.ToUpper() == "NO")
                {
                    m_Nationality = Nationality.Norwegian;
                }
                else if (prefix.ToUpper() == "SE")
                {
                    m_Nationality = Nationality.Swedish;
                }
                else if (prefix.ToUpper() == "DK")
                {
                    m_Nationality = Nationality.Danish;
                }
            }
            // Without a recognised prefix, the digit count decides: 8 gives Danish, 9 Norwegian
            // and 10 Swedish. Any other count stays Unknown and is retried on the next call.
            if (m_Nationality == Nationality.Unknown)
            {
                string numOrgNr = GetAsNumerical();
                if (numOrgNr.Length == NumberOfDigitsInDanish)
                {
                    m_Nationality = Nationality.Danish;
                }
                else if (numOrgNr.Length == NumberOfDigitsInNorwegian)
                {
                    m_Nationality = Nationality.Norwegian;
                }
                else if (numOrgNr.Length == NumberOfDigitsInSwedish)
                {
                    m_Nationality = Nationality.Swedish;
                }

            }

            return m_Nationality;
        }

        /// <summary>
        /// Lists every prefix, number and suffix combination the country accepts, for matching
        /// against stored text. Norwegian gives 3 × 2 × 3 = 18 strings, Swedish 3 × 4 × 1 = 12,
        /// Danish 3, and Unknown only the bare digits. The prefix and suffix lists each carry an
        /// empty entry, so the bare number is always included.
        /// </summary>
        public System.Collections.Generic.List<string> GetPossibleFormattedStrings()
        {
            string numOrgNr = GetAsNumerical();
            // Calling GetNationality here may fix the cached nationality as a side effect.
            Nationality nationality = GetNationality();

            System.Collections.Generic.List<string> prefixParts = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> orgnrParts = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> suffixParts = new System.Collections.Generic.List<string>();

            if (nationality == Nationality.Norwegian)
            {
                prefixParts.Add("NO");
                prefixParts.Add("NO ");
                prefixParts.Add("");

                orgnrParts.Add(numOrgNr);
                orgnrParts.Add(numOrgNr.Substring(0, 3) + " " + numOrgNr.Substring(3, 3) + " " + numOrgNr.Substring(6, 3));

                suffixParts.Add("MVA");
                suffixParts.Add(" MVA");
                suffixParts.Add("");
            }
            else if (nationality == Nationality.Swedish)
            {
                prefixParts.Add("SE");
                prefixParts.Add("SE ");
                prefixParts.Add("");

                orgnrParts.Add(numOrgNr);
                // The Swedish variants separate the first six digits from the next four with a
                // dash, a plus sign or a space; digits past the tenth are dropped.
                orgnrParts.Add(numOrgNr.Substring(0, 6) + "-" + numOrgNr.Substring(6, 4));
                orgnrParts.Add(numOrgNr.Substring(0, 6) + "+" + numOrgNr.Substring(6, 4));
                orgnrParts.Add(numOrgNr.Substring(0, 6) + " " + numOrgNr.Substring(6, 4));

                suffixParts.Add("");
            }
            else if (nationality == Nationality.Danish)
            {
                prefixParts.Add("DK");
                prefixParts.Add("DK ");
                prefixParts.Add("");

                orgnrParts.Add(numOrgNr);

                suffixParts.Add("");
            }
            else
            {
                prefixParts.Add("");
                orgnrParts.Add(numOrgNr);
                suffixParts.Add("");
            }
            System.Collections.Generic.List<string> combinations = new System.Collections.Generic.List<string>();
            foreach (string prefix in prefixParts)
            {
                foreach (string orgnr in orgnrParts)
                {
                    foreach (string suffix in suffixParts)
                    {
                        combinations.Add(prefix + orgnr + suffix);
                    }
                }
            }
            return combinations;
        }

        /// <summary>
        /// Returns the text before the first digit, trimmed: "NO 812345672" gives "NO", and input
        /// that starts with a digit gives an empty string.
        /// </summary>
        private string GetPrefix()
        {
            char[] seps = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
            return (m_OrgNr.Split(seps)[0]).Trim();
        }


        /// <summary>
        /// Validate infers nationality from the prefix only, not the digit count. If the
        /// nationality is still Unknown, it tries Norwegian, Swedish and Danish in that order and
        /// stores the first that passes.
        /// </summary>
        public bool Validate()
        {
            bool retVal = false;
            if (m_Nationality == Nationality.Unknown)
            {

                string prefix = GetPrefix();
                if (prefix.ToUpper() == "NO")
                {
                    m_Nationality = Nationality.Norwegian;
                }
                else if (prefix.ToUpper() == "SE")
                {
                    m_Nationality = Nationality.Swedish;
                }
                else if (prefix.ToUpper() == "DK")
                {
                    m_Nationality = Nationality.Danish;
                }
            }

            if (m_Nationality == Nationality.Norwegian)
            {
                retVal = ValidateAsNorwegian();
            }
            else if (m_Nationality == Nationality.Swedish)
            {
                retVal = ValidateAsSwedish();
            }
            else if (m_Nationality == Nationality.Danish)
            {
                retVal = ValidateAsDanish();
            }
            else if (ValidateAsNorwegian())
            {
                // Reached only with Unknown nationality. Each rule accepts an empty digit string,
                // so input with no digits comes out valid and Norwegian.
                retVal = true;
                m_Nationality = Nationality.Norwegian;
            }
            else if (ValidateAsSwedish())
            {
                retVal = true;
                m_Nationality = Nationality.Swedish;
            }
            else if (ValidateAsDanish())
            {
                retVal = true;
                m_Nationality = Nationality.Danish;
            }
            return retVal;
        }

        /// <summary>
        /// Valid when empty, or when it has nine digits starting with 8 or 9 and its last digit
        /// equals the weighted mod-11 check digit.
        /// </summary>
        private bool ValidateAsNorwegian()
        {
            bool retVal = false;
            string numericalOrgNr = GetAsNumerical();
            if (numericalOrgNr.Length == 0)
            {
                retVal = true;
            }
            else if (numericalOrgNr.Length == NumberOfDigitsInNorwegian)
            {
                if (numericalOrgNr.Substring(0, 1) == "8" || numericalOrgNr.Substring(0, 1) == "9")
                {
                    int controlNumber = GetControlNumberInNorwegian();
                    int orgNrControlNumber = int.Parse(numericalOrgNr.Substring(8, 1));
                    if (orgNrControlNumber == controlNumber)
                    {
                        retVal = true;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Accepts an empty number or exactly eight digits; no check digit is computed for Danish.
        /// </summary>
        private bool ValidateAsDanish()
        {
            bool retVal = false;
            string numericalOrgNr = GetAsNumerical();
            if (numericalOrgNr.Length == 0)
            {
                retVal = true;
            }
            else if (numericalOrgNr.Length == NumberOfDigitsInDanish)
            {
                return true;
            }

            return retVal;
        }

        /// <summary>
        /// Accepts an empty number, or ten digits whose last digit matches the Luhn check digit
        /// over the first nine. A number known to be Swedish may also have twelve digits, the VAT
        /// number's two-digit suffix after the ten.
        /// </summary>
        private bool ValidateAsSwedish()
        {
            bool retVal = false;
            string numericalOrgNr = GetAsNumerical();
            if (numericalOrgNr.Length == 0)
            {
                retVal = true;
            }
            else if ((numericalOrgNr.Length == NumberOfDigitsInSwedish) || (numericalOrgNr.Length == NumberOfDigitsInSwedish + 2 && m_Nationality == Nationality.Swedish))

            {
                // The check digit is always the tenth digit; in the twelve-digit form, the last
                // two digits are not checked.
                int controlNumber = GetControlNumberInSwedish();
                int orgNrControlNumber = int.Parse(numericalOrgNr.Substring(9, 1));
                if (orgNrControlNumber == controlNumber)
                {
                    retVal = true;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Weights the first eight digits 3, 2, 7, 6, 5, 4, 3, 2 and takes 11 minus the sum mod 11,
        /// with 11 mapped to 0. For 81234567 the sum is 130 and 130 % 11 = 9, so the check digit is
        /// 2, giving 812345672.
        /// </summary>
        private int GetControlNumberInNorwegian()
        {
            string numericalOrgNr = GetAsNumerical();
            int retVal = 0;
            if (numericalOrgNr.Length != NumberOfDigitsInNorwegian)
            {
                throw new InvalidOperationException("Invalid number of digits");
            }
            else
            {
                int sum = 0;
                sum += int.Parse(numericalOrgNr.Substring(0, 1)) * 3;
                sum += int.Parse(numericalOrgNr.Substring(1, 1)) * 2;
                sum += int.Parse(numericalOrgNr.Substring(2, 1)) * 7;
                sum += int.Parse(numericalOrgNr.Substring(3, 1)) * 6;
                sum += int.Parse(numericalOrgNr.Substring(4, 1)) * 5;
                sum += int.Parse(numericalOrgNr.Substring(5, 1)) * 4;
                sum += int.Parse(numericalOrgNr.Substring(6, 1)) * 3;
                sum += int.Parse(numericalOrgNr.Substring(7, 1)) * 2;

                retVal = 11 - sum % 11;

                // A result of 10 is left as is; it can never equal a single digit, so such numbers
                // fail validation.
                if (retVal == 11)
                {
                    retVal = 0;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Doubles digits at odd 1-based positions and replaces any result above nine with its
        /// digit sum, so 7 doubled is 14, giving 1 + 4 = 5. The Swedish digit-count constant serves
        /// as the base 10 here.
        /// </summary>
        private static int GetControlNumberInSwedish_Partial(int digit, int digitNum)
        {
            int v = digit * (((digitNum % 2) == 1) ? 2 : 1);
            if (v > 9)
            {
                v = v / NumberOfDigitsInSwedish + v % NumberOfDigitsInSwedish;
            }

            return v;
        }

        /// <summary>
        /// Sums the nine partial values and takes (10 - sum % 10) % 10. For 123456789 the values
        /// are 2, 2, 6, 4, 1, 6, 5, 8 and 9, summing to 43, so the check digit is 7, giving
        /// 1234567897.
        /// </summary>
        private int GetControlNumberInSwedish()
        {
            string numericalOrgNr = GetAsNumerical();
            int sum = 0;
            for (int i = 1; i < NumberOfDigitsInSwedish; i++)
            {
                sum += GetControlNumberInSwedish_Partial(int.Parse(numericalOrgNr.Substring(i - 1, 1)), i);
            }
            return (NumberOfDigitsInSwedish - (sum % NumberOfDigitsInSwedish)) % NumberOfDigitsInSwedish;
        }
    }
}
