namespace SelviVio
{
    /// <summary>
    /// Filterfelt for StdOrdreMetode.
    /// </summary>
    public static class StdOrdreMetodeFelt
    {
        public const FeltId OrdreType = FeltId.StdOrdreMetode__OrdreType;
    }
}
