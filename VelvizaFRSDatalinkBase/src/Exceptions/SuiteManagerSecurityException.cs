using System;

namespace Velviza.FRS.Datalink.Base.Exceptions
{
    /// <summary>
    /// This exception is thrown when there is no security key to begin an update.  This is an error
    /// </summary>
    public class SuiteManagerSecurityException : Exception
    {
        /// <summary>
        /// Raised when no security key is available to begin an update.
        /// </summary>
        public SuiteManagerSecurityException()
        { }

        public SuiteManagerSecurityException(string message) : base(message) 
        { }

        public SuiteManagerSecurityException(string message, Exception innerException) : base(message, innerException) 
        { }
    }
}
