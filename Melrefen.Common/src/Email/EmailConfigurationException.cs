/*
 * Carries a user-facing mail failure message with the underlying exception as inner. It is marked
 * serializable and can only be built from a message plus an inner exception.
 */
using System;

namespace Melrefen.Common.Email
{
    [Serializable()]
    public class EmailConfigurationException : Exception
    {
        public EmailConfigurationException(string message, Exception innerException)
            :base(message, innerException)
        { }
    }
}
