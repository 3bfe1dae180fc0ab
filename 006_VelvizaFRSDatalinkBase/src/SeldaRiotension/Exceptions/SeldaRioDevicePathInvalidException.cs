using System;

namespace Velviza.FRS.Datalink.Base.SeldaRiotension.Exceptions
{
    /// <summary>
    /// Thrown when the device path is not valid; ExceptionName holds the type name for logging and
    /// error reports in callers.
    /// </summary>
    public class SeldaRioDevicePathInvalidException : SeldaRioException
    {
        /// <summary>
        /// Main constructor
        /// </summary>
        public SeldaRioDevicePathInvalidException(string message)
            : base(message)
        {
            ExceptionName = "SeldaRioDevicePathInvalidException";
        }

        /// <summary>
        /// Constructor with innerException
        /// </summary>
        public SeldaRioDevicePathInvalidException(string message, Exception innerExcetion)
            : base(message, innerExcetion)
        {
            ExceptionName = "SeldaRioDevicePathInvalidException";
        }
    }
}
