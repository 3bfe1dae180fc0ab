/*
 * Event data that carries one parsed GLL message in its Data property.
 */
using System;

namespace Velviza.Gps.Strings {
    public sealed class StringGllEventArgs : EventArgs {
        public StringGllEventArgs(StringGll data) {
            this.Data = data;
        }

        public StringGll Data { get; private set; }
    }
}
