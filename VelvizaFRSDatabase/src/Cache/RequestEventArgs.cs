using System;
using Velviza.Frs.Database.Data;

namespace Velviza.FRS.Database.Cache
{
    /// <summary>
    /// Asks the handler for the display text of a trait value.
    /// </summary>
    public class TraitDataRequestEventArgs : EventArgs
    {
        public TraitDataRequestEventArgs(PlotPosition plot, PlotPosition subPlot, MapTraitTemplateInfo trait)
        {
            PlotPosition = plot;
            SubPlotPosition = subPlot;
            Trait = trait;
        }

        public PlotPosition PlotPosition { get; private set; }

        public PlotPosition SubPlotPosition { get; private set; }

        public MapTraitTemplateInfo Trait { get; private set; }

        public string TraitDataString { get; set; }
    }

    /// <summary>
    /// Asks the handler for the display text of an identifier value.
    /// </summary>
    public class IdentifierDataRequestEventArgs : EventArgs
    {
        public IdentifierDataRequestEventArgs(PlotPosition plot, PlotPosition subPlot, Identifier identifier)
        {
            PlotPosition = plot;
            SubPlotPosition = subPlot;
            Identifier = identifier;
        }

        public PlotPosition PlotPosition { get; private set; }

        public PlotPosition SubPlotPosition { get; private set; }

        public Identifier Identifier { get; private set; }

        public string IdentifierDataString { get; set; }
    }

    /// <summary>
    /// Asks the handler for the status of a plot.
    /// </summary>
    public class PlotStatusRequestEventArgs : EventArgs
    {
        public PlotStatusRequestEventArgs(PlotPosition plotPosition)
        {
            PlotPosition = plotPosition;
        }

        public PlotPosition PlotPosition { get; private set; }

        public bool HasData { get; set; }

        public Plot.Status PlotStatus { get; set; }

        public bool OutOfSubMap { get; set; }
    }

    /// <summary>
    /// Asks the handler for the label of a plot.
    /// </summary>
    public class PlotDisplayPositionRequestEventArgs : EventArgs
    {
        public PlotDisplayPositionRequestEventArgs(PlotPosition physicalPosition)
        {
            PhysicalPosition = physicalPosition;
        }

        public PlotPosition PhysicalPosition { get; private set; }

        public string DisplayPositionString { get; set; }
    }
}
