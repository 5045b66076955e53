/*
 * Defines Henvendelse and HenvendelseKategori as MelrefenObject subclasses. Each reports a TypeId,
 * builds its id from a key property, exposes fields by FeltId through GetValue, and Henvendelse
 * also accepts linked objects through ConnectObject. A loader sets the plain properties, then
 * calls ConnectObject with ConnectKunde, ConnectSaksbehandler or ConnectNotat to attach the
 * related Kunde, Bruker or Notat. While a Kunde is attached, KundeNummer reads through it, and
 * assigning a different number drops the link. The six custom fields are filled only by the
 * RegSetup constructor.
 */
using System;
using System.Collections.Generic;

namespace SelviVio
{
	[Serializable()]
	public class Henvendelse : MelrefenObject
	{
		 public override TypeId Type { get { return TypeId.Henvendelse; } }

		 /// <summary>
		 /// Identity rests on HenvendelseNummer alone, so the id reflects whatever number is set
		 /// when this is called.
		 /// </summary>
		 public override MelrefenObjectId GetId()
		 {
			 return HenvendelseId.Create(HenvendelseNummer);
		 }

		// Antall egendefinerte felt i en henvendelse.
		public const int AntallEgendefinerteFelt = 6;

		private Navn _kundeNavn = new Navn();
		private Adresse _kundeAdresse = new Adresse();

		/// <summary>
		/// Used only while no Kunde is attached; attaching a Kunde through ConnectObject does not
		/// update it.
		/// </summary>
		private int _kundeNummer;

		public int HenvendelseNummer { get; set; }
        
		/// <summary>
		/// Example: with an attached Kunde whose number is 100, setting 200 drops the link and the
		/// getter then returns 200, while setting 100 keeps the link.
		/// </summary>
		public int KundeNummer 
		{ 
			get 
			{
				if (Kunde != null)
					return Kunde.KundeNummer;

				return _kundeNummer; 
			}
			set 
			{
				if (Kunde != null && Kunde.KundeNummer != value)
					Kunde = null;
				_kundeNummer = value; 
			}
		}

		public Kunde Kunde { get; set; }
		public Navn KundeNavn { get { return _kundeNavn; } set { _kundeNavn = value; } }
		public Adresse KundeAdresse { get { return _kundeAdresse; } set { _kundeAdresse = value; } }
		public string KundeEpost { get; set; }
		public string KundeTelefon { get; set; }
		public string KundeMobil { get; set; }
		public string KontaktPerson { get; set; }

		public DateTime TidsFrist { get; set; }

		public HenvendelseStatus Status { get; set; }
		/// <summary>
		/// Derived from Status on every read and has no setter, so change Status to close or
		/// reopen.
		/// </summary>
		public bool Avsluttet { get { return Status == HenvendelseStatus.Avsluttet; } }

		List<HenvendelseLoggItem> _logg = new List<HenvendelseLoggItem>();
		public List<HenvendelseLoggItem> Logg { get { return _logg; } }

		public int KategoriId { get; set; }
		public string Beskrivelse { get; set; }

		public Notat Notat { get; set; }

		/// <summary>
		/// Entries stay null unless the RegSetup constructor is used; indexes 0 to 5 match Egendef1
		/// to Egendef6.
		/// </summary>
		public EgendefinertFelt[] EgendefinerteFelt = new EgendefinertFelt[AntallEgendefinerteFelt];

		public MelrefenTimeStamp SistOppdatert { get; set; }
		public MelrefenTimeStamp Opprettet { get; set; }

		public DateTime TimeStamp { get; set; }

		public string SaksbehandlerId { get; set; }
		public Bruker Saksbehandler { get; set; }
	
		public Henvendelse(string DatabaseTag) : base(DatabaseTag) {}

		public Henvendelse() {}

		public Henvendelse(RegSetup regSetup)
		{
			// Asks regSetup for one field per index, passing the FeltId from EgendefinertFeltId,
			// so index i gets Egendef(i+1).
			for (int i = 0; i < AntallEgendefinerteFelt; ++i)
                EgendefinerteFelt[i] = regSetup.LagEgendefinertFelt(EgendefinertFeltId(i));        
		}

		/// <summary>
		/// Maps 0 to 5 onto Henvendelse__Egendef1 to Egendef6; any other index, negatives included,
		/// yields FeltId.Unspesified.
		/// </summary>
		public static FeltId EgendefinertFeltId(int index)
		{
			switch (index)
			{
				case 0: return FeltId.Henvendelse__Egendef1;
				case 1: return FeltId.Henvendelse__Egendef2;
				case 2: return FeltId.Henvendelse__Egendef3;
				case 3: return FeltId.Henvendelse__Egendef4;
				case 4: return FeltId.Henvendelse__Egendef5;
				case 5: return FeltId.Henvendelse__Egendef6;			

			}

			return FeltId.Unspesified;
		}

	    /// <summary>
	    /// Returns the boxed value for the FeltId, or null for any FeltId not listed; the
	    /// custom-field cases return the EgendefinertFelt object itself, and KundeNavn gives its
	    /// FulltNavn.
	    /// </summary>
	    public override Object GetValue(FeltId feltid) 
		{
			switch(feltid)
			{
				case FeltId.Henvendelse: return HenvendelseNummer;
				case FeltId.Henvendelse__KundeNavn: return KundeNavn.FulltNavn;
				case FeltId.Henvendelse__KundeAdresse: return KundeAdresse.Adresse1;
				case FeltId.Henvendelse__KundeAdresse2: return KundeAdresse.Adresse2;
				case FeltId.Henvendelse__KundePostnr: return KundeAdresse.PostNummer;
				case FeltId.Henvendelse__KundePoststed: return KundeAdresse.PostSted;
				case FeltId.Henvendelse__KundeEpost: return KundeEpost;
				case FeltId.Henvendelse__KundeTelefon: return KundeTelefon;
				case FeltId.Henvendelse__Tidsfrist: return TidsFrist;
				case FeltId.Henvendelse__Status: return Status;
				case FeltId.Henvendelse__Avsluttet: return Avsluttet;
				case FeltId.Henvendelse__KategoriId: return KategoriId;
				case FeltId.Henvendelse__SaksbehandlerId: return SaksbehandlerId;

				case FeltId.Henvendelse__Beskrivelse: return Beskrivelse;
				case FeltId.Henvendelse__Egendef1: return EgendefinerteFelt[0];
				case FeltId.Henvendelse__Egendef2: return EgendefinerteFelt[1];
				case FeltId.Henvendelse__Egendef3: return EgendefinerteFelt[2];
				case FeltId.Henvendelse__Egendef4: return EgendefinerteFelt[3];
				case FeltId.Henvendelse__Egendef5: return EgendefinerteFelt[4];
				case FeltId.Henvendelse__Egendef6: return EgendefinerteFelt[5];			
			}

			return null;
		}

		/// <summary>
		/// Values for connectParm in ConnectObject; each one selects which link obj fills.
		/// </summary>
		public const int ConnectKunde = 1;
		public const int ConnectSaksbehandler = 2;
		public const int ConnectNotat = 3;

		/// <summary>
		/// An obj of the wrong type for its connectParm, or an unknown connectParm, is ignored and
		/// leaves the current link as it was. Once a Kunde is attached, KundeNummer reads from it.
		/// </summary>
		public override void ConnectObject(MelrefenObject obj, 
			int connectParm)
		{
			switch (connectParm)
			{
				case ConnectKunde:
					if (obj is Kunde)
						Kunde = obj as Kunde;
					break;

				case ConnectSaksbehandler:
					if (obj is Bruker)
						Saksbehandler = obj as Bruker;
					break;

				case ConnectNotat:
					if (obj is Notat)
						Notat = obj as Notat;
					break;
			}
		}

	}

	[Serializable()]
	public struct HenvendelseKategoriId
	{
		/// <summary>
		/// Key value; Create pairs it with TypeId.HenvendelseKategori.
		/// </summary>
		public readonly short Kode;

		public HenvendelseKategoriId(short Kode)
		{
			this.Kode = Kode;
		}

		public static MelrefenObjectId<HenvendelseKategoriId> Create(short Kode)
		{
			return new MelrefenObjectId<HenvendelseKategoriId>(
				TypeId.HenvendelseKategori, new HenvendelseKategoriId(Kode));
		}

		/// <summary>
		/// Delegates to the generic TryGetValues, which fills IdValues by ref and returns its
		/// result.
		/// </summary>
		public static bool TryGetValues(MelrefenObjectId Id, 
			ref HenvendelseKategoriId IdValues)
		{
			return MelrefenObjectId<HenvendelseKategoriId>
				.TryGetValues(Id, ref IdValues);
		}
	}

	[Serializable()]
	public class HenvendelseKategori : MelrefenObject
	{
		public override TypeId Type { get { return TypeId.HenvendelseKategori; } }

		/// <summary>
		/// Identity rests on Kode only.
		/// </summary>
		public override MelrefenObjectId GetId()
		{
			return HenvendelseKategoriId.Create(Kode);
		}

		public HenvendelseKategori() {}
		public HenvendelseKategori(string DatabaseTag) : base(DatabaseTag) {}

		public short Kode { get; set; }
		public string Beskrivelse { get; set; }

		public override Object GetValue(FeltId feltid)
		{
			switch (feltid)
			{
				case FeltId.Henvendelse__KundeNavn: return Kode;
				case FeltId.Henvendelse__KundeAdresse: return Beskrivelse;
			}

			return null;
		}
	}
}
