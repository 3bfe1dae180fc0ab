namespace Velviza.FRS.Datalink.Base.JsRapiExtension.JsRapiEventArgs
{
    using System;

    using Velviza.FRS.Datalink.Base.JsRapiExtension.Exceptions;

    /// <summary>
    /// Js Rapi event arg for js rapi exception catchAll.
    /// </summary>
    public class JsRapiExExceptionEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JsRapiExExceptionEventArgs"/> class.
        /// </summary>
        /// <param name="exception">
        /// The exception.
        /// </param>
        public JsRapiExExceptionEventArgs(JsRapiExException exception)
        {
            // Only JsRapiExException and its subclasses are accepted, so DoCopyAndInstall wraps
            // other exceptions before raising the event.
            Exception = exception;
        }

        /// <summary>
        /// Gets or sets the exception.
        /// </summary>
        /// <value>
        /// The exception.
        /// </value>
        public JsRapiExException Exception { get; set; }
    }
}
