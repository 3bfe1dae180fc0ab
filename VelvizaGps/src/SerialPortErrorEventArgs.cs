/*
 * Carries a serial port error message; GpsData copies it into ComLost when the port fails.
 */
using System;

namespace Velviza.Gps
{
    public sealed class SerialPortErrorEventArgs : EventArgs
    {
        public SerialPortErrorEventArgs(string message)
        {
            this.Message = message;
        }

        public string Message { get; private set; }
    }
}
