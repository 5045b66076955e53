namespace SelviVio {
	/// <summary>
	/// Backed by uint. Ukjent = 0 stands for an unset type. The numbers in these gaps are never
	/// assigned.
	/// </summary>
	public enum TypeId : uint {
		Ukjent = 0,
		KundeKontaktPerson = 4,
		LeverandørKontaktPerson = 5,
		Kunde = 6,
		Leverandør = 7,
		Ordre = 13,
		HovedbokKonto = 24,
		Vare = 27,
		StdTekst = 28,
		Bestilling = 29,
		Lager = 35,
		Medarb = 39,
		Pakke = 48,
		Timekategori = 49,
		Lisens = 54,
		MaterialRegistrering = 63,
		TimeRegistrering = 64,
		Jobb = 98,
		Bruker = 99,
		LagerStatus = 102,
		Akkordkode = 151,
		Akkordkategori = 174,
		NSKode = 175,
		NSKategori = 176,
		Fagomr = 182,
		Sjekkliste = 241,
		PakkeKategori = 312,
		Dokument = 313, // Brukes ikke lenger (Akkurat det samme finnes i dokumentarkivet)
		SjekklisteMal = 314,
		Anlegg = 318,
		WebTimereg = 368,
		Ykt = 380,
		LisensModulDef = 390,
		Henvendelse = 396,
		HenvendelseKategori = 398,
		ArbeidsTekst = 400,
		ArbeidsTekstKategori = 402,
		TimebankTimereg = 406,
		AzureDevops = 428,

		/// <summary>
		/// From 1000 the identifiers are consecutive, one per added type.
		/// </summary>
		BestillingsOrdre = 1000,
		CUProfil = 1001,
		StdOrdreMetode = 1002,
		OrdreTimereg = 1003,
		WebMaterialReg = 1004,
		OrdreMaterialReg = 1005,
		RegSetup = 1006,
		SystemInfo = 1007,
		KursFortegnelse = 1008,
		Avtale = 1009,
		ProduktInfoLenke = 1010,
		AbaxTrip = 1011,
		Notat = 1012,
		KjørebokConfig = 1013,
		HenvendelseConfig = 1014,
		EksternReferanse = 1015,
		WebTimeregApi = 1016,
		WebMaterialRegApi = 1017,
		StemplingsurBruker = 1018,
		StemplingsurStempling = 1019,
		AvtaleTypeKonfig = 1020,
		RegnskapsOppsett = 1021,
		CalendarExport = 1022,
		SjekkpunktBilde = 1023,

		/// <summary>
		/// Entries from 1026 to 1044 include one config type per ServiceConfigType kind, but the
		/// two numberings differ, e.g. ServiceConfigType.SMS = 4 against SMSConfig = 1028.
		/// </summary>
		In4moConfig = 1024,
		ScheduledEvent = 1025,
		eFakturaConfig = 1026,
		ServiceConfig = 1027,
		SMSConfig = 1028,
		HokasConfig = 1029,
		InkassoConfig = 1030,
		CredicareConfig = 1031,
		AltinnConfig = 1032,
		BoligmappaConfig = 1033,
		NelfoDigitalpennConfig = 1034,
		FylkesskattesjefenConfig = 1035,
		SkjemabankConfig = 1036,
		MultiscanConfig = 1037,
		OrdrebekreftelseConfig = 1038,
		KontantnotaEvent = 1039,
		LagerBevegelse = 1040,
		SmtpConfig = 1041,
		PosHardwareConfig = 1042,
		EditBufferCacheItem = 1043,
		ServiceSelectorConfig = 1044,
		SolvaliaVare = 1045

	}
}
