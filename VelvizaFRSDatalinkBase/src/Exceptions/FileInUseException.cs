/*
 * Exception for a file that is in use; both constructors set ExceptionName to this type's name.
 */
using System;

namespace Velviza.FRS.Datalink.Base.Exceptions
{
   public class FileInUseException : DatalinkException
   {
      /// <summary>
      /// Main constructor
      /// </summary>
      public FileInUseException(string message)
         : base(message)
      {
         // The base constructor runs first, so this value replaces any name set there.
         ExceptionName = "FileInUseException";
      }

      /// <summary>
      /// Constructor with innerException
      /// </summary>
      public FileInUseException(string message, Exception innerException)
         : base(message, innerException)
      {
         ExceptionName = "FileInUseException";
      }
   }
}
