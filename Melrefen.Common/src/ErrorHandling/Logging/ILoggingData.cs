using System;
using System.Collections.Generic;

namespace Melrefen.Common.ErrorHandling.Logging
{
    public interface ILoggingData
    {
        string GetUser();
        Guid GetSessionId();
        /// <summary>
        /// The only setter here; the other members are read for the log.
        /// </summary>
        void SetSessionId(Guid sessionId);
        IList<string> GetModuleList();
        string GetProductVersion();
        string GetLicenseNumber();
        string GetCustomerName();
    }
}
