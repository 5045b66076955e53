/*
 * Reads an export file line by line into a customer list and a voucher list. A header line
 * starting with @ switches the parse mode. The exact customer header selects customer parsing, the
 * exact voucher header selects voucher parsing, and any other @ line turns parsing off until the
 * next header. Each data line is split into fields and becomes one KundeData or BilagData when it
 * has enough fields; shorter lines are skipped without notice. All parsing happens in the
 * constructor, so both lists are complete once it returns.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Melrefen.Common.Import.Bilagsregistrering
{
    public class ImportLindbak
    {
        public List<BilagData> LesteBilag { get { return m_lesteBilag; } }
        private List<BilagData> m_lesteBilag = new List<BilagData>();

        public List<KundeData> LesteKunder { get { return m_lesteKunder; } }
        private List<KundeData> m_lesteKunder = new List<KundeData>();

        public ImportLindbak(string fileName)
        {
            // The whole file is read at once, so a missing or unreadable file throws from the
            // constructor.
            string[] lines = System.IO.File.ReadAllLines(fileName);

            foreach (string line in lines)
            {
                ParseLine(line);
            }
        }

        private enum ParseMode { Ingen, Kunde, Bilag };
        /// <summary>
        /// Starts as Ingen, the enum default, so data lines before the first recognised header are
        /// ignored.
        /// </summary>
        private ParseMode currentMode;

        private void ParseLine(string line)
        {
            if (!SetParseMode(line))
            {
                switch (currentMode)
                {
                    case ParseMode.Kunde:
                        ParseCustomer(line);
                        break;
                    case ParseMode.Bilag:
                        ParseVoucher(line);
                        break;
                }
            }
        }

        /// <summary>
        /// Returns true for a header line, so ParseLine does not treat that line as data. A header
        /// is compared after trimming and must match the column list exactly, including the spacing
        /// after each comma.
        /// </summary>
        private bool SetParseMode(string line)
        {
            if (line.Trim().Equals("@Actor (=CustNo, Nm, Ad1, Ad2, PNo, PArea, Ctry, Phone, Fax, Cur)"))
                currentMode = ParseMode.Kunde;
            else if (line.Trim().Equals("@WaVo (VoTp, R1, VoNo, R2, ValDt, VoDt, Txt, DbAcNo, DbTxCd, CrAcNo, CrTxCd, Am, InvoNo, DueDt, CID, Cust)"))
                currentMode = ParseMode.Bilag;
            else if (line.Trim().Length > 0 && line.Trim()[0] == '@')
                currentMode = ParseMode.Ingen;
            else
                return false;

            return true;
        }

        private void ParseCustomer(string line)
        {
            string[] values = Melrefen.Common.StringTools.SplitStartupArguments.SplitArguments(line);

            // Lines with fewer than ten fields are dropped, and any extra fields are ignored.
            if (values.Length >= 10)
            {
                int KundeNr;
                // A customer number that does not parse becomes 0.
                int.TryParse(values[0], out KundeNr);
                KundeData kunde = new KundeData
                {
                    KundeNr = KundeNr,                    //Kundenummer
                    KundeNavn = values[1],                  //Navn
                    Addresse1 = values[2],                  //Addresse
                    Addresse2 = values[3],                  //Addresse
                    PostNr = values[4],                     //Postnummer
                    PostSted = values[5],                   //Poststed
                    Land = values[6],                       //Land
                    telefonNr = values[7],                  //Telefonnr
                    FaxNr = values[8],                      //Faxnr
                    valuta = values[9],                     //Valuta
                };
                m_lesteKunder.Add(kunde);
            }
        }

        private void ParseVoucher(string line)
        {
            string[] values = Melrefen.Common.StringTools.SplitStartupArguments.SplitArguments(line);

            // Lines with fewer than sixteen fields are dropped.
            if (values.Length >= 16)
            {
                DateTime BilagDato;
                // The date must match yyyyMMdd exactly. Any other text leaves DateTime.MinValue.
                DateTime.TryParseExact(values[5], "yyyyMMdd", null, DateTimeStyles.None, out BilagDato);

                int DebetKontoNr;
                int.TryParse(values[7], out DebetKontoNr);

                int KreditKontoNr;
                int.TryParse(values[9], out KreditKontoNr);

                double BruttoBelop;
                // The amount uses a dot as the decimal separator and allows a leading sign,
                // whatever the machine culture. For example, "-1250.50" gives -1250.5. A comma or
                // a thousands separator makes the parse fail and leaves 0.
                double.TryParse(values[11], NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, CultureInfo.GetCultureInfo("en-US"), out BruttoBelop);

                int InvoNr;
                int.TryParse(values[12], out InvoNr);

                DateTime ForfallsDato;
                DateTime.TryParseExact(values[13], "yyyyMMdd", null, DateTimeStyles.None, out ForfallsDato);

                int KundeNr;
                int.TryParse(values[15], out KundeNr);

                // KundeNr is assigned last because an object initializer assigns in written order.
                // Its setter compares the value with the debit and credit account numbers, so
                // assigning it earlier would compare against zeros.
                BilagData bData = new BilagData
                {
                    BilagNr = InvoNr, //fakturanummer
                    BilagDato = BilagDato, // bilagsdato
                    DebetKontoNr = DebetKontoNr, // Debet kontonr
                    KreditKontoNr = KreditKontoNr, // Kredit kontonr
                    BruttoBelop = BruttoBelop, // bruttobeløp
                    ForfallsDato = ForfallsDato, // forfallsdato
                    KundeNr = KundeNr, // kundenr
                };

                m_lesteBilag.Add(bData);
            }
        }
    }
}
