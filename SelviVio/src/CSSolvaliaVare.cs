/*
 * Defines a flat item row with nearly every field nullable, and a filter for selecting such rows.
 * SolvaliaVare carries prices, amounts, discounts and order and invoice references.
 * SolvaliaVareFilter names a supplier database, a Fagområde, an item number and a date span.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class SolvaliaVare : MelrefenObject
    {
        public SolvaliaVare() { }
        public override TypeId Type
        {
            get
            {
                return TypeId.SolvaliaVare;
            }
        }
        public SolvaliaVare(string DatabaseTag) : base(DatabaseTag) { }


        /// <summary>
        /// Returns null instead of building an id, so callers that use GetId on these rows must
        /// handle null.
        /// </summary>
        public override MelrefenObjectId GetId()
        {
            return null;
        }

        public string Varenummer { get; set; }
        /// <summary>
        /// Nullable value fields keep an absent value distinct from 0, unlike the filter's plain
        /// int and DateTime fields.
        /// </summary>
        public short? Fagområde { get; set; }

        public decimal? BruttoPris { get; set; }

        public decimal? NettoPris { get; set; }
        public decimal? Antall { get; set; }
        public string Enhet { get; set; }
        public decimal? BeløpEksMva { get; set; }

        public decimal? BeløpInkMva { get; set; }
        public decimal? KundensPris { get; set; }
        public decimal? KundensBeløp { get; set; }
        public short? Rabatt1 { get; set; }

        public short? Rabatt2 { get; set; }
        public short? Tillegg { get; set; }
        public int? Kontonummer { get; set; }
        public byte? AvdelingsnummerRegnskap { get; set; }
        public int? Bestillingsnummer { get; set; }
        public int? Ordrenummer { get; set; }
        public string Punktnummer { get; set; }
        public DateTime? Dato { get; set; }
        public decimal? AvtaltPris { get; set; }
        public short? Priskilde { get; set; }
        public DateTime? Prisdato { get; set; }
        public string Fakturanummer { get; set; }
        public string Referansenummer { get; set; }
        public string FakturaReferansenummer { get; set; }
        public DateTime? FakturaDato { get; set; }
        public int? OrdreBelastet { get; set; }
        public DbTag LeverandørDba {get; set;}
    }

    [Serializable]
    public class SolvaliaVareFilter : SpecialFilter
    {
        /// <summary>
        /// These fields are not nullable, so an unset Fagområde reads 0 and unset dates read
        /// DateTime.MinValue.
        /// </summary>
        public DbTag LeverandørDba { get; set; }
        public int Fagområde { get; set; }
        public string Varenummer { get; set; }
        public DateTime FraDato { get; set; }
        public DateTime TilDato { get; set; }
    }
}
