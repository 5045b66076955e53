using System;

namespace Melrefen.CustomForms.Scheduler {
    public class Avtale {
        public int avtaleId { get; set; }
        public int avtaleType { get; set; }
        public DateTime start { get; set; }
        public DateTime slutt { get; set; }
        public string Tittel {
            get {
                // Only the three order types build a title from order, customer and job; any other
                // type not listed falls back to the bare description.
                switch( avtaleType ) {
                    case AvtaleType.Ordre_StartSluttDato:
                    case AvtaleType.Ordre_Bemanning:
                    case AvtaleType.Ordre_Bemanning_Denne:
                        // A known job type wins over the customer name, giving a two-line title,
                        // e.g. "O:42, Acme,\r\n Jobb: 3 - Sveising"; a null customer shows as
                        // empty text.
                        if( OrdreNummer != 0 && JobbType != AvtaleJobbType.Ukjent )
                            return $"O:{OrdreNummer}, {KundeNavn ?? ""},\r\n Jobb: {JobbNummer} - {Beskrivelse}";
                        if( OrdreNummer != 0 && !string.IsNullOrEmpty( KundeNavn ) )
                            return $"O:{OrdreNummer}, {KundeNavn}, {Beskrivelse}";
                        if( OrdreNummer != 0 )
                            return $"O:{OrdreNummer}, {Beskrivelse}";
                        if( !string.IsNullOrEmpty( KundeNavn ) )
                            return $"Kunde: {KundeNavn}, {Beskrivelse}";
                        // Reached when there is neither an order number nor a customer name, so
                        // the description alone is never shown for order types.
                        return "Ukjent ordre";
                    case AvtaleType.Grovplan_Milepæl:
                        // A milestone title uses the job number field as its label, e.g. "Milepæl:
                        // 2 Levering".
                        return $"Milepæl: {JobbNummer} {Beskrivelse}";
                    default:
                        return Beskrivelse;
                }
            }
        }
        public string Beskrivelse { get; set; }
        public string Sted { get; set; }
        public int MedarbeiderNummer { get; set; }
        public int OrdreNummer { get; set; }
        public string JobbNummer { get; set; }
        public AvtaleJobbType JobbType { get; set; }
        public string KundeNavn { get; set; }
        public string OutlookId { get; set; }
        /// <summary>
        /// Filled by the data source's SetResourceId before the entry is added to the form.
        /// </summary>
        public string resourceString { get; set; }
        /* for å indikere fremdrift i Gantt chart */
        public int PercentComplete { get; set; }
    }

    /// <summary>
    /// Holds both the fixed type codes and a runtime instance describing one type with colour and
    /// text. The codes are ints so they can be compared with the appointment label key.
    /// </summary>
    public class AvtaleType {
        public const int Ordre_StartSluttDato = 1000;   //En avtale som reflekterer en ordre.
        public const int Ordre_Bemanning = 1001;        //En avtale som reflekterer et ressurs bemanningsbehov på ordren.
        public const int Ordre_Bemanning_Denne = 1002;  //En avtale som reflekterer et bemanningsbehov på ordren som angår ordrens hovedansvarlig.
        public const int Ordre_Fremdrift = 1100;        //En avtale som reflekterer planlagt fremdrift på en ordre.

        public const int Grovplan_Aktivitet = 1200;     //En avtale som refererer til en tilfeldig grovplanaktivitet ikke nødvendigvis eierskapspåhengt en avdeling.
        public const int Grovplan_Avdeling = 1201;      //En avtale som refererer til en grovplanavdeling.
        public const int Grovplan_Milepæl = 1202;       //En avtale som refererer til en grovplanmilepæl.
        public const int Grovplan_EierAktivitet = 1203; //En avtale som refererer til en eierskapspåhengt grovplanaktivitet.

        public int TypeId;
        public System.Drawing.Color Farge;
        public string Beskrivelse;
        public AvtaleType() { }
        public AvtaleType(int TypeId, System.Drawing.Color Farge, string Beskrivelse) {
            this.TypeId = TypeId;
            this.Farge = Farge;
            this.Beskrivelse = Beskrivelse;
        }
    }
}
