/*
 * Holds an immutable "Ny" menu entry: a command id, its menu text and an owner value. The shorter
 * constructor sets the owner to zero.
 */
namespace Melrefen.CustomForms.Scheduler
{
    public class GrovPlanNyCmd
    {
        public readonly int cmdId;
        public readonly ulong eierDba;
        public readonly string tekst;

        public GrovPlanNyCmd(int cmdId, ulong eierDba, string tekst)
        {
            this.cmdId = cmdId;
            this.eierDba = eierDba;
            this.tekst = tekst;
        }

        public GrovPlanNyCmd(int cmdId, string tekst)
        {
            this.cmdId = cmdId;
            this.tekst = tekst;
            this.eierDba = 0;
        }
    }
}
