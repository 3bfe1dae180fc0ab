/*
 * A DatalinkException for a null or empty local file path; both constructors pass through to the
 * base and set ExceptionName to the class name string.
 */
using System;

namespace Velviza.FRS.Datalink.Base.Exceptions
{
    public class LocalFilePathNullOrEmptyException : DatalinkException
    {
        public LocalFilePathNullOrEmptyException(string message)
            : base(message)
        {
            ExceptionName = "LocalFilePathNullOrEmptyException";
        }

        public LocalFilePathNullOrEmptyException(string message, Exception innerExcetion)
            : base(message, innerExcetion)
        {
            ExceptionName = "LocalFilePathNullOrEmptyException";
        }
    }
}
