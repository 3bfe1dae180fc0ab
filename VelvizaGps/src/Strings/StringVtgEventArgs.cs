/*
 * Event data that carries one parsed VTG message in its Data property.
 */
using System;

namespace Velviza.Gps.Strings {
    public sealed class StringVtgEventArgs : EventArgs {
        public StringVtgEventArgs(StringVtg data) {
            this.Data = data;
        }

        public StringVtg Data { get; private set; }
    }
}
