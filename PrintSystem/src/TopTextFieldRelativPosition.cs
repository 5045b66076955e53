namespace PrintSystem
{
    /// <summary>
    /// Where a top text field is placed from: the panel (None), under the last field or to the
    /// right of it.
    /// </summary>
    public enum TopTextFieldRelativPosition
    {
        None,
        Vertical,
        Horizontal
    }
}
