namespace SelviVio
{
    public enum NotatType
    {
        notat,
        /// <summary>
        /// ordre is an alias of notat; both are 0 and compare equal.
        /// </summary>
        ordre = notat,
        intern,
        service
    }
}
