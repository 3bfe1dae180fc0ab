namespace Velviza.FRS.Datalink.Base.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    ///     The active sync not installed exception.
    /// </summary>
    public class ActiveSyncNotInstalledException : Exception
    {
        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="ActiveSyncNotInstalledException" /> class.
        /// </summary>
        public ActiveSyncNotInstalledException()
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ActiveSyncNotInstalledException" /> class.
        /// </summary>
        /// <param name="message">
        ///     The exception message.
        /// </param>
        public ActiveSyncNotInstalledException(string message)
            : base(message)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ActiveSyncNotInstalledException" /> class.
        /// </summary>
        /// <param name="message">
        ///     The message.
        /// </param>
        /// <param name="innerException">
        ///     The inner exception.
        /// </param>
        public ActiveSyncNotInstalledException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ActiveSyncNotInstalledException" /> class.
        /// </summary>
        /// <param name="serializationInfo">
        ///     The serializationInfo.
        /// </param>
        /// <param name="streamingContext">
        ///     The streamingContext.
        /// </param>
        public ActiveSyncNotInstalledException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }

        #endregion
    }
}
