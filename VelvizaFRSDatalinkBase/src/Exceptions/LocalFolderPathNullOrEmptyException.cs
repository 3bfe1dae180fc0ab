/*
 * Exception for a local folder path that is null or empty; each constructor sets ExceptionName to
 * the type's name.
 */
using System;

namespace Velviza.FRS.Datalink.Base.Exceptions
{
   public class LocalFolderPathNullOrEmptyException : DatalinkException
   {
      /// <summary>
      /// Main constructor
      /// </summary>
      public LocalFolderPathNullOrEmptyException(string message)
         : base(message)
      {
         ExceptionName = "LocalFolderPathNullOrEmptyException";
      }

      /// <summary>
      /// Constructor with innerException
      /// </summary>
      public LocalFolderPathNullOrEmptyException(string message, Exception innerExcetion)
         : base(message, innerExcetion)
      {
         // Same name as the message-only constructor, so both ways of creating it report alike.
         ExceptionName = "LocalFolderPathNullOrEmptyException";
      }      
   }
}
