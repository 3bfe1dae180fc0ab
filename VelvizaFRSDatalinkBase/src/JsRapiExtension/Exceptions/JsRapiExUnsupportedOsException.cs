namespace Velviza.FRS.Datalink.Base.JsRapiExtension.Exceptions
{
    using System;

    /// <summary>
    /// Js Rapi exection thrown when minimum os is not meet. (Windows Mobile 6).
    /// </summary>
    public class JsRapiExUnsupportedOsException : JsRapiExException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JsRapiExUnsupportedOsException"/> class.
        /// </summary>
        /// <param name="message">
        /// The message.
        /// </param>
        public JsRapiExUnsupportedOsException(string message)
            : base(message)
        {
            // ExceptionName is set after the base constructor runs, so it always holds this type's
            // name, whatever the base class sets.
            this.ExceptionName = "JsRapiExUnsupportedOsException";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JsRapiExUnsupportedOsException"/> class.
        /// </summary>
        /// <param name="message">
        /// The message.
        /// </param>
        /// <param name="innerExcetion">
        /// The inner excetion.
        /// </param>
        public JsRapiExUnsupportedOsException(string message, Exception innerExcetion)
            : base(message, innerExcetion)
        {
            this.ExceptionName = "JsRapiExUnsupportedOsException";
        }
    }
}
