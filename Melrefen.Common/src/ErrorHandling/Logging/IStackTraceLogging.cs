namespace Melrefen.Common.ErrorHandling.Logging
{
    public interface IStackTraceLogging
    {
        void CreateStackTraceInfo(string errorMessage, string stackTrace, string type);
        /// <summary>
        /// Takes no argument, so CreateStackTraceInfo must run first to fill what is sent.
        /// </summary>
        bool PostStackTrace();
    }
}
