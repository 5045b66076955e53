/*
 * Represents an order record tied to a supplier (Leverandør), stored as a MelrefenObject whose id
 * is its order number, with links to a note, a case officer and external references. A reader
 * loads each related object and passes it to ConnectObject with one of the Connect constants,
 * which decides which reference it fills. Once a supplier is attached, LeverandørNummer reads
 * through to it.
 */
using System;
using System.Collections.Generic;

namespace SelviVio
{
    [Serializable]
    public class Bestilling : MelrefenObject 
	{
        /// <summary>
        /// Supplier number used only while no Leverandør object is attached; the getter ignores it
        /// otherwise.
        /// </summary>
        private Int32 _leverandørNummer = 0;

        public override TypeId Type { get { return TypeId.Bestilling; } }

        /// <summary>
        /// The identity depends only on BestilllingsNummer, so two instances with the same number
        /// share an id.
        /// </summary>
        public override MelrefenObjectId GetId()
        {
            return BestillingsId.Create(BestilllingsNummer);
        }

        public Bestilling(string DatabaseTag) : base(DatabaseTag) {}
        public Bestilling() : base() {}
        public Int32 BestilllingsNummer { get; set; }
        public Int32 LeverandørNummer
        {
            // Example: with _leverandørNummer 5 and an attached Leverandør numbered 12, this
            // returns 12. The setter still only writes the field, so assigning 7 changes nothing
            // visible until Leverandør is null again.
            get 
            {
                if (this.Leverandør!=null) return this.Leverandør.LeverandørNummer;
                else return _leverandørNummer;
            }
            set 
            {
                _leverandørNummer = value;
            }
        }
        public Leverandør Leverandør { get; set; }
        public String VårtKundenummer { get; set; }
        public Notat Notat { get; set; }
        public BestillingSpesifikasjon Spesifikasjon { get; set; }
        public BestillingsType BestillingsType { get; set; }
        public Int32 LagerId { get; set; }
        public Int32 OrdreNummer { get; set; }
        public String JobbNummer { get; set; }
        public String Stikkord { get; set; }
        public String VårRef { get; set; }
        public String DeresRef { get; set; }
        public Bruker Saksbehandler { get; set; }
        public DateTime BestillingsDato { get; set; }
        public DateTime? SendtDato { get; set; }
        public DateTime LeveringsDato { get; set; }
        public Adresse VareAdresse { get; set; }
        public List<EksternReferanse> EksterneReferanser { get; set; }
        public MelrefenTimeStamp SistOppdatert { get; set; }

        public const Int32 ConnectLeverandør = 1;
        public const Int32 ConnectNotat = 2;
        public const Int32 ConnectSaksbehandler = 3;
        public const Int32 ConnectEksternReferanse = 4;
        
        /// <summary>
        /// Uses as, so an object of the wrong type sets the reference to null rather than throwing;
        /// unknown connectParm values are ignored.
        /// </summary>
        public override void ConnectObject(MelrefenObject obj, int connectParm)
        {
            switch (connectParm)
            {
                case ConnectLeverandør:
                    this.Leverandør = obj as Leverandør;
                    break;
                case ConnectNotat:
                    this.Notat = obj as Notat;
                    break;
                case ConnectSaksbehandler:
                    this.Saksbehandler = obj as Bruker;
                    break;
                case ConnectEksternReferanse:
                    // The list is created on the first reference. Each call appends, so connecting
                    // the same reference twice stores it twice.
                    if (this.EksterneReferanser== null) this.EksterneReferanser = new List<EksternReferanse>();
                    this.EksterneReferanser.Add(obj as EksternReferanse);
                    break;
                default:
                    break;
            }
        }
    }
}
