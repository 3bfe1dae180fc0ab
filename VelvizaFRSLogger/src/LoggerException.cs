/*
 * Exceptions the loggers throw, each carrying its class name as text; BadFileTypeException derives
 * from LoggerException, so catching LoggerException covers both.
 */
using System;

namespace Velviza.FRS.Logger
{
	public class LoggerException : Exception
	{
		public string ExceptionName { get; set; }

		public LoggerException(string message) : base(message)
		{
			ExceptionName = "LoggerException";
		}

		public LoggerException(string message, Exception innerException) : base(message, innerException)
		{
			ExceptionName = "LoggerException";
		}
	}

	public sealed class BadFileTypeException : LoggerException
	{
		public BadFileTypeException(string message) : base(message)
		{
			// Runs after the base constructor, overwriting the "LoggerException" name it set.
			ExceptionName = "BadFileTypeException";
		}

		public BadFileTypeException(string message, Exception innerException) : base(message, innerException)
		{
			ExceptionName = "BadFileTypeException";
		}
	}
}
