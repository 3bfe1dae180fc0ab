namespace Velviza.FRS.Datalink.Base.Exceptions
{
    using System;

    /// <summary>
    /// Folder Path Not Valid Exception Class
    /// </summary>
    public class FolderPathNotValidException : DatalinkException
    {
        /// <summary>
        /// Initializes a new instance of the FolderPathNotValidException class
        /// </summary>
        /// <param name="message">exception message</param>
        public FolderPathNotValidException(string message)
            : base(message)
        {
            // Fixed type name kept by the DatalinkException base; set in both constructors, so it
            // is always present whichever one runs.
            ExceptionName = "FolderPathNotValidException";
        }

        /// <summary>
        /// Initializes a new instance of the FolderPathNotValidException class
        /// </summary>
        /// <param name="message">exception message</param>
        /// <param name="innerExcetion">inner exception</param>
        public FolderPathNotValidException(string message, Exception innerExcetion)
            : base(message, innerExcetion)
        {
            ExceptionName = "FolderPathNotValidException";
        }
    }
}
