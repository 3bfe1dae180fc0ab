using Velviza.Frs.Database.Data;

namespace Velviza.FRS.Database.Cache
{
    /// <summary>
    /// Converts between physical plot positions (1-based places in the map's grid), display
    /// positions (the numbers the map's start position and increments give them) and standard
    /// plot ids (plots numbered through the map's layout, rep by rep).
    /// </summary>
    public class PlotPositionCalculator
    {
        private readonly Map _map;
        private readonly SubPlotInfo _subPlotInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="PlotPositionCalculator"/> class.
        /// </summary>
        /// <param name="map">The map.</param>
        /// <param name="subPlotInfo">The sub-plot layout, or null when the map has none.</param>
        public PlotPositionCalculator(Map map, SubPlotInfo subPlotInfo)
        {
            _map = map;
            _subPlotInfo = subPlotInfo;
        }

        /// <summary>
        /// Display = start + (physical - 1) * increment, for range and row separately.
        /// </summary>
        public PlotPosition GetPlotDisplayPosition(PlotPosition plotPosition)
        {
            return new PlotPosition(_map.StartPlotPosition.Range + (plotPosition.Range - 1) * _map.RangeIncrement,
                                    _map.StartPlotPosition.Row + (plotPosition.Row - 1) * _map.RowIncrement);
        }

        public PlotPosition GetPlotPhysicalPosition(PlotPosition display)
        {
            return new PlotPosition((display.Range - _map.StartPlotPosition.Range) / _map.RangeIncrement + 1,
                                    (display.Row - _map.StartPlotPosition.Row) / _map.RowIncrement + 1);
        }

        /// <summary>
        /// Gets the physical position of a standard plot id, or PlotPosition.Empty when no plot of
        /// the map has that id.
        /// </summary>
        public PlotPosition GetPlotPhysicalPosition(int standardPlotId)
        {
            int offset = standardPlotId - _map.StartingPlotIdentifier;
            int rep = offset / _map.RepIncrement;
            int remainder = offset - rep * _map.RepIncrement;
            int plotInRep = remainder / _map.PlotIncrement;
            if (offset < 0 || remainder % _map.PlotIncrement != 0 || plotInRep >= _map.PlotsPerRep)
            {
                return PlotPosition.Empty;
            }
            int index = rep * _map.PlotsPerRep + plotInRep;
            int rowsWide = _map.MapSize.RowsWide;
            int range = index / rowsWide + 1;
            if (range > _map.MapSize.RangesDeep)
            {
                return PlotPosition.Empty;
            }
            int step = index % rowsWide;
            return new PlotPosition(range, IsReversed(range) ? rowsWide - step : step + 1);
        }

        /// <summary>
        /// Plots are numbered range by range along the rows (every other range backwards in a
        /// serpentine layout); each rep of PlotsPerRep plots starts RepIncrement on from the last.
        /// </summary>
        public int GetStandardPlotId(PlotPosition physical)
        {
            int rowsWide = _map.MapSize.RowsWide;
            int step = IsReversed(physical.Range) ? rowsWide - physical.Row : physical.Row - 1;
            int index = (physical.Range - 1) * rowsWide + step;
            return _map.StartingPlotIdentifier + index / _map.PlotsPerRep * _map.RepIncrement
                   + index % _map.PlotsPerRep * _map.PlotIncrement;
        }

        /// <summary>
        /// Gets the display position of a sub-plot inside its plot (the position itself when the
        /// map has no sub-plot layout).
        /// </summary>
        internal PlotPosition GetSubPlotDisplayPosition(PlotPosition physical)
        {
            if (_subPlotInfo == null)
            {
                return physical;
            }
            return new PlotPosition(_subPlotInfo.StartPlotPosition.Range + (physical.Range - 1) * _subPlotInfo.RangeIncrement,
                                    _subPlotInfo.StartPlotPosition.Row + (physical.Row - 1) * _subPlotInfo.RowIncrement);
        }

        private bool IsReversed(int range)
        {
            return _map.MapLayoutPattern == Map.LayoutPattern.Serpentine && range % 2 == 0;
        }
    }
}
