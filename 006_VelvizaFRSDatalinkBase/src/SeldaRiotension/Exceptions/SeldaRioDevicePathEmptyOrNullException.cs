using System;

namespace Velviza.FRS.Datalink.Base.SeldaRiotension.Exceptions
{
    /// <summary>
    /// Thrown when the device path is null or empty; ExceptionName names the type so the failure is
    /// logged consistently.
    /// </summary>
    public class SeldaRioDevicePathEmptyOrNullException : SeldaRioException
    {
        /// <summary>
        /// Main constructor
        /// </summary>
        public SeldaRioDevicePathEmptyOrNullException(string message)
            : base(message)
        {
            ExceptionName = "SeldaRioDevicePathEmptyOrNullException";
        }

        /// <summary>
        /// Constructor with innerException
        /// </summary>
        public SeldaRioDevicePathEmptyOrNullException(string message, Exception innerExcetion)
            : base(message, innerExcetion)
        {
            ExceptionName = "SeldaRioDevicePathEmptyOrNullException";
        }
    }
}
