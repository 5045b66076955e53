/*
 * Settings entry pairing an account number string, KontoNr, with a description.
 */
namespace SelviVio.MelrefenObjects.GlobalConfiguration
{
    public class Oppdragskonto
    {
        public string KontoNr { get; set; }
        public string Beskrivelse { get; set; }
    }

}
