/*
 * A marker interface for a POS printer; it declares no members.
 */
namespace Melrefen.Common.Kassesystem
{
    public interface IPosPrinter
    {
    }
}
