/*
 * File-not-found exception in the JsRapiEx family. The base constructor runs first, so the name
 * set here is the ExceptionName a catcher reads.
 */
namespace Velviza.FRS.Datalink.Base.JsRapiExtension.Exceptions
{
    using System;

    public class JsRapiExFileNotFoundException : JsRapiExException
    {
        public JsRapiExFileNotFoundException(string message) : base(message)
        {
            ExceptionName = "JsRapiExFileNotFoundException";
        }

        public JsRapiExFileNotFoundException(string message, Exception innerExcetion) : base(message, innerExcetion)
        {
            ExceptionName = "JsRapiExFileNotFoundException";
        }
    }
}
