using System;
using System.Collections.Generic;
using System.Drawing;
using Velviza.Gps.Projections;

namespace Velviza.Gps.Shapes
{
    /// <summary>
    /// A GPS polygon contains a collection of GPS coordinates that display on the map
    /// </summary>
    public sealed class GpsPolygon : IShape
    {
        #region Members

        // Projected coordinates
        private PointD[] _projectedCoordinates;

        // Screen coordinates
        private Point[] _screenCoordinates;
        
        // The rectangle with the bounds of the polygon
        private Rectangle _boundingRectangle;
        
        // The rectangle with the bounds of the label text
        private Rectangle _labelRectangle;

        // The rectangle with the highlight
        private Rectangle _highlightRectangle;        

        // GPS Coordinates
        private GpsCoordinate[] _gpsCoordinates;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new polygon from the given GPS coordinates.
        /// </summary>
        /// <param name="gpsCoordinates">List of GPS coordinates</param>
        /// <param name="label">The name of the polygon</param>
        public GpsPolygon(IList<GpsCoordinate> gpsCoordinates, string label)
        {
            // The three arrays always share one length; projected and screen slots stay default
            // until Project and SetScreenCoordinates run.
            var vertices = gpsCoordinates.Count;
            _gpsCoordinates = new GpsCoordinate[vertices];
            _projectedCoordinates = new PointD[vertices];
            _screenCoordinates = new Point[vertices];
            // Copies the entries so later changes to the caller's list do not reach this polygon.
            for (var i = 0; i < gpsCoordinates.Count; i++)
            {
                _gpsCoordinates[i] = gpsCoordinates[i];
            }
            Name = label;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the name of the polygon.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// GPS coordinates that make up the polygon
        /// </summary>
        public GpsCoordinate[] GpsCoordinates
        {
            get { return _gpsCoordinates; }
        }

        /// <summary>
        /// Gets the array of projected coordinates.
        /// </summary>
        public PointD[] ProjectedCoordinates
        {
            get { return _projectedCoordinates; }
        }

        /// <summary>
        /// Gets the array of screen coordinates.
        /// </summary>
        public Point[] ScreenCoordinates
        {
            get { return _screenCoordinates; }
        }

        /// <summary>
        /// Gets or sets whether or not the polygon is highlighted (selected).
        /// </summary>
        public bool IsHighlighted { get; set; }

        #endregion Properties

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Draws the polygon on the map, filled or as an outline, with its label and highlight when enabled.
        /// </summary>
        /// <param name="mapSettings">Settings for the map.</param>
        /// <param name="graphics">Graphics to write onto</param>
        public void Draw(MapSettings mapSettings, Graphics graphics)
        {
            // A polygon with fewer than three vertices is never drawn; the check runs before the
            // color lookup.
            if (_screenCoordinates.Length < 3) return;
            var color = mapSettings.GetPolygonColor();
            //  Only bother showing the polygon if there's at least three coordinates.
            if (mapSettings.FillPolygon)
            {
                Drawer.DrawFilledPolygon(graphics, _screenCoordinates, color);
            }
            else
            {
                Drawer.DrawPolygonOutline(graphics, _screenCoordinates, color, 1);
            }

            if (mapSettings.ShowPolygonLabel)
            {
                // Uses the label rectangle from the last SetLabelRectangle call, so that must run
                // after the screen coordinates change or the label lands in the old place.
                Label(mapSettings, graphics);
            }
            if (IsHighlighted)
            {
                // Highlight recomputes the rectangle from the current screen coordinates on every
                // draw, which keeps the rectangle used for hit tests and clipping in step with the
                // view.
                Highlight(mapSettings, graphics);
            }
        }

        /// <summary>
        /// Highlights the bounding rectangle around the polygon
        /// </summary>
        /// <param name="mapSettings">Settings for the map.</param>
        /// <param name="graphics">Graphics to write onto</param>
        public void Highlight(MapSettings mapSettings, Graphics graphics)
        {
            // The rectangle is padded by 1 pixel beyond the vertices so the outline does not cover
            // the polygon's own edge.
            _highlightRectangle = Drawer.GetPolygonBoundingRectangle(_screenCoordinates, 1);
            Drawer.DrawRectangleOutline(Color.Black, 1, _highlightRectangle, graphics);
            IsHighlighted = true;
        }

        /// <summary>
        /// Removes the highlight around the polygon.
        /// </summary>
        /// <returns>Returns the highlight rectangle.</returns>
        public Rectangle RemoveHighlight()
        {
            IsHighlighted = false;
            // Returns a rectangle grown by one more pixel so the caller can invalidate the whole
            // outline, including its line width.
            return Drawer.GetExpandedRectangleBounds(_highlightRectangle, 1);
        }

        /// <summary>
        /// Writes the polygon's label onto the graphical image.
        /// </summary>
        /// <param name="mapSettings">Settings for the map.</param>
        /// <param name="graphics">Graphics to write onto</param>
        public void Label(MapSettings mapSettings, Graphics graphics)
        {
            if (string.IsNullOrEmpty(Name)) return;
            using (var font = Drawer.GetLabelFont())
            {
                using (Brush solidBrush = new SolidBrush(mapSettings.GetPolygonColor()))
                {
                    graphics.DrawString(Name, font, solidBrush, _labelRectangle);
                }
            }
        }

        /// <summary>
        /// Checks to see whether the polygon should be drawn based on the current clipping area of the map.
        /// </summary>
        /// <param name="mapSettings">Settings for the map.</param>
        /// <param name="graphics">Graphics to write onto</param>
        /// <param name="clip">The current clipping area</param>
        /// <returns>Returns true if the polygon should be drawn.</returns>
        public bool NeedsToBeDrawn(MapSettings mapSettings, Graphics graphics, Rectangle clip)
        {
            // Highlighted polygons get priority scheduling, since we want to see that.
            if (IsHighlighted)
            {
                // Until Highlight has drawn once, the highlight rectangle is empty and this check
                // gives nothing.
                if (Drawer.BoundingRectangleInClippingRectangle(_highlightRectangle, clip))
                {
                    return true;
                }
            }

            // Only vertices are tested, so a polygon whose edges cross the clip area with every
            // vertex outside it is not caught here.
            foreach (var coordinate in _screenCoordinates)
            {
                if (Drawer.VertexInClipRectangle(coordinate, clip))
                {
                    return true;
                }
            }

            if (mapSettings.ShowPolygonLabel && !string.IsNullOrEmpty(Name))
            {
                // The label can be visible when no vertex is, so its rectangle is checked last.
                return Drawer.BoundingRectangleInClippingRectangle(_labelRectangle, clip);
            }
            return false;
        }

        /// <summary>
        /// Projects the GPS coordinates onto the map.
        /// </summary>
        /// <param name="projector">The projection method to use.</param>
        public void Project(IProjector projector)
        {
            // Must run before SetScreenCoordinates, GetExtent, GetPerimeter and GetArea, which all
            // read the projected array.
            for (var i = 0; i < _gpsCoordinates.Length; i++)
            {
                var x = projector.GetXCoordinate(_gpsCoordinates[i]);
                var y = projector.GetYCoordinate(_gpsCoordinates[i]);
                _projectedCoordinates[i] = new PointD(x, y);
            }
        }

        /// <summary>
        /// Given the projected center, sets the projected coordinates based on their adjusted distances from the center.
        /// </summary>
        /// <param name="projectedCenter">Center coordinate already projected onto the map</param>
        /// <param name="mapCenter">The center coordinate of the map the polygon is projected onto</param>
        /// <param name="zoom">The zoom level to draw the shape at</param>
        /// <param name="rotation">The rotation the map</param>
        public void SetScreenCoordinates(PointD projectedCenter, Point mapCenter, double zoom, double rotation)
        {
            for (var i = 0; i < _projectedCoordinates.Length; i++)
            {
                // The sign of each delta is lost here and restored below in each branch.
                var deltaX = Math.Abs(projectedCenter.X - _projectedCoordinates[i].X);
                var deltaY = Math.Abs(projectedCenter.Y - _projectedCoordinates[i].Y);

                // Screen Y grows downward, so a point north of the center (larger projected Y)
                // gets a negative delta.
                if (rotation == 0)
                {
                    // Do not need to rotate the projected coordinates.
                    if (_projectedCoordinates[i].X < projectedCenter.X)
                    {
                        deltaX = -deltaX;
                    }
                    if (_projectedCoordinates[i].Y > projectedCenter.Y)
                    {
                        deltaY = -deltaY;
                    }
                }
                else
                {
                    // We need to rotate the projected coordinate, so math gets a little funny.
                    if (_projectedCoordinates[i].X < projectedCenter.X)
                    {
                        deltaX = -deltaX;
                    }
                    if (_projectedCoordinates[i].Y < projectedCenter.Y)
                    {
                        deltaY = -deltaY;
                    }
                    var angle = Math.Atan2(deltaX, deltaY).ToDegrees();
                    angle += rotation;
                    // Distance from the origin to (deltaX, deltaY), i.e. the point's distance from
                    // the projected center.
                    var distance = new PointD(0, 0).CalculateDistance(new PointD(deltaX, deltaY)); // distance to origin.
                    deltaX = distance * Math.Sin(angle.ToRadians());
                    deltaY = -(distance * Math.Cos(angle.ToRadians()));
                }
                // Adjust for zoom
                deltaX *= zoom;
                deltaY *= zoom;

                // Each delta is truncated toward zero, so a delta of 2.9 pixels becomes 2 and of
                // -2.9 becomes -2.
                var screenX = mapCenter.X + (int)deltaX;
                var screenY = mapCenter.Y + (int)deltaY;
                _screenCoordinates[i] = new Point(screenX, screenY);
            }
        }

        /// <summary>
        /// Sets the bounding rectangle based on extents of polygon.
        /// </summary>
        /// <param name="mapSettings">Settings for the map.</param>
        public void SetBoundingRectangle(MapSettings mapSettings)
        {
            // Padding 0 gives the tight bounds; SetLabelRectangle and IsTapOn depend on this being
            // current.
            _boundingRectangle = Drawer.GetPolygonBoundingRectangle(_screenCoordinates, 0);
        }

        /// <summary>
        /// Sets the rectangle that encloses the label text.
        /// </summary>
        /// <param name="graphics">Graphics to write onto</param>
        public void SetLabelRectangle(Graphics graphics)
        {
            if (!string.IsNullOrEmpty(Name))
            {
                // With no name the previous label rectangle is kept unchanged.
                _labelRectangle = Drawer.GetLabelRectangle(_boundingRectangle, graphics, Name);
            }
        }

        /// <summary>
        /// Checks to see if the tapped vertex is inside the polygon's vertices
        /// </summary>
        /// <param name="tapPoint">Tap point</param>
        /// <returns>Returns true if the vertex is inside the polygon</returns>
        public bool IsTapOn(Point tapPoint)
        {
            if (IsHighlighted)
            {
                // When highlighted, the slightly larger highlight rectangle is the hit area.
                return Drawer.VertexInClipRectangle(tapPoint, _highlightRectangle);
            }
            return Drawer.VertexInClipRectangle(tapPoint, _boundingRectangle);
        }

        /// <summary>
        /// Gets the extent of the polygon based on it's GPS coordinates.
        /// </summary>
        /// <returns>Rectangle of shape extent</returns>
        public Rectangle GetExtent()
        {
            // Zero doubles as "not set yet", so a coordinate lying exactly on 0 in X or Y does not
            // fix that edge and a later value replaces it.
            double top = 0;
            double left = 0;
            double right = 0;
            double bottom = 0;

            foreach (var coordinate in _projectedCoordinates)
            {
                // Skips slots that are still null, such as the one AddNewVertex leaves before
                // Project runs.
                if (coordinate == null) continue;
                if (left == 0 || coordinate.X < left)
                {
                    left = coordinate.X;
                }
                if (right == 0 || coordinate.X > right)
                {
                    right = coordinate.X;
                }
                if (top == 0 || coordinate.Y < top)
                {
                    top = coordinate.Y;
                }
                if (bottom == 0 || coordinate.Y > bottom)
                {
                    bottom = coordinate.Y;
                }
            }

            // Rounds away from zero: left -3.2 gives -4, left 3.2 gives 4.
            var x = (left < 0) ? (int)Math.Floor(left) : (int)Math.Ceiling(left);
            var y = (top < 0) ? (int)Math.Floor(top) : (int)Math.Ceiling(top);

            // Width and height round up from the unrounded edges: left 1.2, right 5.1 gives width
            // 4.
            var width = (int)Math.Ceiling(right - left);
            var height = (int)Math.Ceiling(bottom - top);

            return new Rectangle(x, y, width, height);
        }

        /// <summary>
        /// Adds a point (vertex) at the given coordinates. 
        /// </summary>
        /// <param name="gpsCoordinate">GPS location of the new vertex.</param>
        public void AddNewVertex(GpsCoordinate gpsCoordinate)
        {
            // Each of the three arrays grows by one so they keep the same length.
            var gpsCoordinates = new GpsCoordinate[_gpsCoordinates.Length + 1];
            var projectedCoordinates = new PointD[_projectedCoordinates.Length + 1];
            var screenCoordinates = new Point[_screenCoordinates.Length + 1];
            
            // Transfer over all of the current GPS coordinates.
            for (var i = 0; i < _gpsCoordinates.Length; i++)
            {
                gpsCoordinates[i] = _gpsCoordinates[i];
            }
            // Transfer over the projected coordinate array.
            for (var i = 0; i < _projectedCoordinates.Length; i++)
            {
                projectedCoordinates[i] = _projectedCoordinates[i];
            }
            // Transfer over the current screen coordinates.
            for (var i = 0; i < _screenCoordinates.Length; i++)
            {
                screenCoordinates[i] = _screenCoordinates[i];
            }

            // Add the new coordinate to the gpsCoordinates.
            gpsCoordinates[gpsCoordinates.Length - 1] = gpsCoordinate;
            _gpsCoordinates = gpsCoordinates;
            _projectedCoordinates = projectedCoordinates;
            _screenCoordinates = screenCoordinates;
        }

        /// <summary>
        /// Draws the last added vertex and points to the previous added vertex.
        /// </summary>
        /// <param name="graphics">Graphics object.</param>
        public void DrawAndConnectLastVertex(Graphics graphics)
        {
            // With no vertices nothing is drawn.
            if(_screenCoordinates.Length >= 1)
            {
                // A single vertex has no previous vertex to connect to, so only its circle is
                // drawn.
                if (_screenCoordinates.Length == 1)
                {
                    Drawer.DrawCircleOutline(graphics, _screenCoordinates[0], Color.Red, 2);
                    return;
                }
                // Only the newest segment is drawn, so the earlier segments must already be on the
                // canvas.
                var startPoint = _screenCoordinates[_screenCoordinates.Length - 2];
                var endPoint = _screenCoordinates[_screenCoordinates.Length - 1];
                Drawer.DrawCircleOutline(graphics, endPoint, Color.Red, 2);
                using (var pen = new Pen(Color.Red))
                {
                    graphics.DrawLine(pen, startPoint.X, startPoint.Y, endPoint.X, endPoint.Y);
                }
            }
        }

        /// <summary>
        /// Draws the entire polygon, all vertices and line segments connected.
        /// </summary>
        /// <param name="graphics">Graphics object (canvas).</param>
        public void DrawInProgress(Graphics graphics)
        {
            if (_screenCoordinates == null || _screenCoordinates.Length < 1) return;

            // A lone vertex is shown as a circle because there is no segment to draw.
            if (_screenCoordinates.Length == 1)
            {
                var singleCoordinate = new Point(_screenCoordinates[0].X, _screenCoordinates[0].Y);
                Drawer.DrawCircleOutline(graphics, singleCoordinate, Color.Red, 2);
                return;
            }

            // Draws n-1 open segments with no closing edge back to the first vertex; each vertex
            // gets one circle, the first one inside the loop.
            for (var vertex = 0; vertex < _screenCoordinates.Length - 1; vertex++)
            {
                if (vertex == 0)
                {
                    Drawer.DrawCircleOutline(graphics, _screenCoordinates[0], Color.Red, 2);
                }
                Drawer.DrawCircleOutline(graphics, _screenCoordinates[vertex + 1], Color.Red, 2);
                using (var pen = new Pen(Color.Red))
                {
                    graphics.DrawLine(pen, _screenCoordinates[vertex].X, _screenCoordinates[vertex].Y,
                                      _screenCoordinates[vertex + 1].X, _screenCoordinates[vertex + 1].Y);
                }
            }
        }

        /// <summary>
        /// Gets the perimeter of the polygon.
        /// </summary>
        /// <returns>Returns the perimeter.</returns>
        public double GetPerimeter()
        {
            double perimeter = 0;
            // Sums the chain from the first to the last vertex plus the closing edge back to the
            // first vertex. Square (0,0),(1,0),(1,1),(0,1) gives 4.
            if (_projectedCoordinates.Length > 1)
            {
                var start = _projectedCoordinates[0];
                for (var i = 1; i < _projectedCoordinates.Length; i++)
                {
                    var end = _projectedCoordinates[i];
                    perimeter += GetDistance(start, end);
                    start = end;
                }
                perimeter += GetDistance(start, _projectedCoordinates[0]);
            }
            return perimeter;
        }

        /// <summary>
        /// Calculates the area of the polygon using the "shoelace" method.
        /// </summary>
        /// <returns>Returns the area of the polygon.</returns>
        public double GetArea()
        {
            double area = 0;
            // With fewer than three vertices the area stays 0.
            if (_projectedCoordinates.Length > 2)
            {
                // Set the first (and last) Xn*Yn+1 - Xn+1*Yn to 0, since they're are not calculated below and
                // are part of the calculation of the area using the shoelace method.
                var xxValue = new double[_projectedCoordinates.Length];
                var yyValue = new double[_projectedCoordinates.Length];
                xxValue[0] = 0;
                yyValue[0] = 0;
                xxValue[_projectedCoordinates.Length - 1] = 0;
                yyValue[_projectedCoordinates.Length - 1] = 0;

                // Pairs consecutive vertices; the wrap term from the last vertex back to the first
                // is added after the loop.
                for (var i = 0; i < _projectedCoordinates.Length - 1; i++)
                {
                    // Pairs with a not-yet-projected vertex are left out.
                    if (_projectedCoordinates[i] != null && _projectedCoordinates[i + 1] != null)
                    {
                        var xx = _projectedCoordinates[i].X*_projectedCoordinates[i + 1].Y;
                        var yy = _projectedCoordinates[i].Y*_projectedCoordinates[i + 1].X;
                        area += xx - yy;
                    }
                }
                var last = _projectedCoordinates.Length - 1;
                if (_projectedCoordinates[last] != null && _projectedCoordinates[0] != null)
                {
                    area += _projectedCoordinates[last].X*_projectedCoordinates[0].Y -
                            _projectedCoordinates[last].Y*_projectedCoordinates[0].X;
                }
            }
            // Square (0,0),(2,0),(2,2),(0,2): the terms give 0+4+4+0=8, halved to 4.
            area /= 2;
            // Area is still a *signed* quantity, taking the absolute value will remedy this.
            area = Math.Abs(area);
            return area;
        }

        /// <summary>
        /// Calculates the distance between two points
        /// </summary>
        /// <param name="start">Starting point</param>
        /// <param name="finish">Finishing point</param>
        /// <returns>Returns the distance</returns>
        public double GetDistance(PointD start, PointD finish)
        {
            // Straight-line distance in projected units, e.g. (0,0) to (3,4) gives 5.
            return Math.Sqrt(Math.Pow((finish.X - start.X), 2) + Math.Pow((finish.Y - start.Y), 2));
        }

        #endregion Public Methods
    }
}
