/*
 * Draws a field laid out as a grid of plots, using GPS base points, and keeps every screen
 * position tied to one anchor: the left base point's screen coordinate. SetLeftBasePoint places
 * that anchor, SetRightBasePoint fixes the bearing and rotation, and CreateGrid derives the top
 * corners, the filler-plot set and the extent zoom, which makes HasGrid true. Panning, centring
 * and zoom changes all move the anchor through PanLeftBasePoint. The calculator then works out
 * plot and corner positions from the anchor. GPS fixes arrive through SetCurrentPosition, and a
 * padlock guards the current-position marker. MapInvalidated tells the host which rectangle to
 * repaint, and the host then paints through DrawFieldMap.
 */
namespace Velviza.Frs.FieldLayout
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using Velviza.Frs.Database.Data;
    using Velviza.Gps;
    using Velviza.Gps.Markers;

    /// <summary>
    ///   Draws a map image for drawing plot, base, and other points.
    /// </summary>
    public class FieldMapper : IDisposable
    {
        #region Constants

        /// <summary>
        /// Pixel margin between the map edge and the left base point's starting screen spot, also
        /// used for base-right and the no-base current position. On a 240x320 map the left base
        /// starts at (10, 310).
        /// </summary>
        private const int BasePointPadding = 10;

        #endregion

        #region Fields

        /// <summary>
        /// Red marks the primary selection in normal mode and every secondary selection. Blue marks
        /// the primary in measure mode. EnableMeasureMode and DisableMeasureMode compare a marker's
        /// OverlayColor against these two to decide whether a repaint is needed.
        /// </summary>
        private static readonly Color FeatureOverlayColor = Color.Red;
        private static readonly Color MeasurePrimaryOverlayColor = Color.Blue;
        private readonly FieldMapperCalculator _calculator;
        /// <summary>
        /// Guards _currentPosition and all work that recomputes its screen point. Every pan path
        /// and HandleZoomChanged takes it, because moving the anchor also moves the
        /// current-position marker.
        /// </summary>
        private readonly object _currentPositionPadlock;
        private readonly Map _map;
        private readonly PlotDrawer _plotDrawer;
        private readonly PlotLabeler _plotLabeler;
        private readonly Zoom _zoom;
        private FeatureMarker _baseLeft;
        private FeatureMarker _baseRight;
        private CurrentLocationMarker _currentPosition;
        private bool _inMeasureMode;
        /// <summary>
        /// Only key presence matters, because every stored value is true. It stays null until
        /// CreateGrid runs, and HasGrid requires it.
        /// </summary>
        private Dictionary<PlotPosition, bool> _plotIsFiller;
        private FeatureMarker _topLeft;
        private FeatureMarker _topRight;

        #endregion

        #region Events

        /// <summary>
        /// These are settable delegate properties rather than event members, so assigning one
        /// replaces any earlier handler. Every raise site checks the delegate for null first.
        /// </summary>
        public EventHandler<BaseDistanceChangedEventArgs> BaseDistanceChanged { get; set; }

        public EventHandler<MapInvalidatedEventArgs> MapInvalidated { get; set; }

        public EventHandler<EventArgs> SecondarySelectedFeatureChanged { get; set; }

        public EventHandler<EventArgs> SelectedFeatureChanged { get; set; }

        public EventHandler<EventArgs> SelectedPlotChanged { get; set; }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The zoom handler is attached before any zoom call, so later SetZoom and ZoomToExtent
        /// calls that raise ZoomChanged resize plots through HandleZoomChanged. SetMapSize runs
        /// last so MapCenter is set before any panning.
        /// </summary>
        public FieldMapper(int mapWidth, int mapHeight, int resolutionMultiplier, Map map)
        {
            _map = map;
            _currentPositionPadlock = new object();
            _plotDrawer = new PlotDrawer();
            _plotLabeler = new PlotLabeler();
            // resolutionMultiplier goes only to the calculator, which turns zoom values into pixel
            // sizes.
            _calculator = new FieldMapperCalculator(resolutionMultiplier);

            _zoom = new Zoom();
            _zoom.ZoomChanged += HandleZoomChanged;

            SetMapSize(mapWidth, mapHeight);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Set to 90 minus BaseBearing in SetRightBasePoint, so a due-east base line (bearing 90)
        /// gives rotation 0. It is used only when projecting the current position onto the screen.
        /// </summary>
        public double Rotation { get; private set; }

        /// <summary>
        /// Bearing from the left base to the right base. CreateGrid and MoveLeftBasePoint subtract
        /// 90 to get the direction in which the field extends away from the base line: a bearing of
        /// 90 gives 0.
        /// </summary>
        public double BaseBearing { get; private set; }

        /// <summary>
        /// True only after CreateGrid has built the filler set and all four corner markers exist.
        /// DeleteLeftBasePoint turns it off by nulling the corners, even though _plotIsFiller is
        /// kept.
        /// </summary>
        public bool HasGrid
        {
            get
            {
                return _plotIsFiller != null && _baseLeft != null && _baseRight != null && _topLeft != null &&
                       _topRight != null;
            }
        }

        public Point MapCenter { get; private set; }

        public int MapHeight { get; private set; }

        public int MapWidth { get; private set; }

        public FeatureMarker SelectedFeature { get; private set; }

        public FeatureMarker SelectedSecondaryFeature { get; private set; }

        public PlotPosition SelectedPlot { get; private set; }

        public bool AutoZoom { get; private set; }

        public bool TrackCurrentPosition { get; set; }

        public bool AtMaximumZoom
        {
            // Compares the two zoom values for exact equality, so it is true only when the zoom
            // sits exactly on its maximum.
            get { return _zoom.CurrentZoom == _zoom.MaximumZoom; }
        }

        public bool SelectedPlotIsFiller
        {
            get
            {
                // With no plot selected this answers false before the filler set is touched.
                if (SelectedPlot == null)
                {
                    return false;
                }

                return _plotIsFiller.ContainsKey(SelectedPlot);
            }
        }

        /// <summary>
        /// Builds a new GpsCoordinate from the marker's latitude and longitude inside the lock, so
        /// the caller never holds the live marker's coordinate object.
        /// </summary>
        public GpsCoordinate CurrentPosition
        {
            get
            {
                lock (_currentPositionPadlock)
                {
                    if (_currentPosition == null)
                    {
                        return null;
                    }

                    return new GpsCoordinate(
                        _currentPosition.GpsCoordinate.LatitudeDecimal, _currentPosition.GpsCoordinate.LongitudeDecimal);
                }
            }
        }

        public bool HasLeftBasePoint
        {
            get { return !ReferenceEquals(_baseLeft, null); }
        }

        /// <summary>
        /// Each corner getter returns null when its marker is absent, otherwise a newly built
        /// coordinate with the same latitude and longitude.
        /// </summary>
        public GpsCoordinate LeftBaseCoordinate
        {
            get
            {
                return (ReferenceEquals(_baseLeft, null))
                           ? null
                           : new GpsCoordinate(
                                 _baseLeft.GpsCoordinate.LatitudeDecimal, _baseLeft.GpsCoordinate.LongitudeDecimal);
            }
        }

        public GpsCoordinate RightBaseCoordinate
        {
            get
            {
                return (ReferenceEquals(_baseRight, null))
                           ? null
                           : new GpsCoordinate(
                                 _baseRight.GpsCoordinate.LatitudeDecimal, _baseRight.GpsCoordinate.LongitudeDecimal);
            }
        }

        public GpsCoordinate TopLeftCoordinate
        {
            get
            {
                return (ReferenceEquals(_topLeft, null))
                           ? null
                           : new GpsCoordinate(
                                 _topLeft.GpsCoordinate.LatitudeDecimal, _topLeft.GpsCoordinate.LongitudeDecimal);
            }
        }

        public GpsCoordinate TopRightCoordinate
        {
            get
            {
                return (ReferenceEquals(_topRight, null))
                           ? null
                           : new GpsCoordinate(
                                 _topRight.GpsCoordinate.LatitudeDecimal, _topRight.GpsCoordinate.LongitudeDecimal);
            }
        }

        public bool HasRightBasePoint
        {
            get { return !ReferenceEquals(_baseRight, null); }
        }

        public bool AtExtent
        {
            // Reads as false if the zoom object is absent.
            get { return _zoom != null && _zoom.AtExtent; }
        }

        public bool HasSelection
        {
            get { return SelectedPlot != null || SelectedFeature != null || SelectedSecondaryFeature != null; }
        }

        #endregion

        #region Public Methods and Operators

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only stores the size and recomputes the centre with integer division, so 241x320 gives
        /// centre (120, 160). No markers are repositioned, and the next pan or zoom picks up the
        /// new centre.
        /// </summary>
        public void SetMapSize(int mapWidth, int mapHeight)
        {
            MapWidth = mapWidth;
            MapHeight = mapHeight;
            MapCenter = new Point(MapWidth / 2, MapHeight / 2);
        }

        /// <summary>
        /// Each fix replaces the marker with a new one and computes its screen point. The map pans
        /// to centre on it only when tracking is on, the map is not at extent and a left base
        /// exists. A null coordinate removes the marker. The full-map invalidation is raised after
        /// the lock is released.
        /// </summary>
        public void SetCurrentPosition(GpsCoordinate coordinate)
        {
            lock (_currentPositionPadlock)
            {
                if (coordinate != null)
                {
                    _currentPosition = new CurrentLocationMarker {GpsCoordinate = coordinate};

                    SetScreenCoordinateForCurrentPosition();

                    if (TrackCurrentPosition && !AtExtent && _baseLeft != null)
                    {
                        PanMapToNewCenter(_currentPosition.ScreenCoordinate);
                    }
                }
                else
                {
                    _currentPosition = null;
                }
            }

            if (MapInvalidated != null)
            {
                MapInvalidated.Invoke(this, new MapInvalidatedEventArgs(new Rectangle(0, 0, MapWidth, MapHeight)));
            }
        }

        /// <summary>
        /// Picks one of three projections. With both bases set, the point is placed relative to the
        /// anchor using rotation and the per-axis zoom. With only the left base set, it raises
        /// BaseDistanceChanged with the live great-circle distance and places the point along the
        /// base line, scaled to the map width. With no base it uses a fixed spot derived from the
        /// padding and map height. Every caller in this class holds the padlock.
        /// </summary>
        private void SetScreenCoordinateForCurrentPosition()
        {
            if (_currentPosition == null)
            {
                return;
            }

            if (_baseLeft != null && _baseRight != null)
            {
                _currentPosition.ScreenCoordinate = FieldMapperCalculator.GetCurrentPositionScreenCoordinate(
                    _baseLeft.GpsCoordinate, _currentPosition.GpsCoordinate, _baseLeft.ScreenCoordinate, Rotation,
                    _zoom.XAxisZoom, _zoom.YAxisZoom);
            }
            else if (_baseLeft != null && _baseRight == null)
            {
                var distanceFromBaseLeft = GreatCircle.GetDistance(
                    _baseLeft.GpsCoordinate, _currentPosition.GpsCoordinate);

                if (BaseDistanceChanged != null)
                {
                    BaseDistanceChanged(this, new BaseDistanceChangedEventArgs(distanceFromBaseLeft));
                }

                _currentPosition.ScreenCoordinate = FieldMapperCalculator.GetCurrentPositionScreenCoordinate(
                    _baseLeft.ScreenCoordinate, BasePointPadding, distanceFromBaseLeft, MapWidth);
            }
            else
            {
                _currentPosition.ScreenCoordinate = FieldMapperCalculator.GetCurrentPositionScreenCoordinate(
                    BasePointPadding, MapHeight);
            }
        }

        /// <summary>
        /// Derives the other three corners from the anchor and the calculator's field pixel size.
        /// Screen Y grows downward, so the top corners sit FieldPixelHeight above. For example,
        /// anchor (10, 310) with a 200x150 field gives top-left (10, 160), top-right (210, 160) and
        /// base-right (210, 310). All corner markers must exist, which PanLeftBasePoint ensures by
        /// checking HasGrid.
        /// </summary>
        private void SetScreenCoordinatesForFeatures()
        {
            _topLeft.ScreenCoordinate = new Point(_baseLeft.ScreenCoordinate.X,
                                                  _baseLeft.ScreenCoordinate.Y - _calculator.FieldPixelHeight);

            _topRight.ScreenCoordinate = new Point(_baseLeft.ScreenCoordinate.X + _calculator.FieldPixelWidth,
                                                   _baseLeft.ScreenCoordinate.Y - _calculator.FieldPixelHeight);

            _baseRight.ScreenCoordinate = new Point(_baseLeft.ScreenCoordinate.X + _calculator.FieldPixelWidth,
                                                    _baseLeft.ScreenCoordinate.Y);
        }

        /// <summary>
        /// Needs both base markers in place. It rebuilds the filler set, optionally pushes the base
        /// line forward by offset, creates the two top corners FieldDepth beyond the base line,
        /// reports the planned width and zooms to extent with AutoZoom left on.
        /// </summary>
        public void CreateGrid(double offset, ReadOnlyCollection<PlotPosition> fillerPlots)
        {
            _plotIsFiller = new Dictionary<PlotPosition, bool>();

            if (fillerPlots != null)
            {
                foreach (PlotPosition plot in fillerPlots)
                {
                    // Fillers outside the field's range and row counts are dropped rather than
                    // stored.
                    if (plot.Range <= _map.MapSize.RangesDeep && plot.Row <= _map.MapSize.RowsWide)
                    {
                        _plotIsFiller.Add(plot, true);
                    }
                }
            }

            // Turning the base bearing 90 degrees counterclockwise points across the field, to the
            // left of the left-to-right base direction. A base line bearing 90 gives 0.
            var bearingNorth = BaseBearing - 90;

            // Both bases move by the same distance so the base line stays parallel. The markers
            // are changed in place, so each call with a positive offset shifts them again,
            // measured from their current spots.
            if (offset > 0)
            {
                _baseLeft.GpsCoordinate = GreatCircle.GetDestinationCoordinate(
                    _baseLeft.GpsCoordinate, bearingNorth, offset);
                _baseRight.GpsCoordinate = GreatCircle.GetDestinationCoordinate(
                    _baseRight.GpsCoordinate, bearingNorth, offset);
            }

            GpsCoordinate topLeftCoordinate = GreatCircle.GetDestinationCoordinate(
                _baseLeft.GpsCoordinate, bearingNorth, _map.FieldDepth);
            GpsCoordinate topRightCoordinate = GreatCircle.GetDestinationCoordinate(
                _baseRight.GpsCoordinate, bearingNorth, _map.FieldDepth);

            // Top-left labels below its marker and top-right above its marker. Screen coordinates
            // are filled in later by SetScreenCoordinatesForFeatures.
            _topLeft = new FeatureMarker(FrsFieldLayout.GetResourceString("TopLeftLabel"), LabelPosition.Bottom)
                           {
                               GpsCoordinate = topLeftCoordinate
                           };
            _topRight = new FeatureMarker(FrsFieldLayout.GetResourceString("TopRightLabel"), LabelPosition.Top)
                            {
                                GpsCoordinate = topRightCoordinate
                            };

            // Reports the nominal width, rows times plot width (12 rows of 3 gives 36), rather
            // than a measured GPS distance.
            if (BaseDistanceChanged != null)
            {
                BaseDistanceChanged(
                    this,
                    new BaseDistanceChangedEventArgs((_map.MapSize.RowsWide)*(double) (_map.PlotWidth)));
            }

            ZoomToExtent(false);
        }

        public void SetLeftBasePoint(GpsCoordinate coordinate)
        {
            // Replaces any earlier left base and puts its screen point at the bottom-left padding,
            // which becomes the anchor for everything drawn later.
            _baseLeft = new FeatureMarker(FrsFieldLayout.GetResourceString("BaseLeftLabel"), LabelPosition.Bottom)
                            {
                                GpsCoordinate = coordinate,
                                ScreenCoordinate = new Point(BasePointPadding, MapHeight - BasePointPadding)
                            };

            // Resetting the zoom to 1 raises a zoom change through HandleZoomChanged when Zoom
            // reports one.
            _zoom.SetZoom(1);
        }

        /// <summary>
        /// The other three corners are positioned from the left base, so all four markers are
        /// disposed and nulled. The current position then falls back to the fixed no-base spot, the
        /// whole map is invalidated and the zoom returns to 1.
        /// </summary>
        public void DeleteLeftBasePoint()
        {
            if (_topLeft != null)
            {
                _topLeft.Dispose();
                _topLeft = null;
            }

            if (_topRight != null)
            {
                _topRight.Dispose();
                _topRight = null;
            }

            if (_baseRight != null)
            {
                _baseRight.Dispose();
                _baseRight = null;
            }

            if (_baseLeft != null)
            {
                _baseLeft.Dispose();
                _baseLeft = null;
            }

            lock (_currentPositionPadlock)
            {
                SetScreenCoordinateForCurrentPosition();
            }

            if (MapInvalidated != null)
            {
                MapInvalidated.Invoke(this, new MapInvalidatedEventArgs(new Rectangle(0, 0, MapWidth, MapHeight)));
            }

            _zoom.SetZoom(1);
        }

        public void MoveLeftBasePoint(GpsCoordinate coordinate)
        {
            // Re-anchors first. This resets the screen point and the zoom, and leaves the old top
            // corners in place until the branch below replaces them.
            SetLeftBasePoint(coordinate);

            // When a right base exists, the field keeps its bearing: base-right is re-derived
            // FieldWidth along BaseBearing, the top corners are rebuilt from the new bases, and
            // the view returns to extent.
            if (HasRightBasePoint)
            {
                GpsCoordinate baseRightCoordinate = GreatCircle.GetDestinationCoordinate(
                    _baseLeft.GpsCoordinate, BaseBearing, _map.FieldWidth);

                _baseRight.GpsCoordinate = baseRightCoordinate;

                var bearingNorth = BaseBearing - 90;

                GpsCoordinate topLeftCoordinate = GreatCircle.GetDestinationCoordinate(
                    _baseLeft.GpsCoordinate, bearingNorth,
                    _map.FieldDepth);
                GpsCoordinate topRightCoordinate = GreatCircle.GetDestinationCoordinate(
                    _baseRight.GpsCoordinate, bearingNorth, _map.FieldDepth);

                _topLeft = new FeatureMarker(FrsFieldLayout.GetResourceString("TopLeftLabel"), LabelPosition.Bottom)
                               {
                                   GpsCoordinate = topLeftCoordinate
                               };
                _topRight = new FeatureMarker(FrsFieldLayout.GetResourceString("TopRightLabel"), LabelPosition.Top)
                                {
                                    GpsCoordinate = topRightCoordinate
                                };

                if (BaseDistanceChanged != null)
                {
                    BaseDistanceChanged(
                        this,
                        new BaseDistanceChangedEventArgs((_map.MapSize.RowsWide)*(double) (_map.PlotWidth)));
                }

                ZoomToExtent(false);
            }
        }

        /// <summary>
        /// The only method that moves the anchor. Unless suppressed, and when a grid exists, it
        /// also refreshes the visible plot window, the current-position point and the corner
        /// points, then invalidates the full map. At extent the visible window is left alone,
        /// because only the outline is drawn there. A suppressed call moves the anchor alone and
        /// leaves the dependent points as they were until a later refresh.
        /// </summary>
        private void PanLeftBasePoint(Point screenLocation, bool suppress)
        {
            _baseLeft.ScreenCoordinate = screenLocation;

            if (HasGrid && !suppress)
            {
                if (!AtExtent)
                {
                    // The visible window is computed from the anchor and the map size. SelectPlot
                    // and DrawPlots iterate only over this window.
                    _calculator.UpdateMinimumPlotVisible(_baseLeft.ScreenCoordinate, MapHeight);

                    _calculator.UpdateMaximumPlotVisible(
                        _baseLeft.ScreenCoordinate, MapWidth, _map.MapSize.RangesDeep, _map.MapSize.RowsWide);
                }

                SetScreenCoordinateForCurrentPosition();
                SetScreenCoordinatesForFeatures();

                if (MapInvalidated != null)
                {
                    MapInvalidated.Invoke(this, new MapInvalidatedEventArgs(new Rectangle(0, 0, MapWidth, MapHeight)));
                }
            }
        }

        /// <summary>
        /// Requires a left base, because the bearing is measured from it. Rotation follows from the
        /// bearing. The right marker's screen point is fixed at the bottom-right padding, and its
        /// coordinate is either snapped to exactly FieldWidth along the bearing or taken as given.
        /// </summary>
        public void SetRightBasePoint(GpsCoordinate coordinate, bool recalculate)
        {
            BaseBearing = GreatCircle.GetBearing(_baseLeft.GpsCoordinate, coordinate);

            Rotation = 90 - BaseBearing;

            _baseRight = new FeatureMarker(FrsFieldLayout.GetResourceString("BaseRightLabel"), LabelPosition.Top)
                             {
                                 ScreenCoordinate = new Point(MapWidth - BasePointPadding, MapHeight - BasePointPadding)
                             };

            if (recalculate)
            {
                GpsCoordinate baseRightCoordinate = GreatCircle.GetDestinationCoordinate(
                    _baseLeft.GpsCoordinate, BaseBearing, _map.FieldWidth);

                _baseRight.GpsCoordinate = baseRightCoordinate;

                // With the left base still at its starting spot on a 240-wide map, this is 230 -
                // 10 = 220 pixels. A FieldWidth of 36 then gives a zoom of about 6.11 pixels per
                // field unit.
                int screenDistance = _baseRight.ScreenCoordinate.X - _baseLeft.ScreenCoordinate.X;

                _zoom.SetZoom(screenDistance/((double) _map.FieldWidth));

                lock (_currentPositionPadlock)
                {
                    SetScreenCoordinateForCurrentPosition();
                }
            }
            else
            {
                // Without recalculate the tapped coordinate is kept and no zoom is set, so the
                // distance reported below is the true measured span.
                _baseRight.GpsCoordinate = coordinate;
            }

            var distanceFromBaseLeft = GreatCircle.GetDistance(
                _baseLeft.GpsCoordinate, _baseRight.GpsCoordinate);

            if (BaseDistanceChanged != null)
            {
                BaseDistanceChanged(this, new BaseDistanceChangedEventArgs(distanceFromBaseLeft));
            }
        }

        /// <summary>
        /// With multi-select allowed and a primary feature already chosen, a tap works on the
        /// secondary selection. Otherwise a tap on a marker selects or toggles the primary, and a
        /// tap elsewhere clears the primary and picks the plot under the tap. The full map is
        /// invalidated at the end in every case.
        /// </summary>
        public void SelectFeatureOrPlot(Point tapPoint, bool allowMultipleSelect)
        {
            if (allowMultipleSelect && SelectedFeature != null)
            {
                // In this branch, a tap on empty space clears the secondary if one exists. If none
                // exists, the same tap falls through to clearing the primary. A tap on the primary
                // itself also clears the primary.
                FeatureMarker secondaryFeature = SelectFeature(tapPoint);

                // if the selected feature is not the same
                // as the one already selected
                if (secondaryFeature != SelectedSecondaryFeature &&
                    secondaryFeature != SelectedFeature)
                {
                    // deselect the secondary feature
                    if (SelectedSecondaryFeature != null)
                    {
                        SelectedSecondaryFeature.DrawBorder = false;
                        SelectedSecondaryFeature.DrawOverlay = false;
                    }

                    // Secondary selections always use the red overlay, whatever the measure mode.
                    if (secondaryFeature != null)
                    {
                        secondaryFeature.DrawBorder = true;
                        secondaryFeature.DrawOverlay = true;
                        secondaryFeature.OverlayColor = FeatureOverlayColor;
                    }

                    SelectedSecondaryFeature = secondaryFeature;

                    if (SecondarySelectedFeatureChanged != null)
                    {
                        SecondarySelectedFeatureChanged(this, new EventArgs());
                    }
                }
                else if (secondaryFeature == SelectedSecondaryFeature && SelectedSecondaryFeature != null)
                {
                    // Tapping the current secondary again toggles it off without raising
                    // SecondarySelectedFeatureChanged.
                    SelectedSecondaryFeature.DrawBorder = false;
                    SelectedSecondaryFeature.DrawOverlay = false;

                    SelectedSecondaryFeature = null;
                }
                else if (SelectedFeature != null)
                {
                    ClearSelectedFeature();
                }
                else if (SelectedSecondaryFeature != null)
                {
                    ClearSecondarySelectedFeature();
                }
            }
            else
            {
                // Marker hits take priority over plots, so a plot under a corner marker cannot be
                // selected by tapping the marker.
                FeatureMarker feature = SelectFeature(tapPoint);

                if (feature == null)
                {
                    if (SelectedFeature != null)
                    {
                        SelectedFeature.DrawBorder = false;
                        SelectedFeature.DrawOverlay = false;
                        SelectedFeature = null;

                        if (SelectedFeatureChanged != null)
                        {
                            SelectedFeatureChanged(this, new EventArgs());
                        }
                    }

                    // SelectPlot returns null outside the visible window or at extent, so such a
                    // tap deselects the current plot.
                    PlotPosition selectedPlot = SelectPlot(tapPoint);

                    // if the tapped plot is not the same
                    // as the one currently selected
                    if (selectedPlot != SelectedPlot)
                    {
                        SelectedPlot = selectedPlot;

                        if (SelectedPlotChanged != null)
                        {
                            SelectedPlotChanged(this, new EventArgs());
                        }
                    }
                }
                else
                {
                    // Selecting a feature and selecting a plot are exclusive: a marker tap first
                    // drops any plot selection.
                    if (SelectedPlot != null)
                    {
                        SelectedPlot = null;

                        if (SelectedPlotChanged != null)
                        {
                            SelectedPlotChanged(this, new EventArgs());
                        }
                    }

                    if (feature == SelectedSecondaryFeature)
                    {
                        ClearSecondarySelectedFeature();
                    }
                    else if (feature != SelectedFeature)
                    {
                        if (SelectedFeature != null)
                        {
                            // clear the selected feature
                            SelectedFeature.DrawBorder = false;
                            SelectedFeature.DrawOverlay = false;
                        }

                        feature.DrawBorder = true;
                        feature.DrawOverlay = true;
                        // The primary overlay colour follows the measure mode at the moment of
                        // selection. Enable and DisableMeasureMode recolour it later if the mode
                        // changes.
                        feature.OverlayColor = _inMeasureMode ? MeasurePrimaryOverlayColor : FeatureOverlayColor;

                        SelectedFeature = feature;

                        // Choosing a new primary feature turns AutoZoom back on. The manual zoom
                        // calls turn it off.
                        AutoZoom = true;

                        if (SelectedFeatureChanged != null)
                        {
                            SelectedFeatureChanged(this, new EventArgs());
                        }
                    }
                    else if (feature == SelectedFeature)
                    {
                        ClearSelectedFeature();
                    }
                }
            }

            if (MapInvalidated != null)
            {
                MapInvalidated.Invoke(this, new MapInvalidatedEventArgs(new Rectangle(0, 0, MapWidth, MapHeight)));
            }
        }

        /// <summary>
        /// Tests markers in a fixed order: left base, right base, top-left, top-right. When markers
        /// overlap, for example on a tiny field at extent, the first one in that order wins.
        /// </summary>
        private FeatureMarker SelectFeature(Point tapPoint)
        {
            if (_baseLeft != null && _baseLeft.IsTapOn(tapPoint))
            {
                return _baseLeft;
            }
            if (_baseRight != null && _baseRight.IsTapOn(tapPoint))
            {
                return _baseRight;
            }
            if (_topLeft != null && _topLeft.IsTapOn(tapPoint))
            {
                return _topLeft;
            }
            if (_topRight != null && _topRight.IsTapOn(tapPoint))
            {
                return _topRight;
            }

            return null;
        }

        /// <summary>
        /// Scans the visible window range by range, then row by row, and tests the tap against each
        /// plot rectangle with every edge inclusive. A tap exactly on a shared border therefore
        /// goes to the plot scanned first, which has the lower range, then the lower row.
        /// </summary>
        private PlotPosition SelectPlot(Point tapPoint)
        {
            if (_calculator.MinimumPlotVisible == null || _calculator.MaximumPlotVisible == null || _zoom.AtExtent)
            {
                return null;
            }

            for (int range = _calculator.MinimumPlotVisible.Range; range <= _calculator.MaximumPlotVisible.Range; range++)
            {
                for (int row = _calculator.MinimumPlotVisible.Row; row <= _calculator.MaximumPlotVisible.Row; row++)
                {
                    Point topLeft = _calculator.GetTopLeftScreenCoordinateForPlot(
                        _baseLeft.ScreenCoordinate, range, row);

                    if (tapPoint.X >= topLeft.X && tapPoint.X <= topLeft.X + _calculator.PlotPixelWidth &&
                        tapPoint.Y <= topLeft.Y + _calculator.PlotPixelHeight && tapPoint.Y >= topLeft.Y)
                    {
                        return new PlotPosition(range, row);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Invalidates only the marker's own bounding rectangle, read before the property is
        /// cleared, then raises the change. Nothing happens when no secondary is selected.
        /// </summary>
        public void ClearSecondarySelectedFeature()
        {
            if (SelectedSecondaryFeature != null)
            {
                // clear the selected feature
                SelectedSecondaryFeature.DrawBorder = false;
                SelectedSecondaryFeature.DrawOverlay = false;

                if (MapInvalidated != null)
                {
                    MapInvalidated(this, new MapInvalidatedEventArgs(SelectedSecondaryFeature.BoundingRectangle));
                }

                SelectedSecondaryFeature = null;

                if (SecondarySelectedFeatureChanged != null)
                {
                    SecondarySelectedFeatureChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Same pattern as ClearSecondarySelectedFeature for the primary selection: the bounding
        /// rectangle is read before clearing, and nothing happens without a selection.
        /// </summary>
        public void ClearSelectedFeature()
        {
            if (SelectedFeature != null)
            {
                // clear the selected feature
                SelectedFeature.DrawBorder = false;
                SelectedFeature.DrawOverlay = false;

                if (MapInvalidated != null)
                {
                    MapInvalidated(this, new MapInvalidatedEventArgs(SelectedFeature.BoundingRectangle));
                }

                SelectedFeature = null;

                if (SelectedFeatureChanged != null)
                {
                    SelectedFeatureChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// The repaint rectangle is the plot's cell at the current anchor and plot pixel size. It
        /// is computed only when a handler exists, and always before SelectedPlot is cleared,
        /// because the rectangle needs its range and row.
        /// </summary>
        public void ClearSelectedPlot()
        {
            if (SelectedPlot != null)
            {
                if (MapInvalidated != null)
                {
                    Point screenCoordinate = _calculator.GetTopLeftScreenCoordinateForPlot(
                        _baseLeft.ScreenCoordinate, SelectedPlot.Range, SelectedPlot.Row);

                    var rectangle = new Rectangle(screenCoordinate.X, screenCoordinate.Y,
                                                  _calculator.PlotPixelWidth, _calculator.PlotPixelHeight);

                    MapInvalidated.Invoke(this, new MapInvalidatedEventArgs(rectangle));
                }

                SelectedPlot = null;

                if (SelectedPlotChanged != null)
                {
                    SelectedPlotChanged.Invoke(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Marking the selected plot as filler is idempotent: the else branch overwrites an
        /// existing key with the same true value.
        /// </summary>
        public void SetSelectedPlotAsFillerPlot()
        {
            if (SelectedPlot == null)
            {
                return;
            }

            if (!_plotIsFiller.ContainsKey(SelectedPlot))
            {
                _plotIsFiller.Add(SelectedPlot, true);
            }
            else
            {
                _plotIsFiller[SelectedPlot] = true;
            }

            if (MapInvalidated != null)
            {
                Point screenCoordinate = _calculator.GetTopLeftScreenCoordinateForPlot(
                    _baseLeft.ScreenCoordinate, SelectedPlot.Range, SelectedPlot.Row);

                var rectangle = new Rectangle(screenCoordinate.X, screenCoordinate.Y,
                                              _calculator.PlotPixelWidth, _calculator.PlotPixelHeight);

                MapInvalidated.Invoke(this, new MapInvalidatedEventArgs(rectangle));
            }
        }

        /// <summary>
        /// Making a plot default simply removes its key, because absence from _plotIsFiller is what
        /// marks a default plot.
        /// </summary>
        public void SetSelectedPlotAsDefaultPlot()
        {
            if (SelectedPlot == null)
            {
                return;
            }

            if (_plotIsFiller.ContainsKey(SelectedPlot))
            {
                _plotIsFiller.Remove(SelectedPlot);
            }

            if (MapInvalidated != null)
            {
                Point screenCoordinate = _calculator.GetTopLeftScreenCoordinateForPlot(
                    _baseLeft.ScreenCoordinate, SelectedPlot.Range, SelectedPlot.Row);

                var rectangle = new Rectangle(screenCoordinate.X, screenCoordinate.Y,
                                              _calculator.PlotPixelWidth, _calculator.PlotPixelHeight);

                MapInvalidated.Invoke(this, new MapInvalidatedEventArgs(rectangle));
            }
        }

        /// <summary>
        /// Recolours the primary selection blue, then forces the extent view with AutoZoom off.
        /// ZoomIn, ZoomOut and ZoomToMax are ignored while the flag is set. The extent change also
        /// clears any selected plot.
        /// </summary>
        public void EnableMeasureMode()
        {
            _inMeasureMode = true;

            if (SelectedFeature != null && SelectedFeature.OverlayColor != MeasurePrimaryOverlayColor)
            {
                SelectedFeature.DrawOverlay = true;
                SelectedFeature.OverlayColor = MeasurePrimaryOverlayColor;

                if (MapInvalidated != null)
                {
                    MapInvalidated.Invoke(this, new MapInvalidatedEventArgs(new Rectangle(0, 0, MapWidth, MapHeight)));
                }
            }

            if (!AtExtent)
            {
                ZoomToExtent(true);
            }
        }

        /// <summary>
        /// Restores the red overlay on the primary selection but leaves the zoom where measure mode
        /// put it.
        /// </summary>
        public void DisableMeasureMode()
        {
            _inMeasureMode = false;

            if (SelectedFeature != null && SelectedFeature.OverlayColor != FeatureOverlayColor)
            {
                SelectedFeature.DrawOverlay = true;
                SelectedFeature.OverlayColor = FeatureOverlayColor;

                if (MapInvalidated != null)
                {
                    MapInvalidated.Invoke(this, new MapInvalidatedEventArgs(new Rectangle(0, 0, MapWidth, MapHeight)));
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Paints back to front: white background, plots or outline, then the current position,
        /// then the four corners, so markers stay on top of the grid.
        /// </summary>
        public void DrawFieldMap(Graphics graphics)
        {
            graphics.Clear(Color.White);

            if (HasGrid)
            {
                DrawPlots(graphics);
            }

            lock (_currentPositionPadlock)
            {
                if (_currentPosition != null)
                {
                    // While only the left base exists, a red line joins it to the walker's
                    // position, matching the distance reported through BaseDistanceChanged.
                    if (_baseLeft != null && _baseRight == null)
                    {
                        using (var pen = new Pen(Color.Red, 1))
                        {
                            graphics.DrawLine(
                                pen, _baseLeft.ScreenCoordinate.X, _baseLeft.ScreenCoordinate.Y,
                                _currentPosition.ScreenCoordinate.X, _currentPosition.ScreenCoordinate.Y);
                        }
                    }

                    _currentPosition.Draw(graphics);
                }
            }

            if (_baseLeft != null)
            {
                _baseLeft.DrawToScreen(graphics);
            }

            if (_baseRight != null)
            {
                _baseRight.DrawToScreen(graphics);
            }

            if (_topLeft != null)
            {
                _topLeft.DrawToScreen(graphics);
            }

            if (_topRight != null)
            {
                _topRight.DrawToScreen(graphics);
            }
        }

        /// <summary>
        /// At extent, or when the calculator's DrawPlot flag is off, only the field outline is
        /// drawn. Otherwise each plot in the visible window is drawn starting from the minimum
        /// plot's top-left. Rows step rightward by the plot width, and ranges step upward by the
        /// plot height. For example, with minimum (3, 2), 40x30 plots and top-left (50, 200), plot
        /// (3, 3) lands at (90, 200) and plot (4, 2) at (50, 170).
        /// </summary>
        private void DrawPlots(Graphics graphics)
        {
            if (AtExtent || !_calculator.DrawPlot)
            {
                var rectangle = new Rectangle(
                    _baseLeft.ScreenCoordinate.X,
                    _baseLeft.ScreenCoordinate.Y - _calculator.FieldPixelHeight,
                    _calculator.FieldPixelWidth, _calculator.FieldPixelHeight);

                PlotDrawer.DrawMapOutline(graphics, rectangle);
            }
            else if (_calculator.MinimumPlotVisible != null && _calculator.MaximumPlotVisible != null)
            {
                Size drawSize = _calculator.PlotPixelSize;
                bool label = _calculator.DrawLabel;

                Point topLeft = _calculator.GetTopLeftScreenCoordinateForPlot(
                    _baseLeft.ScreenCoordinate, _calculator.MinimumPlotVisible.Range,
                    _calculator.MinimumPlotVisible.Row);

                int rowTop = topLeft.Y;

                for (int range = _calculator.MinimumPlotVisible.Range;
                     range <= _calculator.MaximumPlotVisible.Range;
                     range++)
                {
                    int rowLeft = topLeft.X;

                    for (int row = _calculator.MinimumPlotVisible.Row;
                         row <= _calculator.MaximumPlotVisible.Row;
                         row++)
                    {
                        // A selected plot overrides filler styling, and filler overrides default.
                        // The lookup builds a new key, so it matches stored keys only through
                        // PlotPosition's own equality.
                        if (SelectedPlot != null && SelectedPlot.Range == range && SelectedPlot.Row == row)
                        {
                            _plotDrawer.DrawSelectedPlot(graphics, rowLeft, rowTop);
                        }
                        else if (_plotIsFiller.ContainsKey(new PlotPosition(range, row)))
                        {
                            _plotDrawer.DrawFillerPlot(graphics, rowLeft, rowTop);
                        }
                        else
                        {
                            _plotDrawer.DrawDefaultPlot(graphics, rowLeft, rowTop);
                        }

                        if (label)
                        {
                            // Labels read "range,row" and are formatted with the invariant
                            // culture, so they look the same on every device.
                            _plotLabeler.DrawLabel(
                                graphics, drawSize,
                                string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1}",
                                              range, row), rowLeft, rowTop);
                        }

                        rowLeft += _calculator.PlotPixelWidth;
                    }

                    rowTop -= _calculator.PlotPixelHeight;
                }
            }
        }

        /// <summary>
        /// The four pan methods move the anchor, so the content moves with it. PanUp adds to Y,
        /// moving the field down and bringing what lies above into view. PanLeft adds to X in the
        /// same way. Nothing happens until a grid exists.
        /// </summary>
        public void PanUp(int pixels, bool suppress)
        {
            if (HasGrid)
            {
                lock (_currentPositionPadlock)
                {
                    PanLeftBasePoint(
                        new Point(_baseLeft.ScreenCoordinate.X, _baseLeft.ScreenCoordinate.Y + pixels), suppress);
                }
            }
        }

        public void PanDown(int pixels, bool suppress)
        {
            if (HasGrid)
            {
                lock (_currentPositionPadlock)
                {
                    PanLeftBasePoint(
                        new Point(_baseLeft.ScreenCoordinate.X, _baseLeft.ScreenCoordinate.Y - pixels), suppress);
                }
            }
        }

        public void PanLeft(int pixels, bool suppress)
        {
            if (HasGrid)
            {
                lock (_currentPositionPadlock)
                {
                    PanLeftBasePoint(
                        new Point(_baseLeft.ScreenCoordinate.X + pixels, _baseLeft.ScreenCoordinate.Y), suppress);
                }
            }
        }

        public void PanRight(int pixels, bool suppress)
        {
            if (HasGrid)
            {
                lock (_currentPositionPadlock)
                {
                    PanLeftBasePoint(
                        new Point(_baseLeft.ScreenCoordinate.X - pixels, _baseLeft.ScreenCoordinate.Y), suppress);
                }
            }
        }

        /// <summary>
        /// Uses the marker's last computed screen point. Both bases are required, because only then
        /// is that point a projected field position.
        /// </summary>
        public void CenterToCurrentLocation()
        {
            if (_baseLeft == null || _baseRight == null)
            {
                return;
            }

            lock (_currentPositionPadlock)
            {
                if (_currentPosition != null)
                {
                    PanMapToNewCenter(_currentPosition.ScreenCoordinate);
                }
            }
        }

        public void CenterToSelectedPlot()
        {
            if (!HasGrid)
            {
                return;
            }

            // The target is the centre of the selected plot's cell, computed from the current
            // anchor.
            if (_calculator != null && SelectedPlot != null)
            {
                Point center = _calculator.GetScreenCoordinateForCenterOfPlot(
                    _baseLeft.ScreenCoordinate, SelectedPlot.Range, SelectedPlot.Row);

                lock (_currentPositionPadlock)
                {
                    PanMapToNewCenter(center);
                }
            }
        }

        public void CenterToSelectedFeature()
        {
            if (_baseLeft == null || _baseRight == null)
            {
                return;
            }

            if (_calculator != null && SelectedFeature != null)
            {
                // The marker supplies its own screen centre, so no GPS projection is repeated
                // here.
                Point center = SelectedFeature.GetScreenCoordinateForCenter();

                lock (_currentPositionPadlock)
                {
                    PanMapToNewCenter(center);
                }
            }
        }

        /// <summary>
        /// Moves the anchor by the gap between the map centre and the target, so the target lands
        /// in the centre. For example, centre (120, 160) and target (200, 100) shift the anchor by
        /// (-80, +60), from (10, 310) to (-70, 370). The pan is always unsuppressed. Callers hold
        /// the padlock.
        /// </summary>
        private void PanMapToNewCenter(Point newCenter)
        {
            int xPanDistance = MapCenter.X - newCenter.X;
            int yPanDistance = MapCenter.Y - newCenter.Y;

            PanLeftBasePoint(
                new Point(_baseLeft.ScreenCoordinate.X + xPanDistance, _baseLeft.ScreenCoordinate.Y + yPanDistance),
                false);
        }

        /// <summary>
        /// A manual zoom step turns AutoZoom off. It is ignored without a grid or in measure mode.
        /// </summary>
        public void ZoomIn()
        {
            if (HasGrid && !_inMeasureMode)
            {
                _zoom.ZoomIn();
                AutoZoom = false;
            }
        }

        public void ZoomOut()
        {
            if (HasGrid && !_inMeasureMode)
            {
                _zoom.ZoomOut();
                AutoZoom = false;
            }
        }

        /// <summary>
        /// Clears the selected plot first, so its cell is invalidated at the old zoom. It then sets
        /// the zoom bounds from the plot size and sets a per-axis extent zoom that fits the whole
        /// field to the map. AutoZoom ends up as the opposite of disableAutoZoom.
        /// </summary>
        public void ZoomToExtent(bool disableAutoZoom)
        {
            if (HasGrid)
            {
                ClearSelectedPlot();

                _zoom.MinimumZoom = FieldMapperCalculator.GetMapMinimumZoomValue((double)_map.PlotDepth, (double)_map.PlotWidth);
                _zoom.MaximumZoom = FieldMapperCalculator.GetMapMaximumZoomValue((double)_map.PlotDepth, (double)_map.PlotWidth);

                _zoom.SetZoomToExtent(
                    _calculator.GetXAxisExtentZoomValue(MapWidth, _map.FieldWidth),
                    _calculator.GetYAxisExtentZoomValue(MapHeight, _map.FieldDepth));

                AutoZoom = !disableAutoZoom;
            }
        }

        /// <summary>
        /// Unlike ZoomIn and ZoomOut, this leaves AutoZoom unchanged.
        /// </summary>
        public void ZoomToMax()
        {
            if (HasGrid && !_inMeasureMode)
            {
                _zoom.ZoomToMax();
            }
        }

        /// <summary>
        /// Resizes plots for the new per-axis zoom and rebuilds the drawer's buffers at that size.
        /// It then repositions the anchor according to the kind of change, all under the padlock.
        /// When tracking with a known position, the pans are suppressed because the closing block
        /// recentres on the walker.
        /// </summary>
        private void HandleZoomChanged(object sender, ZoomChangedEventArgs e)
        {
            _calculator.UpdatePlotPixelWidthByZoom(_zoom.XAxisZoom, (double)_map.PlotWidth, _map.MapSize.RowsWide);
            _calculator.UpdatePlotPixelHeightByZoom(_zoom.YAxisZoom, (double)_map.PlotDepth, _map.MapSize.RangesDeep);
            _plotDrawer.RefillBuffers(_calculator.PlotPixelWidth, _calculator.PlotPixelHeight);

            lock (_currentPositionPadlock)
            {
                bool maintainVisibility = TrackCurrentPosition && _currentPosition != null;

                if (e.ZoomingIn)
                {
                    // Leaving the extent view puts the anchor back at the bottom-left padding.
                    // When a position exists the refresh is suppressed and, if not tracking, the
                    // view is centred on it here. The tracking case is handled at the end.
                    if (e.FromExtent)
                    {
                        bool suppress = _currentPosition != null;
                        PanLeftBasePoint(new Point(BasePointPadding, MapHeight - BasePointPadding), suppress);

                        if (!maintainVisibility && suppress)
                        {
                            SetScreenCoordinateForCurrentPosition();
                            PanMapToNewCenter(_currentPosition.ScreenCoordinate);
                        }
                    }
                    else
                    {
                        // Keeps the map centre fixed by scaling the anchor's offset from the
                        // centre by the zoom ratio. For example, centre (120, 160), anchor (140,
                        // 300), previous zoom 2 and current zoom 4 give offsets (10, 70), which
                        // become (40, 280), so the new anchor is (160, 440). The +0.5 rounds
                        // positive products to the nearest pixel.
                        double xOffset = (_baseLeft.ScreenCoordinate.X - MapCenter.X)/e.PreviousZoom;
                        double yOffset = (_baseLeft.ScreenCoordinate.Y - MapCenter.Y)/e.PreviousZoom;

                        var offsetLocation = new Point(
                            MapCenter.X + (int) ((xOffset*_zoom.CurrentZoom) + 0.5),
                            MapCenter.Y + (int) ((yOffset*_zoom.CurrentZoom) + 0.5));

                        PanLeftBasePoint(offsetLocation, maintainVisibility);
                    }
                }
                else if (e.ZoomingOut)
                {
                    // Zooming out uses the same centre-preserving scaling as zooming in.
                    double xOffset = (_baseLeft.ScreenCoordinate.X - MapCenter.X)/e.PreviousZoom;
                    double yOffset = (_baseLeft.ScreenCoordinate.Y - MapCenter.Y)/e.PreviousZoom;

                    var offsetLocation = new Point(
                        MapCenter.X + (int) ((xOffset*_zoom.CurrentZoom) + 0.5),
                        MapCenter.Y + (int) ((yOffset*_zoom.CurrentZoom) + 0.5));

                    PanLeftBasePoint(offsetLocation, maintainVisibility);
                }
                else if (e.ToExtent)
                {
                    // At extent, the field pixel size is refitted to the map and the field is
                    // centred. On a 240x320 map with a 200x150 field, x = 20 and the anchor's y
                    // (the field's bottom) = 85 + 150 = 235.
                    _calculator.UpdateFieldPixelHeight(_calculator.GetExtentFieldPixelHeight(MapHeight));
                    _calculator.UpdateFieldPixelWidth(_calculator.GetExtentFieldPixelWidth(MapWidth));

                    var xOffset = (MapWidth - _calculator.FieldPixelWidth)/2;
                    var yOffset = ((MapHeight - _calculator.FieldPixelHeight)/2) + _calculator.FieldPixelHeight;
                    PanLeftBasePoint(new Point(xOffset, yOffset), false);
                }

                // The extent view is excluded, because it shows the whole field and
                // PanMapToNewCenter would shift it off centre.
                if (!e.ToExtent && TrackCurrentPosition && _currentPosition != null)
                {
                    SetScreenCoordinateForCurrentPosition();
                    PanMapToNewCenter(_currentPosition.ScreenCoordinate);
                }
            }
        }

        /// <summary>
        /// Disposes the four corner markers and nulls them, then disposes the labeler and drawer.
        /// Only managed resources are handled here, and Dispose() suppresses finalization
        /// afterwards.
        /// </summary>
        private void Dispose(bool dispose)
        {
            if (dispose)
            {
                if (_baseLeft != null)
                {
                    _baseLeft.Dispose();
                    _baseLeft = null;
                }

                if (_baseRight != null)
                {
                    _baseRight.Dispose();
                    _baseRight = null;
                }

                if (_topLeft != null)
                {
                    _topLeft.Dispose();
                    _topLeft = null;
                }

                if (_topRight != null)
                {
                    _topRight.Dispose();
                    _topRight = null;
                }

                if (_plotLabeler != null)
                {
                    _plotLabeler.Dispose();
                }

                if (_plotDrawer != null)
                {
                    _plotDrawer.Dispose();
                }
            }
        }

        #endregion
    }
}
