/*
 * Kinds of register events: log-in and log-out, X and Z reports, drawer opening and closing.
 */
namespace Melrefen.Common.Kassesystem
{
    public enum CashRegisterEventType
    {
        EmployeeLogIn,
        EmployeeLogOut,
        ZReport,
        XReport,
        OpenCashDrawer,
        OpenCashDrawerOnFinalize,
        CloseCashDrawer
    }
}
