/*
 * Wraps a number string and checks it as 13 digits whose last digit is a weighted mod-10 check
 * digit over the first twelve. Validate checks the format before calling GetControlNumber, which
 * throws on anything other than 13 digits. The list method offers the raw form and the digits-only
 * form for matching stored text.
 */
using System.Linq;
using System;

namespace SelviVio.GLN
{
    [Serializable]
    class GLN : IGLN
    {
        const int NumberOfDigits = 13;

        private string m_GLN { get; set; }

        public GLN(string gln)
        {
            m_GLN = gln;
        }

        private int GetControlNumber()
        {
            string compactGLN = GetCompact();

            if (compactGLN.Length != NumberOfDigits)
            {
                throw new InvalidOperationException("Invalid number of digits");
            }
            else
            {
                int sum = 0;

                // Weights alternate 1 and 3 from the first digit. For example, 123456789012 sums
                // to 92, so the check digit is (10 - 2) % 10 = 8.
                for (int i = 0; i < 12; i++)
                {
                    sum += int.Parse(compactGLN.Substring(i, 1)) * ((i % 2 == 0) ? 1 : 3);
                }

                return (10 - sum % 10) % 10;
            }
        }

        public bool Validate()
        {
            bool retVal = false;

            // Checks the raw string, not the compact one, so any separator makes the number
            // invalid here instead of reaching the throw in GetControlNumber.
            if (m_GLN.Length == NumberOfDigits && m_GLN.All(c => c >= '0' && c <= '9'))
            {
                retVal = (GetControlNumber() == int.Parse(m_GLN.Substring(12,1)));
            }
            return retVal;
        }

        public string GetCompact()
        {
            return new string(m_GLN.Where(Char.IsDigit).ToArray());
        }

        public string Get()
        {
            return m_GLN;
        }

        public System.Collections.Generic.List<string> GetPossibleFormattedStrings()
        {
            System.Collections.Generic.List<string> retVal = new System.Collections.Generic.List<string>();
            string compactNumber = GetCompact();
            retVal.Add(m_GLN);
            if (!retVal.Contains(compactNumber))
            {
                retVal.Add(compactNumber);
            }
            return retVal;
        }

    }
}
