/*
 * Plain data holders. One is a pay type carrying the two hour factors and the fixed price that
 * TimeKategori.LønnPerTime combines with an employee's rates. The other is one schedule entry with
 * start, end, category and comment.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class Lønnsart
    {
        public int LønnsartId { get; set; }
        public string Navn { get; set; }
        public bool Aktiv { get; set; }
        public LønnsartKategori Kategori { get; set; }
        public Decimal TimeFaktor { get; set; }
        public Decimal TimeFaktor2 { get; set; }
        public Decimal FastPris { get; set; }
        public Lønnsart() { }

    }
    /// <summary>
    /// Form til timeplanposter på medarbeidertimeplan
    /// </summary>
    [Serializable]
    public class TimeplanPunkt
    {
        public TimeplanPunkt() { }
        public DateTime Start { get; set; }
        public DateTime Slutt { get; set; }
        public string Timekategori { get; set; }
        public string Ykt { get; set; }
        public string Kommentar { get; set; }
    }

}
