/*
 * Exception for a file path that does not pass validation, named through ExceptionName in both
 * constructors.
 */
using System;

namespace Velviza.FRS.Datalink.Base.Exceptions
{
   public class FilePathNotValidException : DatalinkException
   {
      /// <summary>
      /// Main constructor
      /// </summary>
      public FilePathNotValidException(string message)
         : base(message)
      {
         // Assigned after base construction, so this name is the one callers see.
         ExceptionName = "FilePathNotValidException";
      }

      /// <summary>
      /// Constructor with innerException
      /// </summary>
      public FilePathNotValidException(string message, Exception innerExcetion)
         : base(message, innerExcetion)
      {
         ExceptionName = "FilePathNotValidException";
      }
   }
}
