/*
 * The two states a cash drawer can be in: open or closed.
 */
namespace Melrefen.Common.Kassesystem
{
    public enum CashDrawerState
    {
        Open,
        Closed
    }
}
