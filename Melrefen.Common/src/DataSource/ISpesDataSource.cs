using System.Data;

namespace Melrefen.Common.DataSource
{
    public interface ISpesDataSource : IColumnDescriptor
    {
        /// <summary>
        /// Unlike register sources, a spes source has no sort or group columns.
        /// </summary>
        string PreambleRtf { get; }
        DataTable ToDataTable();
    }
}
