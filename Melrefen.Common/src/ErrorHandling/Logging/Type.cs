/*
 * Holds the type name passed to CreateStackTraceInfo for an error report.
 */
namespace Melrefen.Common.ErrorHandling.Logging
{
    public class Type
    {
        public string Name { get; set; }
    }
}
