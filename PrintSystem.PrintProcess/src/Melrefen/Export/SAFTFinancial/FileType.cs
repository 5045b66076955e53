namespace Melrefen.Export.SAFTFinancial
{
    /// <summary>
    /// The files of one SAF-T export: the master file and one general ledger file per period.
    /// </summary>
    public enum FileType
    {
        Master,
        Period1,
        Period2,
        Period3,
        Period4,
        Period5,
        Period6,
        Period7,
        Period8,
        Period9,
        Period10,
        Period11,
        Period12
    }
}
