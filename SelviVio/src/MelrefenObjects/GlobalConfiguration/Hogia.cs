/*
 * Settings block with one integer, AnsattNrLengde, which defaults to zero.
 */
namespace SelviVio.MelrefenObjects.GlobalConfiguration
{
    public class Hogia
    {
        public int AnsattNrLengde { get; set; }
    }
}
