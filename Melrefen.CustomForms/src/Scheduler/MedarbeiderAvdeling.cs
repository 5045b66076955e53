/*
 * Plain record for one MedarbeiderAvdeling with id, Navn and two flags. The full constructor
 * defaults Aktiv to true and clears SkjulMedarbeidere. ToString returns Navn, so list controls
 * show the name.
 */
namespace Melrefen.CustomForms.Scheduler {
    public class MedarbeiderAvdeling {
        public int AvdelingId;
        public string Navn;
        public bool Aktiv;
        public bool SkjulMedarbeidere;
        public MedarbeiderAvdeling() { }
        public MedarbeiderAvdeling( int avdelingID, string avdelingNavn, bool aktiv = true ) {
            AvdelingId = avdelingID;
            Navn = avdelingNavn;
            Aktiv = aktiv;
            SkjulMedarbeidere = false;
        }
        public override string ToString() {
            return Navn;
        }
    }
}
