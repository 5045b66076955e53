/*
 * An empty interface: types that implement it need no members for it.
 */
namespace PrintSystem
{
    public interface IRegisterRapport
    {
    }
}
