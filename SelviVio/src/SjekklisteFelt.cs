namespace SelviVio
{
    /// <summary>
    /// Filterfelt for Sjekkliste som ikke har eget navn i FeltId.
    /// </summary>
    public static class SjekklisteFelt
    {
        public const FeltId Endret = (FeltId)(((uint)TypeId.Sjekkliste << 16) + 7);
        public const FeltId SjekklisteJobbelement_Jobbordrenr = (FeltId)(((uint)TypeId.Sjekkliste << 16) + 8);
        public const FeltId SjekklisteJobbelement_Jobbelementnr = (FeltId)(((uint)TypeId.Sjekkliste << 16) + 9);
        public const FeltId Forespørselsid = (FeltId)(((uint)TypeId.Sjekkliste << 16) + 10);
    }
}
