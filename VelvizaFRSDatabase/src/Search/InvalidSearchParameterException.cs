using Velviza.Frs.Database.Exceptions;

namespace Velviza.Frs.Database.Search
{
    /// <summary>
    /// The search key does not suit the identifier searched.
    /// </summary>
    public class InvalidSearchParameterException : FrsException
    {
        public InvalidSearchParameterException(string message) : base(message)
        {
            ExceptionName = "InvalidSearchParameterException";
        }
    }
}
