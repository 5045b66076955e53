namespace Melrefen.CustomForms
{
 
    using System;
    using System.Collections.Generic; 
    using Melrefen.CustomForms.UserControls;


    public interface IImportFileVisualizer 
    {
        List<string> Content { set; }
        /// <summary>
        /// Selects a range of positions in the content, given as fraPos to tilPos.
        /// </summary>
        void SetRange(int fraPos, int tilPos);
        event EventHandler<UserControls.TextRangeControl.RangeChangedEventArgs> RangeChanged;
    }
}
