using System;

namespace Velviza.Gps
{
    /// <summary>
    /// Event arguments raised when data has been updated.
    /// </summary>
    public sealed class DataUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Carries no data; it only signals that an update happened.
        /// </summary>
        public DataUpdatedEventArgs()
        {
        }
    }
}
