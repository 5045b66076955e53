/*
 * The error report payload that Logger fills and SendLog serializes to JSON. CustomProperties
 * holds the exception-specific keys, including the numbered entries for inner exceptions.
 */
using System;
using System.Collections.Generic;

namespace Melrefen.Common.ErrorHandling.Logging
{
    public class StackTraceInfo
    {
        public ProductBuild ProductBuild { get; set; }
        public Customer Customer { get; set; }
        public Type Type { get; set; }
        public IDictionary<string, string> CustomProperties { get; set; }
        public string Stacktrace { get; set; }
        public string ErrorMessage { get; set; }
        public IList<string> Modules { get; set; }
        public string User { get; set; }
        public Guid SessionId { get; set; }
    }
}
