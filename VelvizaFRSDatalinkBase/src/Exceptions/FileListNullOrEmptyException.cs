/*
 * Exception for a file list that is null or empty; both constructors label it by setting
 * ExceptionName.
 */
using System;

namespace Velviza.FRS.Datalink.Base.Exceptions
{
   public class FileListNullOrEmptyException : DatalinkException
   {
      /// <summary>
      /// Main constructor
      /// </summary>
      public FileListNullOrEmptyException(string message)
         : base(message)
      {
         ExceptionName = "FileListNullOrEmptyException";
      }

      /// <summary>
      /// Constructor with innerException
      /// </summary>
      public FileListNullOrEmptyException(string message, Exception innerExcetion)
         : base(message, innerExcetion)
      {
         // The inner exception is passed on unchanged to the DatalinkException constructor.
         ExceptionName = "FileListNullOrEmptyException";
      }        
   }
}
