/*
 * A JsRapiExException whose two constructors pass on the message and optional inner exception to
 * the base, then set ExceptionName to this class's own name.
 */
using System;

namespace Velviza.FRS.Datalink.Base.JsRapiExtension.Exceptions
{
    public class JsRapiExDesktopPathEmptyOrNullException : JsRapiExException
    {
        public JsRapiExDesktopPathEmptyOrNullException(string message) : base(message) { ExceptionName = "JsRapiExDesktopPathEmptyOrNullException"; }
        public JsRapiExDesktopPathEmptyOrNullException(string message, System.Exception innerExcetion) : base(message, innerExcetion) { ExceptionName = "JsRapiExDesktopPathEmptyOrNullException"; }
    }
}
