/*
 * Defines the exception that TraitExportController catches from the marshaler. The controller
 * rethrows it as a TraitExportException that reuses its message and keeps it as the inner
 * exception.
 */
using System;
using System.Runtime.Serialization;

namespace Velviza.FRS.Datalink.Base.Exceptions
{
    public class SystemDatabaseMarshalerException : Exception
    {
        public SystemDatabaseMarshalerException() : base()
        {
        }

        public SystemDatabaseMarshalerException(string message) : base(message)
        {
        }

        public SystemDatabaseMarshalerException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data by passing everything to the base Exception
        /// constructor.
        /// </summary>
        public SystemDatabaseMarshalerException(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext)
        {
        }
    }
}
