/*
 * Wraps a GLN string, checks its final check digit and lists the textual forms it may appear in.
 * Factory.Create returns null for null or empty input and otherwise wraps the text unchanged, and
 * all digit work runs on the digits-only form from GetCompact.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using SelviVio.GLN;

namespace Melrefen.Common.GLN
{
    public static class Factory
    {
        
        public static IGLN Create(string gln)
        {
            if (string.IsNullOrEmpty(gln))
            {
                return null;
            } else
            {
                return new GLN(gln);
            }
        }
    }

    [System.Serializable()]
    internal class GLN : IGLN
    {
        private const int NumberOfDigits = 13;

        #region properties
        private string m_GLN
        {
            get;
            set;
        }

        #endregion

        #region constructors

        public GLN(string gln)
        {
            m_GLN = gln;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Weights the first twelve digits 1,3,1,3,… from the left and returns what tops the sum up
        /// to a multiple of ten: 123456789012 sums to 92, giving 8, so 1234567890128 is valid.
        /// </summary>
        private int GetControlNumber()
        {
            string gln = GetCompact();
            if (gln.Length != NumberOfDigits)
            {
                throw new System.InvalidOperationException("Invalid number of digits");
            }
            int sumPartial = 0;
            for (int i = 0; i < NumberOfDigits - 1; i++)
            {
                sumPartial += int.Parse(gln.Substring(i, 1)) * (i % 2 == 0 ? 1 : 3);
            }
            return (10 - (sumPartial % 10)) % 10;
        }

        #endregion

        #region public methods

        public bool Validate()
        {
            bool isValid = false;
            // The length check runs on the raw text and the checksum uses the digits only, so
            // text that is not made of exactly 13 ASCII digits is treated as not valid.
            if (m_GLN.Length == NumberOfDigits && m_GLN.All(c => c >= '0' && c <= '9'))
            {
                int checksum = GetControlNumber();
                isValid = checksum == int.Parse(m_GLN.Substring(12, 1));
            }

            return isValid;
        }


        public string GetCompact()
        {
            return new string(m_GLN.Where(char.IsDigit).ToArray());
        }

        public string Get()
        {
            return m_GLN;
        }


        /// <summary>
        /// The raw text comes first and the digits-only form follows only when it differs, so
        /// "12-34" yields "12-34" and "1234", while a pure digit string yields one entry.
        /// </summary>
        public List<string> GetPossibleFormattedStrings()
        {
            List<string> result = new List<string>();
            string compact = GetCompact();
            result.Add(m_GLN);
            if (!result.Contains(compact))
            {
                result.Add(compact);
            }
            return result;
        }

        #endregion
    }
}
