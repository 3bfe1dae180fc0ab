/*
 * Represents a polyline of GPS coordinates that a map projects, places on screen, draws, labels,
 * highlights and hit-tests, and that an editor can grow one vertex at a time. It keeps three
 * parallel arrays of equal length: geographic, projected and screen points. They are filled in the
 * order Project, then SetScreenCoordinates, then SetBoundingRectangle and SetLabelRectangle, and
 * each step reads what the step before it wrote. Draw, NeedsToBeDrawn and IsTapOn read the
 * rectangles that those steps and Highlight leave in fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Velviza.Gps.Projections;

namespace Velviza.Gps.Shapes
{
    public sealed class GpsLine : IShape
    {
        /// <summary>
        /// Screen-space box around the vertices with padding 0. SetLabelRectangle and IsTapOn read
        /// it, so it is stale until SetBoundingRectangle runs after each screen update.
        /// </summary>
        private Rectangle _boundingRectangle;
        private GpsCoordinate[] _gpsCoordinates;
        /// <summary>
        /// Set only by Highlight. It stays in place after RemoveHighlight, which reads it to build
        /// the rectangle it returns.
        /// </summary>
        private Rectangle _highlightRectangle;
        private Rectangle _labelRectangle;
        /// <summary>
        /// Each index matches the same index in _gpsCoordinates; entries hold nothing useful until
        /// Project fills them.
        /// </summary>
        private PointD[] _projectedCoordinates;
        private Point[] _screenCoordinates;

        /// <summary>
        /// Copies the list's elements into a new array, so later changes to the caller's list don't
        /// reach this line. The projected and screen arrays get the same length but hold nothing
        /// useful until Project and SetScreenCoordinates run.
        /// </summary>
        public GpsLine(IList<GpsCoordinate> gpsCoordinates, string label)
        {
            var length = gpsCoordinates.Count;
            _gpsCoordinates = new GpsCoordinate[length];
            _projectedCoordinates = new PointD[length];
            _screenCoordinates = new Point[length];
            for (int i = 0; i < gpsCoordinates.Count; i++)
                _gpsCoordinates[i] = gpsCoordinates[i];

            Name = label;
        }

        #region IShape Members

        public string Name { get; set; }

        /// <summary>
        /// Returns the internal array itself, so writes through it change this line; the same holds
        /// for the other two coordinate properties.
        /// </summary>
        public GpsCoordinate[] GpsCoordinates
        {
            get { return _gpsCoordinates; }
        }

        public PointD[] ProjectedCoordinates
        {
            get { return _projectedCoordinates; }
        }

        public Point[] ScreenCoordinates
        {
            get { return _screenCoordinates; }
        }

        public bool IsHighlighted { get; set; }

        /// <summary>
        /// Nothing is drawn for fewer than two screen points, so a one-vertex line shows only
        /// through the editing draw methods. The label and the highlight are drawn after the line,
        /// so they sit on top of it.
        /// </summary>
        public void Draw(MapSettings mapSettings, Graphics graphics)
        {
            if (_screenCoordinates.Length > 1)
            {
                var lineColor = mapSettings.GetLineColor();
                Drawer.DrawPolyLine(graphics, _screenCoordinates, lineColor, 1);
                if (mapSettings.ShowLineLabel)
                    Label(mapSettings, graphics);
                if (IsHighlighted) Highlight(mapSettings, graphics);
            }
        }

        /// <summary>
        /// Also runs from Draw on every repaint while IsHighlighted is set, so the box is
        /// recomputed from the current screen points; it passes padding 1 where
        /// SetBoundingRectangle passes 0.
        /// </summary>
        public void Highlight(MapSettings mapSettings, Graphics graphics)
        {
            _highlightRectangle = Drawer.GetPolygonBoundingRectangle(_screenCoordinates, 1);
            Drawer.DrawRectangleOutline(Color.Black, 1, _highlightRectangle, graphics);
            IsHighlighted = true;
        }

        /// <summary>
        /// Clears the flag but keeps _highlightRectangle, and the returned rectangle is derived
        /// from that last box; call this before a new Highlight overwrites it.
        /// </summary>
        public Rectangle RemoveHighlight()
        {
            IsHighlighted = false;
            return Drawer.GetExpandedRectangleBounds(_highlightRectangle, 1);
        }

        /// <summary>
        /// The font and brush are created and disposed on each call. The text goes into
        /// _labelRectangle, so SetLabelRectangle must have run since the last layout change.
        /// </summary>
        public void Label(MapSettings mapSettings, Graphics graphics)
        {
            if (!string.IsNullOrEmpty(Name))
            {
                using (var labelFont = Drawer.GetLabelFont())
                using (var brush = new SolidBrush(mapSettings.GetLineColor()))
                {
                    graphics.DrawString(Name, labelFont, brush, _labelRectangle);
                }
            }
        }

        /// <summary>
        /// Returns true as soon as one of three tests passes: the highlight box meets the clip, any
        /// vertex lies inside the clip, or a shown, non-empty label's box meets the clip.
        /// </summary>
        public bool NeedsToBeDrawn(MapSettings mapSettings, Graphics graphics, Rectangle clip)
        {
            if (IsHighlighted)
            {
                if (Drawer.BoundingRectangleInClippingRectangle(_highlightRectangle, clip))
                    return true;
            }

            foreach (var point in _screenCoordinates)
                if (Drawer.VertexInClipRectangle(point, clip))
                    return true;

            return mapSettings.ShowLineLabel && !string.IsNullOrEmpty(Name) &&
                Drawer.BoundingRectangleInClippingRectangle(_labelRectangle, clip);
        }

        /// <summary>
        /// Reads each GPS point through the projector into the same index of _projectedCoordinates.
        /// Call it again after AddNewVertex so that the new slot gets filled.
        /// </summary>
        public void Project(IProjector projector)
        {
            for (int i = 0; i < _gpsCoordinates.Length; i++)
            {
                double x = projector.GetXCoordinate(_gpsCoordinates[i]);
                double y = projector.GetYCoordinate(_gpsCoordinates[i]);
                _projectedCoordinates[i] = new PointD(x, y);
            }
        }

        /// <summary>
        /// Maps each projected point to pixels relative to mapCenter, scaled by zoom. Without
        /// rotation, X keeps its sign while Y flips, because screen Y grows downward. Example:
        /// projectedCenter (100,200), point (105,210), zoom 2 and mapCenter (320,240) give deltas 5
        /// and 10, which become 5 and -10, then 10 and -20, so the point lands at (330,220). The
        /// int casts truncate toward zero.
        /// </summary>
        public void SetScreenCoordinates(PointD projectedCenter, Point mapCenter, double zoom, double rotation)
        {
            for (int i = 0; i < _projectedCoordinates.Length; i++)
            {
                // Absolute offsets lose direction here; the sign is restored in each branch.
                double deltaX = Math.Abs(projectedCenter.X - _projectedCoordinates[i].X);
                double deltaY = Math.Abs(projectedCenter.Y - _projectedCoordinates[i].Y);

                // Here Y keeps its map sign. Atan2(x, y) gives the angle from the Y axis, rotation
                // is added to it, and the point is rebuilt from its distance, using sine for X and
                // negated cosine for screen Y.
                if (rotation != 0)
                {
                    if (_projectedCoordinates[i].X < projectedCenter.X) deltaX = -deltaX;
                    if (_projectedCoordinates[i].Y < projectedCenter.Y) deltaY = -deltaY;
                    double direction = Math.Atan2(deltaX, deltaY).ToDegrees();

                    double adjustedDirection = direction + rotation;

                    double hypotenuse = MathExtensions.CalculateDistance(new PointD(0, 0), new PointD(deltaX, deltaY));

                    deltaX = hypotenuse * Math.Sin(adjustedDirection.ToRadians());
                    deltaY = -(hypotenuse * Math.Cos(adjustedDirection.ToRadians()));
                }
                else
                {
                    if (_projectedCoordinates[i].X < projectedCenter.X) deltaX = -deltaX;
                    if (_projectedCoordinates[i].Y > projectedCenter.Y) deltaY = -deltaY;
                }

                deltaX = deltaX * zoom;
                deltaY = deltaY * zoom;

                int xOffset = mapCenter.X + (int) deltaX;
                int yOffset = mapCenter.Y + (int) deltaY;

                _screenCoordinates[i] = new Point(xOffset, yOffset);
            }
        }

        /// <summary>
        /// mapSettings is not read. Padding 0 gives the tight box that the label layout and tap
        /// tests use.
        /// </summary>
        public void SetBoundingRectangle(MapSettings mapSettings)
        {
            _boundingRectangle = Drawer.GetPolygonBoundingRectangle(_screenCoordinates, 0);
        }

        public void SetLabelRectangle(Graphics graphics)
        {
            if (!string.IsNullOrEmpty(Name))
            {
                _labelRectangle = Drawer.GetLabelRectangle(_boundingRectangle, graphics, Name);
            }
        }

        /// <summary>
        /// A highlighted line is tested against its padded highlight box, any other line against
        /// its tight bounding box, so a tap anywhere inside the box counts, not only one near the
        /// line.
        /// </summary>
        public bool IsTapOn(Point tapPoint)
        {
            if (IsHighlighted) return Drawer.VertexInClipRectangle(tapPoint, _highlightRectangle);
            else return Drawer.VertexInClipRectangle(tapPoint, _boundingRectangle);
        }

        /// <summary>
        /// Builds integer bounds of the projected points. The origin rounds away from zero and the
        /// size rounds up: minX 3.2 and maxX 7.5 give x 4 and width ceil(4.3) = 5, while minX -3.2
        /// gives x -4.
        /// </summary>
        public Rectangle GetExtent()
        {
            var minY = 0.0;
            var minX = 0.0;
            var maxX = 0.0;
            var maxY = 0.0;

            foreach (var point in _projectedCoordinates)
            {
                if (point != null)
                {
                    if (minX == 0 || point.X < minX)
                        minX = point.X;
                    if (maxX == 0 || point.X > maxX)
                        maxX = point.X;
                    if (minY == 0 || point.Y < minY)
                        minY = point.Y;
                    if (maxY == 0 || point.Y > maxY)
                        maxY = point.Y;
                }
            }

            var x = minX < 0 ? (int)Math.Floor(minX) : (int)Math.Ceiling(minX);
            var y = minY < 0 ? (int)Math.Floor(minY) : (int)Math.Ceiling(minY);
            var width = (int)Math.Ceiling(maxX - minX);
            var height = (int)Math.Ceiling(maxY - minY);

            return new Rectangle(x, y, width, height);
        }

        #endregion

        #region Layer Editing Members

        /// <summary>
        /// Grows all three arrays by one but fills only the new GPS slot. The projected and screen
        /// slots keep default values until Project and SetScreenCoordinates run, so call those two
        /// before DrawAndConnectLastVertex or GetPerimeter.
        /// </summary>
        public void AddNewVertex(GpsCoordinate gpsCoordinate)
        {
            GpsCoordinate[] newGpsCoords = new GpsCoordinate[_gpsCoordinates.Length + 1];
            PointD[] newProjCoords = new PointD[_projectedCoordinates.Length + 1];
            Point[] newScreenCoords = new Point[_screenCoordinates.Length + 1];

            for (int i = 0; i < _gpsCoordinates.Length; i++)
            {
                newGpsCoords[i] = _gpsCoordinates[i];
            }

            for (int i = 0; i < _projectedCoordinates.Length; i++)
            {
                newProjCoords[i] = _projectedCoordinates[i];
            }

            for (int i = 0; i < _screenCoordinates.Length; i++)
            {
                newScreenCoords[i] = _screenCoordinates[i];
            }

            newGpsCoords[newGpsCoords.Length - 1] = gpsCoordinate;
            _gpsCoordinates = newGpsCoords;
            _projectedCoordinates = newProjCoords;
            _screenCoordinates = newScreenCoords;
        }

        /// <summary>
        /// Draws only what the latest vertex adds and leaves earlier parts as already drawn. The
        /// first vertex gets a red circle; after that, the last vertex gets a circle and a red
        /// segment from the vertex before it.
        /// </summary>
        public void DrawAndConnectLastVertex(Graphics graphics)
        {
            if (_screenCoordinates.Length >= 1)
            {
                if (_screenCoordinates.Length ==1)
                {
                    Drawer.DrawCircleOutline(graphics, _screenCoordinates[0], Color.Red, 2);
                }
                else
                {
                    var startPoint = _screenCoordinates[_screenCoordinates.Length - 2];
                    var endPoint = _screenCoordinates[_screenCoordinates.Length - 1];
                    Drawer.DrawCircleOutline(graphics, endPoint, Color.Red, 2);
                    using (var pen = new Pen(Color.Red))
                    {
                        graphics.DrawLine(pen, startPoint.X, startPoint.Y, endPoint.X, endPoint.Y);
                    }
                }
            }
        }

        /// <summary>
        /// Redraws the whole unfinished line. The i == 0 branch circles the first vertex once, and
        /// each pass circles vertex i + 1 and joins it to vertex i, so n vertices give n circles
        /// and n - 1 segments.
        /// </summary>
        public void DrawInProgress(Graphics graphics)
        {
            if (_screenCoordinates != null && _screenCoordinates.Length >= 1)
            {
                if (_screenCoordinates.Length == 1)
                {
                    Point pt = new Point(_screenCoordinates[0].X, _screenCoordinates[0].Y);
                    Drawer.DrawCircleOutline(graphics, pt, Color.Red, 2);
                }
                else
                {
                    for (int i = 0; i < _screenCoordinates.Length - 1; i++)
                    {
                        if (i == 0)
                        {
                            Drawer.DrawCircleOutline(graphics, _screenCoordinates[0], Color.Red, 2);
                        }

                        Drawer.DrawCircleOutline(graphics, _screenCoordinates[i + 1], Color.Red, 2);
                        using (var pen = new Pen(Color.Red))
                        {
                            graphics.DrawLine(pen, _screenCoordinates[i].X, _screenCoordinates[i].Y,
                                _screenCoordinates[i + 1].X, _screenCoordinates[i + 1].Y);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sums segment lengths in projected units along the open line, with no closing segment
        /// back to the start; fewer than two points give 0. Points (0,0), (3,4) and (3,10) give 5 +
        /// 6 = 11.
        /// </summary>
        public double GetPerimeter()
        {
            var result = 0.0;
            if (_projectedCoordinates.Length > 1)
            {
                var start = _projectedCoordinates[0];
                for (int i = 1; i < _projectedCoordinates.Length; i++)
                {
                    var finish = _projectedCoordinates[i];
                    result += GetDistance(start, finish);
                    start = finish;
                }
            }

            return result;
        }

        /// <summary>
        /// Straight-line distance between two projected points, in projected units.
        /// </summary>
        public double GetDistance(PointD start, PointD finish)
        {
            return Math.Sqrt(Math.Pow(finish.X - start.X, 2) + Math.Pow(finish.Y - start.Y, 2));
        }

        #endregion
    }
}
