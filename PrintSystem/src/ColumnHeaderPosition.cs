namespace PrintSystem
{
    /// <summary>
    /// Column headers of a register report: above the groups, or next to the detail rows.
    /// </summary>
    public enum ColumnHeaderPosition
    {
        Top,
        WithDetails
    }
}
