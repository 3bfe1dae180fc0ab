/*
 * Event data that carries one parsed GGA message in its Data property.
 */
using System;

namespace Velviza.Gps.Strings {
    public sealed class StringGgaEventArgs : EventArgs {
        public StringGgaEventArgs(StringGga data) {
            this.Data = data;
        }

        public StringGga Data { get; private set; }
    }
}
