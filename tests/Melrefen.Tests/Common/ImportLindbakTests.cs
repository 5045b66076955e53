/*
 * Checks that ImportLindbak reads a tagged text file, where an @ line names a record type and its
 * field order and the lines after it hold space-separated values with quoted strings, into
 * customers and vouchers. Each test writes a temporary file, builds the importer and deletes the
 * file before reading LesteKunder or LesteBilag. The checks can only pass if the constructor has
 * read the whole file. The second test shows that a line holding only blanks and tabs inside a
 * section is skipped rather than read as a record.
 */
using System;
using System.IO;
using System.Linq;
using Melrefen.Common.Import.Bilagsregistrering;
using Xunit;

namespace Melrefen.Tests.CommonTests
{
    public class ImportLindbakTests
    {
        [Fact]
        public void Kunder_og_bilag_leses_fra_fil()
        {
            string fil = Path.GetTempFileName();
            // The first voucher debits the customer account 10001 and credits 3000; the second is
            // the reverse, with a negative amount. The @Vat section adds a type that produces
            // neither customers nor vouchers.
            File.WriteAllLines(fil, new[]
            {
                "@Actor (=CustNo, Nm, Ad1, Ad2, PNo, PArea, Ctry, Phone, Fax, Cur)",
                "10001 \"Ola Nordmann\" \"Storgata 1\" \"\" 0150 Oslo NO 22222222 \"\" NOK",
                "@WaVo (VoTp, R1, VoNo, R2, ValDt, VoDt, Txt, DbAcNo, DbTxCd, CrAcNo, CrTxCd, Am, InvoNo, DueDt, CID, Cust)",
                "1 0 501 0 20240305 20240305 \"Faktura 501\" 10001 0 3000 3 1250.50 501 20240319 \"\" 10001",
                "2 0 502 0 20240306 20240306 \"Kreditnota 502\" 3000 3 10001 0 -250.00 502 20240320 \"\" 10001",
                "@Vat (VatCd, Rt)",
                "3 25",
            });

            var import = new ImportLindbak(fil);
            File.Delete(fil);

            var kunde = import.LesteKunder.Single();
            Assert.Equal(10001, kunde.KundeNr);
            Assert.Equal("Ola Nordmann", kunde.KundeNavn);
            Assert.Equal("Storgata 1", kunde.Addresse1);
            // An empty quoted field "" must come back as an empty string, not null.
            Assert.Equal("", kunde.Addresse2);
            // The postal number stays text, so the leading zero of 0150 survives.
            Assert.Equal("0150", kunde.PostNr);
            Assert.Equal("NOK", kunde.valuta);
            // Two vouchers are expected, one per @WaVo data line; the @Vat line must not add a
            // third.
            Assert.Equal(2, import.LesteBilag.Count);
            var faktura = import.LesteBilag[0];
            Assert.Equal(501, faktura.BilagNr);
            Assert.Equal(new DateTime(2024, 3, 5), faktura.BilagDato);
            Assert.Equal(new DateTime(2024, 3, 19), faktura.ForfallsDato);
            // The amount text 1250.50 uses a period as the decimal separator.
            Assert.Equal(1250.50, faktura.BruttoBelop);
            Assert.Equal(10001, faktura.DebetKontoNr);
            Assert.Equal(3000, faktura.KreditKontoNr);
            // DebetType is 1 here because the debit account equals the customer number 10001.
            Assert.Equal(1, faktura.DebetType);
            var kreditnota = import.LesteBilag[1];
            Assert.Equal(-250.00, kreditnota.BruttoBelop);
            // On the credit note the customer 10001 is on the credit side, so KreditType becomes 1
            // and DebetType 0.
            Assert.Equal(1, kreditnota.KreditType);
            Assert.Equal(0, kreditnota.DebetType);
        }

        [Fact]
        public void Linje_med_bare_mellomrom_hoppes_over()
        {
            string fil = Path.GetTempFileName();
            File.WriteAllLines(fil, new[]
            {
                "@Actor (=CustNo, Nm, Ad1, Ad2, PNo, PArea, Ctry, Phone, Fax, Cur)",
                " \t ",
                "10001 \"Ola Nordmann\" \"Storgata 1\" \"\" 0150 Oslo NO 22222222 \"\" NOK",
            });

            var import = new ImportLindbak(fil);
            File.Delete(fil);

            Assert.Equal(10001, import.LesteKunder.Single().KundeNr);
        }
    }
}
