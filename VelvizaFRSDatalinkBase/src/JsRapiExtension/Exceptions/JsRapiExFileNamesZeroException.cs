/*
 * JsRapiEx exception type whose constructors forward the message and inner exception to the base,
 * then replace ExceptionName with this type's name.
 */
namespace Velviza.FRS.Datalink.Base.JsRapiExtension.Exceptions
{
    using System;

    public class JsRapiExFileNamesZeroException : JsRapiExException
    {
        public JsRapiExFileNamesZeroException(string message) : base(message)
        {
            ExceptionName = "JsRapiExFileNamesZeroException";
        }

        public JsRapiExFileNamesZeroException(string message, Exception innerExcetion) : base(message, innerExcetion)
        {
            ExceptionName = "JsRapiExFileNamesZeroException";
        }
    }
}
