namespace SelviVio
{
    /// <summary>
    /// Filterfelt for RegnskapsOppsett som ikke har eget navn i FeltId.
    /// </summary>
    public static class RegnskapsOppsettFelt
    {
        public const FeltId GyldigFraDato = (FeltId)(((uint)TypeId.RegnskapsOppsett << 16) + 1);
        public const FeltId GyldigTilDato = (FeltId)(((uint)TypeId.RegnskapsOppsett << 16) + 2);
    }
}
