/*
 * Settings section holding one integer, TidsfristDager, which defaults to zero.
 */
namespace SelviVio.MelrefenObjects.GlobalConfiguration
{
    public class Henvendelser
    {
        public int TidsfristDager { get; set; }
    }
}
