/*
 * Models a checklist as a MelrefenObject that keeps an ordered list of Sjekkpunkt items. The list
 * can be filled one item at a time, or built from a SjekklisteMal template. In that case
 * Sjekkpunkt.LagSjekkpunktFraMal maps each template PunktType to a concrete subclass and copies
 * shared fields through KopierFraMal, with two flags choosing which optional groups are copied. A
 * SeksjonsHeader holds its own list of sub-items, and FinnSjekkpunkt looks at the top level and
 * then one level down into sections. Identity comes from the Guid string, the owner is set through
 * the SettEier methods, and external references arrive through ConnectObject.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace SelviVio
{
    /// <summary>
    /// Identifier for the ObjectId of a TypeId.SjekkListe ojbect.
    /// </summary>
    [Serializable]
    public struct SjekklisteId
    {
        public readonly string Guid;
        public SjekklisteId(string Guid)
        {
            this.Guid = Guid;
        }

        public static MelrefenObjectId<SjekklisteId> Create(string Guid)
        {
            return new MelrefenObjectId<SjekklisteId>(TypeId.Sjekkliste, new SjekklisteId(Guid));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref SjekklisteId IdValues)
        {
            return MelrefenObjectId<SjekklisteId>.TryGetValues(Id, ref IdValues);
        }
    }

    /// <summary>
    /// Extra parametere needed to fetch a Sjekkliste object.
    /// </summary>
    [Serializable]
    public class SjekklisteReadParams : ExtraReadParams
    {
        public bool LesSignaturBilder { get; set; }
        public bool LesEksterneReferanser { get; set; }
    }


    /// <summary>
    /// Class representing a checklist object.
    /// </summary>
	[Serializable]
    public class Sjekkliste : MelrefenObject
    {
        /// <summary>
        /// This is the only connectParm value ConnectObject acts on; any other value leaves the
        /// checklist unchanged.
        /// </summary>
        public const int ConnectEksternReferanse = 1;

        /// <summary>
        /// The type of the object.
        /// </summary>
        public override TypeId Type
        {
            get
            {
                return TypeId.Sjekkliste;
            }
        }

        /// <summary>
        /// Return the identifier for this object.
        /// </summary>
        /// <returns></returns>
        public override MelrefenObjectId GetId()
        {
            // Identity is the Guid string, not the integer Id. The constructors shown never set
            // Guid, so it has to be assigned before the id carries a key.
            return SjekklisteId.Create(Guid);
        }

        /// <summary>
        /// Default constructor. Crates an empty shell, all properties has
        /// to be filled in.
        /// </summary>
        public Sjekkliste()
        {
        }

        /// <summary>
        /// Construct an object from data read from the database.
        /// In other words - do not call directly.
        /// </summary>
        /// <param name="databaseTag"></param>
        public Sjekkliste(string DatabaseTag)
            : base(DatabaseTag)
        {
        }

        /// <summary>
        /// Constructor based on a checklist template.
        /// </summary>
        /// <param name="mal"></param>
        public Sjekkliste(SjekklisteMal mal)
		{
			// Only these header fields are copied from the template, and the category comes from
			// mal.UnderKategoriNavn. Id, Guid, Eier and the status flags keep their defaults.
			Navn = mal.Navn;
			Beskrivelse = mal.Beskrivelse;
			KategoriNavn = mal.UnderKategoriNavn;
			Printscript = mal.Printscript;

			// Items are converted in template order and appended in that order.
			// LagSjekkpunktFraMal covers every named Type member, so it returns null only for a
			// PunktType value outside the enum's members, and that item is skipped.
			foreach (SjekkpunktMal punktMal in mal.Punkter)
			{
				Sjekkpunkt punkt = Sjekkpunkt.LagSjekkpunktFraMal(punktMal);
                if (punkt != null)
				    LeggTilSjekkpunkt(punkt);
			}
		}

        public int Id { get; set; }
        public string Guid { get; set; }

        /// <summary>
        /// Hvor den finnes som dokument.
        /// </summary>
        public MelrefenObjectId Eier { get; private set; }
        /// <summary>
        /// Tilleggsinfo om nr i nøkkellisten, har egentlig ingene andre ansvarlig å si i servicemodulen ..
        /// </summary>
        public string EierJobbNummer { get; private set; }

        /// <summary>
        /// Plasserer sjeklisten på en ordre.
        /// </summary>
        /// <param name="ordreNummer">Ordren som vi skal legge inn.</param>
        /// <param name="jobbNummer">Jobben som vi skal legge inn.</param>
        public void SettEierOrdre(int ordreNummer, string jobbNummer = null)
        {
            // EierJobbNummer is written only here. SettEierMedarbeider and SettEierHenvendelse
            // replace Eier but leave whatever job number was set before.
            Eier = OrdreId.Create(ordreNummer);
            EierJobbNummer = jobbNummer;
        }

        public void SettEierMedarbeider(int medarbeiderNummer)
        {
            Eier = MedarbeiderId.Create(medarbeiderNummer);
        }

        public void SettEierHenvendelse(int henvendelseId)
        {
            Eier = HenvendelseId.Create(henvendelseId);
        }

        /// <summary>
        /// Sjekklistekategori, benyttes bare ifm. opprettelse mot checklist.cgi
        /// </summary>
        public string KategoriNavn { get; set; }
        /// <summary>
        /// Navn på sjeklisten.
        /// </summary>
        public string Navn { get; set; }
        /// <summary>
        /// Print-script som skal benyttes ifm. utskrift. Samme type som logopris for utskrift av skjema.
        /// </summary>
        public string Printscript { get; set; }
        /// <summary>
        /// Sjekklistebeskrivelse
        /// </summary>
        public string Beskrivelse { get; set; }
        /// <summary>
        /// Interne merknad
        /// </summary>
        public string Kommentar { get; set; }
        /// <summary>
        /// Ferdigmeldt inne hos oss?
        /// </summary>
        public bool FerdigInne { get; set; }
        /// <summary>
        /// Ferdigmleldt ute hos kunde?
        /// </summary>
        public bool FerdigUte { get; set; }
        /// <summary>
        /// Skjul ute på CoWeb?
        /// </summary>
        public bool SkjulIMelrefenUte { get; set; }
        /// <summary>
        /// RecordCreationTime?
        /// </summary>
        public DateTime TimeStamp { get; set; }

        /// <summary>
        /// Eksterne referanser, f.eks. R-nr
        /// </summary>
        public List<EksternReferanse> EksterneReferanser { get; set; }

        /// <summary>
        /// Only these six field ids are mapped; any other FeltId returns null. Id comes back as a
        /// boxed int and the rest as strings, which may themselves be null.
        /// </summary>
        public override object GetValue(FeltId feltid)
        {
            switch (feltid)
            {
                case FeltId.Sjekkliste__Id:
                    return Id;
                case FeltId.Sjekkliste__Navn:
                    return Navn;
                case FeltId.Sjekkliste__Beskrivelse:
                    return Beskrivelse;
                case FeltId.Sjekkliste__Kommentar:
                    return Kommentar;
                case FeltId.Sjekkliste__Printscript:
                    return Printscript;
                case FeltId.Sjekkliste__Guid:
                    return Guid;
            }
            return null;
        }

        /// <summary>
        /// The checklist items that make up the list. They can be of different types.
        /// </summary>
        private List<Sjekkpunkt> _sjekkpunkter = new List<Sjekkpunkt>();
        /// <summary>
        /// The getter exposes the internal list itself. The setter casts the value and stores that
        /// same list, so a value that is not a List&lt;Sjekkpunkt&gt; throws InvalidCastException.
        /// </summary>
        public IEnumerable<Sjekkpunkt> Sjekkpunkter
        {
            get { return _sjekkpunkter; }
            set { _sjekkpunkter = (List<Sjekkpunkt>)value; }
        }

        /// <summary>
        /// Add another item to the checklist.
        /// </summary>
        /// <param name="sjekkpunkt">The item to add.</param>
        public void LeggTilSjekkpunkt(Sjekkpunkt sjekkpunkt)
        {
            // Items are appended without checking ItemId. If two items share an id, FinnSjekkpunkt
            // returns the one found first.
            _sjekkpunkter.Add(sjekkpunkt);
        }

        /// <summary>
        /// Remove all checklist items. The checklist will be empty after this call.
        /// </summary>
        public void FjernAlleSjekkpunkter()
        {
            _sjekkpunkter.Clear();
        }

        /// <summary>
        /// Search for a checklist item with a given item id.
        /// </summary>
        /// <param name="itemId">The item id to search for.</param>
        /// <returns>The matching checklist item or null if it was not found.</returns>
        public Sjekkpunkt FinnSjekkpunkt(int itemId)
        {
            // Each top-level item is matched on its own ItemId first, and if it is a
            // SeksjonsHeader its direct children are searched before moving on. For example, with
            // items [1, section 2 {5, 6}, 7], a search for 6 checks 1 and 2, finds 6 inside the
            // section and never reaches 7. Items nested deeper than one section level are not
            // found.
            foreach (Sjekkpunkt punkt in _sjekkpunkter)
            {
                if (punkt.ItemId == itemId)
                    return punkt;
                if (punkt is SeksjonsHeader)
                {
                    Sjekkpunkt undersjekkpunkt = (punkt as SeksjonsHeader).FinnSjekkpunkt(itemId);
                    if (undersjekkpunkt != null)
                        return undersjekkpunkt;
                }

            }
            return null;
        }

        public override void ConnectObject(MelrefenObject obj, int connectParm)
        {
            // The list is created on first use, so it stays null until a reference is connected.
            // obj is cast with as, which means an object that is not an EksternReferanse is added
            // as a null entry.
            if (connectParm == ConnectEksternReferanse)
            {
                if (EksterneReferanser == null)
                {
                    EksterneReferanser = new List<EksternReferanse>();
                }
                EksterneReferanser.Add(obj as EksternReferanse);
            }
        }

    }

    /// <summary>
    /// Abstract class representing a checklist item.
    /// This is the super class of all checklist item classes, also called items.
    /// </summary>
	[Serializable]
    public abstract class Sjekkpunkt
    {
        /// <summary>
        /// The recognized type of a chcklist item.
        /// </summary>
		[Serializable]
		public enum Type
		{
			/// <summary>
			/// HEADING is 0 and each following member takes the next number in declaration order.
			/// Inserting or reordering members changes the numbers of all members after that point.
			/// </summary>
			HEADING = 0, 
			HM_DONE, HM_YESNO, HM_DISCREPANCY, 
			TEXT, PICKLIST, NUMERIC, DATE, 
			SC_YESNONA, SC_YESNO, SC_OKNA, SC_IMPORT, SC_LENKE, SC_PREDEF, SC_GPSPOS,
			CHECKBOX, SIGNATUR, AVKRYSSING, SEKSJON, EGENDEFINERT, KONTROLL
		}

        /// <summary>
		/// The recognized type of a chcklist item.
		/// </summary>
        public readonly Type PunktType;
        /// <summary>
        /// This stays null when an item comes from the one-argument constructor, and
        /// LagSjekkpunktFraMal always passes null.
        /// </summary>
        public readonly string DatabaseTag;

        public Sjekkpunkt(Type PunktType, string DatabaseTag)
        {
            this.PunktType = PunktType;
            this.DatabaseTag = DatabaseTag;
        }

        public Sjekkpunkt(Type PunktType)
        {
            this.PunktType = PunktType;
        }


        /// <summary>
        /// Identification of the checklist item.
        /// </summary>
        public int ItemId { get; set; }
        /// <summary>
        /// The question or explenation of what this item applies to.
        /// </summary>
		public string Tekst { get; set; }

        /// <summary>
        /// The property has no setter, but it returns the live list, so callers add and remove
        /// images directly. Every item starts with an empty list.
        /// </summary>
        private List<SjekkpunktBildeInfo> _bilder = new List<SjekkpunktBildeInfo>();
        public List<SjekkpunktBildeInfo> Bilder
        {
            get { return _bilder; }
        }

        public bool ArbeidsBeskrivelseTilgjengelig { get; set; }
        public string ArbeidsBeskrivelse { get; set; }
        public bool TilleggsInformasjonTilgjengelig { get; set; }
        public string TilleggsInformasjon { get; set; }
        public bool ReferanseTilgjengelig { get; set; }
        public string Referanse { get; set; }
        public bool HarMåltVerdi { get; set; }
        public decimal MåltVerdi { get; set; }
        public string EnhetMåltVerdi { get; set; }

        /// <summary>
        /// Tekst and ItemId are always copied. The beskrivelse flag copies the three availability
        /// flags, but of their texts only ArbeidsBeskrivelse, and only when it is marked available.
        /// The måltVerdi flag copies HarMåltVerdi and, when it is true, the unit. MåltVerdi itself
        /// is never copied and stays 0.
        /// </summary>
        public static void KopierFraMal(Sjekkpunkt sjekkpunkt, SjekkpunktMal mal, bool beskrivelse, bool måltVerdi)
        {
			sjekkpunkt.Tekst = mal.Tekst;
            sjekkpunkt.ItemId = mal.ItemId;
            if (beskrivelse)
            {
                sjekkpunkt.ArbeidsBeskrivelseTilgjengelig = mal.ArbeidsBeskrivelseTilgjengelig;
                if (sjekkpunkt.ArbeidsBeskrivelseTilgjengelig)
                {
                    sjekkpunkt.ArbeidsBeskrivelse = mal.ArbeidsBeskrivelse;
                }
                sjekkpunkt.TilleggsInformasjonTilgjengelig = mal.TilleggsInformasjonTilgjengelig;
                sjekkpunkt.ReferanseTilgjengelig = mal.ReferanseTilgjengelig;
            }
            if (måltVerdi)
            {
                sjekkpunkt.HarMåltVerdi = mal.HarMåltVerdi;
                if (sjekkpunkt.HarMåltVerdi)
                {
                    sjekkpunkt.EnhetMåltVerdi = mal.EnhetMåltVerdi;
                }
            }
        }

        /// <summary>
        /// Which groups each type receives: CHECKBOX, the checkbox-style types and EGENDEFINERT get
        /// both description and measurement data. TEXT, PICKLIST, NUMERIC, DATE and KONTROLL get
        /// the description only. HEADING, SEKSJON, SIGNATUR and the SC_IMPORT, SC_LENKE, SC_PREDEF
        /// and SC_GPSPOS types get neither.
        /// </summary>
        public static Sjekkpunkt LagSjekkpunktFraMal(SjekkpunktMal mal)
        {
            switch (mal.PunktType)
            {
                case Type.HEADING:
                    {
                        var sjekkpunkt = new SjekklisteHeader(null);
                        KopierFraMal(sjekkpunkt, mal, false, false);
                        return sjekkpunkt;
                    }
                case Type.SEKSJON:
                    {
                        var sjekkpunkt = new SeksjonsHeader(null);
                        KopierFraMal(sjekkpunkt, mal, false, false);
                        // Sub-items are built recursively, so a nested SEKSJON is fully built too.
                        // A null UnderPunkter leaves the section empty, and a sub-item whose
                        // builder returns null is skipped.
                        if (mal.UnderPunkter != null)
                        {
                            foreach (var underPunkt in mal.UnderPunkter)
                            {
                                var sjekk = LagSjekkpunktFraMal(underPunkt);
                                if (sjekk != null)
                                    sjekkpunkt.Punkter.Add(sjekk);
                            }

                        }
                        return sjekkpunkt;
                    }
                case Type.CHECKBOX:
                    {
                        // CHECKBOX maps to UtførtPunkt, not to SjekkboksPunkt, which instead
                        // serves the yes/no-style types listed below.
                        var sjekkpunkt = new UtførtPunkt(null);
                        KopierFraMal(sjekkpunkt, mal, true, true);
                        return sjekkpunkt;
                    }
                case Type.HM_DONE:
                case Type.HM_YESNO:
                case Type.HM_DISCREPANCY:
                case Type.SC_YESNONA:
                case Type.SC_YESNO:
                case Type.SC_OKNA:
                case Type.AVKRYSSING:
                    {
                        // One class covers seven types. The original PunktType is passed in so
                        // each item can still tell them apart.
                        var sjekkpunkt = new SjekkboksPunkt(mal.PunktType, null);
                        KopierFraMal(sjekkpunkt, mal, true, true);
                        return sjekkpunkt;
                    }
                case Type.TEXT:
                    {
                        var sjekkpunkt = new TekstSjekkpunkt(null);
                        KopierFraMal(sjekkpunkt, mal, true, false);
                        return sjekkpunkt;
                    }
                case Type.PICKLIST:
                    {
                        var sjekkpunkt = new MenySjekkpunkt(null);
                        KopierFraMal(sjekkpunkt, mal, true, false);
                        // Clone gives the item its own array, so later edits do not reach the
                        // template. mal.Meny must not be null here, or the Clone call throws
                        // NullReferenceException.
                        sjekkpunkt.Meny = (string[])mal.Meny.Clone();
                        sjekkpunkt.TillaterFritekst = mal.MenyTillaterFritekst;
                        return sjekkpunkt;
                    }
                case Type.NUMERIC:
                    {
                        var sjekkpunkt = new NumeriskSjekkpunkt(null);
                        KopierFraMal(sjekkpunkt, mal, true, false);
                        return sjekkpunkt;
                    }
                case Type.DATE:
                    {
                        var sjekkpunkt = new DatoSjekkpunkt(null);
                        KopierFraMal(sjekkpunkt, mal, true, false);
                        sjekkpunkt.Klokkeslett = mal.Klokkeslett;
                        return sjekkpunkt;
                    }
                case Type.SIGNATUR:
                    {
                        var sjekkpunkt = new SignaturSjekkpunkt(null);
                        KopierFraMal(sjekkpunkt, mal, false, false);
                        return sjekkpunkt;
                    }
                case Type.SC_IMPORT:
                case Type.SC_LENKE:
                case Type.SC_PREDEF:
                case Type.SC_GPSPOS:
                    {
                        var sjekkpunkt = new SpeedyCraftPunkt(mal.PunktType, null);
                        KopierFraMal(sjekkpunkt, mal, false, false);
                        return sjekkpunkt;
                    }
                case Type.KONTROLL:
                    {
                        var sjekkpunkt = new KontrollPunkt(null);
                        KopierFraMal(sjekkpunkt, mal, true, false);
                        return sjekkpunkt;
                    }
                case Type.EGENDEFINERT:
                    {
                        var sjekkpunkt = new EgendefinertSjekkpunkt(null);
                        KopierFraMal(sjekkpunkt, mal, true, true);
                        // Like Meny above, the labels are cloned so the item and template stay
                        // independent, and mal.LedeTekster must not be null.
                        sjekkpunkt.Ledetekster = (string[])mal.LedeTekster.Clone();
                        return sjekkpunkt;
                    }
            }

            // Reached only for a PunktType value that is not one of the named enum members.
            return null;
        }
  }

    [Serializable]
    public class SjekklisteHeader : Sjekkpunkt
    {
		public SjekklisteHeader(string DatabaseTag) : base(Type.HEADING, DatabaseTag) { }
		public SjekklisteHeader() : base(Type.HEADING) { }
	}

	[Serializable]
    public class SeksjonsHeader : Sjekkpunkt
    {
        /// <summary>
        /// Sub-items of the section. A public field, so callers add to it directly, as
        /// LagSjekkpunktFraMal does.
        /// </summary>
        public List<Sjekkpunkt> Punkter = new List<Sjekkpunkt>();

		public SeksjonsHeader(string DatabaseTag) : base(Type.SEKSJON,DatabaseTag) 
        {}
         
		public SeksjonsHeader() : base(Type.SEKSJON) { }

        /// <summary>
        /// Searches direct children only and does not descend into nested sections.
        /// </summary>
        public Sjekkpunkt FinnSjekkpunkt(int id)
        {
            foreach (var punkt in Punkter)
            {
                if (punkt.ItemId ==id)
                    return punkt;
            }
            return null;
        }
    }

	[Serializable]
    public class TekstSjekkpunkt : Sjekkpunkt
    {
		public TekstSjekkpunkt(string DatabaseTag) : base(Type.TEXT, DatabaseTag) { }
		public TekstSjekkpunkt() : base(Type.TEXT) { }

		public string Verdi { get; set; }
    }

	[Serializable]
    public class MenySjekkpunkt : Sjekkpunkt
    {
		public MenySjekkpunkt (string DatabaseTag) : base(Type.PICKLIST, DatabaseTag) { }
		public MenySjekkpunkt() : base(Type.PICKLIST) { }
		
		public string[] Meny { get; set; }
        public bool TillaterFritekst { get; set; }
		
		public string Verdi { get; set; }
    }

	[Serializable]
    public class NumeriskSjekkpunkt : Sjekkpunkt
    {
		public NumeriskSjekkpunkt (string DatabaseTag) : base(Type.NUMERIC, DatabaseTag) { }
		public NumeriskSjekkpunkt () : base(Type.NUMERIC) { }

		public decimal Verdi { get; set; }
   }

	[Serializable]
    public class DatoSjekkpunkt : Sjekkpunkt
    {
		public DatoSjekkpunkt (string DatabaseTag) : base(Type.DATE, DatabaseTag) { }
		public DatoSjekkpunkt () : base(Type.DATE) { }
		
		public DateTime Verdi { get; set; }
		public bool Klokkeslett { get; set; }
    }

	[Serializable]
    public class SignaturSjekkpunkt : Sjekkpunkt
    {
		public SignaturSjekkpunkt (string DatabaseTag) : base(Type.SIGNATUR, DatabaseTag) { }
		public SignaturSjekkpunkt () : base(Type.SIGNATUR) { }

        public DateTime Dato { get; set; }
        public String Sted { get; set; }
        public String Navn { get; set; }
        public Boolean ErSignert { get; set; }
        public byte[] SignaturImage { get; set; }
    }

    [Serializable]
    public class KontrollPunkt : Sjekkpunkt
    {
        public KontrollPunkt(string DatabaseTag) : base(Type.KONTROLL, DatabaseTag) { }
        public KontrollPunkt() : base(Type.KONTROLL) { }

        public DateTime SjekketDato { get; set; }
        public String SjekketAv { get; set; }
        public Boolean Ok { get; set; }
        public String AvvikNr { get; set; }
        public DateTime RettetDato { get; set; }
        public String RettetAv { get; set; }
    }

	[Serializable]
    public class SpeedyCraftPunkt : Sjekkpunkt
    {
        /// <summary>
        /// The type is passed through rather than fixed, which lets one class hold the four SC_
        /// types the factory sends here.
        /// </summary>
        public SpeedyCraftPunkt(Type type, string DatabaseTag) : base(type, DatabaseTag) { }
        public SpeedyCraftPunkt(Type type) : base(type) { }

        public String Verdi { get; set; }
    }

    [Serializable]
    public class EgendefinertSjekkpunkt : Sjekkpunkt
    {
        public EgendefinertSjekkpunkt(string DatabaseTag) : base(Type.EGENDEFINERT, DatabaseTag) { }
        public EgendefinertSjekkpunkt() : base(Type.EGENDEFINERT) { }

        public String[] Ledetekster { get; set; }
        public int Verdi { get; set; }

        /// <summary>
        /// Verdi is a 1-based index into Ledetekster. With labels ["A", "B", "C"], Verdi 2 gives
        /// "B". Verdi 0, a negative value, 4, or a null array all give an empty string.
        /// </summary>
        public string ValgtLedetekst
        {
            get
            {
                if(Ledetekster != null && Verdi > 0 && Verdi <= Ledetekster.Length)
                return Ledetekster[Verdi-1];
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Punkt som krever utføres.
    /// </summary>
	[Serializable]
    public class UtførtPunkt : Sjekkpunkt
    {
		public UtførtPunkt(string DatabaseTag) : base(Type.CHECKBOX, DatabaseTag) { }
		public UtførtPunkt() : base(Type.CHECKBOX) { }
        /// <summary>
        /// Om punktet er utført
        /// </summary>
		public bool Utført { get; set; }
        /// <summary>
        /// Navn på den som utførte/signerte punktet.
        /// </summary>
		public string UtførtAv { get; set; }
        /// <summary>
        /// Når den ble utført/signert
        /// </summary>
		public DateTime DatoOgTid { get; set; }
	}
}
