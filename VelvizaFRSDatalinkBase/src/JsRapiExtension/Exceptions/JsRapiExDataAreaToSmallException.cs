using System;

namespace Velviza.FRS.Datalink.Base.JsRapiExtension.Exceptions
{
    /// <summary>
    /// Thrown when a data area is too small; ExceptionName names the type for logging.
    /// </summary>
    public class JsRapiExDataAreaToSmallException : JsRapiExException
    {
        /// <summary>
        /// Main constructor
        /// </summary>
        public JsRapiExDataAreaToSmallException(string message)
            : base(message)
        {
            ExceptionName = "JsRapiExDataAreaToSmallException";
        }

        /// <summary>
        /// Constructor with innerException
        /// </summary>
        public JsRapiExDataAreaToSmallException(string message, Exception innerExcetion)
            : base(message, innerExcetion)
        {
            ExceptionName = "JsRapiExDataAreaToSmallException";
        }
    }
}
