/*
 * Sort directions; DESCENDING is another name for Descending (1), so the two compare equal.
 */
namespace SelviVio {
    public enum SortOrder {
        Ascending = 0,
        Descending = 1,
        DESCENDING = Descending,
    }
}
