/*
 * Carries the plot position being asked about, plus a SpatialGridPlotData preset to the default
 * style and empty text whose properties a handler can overwrite to answer the request.
 */
using System;
using Velviza.Frs.Database.Data;

namespace Velviza.FRS.Base.Spatial
{
    public class RequestDataEventArgs : EventArgs
    {
        public RequestDataEventArgs(PlotPosition plotPosition)
        {
            PlotPosition = plotPosition;
            PlotData = new SpatialGridPlotData {PlotStyle = PlotStyle.Default, Text = string.Empty};
        }


        public PlotPosition PlotPosition { get; private set; }

        public SpatialGridPlotData PlotData { get; private set; }
    }
}
