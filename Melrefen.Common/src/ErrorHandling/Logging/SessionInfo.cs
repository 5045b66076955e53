/*
 * The session report payload of product build, customer and session id, serialized to JSON by
 * SendLog.
 */
using System;

namespace Melrefen.Common.ErrorHandling.Logging
{
    public class SessionInfo
    {
        public ProductBuild ProductBuild { get; set; }
        public Customer Customer { get; set; }
        public Guid SessionId { get; set; }
    }
}
