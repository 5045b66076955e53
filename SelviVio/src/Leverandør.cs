/*
 * Defines the supplier record Leverandør together with its id struct, read and save options, and
 * helper types for ordering. Leverandør stores the name as Etternavn and Fornavn and presents them
 * as one comma-separated Navn. It owns a contact-person list filled through ConnectObject.
 * KanSendeBestillinger reports whether its FTP ordering settings carry the minimum needed;
 * Bestillingskonto pairs a name with a customer id.
 */
using System;
using System.Collections.Generic;

namespace SelviVio
{
	[Serializable()]
	public struct LeverandørId
	{
		public readonly int LeverandørNummer;

		public LeverandørId(int LeverandørNummer)
		{
			this.LeverandørNummer = LeverandørNummer;
		}

		public static MelrefenObjectId<LeverandørId> Create(int LeverandørNummer)
		{
			return new MelrefenObjectId<LeverandørId>(TypeId.Leverandør, new LeverandørId(LeverandørNummer));
		}

		public static bool TryGetValues(MelrefenObjectId Id, ref LeverandørId IdValues)
		{
			return MelrefenObjectId<LeverandørId>.TryGetValues(Id, ref IdValues);
		}
	}

	[Serializable()]
	public class LeverandørReadParams : ExtraReadParams
	{
		// Henter kun kontaktpersoner som er gyldige på tidspunktet LesLeverandør kalles. 
		// Hvis false hentes kun kontaktperson med Id = 0.
		public bool LesKontaktpersoner { get; set; }

		// Henter også eksterne referanser fra eksternereferanse-tabellen.
		public bool LesEksterneReferanser { get; set; }
	} 

	/// <summary>
	/// Adds no options of its own beyond ExtraSaveParams.
	/// </summary>
	[Serializable()]
	public class LeverandørSaveParams : ExtraSaveParams
	{
	
	}

    #region Hjelpeklasser brukt i leverandørregisteret

    /// <summary>
    /// FTP settings for sending orders; KanSendeBestillinger checks only Host, UserId, Password and
    /// FilFormat.
    /// </summary>
    [Serializable()]
    public class BestillFtpParams
    {
        public string Host { get; set; }
        public string UserId { get; set; }
        public string Password { get; set; }
        public string HostFolder { get; set; }
        public string HostFileName { get; set; }
        public bool BinaryMode { get; set; }

        public string ProxyServer { get; set; }
        public int ProxyPort { get; set; }

        public char Skilletegn { get; set; }

        public bool RenameFile { get; set; }
        public bool BrukLøpenummer { get; set; }

        // Hvis true rulles ikke status for legeverandør-transaksjonen forbi status 'Ferdig'.
        public bool ManuellOverføring { get; set; }

        public BestillingFilFormat FilFormat { get; set; }
    }
    #endregion

	[Serializable()]
	public class Leverandør : MelrefenObject
	{
		 public override TypeId Type { get { return TypeId.Leverandør; } }

		 public override MelrefenObjectId GetId()
		 {
			 return LeverandørId.Create(LeverandørNummer);
		 }

		private Adresse _adresse = new Adresse();
		private List<KontaktPerson<Leverandør>> _kontaktpersoner
			= new System.Collections.Generic.List<KontaktPerson<Leverandør>>();

		public Leverandør() {}
		public Leverandør(string DatabaseTag) : base(DatabaseTag) {}

		public int LeverandørNummer { get; set; }
		/// <summary>
		/// Getter example: Etternavn X with Fornavn Y gives "X, Y"; an empty or null Fornavn gives
		/// Etternavn alone, and a null Etternavn with Fornavn Y gives ", Y" through string
		/// concatenation.
		/// </summary>
		public string Navn 
		{ 
			get
			{   
                var r = Etternavn;
                if (!String.IsNullOrEmpty(Fornavn))
                    r += ", " + Fornavn;
                return r;
			}

			set
			{
		        // Splits at the first comma and trims both sides, so "X , Y" gives Etternavn X and
		        // Fornavn Y, and "X, Y, Z" keeps "Y, Z" as Fornavn. Without a comma the whole
		        // value, untrimmed, becomes Etternavn and Fornavn is cleared; value must be
		        // non-null.
		        var i = value.IndexOf(",");
		        if (i == -1)
		        {
		            Etternavn = value;
		            Fornavn = null;
		            return;
		        }

		        Etternavn = value.Substring(0, i).Trim();
		        Fornavn = value.Substring(i+1).Trim();
			}
		}
		
		public string Fornavn { get; set; }
		public string Etternavn { get; set; }
		
		public Adresse Adresse { get { return _adresse; } set { _adresse = value; } }

		public string Telefon { get; set; }
		public string Epost { get; set; }
		public string OrganisasjonsNummer { get; set; }
		public string Bankkonto { get; set; }
		public string VårtKundenummer { get; set; }
		public DateTime TimeStamp { get; set; }

	    public List<Bestillingskonto> Bestillingskontoer { get; set; }

        public BestillFtpParams FtpBestilling { get; set; }

        /// <summary>
        /// Recomputed on every read from the current FtpBestilling.
        /// </summary>
        public bool KanSendeBestillinger { get { return _BestillingsParametreErGyldig(); } }
        /// <summary>
        /// Returns false when the settings are null, Host is empty, UserId or Password is empty, or
        /// FilFormat is IkkeValgt; folder, file name and proxy are not checked.
        /// </summary>
        private bool _BestillingsParametreErGyldig()
	    {
	        if (FtpBestilling != null)
	        {
	            if (String.IsNullOrEmpty(FtpBestilling.Host))
                    return false;

	            if (String.IsNullOrEmpty(FtpBestilling.UserId) || String.IsNullOrEmpty(FtpBestilling.Password))
                    return false;

	            if (FtpBestilling.FilFormat == BestillingFilFormat.IkkeValgt)
                    return false;

                return true;
            }

            return false;
        }
		/// <summary>
		/// Returns the internal list itself, so contacts added later are visible through it.
		/// </summary>
		public IEnumerable<KontaktPerson<Leverandør>> Kontaktpersoner
		{
			get
			{
				return _kontaktpersoner;
			}
		}

		public void LeggTilKontaktperson(KontaktPerson<Leverandør> kontaktperson)
		{
			_kontaktpersoner.Add(kontaktperson);
		}

		/// <summary>
		/// Linear scan that returns the first contact with a matching Id, or null when none match.
		/// </summary>
		public KontaktPerson<Leverandør> FinnKontaktPerson(short KundeKontaktId)
		{
			foreach (var kontaktPerson in _kontaktpersoner)
			{
				if (kontaktPerson.Id == KundeKontaktId)
					return kontaktPerson;
			}

			return null;
		}

		#region EksterneReferanser

		public List<EksternReferanse> EksterneReferanser { get; set; }

		#endregion EksterneReferanser


		/// <summary>
		/// FeltId.Leverandør returns the combined Navn, and Leverandør__FtpBestilling returns the
		/// settings object itself; unlisted FeltIds return null.
		/// </summary>
		public override Object GetValue(FeltId feltid)
		{
			switch (feltid)
			{		
				case FeltId.Leverandør__Levernr		: return LeverandørNummer;
				case FeltId.Leverandør				: return Navn;
				case FeltId.Leverandør__Fornavn		: return Fornavn;
				case FeltId.Leverandør__Etternavn	: return Etternavn;
				case FeltId.Leverandør__Adresse		: return Adresse.Adresse1;
				case FeltId.Leverandør__Adresse2		: return Adresse.Adresse2;
				case FeltId.Leverandør__Postnummer	: return Adresse.PostNummer;
				case FeltId.Leverandør__Poststed		: return Adresse.PostSted;
				case FeltId.Leverandør__Telefon		: return Telefon;
				case FeltId.Leverandør__Epost		: return Epost;
                case FeltId.Leverandør__FtpBestilling : return FtpBestilling;
			}

			return null;
		}

		/// <summary>
		/// Numbered 1 and 2 here, while Kunde uses 2 for ConnectKontakt, so the class's own
		/// constants must be used.
		/// </summary>
		public const int ConnectKontakt = 1;
		public const int ConnectEksternReferanse = 2;

        /// <summary>
        /// Unknown connectParm values are ignored, and EksterneReferanser is created on its first
        /// use.
        /// </summary>
        public override void ConnectObject(MelrefenObject obj, int connectParm)
        {
            switch (connectParm)
            {
                case ConnectKontakt:
                    LeggTilKontaktperson(obj as KontaktPerson<Leverandør>);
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


    #region Hjelpeklasser brukt i leverandørregisteret
    [Serializable()]
    public class Bestillingskonto
    {
        public string Name { get; set; }
        public string KundeId { get; set; }

        public Bestillingskonto(string name, string kundeId)
        {
            Name = name;
            KundeId = kundeId;
        }
    }
    #endregion

}
