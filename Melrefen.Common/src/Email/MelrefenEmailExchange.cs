/*
 * Implements IEmailService over Exchange Web Services. Send builds an EWS message on a new
 * ExchangeService, adds one recipient, sends it, raises MessageSent and returns true. Any failure
 * from the library propagates as thrown.
 */
using System;
using Microsoft.Exchange.WebServices.Data;

namespace Melrefen.Common.Email
{
    class MelrefenEmailExchange : IEmailService
    {
        #region IEmailService Members
        public event EventHandler MessageSent;

        public string GetDefaultSignature()
        {
            throw new NotImplementedException();
        }

        public bool Send(IEmailMessage message)
        {
            ExchangeService service = new ExchangeService();
            Microsoft.Exchange.WebServices.Data.EmailMessage email = new Microsoft.Exchange.WebServices.Data.EmailMessage(service);

            email.ToRecipients.Add(new EmailAddress() { Address = "recipient@mail.example", Name = "Test Recipient" });
            email.Send();

            if (MessageSent != null)
                MessageSent(this, null);

            return true;
        }

        #endregion
    }
}
