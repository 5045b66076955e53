/*
 * Implementers receive a MelrefenObject and an int parameter through ConnectObject.
 */
namespace SelviVio
{
    public interface IConnectableObject
    {
        void ConnectObject(MelrefenObject obj, int connectParm);
    }
}
