/*
 * Holds a fixed table of standard modules keyed by number, and builds module definitions and
 * groups on top of it. ModulInfo looks numbers up in the table with a linear scan. ModulDefinisjon
 * either takes its name from that table or is given one directly, and it records upgrade and
 * dependency numbers. ModulGruppe collects definitions under a name. The builder methods return
 * the same instance so calls can be chained.
 */
using System.Collections.Generic;

namespace SelviVio
{
    #region StdModulInfo
    /// <summary>
    /// Standard modulinfo -> Indeks til en standard modul i innstallasjonen. Hvilke moduler som inngår egner seg vi forandringer og forandringene blir også introdusert for nye brukere av sys.
    /// </summary>
    public struct StdModulInfo
    {
        /// <summary>
        /// Number and display name of one standard module; neither can change after construction.
        /// </summary>
        public readonly int modulId;
        public readonly string modulNavn;
        public StdModulInfo(int modulId, string modulNavn)
        {
            this.modulId = modulId;
            this.modulNavn = modulNavn;
        }
    }
    #endregion



    #region ModulInfo

    /// <summary>
    /// Utfylle header info og moduler på installerbare enheter
    /// </summary>
    public static class ModulInfo
    {
        /// <summary>
        /// Read from the array on each call, so it always matches the table length.
        /// </summary>
        public static int antStdModuler { get { return stdModuler.Length; } }

        public static bool ErStdModul(int modulId)
        {
            // Scans in table order because the table is not sorted by number. For example, 57 is
            // found at the second entry, while 99 scans every entry and returns false.
            for (int i = 0; i < antStdModuler; i++)
            {
                if (stdModuler[i].modulId == modulId)
                    return true;
            }
            return false;
        }

        public static string StdModulNavn(int modulId)
        {
            // Uses the same scan as ErStdModul and returns the first matching name, or null when
            // the number is not in the table.
            for (int i = 0; i < antStdModuler; i++)
            {
                if (stdModuler[i].modulId == modulId)
                    return stdModuler[i].modulNavn;
            }
            return null;
        }

        /// <summary>
        /// Entries are not in numeric order, so lookups scan the array rather than index it by
        /// number.
        /// </summary>
        public static readonly StdModulInfo[] stdModuler =
        {
            new StdModulInfo(1, "Grunnmodul og basisregistre"), 
            new StdModulInfo(57, "Dokumentbehandling - generell"), 
            new StdModulInfo(73, "Produktlink"), 
            new StdModulInfo(72, "Direct mail"), 
            new StdModulInfo(79, "SMS-tjenester"), 
            new StdModulInfo(84, "Adm. av henvendelser"), 
            new StdModulInfo(16, "Standard kalkulasjon og tilbud"), 
            new StdModulInfo(52, "Anbudskalkulasjon m/fremdriftsplan"), 
            new StdModulInfo(66, "Pakkeregister for ekstra fagomr."), 
            new StdModulInfo(70, "Akkordoppgjør (fellesforbundet)"), 
            new StdModulInfo(54, "Mengdeberegning m/romskjema"), 
            new StdModulInfo(53, "Skipskalkulasjon"), 
            new StdModulInfo(21, "Ordre/prosjekt - basisfunksjon"), 
            new StdModulInfo(81, "Sluttdokumentasjon og FDV"), 
            new StdModulInfo(86, "KS/HMS-system m/int. boligmappa"), 
            new StdModulInfo(68, "Skjemaer i Melrefen"), 
            new StdModulInfo(83, "Serviceavtaler"), 
            new StdModulInfo(27, "Innkjøp / bestilling"), 
            new StdModulInfo(62, "Solvalia - mottak og behandling"), 
            new StdModulInfo(61, "Inngående faktura m/skanning"), 
            new StdModulInfo(29, "Lagerdefinisjon og varetelling"), 
            new StdModulInfo(46, "Lageradministrasjon og beholdningskontroll"), 
            new StdModulInfo(59, "Verktøyadministrasjon (inn og utlevering)"), 
            new StdModulInfo(23, "Materiell- og timeregistrering"), 
            new StdModulInfo(60, "Bemanningsplanlegging / Personalplan"), 
            new StdModulInfo(63, "Prosjekt-ordre komplett."), 
            new StdModulInfo(25, "Fakturering (Basisfunksjoner)"), 
            new StdModulInfo(39, "Fakturere faste avtaler"), 
            new StdModulInfo(78, "Utgående eFaktura"), 
            new StdModulInfo(30, "Kundereskontro m/bbs-import"), 
            new StdModulInfo(34, "Leverandørreskontro m/remittering"), 
            new StdModulInfo(35, "Hovedbok / Finans "), 
            new StdModulInfo(38, "Kasse/Butikksalg"), 
            new StdModulInfo(58, "Salgsordre m/leveranse, inkl. kredittsalg i butikk"), 
            new StdModulInfo(26, "Statistikk"), 
            new StdModulInfo(82, "Material og uttaksregistrering medgått pr. ordre"), 
            new StdModulInfo(80, "WEB datafangst - basis"), 
            new StdModulInfo(85, "WEB datafangst - skjemaer og bildedok") 
        };

    }
    #endregion



    /// <summary>
    /// Klasse for å definere en modul
    /// </summary>
    public class ModulDefinisjon
    {
        #region Attributes
        public int Xm;
        public int ModulNummer;
        public string Navn;

        List<int> m_UpgradeXmListe = new List<int>(); // modul(er) som blir levert som en oppgradering ved salg av dagens modul
        List<int> m_DependentXmListe = new List<int>(); // Modul(er) må ha for å støtte denne (positiv låsing)
        #endregion

        #region Konstruktorer
        /// <summary>
        /// Navn and Xm are filled in only when the number is in the standard table; otherwise Navn
        /// stays null and Xm stays 0. ModulNummer is never set here, so it stays 0.
        /// </summary>
        public ModulDefinisjon(int stdModulXm)
        {
            if (ModulInfo.ErStdModul(stdModulXm))
            {
                Navn = ModulInfo.StdModulNavn(stdModulXm);
                Xm = stdModulXm;
            }
        }

        /// <summary>
        /// Takes all three values as given, without checking them against the standard table.
        /// </summary>
        public ModulDefinisjon(int xm, int modulNr, string navn)
        {
            Xm = xm;
            ModulNummer = modulNr;
            Navn = navn;
        }
        #endregion

        #region Oppgraderinger og deps
        // Sett hva som oppgraderes ved salg av denne modulen
        public ModulDefinisjon AddUpgradeXm(int xm)
        {
            // No duplicate check: adding the same number twice lists it twice.
            m_UpgradeXmListe.Add(xm);
            return this;
        }
        // Sett hva det er avhengighet til for denne modulen
        public ModulDefinisjon AddDependentXm(int xm)
        {
            // Appended as is, and returns this so further Add calls can follow.
            m_DependentXmListe.Add(xm);
            return this;
        }

        /// <summary>
        /// Both getters return the internal lists themselves, so changes made through them alter
        /// this definition.
        /// </summary>
        public List<int> GetUpgradeXmListe() { return m_UpgradeXmListe; }
        public List<int> GetDependentXmListe() { return m_DependentXmListe; }
        #endregion
    }



    /// <summary>
    /// Hjelpeklasse for å definere en modulgruppe, f.eks. for innstallasjonsenhetene
    /// </summary>
    public class ModulGruppe
    {
        #region Attributter
        public readonly string Navn;

        /// <summary>
        /// Definitions are kept in insertion order, duplicates included.
        /// </summary>
        List<ModulDefinisjon> m_ModulDefinisjoner = new List<ModulDefinisjon>();
        #endregion

        #region konstruktorer
        public ModulGruppe(string navn)
        {
            this.Navn = navn;
        }
        #endregion

        #region Gjør tilgjengelige moduler
        public ModulGruppe AddModulDefinisjon(ModulDefinisjon modulDef)
        {
            m_ModulDefinisjoner.Add(modulDef);
            return this;
        }
        public ModulGruppe AddModulDefinisjon(int stdModulXm)
        {
            // Builds the definition through the standard-table constructor, so an unknown number
            // still adds a definition, with a null name and Xm 0.
            return AddModulDefinisjon(new ModulDefinisjon(stdModulXm));
        }

        /// <summary>
        /// Returns the internal list rather than a copy, so callers can see and change the group's
        /// contents.
        /// </summary>
        public List<ModulDefinisjon> GetModulDefinisjoner() { return m_ModulDefinisjoner; }
        #endregion
    }
}
