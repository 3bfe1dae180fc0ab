using System;

namespace Velviza.FRS.Datalink.Base.SeldaRiotension.Exceptions
{
    /// <summary>
    /// Thrown when an expected desktop file is missing; ExceptionName holds the type name for the
    /// logger and callers.
    /// </summary>
    public class SeldaRioDesktopFileNotFoundException : SeldaRioException
    {
        /// <summary>
        /// Main constructor
        /// </summary>
        public SeldaRioDesktopFileNotFoundException(string message)
            : base(message)
        {
            ExceptionName = "SeldaRioDesktopFileNotFoundException";
        }

        /// <summary>
        /// Constructor with innerException
        /// </summary>
        public SeldaRioDesktopFileNotFoundException(string message, Exception innerExcetion)
            : base(message, innerExcetion)
        {
            ExceptionName = "SeldaRioDesktopFileNotFoundException";
        }
    }
}
