namespace Velviza.FRS.Datalink.Base.Exceptions
{
    using System;

    /// <summary>
    /// Datalink Exception for remote folder path Null or Emplty excepitons.
    /// </summary>
    public class RemoteFolderPathNullOrEmptyException : DatalinkException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RemoteFolderPathNullOrEmptyException"/> class.
        /// </summary>
        /// <param name="message">
        /// The message.
        /// </param>
        public RemoteFolderPathNullOrEmptyException(string message)
            : base(message)
        {
            // This type derives from DatalinkException, not JsRapiExException, so it cannot be
            // sent through JsRapiExExceptionEventArgs.
            this.ExceptionName = "RemoteFolderPathNullOrEmptyException";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoteFolderPathNullOrEmptyException"/> class.
        /// </summary>
        /// <param name="message">
        /// The message.
        /// </param>
        /// <param name="innerExcetion">
        /// The inner excetion.
        /// </param>
        public RemoteFolderPathNullOrEmptyException(string message, Exception innerExcetion)
            : base(message, innerExcetion)
        {
            this.ExceptionName = "RemoteFolderPathNullOrEmptyException";
        }
    }
}
