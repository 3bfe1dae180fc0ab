/*
 * Event data holding one PlotPosition, set in the constructor and read-only to outside code.
 */
using System;
using Velviza.Frs.Database.Data;

namespace Velviza.FRS.Mobile
{
    public class PlotSelectedEventArgs : EventArgs
    {
        public PlotSelectedEventArgs(PlotPosition position)
        {
            PlotPosition = position;
        }

        public PlotPosition PlotPosition { get; private set; }
    }
}
