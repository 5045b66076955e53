using System;
using System.Collections.Generic;
using System.Collections;

namespace SelviVio
{
	#region MaterialRegistrering
	/// <summary>
	/// Commun parent klasse for Web- og Ordre- materialregistreringer
	/// </summary>
	[Serializable]
	public abstract class MaterialRegistrering : MelrefenObject
	{
		/// <summary>
		/// Dba is the registration's key inside its type. Together with the concrete TypeId, it
		/// forms the id returned by GetId.
		/// </summary>
		public MaterialRegistrering(string DatabaseTag, int Dba) : base(DatabaseTag)
		{
			this.Dba = Dba;
		}
		
		public int Dba { get; private set; }

		/// <summary>
		/// Dato
		/// </summary>
		public DateTime Dato { get; set; }

		/// <summary>
		/// Antall
		/// </summary>
		public Decimal Antall { get; set; }

		/// <summary>
		/// Tekst
		/// </summary>
		public string Beskrivelse { get; set; }

		/// <summary>
		/// Medarbeider: Nr.
		/// </summary>
		public int MedarbeiderNr { get; set; }

		/// <summary>
		/// Object av type Medarbeider
		/// </summary>
		public Medarbeider Medarbeider { get; set; }

		/// <summary>
		/// Nr.
		/// </summary>
		public string VareNummer { get; set; }

		/// <summary>
		/// Fagområde
		/// </summary>
		public int Fagområde { get; set; }

		/// <summary>
		/// Object av type Vare
		/// </summary>
		public Vare Vare { get; set; }

		/// <summary>
		/// Pris
		/// </summary>
		public decimal Pris { get; set; }

		/// <summary>
		/// Lagernr
		/// </summary>
		public int LagerId { get; set; }

		/// <summary>
		/// Ordre: Nr.
		/// </summary>
		public int OrdreNummer { get; set; }

		/// <summary>
		/// Ordre: Jobbnr.
		/// </summary>
		public string JobbNummer { get; set; }

		/// <summary>
		/// Objekt av type Ordre
		/// </summary>
		public Ordre Ordre { get; set; }

		/// <summary>
		/// Seddeldato
		/// </summary>
		public DateTime SeddelDato { get; set; }

		/// <summary>
		/// Liste med tilknytet eksterne referanser
		/// </summary>
		public List<EksternReferanse> EksterneReferanser { get; set; }

        public const int ConnectMedarbeider = 1;
        public const int ConnectOrdre = 2;
        public const int ConnectVare = 3;
        public const int ConnectEksternReferanse = 4;

		/// <summary>
		/// Connect parameters are the Connect* constants above. Each external reference is
		/// appended, so connecting the same reference twice adds it twice. The list is created on
		/// first use and stays null when no references are connected.
		/// </summary>
		public override void ConnectObject(MelrefenObject obj, int connectParm)
		{
			switch (connectParm)
			{
				// A wrong-typed object sets the link to null through "as". For external
				// references, a wrong type appends a null entry.
				case ConnectMedarbeider: Medarbeider = obj as Medarbeider; break;
                case ConnectOrdre: Ordre = obj as Ordre; break;
                case ConnectVare: Vare = obj as Vare; break;
                case ConnectEksternReferanse:
                    // Lazy creation, so EksterneReferanser can be null on a registration that has
                    // no references.
                    if (EksterneReferanser == null) EksterneReferanser = new List<EksternReferanse>();
                    EksterneReferanser.Add(obj as EksternReferanse);
                    break;
			}
		}
	}

	/// <summary>
	/// MaterialReg:Web leseklasse
	/// </summary>
	[Serializable]
	public class WebMaterialReg : MaterialRegistrering
	{

        public WebMaterialReg(string DatabaseTag, int Dba) : base(DatabaseTag, Dba) { }

        /// <summary>
        /// The parameterless form passes a null database tag and a Dba of 0.
        /// </summary>
        public WebMaterialReg() : base(null, 0) { }
        
        public override TypeId Type
        {
            get { return TypeId.WebMaterialReg; }
		}

		public override MelrefenObjectId GetId()
		{
			// The id uses the web type even on the WebMaterialRegApi subclass, which overrides
			// only Type. Both therefore share one id space.
			return MaterialRegistreringId.Create(TypeId.WebMaterialReg, Dba);
		}

        /// <summary>
		/// Enhet
		/// </summary>
		public string Enhet { get; set; }
    }

	/// <summary>
	/// MaterialReg:Web leseklasse Api
	/// </summary>
	[Serializable]
	public class WebMaterialRegApi : WebMaterialReg
	{
		public WebMaterialRegApi(string DatabaseTag, int dba) : base(DatabaseTag, dba) { }
        /// <summary>
        /// Chains to WebMaterialReg(), so the object gets a null tag and a Dba of 0.
        /// </summary>
        public WebMaterialRegApi() : base() { }

		public override TypeId Type
		{
			get { return TypeId.WebMaterialRegApi; }
		}
	}

	/// <summary>
	/// MaterialReg:Ordre
	/// </summary>
	[Serializable]
	public class OrdreMaterialReg : MaterialRegistrering
	{
		public OrdreMaterialReg(string DatabaseTag, int Dba) : base(DatabaseTag, Dba) { }

		public OrdreMaterialReg() : base(null, 0) { }

		public override TypeId Type
		{
			get { return TypeId.OrdreMaterialReg; }
		}

		public override MelrefenObjectId GetId()
		{ 
			return MaterialRegistreringId.Create(TypeId.OrdreMaterialReg, Dba);
		}

		/// <summary>
		/// Registreringstype
		/// </summary>
		public OrdreMaterialRegType RegType { get; set; }

		/// <summary>
		/// Seddelnummer - Kolonne MDR_OrdreSedNr i databasen
		/// </summary>
		public int SeddelNummer { get; set; }
	}
	#endregion

	#region Medarbeider
	/// <summary>
	/// Medarbeider
	/// </summary>
	[Serializable]
    public class MedarbeiderReadParam : ExtraReadParams
    {
        public bool LesCordeluteProfil { get; set; }
        public bool LesMelrefenUtePassord { get; set; }
        public bool LesTimebankSaldo { get; set; }
        public bool LesMelrefenBruker { get; set; }
        public bool LesMelrefenBrukerRettigheter { get; set; }
		public bool LesEgendefinerteFelt { get; set; }
        public bool LesStemplingCredentials { get; set; }
		public bool LesStemplingsurStemplinger { get; set; }
		public int MaksAntallStemplinger { get; set; }
    }

    /// <summary>
    /// Medarbeider
    /// </summary>
    [Serializable]
    public class MedarbeiderSaveParam : ExtraSaveParams
	{
        public bool SaveMelrefenStemplingData { get; set; }
    }

    /// <summary>
    /// Medarbeider
    /// </summary>
    [Serializable]
    public struct MedarbeiderId
    {
        public readonly int MedarbeiderNummer;
        /// <summary>
        /// HarSluttet is part of the id value, so two ids for the same employee number differ when
        /// this flag differs.
        /// </summary>
        public readonly bool HarSluttet; // Spesialflagg som benyttes av "MedarbeiderFinnEn" evs.
        public MedarbeiderId(int MedarbeiderNummer, bool HarSluttet)
        {
            this.MedarbeiderNummer = MedarbeiderNummer;
            this.HarSluttet = HarSluttet;
        }

        /// <summary>
        /// An id built this way always has HarSluttet false.
        /// </summary>
        public static MelrefenObjectId<MedarbeiderId> Create(int MedarbeiderNummer)
        {
            return MedarbeiderId.Create(MedarbeiderNummer, false);
        }
        public static MelrefenObjectId<MedarbeiderId> Create(int MedarbeiderNummer, bool HarSluttet)
        {
            return new MelrefenObjectId<MedarbeiderId>(TypeId.Medarb, new MedarbeiderId(MedarbeiderNummer, HarSluttet));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref MedarbeiderId IdValues)
        {
            return MelrefenObjectId<MedarbeiderId>.TryGetValues(Id, ref IdValues);
        }
    }

    /// <summary>
    /// Medarbeider
    /// </summary>
    [Serializable]
	public class Medarbeider : MelrefenObject
	{
		public Medarbeider() { }
		public Medarbeider(string DatabaseTag) : base(DatabaseTag) { }

		public override TypeId Type { get { return TypeId.Medarb; } }
		public override MelrefenObjectId GetId()
		{
			// The id carries the current HarSluttet. Changing that property changes the id the
			// object reports.
			return MedarbeiderId.Create(MedarbeiderNummer, HarSluttet);
		}

		/// <summary>
		/// Matches the five cases in EgendefinertFeltId, which covers indexes 0 to 4.
		/// </summary>
		public const int AntallEgendefinerteFelt = 5;

		/// <summary>
		/// Egendefinerte felt
		/// </summary>
		public List<EgendefinertFelt> EgendefinerteFelt = new List<EgendefinertFelt>();

		/// <summary>
		/// Stemplinger fra stemplingsuret
		/// </summary>
		public List<StemplingsurStempling> StemplingsLogg = new List<StemplingsurStempling>();
		
		/// <summary>
		/// Medarbeidernr
		/// </summary>
		public int MedarbeiderNummer { get; set; }

		/// <summary>
		/// Savdelingsnr
		/// </summary>
		public int Avdeling { get; set; }
		
		/// <summary>
		/// Navn
		/// </summary>
		public string Navn { get; set; }
		
		/// <summary>
		/// Adresse
		/// </summary>
		public string Adresse { get; set; }
		
		/// <summary>
		/// Postnummer
		/// </summary>
		public string Postnr { get; set; }
		
		/// <summary>
		/// Poststed
		/// </summary>
		public string Poststed { get; set; }
		
		/// <summary>
		/// Telefon
		/// </summary>
		public string Telefon { get; set; }
		
		/// <summary>
		/// E-post adresse
		/// </summary>
		public string Epost { get; set; }
		
		/// <summary>
		/// Er medarbeideren formann?
		/// </summary>
		public bool Formann { get; set; }
		
		/// <summary>
		/// Timekatagori
		/// </summary>
		public string StdTimekat { get; set; }
		
		/// <summary>
		/// Lager
		/// </summary>
		public Int16 StdLagerId { get; set; }
		
		/// <summary>
		/// Vis timeregistreringer i Melrefen Ute
		/// </summary>
		public bool CUTimeBruker { get; set; }
		
		/// <summary>
		/// Vis materialregistreringer i Melrefen Ute
		/// </summary>
		public bool CUMatrBruker { get; set; }
		
		/// <summary>
		/// Vis dokument i Melrefen Ute
		/// </summary>
		public bool CUDokumentBruker { get; set; }
		
		/// <summary>
		/// Bruker kan se andres ressursregistreringer
		/// </summary>
		public bool SeAndresTimer { get; set; }
		
		/// <summary>
		/// Bruker kan se andres interne ressursregistreringer
		/// </summary>
		public bool SeAndresInternOrdreTimer { get; set; }
		
		/// <summary>
		/// Bruker kan redigere ressursregistreringer
		/// </summary>
		public bool NotatEdit { get; set; }

		/// <summary>
		/// Melrefen Ute profil
		/// </summary>
		public CuProfil CUprofil { get; set; }
		
		/// <summary>
		/// Timebanksaldo
		/// </summary>
		public decimal TimebankSaldo { get; set; }
		
		/// <summary>
		/// Er Medarbeider helt eller delvis Ekstern
		/// </summary>
		public bool Ekstern { get; set; }
		
		/// <summary>
		/// Id-serienr på transportør
		/// </summary>
		public string KjorebokId { get; set; }

		/// <summary>
		/// Løv av data/pin som brukeren identifiserer seg med i Melrefen Stempling
		/// </summary>
		public string MelrefenStemplingPin { get; set; }

		/// <summary>
		/// Løv av data/pin som brukeren identifiserer seg med i Melrefen Stempling
		/// </summary>
		public string MelrefenStemplingKort { get; set; }

        /// <summary>
        /// Nummer på HMS-kort til personen
        /// </summary>
        public string HMSKortNummer { get; set; }

		/// <summary>
		/// Arbeidsgivers organisasjonsnummer
		/// </summary>
		public string VirksomhetOrgNr { get; set; }

		/// <summary>
		/// Arbeidsgivers navn
		/// </summary>
		public string VirksomhetNavn { get; set; }

		/// <summary>
		/// Personens fødselsdato
		/// </summary>
        public System.DateTime Fodselsdato { get; set; }
        
        /// <summary>
		/// Har denne medarbeideren sluttet i firmaet?
		/// </summary>
        public bool HarSluttet { get; set; }

        /// <summary>
        /// Maps a zero-based index to its custom field id. Any index outside 0 to 4, negatives
        /// included, gives Unspesified instead of throwing.
        /// </summary>
        public static FeltId EgendefinertFeltId(int index)
        {
            switch (index)
            {
                case 0: return FeltId.Medarb__Egendef1;
                case 1: return FeltId.Medarb__Egendef2;
                case 2: return FeltId.Medarb__Egendef3;
                case 3: return FeltId.Medarb__Egendef4;
                case 4: return FeltId.Medarb__Egendef5;
                default: return FeltId.Unspesified;
            }
        }

		#region ExchangeSynkronisering

		/// <summary>
		/// Brukernavn på Exchangetjeneren
		/// </summary>
		public string UsernameExchange { get; set; }

		/// <summary>
		/// Passord på Exchangetjeneren
		/// </summary>
		public string PasswordExchange { get; set; }

		/// <summary>
		/// Medarbeiderens Id i Melrefen Kalender
		/// </summary>
		public string ExchangeSyncId { get; set; }

		#endregion

		#region Melrefen Ute

		/// <summary>
		/// Medarbeiderens brukernavn i Melrefen Ute
		/// </summary>
		public string CUBrukernavn { get; set; }

		/// <summary>
		/// Passord for Melrefen Ute
		/// </summary>
		public string CUPassord { get; set; }

		#endregion

		#region Innlesningsfiltre
		/// <summary>
		/// Timesatsen innenfor normal arbeidstid
		/// </summary>
		/// <remarks>
		/// Dette feltet har egentlig ingenting her å gjøre, men det
		/// kreves av treefilteret for medarbeidere.
		/// </remarks>
		public decimal Timesats { get; set; }

		/// <summary>
		/// Timesatsen utenfor normal arbeidstid
		/// </summary>
		/// <remarks>
		/// Dette feltet har egentlig ingenting her å gjøre, men det
		/// kreves av treefilteret for medarbeidere.
		/// </remarks>
		public decimal Timesats2 { get; set; }
		#endregion

        public Bruker MelrefenBruker { get; set; }

        /// <summary>
        /// TimeStamp
        /// </summary>
        public System.DateTime TimeStamp { get; set; }

        /// <summary>
        /// DeviceId knytter medarbeideren til device'n (maskinen/mobilen) brukeren må logge seg inn på.
        /// </summary>
        public string DeviceId { get; set; }

        /// <summary>
        /// Henter feltet med ID=feltid
        /// </summary>
        /// <param name="feltid">ID til feltet det spørres etter</param>
        /// <returns></returns>
        public override object GetValue(FeltId feltid)
        {
            // Only the listed fields are readable this way; every other FeltId, including the
            // custom fields, returns null. Value types come back boxed.
            switch (feltid)
            {
                case FeltId.Medarb: return MedarbeiderNummer;
                case FeltId.Medarb__Navn: return Navn;
                case FeltId.Medarb__Adresse: return Adresse;
                case FeltId.Medarb__Postnummer: return Postnr;
                case FeltId.Medarb__Poststed: return Poststed;
                case FeltId.Medarb__Telefon: return Telefon;
                case FeltId.Medarb__Epost: return Epost;
                case FeltId.Medarb__Timesats: return Timesats;
                case FeltId.Medarb__Timesats2: return Timesats2;
                case FeltId.Medarb__Formann: return Formann;
                case FeltId.Medarb__StdTimekat: return StdTimekat;
                case FeltId.Medarb__StdLagerId: return StdLagerId;
                case FeltId.Medarb__CUTimeBruker: return CUTimeBruker;
                case FeltId.Medarb__CUMatrBruker: return CUMatrBruker;
                case FeltId.Medarb__CUDokumentBruker: return CUDokumentBruker;
                case FeltId.Medarb__Ekstern: return Ekstern;
                case FeltId.Medarb__MelrefenStemplingKort: return MelrefenStemplingKort;
                case FeltId.Medarb__KjorebokId: return KjorebokId;
                case FeltId.Medarb__MelrefenStemplingPin: return MelrefenStemplingPin;
                default: break;
            }
            return null;
        }

        public const int ConnectBruker = 1;

		/// <summary>
		/// Only ConnectBruker with an actual Bruker sets the user. Anything else, including null,
		/// leaves MelrefenBruker unchanged.
		/// </summary>
		public override void ConnectObject(MelrefenObject obj, int connectParm)
		{
			if (connectParm == ConnectBruker)
				if (obj is Bruker)
					MelrefenBruker = obj as Bruker;
		}
	}
	#endregion

	#region Navn
	[Serializable]
	public class Navn
	{
		/// <summary>
		/// Fornavn
		/// </summary>
		public string Fornavn { get; set; }
		
		/// <summary>
		/// Etternavn
		/// </summary>
		public string Etternavn { get; set; }
		
		/// <summary>
		/// Fult navn på formatet "Etternavn, Fornavn" eller ", Fornavn"
		/// </summary>
		public string FulltNavn
		{
			// Examples: Ola and Nordmann give "Nordmann, Ola". Only Ola gives ", Ola". Only
			// Nordmann gives "Nordmann". Both null or empty give an empty string. The result is
			// never null.
			get
			{
				if (!string.IsNullOrEmpty(Fornavn) && !string.IsNullOrEmpty(Etternavn))
					return string.Format("{0}, {1}", Etternavn, Fornavn);
				else
					if (!string.IsNullOrEmpty(Fornavn))
						return ", " + Fornavn;
					else
						if (!string.IsNullOrEmpty(Etternavn))
							return Etternavn;
						else
							return string.Empty;
			}
		}

		public override string ToString() { return FulltNavn; }

		public Navn() { }
		
		public Navn(string Fornavn, string Etternavn)
		{
			this.Fornavn = Fornavn;
			this.Etternavn = Etternavn;
		}
	}
	#endregion

	#region Notat
	/// <summary>
	/// NotatId
	/// </summary>
	[Serializable]
	public struct NotatId
	{
		/// <summary>
		/// Objektet som eier notatet
		/// </summary>
		public readonly MelrefenObjectId eier;
		
		/// <summary>
		/// Notatets type
		/// </summary>
		public readonly NotatType type;
		
		/// <summary>
		/// The owner id and type together identify the note. The same owner can hold one note per
		/// NotatType.
		/// </summary>
		public NotatId(MelrefenObjectId eier, NotatType type)
		{
			this.type = type;
			this.eier = eier;
		}

		public static MelrefenObjectId<NotatId> Ordre(int ordreNummer, NotatType type)
		{
			return NotatId.Create(OrdreId.Create(ordreNummer), type);
		}

		public static MelrefenObjectId<NotatId> Jobb(int ordreNummer, string jobbNummer, NotatType type)
		{
			return NotatId.Create(JobbId.Create(ordreNummer, jobbNummer), type);
		}

		/// <summary>
		/// Inquiries, orders, agreements and standard texts always get the notat type. Only orders
		/// and jobs let the caller choose the type.
		/// </summary>
		public static MelrefenObjectId<NotatId> Henvendelse(int henvendelseNummer)
		{
			return NotatId.Create(HenvendelseId.Create(henvendelseNummer), NotatType.notat);
		}

		public static MelrefenObjectId<NotatId> Bestilling(int bestillingsNummer)
		{
			return NotatId.Create(BestillingsId.Create(bestillingsNummer), NotatType.notat);
		}

		public static MelrefenObjectId<NotatId> Avtale(int avtaleNummer)
		{
			return NotatId.Create(AvtaleId.Create(avtaleNummer), NotatType.notat);
		}

		public static MelrefenObjectId<NotatId> StdTekst(string tekstNummer)
		{
			return NotatId.Create(StdTekstId.Create(tekstNummer), NotatType.notat);
		}

		public static MelrefenObjectId<NotatId> Create(MelrefenObjectId eier, NotatType type)
		{
			return new MelrefenObjectId<NotatId>(TypeId.Notat, new NotatId(eier, type));
		}

		public static bool TryGetValues(MelrefenObjectId Id, ref NotatId IdValues)
		{
			return MelrefenObjectId<NotatId>.TryGetValues(Id, ref IdValues);
		}
	}

	/// <summary>
	/// Oppsummeringstekst for objektet? Teksten vises ofte i 
	/// samsvarerende web-browser felt.
	/// </summary>
	[Serializable]
	public class Notat : MelrefenObject
	{
		public Notat(MelrefenObjectId eier, NotatType notatType)
		{
			this.eier = eier;
			this.notatType = notatType;
		}
		
		public MelrefenObjectId eier { get; private set; }
		
		public NotatType notatType { get; private set; }

		public override TypeId Type { get { return TypeId.Notat; } }
		
		/// <summary>
		/// The id is derived only from the owner and type passed to the constructor; both are fixed
		/// after construction.
		/// </summary>
		public override MelrefenObjectId GetId()
		{
			return NotatId.Create(eier, notatType);
		}
		
		// Indikatorer for hva som skal lagres osv...
		public bool LagreUformatertTekst { get; set; }
		public bool LagreFormatertTekst { get; set; }
		
		/// <summary>Ikke formatert tekst</summary>
		public string UformatertTekst { get; set; }
		
		/// <summary>Formatert tekst. Den formaterte teksten er på RTF eller HTML format.</summary>
		public string FormatertTekst { get; set; }
		
		/// <summary>Den tilsvarende tekst som i webklasser</summary>
		public override string ToString()
		{
			// Never returns null; a missing unformatted text becomes empty. The formatted text is
			// never used here.
			if (UformatertTekst != null)
				return UformatertTekst;
			else
				return string.Empty;
		}
	}

	#endregion

	#region Ordre

	/// <summary>
	/// Ordre
	/// </summary>
	[Serializable]
	public class OrdreReadParams : ExtraReadParams
	{
		public bool LesKunde { get; set; }
		public bool LesSaksbehandler { get; set; }
		public bool LesNotat { get; set; }
		public bool LesBemanning { get; set; }
		public bool LesElSkjema { get; set; }

		public bool LesFakturaKunde { get; set; }

        [Obsolete("Denne leseparameteren vil bli fjernet ved neste Major version av SelviVio")]
        public bool LesBareAktiveOrdre { get; set; }
    }

    /// <summary>
    /// Ordre
    /// </summary>
    [Serializable]
    public class OrdreSaveParams : ExtraSaveParams
	{

		/// <summary>
		/// Ordrens metode
		/// </summary>
		public MelrefenObjectId StdOrdreMetode { get; set; }

        /// <summary>
        /// Er ordren registrert i UTE?
        /// </summary>
        public bool NyFraMelrefenUte { get; set; }

		/// <summary>
		/// Bestemmer om bemanning skal lagres eller ikke
		/// </summary>
		public bool LagreBemanning { get; set; }

		public bool LagreSamsvarsErklæring { get; set; }

		public bool LagreMeldingOmArbeid { get; set; }

    }


	/// <summary>
	/// Ordre
	/// </summary>
	[Serializable]
	public class OrdreBemannetAvFilter : SpecialFilter
	{
		// Sjekk Melrefen Ordre for bruk av dette filteret.

		public readonly int MedarbeiderNummer;
		public readonly OrdreType[] OrdreTyper;
		
		/// <summary>
		/// With params, passing no types gives an empty array rather than null.
		/// </summary>
		public OrdreBemannetAvFilter(int MedarbeiderNummer, params OrdreType[] OrdreTyper)
		{
			this.MedarbeiderNummer = MedarbeiderNummer;
			this.OrdreTyper = OrdreTyper;
		}

		/// <summary>
		/// Throws NotImplementedException, so this filter cannot be handed to a visitor.
		/// </summary>
		public override void Accept(IFilterVisitor visitor)
		{
			throw new NotImplementedException();
		}
	}
	
	/// <summary>
	/// OrdreId
	/// </summary>
	[Serializable]
	public struct OrdreId
	{
		public readonly int OrdreNummer;

		public OrdreId(int OrdreNummer)
		{
			this.OrdreNummer = OrdreNummer;
		}

		public static MelrefenObjectId<OrdreId> Create(int OrdreNummer)
		{
			return new MelrefenObjectId<OrdreId>(TypeId.Ordre, new OrdreId(OrdreNummer));
		}

		public static bool TryGetValues(MelrefenObjectId Id, ref OrdreId IdValues)
		{
			return MelrefenObjectId<OrdreId>.TryGetValues(Id, ref IdValues);
		}
	}

	/// <summary>
	/// Ordre
	/// </summary>
	[Serializable]
	public class Ordre : MelrefenObject
	{
		private OrdreMetode _ordreMetode = new OrdreMetode();
		private List<Jobb> _jobbListe = new List<Jobb>();
		private OrdreBemanning _bemanning = new OrdreBemanning();
		private int _kundeNummer;

		public Ordre() { }
		public Ordre(string DatabaseTag) : base(DatabaseTag) { }

		public override TypeId Type { get { return TypeId.Ordre; } }
		public override MelrefenObjectId GetId()
		{
			return OrdreId.Create(OrdreNummer);
		}

		/// <summary>
		/// OrdreType
		/// </summary>
		public OrdreType ordreType { get; set; }

		/// <summary>
		/// Ordrenummer
		/// </summary>
		public int OrdreNummer { get; set; }

		/// <summary>
		/// Aktiv?
		/// </summary>
		public bool Aktiv { get; set; }

		/// <summary>
		/// OrdreMetoden som ordren følger
		/// </summary>
		public OrdreMetode Metode { get { return _ordreMetode; } }

		/// <summary>
		/// Prosjektnummer som referanse inn til Melrefen Prosjekt
		/// </summary>
		public string ProsjektNummer { get; set; }

		/// <summary>
		/// Prosjektnavn som referanse inn til Melrefen Prosjekt
		/// </summary>
		public string ProsjektNavn { get; set; }

        /// <summary>
        /// Internordrer øker ikke timebanksaldoen og er skjult
        /// på enkelte av medarbeidernes MelrefenUte bilde.
        /// </summary>
        public bool InternOrdre { get; set; }

        /// <summary>
		/// Kundenr
		/// </summary>
		public int KundeNummer
		{
			// While a Kunde object is connected, its own number takes precedence over the stored
			// value.
			get
			{
				if (kunde != null) return kunde.KundeNummer;
				return _kundeNummer;
			}
			// The stored number is always updated. A connected customer whose number differs is
			// dropped, so the getter then returns the new number. Setting the same number keeps
			// the customer.
			set
			{
				_kundeNummer = value;
				
				// Fjern denne kunden til fordel for den nye
				if (kunde != null && kunde.KundeNummer != _kundeNummer)
					kunde = null;
			}
		}

		/// <summary>
		/// Referanse til kunden knyttet til ordren
		/// </summary>
		public Kunde kunde { get; set; }

		/// <summary>
		/// Intern Id til kontaktpersonen hos kunden som referert i ordren.
		/// </summary>
		public short KontaktpersonId { get; set; }

		/// <summary>
		/// Kontakpersonen går via "parent" objektet av typen Kunde
		/// </summary>
        public KontaktPerson<Kunde> Kontaktperson { get { if (kunde != null) return kunde.FinnKontaktPerson(KontaktpersonId); return null; } }
		
		/// <summary>
		/// Kunden som skal faktureres
		/// </summary>
		public Kunde FakturerKunde { get; set; }
		
		/// <summary>
		/// Adressen hvor arbeidet skal utføres
		/// </summary>
		public Adresse ArbeidsSted  { get; set; }
		
		/// <summary>
		/// Ordredato
		/// </summary>
		public DateTime ordreDato { get; set; }
		
		/// <summary>
		/// Startdato
		/// </summary>
		public DateTime Start { get; set; }
		
		/// <summary>
		/// Sluttdato
		/// </summary>
		public DateTime Slutt { get; set; }
		
		/// <summary>
		/// Stikkord til Ordren
		/// </summary>
		public string Stikkord { get; set; }
		
		/// <summary>
		/// Vår referanse.
		/// </summary>
		public string VårRef { get; set; }
		
		/// <summary>
		/// Kundens referanse.
		/// </summary>
		public string DeresRef { get; set; }
		
		/// <summary>
		/// Har ordren registrerte tidsforbruk
		/// </summary>
		public bool HarTimeregistreringer { get; set; }
		
		/// <summary>
		/// Har ordren registrerte materialer
		/// </summary>
		public bool HarMaterialRegistreringer { get; set; }
		
		/// <summary>
		/// Har ordren registrerte direkte innkjøp
		/// </summary>
		public bool HarDirekteInnkjøp { get; set; }
		
		/// <summary>
		/// Har ordren registrerte Dokumenter
		/// </summary>
		public bool HarDokumenter { get; set; }
		
		/// <summary>
		/// Har ordren registrert fakturaer?
		/// </summary>
		public bool HarFakturaer { get; set; }
		
		/// <summary>
		/// Bruker som er saksbehandler for ordren
		/// </summary>
		public string SaksbehandlerId { get; set; }

		public Bruker Saksbehandler { get; set; }

		/// <summary>
		/// Betalingsbetingelser
		/// </summary>
		public BetalingsBetingelser BetalingsBetingelser { get; set; }
		
		/// <summary>
		/// Noe notat i utg. pkt. ...
		/// </summary>
		public Notat Notat { get; set; }
		
		/// <summary>
		/// Beskrivelse
		/// </summary>
		public Notat ArbeidsBeskrivelse { get; set; }
		
		/// <summary>
		/// Liste over jobber
		/// </summary>
		public List<Jobb> JobbListe { get { return _jobbListe; } }

		/// <summary>
		/// Bemanningen til ordren
		/// </summary>
		public OrdreBemanning Bemanning { get { return _bemanning; } }

        /// <summary>
        /// Samsvarsmelding for elektrisk skjema
        /// </summary>
        public SamsvarsErklæring SamsvarsErklæring { get; set; }

        /// <summary>
        /// Meldingsskjema for melding om arbeid
        /// </summary>
        public MeldingOmArbeid MeldingOmArbeid { get; set; }

		/// <summary>
		/// Siste oppdatert
		/// </summary>
		public MelrefenTimeStamp SistOppdatert { get; set; }
		
		/// <summary>
		/// TimeStamp
		/// </summary>
		public DateTime TimeStamp { get; set; }

        /// <summary>
        /// Henter feltet med ID=feltid
        /// </summary>
        /// <param name="feltid">ID til feltet det spørres etter</param>
        /// <returns></returns>
        public override object GetValue(FeltId feltid)
		{
			// Customer fields are answered through the order. Kundenummer comes from KundeNummer,
			// so it works even with no Kunde connected. Other customer fields give null when no
			// customer is connected.
			if (TypeIdFraFeltId(feltid) == TypeId.Kunde)
			{
				if (feltid == FeltId.Kunde__Kundenummer)
					return KundeNummer;
				
				if (kunde != null)
					return kunde.GetValue(feltid);
			}
			else
			{
				switch (feltid)
				{
					case FeltId.Ordre__OrdreType: return ordreType;
					case FeltId.Ordre: return OrdreNummer;
					case FeltId.Ordre__Aktiv: return Aktiv;
					case FeltId.Ordre__Dato: return ordreDato;
					case FeltId.Ordre__Stikkord: return Stikkord;
					case FeltId.Ordre__VårRef: return VårRef;
					case FeltId.Ordre__DeresRef: return DeresRef;
					case FeltId.Ordre__Notat: return Notat;
					case FeltId.Ordre__ArbNotat: return ArbeidsBeskrivelse;
						
					case FeltId.Ordre__InternOrdre: return InternOrdre;

					// SistOppdatert is read directly here; if it is a reference type left unset,
					// these three fields would throw on access.
					case FeltId.Ordre__SistOppdatertDato: return SistOppdatert.Time.Date;
					case FeltId.Ordre__SistOppdatertTid: return SistOppdatert.Time.TimeOfDay;
					case FeltId.Ordre__SistOppdatertSign: return SistOppdatert.User;

				}
			}
			return null;
		}

		public const int ConnectKunde = 1;
		public const int ConnectSaksbehandler = 2;
		public const int ConnectNotat = 3;
		public const int ConnectFakturaKunde = 4;
		
		/// <summary>
		/// An unknown connect parameter leaves the order unchanged.
		/// </summary>
		public override void ConnectObject(MelrefenObject obj, int connectParm)
		{
			switch(connectParm)
			{
				// The "as" casts store null when the object has the wrong type, which clears the
				// previous link instead of leaving it in place.
				case ConnectKunde: kunde = obj as Kunde; break;
				case ConnectSaksbehandler: this.Saksbehandler = obj as Bruker; break;
				// A connected note goes to Notat or ArbeidsBeskrivelse depending on its type.
				// Notes of any other type, and objects that are not a Notat, are ignored.
				case ConnectNotat: 
					Notat Notat = obj as Notat;
					if (Notat != null)
					{
						if (Notat.notatType == NotatType.notat)
							this.Notat = Notat;
						else if (Notat.notatType == NotatType.intern)
							this.ArbeidsBeskrivelse = Notat;
					}
					break;
				case ConnectFakturaKunde: FakturerKunde = obj as Kunde; break;
				default: return;
			}
		}
	}
    /// <summary>
    /// Henter alle ordrer med kundenr=... paet en gitt side
    /// </summary>
    [Serializable]
    public class KundesOrdreFilter : SpecialFilter
    {
        /// <summary>
        /// Page number and size are optional; null on either means that value is not supplied.
        /// </summary>
        public KundesOrdreFilter(int kundeNummer, int? pageNumber = null, int? pageSize = null)
        {
            this.KundeNummer = kundeNummer;
            this.PageNumber = pageNumber;
            this.PageSize = pageSize;
        }

        public int KundeNummer { get; set; }

        public int? PageNumber { get; set; }
        public int? PageSize { get; set; }

    }

	/// <summary>
	/// OrdreMedarbeider
	/// </summary>
	[Serializable]
	public class OrdreMedarbeider : IConnectableObject
	{
		/// <summary>
		/// MedarbeiderNr
		/// </summary>
		public Medarbeider Medarbeider { get; set; }
		
		/// <summary>
		/// Hovedansvarlig?
		/// </summary>
		public bool HovedAnsvarlig { get; set; }
		
		/// <summary>
		/// Ferdig?
		/// </summary>
		public bool Ferdig { get; set; }
		
		/// <summary>
		/// Skaffer tilveie det tilkoblede objektet.
		/// </summary>
		public void ConnectObject(MelrefenObject obj, int connectParm)
		{
			// Any Medarbeider is accepted whatever connectParm is. Other objects, and null, leave
			// the current link in place.
			if (obj is Medarbeider)
				Medarbeider = obj as Medarbeider;
		}
	}

	/// <summary>
	/// OrdreBemanning
	/// </summary>
	[Serializable]
	public class OrdreBemanning : IEnumerable<OrdreMedarbeider>
	{
		private List<OrdreMedarbeider> _medarbeidere = new List<OrdreMedarbeider>();

		/// <summary>
		/// Linear search by employee number. Entries with no connected Medarbeider are skipped, so
		/// they can never be found, checked or removed by number. Returns null when nothing
		/// matches.
		/// </summary>
		public OrdreMedarbeider FinnMedarbeider(int medarbeiderNummer)
		{
			foreach (OrdreMedarbeider ordreMedarbeider in _medarbeidere)
			{
				if (ordreMedarbeider.Medarbeider != null && ordreMedarbeider.Medarbeider.MedarbeiderNummer == medarbeiderNummer)
					return ordreMedarbeider;
			}
			return null;
		}
		
		/// <summary>
		/// An unknown employee counts as not main responsible rather than raising an error.
		/// </summary>
		public bool MedarbeiderErHovedAnsvarlig(int medarbeiderNummer)
		{
			OrdreMedarbeider medarbeider = FinnMedarbeider(medarbeiderNummer);
			if (medarbeider == null) return false;

			return medarbeider.HovedAnsvarlig;
		}
		
		/// <summary>
		/// An unknown employee counts as not finished rather than raising an error.
		/// </summary>
		public bool MedarbeiderHarFerdigmeldt(int medarbeiderNummer)
		{
			OrdreMedarbeider medarbeider = FinnMedarbeider(medarbeiderNummer);
			if (medarbeider == null) return false;

			return medarbeider.Ferdig;
		}
		
		public void Add(OrdreMedarbeider ordreMedarbeider)
		{
			// Rejects a second entry for the same employee number, but an entry whose Medarbeider
			// is null is never checked and can be added any number of times.
			if (ordreMedarbeider.Medarbeider != null && FinnMedarbeider(ordreMedarbeider.Medarbeider.MedarbeiderNummer) != null)
				throw new InvalidOperationException("Medarbeideren finnes allerede i bemanningen");

			// At most one staffing entry is main responsible: adding one with HovedAnsvarlig set
			// clears the flag on every existing entry first, so the newest one wins.
			if (ordreMedarbeider.HovedAnsvarlig)
			{
				foreach (OrdreMedarbeider medarbeider in _medarbeidere)
				{
					if (medarbeider.HovedAnsvarlig)
						medarbeider.HovedAnsvarlig = false;
				}
			}
			
			// Entries keep insertion order, which is the order GetEnumerator yields them in.
			_medarbeidere.Add(ordreMedarbeider);
		}
		
		/// <summary>
		/// Convenience overload; it goes through Add(OrdreMedarbeider), so the duplicate check and
		/// the single-main-responsible rule still apply. Ferdig starts as false.
		/// </summary>
		public void Add(Medarbeider medarbeider, bool HovedAnsvarlig = false)
		{
			OrdreMedarbeider ordreMedarbeider = new OrdreMedarbeider();
			ordreMedarbeider.Medarbeider = medarbeider;
			ordreMedarbeider.HovedAnsvarlig = HovedAnsvarlig;
			
			Add(ordreMedarbeider);
		}
		
		/// <summary>
		/// Removing an employee who is not on the order does nothing. Removing the main responsible
		/// leaves the order with none; no other entry is promoted.
		/// </summary>
		public void Remove(int medarbeiderNummer)
		{
			OrdreMedarbeider medarbeider = FinnMedarbeider(medarbeiderNummer);
			if (medarbeider != null)
				_medarbeidere.Remove(medarbeider);
		}

		#region IEnumerable<OrdreMedarbeider> Members

		public IEnumerator<OrdreMedarbeider> GetEnumerator()
		{
			return _medarbeidere.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _medarbeidere.GetEnumerator();
		}

		#endregion
	}

    /// <summary>
    /// SamsvarsErklæring
    /// </summary>
    [Serializable]
    public class SamsvarsErklæring : IConnectableObject
    {
        public const int ConnectEier = 1;

        /// <summary>
        /// Nytt anlegg
        /// </summary>
        public bool NyttAnlegg { get; set; }

        /// <summary>
        /// Utvidelse
        /// </summary>
        public bool Utvidelse { get; set; }

        /// <summary>
        /// Endring 
        /// </summary>
        public bool Endring { get; set; }

        /// <summary>
        /// Må jobben installeres i samsvar med følgende norm(er)?
        /// </summary>
        public ElSkjemaNorm AnvendteNormer { get; set; }

		/// <summary>
		/// Leser norm som tekst i henhold til den tilladte specifikationen
		/// </summary>
		public static string NormStreng(ElSkjemaNorm norm)
		{
			// Maps a norm to its display text. Any value not listed gives an empty string, never
			// null.
			switch (norm)
			{
				case ElSkjemaNorm.NEK_GAMMEL: return "NEK 400:20XX";
				case ElSkjemaNorm.FEB_1991: return "FEB 1991";
				case ElSkjemaNorm.FEB_1998: return "FEB 1998";
				case ElSkjemaNorm.NEK_2002: return "NEK 400:2002";
				case ElSkjemaNorm.NEK_2006: return "NEK 400:2006";
				case ElSkjemaNorm.NEK_2010: return "NEK 400:2010";
                case ElSkjemaNorm.NEK_2014: return "NEK 400:2014";
                default:                    return string.Empty;
			}
		}

        /// <summary>
        /// Andre normer og spesifikasjoner ...
        /// </summary>
        public string AndreNormer { get; set; }

        /// <summary>
        /// KundeNr, som skal være eier av anlegget
        /// </summary>
        public int EierKundeNummer { get; set; }

		/// <summary>
		/// Refererer kunden
		/// </summary>
        public Kunde Eier { get; set; }

        /// <summary>
        /// Andre tekniske spesifikasjoner ... 1
        /// </summary>
        public string AndreTekniskeSpesifikasjoner1 { get; set; }

        /// <summary>
        /// Andre tekniske spesifikasjoner ... 2
        /// </summary>
        public string AndreTekniskeSpesifikasjoner2 { get; set; }

        /// <summary>
        /// Andre tekniske spesifikasjoner ... 3
        /// </summary>
        public string AndreTekniskeSpesifikasjoner3 { get; set; }

        /// <summary>
        /// Merknad
        /// </summary>
        public string Merknad { get; set; }


        public void ConnectObject(MelrefenObject obj, int connectParm)
        {
            // The literal 1 matches ConnectEier. A non-Kunde object sets Eier to null.
            // EierKundeNummer is not updated to match.
            if (connectParm == 1)
                this.Eier = obj as Kunde;
        }

    }

    /// <summary>
    /// MeldingOmArbeid
    /// </summary>
    [Serializable]
    public class MeldingOmArbeid
    {
        /// <summary>
        /// NettSelskapStruct is a value type, so an unset MeldingOmArbeid still has one, with all
        /// strings null.
        /// </summary>
        [Serializable]
        public struct NettSelskapStruct
        {
            public string Navn { get; set; }
            public string Adresse { get; set; }
            public string PostNummer { get; set; }
            public string PostSted { get; set; }
            public string Telefon { get; set; }
            public string Telefax { get; set; }
        }

        /// <summary>
        /// This and the other struct members are public fields, not properties. Editing them
        /// through a copy, such as a local variable, does not change this object; assign the whole
        /// struct back, or modify the field in place.
        /// </summary>
        public NettSelskapStruct NettSelskap;
        
        /// <summary>
        /// Kreves av Nettselskapet
        /// </summary>
        public bool TilNettSelskap { get; set; }

        /// <summary>
        /// Kreves av det lokale EL-tilsynet
        /// </summary>
        public bool TilDetLokaleEltilsyn { get; set; }

        /// <summary>
        /// Anleggsnr.
        /// </summary>
        public string Anleggsnr { get; set; }

        /// <summary>
        /// Bruksområde
        /// </summary>
        public string Bruksområde { get; set; }

        [Serializable]
        public struct TekniskInfoStruct
        {
            public bool NyInstallasjon { get; set; }
            public bool NyttAnlegg { get; set; }
            public bool MidlertidigInstallasjon { get; set; }
            public bool EndringAvOverbHsikr { get; set; }
            public bool ArbeidIMålepunkt { get; set; }
            public bool Bruksendring { get; set; }
            public bool Jordkabel { get; set; }
            public bool Luftledning { get; set; }
            public bool Skinner { get; set; }
            public Int16 TypeDim1 { get; set; }
            public Int16 TypeDim2 { get; set; }
            public bool Al { get; set; }
            public bool Cu { get; set; }
            public bool ErLagt { get; set; }
            public bool Ønskes { get; set; }
            public bool DeltEntreprise { get; set; }
            public Int16 AntallAnlegg { get; set; }
            public string OverbelastningsVernEr { get; set; }
            public string OverbelastningsVernBlir { get; set; }
            public string HovedsikringEr { get; set; }
            public string HovedsikringBlir { get; set; }
            public decimal EffektBehov { get; set; }
            public bool StoreVariasjonerOgStartStrømmer { get; set; }
            public System.DateTime ForventetTilknytningsDato { get; set; }
            public System.DateTime AntattFerdigDato { get; set; }
        }
        
        public TekniskInfoStruct TekniskInfo;

        [Serializable]
        public struct MålepunktStruct
        {
            public string MålerNr { get; set; }
            public string Plassering { get; set; }
            public System.DateTime ØnskesUtført { get; set; }
            public string AvtaleMed { get; set; }
            public bool MålerMontert { get; set; }
            public bool PlomberingBrutt { get; set; }
            public bool MålerProvKoblet { get; set; }
            public bool MålerDemontert { get; set; }
            public bool EnFase { get; set; }
            public bool TreFase { get; set; }
            public bool TrafoMåling { get; set; }
            public bool KoblesSammenMed { get; set; }
            public string KoblesSammenMedMålerNr { get; set; }
            public bool NyttMålerAnlegg { get; set; }
            public Int16 TrafoEndretFra { get; set; }
            public Int16 TrafoEndretTil { get; set; }
            public bool GjelderFlereAnlegg { get; set; }
            public bool Tilkobling { get; set; }
            public bool Frakobling { get; set; }
            public bool Endring { get; set; }
        }
        public MålepunktStruct Målepunkt;

        /// <summary>
        /// Tilleggsopplysninger...
        /// </summary>
        public string TilleggsOpplysninger { get; set; }

        /// <summary>
        /// Merknad
        /// </summary>
        public string Merknad { get; set; }
    }
	#endregion
	
	#region Hovedbok (Økonomi)

	/// <summary>
	/// HovedbokKontoId
	/// </summary>
	[Serializable]
	public struct HovedbokKontoId
	{
		public readonly int RegnskapsÅr;
		public readonly int KontoNummer;

		/// <summary>
		/// An account id is per fiscal year: the same account number in two years gives two
		/// different ids.
		/// </summary>
		public HovedbokKontoId(int RegnskapsÅr, int KontoNummer)
		{
			this.RegnskapsÅr = RegnskapsÅr;
			this.KontoNummer = KontoNummer;
		}

		public static MelrefenObjectId<HovedbokKontoId> Create(int RegnskapsÅr, int KontoNummer)
		{
			return new MelrefenObjectId<HovedbokKontoId>(TypeId.HovedbokKonto, new HovedbokKontoId(RegnskapsÅr, KontoNummer));
		}

		public static bool TryGetValues(MelrefenObjectId Id, ref HovedbokKontoId IdValues)
		{
			return MelrefenObjectId<HovedbokKontoId>.TryGetValues(Id, ref IdValues);
		}
	}

	#endregion
}
