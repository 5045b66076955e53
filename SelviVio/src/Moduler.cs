/*
 * Describes which licence modules exist in each licence generation, grouped by heading.
 * LisensDefinisjon holds an ordered list of ModulGruppe objects, and each subclass constructor
 * fills it with module numbers. Create hands out one shared instance per generation; all four are
 * built when the class is first used. Lookups scan every group in order. FindModulDefinisjon
 * returns the first module with a number and throws if there is none, HasModulDefinisjon asks the
 * same without throwing, and FindDependingXmListe works backwards to the modules that list a
 * number as a dependency.
 */
namespace SelviVio
{
    using System;
    using System.Collections.Generic;
               
    public class LisensDefinisjon
    {
        /// <summary>
        /// Holds groups in the order added; every lookup scans them in this order.
        /// </summary>
        private List<ModulGruppe> m_ModulGrupper = new List<ModulGruppe>();

        /// <summary>
        /// The generation the parameterless Create uses.
        /// </summary>
        public static MelrefenLisensProdukt LISENS_VERSJON_CURRENT { get; } = MelrefenLisensProdukt.Melrefen19;
        /// <summary>
        /// These static instances are created once and returned by every Create call. Any
        /// AddModulGruppe call, or any change made through the list from GetModulGrupper, is
        /// therefore seen by all later callers of that generation.
        /// </summary>
        private static LisensDefinisjon lisensDefinisjon17Instance = new LisensDefinisjon17();
        private static LisensDefinisjon lisensDefinisjon18Instance = new LisensDefinisjon18();
        private static LisensDefinisjon lisensDefinisjon19Instance = new LisensDefinisjon19();
        private static LisensDefinisjon lisensDefinisjon20Instance = new LisensDefinisjon20();

        public static LisensDefinisjon Create()
        {
            return LisensDefinisjon.Create(LISENS_VERSJON_CURRENT);
        }

        /// <summary>
        /// Maps a licence generation to its shared definition. Any enum value without a case
        /// throws, so adding a generation to MelrefenLisensProdukt requires a new case here.
        /// </summary>
        public static LisensDefinisjon Create(MelrefenLisensProdukt lisensVersjon)
        {
            switch (lisensVersjon)
            {
                case MelrefenLisensProdukt.Melrefen17:
                    return lisensDefinisjon17Instance;

                case MelrefenLisensProdukt.Melrefen18:
                    return lisensDefinisjon18Instance;

                case MelrefenLisensProdukt.Melrefen19:
                    return lisensDefinisjon19Instance;

                case MelrefenLisensProdukt.Melrefen20:
                    return lisensDefinisjon20Instance;

                default:
                    // Throws a plain Exception that names the requested value.
                    throw new Exception("Ikke definert noe lisensoppsett for lisensversjon: " + lisensVersjon);
            }
        }

        public LisensDefinisjon AddModulGruppe(ModulGruppe modulGruppe)
        {
            m_ModulGrupper.Add(modulGruppe);
            // Returning this lets the subclass constructors chain group additions.
            return this;
        }

        public List<ModulGruppe> GetModulGrupper()
        {
            // Returns the live list rather than a copy, so changes made by a caller alter the
            // shared definition.
            return m_ModulGrupper;
        }

        /// <summary>
        /// If a number appears in more than one group, the earliest group wins. Absence throws a
        /// plain Exception, so callers that expect a missing module should ask HasModulDefinisjon
        /// first.
        /// </summary>
        public ModulDefinisjon FindModulDefinisjon(int xm)
        {
            foreach (ModulGruppe modulGr in m_ModulGrupper)
            {
                foreach(ModulDefinisjon modulDef in modulGr.GetModulDefinisjoner())
                {
                    if (modulDef.Xm == xm)
                        return modulDef;
                }
            }
            throw new Exception("Fant ikke modulen i denne lisenstypen");
        }

        public bool HasModulDefinisjon(int xm)
        {
            foreach (ModulGruppe modulGr in m_ModulGrupper)
            {
                foreach (ModulDefinisjon modulDef in modulGr.GetModulDefinisjoner())
                {
                    if (modulDef.Xm == xm)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reverse lookup: collects every module that lists xm in its dependent list. In generation
        /// 19, module 63 declares 21, so a lookup for 21 includes 63. A module that lists xm twice
        /// is added twice, and no match gives an empty list.
        /// </summary>
        public List<int> FindDependingXmListe(int xm)
        {
            List<int> depXmList = new List<int>();
            foreach (ModulGruppe modulGr in m_ModulGrupper)
            {
                foreach (ModulDefinisjon modulDef in modulGr.GetModulDefinisjoner())
                {
                    foreach (int depXm in modulDef.GetDependentXmListe())
                    {
                        if (depXm == xm)
                            depXmList.Add(modulDef.Xm);

                    }
                }
            }
            return depXmList;
        }

        /// <summary>
        /// Does nothing here, and none of the subclasses in this file override it.
        /// </summary>
        public virtual void KonverterLisensRecord(MelrefenLisens lisens)
        {
        }
    }

    public class LisensDefinisjon17 : LisensDefinisjon
    {
        internal LisensDefinisjon17() : base()
        {
            // Each number is a module key looked up through Xm. Order within a group is the order
            // lookups see.
            AddModulGruppe(new ModulGruppe("GRUNNMODUL og SALGSSTØTTE")
                .AddModulDefinisjon(1)
                .AddModulDefinisjon(57)
                .AddModulDefinisjon(73)
                .AddModulDefinisjon(72)
                .AddModulDefinisjon(79)
                .AddModulDefinisjon(84)
                );
            AddModulGruppe(new ModulGruppe("KALKULASJON og TILBUD")
                .AddModulDefinisjon(16)
                .AddModulDefinisjon(52)
                .AddModulDefinisjon(66)
                .AddModulDefinisjon(70)
                .AddModulDefinisjon(54)
                .AddModulDefinisjon(53)
            );
            AddModulGruppe(new ModulGruppe("ORDRE og ORDREGJENNOMFØRING")
                .AddModulDefinisjon(21)
                .AddModulDefinisjon(63)
                .AddModulDefinisjon(83)
                .AddModulDefinisjon(25)
                .AddModulDefinisjon(39)
                .AddModulDefinisjon(78)
            );
            AddModulGruppe(new ModulGruppe("ORDREDOKUMENTASJON")
                .AddModulDefinisjon(81)
                .AddModulDefinisjon(68)
            );
            AddModulGruppe(new ModulGruppe("MATERIALADMINISTRASJON (INNKJØP)")
                .AddModulDefinisjon(27)
                .AddModulDefinisjon(62)
                .AddModulDefinisjon(61)
                .AddModulDefinisjon(82)
                .AddModulDefinisjon(29)
                .AddModulDefinisjon(46)
                .AddModulDefinisjon(59)
            );
            AddModulGruppe(new ModulGruppe("ADM. AV ARBEIDSKRAFT")
                .AddModulDefinisjon(23)
                .AddModulDefinisjon(60)
            );
            AddModulGruppe(new ModulGruppe("REGNSKAP")
                .AddModulDefinisjon(30)
                .AddModulDefinisjon(34)
                .AddModulDefinisjon(35)
            );
            AddModulGruppe(new ModulGruppe("BUTIKK (FAGHANDEL)")
                .AddModulDefinisjon(38)
                .AddModulDefinisjon(58)
                .AddModulDefinisjon(26)
            );
            // The only group that this generation alone has.
            AddModulGruppe(new ModulGruppe("WEB DATAFANGST")
                .AddModulDefinisjon(80)
                        .AddModulDefinisjon(85)
            );
        }
    }

    public class LisensDefinisjon18 : LisensDefinisjon
    {
        /// <summary>
        /// Splits the older groups into finer ones and moves several modules between them.
        /// </summary>
        internal LisensDefinisjon18() : base()
        {
            AddModulGruppe(new ModulGruppe("GRUNNMODUL / BASIS-REGISTRE")
                .AddModulDefinisjon(1)
                .AddModulDefinisjon(57)
            );
            AddModulGruppe(new ModulGruppe("CRM / SALGSSTØTTE")
                .AddModulDefinisjon(72)
                .AddModulDefinisjon(79)
                .AddModulDefinisjon(84)
            );
            AddModulGruppe(new ModulGruppe("KALKULASJON og TILBUD")
                .AddModulDefinisjon(16)
                .AddModulDefinisjon(52)
                .AddModulDefinisjon(66)
                .AddModulDefinisjon(54)
                .AddModulDefinisjon(70)
                .AddModulDefinisjon(53)
            );
            AddModulGruppe(new ModulGruppe("ORDRE / PROSJEKT")
                .AddModulDefinisjon(21)
                .AddModulDefinisjon(new ModulDefinisjon(63, 132, "Prosjekt-ordre komplett").AddUpgradeXm(21))
                .AddModulDefinisjon(new ModulDefinisjon(23, 151, "Materiell- og timeregistrering").AddUpgradeXm(82))
                .AddModulDefinisjon(83)
            );
            AddModulGruppe(new ModulGruppe("ORDREDOKUMENTASJON")
                .AddModulDefinisjon(new ModulDefinisjon(86).AddUpgradeXm(68))
                .AddModulDefinisjon(81)
            );
            AddModulGruppe(new ModulGruppe("FAKTURERING")
                .AddModulDefinisjon(25)
                .AddModulDefinisjon(78)
                .AddModulDefinisjon(39)
            );
            AddModulGruppe(new ModulGruppe("ORDREADMINISTRASJON (felles)")
                .AddModulDefinisjon(60)
                .AddModulDefinisjon(26)
            );
            AddModulGruppe(new ModulGruppe("INNKJØP / Lager (materiell-adm.)")
                .AddModulDefinisjon(27)
                .AddModulDefinisjon(62)
                .AddModulDefinisjon(61)
                .AddModulDefinisjon(29)
                .AddModulDefinisjon(46)
                .AddModulDefinisjon(59)
            );
            AddModulGruppe(new ModulGruppe("REGNSKAP")
                .AddModulDefinisjon(30)
                .AddModulDefinisjon(34)
                .AddModulDefinisjon(35)
            );
            AddModulGruppe(new ModulGruppe("BUTIKK")
                .AddModulDefinisjon(38)
                .AddModulDefinisjon(58)
            );
        }
    }

    public class LisensDefinisjon19 : LisensDefinisjon
    {
        /// <summary>
        /// Mostly the same layout as generation 18, minus 72 in CRM and 26 in the shared order
        /// group, with 26 placed in BUTIKK.
        /// </summary>
        internal LisensDefinisjon19() : base()
        {
            AddModulGruppe(new ModulGruppe("GRUNNMODUL / BASIS-REGISTRE")
                .AddModulDefinisjon(1)
                .AddModulDefinisjon(57)
            );
            AddModulGruppe(new ModulGruppe("CRM / SALGSSTØTTE")
                .AddModulDefinisjon(79)
                .AddModulDefinisjon(84)
            );
            AddModulGruppe(new ModulGruppe("KALKULASJON og TILBUD")
                .AddModulDefinisjon(16)
                .AddModulDefinisjon(52)
                .AddModulDefinisjon(66)
                .AddModulDefinisjon(54)
                .AddModulDefinisjon(70)
                .AddModulDefinisjon(53)
            );
            AddModulGruppe(new ModulGruppe("ORDRE / PROSJEKT")
                .AddModulDefinisjon(21)
                .AddModulDefinisjon(new ModulDefinisjon(63, 132, "Prosjekt-ordre komplett").AddDependentXm(21))//Det er ordre som skal oprettes ved prossjekt ordre
                .AddModulDefinisjon(new ModulDefinisjon(23, 151, "Materiell- og timeregistrering"))
                .AddModulDefinisjon(83)
            );
            AddModulGruppe(new ModulGruppe("ORDREDOKUMENTASJON")
                .AddModulDefinisjon(86)
                .AddModulDefinisjon(81)
            );
            AddModulGruppe(new ModulGruppe("FAKTURERING")
                .AddModulDefinisjon(25)
                .AddModulDefinisjon(78)
                .AddModulDefinisjon(39)
            );
            AddModulGruppe(new ModulGruppe("ORDREADMINISTRASJON (felles)")
                .AddModulDefinisjon(60)
            );
            AddModulGruppe(new ModulGruppe("INNKJØP / Lager (materiell-adm.)")
                .AddModulDefinisjon(27)
                .AddModulDefinisjon(62)
                .AddModulDefinisjon(61)
                .AddModulDefinisjon(29)
                .AddModulDefinisjon(46)
                .AddModulDefinisjon(59)
            );
            AddModulGruppe(new ModulGruppe("REGNSKAP")
                .AddModulDefinisjon(30)
                .AddModulDefinisjon(34)
                .AddModulDefinisjon(35)
            );
            AddModulGruppe(new ModulGruppe("BUTIKK")
                .AddModulDefinisjon(38)
                .AddModulDefinisjon(58)
                .AddModulDefinisjon(26)
            );
        }

    }

    /// <summary>
    /// Runs the generation 19 constructor, so it has the same groups but is a separate instance.
    /// Unlike the other subclasses its constructor is public, so instances can also be made outside
    /// Create.
    /// </summary>
    public class LisensDefinisjon20 : LisensDefinisjon19
    {
        public LisensDefinisjon20()
        {
        }
    }
}
