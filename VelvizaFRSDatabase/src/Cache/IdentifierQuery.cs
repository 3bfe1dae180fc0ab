/*
 * Holds the plot and sub-plot positions, identifier id and type that select one identifier value;
 * all four are set by the constructor and cannot be set from outside the class.
 */
using Velviza.Frs.Database.Data;

namespace Velviza.FRS.Database.Cache
{
    /// <summary>
    /// The key of one identifier value.
    /// </summary>
    public class IdentifierQuery
    {
        public IdentifierQuery(PlotPosition plot, PlotPosition subPlot, int identifierId, Identifier.IdentifierType type)
        {
            PlotPosition = plot;
            SubPlotPosition = subPlot;
            IdentifierId = identifierId;
            Type = type;
        }

        public PlotPosition PlotPosition { get; private set; }

        public PlotPosition SubPlotPosition { get; private set; }

        public int IdentifierId { get; private set; }

        public Identifier.IdentifierType Type { get; private set; }
    }
}
