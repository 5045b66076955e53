namespace PrintSystem.PrintProcess
{
    /// <summary>
    /// How many image attachments go on one A4 page, columns by rows.
    /// </summary>
    public enum AttachmentLayout
    {
        OnePerPage,
        TwoByTwoPage,
        OneByTwoPage,
        TwoByThreePage,
        ThreeByThreePage
    }
}
