namespace PrintSystem
{
    public class Helpers
    {

        #region CutMarks Helper Methods
        /// <summary>
        /// Returns the current page break character.
        /// </summary>
        public static string GetPageBreakCharacter()
        {
            // Form feed, control character 12.
            return ((char)12).ToString();
        }
        #endregion

    }
}
