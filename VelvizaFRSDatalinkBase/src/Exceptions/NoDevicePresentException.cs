/*
 * Exception for no device being connected, with a matching ExceptionName in both constructors.
 */
using System;

namespace Velviza.FRS.Datalink.Base.Exceptions
{
    public class NoDevicePresentException :  DatalinkException
    {
         public NoDevicePresentException(string message):base(message)
         { 
            // Set after the base constructor so it takes precedence.
            ExceptionName = "NoDevicePresentException";
         }
         public NoDevicePresentException(string message, Exception innerExcetion)
               : base(message, innerExcetion)
         {
            ExceptionName = "NoDevicePresentException";
         }
    }
}
