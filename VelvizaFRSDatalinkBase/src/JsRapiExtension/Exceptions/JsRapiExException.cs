/*
 * Root exception for the JsRapiEx family. It sets ExceptionName to its own type name, and each
 * derived type shown overwrites that value in its constructor.
 */
namespace Velviza.FRS.Datalink.Base.JsRapiExtension.Exceptions
{
    using System;

    public class JsRapiExException : Exception
    {
        public string ExceptionName { get; set; }

        public JsRapiExException(string message) : base(message)
        {
            ExceptionName = "JsRapiExException";
        }

        public JsRapiExException(string message, Exception innerException) : base(message, innerException)
        {
            ExceptionName = "JsRapiExException";
        }
    }
}
