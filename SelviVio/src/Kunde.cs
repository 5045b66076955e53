/*
 * Defines the customer record Kunde together with its id struct, read and save options, and three
 * search filters that each carry one value. Kunde owns its name and address objects and the lists
 * of licenses and contact persons. A loader fills these by calling ConnectObject with
 * ConnectLisens, ConnectKontakt or ConnectEksternReferanse. Lookups by contact Id, and field
 * access by FeltId, read from those collections and properties.
 */
using System;
using System.Collections.Generic;

namespace SelviVio
{
	[Serializable()]
	public struct KundeId
	{
		public readonly int KundeNummer;

		public KundeId(int KundeNummer)
		{
			this.KundeNummer = KundeNummer;
		}

		/// <summary>
		/// Tags the customer number with TypeId.Kunde.
		/// </summary>
		public static MelrefenObjectId<KundeId> Create(int KundeNummer)
		{
			return new MelrefenObjectId<KundeId>(TypeId.Kunde, new KundeId(KundeNummer));
		}

		public static bool TryGetValues(MelrefenObjectId Id, ref KundeId IdValues)
		{
			return MelrefenObjectId<KundeId>.TryGetValues(Id, ref IdValues);
		}
	}

	[Serializable()]
	public class KundeReadParams : ExtraReadParams
	{
	    // Henter kun kontaktpersoner som er gyldige på tidspunktet LesKunde 
		// kalles. Hvis false hentes kun kontaktperson med Id = 0.
		public bool LesKontaktpersoner { get; set; }

		public bool LesLisenser { get; set; }

		// Henter også eksterne referanser fra eksternereferanse-tabellen.
		public bool LesEksterneReferanser { get; set; } 
	} 

	[Serializable()]
	public class KundeSaveParams : ExtraSaveParams
	{
		// Lagrer kontaktpersonene.
		public bool LagreKontaktpersoner { get; set; }
	}

	/// <summary>
	/// Filter carrying a customer id as text, exactly as passed to the constructor.
	/// </summary>
	[Serializable()]
	public class CompactKundeIdFilter : SpecialFilter
	{
		public string KundeId { get; set; }

		public CompactKundeIdFilter(string kundeId)
		{
			KundeId = kundeId;
		}
	}

    [Serializable()]
    public class OrgNrFilter : SpecialFilter
    {
		public SelviVio.OrgNr.IOrgNr OrgNr { get; set; }
        
        public OrgNrFilter(SelviVio.OrgNr.IOrgNr orgnr)
        {
            OrgNr = orgnr;
        }
    }
    
	[Serializable()]
	public class GLNFilter : SpecialFilter
	{
		public SelviVio.GLN.IGLN GLN { get; set; }

		public GLNFilter(SelviVio.GLN.IGLN gln)
		{
			GLN = gln;
		}
	}

    [Serializable()]
	public class Kunde : MelrefenObject
	{
		 public override TypeId Type { get { return TypeId.Kunde; } }

		 public override MelrefenObjectId GetId()
		 {
			 return KundeId.Create(KundeNummer);
		 }

		/// <summary>
		/// Name and both addresses start as empty objects, so GetValue can read their members
		/// unless a setter assigns null.
		/// </summary>
		private Navn _navn = new Navn();
		private Adresse _adresse = new Adresse();
		private Adresse _vareAdresse = new Adresse();

		private List<MelrefenLisens> _lisenser 
			= new List<MelrefenLisens>();

		private List<KontaktPerson<Kunde>> _kontaktpersoner
			= new System.Collections.Generic.List<KontaktPerson<Kunde>>();

		public Kunde() {}
		public Kunde(string DatabaseTag) : base(DatabaseTag) {}

		public int KundeNummer { get; set; }
		public Navn Navn { get { return _navn; } set { _navn = value; } }
		public Adresse Adresse { get { return _adresse; } set { _adresse = value; } }
		public Adresse VareAdresse { get { return _vareAdresse; } set { _vareAdresse = value; } }
		public string RegnrMva { get; set; }
		public string GLN { get; set; }
		public string TelefonNr { get; set; }
		public string Mobil { get; set; }
		public string Telefaks { get; set; }
		public string Epost { get; set; }
		public string KredittStatusKode { get; set; }
		public BetalingsBetingelser BetalingsBetingelser { get; set; }
		public MelrefenTimeStamp SistOppdatert { get; set; }
		public DateTime TimeStamp { get; set; }

		public string OrdreKalkMetode { get; set; }

		/// <summary>
		/// Returns the internal list itself, not a copy, so licenses connected later show up
		/// through earlier references.
		/// </summary>
		public IEnumerable<MelrefenLisens> Lisenser { get { return _lisenser; } }

		public IEnumerable<KontaktPerson<Kunde>> Kontaktpersoner
		{
			get
			{
				return _kontaktpersoner;
			}
		}

		/// <summary>
		/// No duplicate check: adding the same contact twice, or two contacts with the same Id,
		/// keeps both.
		/// </summary>
		public void LeggTilKontaktperson(KontaktPerson<Kunde> kontaktperson)
		{
			_kontaktpersoner.Add(kontaktperson);
		}

		/// <summary>
		/// Linear scan that returns the first contact with a matching Id, or null when none match;
		/// if Ids repeat, the later contacts are never found here.
		/// </summary>
		public KontaktPerson<Kunde> FinnKontaktPerson(short KundeKontaktId)
		{
			foreach (var kontaktPerson in _kontaktpersoner)
			{
				if (kontaktPerson.Id == KundeKontaktId)
					return kontaktPerson;
			}

			return null;
		}

		#region EksterneReferanser

		/// <summary>
		/// Null until the first ConnectEksternReferanse call or an explicit set.
		/// </summary>
		public List<EksternReferanse> EksterneReferanser { get; set; }

		#endregion EksterneReferanser


		/// <summary>
		/// FeltId.Kunde returns the Navn object itself rather than a string, and SistOppdatert is
		/// split into date, time-of-day and user. Unlisted FeltIds return null.
		/// </summary>
		public override Object GetValue(FeltId feltid)
		{
			switch (feltid)
			{
				case FeltId.Kunde__Kundenummer: return KundeNummer;
				case FeltId.Kunde: return Navn;
				case FeltId.Kunde__Etternavn: return Navn.Etternavn;
				case FeltId.Kunde__Fornavn: return Navn.Fornavn;
				case FeltId.Kunde__Adresse1: return Adresse.Adresse1;
				case FeltId.Kunde__Adresse2: return Adresse.Adresse2;
				case FeltId.Kunde__Adresse3: return Adresse.Adresse3;
				case FeltId.Kunde__PostNr: return Adresse.PostNummer;
				case FeltId.Kunde__PostSted: return Adresse.PostSted;
				case FeltId.Kunde__RegNrMva: return RegnrMva;
				case FeltId.Kunde__Telefon: return TelefonNr;
				case FeltId.Kunde__Telefaks: return Telefaks;
				case FeltId.Kunde__Epost: return Epost;
				case FeltId.Henvendelse__KundeMobil: return Mobil;
				case FeltId.Kunde__KredittStatusKode: return KredittStatusKode;
				case FeltId.Kunde__VareAdresse1: return VareAdresse.Adresse1;
				case FeltId.Kunde__VareAdresse2: return VareAdresse.Adresse2;
				case FeltId.Kunde__VareAdresse3: return VareAdresse.Adresse3;
				case FeltId.Kunde__VarePostnummer: return VareAdresse.PostNummer;
				case FeltId.Kunde__VarePoststed: return VareAdresse.PostSted;
				case FeltId.Kunde__OrdreKalkMetode: return OrdreKalkMetode;
				case FeltId.Kunde__SistOppdatertDato: return SistOppdatert.Time.Date;
				case FeltId.Kunde__SistOppdatertTid: return SistOppdatert.Time.TimeOfDay;
				case FeltId.Kunde__SistOppdatertSign: return SistOppdatert.User;
			}

		    return null;
		}


		/// <summary>
		/// These values are local to Kunde; Leverandør uses 1 and 2 for other links, so callers
		/// must use the constants of the class they connect to.
		/// </summary>
		public const int ConnectLisens = 1;
		public const int ConnectKontakt = 2;
		public const int ConnectEksternReferanse = 3;

		/// <summary>
		/// An unknown connectParm is ignored, and EksterneReferanser is created on its first use.
		/// </summary>
		public override void ConnectObject(MelrefenObject obj, int connectParm)
		{
			switch (connectParm)
			{
				case ConnectLisens:
					_lisenser.Add(obj as MelrefenLisens);
					break;

                case ConnectKontakt:
                    LeggTilKontaktperson(obj as KontaktPerson<Kunde>);
                    break;

				case ConnectEksternReferanse:
				{
					if (EksterneReferanser == null)
						EksterneReferanser = new List<EksternReferanse>();

					EksterneReferanser.Add(obj as EksternReferanse);
				}
				break;
			}
		}
	}
}
