using System;

namespace Velviza.Gps
{
    /// <summary>
    /// Carries the power state of a power notification.
    /// </summary>
    public sealed class PowerNotificationEventArgs : EventArgs
    {
        public PowerNotificationEventArgs(int powerState)
        {
            PowerState = powerState;
        }

        public int PowerState { get; private set; }
    }
}
