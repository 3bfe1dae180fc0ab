/*
 * Exception for collection data errors, derived from FrsException and tagged with its own name.
 */
namespace Velviza.FRS.Base.Exceptions
{
   
    using System;

    public sealed class CommonCollectionDataException : Velviza.Frs.Database.Exceptions.FrsException
    {
        public CommonCollectionDataException(string message) : base(message)
        {
            this.ExceptionName = "CommonCollectionDataException";
        }

        /// <summary>
        /// Wraps a cause as the inner exception, tagged the same as the message-only constructor.
        /// </summary>
        public CommonCollectionDataException(string message, Exception innerExcetion)
            : base(message, innerExcetion)
        {
            this.ExceptionName = "CommonCollectionDataException";
        }
    }
}
