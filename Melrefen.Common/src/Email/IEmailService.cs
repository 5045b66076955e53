using System;

namespace Melrefen.Common.Email
{
    public interface IEmailService
    {
        event EventHandler MessageSent;
        string GetDefaultSignature();
        /// <summary>
        /// Outcome comes back as a bool; MessageSent is a separate notification.
        /// </summary>
        bool Send(IEmailMessage message);
    }
}
