/*
 * Subclasses WebClient so that every request it creates gets the Timeout value, in milliseconds,
 * before it is sent.
 */
using System;
using System.Net;

namespace Melrefen.Common.ExtendedClasses
{
    public class WebClientExtended : WebClient
    {
        public int Timeout { get; set; }

        protected override WebRequest GetWebRequest(Uri address)
        {
            var webRequest = base.GetWebRequest(address);
            webRequest.Timeout = Timeout;
            return webRequest;
        }
    }
}
