/*
 * Declares an exception type with no state of its own; its constructors only forward a message and
 * an optional inner exception to Exception.
 */
using System;

namespace Velviza.FRS.Base.Exceptions
{
    public class NoTemplatesException : Exception
    {
        public NoTemplatesException()
        {
        }

        public NoTemplatesException(string message) : base(message)
        {
        }

        public NoTemplatesException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
