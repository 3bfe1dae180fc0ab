using Velviza.Frs.Database.Data;

namespace Velviza.FRS.Database.Cache
{
    /// <summary>
    /// Finds plot and sub-plot records, and creates them when a first value is saved.
    /// </summary>
    public interface IPlotRecordCreator
    {
        /// <summary>
        /// Gets the plot at a physical position, or null when it has no record.
        /// </summary>
        Plot ReadPlot(PlotPosition physical);

        int AddPlot(Plot plot);

        void UpdatePlot(Plot plot);

        /// <summary>
        /// Gets the sub-plot of a plot at a physical sub-plot position, or null when it has no record.
        /// </summary>
        SubPlot ReadSubPlot(int plotId, PlotPosition subPlot);

        int AddSubPlot(SubPlot subPlot);
    }
}
