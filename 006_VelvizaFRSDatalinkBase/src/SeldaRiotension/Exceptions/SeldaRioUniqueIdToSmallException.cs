using System;

namespace Velviza.FRS.Datalink.Base.SeldaRiotension.Exceptions
{
    /// <summary>
    /// Thrown when a unique id is too small for the extension's data; ExceptionName names the type
    /// for logging.
    /// </summary>
    public class SeldaRioUniqueIdToSmallException : SeldaRioException
    {
        /// <summary>
        /// Main constructor
        /// </summary>
        public SeldaRioUniqueIdToSmallException(string message)
            : base(message)
        {
            ExceptionName = "SeldaRioUniqueIdToSmallException";
        }

        /// <summary>
        /// Constructor with innerException
        /// </summary>
        public SeldaRioUniqueIdToSmallException(string message, Exception innerExcetion)
            : base(message, innerExcetion)
        {
            ExceptionName = "SeldaRioUniqueIdToSmallException";
        }
    }
}
