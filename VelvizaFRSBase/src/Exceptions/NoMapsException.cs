/*
 * Exception type with no members of its own; each constructor hands its arguments straight to
 * System.Exception.
 */
using System;

namespace Velviza.FRS.Base.Exceptions
{
	public class NoMapsException : Exception
	{

		public NoMapsException()
		{
		}

		public NoMapsException(string message)
			: base(message)
		{

		}

		/// <summary>
		/// Keeps the causing exception available as InnerException.
		/// </summary>
		public NoMapsException(string message, Exception innerException)
			: base(message, innerException)
		{

		}

	}
}
