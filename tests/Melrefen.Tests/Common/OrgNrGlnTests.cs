/*
 * Tests that the org number factory works out the nationality from a country prefix, a scheme or
 * the digit count. It also checks the check digit and produces spaced and compact formats. GLN
 * numbers are checked for length, digits and check digit.
 */
using Melrefen.Common.OrgNr;
using SelviVio.OrgNr;
using Xunit;
using GlnFactory = Melrefen.Common.GLN.Factory;
using OrgNrFactory = Melrefen.Common.OrgNr.Factory;

namespace Melrefen.Tests.CommonTests
{
    public class OrgNrGlnTests
    {
        /// <summary>
        /// 987654325 and 987654321 differ only in the last digit, so the second fails the check
        /// digit. A lowercase "no" prefix and "mva" suffix are accepted and formatted in capitals.
        /// Ten Swedish digits are split 6-4 with a hyphen, and eight digits are read as Danish.
        /// </summary>
        [Theory]
        [InlineData("987654325", true, Nationality.Norwegian, "NO 987 654 325")]
        [InlineData("no 987654325mva", true, Nationality.Norwegian, "NO 987 654 325 MVA")]
        [InlineData("987654321", false, Nationality.Norwegian, "NO 987 654 321")]
        [InlineData("SE 5566778899", true, Nationality.Swedish, "SE 556677-8899")]
        [InlineData("5566778890", false, Nationality.Swedish, "SE 556677-8890")]
        [InlineData("12345678", true, Nationality.Danish, "DK 12345678")]
        public void Organisasjonsnummer_valideres_og_formateres(string tekst, bool gyldig, Nationality nasjonalitet, string formatert)
        {
            var orgNr = OrgNrFactory.Create(tekst);

            Assert.Equal(gyldig, orgNr.Validate());
            Assert.Equal(nasjonalitet, orgNr.GetNationality());
            Assert.Equal(formatert, orgNr.GetFormatted());
        }

        [Fact]
        public void Organisasjonsnummer_med_skjema_og_uten_tekst()
        {
            // The scheme DK:CVR decides the nationality even though the text has nine digits.
            Assert.Equal(Nationality.Danish, OrgNrFactory.Create("123456789", "DK:CVR").GetNationality());
            Assert.Equal("SE5566778899", OrgNrFactory.Create("5566778899", Nationality.Swedish).GetCompactFormatted());
            Assert.True(OrgNrFactory.Create("556677889901", "SE:VAT").Validate());
            // Empty text gives null, not an invalid number object.
            Assert.Null(OrgNrFactory.Create(""));
        }

        /// <summary>
        /// A GLN has 13 digits, and the last one is the check digit. Changing it, dropping a digit
        /// or using a letter makes it invalid.
        /// </summary>
        [Theory]
        [InlineData("7080000123452", true)]
        [InlineData("7080000123453", false)]
        [InlineData("708000012345", false)]
        [InlineData("708000012345A", false)]
        public void GLN_valideres(string tekst, bool gyldig)
        {
            Assert.Equal(gyldig, GlnFactory.Create(tekst).Validate());
        }
    }
}
