/*
 * Checks the licence's module list: adding modules with standard or own names, the lookup of
 * standard modules, and converting a licence to another product, which adds and removes modules.
 */
using System;
using System.Linq;
using SelviVio;
using Xunit;

namespace Melrefen.Tests.SelviVioTests
{
    public class LisensTests
    {
        [Fact]
        public void Moduler_legges_til_og_standardnavn_brukes()
        {
            var lisens = new MelrefenLisens();
            // Module 57 keeps its standard name, not the name given here.
            lisens.AddModul(57, "annet navn");
            lisens.AddModul(500, "Tillegg", "nøkkel");
            // Adding 500 again neither adds a second entry nor renames it.
            lisens.AddModul(500, "Nytt navn");
            lisens.AddModul(1);

            Assert.True(lisens.HarModul(57));
            Assert.False(lisens.HarModul(21));
            // The list is sorted by id, whatever the order the modules were added in.
            Assert.Equal(new[] { 1, 57, 500 }, lisens.moduler.Select(m => m.modulId));
            Assert.Equal("Dokumentbehandling - generell", lisens.moduler.ElementAt(1).modulNavn);
            Assert.Equal("Tillegg", lisens.moduler.ElementAt(2).modulNavn);
            // Adding 501 without a name throws, where 500 with a name was accepted.
            Assert.Throws<InvalidOperationException>(() => lisens.AddModul(501));
        }

        [Fact]
        public void ModulInfo_kjenner_standardmodulene()
        {
            Assert.True(ModulInfo.ErStdModul(86));
            Assert.Equal("Serviceavtaler", ModulInfo.StdModulNavn(83));
            Assert.False(ModulInfo.ErStdModul(2));
            Assert.Null(ModulInfo.StdModulNavn(2));
        }

        [Fact]
        public void KonverterTil_oppgraderer_og_fjerner_moduler()
        {
            var lisens = new MelrefenLisens { Produkt = MelrefenLisensProdukt.Melrefen17 };
            foreach (int modul in new[] { 1, 21, 68, 80, 82 })
                lisens.AddModul(modul);
            lisens.AddModul(500, "Tillegg");

            lisens.KonverterTil(MelrefenLisensProdukt.Melrefen18);

            Assert.Equal(MelrefenLisensProdukt.Melrefen18, lisens.Produkt);
            // 17 to 18: 68, 80 and 82 are gone, 23, 63 and 86 are added, and 1, 21 and the own
            // module 500 stay.
            Assert.Equal(new[] { 1, 21, 23, 63, 86, 500 }, lisens.moduler.Select(m => m.modulId));
        }

        [Fact]
        public void KonverterTil_fra_eldre_produkt_går_via_17()
        {
            var lisens = new MelrefenLisens { Produkt = MelrefenLisensProdukt.Melrefen14 };
            lisens.AddModul(72);
            lisens.AddModul(82);

            lisens.KonverterTil(MelrefenLisensProdukt.Melrefen19);

            Assert.Equal(MelrefenLisensProdukt.Melrefen19, lisens.Produkt);
            // 14 to 19 turns {72, 82} into {23}.
            Assert.Equal(new[] { 23 }, lisens.moduler.Select(m => m.modulId));

            // Converting to a lower product is also accepted and sets Produkt.
            lisens.KonverterTil(MelrefenLisensProdukt.Melrefen17);
            Assert.Equal(MelrefenLisensProdukt.Melrefen17, lisens.Produkt);
        }
    }
}
