using System;

namespace SelviVio
{
    /// <summary>
    /// Representerer et prisegenskaps-sett til en vare
    /// </summary>
    [Serializable]
    public class VarePris
    {
        /// <summary>
        /// Vare.GetPris looks up a price set by PrisId.
        /// </summary>
        public int PrisId { get; set; }
        public decimal ListePris { get; set; }
        public decimal OmkostningsPris { get; set; }
        public short OmkostningsProsent { get; set; }
        public short Rabatt { get; set; }
        public decimal Selvkost { get; set; }
        public short PåslagProsent { get; set; }
        public decimal SalgsPris { get; set; }
        public string LevarandørRabattgruppe { get; set; }
        public short PrisDato { get; set; }

    }

    /// <summary>
    /// Representerer et sett med prisegenskaper til en vare som er bundet til en kampanje
    /// </summary>
    [Serializable]
    public class KampanjePris : VarePris
    {
        /// <summary>
        /// KampanjePris inherits every VarePris field. GetPris searches only Pris, never Kampanjer.
        /// </summary>
        public int KampanjeId { get; set; }
        public string KampanjeNavn { get; set; }
        public DateTime GyldigFra { get; set; }
        public DateTime GyldigTil { get; set; }
    }

}
