using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraEditors.Repository;

namespace Melrefen.Common.CustomColorControl
{
    /// <summary>
    /// Settings of CustomColorEdit: the colours of the extra tab, its name and whether it shows.
    /// </summary>
    public class RepositoryItemCustomColorEdit : RepositoryItemColorEdit
    {
        public RepositoryItemCustomColorEdit()
        {
        }

        public List<Color> ColorSource { get; set; } = new List<Color>();

        public string TabName { get; set; } = "Mine farger";

        public bool ShowMyCustomColors { get; set; } = true;
    }
}
