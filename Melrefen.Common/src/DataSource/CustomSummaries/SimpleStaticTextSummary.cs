namespace Melrefen.Common.DataSource.CustomSummaries {
    /// <summary>
    /// Shows a fixed text through a format string, ignoring the rows. Add and Reset do nothing.
    /// </summary>
    public class SimpleStaticTextSummary : ICustomSummary {
        private string m_FormatString;

        #region Constructors

        public SimpleStaticTextSummary(string formatString) {
            m_FormatString = formatString;
        }

        #endregion

        #region public properties

        public string FixedValue {
            get;
            set;
        }

        #endregion

        #region ICustomSummary Members

        public void Add(IBrowseDataSourceItem item) {
        }

        public void Reset() {
        }

        /// <summary>
        /// Return value should be of the same type as the cell value that has the custom summary
        /// </summary>
        /// <returns></returns>
        public object Result() {
            // A null or empty format gives a null result.
            if (!string.IsNullOrEmpty(m_FormatString)) {
                return string.Format(m_FormatString, FixedValue);
            }
            return null;
        }

        #endregion
    }
}
