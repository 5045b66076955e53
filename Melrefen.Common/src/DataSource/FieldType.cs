namespace Melrefen.Common.DataSource
{
    /// <summary>
    /// Standard is value 0 and so the default for an unset field.
    /// </summary>
    public enum FieldType
    {
        Standard,
        Currency,
        Amount,
        Percentage,
        Date,
        Time,
        CheckBox,
        Rtf,
        Boolean,
        Text
    }
}
