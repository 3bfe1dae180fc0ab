/*
 * Base exception for the datalink layer. Both constructors store the fixed type name in
 * ExceptionName, which stays publicly settable afterwards.
 */
namespace Velviza.FRS.Datalink.Base.Exceptions
{
    using System;

    public class DatalinkException : Exception
    {
        public string ExceptionName { get; set; }

        public DatalinkException(string message) : base(message)
        {
            ExceptionName = "DatalinkException";
        }

        public DatalinkException(string message, Exception innerException) : base(message, innerException)            
        {
            ExceptionName = "DatalinkException";
        }
    }
}
