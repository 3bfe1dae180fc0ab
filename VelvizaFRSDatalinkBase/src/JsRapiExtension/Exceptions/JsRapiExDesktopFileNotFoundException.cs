/*
 * Exception for a desktop file that cannot be found, derived from JsRapiExException; both
 * constructors record the type's name in ExceptionName.
 */
using System;

namespace Velviza.FRS.Datalink.Base.JsRapiExtension.Exceptions
{
    public class JsRapiExDesktopFileNotFoundException : JsRapiExException
    {
        /// <summary>
        /// Main constructor
        /// </summary>
        public JsRapiExDesktopFileNotFoundException(string message)
            : base(message)
        {
            ExceptionName = "JsRapiExDesktopFileNotFoundException";
        }

        /// <summary>
        /// Constructor with innerException
        /// </summary>
        public JsRapiExDesktopFileNotFoundException(string message, Exception innerExcetion)
            : base(message, innerExcetion)
        {
            // The inner exception goes to the JsRapiExException constructor; only the name is set
            // here.
            ExceptionName = "JsRapiExDesktopFileNotFoundException";
        }
    }
}
