/*
 * A DatalinkException whose two constructors pass on the message and optional inner exception,
 * then set ExceptionName to this class's own name.
 */
using System;

namespace Velviza.FRS.Datalink.Base.Exceptions
{
    public class RemoteFilePathNullOrEmptyException : DatalinkException
    {
        public RemoteFilePathNullOrEmptyException(string message) : base(message) { ExceptionName="RemoteFilePathNullOrEmptyException"; }
        public RemoteFilePathNullOrEmptyException(string message, System.Exception innerExcetion) : base(message, innerExcetion) { ExceptionName = "RemoteFilePathNullOrEmptyException"; }
    }
}
