// Stand-in for the Microsoft.Exchange.WebServices.Data namespace: an Exchange that keeps, in this
// process, every message sent through it.
using System.Collections.Generic;

namespace Microsoft.Exchange.WebServices.Data
{
    public class ExchangeService
    {
        public static List<EmailMessage> SentItems { get; } = new List<EmailMessage>();
    }

    public class EmailAddress
    {
        public string Address { get; set; }
        public string Name { get; set; }
    }

    public class EmailMessage
    {
        public EmailMessage(ExchangeService service)
        {
        }

        public List<EmailAddress> ToRecipients { get; } = new List<EmailAddress>();

        public void Send()
        {
            lock (ExchangeService.SentItems)
            {
                ExchangeService.SentItems.Add(this);
            }
        }
    }
}
