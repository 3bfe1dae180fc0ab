/*
 * A DatalinkException whose two constructors pass on the message and optional inner exception and
 * set ExceptionName to the class's own name.
 */
using System;

namespace Velviza.FRS.Datalink.Base.Exceptions
{
    public class ExtensionNullOrEmptyException : DatalinkException
    {
        public ExtensionNullOrEmptyException(string message) : base(message) { ExceptionName="ExtensionNullOrEmptyException"; }
        public ExtensionNullOrEmptyException(string message, System.Exception innerExcetion) : base(message, innerExcetion) { ExceptionName = "ExtensionNullOrEmptyException"; }
    }
}
