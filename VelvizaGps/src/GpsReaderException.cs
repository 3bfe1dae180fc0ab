/*
 * A sealed exception type built only from Exception's message and cause constructors.
 */
using System;

namespace Velviza.Gps {
	public sealed class GpsReaderException : Exception {
		public GpsReaderException( String message ) : base( message ) { }
		/// <summary>
		/// Keeps the underlying failure reachable through InnerException.
		/// </summary>
		public GpsReaderException( String message, Exception innerException ) : base( message, innerException ) { }
	}
}
