using System;

namespace Velviza.Gps.Strings {
    public sealed class StringRmcEventArgs : EventArgs {
        /// <summary>
        /// Carries one parsed RMC message to event handlers.
        /// </summary>
        public StringRmcEventArgs(StringRmc data) {
            this.Data = data;
        }

        public StringRmc Data { get; private set; }
    }
}
