namespace PrintSystem
{
    /// <summary>
    /// Gantt bars of the series drawn over each other, or side by side.
    /// </summary>
    public enum GanttViewType
    {
        Overlapped,
        SideBySide
    }
}
