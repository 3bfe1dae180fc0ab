using System;

namespace Velviza.FRS.Datalink.Base.SeldaRiotension.Exceptions
{
    /// <summary>
    /// Thrown when a data area is too small; the class is internal, and ExceptionName names the
    /// type for logging.
    /// </summary>
    class SeldaRioDataAreaToSmallException : SeldaRioException
    {
        /// <summary>
        /// Main constructor
        /// </summary>
        public SeldaRioDataAreaToSmallException(string message)
            : base(message)
        {
            ExceptionName = "SeldaRioDataAreaToSmallException";
        }

        /// <summary>
        /// Constructor with innerException
        /// </summary>
        public SeldaRioDataAreaToSmallException(string message, Exception innerExcetion)
            : base(message, innerExcetion)
        {
            ExceptionName = "SeldaRioDataAreaToSmallException";
        }
    }
}
