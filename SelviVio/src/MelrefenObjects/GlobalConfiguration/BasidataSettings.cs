/*
 * Groups the six settings sections into one object; each section property is null until assigned.
 */
namespace SelviVio.MelrefenObjects.GlobalConfiguration
{
    public class BasidataSettings
    {
        public EksportTilLonn EksportTilLonn { get; set; }
        public Kjorebok Kjorebok { get; set; }
        public Henvendelser Henvendelser { get; set; }
        public InngFaktura InngFaktura { get; set; }
        public Flow Flow { get; set; }
        public VBL VBL { get; set; }
    }
}
