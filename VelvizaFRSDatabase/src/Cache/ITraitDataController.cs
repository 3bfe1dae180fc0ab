using Velviza.Frs.Database.Data;

namespace Velviza.FRS.Database.Cache
{
    /// <summary>
    /// Reads and writes trait values of plots and sub-plots (sub-plot id 0 at plot level); a value
    /// is kept per trait and repetition.
    /// </summary>
    public interface ITraitDataController
    {
        /// <summary>
        /// Gets the stored value (int, double, DateTime or string), or null when there is none.
        /// </summary>
        object ReadTraitValue(int plotId, int subPlotId, MapTraitTemplateInfo trait);

        void SaveTraitValue(int plotId, int subPlotId, TraitSaveData data);

        bool RemoveTraitValue(int plotId, int subPlotId, MapTraitTemplateInfo trait);

        /// <summary>
        /// Tells whether the plot has trait values: at plot level, or in any of its sub-plots in sub-plot mode.
        /// </summary>
        bool HasTraitData(int plotId, bool subPlotMode);
    }
}
