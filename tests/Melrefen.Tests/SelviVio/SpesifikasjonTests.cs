/*
 * Builds order specifications in memory and checks item pricing, the summing of prices up the tree
 * of posts, and the rules for deleting posts. Posts are added under the start post or under a
 * section, each with a Kalk that holds quantities and prices, and Resummer on the start post
 * recalculates the totals.
 */
using System;
using SelviVio;
using Xunit;

namespace Melrefen.Tests.SelviVioTests
{
    public class SpesifikasjonTests
    {
        /// <summary>
        /// Sets PakningsAntall before Antall, so that the quantity of a post priced by amount comes
        /// out as Antall × 10, while any other price unit uses a pack of one.
        /// </summary>
        static SpesPost LeggTilVare(Spesifikasjon spes, SpesPost avsnitt, string varenr, VarePrisEnhet enhet, decimal antall, VarePris pris)
        {
            var vare = new Vare { Varenr = varenr, FagområdeId = 1, PrisEnhet = enhet, Beskrivelse = "Vare " + varenr };
            SpesPost post = spes.AddSpesPost(avsnitt, SpesPostType.vare);
            ((SpesVare)post.Info).SettVareData(vare);
            post.Kalk.PakningsAntall = enhet == VarePrisEnhet.mengde ? 10 : 1;
            post.Kalk.Antall = antall;
            post.Kalk.SettPriser(vare, pris);
            return post;
        }

        [Fact]
        public void Priser_summeres_fra_varer_opp_til_startposten()
        {
            var spes = new BestillingSpesifikasjon();
            SpesPost avsnitt = spes.AddSpesPost(SpesPostType.avsnitt);
            // For the pipe, 3 packs of 10 give a Mengde of 30; at a sale price of 2 that makes a
            // Beløp of 60 and a PrisPerPakke of 20, while the tap is 2 × 50 = 100.
            SpesPost rør = LeggTilVare(spes, avsnitt, "R1", VarePrisEnhet.mengde, 3, new VarePris { SalgsPris = 2, Selvkost = 1, ListePris = 4 });
            SpesPost kran = LeggTilVare(spes, avsnitt, "K1", VarePrisEnhet.pakke, 2, new VarePris { SalgsPris = 50, Selvkost = 40, ListePris = 100 });

            Assert.Equal(30m, rør.Kalk.Mengde);
            Assert.Equal(60m, rør.Kalk.Beløp);
            Assert.Equal(75m, rør.Kalk.RabattSelvkost);
            Assert.Equal(20m, rør.Kalk.PrisPerPakke);
            Assert.Equal(100m, kran.Kalk.Beløp);
            Assert.Equal(SpesPostType.time, spes.AddSpesPost(avsnitt, SpesPostType.time).PostType);

            // After summing, the section holds 60 + 100 = 160, a cost of 30 × 1 + 2 × 40 = 110 and
            // a list price of 30 × 4 + 2 × 100 = 320; the time post adds nothing.
            spes.StartPost.Resummer();
            Assert.Equal(160m, avsnitt.Kalk.Beløp);
            Assert.Equal(110m, avsnitt.Kalk.SelvkostPris);
            Assert.Equal(320m, spes.StartPost.Kalk.ListePris);
            Assert.Equal(160m, spes.StartPost.Kalk.Beløp);

            Assert.Same(kran, Assert.Single(spes.FinnVarer(1, "K1")));
            // A deleted post moves to SlettedePoster, and after summing again only the pipe's 60
            // remains.
            spes.SlettPost(kran);
            Assert.Same(kran, Assert.Single(spes.SlettedePoster));
            spes.StartPost.Resummer();
            Assert.Equal(60m, spes.StartPost.Kalk.Beløp);
            Assert.Empty(spes.FinnVarer(1, "K1"));
        }

        [Fact]
        public void Mengde_og_antall_følger_pakningen()
        {
            var spes = new BestillingSpesifikasjon();
            SpesPost post = spes.AddSpesPost(SpesPostType.vare);
            // With Antall 3 and Mengde 30, the pack size is derived as 30 / 3 = 10; setting Mengde
            // to 50 afterwards gives an Antall of 50 / 10 = 5.
            post.Kalk.SettMengdeOgAntall(3, 30);
            Assert.Equal(10m, post.Kalk.PakningsAntall);
            post.Kalk.Mengde = 50;
            Assert.Equal(5m, post.Kalk.Antall);
            Assert.Throws<InvalidOperationException>(() => post.Kalk.PakningsAntall = 0);
        }

        [Fact]
        public void Bare_løvposter_i_egen_spesifikasjon_kan_slettes()
        {
            var spes = new BestillingSpesifikasjon();
            SpesPost avsnitt = spes.AddSpesPost(SpesPostType.avsnitt);
            spes.AddSpesPost(avsnitt, SpesPostType.vare);

            // Deleting a section that still has children, deleting the start post, or deleting a
            // post that belongs to another specification each throws.
            Assert.Throws<InvalidOperationException>(() => spes.SlettPost(avsnitt));
            Assert.Throws<InvalidOperationException>(() => spes.SlettPost(spes.StartPost));
            SpesPost fremmed = new BestillingSpesifikasjon().AddSpesPost(SpesPostType.vare);
            Assert.Throws<InvalidOperationException>(() => spes.SlettPost(fremmed));
        }
    }
}
