/*
 * Holds one voucher read from an import file. Setting KundeNr also marks the debit side or the
 * credit side as type 1 when that side's account number equals the customer number.
 */
namespace Melrefen.Common.Import.Bilagsregistrering
{
    public class BilagData
    {
        public short BilagType { get; set; }

        public int BilagNr { get; set; }

        public int KontoNr { get; set; }

        public int KreditKontoNr { get; set; }

        public int KreditType { get; set; }

        public int DebetKontoNr { get; set; }

        public short DebetType { get; set; }

        public double BruttoBelop { get; set; }

        public int LeverandorNr { get; set; }

        private int m_KundeNr;
        public int KundeNr
        {
            get
            {
                return m_KundeNr;
            }
            set
            {
                m_KundeNr = value;
                // The setter only ever sets the type to 1, never back, and it needs the account
                // numbers to be set first. For example, KreditKontoNr 10500 followed by KundeNr
                // 10500 gives KreditType 1.
                if (value == KreditKontoNr) KreditType = 1;
                if (value == DebetKontoNr) DebetType = 1;
            }
        }

        public System.DateTime BilagDato { get; set; }

        public System.DateTime ForfallsDato { get; set; }
    }
}
