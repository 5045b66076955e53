namespace Melrefen.Common.DataSource
{
    /// <summary>
    /// None is value 0, so an unset field defaults to it.
    /// </summary>
    public enum BarCodeType
    {
        None,
        Ean13,
        Code39
    }
}
