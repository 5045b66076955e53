/*
 * A cash drawer that can be opened and waited on until closed, and that reports state changes
 * through an event.
 */
namespace Melrefen.Common.Kassesystem
{
    public interface ICashDrawer
    {
        event CashDrawerStateChangedEventHandler CashDrawerStateChanged;
        string LogicalName { get; set; }
        bool IsOpen { get; }
        void Open();
        void WaitForCashDrawerClosed();
        bool Enabled { get; set; }
    }
}
