using Velviza.Frs.Database.Data;

namespace Velviza.FRS.Database.Cache
{
    /// <summary>
    /// The key of one trait value: plot, sub-plot (PlotPosition.Empty at plot level) and trait with its repetition.
    /// </summary>
    public class TraitQuery
    {
        public TraitQuery(PlotPosition plot, PlotPosition subPlot, MapTraitTemplateInfo trait)
        {
            PlotPosition = plot;
            SubPlotPosition = subPlot;
            Trait = trait;
        }

        public PlotPosition PlotPosition { get; private set; }

        public PlotPosition SubPlotPosition { get; private set; }

        public MapTraitTemplateInfo Trait { get; private set; }
    }
}
