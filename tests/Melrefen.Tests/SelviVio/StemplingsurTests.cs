/*
 * Checks how a time clock user with a log of stamps is written to XML. The user node carries the
 * employee number, and each stamp becomes a loggpost child whose times use the given format
 * pattern.
 */
using System;
using System.Xml;
using SelviVio;
using Xunit;

namespace Melrefen.Tests.SelviVioTests
{
    public class StemplingsurTests
    {
        [Fact]
        public void Stemplinger_eksporteres_som_xml()
        {
            var bruker = new StemplingsurBruker { Medarbeider = new Medarbeider { MedarbeiderNummer = 12 } };
            bruker.Logg.Add(new StemplingsurStempling
            {
                Status = 1, ForrigeOrdreNr = 500, ForrigeJobbNr = "J1", Lokasjon = "Lager",
                TimestampInn = new DateTime(2024, 3, 5, 7, 30, 0), TimestampUt = new DateTime(2024, 3, 5, 15, 0, 0), Ekstern = true
            });
            // A stamp with only its status set still produces a child element, which brings the
            // count to two.
            bruker.Logg.Add(new StemplingsurStempling { Status = 2 });

            var doc = new XmlDocument();
            XmlNode node = bruker.XmlNode(doc, "dd.MM.yyyy HH:mm");

            Assert.Equal("12", node.Attributes["medarbeider_nr"].Value);
            // The attributes appear in a fixed order and the boolean is written as True, so the
            // whole element can be compared as text.
            Assert.Equal("<loggpost status=\"1\" forrige_ordre=\"500\" forrige_jobb=\"J1\" lokasjon=\"Lager\""
                + " tidspunkt_inn=\"05.03.2024 07:30\" tidspunkt_ut=\"05.03.2024 15:00\" ekstern=\"True\" />", node.FirstChild.OuterXml);
            Assert.Equal(2, node.ChildNodes.Count);
            Assert.Equal("2", node.ChildNodes[1].Attributes["status"].Value);
        }
    }
}
