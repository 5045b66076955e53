/*
 * Holds a customer reference as either a live Kunde or just a customer number, and keeps the two
 * consistent. Setting Kunde copies its number (0 for null), and setting a different number drops
 * the Kunde.
 */
using System;

namespace SelviVio.Kundereferanse
{
    [Serializable]
    class Kundereferanse : IKundereferanse
    {
        private Kunde m_kunde;
        private int m_kundenummer;

        /// <summary>
        /// Constructor without reference
        /// </summary>
        public Kundereferanse()
        {
            Kunde = null;
        }

        /// <summary>
        /// Kontruktor med kundereferanse. Setter opp kundenummer. 
        /// </summary>
        /// <param name="kunde"></param>
        public Kundereferanse(Kunde kunde)
        {
            Kunde = kunde;
        }

        public Kunde Kunde
        {
            get
            {
                return m_kunde;
            }
            set
            {
                m_kunde = value;
                if (m_kunde == null)
                {
                    m_kundenummer = 0;
                }
                else
                {
                    m_kundenummer = m_kunde.KundeNummer;
                }
            }
        }

        public int Kundenummer
        {
            get
            {
                // A held Kunde wins, so later changes to its KundeNummer show up here; the stored
                // number is used only when no Kunde is held.
                if (m_kunde != null)
                {
                    return m_kunde.KundeNummer;
                }
                return m_kundenummer;
            }
            set
            {
                m_kundenummer = value;
                if (m_kunde != null)
                {
                    // Setting a number that differs from the held Kunde's clears the Kunde, so the
                    // reference never points at a customer with another number.
                    if (m_kunde.KundeNummer != m_kundenummer)
                    {
                        m_kunde = null;
                    }
                }
            }
        }
    }
}
