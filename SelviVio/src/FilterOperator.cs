namespace SelviVio
{
    /// <summary>
    /// Operatorer for OperatorFilter og filtergrupper. Navnene etter Special er andre skrivemåter
    /// av de samme verdiene.
    /// </summary>
    public enum FilterOperator
    {
        eq,
        ne,
        ge,
        gt,
        le,
        lt,
        like,
        ObjectId,
        And,
        Or,
        Special,

        Equals = eq,
        Equal = eq,
        EQUAL = eq,
        EqualTo = eq,
        GreaterThan = gt,
        LARGER = gt,
        GreaterOrEqual = ge,
        GreaterThanOrEqual = ge,
        GreaterEqualThan = ge,
        LARGER_EQUAL = ge,
        LessThan = lt,
        LESS = lt,
        LessOrEqual = le,
        LESS_EQUAL = le,
        LessThanOrEqualTo = le,
        Contains = like
    }
}
