/*
 * Exception for a device path that is empty or null, derived from JsRapiExException; each
 * constructor stamps ExceptionName with this type's name.
 */
using System;

namespace Velviza.FRS.Datalink.Base.JsRapiExtension.Exceptions
{
    public class JsRapiExDevicePathEmptyOrNullException : JsRapiExException
    {
        /// <summary>
        /// Main constructor
        /// </summary>
        public JsRapiExDevicePathEmptyOrNullException(string message)
            : base(message)
        {
            // Runs after the base constructor, so this name overrides one set there.
            ExceptionName = "JsRapiExDevicePathEmptyOrNullException";
        }

        /// <summary>
        /// Constructor with innerException
        /// </summary>
        public JsRapiExDevicePathEmptyOrNullException(string message, Exception innerExcetion)
            : base(message, innerExcetion)
        {
            ExceptionName = "JsRapiExDevicePathEmptyOrNullException";
        }
    }
}
