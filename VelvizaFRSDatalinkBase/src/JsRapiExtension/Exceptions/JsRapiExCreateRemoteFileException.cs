/*
 * Reports a failure to create a file on the device and keeps the file name in FileName alongside
 * the message. Each constructor replaces the base ExceptionName with this type's name.
 */
namespace Velviza.FRS.Datalink.Base.JsRapiExtension.Exceptions
{
    using System;

    public class JsRapiExCreateRemoteFileException : JsRapiExException
    {
        public string FileName { get; set; }

        public JsRapiExCreateRemoteFileException(string fileName, string message) : base(message)
        {
            FileName = fileName;
            ExceptionName = "JsRapiExCreateRemoteFileException";
        }

        public JsRapiExCreateRemoteFileException(string fileName, string message, Exception innerExcetion) : base(message, innerExcetion)
        {
            FileName = fileName;
            ExceptionName = "JsRapiExCreateRemoteFileException";
        }
    }
}
