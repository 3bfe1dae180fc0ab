/*
 * Connection failure exception in the JsRapiEx family. The base constructor sets ExceptionName
 * first, and this constructor then overwrites it with this type's name.
 */
namespace Velviza.FRS.Datalink.Base.JsRapiExtension.Exceptions
{
    using System;

    public class JsRapiExConnectionException : JsRapiExException
    {
        public JsRapiExConnectionException(string message) : base (message)
        {
            ExceptionName = "JsRapiExConnectionException";
        }

        public JsRapiExConnectionException(string message, Exception innerExcetion) : base(message, innerExcetion)
        {
            ExceptionName = "JsRapiExConnectionException";
        }
    }
}
