/*
 * Settings section holding one Prisknapp block, null until assigned.
 */
namespace SelviVio.MelrefenObjects.GlobalConfiguration
{
    public class VBL
    {
        public Prisknapp prisknapp { get; set; }
    }
}
