namespace SelviVio
{
    /// <summary>
    /// Orders is 0 and Service is 1, so default(OrdreType) is Orders.
    /// </summary>
    public enum OrdreType
    {
        Orders,
        Service
    }
}
