/*
 * Tests the organisation number, GLN and customer reference factories. Each org number text is
 * parsed into an IOrgNr, whose validity, nationality, formatted forms and list of possible input
 * forms are checked. GLN texts are checked for validity and compact form. The customer reference
 * is checked to follow a linked customer's number until its own number is set directly.
 */
using SelviVio;
using SelviVio.OrgNr;
using Xunit;
using GlnFactory = SelviVio.GLN.Factory;
using KundereferanseFactory = SelviVio.Kundereferanse.Factory;
using OrgNrFactory = SelviVio.OrgNr.Factory;

namespace Melrefen.Tests.SelviVioTests
{
    public class OrgNrGlnTests
    {
        /// <summary>
        /// Each row pairs an input text with its expected validity, country and display form. For
        /// example, 987654325 is valid while 987654321, which differs only in the last digit, is
        /// not, and the Swedish pair behaves the same way.
        /// </summary>
        [Theory]
        [InlineData("987654325", true, Nationality.Norwegian, "NO 987 654 325")]
        [InlineData("NO 987654325 MVA", true, Nationality.Norwegian, "NO 987 654 325 MVA")]
        [InlineData("987654321", false, Nationality.Norwegian, "NO 987 654 321")]
        [InlineData("123456785", false, Nationality.Norwegian, "NO 123 456 785")]
        [InlineData("5566778899", true, Nationality.Swedish, "SE 556677-8899")]
        [InlineData("556677-8898", false, Nationality.Swedish, "SE 556677-8898")]
        [InlineData("DK 12345678", true, Nationality.Danish, "DK 12345678")]
        public void Orgnr_valideres_og_formateres_etter_land(string tekst, bool gyldig, Nationality land, string formatert)
        {
            IOrgNr orgnr = OrgNrFactory.Create(tekst);
            Assert.Equal(gyldig, orgnr.Validate());
            Assert.Equal(land, orgnr.GetNationality());
            Assert.Equal(formatert, orgnr.GetFormatted());
            // Each input text, spaced or compact, must be among the strings returned as possible
            // formats.
            Assert.Contains(tekst, orgnr.GetPossibleFormattedStrings());
        }

        [Fact]
        public void Orgnr_fra_schemeId_og_kompakt_form()
        {
            Assert.Null(OrgNrFactory.Create(""));
            // The scheme id selects Swedish parsing. The compact form prefixes the country code
            // and drops the dash, while GetAsNumerical keeps only the digits.
            IOrgNr orgnr = OrgNrFactory.Create("556677-8899", "SE:ORGNR");
            Assert.Equal("SE5566778899", orgnr.GetCompactFormatted());
            Assert.Equal("5566778899", orgnr.GetAsNumerical());
            // With an explicit nationality, the MVA suffix is kept in the compact form.
            Assert.Equal("NO987654325MVA", OrgNrFactory.Create("987654325MVA", Nationality.Norwegian).GetCompactFormatted());
        }

        /// <summary>
        /// A correct 13-digit code passes and a changed last digit fails. Twelve digits fail, and
        /// the spaced form also fails validation even though the factory accepts it.
        /// </summary>
        [Theory]
        [InlineData("7080000000005", true)]
        [InlineData("7080000000006", false)]
        [InlineData("708000000000", false)]
        [InlineData("708 0000000005", false)]
        public void Gln_kontrollsiffer(string tekst, bool gyldig)
        {
            Assert.Equal(gyldig, GlnFactory.Create(tekst).Validate());
        }

        [Fact]
        public void Gln_varianter()
        {
            Assert.Null(GlnFactory.Create(null));
            var gln = GlnFactory.Create("708 0000000005");
            // The compact form strips the space, and both the spaced input and the compact form
            // are offered as possible strings, in that order.
            Assert.Equal("7080000000005", gln.GetCompact());
            Assert.Equal(new[] { "708 0000000005", "7080000000005" }, gln.GetPossibleFormattedStrings());
        }

        [Fact]
        public void Kundereferanse_følger_kunden_til_nummeret_endres()
        {
            var kunde = new Kunde { KundeNummer = 42 };
            var referanse = KundereferanseFactory.Create(kunde);
            Assert.Equal(42, referanse.Kundenummer);
            kunde.KundeNummer = 43;
            Assert.Equal(43, referanse.Kundenummer);
            // Setting the number directly unlinks the customer, and the reference then keeps its
            // own number. A reference made with no customer reports 0.
            referanse.Kundenummer = 44;
            Assert.Null(referanse.Kunde);
            Assert.Equal(44, referanse.Kundenummer);
            Assert.Equal(0, KundereferanseFactory.Create().Kundenummer);
        }
    }
}
