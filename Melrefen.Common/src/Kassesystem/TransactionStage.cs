/*
 * Stages of a register transaction: closed, or still being finalized.
 */
namespace Melrefen.Common.Kassesystem
{
    public enum TransactionStage
    {
        Closed,
        Finalizing
    }
}
