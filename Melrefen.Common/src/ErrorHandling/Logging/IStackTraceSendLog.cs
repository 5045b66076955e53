namespace Melrefen.Common.ErrorHandling.Logging
{
    /// <summary>
    /// Transport for log records already built; the bool reports whether posting threw.
    /// </summary>
    public interface IStackTraceSendLog
    {
        bool PostStackTrace(StackTraceInfo stacktraceInfo);
        bool PostSession(SessionInfo sessionInfo);
    }
}
