/*
 * Exception for a device path that is not valid, derived from JsRapiExException; both constructors
 * assign ExceptionName the type's own name.
 */
using System;

namespace Velviza.FRS.Datalink.Base.JsRapiExtension.Exceptions
{
    public class JsRapiExDevicePathInvalidException : JsRapiExException
    {
        /// <summary>
        /// Main constructor
        /// </summary>
        public JsRapiExDevicePathInvalidException(string message)
            : base(message)
        {
            ExceptionName = "JsRapiExDevicePathInvalidException";
        }

        /// <summary>
        /// Constructor with innerException
        /// </summary>
        public JsRapiExDevicePathInvalidException(string message, Exception innerExcetion)
            : base(message, innerExcetion)
        {
            // Passes the message and inner exception to the base type, then sets the same name.
            ExceptionName = "JsRapiExDevicePathInvalidException";
        }
    }
}
