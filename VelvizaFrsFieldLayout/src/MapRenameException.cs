/*
 * Provides an Exception subclass with the three standard constructors, each passing its message
 * and inner exception straight to Exception.
 */
using System;

namespace Velviza.Frs.FieldLayout
{
    public class MapRenameException: Exception
    {
        public MapRenameException()
        {
        }
        public MapRenameException(string message): base(message)
        {
        }
        public MapRenameException(string message, Exception innerException): base(message, innerException)
        {
        }
    }
}
