/*
 * Shows a field's plots in a SmartGrid table with one column per plot row and one grid row per
 * range, and converts between plot and grid positions through SpatialLogic. Cell text and style
 * are fetched lazily: CustomizeCell raises RetrievePlotDataEvent only for a plot whose _gridCache
 * entry is not Valid. The owner clears or fills entries with InvalidateCache, InvalidateCacheItem
 * and SetCellCacheData, then calls RedrawGrid. CreateGrid must run first, since it builds the
 * columns, rows, zoom list and cache that the other members read. Any selection is reported as
 * PlotSelected with its plot position.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Velviza.FRS.Base.GuiLogic;
using Velviza.Frs.Database.Data;
using Resco.Controls.SmartGrid;

namespace Velviza.FRS.Mobile.Controls
{
    public partial class SubMapSpatialGrid : UserControl
    {
        #region Fields

        /// <summary>
        /// Holds the zoom and cache logic and the plot-to-grid position mappings that every member
        /// relies on.
        /// </summary>
        private readonly SpatialLogic _spatialLogic;

        /// <summary>
        /// Stays false until CreateGrid has built _gridCache, so CustomizeCell reads no cache
        /// before it exists.
        /// </summary>
        private bool _cacheLoaded;

        /// <summary>
        /// Cell width and height in pixels; cells are square, and the value is normally an entry of
        /// _zoomValues.
        /// </summary>
        private int _currentZoom;

        /// <summary>
        /// Indexed [grid row][grid column], the same indices the SmartGrid cells use, not plot
        /// range and row.
        /// </summary>
        private SpatialGridCache[][] _gridCache;

        private List<int> _zoomValues;

        /// <summary>
        /// Receives the plot position of each selection, including a repeated request for the plot
        /// already selected.
        /// </summary>
        public EventHandler<PlotSelectedEventArgs> PlotSelected;

        /// <summary>
        /// Called for each cell whose cache entry is not Valid; the handler fills PlotText and
        /// PlotStyle.
        /// </summary>
        public EventHandler<RetrievePlotDataEventArgs> RetrievePlotDataEvent;

        #endregion

        #region Constructors and Destructors

        public SubMapSpatialGrid()
        {
            InitializeComponent();

            _spatialLogic = new SpatialLogic();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Columns come from numberOfRows and grid rows from numberOfRanges, so a 10-range by 4-row
        /// field makes a 4-column, 10-row table. SetZoomValues has to come first because it sets
        /// the _currentZoom used as the cell size. The cache is built inside BeginInit/EndInit, and
        /// only after EndInit does SetCurrentPlot select plot 1:1.
        /// </summary>
        public void CreateGrid(int numberOfRanges, int numberOfRows)
        {
            smartGrid.BeginInit();

            smartGrid.Columns.Clear();
            smartGrid.Rows.Clear();

            SetZoomValues(numberOfRanges, numberOfRows);

            AddColumns(numberOfRows, _currentZoom);
            AddRows(numberOfRanges, _currentZoom, numberOfRows);

            _spatialLogic.InitializeCacheArray(out _gridCache, numberOfRanges, numberOfRows);
            _cacheLoaded = true;

            smartGrid.EndInit();

            SetCurrentPlot(new PlotPosition(1, 1));
        }

        public void InvalidateCache()
        {
            // A cell whose entry is no longer Valid is fetched again through RetrievePlotDataEvent
            // the next time the grid customizes it.
            _spatialLogic.InvalidateCache(ref _gridCache);
        }

        public void InvalidateCacheItem(PlotPosition plotPosition)
        {
            // The grid's row count is passed in because turning a plot range into a grid row
            // depends on it.
            _spatialLogic.InvalidateCacheItem(plotPosition, smartGrid.Rows.Count, ref _gridCache);
        }

        public void SetCellCacheData(PlotPosition position, string text, Plot.Status status)
        {
            _spatialLogic.SetCellCacheData(position, text, status, _gridCache, smartGrid.Rows.Count);
        }

        public void RedrawGrid()
        {
            // A repaint runs CustomizeCell again, so changes made to the cache show up after this
            // call.
            smartGrid.Refresh();
        }

        public void ScrollToSelectedPlot()
        {
            if (smartGrid.SelectedCell != null)
            {
                smartGrid.EnsureVisible(smartGrid.SelectedCell.RowIndex, smartGrid.SelectedCell.ColumnIndex);
            }
        }

        public void ScrollToTop()
        {
            smartGrid.ScrollVPos = 0;
        }

        /// <summary>
        /// When the requested plot is already the active cell, activating it again would not move
        /// the selection, so PlotSelected is raised directly and listeners are still told. In every
        /// other case, including no selection or a selected header, ActivateCell moves the
        /// selection and SpatialGridSelectionChanged reports it.
        /// </summary>
        public void SetCurrentPlot(PlotPosition position)
        {
            if (position != null && smartGrid != null && smartGrid.Rows != null)
            {
                int gridColumn = _spatialLogic.PlotRowToGridColumn(position.Row);
                int gridRow = _spatialLogic.PlotRangeToGridRow(position.Range, smartGrid.Rows.Count);

                var selected = smartGrid.SelectedCell;
                if (selected != null && !selected.Header)
                {
                    int curRange = _spatialLogic.GridRowToPlotRange(selected.RowIndex, smartGrid.Rows.Count);
                    int curRow = _spatialLogic.GridColumnToPlotRow(selected.ColumnIndex);

                    var curPosition = new PlotPosition(curRange, curRow);

                    if (curPosition.Range == position.Range && curPosition.Row == position.Row)
                    {
                        if (PlotSelected != null)
                        {
                            PlotSelected(this, new PlotSelectedEventArgs(curPosition));
                        }
                    }
                    else
                    {
                        smartGrid.ActivateCell(gridRow, gridColumn);
                    }
                }
                else
                {
                    smartGrid.ActivateCell(gridRow, gridColumn);
                }
            }
        }

        public void ClearSelection()
        {
            // Activating -1, -1 leaves no cell selected; SpatialGridSelectionChanged then raises
            // nothing.
            smartGrid.ActivateCell(-1, -1);
        }

        /// <summary>
        /// Moves to the next entry of the zoom list. With a list of 20, 30 and 40 and a current
        /// size of 30, the size becomes 40, and a further ZoomIn keeps 40. If the current size is
        /// not in the list, the size stays as it is, but the selected plot is still scrolled into
        /// view.
        /// </summary>
        public void ZoomIn()
        {
            if (_zoomValues != null)
            {
                int currentIndex = _zoomValues.IndexOf(_currentZoom);
                if (currentIndex < (_zoomValues.Count - 1) && currentIndex >= 0)
                {
                    _currentZoom = _zoomValues[currentIndex + 1];
                    ResizeCells(_currentZoom);
                }
                ScrollToSelectedPlot();
            }
        }

        /// <summary>
        /// Steps back one entry of the zoom list; at the first entry the size stays, and the
        /// selected plot is still scrolled into view.
        /// </summary>
        public void ZoomOut()
        {
            if (_zoomValues != null)
            {
                int currentIndex = _zoomValues.IndexOf(_currentZoom);
                if (currentIndex <= (_zoomValues.Count - 1) && currentIndex > 0)
                {
                    _currentZoom = _zoomValues[currentIndex - 1];
                    ResizeCells(_currentZoom);
                }
                ScrollToSelectedPlot();
            }
        }
        #endregion

        #region Methods

        private void AddColumns(int numberOfColumns, int columnWidth)
        {
            for (int ii = 0; ii < numberOfColumns; ii++)
            {
                var column = new Column
                             {
                                 Width = columnWidth,
                                 CustomizeCells = true,
                                 Style = "Default",
                                 AlternatingStyle = "Default",
                                 SelectionStyle = "CurrentPlot"
                             };
                smartGrid.Columns.Add(column);
            }
        }

        private void AddRows(int numberOfRows, int rowHeight, int numberOfColumns)
        {
            for (int ii = 0; ii < numberOfRows; ii++)
            {
                // Each row is given the column count so it has one cell per column.
                var row = new Row(numberOfColumns)
                          {
                              Height = rowHeight
                          };
                smartGrid.Rows.Add(row);
            }
        }

        /// <summary>
        /// When the cache has no valid entry for a cell, the plot's text and style are fetched once
        /// and stored, so later paints read only the cache. A null text is stored as an empty
        /// string. The selected cell always takes the CurrentPlot style instead of its cached
        /// style.
        /// </summary>
        private void CustomizeCell(object sender, CustomizeCellEventArgs e)
        {
            if (!e.Cell.Header && _cacheLoaded)
            {
                int plotRow = _spatialLogic.GridColumnToPlotRow(e.Cell.ColumnIndex);
                int plotRange = _spatialLogic.GridRowToPlotRange(e.Cell.RowIndex, smartGrid.Rows.Count);
                int gridrow = e.Cell.RowIndex;
                int gridColumn = e.Cell.ColumnIndex;

                if (!_gridCache[gridrow][gridColumn].Valid && RetrievePlotDataEvent != null)
                {
                    var position = new PlotPosition(plotRange, plotRow);
                    var retrieveDataArgs = new RetrievePlotDataEventArgs(position);

                    RetrievePlotDataEvent(this, retrieveDataArgs);

                    _gridCache[gridrow][gridColumn].Text = retrieveDataArgs.PlotText ?? String.Empty;
                    _gridCache[gridrow][gridColumn].StyleId = (byte)retrieveDataArgs.PlotStyle;
                    _gridCache[gridrow][gridColumn].Valid = true;
                }
                e.Cell.Text = _gridCache[gridrow][gridColumn].Text;
                e.Cell.Style = e.Cell.Selected
                                   ? GetStyle(SpatialLogic.PlotStyle.Selected)
                                   : GetStyle(_gridCache[gridrow][gridColumn].StyleId);
            }
        }

        /// <summary>
        /// Maps a plot style to one of the named styles set up in InitializeComponent; any other
        /// value gets Default.
        /// </summary>
        private Style GetStyle(SpatialLogic.PlotStyle style)
        {
      switch (style)      
      {
        case SpatialLogic.PlotStyle.Selected:
          return smartGrid.Styles["CurrentPlot"];
        case SpatialLogic.PlotStyle.Traits:
          return smartGrid.Styles["Text"];
        case SpatialLogic.PlotStyle.Inactive:
          return smartGrid.Styles["Filler"];
        case SpatialLogic.PlotStyle.NonActive:
          return smartGrid.Styles["NonActive"];
        case SpatialLogic.PlotStyle.OutOfSubMap:
          return smartGrid.Styles["OutOfSubMap"];
        default:
          return smartGrid.Styles["Default"];
      }      
        }

        /// <summary>
        /// Same mapping for a style held in the cache as a number.
        /// </summary>
        private Style GetStyle(int style)
        {
          switch (style)      
          {
            case (int)SpatialLogic.PlotStyle.Selected:
              return smartGrid.Styles["CurrentPlot"];
            case (int)SpatialLogic.PlotStyle.Traits:
              return smartGrid.Styles["Text"];
            case (int)SpatialLogic.PlotStyle.Inactive:
              return smartGrid.Styles["Filler"];
            case (int)SpatialLogic.PlotStyle.NonActive:
              return smartGrid.Styles["NonActive"];
            case (int)SpatialLogic.PlotStyle.OutOfSubMap:
              return smartGrid.Styles["OutOfSubMap"];
            default:
              return smartGrid.Styles["Default"];
          }      
        }


        /// <summary>
        /// Every column and row gets the same size inside BeginInit/EndInit, so the cells stay
        /// square.
        /// </summary>
        private void ResizeCells(int size)
        {
            smartGrid.BeginInit();
            for (int i = 0; i < smartGrid.Columns.Count; i++)
            {
                smartGrid.Columns[i].Width = size;
            }
            smartGrid.Rows.SetHeight(size);
            smartGrid.EndInit();
        }

        private void SetZoomValues(int ranges, int rows)
        {
            // SpatialLogic picks the zoom list and the start size from the field's dimensions and
            // the grid's pixel size.
            _spatialLogic.SetZoomValues(ranges, rows, smartGrid.Width, smartGrid.Height, out _zoomValues, out _currentZoom);

            if (FrsMobile.IsInVgaMode(CurrentAutoScaleDimensions))
            {
                // On VGA the start size and the zoom list are doubled, for example 20 becomes 40,
                // so the start size is still found in the list.
                _currentZoom *= 2;
                _zoomValues = _zoomValues.ConvertAll(zoom => zoom * 2);
            }
        }

        #endregion

        /// <summary>
        /// Focusing the grid lets its key navigation take the keys; the click is then raised as
        /// this control's own Click.
        /// </summary>
        private void GridClick(object sender, EventArgs e)
        {
            smartGrid.Focus();
            OnClick(e);
        }

        /// <summary>
        /// The cell being left gets its cached style back, and the cell being entered gets the
        /// CurrentPlot style; an index of -1 means there is no such cell.
        /// </summary>
        private void smartGrid_SelectionChanging(object sender, Resco.Controls.SmartGrid.SelectionChangingEventArgs e)
        {
            if (e.OldActiveColumnIndex != -1 && e.OldActiveRowIndex != -1)
            {
                smartGrid.Cells[e.OldActiveRowIndex, e.OldActiveColumnIndex].Style = GetStyle(_gridCache[e.OldActiveRowIndex][e.OldActiveColumnIndex].StyleId); 
            }
            if (e.NewActiveColumnIndex != -1 && e.NewActiveRowIndex != -1)
            {
                smartGrid.Cells[e.NewActiveRowIndex, e.NewActiveColumnIndex].Style = GetStyle(SpatialLogic.PlotStyle.Selected);
            }
        }

        /// <summary>
        /// Turns the selected grid cell back into a plot range and row; nothing is raised when no
        /// cell is selected.
        /// </summary>
        private void SpatialGridSelectionChanged(object sender, EventArgs e)
        {
            if (PlotSelected != null)
            {
                var selected = smartGrid.SelectedCell;
                if (selected != null && selected.RowIndex >= 0 && selected.ColumnIndex >= 0)
                {
                    int range = _spatialLogic.GridRowToPlotRange(selected.RowIndex, smartGrid.Rows.Count);
                    int row = _spatialLogic.GridColumnToPlotRow(selected.ColumnIndex);
                    var position = new PlotPosition(range, row);
                    PlotSelected(this, new PlotSelectedEventArgs(position));
                }
            }
        }
    }
}
