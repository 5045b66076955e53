/*
 * Settings section holding a single Hogia block, null until assigned.
 */
namespace SelviVio.MelrefenObjects.GlobalConfiguration
{
    public class EksportTilLonn
    {
        public Hogia Hogia { get; set; }
    }
}
