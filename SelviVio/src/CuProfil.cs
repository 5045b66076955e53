/*
 * Plain serializable settings for a working profile: working hours, break, language, registration
 * mode and many permission flags. It has no logic and no id, so it only lives inside whatever
 * object holds it.
 */
using System;
using System.Collections.Generic;

namespace SelviVio
{
    [Serializable]
    public class CuProfil
    {
        /// <summary>
        /// Backed by UInt16. Ingen is the value 0, so a new profile's VisAvsluttetOrdrer starts as
        /// Ingen.
        /// </summary>
        public enum VisAvsluttetOrdrerPeriode : UInt16
        {
            Ingen = 0,
            EnMnd = 1,
            TreMnd = 2,
            SeksMnd = 3
        }

        public CuProfil() { }

        public String Profilnavn { get; set; }
        /// <summary>
        /// Working-hour times are kept as strings, with no parsing or format check here.
        /// </summary>
        public String ArbeidstidStart { get; set; }
        public String ArbeidstidSlutt { get; set; }
        public Boolean BetaltPause { get; set; }
        public Int16 Pauselengde { get; set; }
        public Int16 Spraak { get; set; }
        public Int16 Registreringsmodus { get; set; }
        public Boolean BrukBemanning { get; set; }
        public Boolean KanOppretteOrdrerUte { get; set; }
        public Boolean KanOppretteKunderUte { get; set; }
        public Boolean MaBrukeTidspunkt { get; set; }
        public Boolean KanBrukeTimebank { get; set; }
        public Int16 MaxTilbakeforing { get; set; }
        public Boolean IndividuellProfil { get; set; }
        /// <summary>
        /// The constructor creates neither list, so both stay null until assigned.
        /// </summary>
        public List<String> TillatteTimekategorier { get; set; }
        public List<TimeplanPunkt> Timeplan { get; set; }
        public Boolean BrukTillatteTimekategorier { get; set; }
        public Boolean BrukTimeplan { get; set; }
        public Int16 StdFagomrade { get; set; }
        public Int16 StdTekstKat { get; set; }
        public String KjorebokId { get; set; }
        public Boolean MestBrukt { get; set; }
        public Boolean KrevDocKommentar { get; set; }
        public Boolean KrevTimeKommentar { get; set; }
        public Boolean IkkeFormannBemanning { get; set; }
        public Boolean OrdrelisteSok { get; set; }
        public Boolean VisSalgsordrer { get; set; }
        public Boolean KanSletteDokumenter { get; set; }
        public Boolean KanSendeBestilling { get; set; }
        public Boolean IkkeVisMatrPriser { get; set; }
        public Boolean IkkeVisTimePriser { get; set; }
        public VisAvsluttetOrdrerPeriode VisAvsluttetOrdrer { get; set; }
    }
}
