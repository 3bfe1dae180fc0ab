namespace Velviza.Frs.FieldLayout
{
    using System;
    using System.Drawing;
    using System.Globalization;

    using Velviza.Frs.Database.Data;
    using Velviza.Gps;

    public class FieldMapperCalculator
    {
        private const int MaximumPlotPixelWidthOrHeight = 100;
        private const int MinimumLabelPixels = 30;
        private const int MinimumPlotPixelWidthOrHeight = 30;
        private const int XAxisExtentPadding = 35;
        private const int YAxisExtentPadding = 20;

        /// <summary>
        /// The multiplier scales every padding and threshold constant to the screen density.
        /// </summary>
        public FieldMapperCalculator(int resolutionMultiplier)
        {
            this.ResolutionMultiplier = resolutionMultiplier;
        }

        public int ResolutionMultiplier { get; private set; }

        public int PlotPixelWidth { get; private set; }

        public int PlotPixelHeight { get; private set; }

        public Size PlotPixelSize => new Size(this.PlotPixelWidth, this.PlotPixelHeight);

        public int FieldPixelHeight { get; private set; }

        public int FieldPixelWidth { get; private set; }

        public PlotPosition MinimumPlotVisible { get; private set; }

        public PlotPosition MaximumPlotVisible { get; private set; }

        /// <summary>
        /// The threshold scales with ResolutionMultiplier, so at multiplier 2 both sides need 60
        /// px. Both thresholds are 30, so labels show exactly when plots draw.
        /// </summary>
        public bool DrawLabel => this.PlotPixelWidth >= FieldMapperCalculator.MinimumLabelPixels * this.ResolutionMultiplier
            && this.PlotPixelHeight >= FieldMapperCalculator.MinimumLabelPixels * this.ResolutionMultiplier;

        public bool DrawPlot => this.PlotPixelHeight >= FieldMapperCalculator.MinimumPlotPixelWidthOrHeight * this.ResolutionMultiplier
            && this.PlotPixelWidth >= FieldMapperCalculator.MinimumPlotPixelWidthOrHeight * this.ResolutionMultiplier;

        public static double GetMapMinimumZoomValue(double plotDepth, double plotWidth)
        {
            if (plotDepth > plotWidth)
            {
                // The zoom is set by the smaller side, so that side reaches 30 px. Depth 10 and
                // width 4 give 30 / 4 = 7.5, making the plot 30 by 75 px. ResolutionMultiplier is
                // not applied here.
                return FieldMapperCalculator.MinimumPlotPixelWidthOrHeight / plotWidth;
            }
            else
            {
                return FieldMapperCalculator.MinimumPlotPixelWidthOrHeight / plotDepth;
            }
        }

        public static double GetMapMaximumZoomValue(double plotDepth, double plotWidth)
        {
            if (plotDepth > plotWidth)
            {
                // This also uses the smaller side, so the longer side can exceed 100 px. Depth 10
                // and width 4 give 25, a 100 by 250 px plot.
                return FieldMapperCalculator.MaximumPlotPixelWidthOrHeight / plotWidth;
            }
            else
            {
                return FieldMapperCalculator.MaximumPlotPixelWidthOrHeight / plotDepth;
            }
        }

        /// <summary>
        /// Determines the position of the current location on the screen.  The current location is a pixel representation of the current
        /// gps coorinate
        /// </summary>
        /// <param name="leftBaseCoordinate">The gps coordinate of the left base</param>
        /// <param name="currentLocationCoordinate">The gps coordinate of the current location</param>
        /// <param name="leftBaseScreenPoint">The bottom left point on the screen</param>
        /// <param name="rotation">The degree of rotation of the map</param>
        /// <param name="xAxisZoom">The zoom value for the x-axis</param>
        /// <param name="yAxisZoom">The zoom value for the y-axis</param>
        /// <returns></returns>
        public static Point GetCurrentPositionScreenCoordinate(GpsCoordinate leftBaseCoordinate, GpsCoordinate currentLocationCoordinate, Point leftBaseScreenPoint, double rotation, double xAxisZoom, double yAxisZoom)
        {
            double angle = GreatCircle.GetBearing(leftBaseCoordinate, currentLocationCoordinate);
            double distance = GreatCircle.GetDistance(leftBaseCoordinate, currentLocationCoordinate);
            double angleDegree = angle + rotation;
            // Only one wrap is applied. Sin and Cos are periodic, so sums above 360 or below -360
            // still place the point correctly.
            if (angleDegree < 0)
            {
                angleDegree += 360;
            }
            double angleRadian = angleDegree.ToRadians();
            // Adding .5 before the cast rounds positive offsets to nearest. The cast truncates
            // toward zero. Bearing 90, rotation 0, distance 10 and x zoom 3 give x +30 and y 0.
            int xdis = (int)((xAxisZoom * distance * Math.Sin(angleRadian)) + .5);
            // Screen Y grows downward, so a northward offset (positive cosine) is negated to move
            // up from the base point.
            int ydis = -(int)((yAxisZoom * distance * Math.Cos(angleRadian)) + .5);
            return new Point(leftBaseScreenPoint.X + xdis, leftBaseScreenPoint.Y + ydis);
        }

        /// <summary>
        /// Determines the position of the current location on the screen
        /// </summary>
        /// <param name="leftBaseScreenPoint">The bottom left point on the screen</param>
        /// <param name="basePointPadding">The number of pixels to have between the base point line and the x and y axis</param>
        /// <param name="basePointDistance">The number of pixels between left based point and the current distance base point</param>
        /// <param name="mapWidth">The width of the map</param>
        /// <returns></returns>
        public static Point GetCurrentPositionScreenCoordinate(Point leftBaseScreenPoint, int basePointPadding, double basePointDistance, int mapWidth)
        {
            // if the distance is greater than the width return the right view port minus padding for the base point offset
            if ((int)(leftBaseScreenPoint.X + basePointDistance) > mapWidth - basePointPadding)
            {
                // The position is clamped so the marker stays padding pixels inside the right
                // edge.
                return new Point(mapWidth - basePointPadding, leftBaseScreenPoint.Y);
            }

            return new Point((int)(leftBaseScreenPoint.X + basePointDistance), leftBaseScreenPoint.Y);
        }

        /// <summary>
        /// Determines the position of the current location on the screen
        /// </summary>
        /// <param name="basePointPadding">The number of pixels to have between the base point line and the x and y axis</param>
        /// <param name="mapHeight">The height of the map</param>
        /// <returns></returns>
        public static Point GetCurrentPositionScreenCoordinate(int basePointPadding, int mapHeight)
        {
            // This is the bottom-left corner inset by the padding on both axes.
            return new Point(basePointPadding, mapHeight - basePointPadding);
        }

        /// <summary>
        /// Recalculate height of a plot based on the zoom value
        /// </summary>
        /// <param name="zoomValue">The amount to zoom into a map</param>
        /// <param name="plotDepth">The depth of the plot</param>
        /// <param name="rangesDeep">The number of ranges deep in the field</param>
        public void UpdatePlotPixelHeightByZoom(double zoomValue, double plotDepth, int rangesDeep)
        {
            // The multiply and divide by rangesDeep cancel, so this is zoomValue * plotDepth
            // truncated. For example, zoom 2.5 and depth 7 give 17.5, stored as 17.
            this.PlotPixelHeight = (int)((zoomValue * plotDepth * rangesDeep) / rangesDeep);
            // Field height is built from the truncated plot height, so it is always an exact
            // multiple of PlotPixelHeight. With 17 px plots and 4 ranges it is 68 px.
            this.FieldPixelHeight = this.PlotPixelHeight * rangesDeep;
        }

        /// <summary>
        /// Recalculate width of a plot based on the zoom value
        /// </summary>
        /// <param name="zoomValue">The amount to zoom into a map</param>
        /// <param name="plotWidth">The width of the plot</param>
        /// <param name="rowsWide">The number of rows wide in the field</param>
        public void UpdatePlotPixelWidthByZoom(double zoomValue, double plotWidth, int rowsWide)
        {
            // The rowsWide terms cancel, leaving zoomValue * plotWidth truncated toward zero.
            this.PlotPixelWidth = (int)((zoomValue * plotWidth * rowsWide) / rowsWide);
            this.FieldPixelWidth = this.PlotPixelWidth * rowsWide;
        }

        public void UpdateFieldPixelWidth(int pixels)
        {
            this.FieldPixelWidth = pixels;
        }

        public void UpdateFieldPixelHeight(int pixels)
        {
            this.FieldPixelHeight = pixels;
        }

        /// <summary>
        /// Determines which plot is at the lowest left most part of the screen
        /// </summary>
        /// <param name="leftBaseScreenCoordinate">The bottom left point on the screen</param>
        /// <param name="mapHeight">The height of the map</param>
        public void UpdateMinimumPlotVisible(Point leftBaseScreenCoordinate, int mapHeight)
        {
            // for the base point to be visible the Y coordinate must not be negative
            if (leftBaseScreenCoordinate.Y < 0)
            {
                this.MinimumPlotVisible = null;
                return;
            }

            // get max distance the base point is offset to the left and bottom
            int maxYdistance = leftBaseScreenCoordinate.Y - mapHeight;
            // This is negated so that a base point left of the screen gives a positive hidden
            // width.
            int xdistance = -leftBaseScreenCoordinate.X;

            // determine minimum range value
            int range = maxYdistance < 1 ? 1 : (int)Math.Ceiling((double)maxYdistance / (double)this.PlotPixelHeight);
            int row = xdistance < 1 ? 1 : (int)Math.Ceiling((double)xdistance / (double)this.PlotPixelWidth);

            this.MinimumPlotVisible = new PlotPosition(range, row);
        }

        /// <summary>
        /// Determines which plot is at the upper right most part of the screen
        /// </summary>
        /// <param name="leftBaseScreenCoordinate">The bottom left point on the screen</param>
        /// <param name="mapWidth">The width of the map</param>
        /// <param name="rangesDeep">The number of ranges deep in the field</param>
        /// <param name="rowsWide">The number of rows wide in the field</param>
        public void UpdateMaximumPlotVisible(Point leftBaseScreenCoordinate, int mapWidth, int rangesDeep, int rowsWide)
        {
            // if the left base screen coordinate is greater than the width of the map panel
            // no portion of the plot map is visible
            if (leftBaseScreenCoordinate.X > mapWidth)
            {
                this.MaximumPlotVisible = null;
                return;
            }

            // get max distance the base point is offset left to right
            int maxYdistance = leftBaseScreenCoordinate.Y;
            int xdistance = mapWidth - leftBaseScreenCoordinate.X;

            // determine maximum range value
            int range = (int)(Math.Ceiling((double)maxYdistance / (double)this.PlotPixelHeight));
            if (range > rangesDeep)
            {
                range = rangesDeep;
            }
            else if (range < 1)
            {
                range = 1;
            }

            int row = (int)(Math.Ceiling((double)xdistance / (double)this.PlotPixelWidth));
            if (row > rowsWide)
            {
                row = rowsWide;
            }
            else if (row < 1)
            {
                row = 1;
            }

            this.MaximumPlotVisible = new PlotPosition(range, row);
        }

        /// <summary>
        /// Gets the zoom value to fit the entire field on the map panel
        /// </summary>
        /// <param name="mapWidth">The width of the map</param>
        /// <param name="mapHeight">The height of the map</param>
        /// <param name="fieldDepth">The depth of the field</param>
        /// <param name="fieldWidth">The width of the field</param>
        /// <returns></returns>
        public double GetExtentZoomValue(int mapWidth, int mapHeight, double fieldDepth, double fieldWidth)
        {
            int mapHeightExentPadding = mapHeight - (FieldMapperCalculator.XAxisExtentPadding * this.ResolutionMultiplier);
            int mapWidthExtentPadding = mapWidth - (FieldMapperCalculator.XAxisExtentPadding * this.ResolutionMultiplier);
            double yAxisZoomValue = mapHeightExentPadding / fieldDepth;
            double xAxisZoomValue = mapWidthExtentPadding / fieldWidth;
            // The smaller zoom is taken so that both dimensions fit. For a 480x640 map, multiplier
            // 1, depth 100 and width 50: 605/100 = 6.05 beats 445/50 = 8.9.
            return yAxisZoomValue < xAxisZoomValue ? yAxisZoomValue : xAxisZoomValue;
        }

        /// <summary>
        /// Determines the zoom value of the y axis for the entire field to fit into the map panel
        /// </summary>
        /// <param name="mapHeight">The height of the map</param>
        /// <param name="fieldDepth">The depth of the field</param>
        /// <returns></returns>
        public double GetYAxisExtentZoomValue(int mapHeight, double fieldDepth)
        {
            // Padding is taken off both the top and the bottom. A 320 px map at multiplier 2
            // leaves 240 px.
            int mapHeightExentPadding = mapHeight - (FieldMapperCalculator.YAxisExtentPadding * 2 * this.ResolutionMultiplier);
            return mapHeightExentPadding / fieldDepth;
        }

        /// <summary>
        /// Determines the zoom value of the x axis for the entire field to fit into the map panel
        /// </summary>
        /// <param name="mapWidth">The width of the map</param>
        /// <param name="fieldWidth">The width of the field</param>
        /// <returns></returns>
        public double GetXAxisExtentZoomValue(int mapWidth, double fieldWidth)
        {
            int mapWidthExentPadding = mapWidth - ((FieldMapperCalculator.XAxisExtentPadding * 2) * this.ResolutionMultiplier);
            return mapWidthExentPadding / fieldWidth;
        }

        /// <summary>
        /// Gets the number of pixels the field is wide
        /// </summary>
        /// <param name="mapWidth">The width of the map</param>
        /// <returns></returns>
        public int GetExtentFieldPixelWidth(int mapWidth)
        {
            // This matches the padded width in GetXAxisExtentZoomValue, so zoom times fieldWidth
            // lands on this value.
            return mapWidth - ((FieldMapperCalculator.XAxisExtentPadding * 2) * this.ResolutionMultiplier);
        }

        /// <summary>
        /// Gets the number of pixels the field is high
        /// </summary>
        /// <param name="mapHeight">The height of the map</param>
        /// <returns></returns>
        public int GetExtentFieldPixelHeight(int mapHeight)
        {
            return mapHeight - ((FieldMapperCalculator.YAxisExtentPadding * 2) * this.ResolutionMultiplier);
        }

        /// <summary>
        /// Gets the top left screen coordinate for the location of the plot
        /// </summary>
        /// <param name="leftBaseScreenCoordinate">The bottom left point on the screen</param>
        /// <param name="range">The range value</param>
        /// <param name="row">The row value</param>
        /// <returns></returns>
        public Point GetTopLeftScreenCoordinateForPlot(Point leftBaseScreenCoordinate, int range, int row)
        {
            // Only int.MinValue is rejected, because it is the only value where row - 1 below
            // would overflow.
            if (row == int.MinValue)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The row must be greater than {0}", int.MinValue), "row");
            }

            // Row 1 starts at the base X. Range 1 lies directly above the base line, so its top is
            // one plot height up. With base (10,400), 30x40 plots, range 2 and row 3, this gives
            // (70,320).
            return new Point(leftBaseScreenCoordinate.X + (this.PlotPixelWidth * (row - 1)), leftBaseScreenCoordinate.Y - (this.PlotPixelHeight * range));
        }

        /// <summary>
        /// Gets the screen coordinate for the center of a plot
        /// </summary>
        /// <param name="leftBaseScreenCoordinate">The bottom left point on the screen</param>
        /// <param name="range">The range value</param>
        /// <param name="row">The row value</param>
        /// <returns></returns>
        public Point GetScreenCoordinateForCenterOfPlot(Point leftBaseScreenCoordinate, int range, int row)
        {
            Point topLeft = this.GetTopLeftScreenCoordinateForPlot(leftBaseScreenCoordinate, range, row);
            // The halves use integer division, so a 31 px wide plot has its centre 15 px in.
            return new Point((int)(topLeft.X + (this.PlotPixelWidth / 2) + .5), (int)(topLeft.Y + (this.PlotPixelHeight / 2) + .5));
        }
    }
}
