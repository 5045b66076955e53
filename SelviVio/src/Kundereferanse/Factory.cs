/*
 * Creates customer references, either empty or tied to a given Kunde whose number they copy.
 */
namespace SelviVio.Kundereferanse
{
    public static class Factory
    {
        public static IKundereferanse Create()
        {
            return new Kundereferanse();
        }
        public static IKundereferanse Create( Kunde kunde)
        {
            return  new Kundereferanse(kunde);
        }
    }
}
