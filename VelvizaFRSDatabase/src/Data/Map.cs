/*
 * Holds one map record with its defaults and the field sizes derived from it, plus a flat form
 * model over a map and its sub-plot layout. MapSubPlot's properties read and write through to the
 * wrapped Map and SubPlotInfo, so edits made on the model land on those objects. MapSize and
 * PlotPosition have only private setters, so each setter that changes one coordinate builds a new
 * value that keeps the other. Field width and depth stay 0 until the plot sizes are set.
 */
using System.Data.SqlTypes;
using Velviza.Frs.Database.DataCollections;

namespace Velviza.Frs.Database.Data
{
    /// <summary>
    /// The map record of a map database: layout, numbering, activation and field geometry.
    /// </summary>
    public class Map
    {
        /// <summary>
        /// Map layout type; the first three in the order of the map type combo.
        /// </summary>
        public enum MapType
        {
            Tree,
            Grid,
            LatinSquare,
            Normal,
            Horizontal,
            Z,
            Z_Tape
        }

        /// <summary>
        /// Plot numbering pattern, in the order of the layout pattern combo.
        /// </summary>
        public enum LayoutPattern
        {
            Serpentine
        }

        /// <summary>
        /// Corner and direction numbering starts from, in the order of the pattern direction combo.
        /// </summary>
        public enum PatternDirection
        {
            SouthEast
        }

        /// <summary>
        /// A new map is 0 by 0, so TotalPlots is 0. Numbering starts at range 1, row 1 and plot id
        /// 1, with every increment and the plots per rep at 1. SqlDouble.Null marks each plot size
        /// and base coordinate as not yet set.
        /// </summary>
        public Map()
        {
            Name = string.Empty;
            Description = string.Empty;
            ActivationCode = string.Empty;
            RegistrationNumber = string.Empty;
            MapSize = new MapSize(0, 0);
            StartPlotPosition = new PlotPosition(1, 1);
            RangeIncrement = 1;
            RowIncrement = 1;
            RepIncrement = 1;
            PlotIncrement = 1;
            PlotsPerRep = 1;
            StartingPlotIdentifier = 1;
            PlotWidth = SqlDouble.Null;
            PlotDepth = SqlDouble.Null;
            AlleyDepth = SqlDouble.Null;
            BaseLeftLatitude = SqlDouble.Null;
            BaseLeftLongitude = SqlDouble.Null;
            BaseRightLatitude = SqlDouble.Null;
            BaseRightLongitude = SqlDouble.Null;
            // Starts empty and unsorted with no selection; the caller fills it.
            SubMaps = new MapDataCollection<SubMap>();
        }

        public string Name { get; set; }

        public string Description { get; set; }

        public MapType Type { get; set; }

        public MapSize MapSize { get; set; }

        public PlotPosition StartPlotPosition { get; set; }

        public int RangeIncrement { get; set; }

        public int RowIncrement { get; set; }

        public int RepIncrement { get; set; }

        public int PlotIncrement { get; set; }

        public int PlotsPerRep { get; set; }

        public int StartingPlotIdentifier { get; set; }

        public LayoutPattern MapLayoutPattern { get; set; }

        public PatternDirection MapPatternDirection { get; set; }

        public string ActivationCode { get; set; }

        public string RegistrationNumber { get; set; }

        /// <summary>
        /// The sub-maps of the map, filled by the caller.
        /// </summary>
        public MapDataCollection<SubMap> SubMaps { get; set; }

        public SqlDouble PlotWidth { get; set; }

        public SqlDouble PlotDepth { get; set; }

        public SqlDouble AlleyDepth { get; set; }

        public SqlDouble BaseLeftLatitude { get; set; }

        public SqlDouble BaseLeftLongitude { get; set; }

        public SqlDouble BaseRightLatitude { get; set; }

        public SqlDouble BaseRightLongitude { get; set; }

        public int TotalPlots
        {
            // The count of grid cells, e.g. 4 ranges deep by 6 rows wide gives 24.
            get { return MapSize.RangesDeep * MapSize.RowsWide; }
        }

        /// <summary>
        /// Width of the field: the rows side by side; 0 while the plot width is not set.
        /// </summary>
        public double FieldWidth
        {
            // Rows sit side by side with no gap, e.g. plot width 1.5 and 6 rows wide gives 9.0.
            get { return PlotWidth.IsNull ? 0 : PlotWidth.Value * MapSize.RowsWide; }
        }

        /// <summary>
        /// Depth of the field: the ranges with an alley between each two; 0 while the plot depth is not set.
        /// </summary>
        public double FieldDepth
        {
            get
            {
                if (PlotDepth.IsNull)
                {
                    return 0;
                }
                // A missing alley depth counts as no alley and does not zero the whole depth.
                double alley = AlleyDepth.IsNull ? 0 : AlleyDepth.Value;
                // Gives one alley fewer than ranges, e.g. plot depth 5, 4 ranges and alley 1 give
                // 5*4 + 1*3 = 23. Max keeps a map of 0 ranges at 0 instead of giving a negative
                // alley count.
                return PlotDepth.Value * MapSize.RangesDeep + alley * System.Math.Max(0, MapSize.RangesDeep - 1);
            }
        }

        public bool HasLeftBasePoint
        {
            // A base point counts only when both of its coordinates are set; a lone latitude or
            // longitude counts as none.
            get { return !BaseLeftLatitude.IsNull && !BaseLeftLongitude.IsNull; }
        }

        public bool HasRightBasePoint
        {
            get { return !BaseRightLatitude.IsNull && !BaseRightLongitude.IsNull; }
        }
    }

    /// <summary>
    /// The add/edit map form's model: a map and its sub-plot layout.
    /// </summary>
    public class MapSubPlot
    {
        /// <summary>
        /// Passes no sub-plot layout, so ContainsSubPlots starts false.
        /// </summary>
        public MapSubPlot() : this(new Map(), null)
        {
        }

        /// <summary>
        /// A map without a sub-plot layout gets an empty one, not yet stored (id 0).
        /// </summary>
        public MapSubPlot(Map map, SubPlotInfo subPlotInfo)
        {
            Map = map;
            // After this line SubPlotInfo is never null, so the sub-plot properties below can read
            // it without a check.
            SubPlotInfo = subPlotInfo ?? new SubPlotInfo();
            ContainsSubPlots = subPlotInfo != null;
        }

        /// <summary>
        /// The setter is private, so every pass-through property below writes into the Map given to
        /// the constructor. Whoever else holds that Map sees the edits.
        /// </summary>
        public Map Map { get; private set; }

        public SubPlotInfo SubPlotInfo { get; private set; }

        public bool ContainsSubPlots { get; set; }

        public string Name
        {
            get { return Map.Name; }
            set { Map.Name = value; }
        }

        public Map.MapType Type
        {
            get { return Map.Type; }
            set { Map.Type = value; }
        }

        public int SubPlotRangesDeep
        {
            get { return SubPlotInfo.MapSize.RangesDeep; }
            // Keeps the rows wide and replaces only the ranges deep of the sub-plot size.
            set { SubPlotInfo.MapSize = new MapSize(value, SubPlotInfo.MapSize.RowsWide); }
        }

        public int SubPlotRowsWide
        {
            get { return SubPlotInfo.MapSize.RowsWide; }
            set { SubPlotInfo.MapSize = new MapSize(SubPlotInfo.MapSize.RangesDeep, value); }
        }

        public int RowsWide
        {
            get { return Map.MapSize.RowsWide; }
            // Replaces the whole MapSize, e.g. a 4 by 6 map set to 8 rows wide becomes 4 by 8. A
            // reference to the old MapSize keeps the old size.
            set { Map.MapSize = new MapSize(Map.MapSize.RangesDeep, value); }
        }

        public Map.LayoutPattern LayoutPattern
        {
            get { return Map.MapLayoutPattern; }
            set { Map.MapLayoutPattern = value; }
        }

        public Map.PatternDirection PatternDirection
        {
            get { return Map.MapPatternDirection; }
            set { Map.MapPatternDirection = value; }
        }

        public string Description
        {
            get { return Map.Description; }
            set { Map.Description = value; }
        }

        public int RangesDeep
        {
            get { return Map.MapSize.RangesDeep; }
            set { Map.MapSize = new MapSize(value, Map.MapSize.RowsWide); }
        }

        public int RangeIncrement
        {
            get { return Map.RangeIncrement; }
            set { Map.RangeIncrement = value; }
        }

        public int RowIncrement
        {
            get { return Map.RowIncrement; }
            set { Map.RowIncrement = value; }
        }

        public int StartingRange
        {
            get { return Map.StartPlotPosition.Range; }
            // Replaces the start position, e.g. (1,1) with a starting range of 3 becomes (3,1). A
            // reference to the old PlotPosition keeps the old value.
            set { Map.StartPlotPosition = new PlotPosition(value, Map.StartPlotPosition.Row); }
        }

        public int StartingRow
        {
            get { return Map.StartPlotPosition.Row; }
            set { Map.StartPlotPosition = new PlotPosition(Map.StartPlotPosition.Range, value); }
        }

        public int StartingPlotId
        {
            get { return Map.StartingPlotIdentifier; }
            set { Map.StartingPlotIdentifier = value; }
        }

        public int PlotsPerRep
        {
            get { return Map.PlotsPerRep; }
            set { Map.PlotsPerRep = value; }
        }

        public int RepIncrement
        {
            get { return Map.RepIncrement; }
            set { Map.RepIncrement = value; }
        }

        public int PlotIncrement
        {
            get { return Map.PlotIncrement; }
            set { Map.PlotIncrement = value; }
        }

        /// <summary>
        /// Sub-plot settings are written even while ContainsSubPlots is false.
        /// </summary>
        public int SubPlotRangeIncrement
        {
            get { return SubPlotInfo.RangeIncrement; }
            set { SubPlotInfo.RangeIncrement = value; }
        }

        public int SubPlotRowIncrement
        {
            get { return SubPlotInfo.RowIncrement; }
            set { SubPlotInfo.RowIncrement = value; }
        }

        public int SubPlotStartingRange
        {
            get { return SubPlotInfo.StartPlotPosition.Range; }
            // Keeps the sub-plot starting row and replaces only the range, in the same way as
            // StartingRange.
            set { SubPlotInfo.StartPlotPosition = new PlotPosition(value, SubPlotInfo.StartPlotPosition.Row); }
        }

        public int SubPlotStartingRow
        {
            get { return SubPlotInfo.StartPlotPosition.Row; }
            set { SubPlotInfo.StartPlotPosition = new PlotPosition(SubPlotInfo.StartPlotPosition.Range, value); }
        }
    }
}
