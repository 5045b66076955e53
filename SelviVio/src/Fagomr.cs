/*
 * Describes a subject area: its name, id and timestamp, the item groups under it, and the price
 * types valid for it. Each price type ties a supplier to a price group. The lookup id is built
 * from KatId alone. LeverandørsPrisType picks the price type for a supplier number, and PrisType
 * receives its supplier object through ConnectObject.
 */
using System;
using System.Collections.Generic;

namespace SelviVio
{
    [Serializable]
    public class Fagomr : MelrefenObject
    {
        public override TypeId Type { get { return TypeId.Fagomr; } }
        public override MelrefenObjectId GetId() { return FagomrId.Create(this.KatId); }

        #region Konstruktører

        public Fagomr()
            : this((string)null) { }

        public Fagomr(string DatabaseTag)
            : base(DatabaseTag)
        {
            // Both constructors reach this point, so PrisTyper starts as an empty list unless it
            // is replaced later.
            PrisTyper = new List<PrisType>();
        }

        #endregion

        public List<Varegruppe> Varegrupper { get; } = new List<Varegruppe>();

        #region Primitive egenskaper

        public string FagomrNavn { get; set; }

        public int KatId { get; set; }

        public DateTime TimeStamp { get; set; }

        #region PrisTyper

        /// <summary>
        /// Gyldige prisgrupper på et fagområde.
        /// </summary>
        /// <remarks>
        /// Det er egentlig kun mening å ha én slik for hver leverandør.
        /// </remarks>
        public List<PrisType> PrisTyper { get; set; }

        /// <remarks>
        /// Støtter bare én pristype per leverandør.
        /// </remarks>
        public PrisType LeverandørsPrisType(int leverandørNummer)
        {
            // Returns the first match in list order, or null when none matches. Throws if
            // PrisTyper has been set to null.
            foreach (PrisType prisType in this.PrisTyper)
            {
                if (prisType.LeverandørNummer == leverandørNummer)
                    return prisType;
            }
            return null;
        }
        #endregion

        public ProduktInfoTjeneste ProduktInfoTjeneste { get; set; }

        #endregion

        public override object GetValue(FeltId feltid)
        {
            switch (feltid)
            {
                case FeltId.Fagomr__Navn: return this.FagomrNavn;
                case FeltId.Fagomr__Katid: return this.KatId;

                default:
                    // Unlike DokumentData, any other field id gives null here instead of falling
                    // back to the base class.
                    return null;
            }
        }
    }

    [Serializable]
    public class Varegruppe
    {
        public string VaregruppeNr { get; set; }

        public string Beskrivelse1 { get; set; }
        public string Beskrivelse2 { get; set; }
        public string Beskrivelse3 { get; set; }
    }

    /// <summary>
    /// Leverandør med tilhørende prisgruppe.
    /// </summary>
    [Serializable]
    public class PrisType: IConnectableObject
    {
        /// <summary>
        /// Connect code for the supplier; ConnectObject ignores every other code.
        /// </summary>
        public const int ConnectLeverandør = 1;

        public int PrisId { get; set; }

        public int LeverandørNummer { get; set; }

        public Leverandør Leverandør { get; set; }

        public string PrisNavn { get; set; }

        public void ConnectObject(MelrefenObject obj, int connectParm)
        {
            switch (connectParm)
            {
                case ConnectLeverandør:
                    // An object that is not a Leverandør sets the property to null.
                    this.Leverandør = obj as Leverandør;
                    break;
            }
        }
    }
}
