/*
 * Event data that hands a handler a fixed plot position and lets it fill in the text and style
 * used to draw that plot.
 */
using System;
using static Velviza.FRS.Base.GuiLogic.SpatialLogic;
using Velviza.Frs.Database.Data;

namespace Velviza.FRS.Mobile
{
    public class RetrievePlotDataEventArgs : EventArgs
    {
        public RetrievePlotDataEventArgs(PlotPosition plot)
        {
            this.PlotPosition = plot;
        }

        public PlotPosition PlotPosition { get; private set; }

        public string PlotText { get; set; }

        public PlotStyle PlotStyle { get; set; }
    }
}
