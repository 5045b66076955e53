namespace Melrefen.Common.DataSource
{
    public interface IRegisterNavigator : IRegisterColumnDescriptor
    {
        /// <summary>
        /// Cursor form of a register: First, then Next, reading Current at each step.
        /// </summary>
        bool ReadLock();
        bool First();
        bool Next();
        IBrowseDataSourceItem Current { get; }
        void FreeLocks();
    }
}
