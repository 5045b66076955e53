/*
 * Builds EHF (UBL) invoices, credit notes and orders through the factory, runs the Corrector over
 * them, serializes them and checks the XML or the corrected objects; it also checks tax-code
 * categories and the endpoint guard. Each document test uses the shared helpers: Part makes a
 * party, Vare an item, and TomMva a tax total for CorrectMVASums to fill. Skriv turns a finished
 * document into an XDocument so the asserts can read it by namespace-qualified names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Melrefen.Common.Codes;
using Melrefen.Common.Formats.EHF;
using Melrefen.Common.Formats.EHF.Schemas.Schema.UBL_2;
using Melrefen.Common.Tax;
using SelviVio.OrgNr;
using Xunit;
using Ehf = Melrefen.Common.Formats.EHF.Factory;
using OrgNrFactory = Melrefen.Common.OrgNr.Factory;

namespace Melrefen.Tests.CommonTests.EHF
{
    public class EhfTests
    {
        /// <summary>
        /// The cac and cbc UBL namespaces; Cac + "TaxTotal" forms the qualified XName that Element
        /// and Descendants need, since a bare local name would match nothing.
        /// </summary>
        static readonly XNamespace Cac = Namespaces.Cac, Cbc = Namespaces.Cbc;

        /// <summary>
        /// Serializes any factory document to memory and reads it back, so the asserts see exactly
        /// the bytes the serializer wrote.
        /// </summary>
        static XDocument Skriv(object dokument)
        {
            var strom = new MemoryStream();
            Ehf.CreateEHFSerializer(dokument).Serialize(strom);
            // Serialize leaves the stream at its end; without rewinding, XDocument.Load would find
            // no content and throw.
            strom.Position = 0;
            return XDocument.Load(strom);
        }

        /// <summary>
        /// One parsed organisation number supplies the endpoint, the party identification and the
        /// tax scheme, so all three carry the same number.
        /// </summary>
        static PartyType Part(string orgnr, string navn)
        {
            IOrgNr o = OrgNrFactory.Create(orgnr);
            return Ehf.CreateParty(Ehf.CreateEndpointID(o), Ehf.CreatePartyIdentifications(Ehf.CreatePartyIdentification(o)),
                Ehf.CreatePartyName(navn), Ehf.CreateAddress("Storgata 1", "0150", "Oslo"), Ehf.CreatePartyTaxSchemes(o), null, null);
        }

        /// <summary>
        /// Every item gets the UTG_HOY_SATS code whatever the rate; only the percent differs. This
        /// is why the first test expects category "S" for both the 25 and the 15 rate.
        /// </summary>
        static ItemType Vare(string navn, decimal sats)
        {
            return Ehf.CreateItem(navn, navn, Ehf.CreateTaxCategory(sats, TaxUtilities.GetTaxCode(TaxCode.UTG_HOY_SATS)));
        }

        /// <summary>
        /// Tax amount and both subtotals (25 then 15) start at zero, so any tax figure in the
        /// output must come from CorrectMVASums.
        /// </summary>
        static TaxTotalType[] TomMva()
        {
            var s = TaxUtilities.GetTaxCode(TaxCode.UTG_HOY_SATS);
            return new[] { Ehf.CreateTaxTotal(0, new List<TaxSubtotalType> { Ehf.CreateTaxSubtotal(0, 0, 25, s), Ehf.CreateTaxSubtotal(0, 0, 15, s) }) };
        }

        [Fact]
        public void Faktura_med_to_satser_korrigeres_og_skrives_som_UBL()
        {
            var linjer = new List<InvoiceLineType> {
                Ehf.CreateInvoiceLine(1, Vare("Rør", 25), null, 200m, 2m, "EA", 100m),
                Ehf.CreateInvoiceLine(2, Vare("Mat", 15), null, 100.01m, 3m, "EA", 33.34m) };
            InvoiceType faktura = Ehf.CreateInvoice(Ehf.CreateIDType("1001"), Ehf.CreateIssueDate(new DateTime(2024, 5, 2)),
                Ehf.CreateDueDate(new DateTime(2024, 5, 16)), Ehf.CreateInvoiceTypeCode(), Ehf.CreateNotes(""), Ehf.CreateDocumentCurrencyCode(),
                null, null, null, Ehf.CreateSupplierParty(Part("974760673", "Leverandør AS")), Ehf.CreateCustomerParty(Part("923609016", "Kunde AS")),
                null, Ehf.CreatePaymentMeans(Ehf.CreatePaymentMean("12345678903", "15030012345", new DateTime(2024, 5, 16))),
                TomMva(), Ehf.CreateMonetaryTotal(300.01m, 300.01m, 365.01m, 0m, 365m), Ehf.CreateInvoiceLines(linjer));
            // Fills the tax total from the lines first, then the document sums; the asserts below
            // check the results of both.
            var korrigering = new Corrector(faktura);
            korrigering.CorrectMVASums();
            korrigering.CorrectSums();

            XDocument xml = Skriv(faktura);
            Assert.Equal(XName.Get("Invoice", Namespaces.Invoice), xml.Root.Name);
            Assert.Equal("380", (string)xml.Root.Element(Cbc + "InvoiceTypeCode"));
            Assert.Equal("2024-05-16", (string)xml.Root.Element(Cbc + "DueDate"));
            Assert.Equal("0192", (string)xml.Root.Descendants(Cbc + "EndpointID").First().Attribute("schemeID"));
            XElement mva = xml.Root.Element(Cac + "TaxTotal");
            // 200 × 25 % = 50.00 plus 100.01 × 15 % = 15.0015, which is 15.00 at two decimals,
            // gives 65.00.
            Assert.Equal(65.00m, (decimal)mva.Element(Cbc + "TaxAmount"));
            // The taxable amounts follow the subtotal order 25 then 15. The second is the line
            // amount 100.01, not price × quantity (100.02).
            Assert.Equal(new[] { 200m, 100.01m }, mva.Elements(Cac + "TaxSubtotal").Select(t => (decimal)t.Element(Cbc + "TaxableAmount")));
            Assert.Equal(new[] { "S", "S" }, mva.Descendants(Cac + "TaxCategory").Select(k => (string)k.Element(Cbc + "ID")));
            // The lines and tax come to 300.01 + 65.00 = 365.01, and the payable amount is 365, so
            // the rounding is 365 − 365.01 = −0.01.
            Assert.Equal(-0.01m, (decimal)xml.Root.Element(Cac + "LegalMonetaryTotal").Element(Cbc + "PayableRoundingAmount"));
            Assert.Equal(2, xml.Root.Elements(Cac + "InvoiceLine").Count());
        }

        [Fact]
        public void Kreditnota_siste_linje_beholder_rabatten_og_skrives_som_UBL()
        {
            // 3 x 33.33 = 99.99 against a line of 99.00 gives an allowance of 0.99, not a charge.
            CreditNoteType kreditnota = Ehf.CreateCreditNote(Ehf.CreateIDType("2001"), Ehf.CreateIssueDate(new DateTime(2024, 5, 3)),
                Ehf.CreateCreditNoteTypeCode(), Ehf.CreateNotes("Retur"), Ehf.CreateDocumentCurrencyCode(), null, null, null,
                Ehf.CreateSupplierParty(Part("974760673", "Leverandør AS")), Ehf.CreateCustomerParty(Part("923609016", "Kunde AS")),
                null, null, TomMva(), Ehf.CreateMonetaryTotal(99m, 99m, 113.85m, 0m, 113.85m),
                Ehf.CreateCreditNoteLines(Ehf.CreateCreditNoteLine(1, Vare("Mat", 15), null, 99m, 3m, "EA", 33.33m)));
            // CorrectLastLine leaves the line's allowance in place; the asserts show quantity and
            // price unchanged as well.
            new Corrector(kreditnota).CorrectLastLine("S");

            XDocument xml = Skriv(kreditnota);
            Assert.Equal(XName.Get("CreditNote", Namespaces.CreditNote), xml.Root.Name);
            Assert.Equal("381", (string)xml.Root.Element(Cbc + "CreditNoteTypeCode"));
            XElement linje = xml.Root.Element(Cac + "CreditNoteLine");
            Assert.Equal(3m, (decimal)linje.Element(Cbc + "CreditedQuantity"));
            Assert.Equal(33.33m, (decimal)linje.Element(Cac + "Price").Element(Cbc + "PriceAmount"));
            Assert.Equal("false", (string)linje.Element(Cac + "AllowanceCharge").Element(Cbc + "ChargeIndicator"));
            Assert.Equal(0.99m, (decimal)linje.Element(Cac + "AllowanceCharge").Element(Cbc + "Amount"));
        }

        [Fact]
        public void Siste_linje_med_negativ_pris_faar_positiv_pris_og_negativt_antall()
        {
            InvoiceType faktura = Ehf.CreateInvoice(Ehf.CreateIDType("1002"), Ehf.CreateIssueDate(new DateTime(2024, 5, 2)),
                Ehf.CreateDueDate(new DateTime(2024, 5, 16)), Ehf.CreateInvoiceTypeCode(), Ehf.CreateNotes(""), Ehf.CreateDocumentCurrencyCode(),
                null, null, null, Ehf.CreateSupplierParty(Part("974760673", "Leverandør AS")), Ehf.CreateCustomerParty(Part("923609016", "Kunde AS")),
                null, null, TomMva(), Ehf.CreateMonetaryTotal(-99m, -99m, -123.75m, 0m, -123.75m),
                Ehf.CreateInvoiceLines(new List<InvoiceLineType> { Ehf.CreateInvoiceLine(1, Vare("Retur", 25), null, -99m, 3m, "EA", -33m) }));
            // The price −33 with quantity 3 becomes price 33 with quantity −3. The product is
            // still −99, so the line amount stays as given.
            new Corrector(faktura).CorrectLastLine("S");

            InvoiceLineType linje = faktura.InvoiceLine.Single();
            Assert.Equal(33m, linje.Price.PriceAmount.Value);
            Assert.Equal(-3m, linje.InvoicedQuantity.Value);
            Assert.Equal(-99m, linje.LineExtensionAmount.Value);
        }

        [Fact]
        public void Linjebelop_er_avrundet_pris_ganger_antall_med_tillegg_eller_rabatt()
        {
            // 3 x 33.33 = 99.99 against 100.00 gives a charge of 0.01; 3 x 16.67 = 50.01 against 50.00 an allowance of 0.01.
            InvoiceLineType faktura = Ehf.CreateInvoiceLine(1, Vare("Rør", 25), null, 100m, 3m, "EA", 33.333m);
            CreditNoteLineType kreditnota = Ehf.CreateCreditNoteLine(1, Vare("Mat", 15), null, 50m, 3m, "EA", 16.6666m);

            Assert.Equal(33.33m, faktura.Price.PriceAmount.Value);
            // ChargeIndicator true marks a charge, where the line amount is above price ×
            // quantity; false marks an allowance. Amount is positive in both cases.
            Assert.True(faktura.AllowanceCharge.Single().ChargeIndicator.Value);
            Assert.Equal(0.01m, faktura.AllowanceCharge.Single().Amount.Value);
            Assert.Equal(16.67m, kreditnota.Price.PriceAmount.Value);
            Assert.False(kreditnota.AllowanceCharge.Single().ChargeIndicator.Value);
            Assert.Equal(0.01m, kreditnota.AllowanceCharge.Single().Amount.Value);
        }

        [Fact]
        public void Ordre_skrives_som_UBL()
        {
            // One line item with quantity 4 in unit "EA"; the asserts read it back under
            // OrderLine/LineItem.
            var linje = Ehf.CreateOrderLine("Levers bak", Ehf.CreateLineItem(1, 4m, "EA", Vare("Rør", 25)));
            OrderType ordre = Ehf.CreateOrder(Ehf.CreateIDType("O-1"), Ehf.CreateSalesOrderID("S-9"), Ehf.CreateIssueDate(new DateTime(2024, 5, 4)),
                Ehf.CreateNotes(""), Ehf.CreateDocumentCurrencyCode(), Ehf.CreateCustomerReference("Ola"),
                Ehf.CreateCustomerParty(Part("923609016", "Kunde AS")), Ehf.CreateSupplierParty(Part("974760673", "Leverandør AS")),
                null, Ehf.CreateOrderLines(linje));

            XDocument xml = Skriv(ordre);
            Assert.Equal(XName.Get("Order", Namespaces.Order), xml.Root.Name);
            // The customization ID identifies the order transaction; the factory sets it, and none
            // of the arguments above provide it.
            Assert.Equal("urn:fdc:peppol.eu:poacc:trns:order:3", (string)xml.Root.Element(Cbc + "CustomizationID"));
            Assert.Equal("S-9", (string)xml.Root.Element(Cbc + "SalesOrderID"));
            XElement vare = xml.Root.Element(Cac + "OrderLine").Element(Cac + "LineItem");
            Assert.Equal(4m, (decimal)vare.Element(Cbc + "Quantity"));
            Assert.Equal("EA", (string)vare.Element(Cbc + "Quantity").Attribute("unitCode"));
            Assert.Equal("Rør", (string)vare.Element(Cac + "Item").Element(Cbc + "Name"));
        }

        /// <summary>
        /// Codes 3 and 33 map to S, 5, 51 and 999 to E, and 6 to O.
        /// </summary>
        [Theory]
        [InlineData(3, "S")]
        [InlineData(33, "S")]
        [InlineData(5, "E")]
        [InlineData(6, "O")]
        [InlineData(51, "E")]
        [InlineData(999, "E")]
        public void Mva_kode_gir_avgiftskategori(short kode, string kategori)
        {
            Assert.Equal(kategori, TaxUtilities.GetTaxCode(kode).GetCodeAsString());
        }

        [Fact]
        public void Endepunkt_uten_orgnr_gir_ArgumentException()
        {
            // The cast picks the IOrgNr overload. A null organisation number must raise
            // ArgumentException, not fail later while building the endpoint.
            Assert.Throws<ArgumentException>(() => Ehf.CreateEndpointID((IOrgNr)null));
        }
    }
}
