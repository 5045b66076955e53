/*
 * Groups an order number, customer name, active job and date span with Avtale, Jobb and
 * Avhengighet lists, all starting empty. DispString joins the number and name; for example, 42 and
 * "X" give "42 - X".
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraScheduler;

namespace Melrefen.CustomForms.Scheduler {
    public class Ordre {
        public int OrdreNummer;
        public string KundeNavn;
        public string aktivJobb;
        public DateTime start;
        public DateTime slutt;
        public string DispString => $"{OrdreNummer} - {KundeNavn}";
        public List<Avtale> avtaler = new List<Avtale>();
        public List<Jobb> jobbListe = new List<Jobb>();
        public List<Avhengighet> avhengigheter = new List<Avhengighet>();
    }
}
