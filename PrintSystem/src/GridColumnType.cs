/*
 * Column kinds for GridColumn; Numeric and Percent get a format and right alignment.
 */
namespace PrintSystem
{
    public enum GridColumnType
    {
        String,
        Date,
        Numeric,
        Percent
    }
}
