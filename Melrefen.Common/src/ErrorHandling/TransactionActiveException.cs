/*
 * An exception that adds nothing to Exception beyond its message.
 */
using System;

namespace Melrefen.Common.ErrorHandling
{
    public class TransactionActiveException : Exception
    {
        public TransactionActiveException(string message) : base(message) { }
    }
}
