/*
 * The handler signature for the CashDrawerStateChanged event of ICashDrawer.
 */
namespace Melrefen.Common.Kassesystem
{
    public delegate void CashDrawerStateChangedEventHandler(object sender, CashDrawerStateChangedEventArgs e);
}
