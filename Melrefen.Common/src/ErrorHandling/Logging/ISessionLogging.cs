namespace Melrefen.Common.ErrorHandling.Logging
{
    public interface ISessionLogging
    {
        /// <summary>
        /// PostSession takes no argument, so CreateSessionInfo must run before it.
        /// </summary>
        void CreateSessionInfo();
        bool PostSession();
    }
}
