namespace Melrefen.Common.DataSource.CustomSummaries {
    /// <summary>
    /// The same ratio as FractionSummary, scaled to a percentage, for example numerator 3 over
    /// denominator 4 gives 75.
    /// </summary>
    public class ProcentSummary : FractionSummary {
        public ProcentSummary(long numeratorFieldId, long denominatorFieldId, IColumnDescriptor columnDescriptor) : base(numeratorFieldId, denominatorFieldId, columnDescriptor) { }

        /// <summary>
        /// Return value should be of the same type as the cell value that has the custom summary
        /// </summary>
        /// <returns></returns>
        public override object Result() {
            decimal result = 0;
            // A zero denominator gives 0 rather than throwing.
            if (m_Denominator != 0) {
                result = (m_Numerator / m_Denominator) * 100;
            }
            return result;
        }
    }
}
