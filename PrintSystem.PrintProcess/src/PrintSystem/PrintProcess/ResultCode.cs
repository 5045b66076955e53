/*
 * Outcome of a print validation: Ok, Error or Abort.
 */
namespace PrintSystem.PrintProcess
{
    public enum ResultCode
    {
        Ok,
        Error,
        Abort
    }
}
