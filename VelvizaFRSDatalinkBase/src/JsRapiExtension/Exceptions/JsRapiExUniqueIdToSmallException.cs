/*
 * Exception for a unique id that is too small, derived from JsRapiExException; ExceptionName is
 * set to the type's name in both constructors.
 */
using System;

namespace Velviza.FRS.Datalink.Base.JsRapiExtension.Exceptions
{
    public class JsRapiExUniqueIdToSmallException : JsRapiExException
    {
        /// <summary>
        /// Main constructor
        /// </summary>
        public JsRapiExUniqueIdToSmallException(string message)
            : base(message)
        {
            ExceptionName = "JsRapiExUniqueIdToSmallException";
        }

        /// <summary>
        /// Constructor with innerException
        /// </summary>
        public JsRapiExUniqueIdToSmallException(string message, Exception innerExcetion)
            : base(message, innerExcetion)
        {
            // Matches the message-only constructor's name so either form reports alike.
            ExceptionName = "JsRapiExUniqueIdToSmallException";
        }
    }
}
