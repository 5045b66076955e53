/*
 * Four account kinds; Kostnad is value 0 and so the default.
 */
namespace SelviVio
{
    public enum HovedbokKontoType
    {
        Kostnad,
        Inntekt,
        Eiendeler,
        GjeldEgenkapital
    }
}
