/*
 * Draws a navigation compass into a control and keeps a distance readout up to date. Assigning
 * CurrentGpsCoordinate or DestinationGpsCoordinate stores the value, recomputes the great-circle
 * distance and pushes the text to the detail view boxes through ThreadSafe. Speed and
 * CurrentBearing are plain values that are read only when the compass is painted. DrawCompass
 * renders into an off-screen bitmap sized from the bounds cached by UpdatePlotBounds, which the
 * constructor runs once and which must run again after the control resizes. The arrow is drawn
 * only when GpsData reports a fix and both the stored distance and the speed exceed their
 * thresholds.
 */
namespace Velviza.Frs.FieldLayout
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.Windows.Forms;
    using Velviza.Frs.Database.Data;
    using Velviza.Gps;
    using Resco.Controls.DetailView;

    public class CompassArrowPlotter
    {
        /// <summary>
        /// Pen width in pixels; it also pulls the border and circle one pixel inside the bitmap and
        /// sets the size of the center dot.
        /// </summary>
        private const int BorderWidth = 1;
        /// <summary>
        /// Pixels kept between the compass circle and the control edge, subtracted in GetRadius.
        /// </summary>
        private const int Padding = 2;

        /// <summary>
        /// DrawCompass hides the arrow unless Speed is strictly greater than this, in whatever
        /// units Speed is assigned in.
        /// </summary>
        private const double StopShowingArrowSpeed = 0.2;

        /// <summary>
        /// The arrow is hidden unless DistanceBetweenCurrentAndDestinationCoordinates is strictly
        /// greater than this, in the units GreatCircle.GetDistance returns.
        /// </summary>
        private const int StopShowingArrowWhenWithinThisDistance = 1;

        private static readonly Color ArrowColor = Color.DarkViolet;

        private static readonly Color BackgroundColor = Color.LightGray;
        /// <summary>
        /// Receives the destination label and distance text; the two text boxes can be replaced
        /// later through SetControlFields.
        /// </summary>
        private readonly DetailView _detailViewNavigation;
        private readonly FieldMapper _fieldMapper;
        /// <summary>
        /// Shared GPS state, read here only for FixAvailable when deciding whether to draw the
        /// arrow.
        /// </summary>
        private readonly GpsData _gpsData;
        /// <summary>
        /// Plot geometry cached by UpdatePlotBounds, so DrawCompass uses it without reading the
        /// control again.
        /// </summary>
        private Point _centerPoint;
        private GpsCoordinate _currentGpsCoordinate;
        private GpsCoordinate _destinationGpsCoordinate;
        private int _plotHeight;
        private int _plotWidth;
        private int _radius;
        private ItemTextBox _textBoxDestination;
        private ItemTextBox _textBoxDistance;

        public CompassArrowPlotter(
            Control pictureBox,
            DetailView detailViewNavigation,
            ItemTextBox textBoxDistance,
            ItemTextBox textBoxDestination,
            FieldMapper fieldMapper)
        {
            this._gpsData = GpsData.Instance;
            this._detailViewNavigation = detailViewNavigation;
            this._textBoxDistance = textBoxDistance;
            this._textBoxDestination = textBoxDestination;
            this._fieldMapper = fieldMapper;

            this.UpdatePlotBounds(pictureBox);
        }

        public GpsCoordinate CurrentGpsCoordinate
        {
            get
            {
                return this._currentGpsCoordinate;
            }

            set
            {
                // The field is assigned before the display update, so the new coordinate is kept
                // even when the update throws ObjectDisposedException, which is swallowed.
                try
                {
                    this._currentGpsCoordinate = value;

                    this.CalculateAndDisplayDistance();
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        public GpsCoordinate DestinationGpsCoordinate
        {
            get
            {
                return this._destinationGpsCoordinate;
            }

            set
            {
                try
                {
                    this._destinationGpsCoordinate = value;

                    // Update textBoxDestination.
                    if (this.DestinationGpsCoordinate != null)
                    {
                        // The label comes from the field mapper's selected feature, not from
                        // SelectedDestinationName, so SelectedFeature must be set whenever a
                        // non-null destination is assigned; any exception other than
                        // ObjectDisposedException escapes the setter.
                        ThreadSafe.UpdateDetailViewTextItem(
                            this._detailViewNavigation,
                            this._textBoxDestination,
                            this._fieldMapper.SelectedFeature.Label);
                    }
                    else
                    {
                        ThreadSafe.UpdateDetailViewTextItem(
                            this._detailViewNavigation,
                            this._textBoxDestination,
                            string.Empty);
                    }

                    // The distance is recomputed so that the readout and the arrow gate in
                    // DrawCompass both match the new destination.
                    this.CalculateAndDisplayDistance();
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        public string SelectedDestinationName { get; set; }

        /// <summary>
        /// Read by DrawCompassArrow against the bearing to the destination; assigning it neither
        /// recalculates anything nor triggers a redraw.
        /// </summary>
        public double CurrentBearing { get; set; }

        /// <summary>
        /// Compared with StopShowingArrowSpeed at paint time only.
        /// </summary>
        public double Speed { get; set; }

        /// <summary>
        /// Updated only in CalculateAndDisplayDistance, and there only when both coordinates are
        /// non-null.
        /// </summary>
        public double DistanceBetweenCurrentAndDestinationCoordinates { get; private set; }

        /// <summary>
        /// Redirects later distance and destination updates to new text boxes; their text is not
        /// rewritten until a coordinate setter runs again.
        /// </summary>
        public void SetControlFields(ItemTextBox textBoxDistance, ItemTextBox textBoxDestination)
        {
            this._textBoxDistance = textBoxDistance;
            this._textBoxDestination = textBoxDestination;
        }

        private void CalculateAndDisplayDistance()
        {
            if (this._currentGpsCoordinate != null && this._destinationGpsCoordinate != null)
            {
                // The raw great-circle value is stored and later compared against the arrow
                // threshold, while UnitHelper converts a copy for display using the current unit
                // setting.
                this.DistanceBetweenCurrentAndDestinationCoordinates =
                    GreatCircle.GetDistance(this.DestinationGpsCoordinate, this.CurrentGpsCoordinate);

                double valueForFieldLayout =
                    UnitHelper.GetValueForFieldLayout(
                        this.DistanceBetweenCurrentAndDestinationCoordinates, SystemData.Instance.CurrentUnits);

                // Formatted with the resource-supplied pattern in the current culture, so the
                // decimal separator follows the device locale.
                string displayString = valueForFieldLayout.ToString(
                    FrsFieldLayout.GetResourceString("TwoDecimalPlaceToStringFormat"),
                    CultureInfo.CurrentCulture);

                ThreadSafe.UpdateDetailViewTextItem(
                    this._detailViewNavigation, this._textBoxDistance, displayString);
            }
            else
            {
                // With either coordinate missing, the readout shows a literal 0.
                ThreadSafe.UpdateDetailViewTextItem(
                    this._detailViewNavigation, this._textBoxDistance, "0");
            }
        }

        /// <summary>
        /// Call again after the control resizes, because DrawCompass sizes its bitmap and circle
        /// from these cached values.
        /// </summary>
        public void UpdatePlotBounds(Control pictureBox)
        {
            this._plotHeight = pictureBox.Height;
            this._plotWidth = pictureBox.Width;
            this._centerPoint = GetCenterPoint(pictureBox);
            this._radius = GetRadius(pictureBox);
        }

        public void DrawCompass(Graphics graphics)
        {
            // Drawing goes into an off-screen bitmap of the cached size and is copied to the
            // target with one DrawImage, so no partly drawn frame is shown; a zero width or height
            // makes the Bitmap constructor throw.
            using (Bitmap bitmap = new Bitmap(this._plotWidth, this._plotHeight, PixelFormat.Format32bppRgb))
            {
                using (Graphics bitmapGraphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(BackgroundColor);
                    bitmapGraphics.Clear(BackgroundColor);

                    // The border is drawn at width minus one and height minus one so that the
                    // right and bottom edges of the one-pixel pen stay inside the bitmap.
                    using (Pen pen = new Pen(ArrowColor, BorderWidth))
                    {
                        // Draw a border around the Control.
                        bitmapGraphics.DrawRectangle(pen, 0, 0, this._plotWidth - BorderWidth, this._plotHeight - BorderWidth);

                        int topLeftX = this._centerPoint.X - this._radius;
                        int topLeftY = this._centerPoint.Y - this._radius;
                        // The box starts radius pixels up and left of the center and spans
                        // 2*radius-1; for a 120x100 control the radius is 46 and the center is
                        // (60,50), so the box is at (14,4) and measures 91x91.
                        Rectangle circleBounds = new Rectangle(topLeftX, topLeftY, this._radius * 2 - BorderWidth, this._radius * 2 - BorderWidth);

                        bitmapGraphics.DrawEllipse(pen, circleBounds);

                        int centerTopLeftX = this._centerPoint.X - BorderWidth;
                        int centerTopLeftY = this._centerPoint.Y - BorderWidth;
                        // A 2x2 box one pixel up and left of the center draws the small center
                        // dot.
                        Rectangle centerCircleBounds = new Rectangle(centerTopLeftX, centerTopLeftY, BorderWidth * 2, BorderWidth * 2);

                        bitmapGraphics.DrawEllipse(pen, centerCircleBounds);

                        // Do not show arrow if:
                        // 1. Fix NOT available 
                        // 2. Too close to destination.
                        // 3. Moving too slow.
                        if (this._gpsData.FixAvailable
                            && this.DistanceBetweenCurrentAndDestinationCoordinates > StopShowingArrowWhenWithinThisDistance
                            && this.Speed > StopShowingArrowSpeed)
                        {
                            // Draw compass arrow.
                            this.DrawCompassArrow(bitmapGraphics, pen);
                        }
                    }

                    // Needed to draw double buffered.
                    graphics.DrawImage(bitmap, 0, 0);
                }
            }
        }

        /// <summary>
        /// Each point is the center plus (r·sin, r·cos), so angles are measured from straight down
        /// on screen, where y grows downward. relativeBearing is CurrentBearing minus the bearing
        /// to the destination. The arrow tip sits at the circle point opposite that angle, so when
        /// the heading matches the destination bearing the tip is at the top of the circle.
        /// </summary>
        public void DrawCompassArrow(Graphics bitmapGraphics, Pen pen)
        {
            //  Calculate the current bearing
            double bearing = 0;
            double gpsBearing = this.CurrentBearing;
            //  If no current gps position or destination then there is nothing to draw.
            if (this.CurrentGpsCoordinate == null || this.DestinationGpsCoordinate == null)
            {
                return;
            }

            //  If current gps position and destination are not null then calculate bearing
            if (this.DestinationGpsCoordinate != null && this.CurrentGpsCoordinate != null
                && this.CurrentGpsCoordinate.LongitudeDecimal != 0 && this.DestinationGpsCoordinate.LongitudeDecimal != 0)
            {
                // The bearing stays 0 when either longitude is exactly 0, and the arrow then
                // follows CurrentBearing alone.
                bearing = GreatCircle.GetBearing(this.CurrentGpsCoordinate, this.DestinationGpsCoordinate);
            }

            double relativeBearing = gpsBearing - bearing;

            //  Get the x,y pixel value of the point on the gps circle line relative to
            //  bearing passed into the compass
            double sin = this._radius * Math.Sin(relativeBearing.ToRadians());
            double cos = this._radius * Math.Cos(relativeBearing.ToRadians());
            // Casting to int truncates toward zero, so points can land up to a pixel short of the
            // exact circle.
            int x = this._centerPoint.X + (int)sin;
            int y = this._centerPoint.Y + (int)cos;

            //  Get the x,y pixel value of the point relative to the passed in bearing that is exactly
            //  opposite from the gps bearing circle
            sin = this._radius * Math.Sin(relativeBearing.ToRadians() - 180.ToRadians());
            cos = this._radius * Math.Cos(relativeBearing.ToRadians() - 180.ToRadians());
            // This is the end opposite (x, y), which becomes the arrow tip in points[0].
            int ex = this._centerPoint.X + (int)sin;
            int ey = this._centerPoint.Y + (int)cos;

            //  Create straight line between the opposing points of the gps circle
            //  which means the line dissects the circle.
            bitmapGraphics.DrawLine(pen, ex, ey, x, y);

            //  Draw Arrow at passed in bearing points.
            Point[] points = new Point[5];

            // Get the point on the gps circle line opposite from the bearing.
            points[0].X = ex;
            points[0].Y = ey;

            // Draw the arrow 10 pixels less than the circle opposite the bearing.
            int arrowRadius = this._radius - 10;

            //  Get the left point of the arrow.
            double arrowBearing = relativeBearing + 180 + 20;

            // Example, taking ToRadians as degrees to radians: with the center at (60,60), radius
            // 50 and relativeBearing 0, the tip is (60,10) and arrowRadius is 40. At 200 degrees,
            // sin and cos give -13.68 and -37.59, which truncate to -13 and -37, so the left point
            // is (47,23).
            sin = arrowRadius * Math.Sin(arrowBearing.ToRadians());
            cos = arrowRadius * Math.Cos(arrowBearing.ToRadians());
            ex = this._centerPoint.X + (int)sin;
            ey = this._centerPoint.Y + (int)cos;
            points[1].X = ex;
            points[1].Y = ey;

            //  Get the point on the gps circle line relative to the bearing.
            sin = arrowRadius * Math.Sin((relativeBearing + 180.0).ToRadians());
            cos = arrowRadius * Math.Cos((relativeBearing + 180.0).ToRadians());
            ex = this._centerPoint.X + (int)sin;
            ey = this._centerPoint.Y + (int)cos;
            // In the same example this inner point is (60,20), ten pixels inside the tip along the
            // shaft, which gives the base of the arrowhead its notch.
            points[2].X = ex;
            points[2].Y = ey;

            //  Get the right point of the arrow.
            arrowBearing = relativeBearing + 180 - 20;
            // This mirrors the left point at 160 degrees; in the example it is (73,23).
            sin = arrowRadius * Math.Sin(arrowBearing.ToRadians());
            cos = arrowRadius * Math.Cos(arrowBearing.ToRadians());
            ex = this._centerPoint.X + (int)sin;
            ey = this._centerPoint.Y + (int)cos;
            points[3].X = ex;
            points[3].Y = ey;

            //  Connect back to the original arrow tip point
            points[4].X = points[0].X;
            points[4].Y = points[0].Y;

            // The filled head is drawn over the shaft line, so the two meet at the tip.
            using (Brush solidBrush = new SolidBrush(ArrowColor))
            {
                // Draw the arrow.
                bitmapGraphics.FillPolygon(solidBrush, points);
            }
        }

        private static Point GetCenterPoint(Control control)
        {
            // Integer division rounds odd sizes down, so a width of 121 gives a center x of 60.
            var middleX = control.Width / 2;
            var middleY = control.Height / 2;
            return new Point(middleX, middleY);
        }

        private static int GetRadius(Control control)
        {
            int radius;
            // The smaller side limits the radius so the circle fits, and Padding and two pen
            // widths are subtracted from it. For example, a height of 100 gives 50-2-2=46, and a
            // smaller side under 10 pixels gives a radius of zero or less.
            if (control.Height <= control.Width)
            {
                radius = (control.Height / 2) - Padding - (BorderWidth * 2);
            }
            else
            {
                radius = (control.Width / 2) - Padding - (BorderWidth * 2);
            }

            return radius;
        }
    }
}
