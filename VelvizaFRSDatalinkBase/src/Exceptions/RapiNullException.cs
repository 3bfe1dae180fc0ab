/*
 * A DatalinkException whose constructors forward the message and optional inner exception and
 * record the class's own name in ExceptionName.
 */
using System;

namespace Velviza.FRS.Datalink.Base.Exceptions
{
    public class RapiNullException : DatalinkException
    {
        public RapiNullException(string message) : base(message) { ExceptionName="RapiNullException"; }
        public RapiNullException(string message, System.Exception innerExcetion) : base(message, innerExcetion) { ExceptionName = "RapiNullException"; }
    }
}
