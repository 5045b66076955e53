/*
 * An exception for database operations that carries a return code and a transaction stack trace,
 * both of which Logger reports.
 */
using System;

namespace Melrefen.Common.ErrorHandling
{
    public class DatabaseOperationException : Exception
    {
        //lang tekst
        public DatabaseOperationException(string message) : base(message) { }

        public int ReturnCode { get; set; }

        public string ReadOnlyTransactionStackTrace { get; set; }
    }
}
