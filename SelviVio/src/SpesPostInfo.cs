/*
 * Holds the type-specific information on a specification post. The abstract base carries the
 * description and note, and each subclass fixes PostType to one constant.
 * SpesPost.CreateSpesPostInfo picks the subclass, and SpesPost.PostType reads the type from here,
 * so the subclass decides what a post counts as.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public abstract class SpesPostInfo
    {
        /// <summary>
        /// Angi og bestem type post - Startpost, Vare, Time eller Avsnitt
        /// </summary>
        public abstract SpesPostType PostType { get; }

        public string Beskrivelse { get; set; }

        public string Merknad { get; set; }
    }

    [Serializable]
    public class SpesVare : SpesPostInfo
    {
        /// <summary>
        /// Fixed per subclass, so a post's type cannot change after it is created.
        /// </summary>
        public override SpesPostType PostType
        {
            get { return SpesPostType.vare; }
        }
        public string VareNummer { get; set; }

        public int Fagområde { get; set; }

        public string Enhet { get; set; }

        public bool SkaffeVare { get; set; }

        /// <summary>
        /// Not created by this class, so it stays null until assigned.
        /// </summary>
        public System.Collections.Generic.List<EksternReferanse> EksterneReferanser { get; set; }

        /// <summary>
        /// Copies the item's number, subject area, description and unit, but not its prices. Those
        /// go into the calculation data through SpesKalkData.SettPriser.
        /// </summary>
        public void SettVareData(Vare vare)
        {
            VareNummer = vare.Varenr;
            Fagområde = vare.FagområdeId;
            Beskrivelse = vare.Beskrivelse;
            Enhet = vare.Enhet;
        }
    }

    [Serializable]
    public class SpesAvsnitt : SpesPostInfo
    {
        public override SpesPostType PostType
        {
            get { return SpesPostType.avsnitt; }
        }
    }

    [Serializable]
    public class SpesTime : SpesPostInfo
    {
        public override SpesPostType PostType
        {
            get { return SpesPostType.time; }
        }
    }

    [Serializable]
    public class SpesStartpost : SpesPostInfo
    {
        public override SpesPostType PostType
        {
            get { return SpesPostType.startpost; }
        }
    }
}
