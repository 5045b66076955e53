/*
 * Settings section holding one Prisknapp connection block, null until set.
 */
namespace SelviVio.MelrefenObjects.GlobalConfiguration
{
    public class Flow
    {
        public Prisknapp prisknapp { get; set; }
    }
}
