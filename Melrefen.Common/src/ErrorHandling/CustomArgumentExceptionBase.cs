/*
 * An abstract argument exception that carries a field id, a browse table id and a field name,
 * which Logger copies into error report properties.
 */
using System;

namespace Melrefen.Common.ErrorHandling
{
    public abstract class CustomArgumentExceptionBase : ArgumentException
    {
        public CustomArgumentExceptionBase(string message, Exception innerException) : base(message, innerException) { }
        public int FieldId { get; set; }
        public int BrowseTableID { get; set; }
        public string FieldName { get; set; }
    }
}
