/*
 * Supports a grid view of plots with three pieces: a jagged cache of cell text, style and
 * validity; conversions between plot positions and grid cells; and a list of zoom sizes for the
 * view. Plot ranges map to grid rows counted from the bottom, and plot rows map to zero-based grid
 * columns, so the cache is indexed by grid row, then grid column. Callers build the cache once,
 * fill cells with SetCellCacheData, and mark single cells or the whole cache invalid when they
 * must be redrawn.
 */
using System;
using System.Collections.Generic;
using Velviza.Frs.Database.Data;

namespace Velviza.FRS.Base.GuiLogic
{
   
    public class SpatialLogic
    {

        #region Constants (2) 

        /// <summary>
        /// Smallest zoom size allowed; ZoomChangeValue is the step between the offered sizes.
        /// </summary>
        private const int SmallestSize = 35;
        private const int ZoomChangeValue = 10;

        #endregion Constants 

        #region Enums (1) 

        public enum PlotStyle 
        {
            Default,
            Filler,
            Data,
            CurrentPlot,    
            OutOfSubMap,
            NonActive,
            // The names the sub-map grid uses for the same styles.
            Selected = CurrentPlot,
            Traits = Data,
            Inactive = Filler
        }

        #endregion Enums 
        #region Fields (1) 

        readonly Identifier _rangeRowIdentifier;

        #endregion Fields 

        #region Constructors (1) 

        public SpatialLogic()
        {
            _rangeRowIdentifier = new Identifier {DatabaseId = 1, Name = "Range", DisplayName = "Range", SortOrder = 1, Type = Identifier.IdentifierType.Text};
        }

        #endregion Constructors 

        #region Methods (9) 

        // Public Methods (9) 

        public void InitializeCacheArray(out SpatialGridCache[][] gridCache, int numRanges, int numRows)
        {
            // There is one outer array per range, each holding numRows cells, and every cell
            // starts with empty text, style 0 and Valid false.
            gridCache = new SpatialGridCache[numRanges][];
            for (int i = 0; i < gridCache.Length; i++)
            {
                gridCache[i] = new SpatialGridCache[numRows];
                for (int j = 0; j < numRows; j++)
                {
                    gridCache[i][j] = new SpatialGridCache {Text = string.Empty, Valid = false, StyleId = 0};
                }
            }
        }

        public void InvalidateCache(ref SpatialGridCache[][] gridCache)
        {           
            for (int i = 0; i < gridCache.Length; i++ )
            {
                for (int j = 0; j < gridCache[i].Length; j++)
                {
                   gridCache[i][j].Valid = false;
                }
            }
        }

        public void InvalidateCacheItem(PlotPosition plotPosition, int rowCount, ref SpatialGridCache[][] gridCache)
        {
            int column = PlotRowToGridColumn(plotPosition.Row);
            int row = PlotRangeToGridRow( plotPosition.Range, rowCount);
            gridCache[row][column].Valid = false;
        }

        public void SetCellCacheData(PlotPosition position, string text, Plot.Status status, SpatialGridCache[][] gridCache, int rowCount)
        {
            int styleId;
            // Plot statuses map to styles as follows: Data to Default, Unvisited to Filler,
            // NonActive to NonActive, and anything else to Default; the style number is stored as
            // a byte.
            switch (status)
            {
                case Plot.Status.Data:
                    styleId = (int)PlotStyle.Default;
                    break;
                case Plot.Status.Unvisited:
                    styleId = (int)PlotStyle.Filler;
                    break;
                case Plot.Status.NonActive:
                    styleId = (int)PlotStyle.NonActive;
                    break;
                default:
                    styleId = (int)PlotStyle.Default;
                    break;
            }
            int column = PlotRowToGridColumn(position.Row);
            int row = PlotRangeToGridRow(position.Range, rowCount);
            gridCache[row][column].Text = text;
            gridCache[row][column].StyleId = (byte) styleId;
            gridCache[row][column].Valid = true;
        }

        public void SetZoomValues(int ranges, int rows, int gridWidth, int gridHeight,
                                     out List<int> zoomValues, out int currentZoom)
        {

            // rows and ranges must be non-zero, or the division throws. Zoom is the smaller of the
            // cell width and height that fit the whole grid, raised to at least 35.
            int columnSize = gridWidth/rows;
            int rowSize = gridHeight/ranges;
            int zoom = rowSize >= columnSize ? columnSize : rowSize;

            zoom = zoom < SmallestSize ? SmallestSize : zoom;

            int maximumSize = gridHeight >= gridWidth ? gridWidth : gridHeight;

            zoomValues = new List<int>();
            bool autoZoomAlreadyAdded = false;
            // When zoom is clamped to 35 it already equals the first step, so it is not inserted a
            // second time.
            if (zoom == SmallestSize)
            {
                autoZoomAlreadyAdded = true;
            }
            // Example: a 400 by 300 grid with 8 rows and 6 ranges gives zoom 50 and maximum 300;
            // the list is 35, 45, 50, 55 and so on up to 295, then 300, with 50 as the current
            // zoom.
            for (int i = SmallestSize; i < maximumSize; i += ZoomChangeValue)
            {
                if (zoom < i && !autoZoomAlreadyAdded)
                {
                    zoomValues.Add(zoom);
                    autoZoomAlreadyAdded = true;
                }
                zoomValues.Add(i);
            }

            zoomValues.Add(maximumSize);
            currentZoom = zoom;
        }

        public int GridColumnToPlotRow(int column)
        {
            return column + 1;
        }

        public int GridRowToPlotRange(int gridRow, int totalRows)
        {
            return totalRows - gridRow;
        }

        public int PlotRangeToGridRow(int range, int totalRows)
        {
            // Range 1 lands on the last grid row, so with 10 rows range 1 is grid row 9 and range
            // 10 is row 0; GridRowToPlotRange reverses this.
            return totalRows - range;
        }

        public int PlotRowToGridColumn(int row)
        {
            // Plot rows start at 1 and grid columns at 0.
            return row - 1;
        }
        #endregion Methods 
    }    
}
