/*
 * Exception that carries only a message and an optional inner exception, adding no members of its
 * own; its constructors forward to System.Exception, and the last one restores an instance from
 * serialized data.
 */
using System.Runtime.Serialization;

namespace Velviza.FRS.Datalink.Base.Exceptions
{
    public class TraitExportException : System.Exception
    {
        public TraitExportException() { }
        public TraitExportException(string message) : base(message) { }
        public TraitExportException(string message, System.Exception innerException) : base(message, innerException) { }
        public TraitExportException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
    }
}
