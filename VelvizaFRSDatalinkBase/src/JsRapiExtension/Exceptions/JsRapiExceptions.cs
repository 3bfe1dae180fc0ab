using System;

namespace Velviza.FRS.Datalink.Base.JsRapiExtension.Exceptions
{
    /// <summary>
    /// This is the base exception for all the JsRapiExtension Exceptions
    /// The JsSimple Rapi library throws a general exception.  This allows
    /// us to check the type of the message instead of catching each intance
    /// and then parsing the message string and looking for the matching
    /// native error
    /// </summary>
    public class JsRapiExException : Exception
    {
        /// <summary>
        /// Exception Name
        /// </summary>
        public string ExceptionName
        {
            // Settable after construction, so it can differ from the runtime type; derived classes
            // overwrite it in their own constructors.
            get; set;
        }

        /// <summary>
        /// Initialize an instance of this exception class
        /// </summary>
        /// <param name="message">Message to be passed with the exception</param>
        public JsRapiExException(string message)
            : base(message)
        {
            // Assigned after the base constructor runs, so a derived constructor that sets its own
            // name afterwards wins.
            ExceptionName = "JsRapiExException";
        }

        /// <summary>
        /// This initializes an instance of the exception class
        /// </summary>
        /// <param name="message">Message to be passed with the exception</param>
        /// <param name="innerException">Inner exception encountered</param>
        public JsRapiExException(string message,Exception innerException)
            : base(message, innerException)
        {
            // Must match the one-argument constructor so the name does not depend on whether an
            // inner exception was given.
            ExceptionName = "JsRapiExException";
        }
    }

    /// <summary>
    /// This exception indicates the device is secured
    /// </summary>
    public class JsRapiExSecureDeviceException : JsRapiExException
    {
        /// <summary>
        /// This initializes an instance of the exception class
        /// </summary>
        /// <param name="message">Message to be passed with the exception</param>
        public JsRapiExSecureDeviceException(string message)
            : base(message)
        {
            // Overrides the base value, letting callers branch on ExceptionName as well as on the
            // type.
            ExceptionName = "JsRapiExSecureDeviceException";
        }

        /// <summary>
        /// This initializes an instance of the exception class
        /// </summary>
        /// <param name="message">Message to be passed with the exception</param>
        /// <param name="innerExcetion">Inner exception encountered</param>
        public JsRapiExSecureDeviceException(string message,Exception innerExcetion)
            : base(message, innerExcetion)
        {
            // Kept identical to the other constructor so both overloads report the same name.
            ExceptionName = "JsRapiExSecureDeviceException";
        }
    }
}
