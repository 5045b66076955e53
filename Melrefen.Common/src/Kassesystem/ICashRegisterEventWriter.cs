/*
 * Writes cash register events, returning an int, both synchronously and asynchronously, and writes
 * a transaction against a kassepunktId.
 */
using System.Threading.Tasks;

namespace Melrefen.Common.Kassesystem
{
    public interface ICashRegisterEventWriter
    {
        int Write(CashRegisterEvent e);
        Task<int> WriteAsync(CashRegisterEvent e);
        void WriteTransaction(int transactionId, string kassepunktId);
    }
}
