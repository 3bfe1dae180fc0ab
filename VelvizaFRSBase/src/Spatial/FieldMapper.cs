using System;
using System.Drawing;
using Velviza.Frs.Database.Data;

namespace Velviza.FRS.Base.Spatial
{
    /// <summary>
    /// Handles all mapping activities that occur in a field grid.
    /// </summary>
    public class FieldMapper : IDisposable
    {
        #region Fields

        #region Private

        private readonly FieldMapperCalculator _calculator;
        private readonly object _currentPositionPadlock;

        private readonly double _fieldDepth; // Feet
        private readonly double _fieldWidth; // Feet
        private readonly double _plotDepth; // feet
        private readonly PlotDrawer _plotDrawer;
        private readonly PlotLabeler _plotLabeler;
        private readonly double _plotWidth; // feet
        private readonly MapSize _sizeOfMap;
        private readonly Zoom _zoom;

        private Point _baseLeft;

        private bool _isDisposed;
        private int _maxLeftBaseX;
        private int _maxLeftBaseY;
        private int _minLeftBaseX;
        private int _minLeftBaseY;
        private PlotPosition _selectedPlot;

        #endregion Private

        #endregion Fields

        #region Constructors

        public FieldMapper(int mapWidth, int mapHeight, int resolutionMultiplier, MapSize sizeOfMap,
                           double plotWidth, double plotDepth, double fieldWidth, double fieldDepth)
        {
            _sizeOfMap = sizeOfMap;

            _plotWidth = plotWidth;
            _plotDepth = plotDepth;
            _fieldWidth = fieldWidth;
            _fieldDepth = fieldDepth;

            _currentPositionPadlock = new object();

            _plotDrawer = new PlotDrawer();
            _plotLabeler = new PlotLabeler();

            _calculator = new FieldMapperCalculator(resolutionMultiplier);
            _zoom = new Zoom();
            _zoom.ZoomChanged += HandleZoomChanged;

            SetMapSize(mapWidth, mapHeight);
            // The field's bottom-left corner starts at the map's bottom-left corner.
            _baseLeft = new Point(0, mapHeight);
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// Called when the map is invalid.
        /// </summary>
        public EventHandler<MapInvalidatedEventArgs> MapInvalidated { get; set; }

        /// <summary>
        /// Occurs when the Plot Data is needed.
        /// </summary>
        public event EventHandler<RequestDataEventArgs> RequestData;

        /// <summary>
        /// Occurs when the selected plot changed.
        /// </summary>
        public EventHandler<EventArgs> SelectedPlotChanged { get; set; }

        #endregion Events

        #region Properties

        /// <summary>
        /// Indicates if the map is zoomed to its maximum zoom value.
        /// </summary>
        public bool AtMaximumZoom
        {
            get
            {
                return _zoom.CurrentZoom == _zoom.MaximumZoom;
            }
        }

        /// <summary>
        /// Gets or sets the current identifier.
        /// </summary>
        public object CurrentIdentifer { get; set; }

        /// <summary>
        /// Gets the center of the current map field, which are the X and Y coordinates to keep the plot centered.
        /// </summary>
        public Point MapCenter { get; private set; }

        /// <summary>
        /// Gets the map height, in pixels.
        /// </summary>
        public int MapHeight { get; private set; }

        /// <summary>
        /// Gets the map width, in pixels.
        /// </summary>
        public int MapWidth { get; private set; }

        /// <summary>
        /// Denotes the current selected plot
        /// </summary>
        public PlotPosition SelectedPlot
        {
            get { return _selectedPlot; }
            private set
            {
                // SelectedPlotChanged is raised on every assignment, including null and a value
                // equal to the current one.
                _selectedPlot = value;
                if (SelectedPlotChanged != null)
                {
                    SelectedPlotChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether [automatic zoom].
        /// </summary>
        /// <value><c>true</c> if [automatic zoom]; otherwise, <c>false</c>.</value>
        public bool AutoZoom { get; private set; }

        #endregion Properties

        #region Internal Properties

        /// <summary>
        /// Gets a value indicating whether [in whole plot view].
        /// </summary>
        public bool AtExtent
        {
            get { return _zoom != null && _zoom.AtExtent; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has a selection.
        /// </summary>
        /// <value><c>true</c> if this instance has a selection; otherwise, <c>false</c>.</value>
        public bool HasSelection
        {
            get { return SelectedPlot != null; }
        }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Finalizes an instance of the <see cref="FieldMapper"/> class.
        /// </summary>
        ~FieldMapper()
        {
            // Finalizer calls Dispose(false)
            Dispose(false);
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="FieldMapper"/> is reclaimed by garbage collection.
        /// </summary>
        /// <param name="disposing">
        /// The disposing.
        /// </param>
        private void Dispose(bool disposing)
        {
            if (_plotLabeler != null)
            {
                _plotLabeler.Dispose();
            }

            if (_plotDrawer != null)
            {
                _plotDrawer.Dispose();
            }

            _isDisposed = true;
        }

        /// <summary>
        /// Calculates the zoom and pan boundaries.
        /// </summary>
        private void CalculateZoomAndPanBoundaries()
        {
            const int padding = 5;
            _maxLeftBaseX = padding; // max left
            // The X limits keep the field's left edge within 5 px of the map's left edge and its
            // right edge within 5 px of the map's right edge. Example: map 800 wide, field 2000
            // wide gives a base X range of -1205 to 5.
            _minLeftBaseX = MapWidth - _calculator.FieldPixelWidth - padding; // max right
            // The Y limits keep the field's top edge at least 5 px below the map top and its
            // bottom edge 5 px above the map bottom. Example: map height 600, field height 1000
            // gives max 5 + 600 + 400 = 1005, so the top edge sits at 1005 - 1000 = 5.
            _maxLeftBaseY = padding + MapHeight +
                            Math.Abs(MapHeight - _calculator.FieldPixelHeight); // max top
            _minLeftBaseY = MapHeight - padding; // max bottom

            // A field narrower than the map may only move its base X between 0 and 5, so it stays
            // at the left edge rather than being centred.
            if (_calculator.FieldPixelWidth < MapWidth)
            {
                // max left
                _minLeftBaseX = 0;
            }

            // A field shorter than the map has its base Y fixed at MapHeight - 5, so vertical
            // panning has no effect.
            if (_calculator.FieldPixelHeight < MapHeight)
            {
                _maxLeftBaseY = _minLeftBaseY;
            }
        }

        /// <summary>
        /// Handles the zoom changed event.
        /// </summary>
        /// <param name="sender">
        /// The object that sent the event.
        /// </param>
        /// <param name="e">
        /// The event args.
        /// </param>
        private void HandleZoomChanged(object sender, ZoomChangedEventArgs e)
        {
            // Plot pixel sizes and drawing buffers must be updated before repositioning, because
            // the pan that follows clamps against the new field size.
            _calculator.UpdatePlotPixelWidthByZoom(_zoom.XAxisZoom, _plotWidth, _sizeOfMap.RowsWide);
            _calculator.UpdatePlotPixelHeightByZoom(_zoom.YAxisZoom, _plotDepth, _sizeOfMap.RangesDeep);

            _plotDrawer.RefillBuffers(_calculator.PlotPixelWidth, _calculator.PlotPixelHeight);
            lock (_currentPositionPadlock)
            {
                // If neither ZoomingIn nor ZoomingOut is set, plot sizes and buffers are still
                // updated, but the base point is not moved and no redraw is requested here.
                if (e.ZoomingIn)
                {
                    // Zooming in
                    double xOffsetByZoom = (_baseLeft.X - MapCenter.X) / e.PreviousZoom;
                    double yOffsetByZoom = (_baseLeft.Y - MapCenter.Y) / e.PreviousZoom;
                    int newBaseX = MapCenter.X + (int) (xOffsetByZoom*_zoom.CurrentZoom + 0.5);
                    int newBaseY = MapCenter.Y + (int) (yOffsetByZoom*_zoom.CurrentZoom + 0.5);
                    PanLeftBasePoint(new Point(newBaseX, newBaseY));
                }
                else if (e.ZoomingOut)
                {
                    // Zooming out
                    double xOffsetByZoom = (_baseLeft.X - MapCenter.X) / e.PreviousZoom;
                    double yOffsetByZoom = (_baseLeft.Y - MapCenter.Y) / e.PreviousZoom;
                    int newBaseX = MapCenter.X + (int) (xOffsetByZoom*_zoom.CurrentZoom + 0.5);
                    int newBaseY = MapCenter.Y + (int) (yOffsetByZoom*_zoom.CurrentZoom + 0.5);
                    PanLeftBasePoint(new Point(newBaseX, newBaseY));
                }
            }
        }

        /// <summary>
        /// Pans the left base point.
        /// </summary>
        /// <param name="screenLocation">The screen location.</param>
        private void PanLeftBasePoint(Point screenLocation)
        {
            // The limits must be recomputed before clamping because a zoom change alters the
            // field's pixel size. Stale limits would let the field drift off screen or block valid
            // pans.
            CalculateZoomAndPanBoundaries();

            bool xOutOfBounds = false;
            bool yOutOfBounds = false;
            int xOut = 0;
            int yOut = 0;

            // Boundary conditions
            if (screenLocation.X > _maxLeftBaseX)
            {
                xOut = _maxLeftBaseX;
                xOutOfBounds = true;
            }

            if (screenLocation.X < _minLeftBaseX)
            {
                xOut = _minLeftBaseX;
                xOutOfBounds = true;
            }

            if (screenLocation.Y > _maxLeftBaseY)
            {
                yOut = _maxLeftBaseY;
                yOutOfBounds = true;
            }

            if (screenLocation.Y < _minLeftBaseY)
            {
                yOut = _minLeftBaseY;
                yOutOfBounds = true;
            }

            if (xOutOfBounds)
            {
                if (yOutOfBounds)
                {
                    screenLocation = new Point(xOut, yOut);
                }
            }

            if (xOutOfBounds)
            {
                screenLocation = new Point(xOut, screenLocation.Y);
            }

            if (yOutOfBounds)
            {
                screenLocation = new Point(screenLocation.X, yOut);
            }

            // _baseLeft is the screen point of the field's bottom-left corner. Ranges are drawn
            // upward from it and rows to the right.
            _baseLeft = screenLocation;
            // At extent only the field outline is drawn and taps select nothing, so the visible
            // plot range is left as it was.
            if (!AtExtent)
            {
                _calculator.UpdateMinimumPlotVisible(_baseLeft, MapHeight);
                _calculator.UpdateMaximumPlotVisible(_baseLeft, MapWidth, _sizeOfMap.RangesDeep, _sizeOfMap.RowsWide);
            }
            RedrawMap();
        }

        #endregion Private Methods

        #region Internal Methods

        /// <summary>
        /// Draws the field map.
        /// </summary>
        /// <param name="graphics">The graphics.</param>
        public void DrawFieldMap(Graphics graphics)
        {
            graphics.Clear(Color.White);
            DrawPlots(graphics);
        }

        /// <summary>
        /// Sets the size of the map.
        /// </summary>
        /// <param name="mapWidth">Width of the map.</param>
        /// <param name="mapHeight">Height of the map.</param>
        public void SetMapSize(int mapWidth, int mapHeight)
        {
            MapWidth = mapWidth;
            MapHeight = mapHeight;
            // Integer division means an odd size rounds the centre down. Example: 801 x 601 gives
            // (400, 300).
            MapCenter = new Point(MapWidth/2, MapHeight/2);

            if (_calculator == null)
            {
                return;
            }

            // In the constructor this runs before _baseLeft is assigned, so the visible range is
            // computed from (0, 0).
            _calculator.UpdateMinimumPlotVisible(_baseLeft, MapHeight);
            _calculator.UpdateMaximumPlotVisible(_baseLeft, MapWidth, _sizeOfMap.RangesDeep, _sizeOfMap.RowsWide);
            CalculateZoomAndPanBoundaries();
        }

        /// <summary>
        /// Creates the grid.
        /// </summary>
        public void CreateGrid()
        {
            // Plot pixel sizes and buffers are set for zoom 5 before the zoom limits and visible
            // range are derived from the calculator.
            _zoom.SetZoom(5);
            _calculator.UpdatePlotPixelHeightByZoom(5, _plotDepth, _sizeOfMap.RangesDeep);
            _calculator.UpdatePlotPixelWidthByZoom(5, _plotWidth, _sizeOfMap.RowsWide);
            _plotDrawer.RefillBuffers(_calculator.PlotPixelWidth, _calculator.PlotPixelHeight);

            _zoom.MinimumZoom = _calculator.GetMapMinimumZoomValue(_plotDepth, _plotWidth);
            _zoom.MaximumZoom = _calculator.GetMapMaximumZoomValue(_plotDepth, _plotWidth);

            _calculator.UpdateMinimumPlotVisible(_baseLeft, MapHeight);
            _calculator.UpdateMaximumPlotVisible(_baseLeft, MapWidth, _sizeOfMap.RangesDeep, _sizeOfMap.RowsWide);

            CalculateZoomAndPanBoundaries();
            RedrawMap();
        }

        /// <summary>
        /// Redraws the map.
        /// </summary>
        public void RedrawMap()
        {
            if (MapInvalidated != null)
            {
                MapInvalidated(this, new MapInvalidatedEventArgs(new Rectangle(0, 0, MapWidth, MapHeight)));
            }
        }

        /// <summary>
        /// Selects the plot.
        /// </summary>
        /// <param name="tapPoint">The tap point.</param>
        public PlotPosition SelectPlot(Point tapPoint)
        {
            // Returns null at extent or before a visible range exists. Only plots currently in
            // view can be hit.
            if (_calculator.MinimumPlotVisible == null || _calculator.MaximumPlotVisible == null || _zoom.AtExtent)
            {
                return null;
            }

            for (int r = _calculator.MinimumPlotVisible.Range; r <= _calculator.MaximumPlotVisible.Range; r++)
            {
                for (int w = _calculator.MinimumPlotVisible.Row; w <= _calculator.MaximumPlotVisible.Row; w++)
                {
                    Point plotPoint = _calculator.GetTopLeftScreenCoordinateForPlot(_baseLeft, r, w);
                    // Both edges are inclusive, so a tap on a border between plots selects the
                    // first match in loop order: lower range first, then lower row.
                    if (tapPoint.X >= plotPoint.X && tapPoint.X <= plotPoint.X + _calculator.PlotPixelWidth
                        && tapPoint.Y <= plotPoint.Y + _calculator.PlotPixelHeight && tapPoint.Y >= plotPoint.Y)
                    {
                        SelectedPlot = new PlotPosition(r, w);
                        RedrawMap();
                        return SelectedPlot;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Selects the plot.
        /// </summary>
        /// <param name="position">The position.</param>
        public void SelectPlot(PlotPosition position)
        {
            // Takes the position as given, including null, and requests a redraw of the whole map.
            SelectedPlot = position;
            RedrawMap();
        }

        /// <summary>
        /// Clear the selected plot.
        /// </summary>
        public void ClearSelectedPlot()
        {
            if (SelectedPlot != null)
            {
                if (MapInvalidated != null)
                {
                    // Just invalidate the plot that had been highlighted.  
                    // No need to redraw the entire map.
                    Point plotPoint =
                        _calculator.GetTopLeftScreenCoordinateForPlot(_baseLeft, SelectedPlot.Range, SelectedPlot.Row);
                    var invalidRect = new Rectangle(plotPoint.X, plotPoint.Y, _calculator.PlotPixelWidth,
                                                    _calculator.PlotPixelHeight);
                    MapInvalidated(this, new MapInvalidatedEventArgs(invalidRect));
                }

                // Clearing raises SelectedPlotChanged after the invalidation above. If there is no
                // MapInvalidated handler, the selection is still cleared.
                SelectedPlot = null;
            }
        }

        #region Zooming and Panning

        /// <summary>
        /// Pans the up.
        /// </summary>
        /// <param name="pixels">The pixels.</param>
        public void PanUp(int pixels)
        {
            lock (_currentPositionPadlock)
            {
                // Adding to Y moves the field down on screen, which brings higher ranges into
                // view.
                PanLeftBasePoint(new Point(_baseLeft.X, _baseLeft.Y + pixels));
            }
        }

        /// <summary>
        /// Pans the down.
        /// </summary>
        /// <param name="pixels">The pixels.</param>
        public void PanDown(int pixels)
        {
            lock (_currentPositionPadlock)
            {
                PanLeftBasePoint(new Point(_baseLeft.X, _baseLeft.Y - pixels));
            }
        }

        /// <summary>
        /// Pans the left.
        /// </summary>
        /// <param name="pixels">The pixels.</param>
        public void PanLeft(int pixels)
        {
            lock (_currentPositionPadlock)
            {
                // Adding to X moves the field right on screen, which brings lower rows into view.
                PanLeftBasePoint(new Point(_baseLeft.X + pixels, _baseLeft.Y));
            }
        }

        /// <summary>
        /// Pans the right.
        /// </summary>
        /// <param name="pixels">The pixels.</param>
        public void PanRight(int pixels)
        {
            lock (_currentPositionPadlock)
            {
                PanLeftBasePoint(new Point(_baseLeft.X - pixels, _baseLeft.Y));
            }
        }

        /// <summary>
        /// Centers to selected plot.
        /// </summary>
        public void CenterToSelectedPlot()
        {
            if (_calculator != null && SelectedPlot != null)
            {
                Point curCenterOfPlot = _calculator.GetScreenCoordinateForCenterOfPlot(_baseLeft, SelectedPlot.Range,
                                                                                       SelectedPlot.Row);
                // The plot centre is computed before the lock is taken. Only the pan itself runs
                // under the lock.
                lock (_currentPositionPadlock)
                {
                    PanMapToNewCenter(curCenterOfPlot);
                }
            }
        }

        /// <summary>
        /// Pans the map to new center.
        /// </summary>
        /// <param name="newCenter">The new center.</param>
        private void PanMapToNewCenter(Point newCenter)
        {
            int xDif, yDif;
            // Shifts the base point by the centre offset. Example: map centre (400, 300) and plot
            // centre (520, 250) move the base by (-120, +50), which is then clamped.
            xDif = MapCenter.X - newCenter.X;
            yDif = MapCenter.Y - newCenter.Y;
            PanLeftBasePoint(new Point(_baseLeft.X + xDif, _baseLeft.Y + yDif));
        }

        /// <summary>
        /// Zooms the in.
        /// </summary>
        public void ZoomIn()
        {
            // Requires a selected plot, since SelectedPlot is dereferenced. The plot centre is
            // read after the zoom step, using the base point and plot size as they stand at that
            // point.
            _zoom.ZoomIn();
            AutoZoom = false;
            PanMapToNewCenter(
                _calculator.GetScreenCoordinateForCenterOfPlot(_baseLeft, SelectedPlot.Range, SelectedPlot.Row));
        }

        /// <summary>
        /// Zooms the out.
        /// </summary>
        public void ZoomOut()
        {
            // Requires a selected plot, since SelectedPlot is dereferenced. The plot centre is
            // read after the zoom step.
            _zoom.ZoomOut();
            AutoZoom = false;
            PanMapToNewCenter(
                _calculator.GetScreenCoordinateForCenterOfPlot(_baseLeft, SelectedPlot.Range, SelectedPlot.Row));
        }

        /// <summary>
        /// Zoom to the map extent.
        /// </summary>
        /// <param name="disableAutoZoom">If set to true, auto zoom will be disabled.</param>
        public void ZoomToExtent(bool disableAutoZoom)
        {
            // The selection is cleared first, so ZoomIn and ZoomOut need a new selection after a
            // zoom to extent.
            ClearSelectedPlot();

            // Zoom limits are set before the extent zoom is applied.
            _zoom.MinimumZoom = _calculator.GetMapMinimumZoomValue(_plotDepth, _plotWidth);
            _zoom.MaximumZoom = _calculator.GetMapMaximumZoomValue(_plotDepth, _plotWidth);

            _zoom.SetZoomToExtent(
                _calculator.GetXAxisExtentZoomValue(MapWidth, _fieldWidth),
                _calculator.GetYAxisExtentZoomValue(MapHeight, _fieldDepth));

            // AutoZoom stays on unless disableAutoZoom is true. ZoomIn and ZoomOut always turn it
            // off.
            AutoZoom = !disableAutoZoom;
        }

        /// <summary>
        /// Sets the zoom to the maximum level.
        /// </summary>
        public void ZoomToMax()
        {
            _zoom.ZoomToMax();
        }

        /// <summary>
        /// Moves the selected plot up one range.
        /// </summary>
        public void MoveSelectedPlotUpOne()
        {
            // Ranges are 1-based up to RangesDeep. When the new range reaches the top visible
            // range, the map pans by one plot height. Otherwise only a redraw is needed.
            if (SelectedPlot.Range + 1 <= _sizeOfMap.RangesDeep)
            {
                SelectedPlot = new PlotPosition(SelectedPlot.Range + 1, SelectedPlot.Row);
                if (_calculator.MaximumPlotVisible.Range <= SelectedPlot.Range)
                {
                    PanUp(_calculator.PlotPixelHeight);
                }
                else
                {
                    RedrawMap();
                }
            }
        }

        /// <summary>
        /// Moves the selected plot down one.
        /// </summary>
        public void MoveSelectedPlotDownOne()
        {
            // Range 1 is the lowest; a move below it is ignored. A pan happens when the new range
            // reaches the bottom visible range.
            if (SelectedPlot.Range - 1 > 0)
            {
                SelectedPlot = new PlotPosition(SelectedPlot.Range - 1, SelectedPlot.Row);
                if (_calculator.MinimumPlotVisible.Range >= SelectedPlot.Range)
                {
                    PanDown(_calculator.PlotPixelHeight);
                }
                else
                {
                    RedrawMap();
                }
            }
        }

        /// <summary>
        /// Moves the selected plot right one.
        /// </summary>
        public void MoveSelectedPlotRightOne()
        {
            // Rows are 1-based up to RowsWide. Reaching the rightmost visible row pans by one plot
            // width.
            if (SelectedPlot.Row + 1 <= _sizeOfMap.RowsWide)
            {
                SelectedPlot = new PlotPosition(SelectedPlot.Range, SelectedPlot.Row + 1);
                if (_calculator.MaximumPlotVisible.Row <= SelectedPlot.Row)
                {
                    PanRight(_calculator.PlotPixelWidth);
                }
                else
                {
                    RedrawMap();
                }
            }
        }

        /// <summary>
        /// Moves the selected plot left one.
        /// </summary>
        public void MoveSelectedPlotLeftOne()
        {
            // Row 1 is the leftmost; a move left of it is ignored.
            if (SelectedPlot.Row - 1 > 0)
            {
                SelectedPlot = new PlotPosition(SelectedPlot.Range, SelectedPlot.Row - 1);
                if (_calculator.MinimumPlotVisible.Row >= SelectedPlot.Row)
                {
                    PanLeft(_calculator.PlotPixelWidth);
                }
                else
                {
                    RedrawMap();
                }
            }
        }

        // Some new plot coordinates were calculated.  Signal the event so that the
        // new data can be retrieved and displayed.
        /// <summary>
        /// Draws the plots.
        /// </summary>
        /// <param name="graphics">The graphics.</param>
        private void DrawPlots(Graphics graphics)
        {
            // When at extent, or when the calculator reports plots should not be drawn, only the
            // field outline is painted, positioned from _baseLeft.
            if (AtExtent || !_calculator.DrawPlot)
            {
                var fieldRect = new Rectangle(_baseLeft.X, _baseLeft.Y - _calculator.FieldPixelHeight,
                                              _calculator.FieldPixelWidth, _calculator.FieldPixelHeight);
                PlotDrawer.DrawMapOutline(graphics, fieldRect);
                return;
            }

            if (_calculator.MinimumPlotVisible == null || _calculator.MaximumPlotVisible == null)
            {
                return;
            }

            Size pixelSize = _calculator.PlotPixelSize;
            bool drawLabel = _calculator.DrawLabel;

            Point start = _calculator.GetTopLeftScreenCoordinateForPlot(_baseLeft,
                                                                        _calculator.MinimumPlotVisible.Range,
                                                                        _calculator.MinimumPlotVisible.Row);
            int startVert = start.Y;
            for (int rangeStart = _calculator.MinimumPlotVisible.Range;
                 rangeStart <= _calculator.MaximumPlotVisible.Range;
                 rangeStart++)
            {
                // Rows advance left to right by one plot width. Ranges advance upward because each
                // next range is drawn one plot height higher. Example: plot height 20 and a first
                // range at Y 580 put the next range at Y 560.
                int hStart = start.X;
                for (int rowStart = _calculator.MinimumPlotVisible.Row;
                     rowStart <= _calculator.MaximumPlotVisible.Row;
                     rowStart++)
                {
                    // Without a RequestData handler nothing is painted for a plot, but the draw
                    // position still advances. With a handler, args.PlotData is read without a
                    // null check.
                    if (RequestData != null)
                    {
                        var args = new RequestDataEventArgs(new PlotPosition(rangeStart, rowStart));
                        RequestData(this, args);

                        SpatialGridPlotData plotData = args.PlotData;

                        // The selected plot is drawn in selection style whatever its PlotStyle,
                        // and its label is still drawn afterwards.
                        if (SelectedPlot != null && SelectedPlot.Range == rangeStart && SelectedPlot.Row == rowStart)
                        {
                            // This is the drawing the selected Plot
                            _plotDrawer.DrawSelectedPlot(graphics, hStart, startVert);
                        }
                        else
                        {
                            switch (plotData.PlotStyle)
                            {
                                case PlotStyle.Filler:
                                    _plotDrawer.DrawFillerPlot(graphics, hStart, startVert);
                                    break;
                                case PlotStyle.Data:
                                    _plotDrawer.DrawDataPlot(graphics, hStart, startVert);
                                    break;

                                case PlotStyle.OutOfSubMap:
                                    _plotDrawer.DrawOutOfSubMapPlot(graphics, hStart, startVert);
                                    break;

                                case PlotStyle.NonActive:
                                    _plotDrawer.DrawNonActivePlot(graphics, hStart, startVert);
                                    break;

                                default:
                                    _plotDrawer.DrawDefaultPlot(graphics, hStart, startVert);
                                    break;
                            }
                        }

                        if (drawLabel)
                        {
                            //Draw text for the plot.
                            _plotLabeler.DrawLabel(graphics, pixelSize, plotData.Text, hStart, startVert);
                        }
                    }

                    hStart += _calculator.PlotPixelWidth;
                }
                startVert -= _calculator.PlotPixelHeight;
            }
        }

        #endregion Zooming and Panning

        #endregion Internal Methods
    }
}
