/*
 * Plain record for one Medarbeider with number, name, department id and status flags. It also
 * holds an OrdreBemanning struct, which is copied by value.
 */
namespace Melrefen.CustomForms.Scheduler {
    public class Medarbeider {
        public int MedarbeiderNummer;
        public string Navn;
        public int AvdelingId;
        public bool Sluttet;
        public bool HaandholdtBruker;
        public OrdreBemanning Bemanning;
        public struct OrdreBemanning {
            public bool ErBemannet;
            public bool HovedAnsvarlig;
            public bool Ferdig;
        }
    }
}
