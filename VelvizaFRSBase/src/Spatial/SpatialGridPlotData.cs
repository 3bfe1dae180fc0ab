/*
 * Holds a plot's display text and style, starting with empty text and PlotStyle.Default.
 */
namespace Velviza.FRS.Base.Spatial
{
    public class SpatialGridPlotData
    {
        public SpatialGridPlotData()
        {
            Text = string.Empty;
            PlotStyle = PlotStyle.Default;
        }

        public string Text { get; set; }
        public PlotStyle PlotStyle { get; set; }
    }
}
