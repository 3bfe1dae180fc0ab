namespace Velviza.FRS.Datalink.Base.Exceptions
{
    #region using statements

    using System;

    #endregion

    /// <summary>
    /// Exception is raised when a prerequisite is not found.
    /// </summary>
    public class MissingPrerequisiteException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MissingPrerequisiteException"/> class.
        /// </summary>
        public MissingPrerequisiteException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MissingPrerequisiteException"/> class.
        /// </summary>
        /// <param name="message">
        /// The message that describes the error.
        /// </param>
        public MissingPrerequisiteException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MissingPrerequisiteException"/> class.
        /// </summary>
        /// <param name="message">
        /// The error message that explains the reason for the exception.
        /// </param>
        /// <param name="innerException">
        /// The exception that is the cause of the current exception. If the innerException parameter
        ///  is not a null reference, the current exception is raised in a catch block 
        /// that handles the inner exception.
        /// </param>
        public MissingPrerequisiteException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
