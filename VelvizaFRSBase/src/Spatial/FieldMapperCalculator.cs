/*
 * Converts between plot units and screen pixels for drawing a grid of rows, running right, and
 * ranges, running upward, from a bottom-left screen point. A zoom value is pixels per plot unit.
 * The Update methods turn a zoom into plot and field pixel sizes, which the coordinate methods,
 * DrawPlot, DrawLabel and the visible-plot updates then read, so those sizes must be set first.
 * Pixel thresholds and paddings are scaled by ResolutionMultiplier, except in the minimum and
 * maximum zoom methods.
 */
using System;
using System.Drawing;
using System.Globalization;
using Velviza.Frs.Database.Data;

namespace Velviza.FRS.Base.Spatial
{
    public class FieldMapperCalculator
    {
        public FieldMapperCalculator(int resolutionMultiplier)
        {
            ResolutionMultiplier = resolutionMultiplier;
        }

        private const int MaximumPlotPixelWidthOrHeight = 150;
        private const int MinimumLabelPixels = 30;
        private const int MinimumPlotPixelWidthOrHeight = 40;
        private const int XAxisExtentPadding = 35;
        private const int YAxisExtentPadding = 20;

        public int ResolutionMultiplier { get; private set; }

        public int PlotPixelWidth { get; private set; }

        public int PlotPixelHeight { get; private set; }

        public Size PlotPixelSize
        {
            get
            {
                return new Size(PlotPixelWidth, PlotPixelHeight);
            }
        }

        public int FieldPixelHeight { get; private set; }

        public int FieldPixelWidth { get; private set; }

        public PlotPosition MinimumPlotVisible { get; private set; }

        public PlotPosition MaximumPlotVisible { get; private set; }

        public bool DrawLabel
        {
            get
            {
                // A label needs at least 30 scaled pixels in both directions, for example 60 each
                // at multiplier 2.
                return  PlotPixelWidth >= MinimumLabelPixels * ResolutionMultiplier && PlotPixelHeight >= MinimumLabelPixels * ResolutionMultiplier;
            }
        }

        public bool DrawPlot
        {
            get
            {
                // Drawing a plot needs at least 40 scaled pixels both ways.
                return PlotPixelHeight >= MinimumPlotPixelWidthOrHeight * ResolutionMultiplier && PlotPixelWidth >= MinimumPlotPixelWidthOrHeight * ResolutionMultiplier;
            }
        }

        public double GetMapMinimumZoomValue(double plotDepth, double plotWidth)
        {
            // The zoom bound comes from the smaller plot side, so that side reaches 40 pixels here
            // and 150 in the maximum. Depth 20 and width 5 give 8 and 30, and equal sides use
            // depth.
            if (plotDepth > plotWidth)
            {
                return MinimumPlotPixelWidthOrHeight/plotWidth;
            }
            return MinimumPlotPixelWidthOrHeight/plotDepth;
        }

        public double GetMapMaximumZoomValue(double plotDepth, double plotWidth)
        {
            if (plotDepth > plotWidth)
            {
                return MaximumPlotPixelWidthOrHeight/plotWidth;
            }
            return MaximumPlotPixelWidthOrHeight/plotDepth;
        }

        public static Point GetCurrentPositionScreenCoordinate(Point leftBaseScreenPoint, int basePointPadding, double basePointDistance, int mapWidth)
        {
            // The point is clamped to stay padding pixels inside the right edge. For example, left
            // X 100, distance 450.7, width 600 and padding 20 give X 550 after truncation, while a
            // distance of 500 gives 580.
            if (leftBaseScreenPoint.X + basePointDistance > mapWidth - basePointPadding)
            {
                return new Point(mapWidth - basePointPadding, leftBaseScreenPoint.Y);
            }
            return new Point((int)(leftBaseScreenPoint.X + basePointDistance), leftBaseScreenPoint.Y);
        }

        public static Point GetCurrentPositionScreenCoordinate(int basePointPadding, int mapHeight)
        {
            // This is the bottom-left corner inset by the padding on both axes.
            return new Point(basePointPadding, mapHeight - basePointPadding);
        }

        public void UpdatePlotPixelHeightByZoom(double zoomValue, double plotDepth, int rangesDeep)
        {
            // rangesDeep cancels out, so the height is zoom times depth times the multiplier,
            // truncated; zoom 8, depth 20 and multiplier 2 give 320. The field height is then a
            // whole number of plots, 3200 for 10 ranges.
            PlotPixelHeight = (int)(zoomValue * plotDepth * rangesDeep * ResolutionMultiplier / rangesDeep);
            FieldPixelHeight = PlotPixelHeight * rangesDeep;
        }

        public void UpdatePlotPixelWidthByZoom(double zoomValue, double plotWidth, int rowsWide)
        {
            // Width uses the same calculation, with rowsWide cancelling out.
            PlotPixelWidth = (int)(zoomValue * plotWidth * rowsWide * ResolutionMultiplier / rowsWide);
            FieldPixelWidth = PlotPixelWidth * rowsWide;
        }

        public void UpdateFieldPixelWidth(int pixels)
        {
            // The field size is set directly without changing the plot size, so it may no longer
            // be a whole multiple of plots.
            FieldPixelWidth = pixels;
        }

        public void UpdateFieldPixelHeight(int pixels)
        {
            FieldPixelHeight = pixels;
        }

        public void UpdateMinimumPlotVisible(Point leftBaseScreenCoordinate, int mapHeight)
        {
            // A base point above the top edge means the field, which extends upward from it, lies
            // outside the view.
            if (leftBaseScreenCoordinate.Y < 0)
            {
                MinimumPlotVisible = null;
                return;
            }

            // These are the pixels by which the base sits below the bottom edge and left of the
            // left edge. Each becomes a plot count by ceiling, floored at 1; base Y 1000, height
            // 600 and plot height 100 give range 4.
            var rangeTest = leftBaseScreenCoordinate.Y - mapHeight;
            var rowTest = -1 * (leftBaseScreenCoordinate.X);

            var range = rangeTest < 1 ? 1 : (int)Math.Ceiling((double)rangeTest / PlotPixelHeight);
            var row = rowTest < 1 ? 1 : (int)Math.Ceiling((double)rowTest / PlotPixelWidth);

            MinimumPlotVisible = new PlotPosition(range, row);
        }

        public void UpdateMaximumPlotVisible(Point leftBaseScreenCoordinate, int mapWidth, int rangesDeep, int rowsWide)
        {
            // A base point right of the view means the field starts off screen.
            if (leftBaseScreenCoordinate.X > mapWidth)
            {
                MaximumPlotVisible = null;
                return;
            }

            // Y is the pixel height above the base, and mapWidth minus X is the width to its
            // right. Both become plot counts by ceiling, clamped to the field; Y 450 with plot
            // height 100 gives range 5.
            var rangeTest = leftBaseScreenCoordinate.Y;
            var rowTest = mapWidth - leftBaseScreenCoordinate.X;

            var range = (int)Math.Ceiling((double)rangeTest / PlotPixelHeight);
            if (range > rangesDeep)
            {
                range = rangesDeep;
            }
            else if (range < 1)
            {
                range = 1;
            }
            
            var row = (int)Math.Ceiling((double)rowTest / PlotPixelWidth);
            if (row > rowsWide)
            {
                row = rowsWide;
            }
            else if (row < 1)
            {
                row = 1;
            }

            MaximumPlotVisible = new PlotPosition(range, row);
        }

        public double GetExtentZoomValue(int mapWidth, int mapHeight, double fieldDepth, double fieldWidth)
        {
            // Both axes reserve the same padding, and the smaller ratio is returned so the whole
            // field fits both ways. An 800×600 map at multiplier 1 with depth 100 and width 200
            // gives 5.65 and 3.825, so 3.825 is returned.
            var heightTest = mapHeight - (XAxisExtentPadding * ResolutionMultiplier);
            var widthTest = mapWidth - (XAxisExtentPadding * ResolutionMultiplier);

            var test1 = heightTest / fieldDepth;
            var test2 = widthTest / fieldWidth;

            if (test1 < test2)
            {
                return test1;
            }
            return test2;
        }

        public double GetYAxisExtentZoomValue(int mapHeight, double fieldDepth)
        {
            // Height reserves one minimum plot size, while the X-axis version reserves the padding
            // on both sides.
            var heightTest = mapHeight - MinimumPlotPixelWidthOrHeight * ResolutionMultiplier;
            return heightTest/fieldDepth;
        }

        public double GetXAxisExtentZoomValue(int mapWidth, double fieldWidth)
        {
            var widthTest = mapWidth - ((XAxisExtentPadding * 2) * ResolutionMultiplier);
            return widthTest/fieldWidth;
        }

        public int GetExtentFieldPixelWidth(int mapWidth)
        {
            // These are the same reserved pixels as the matching zoom methods, returned as a field
            // size.
            var widthTest = mapWidth - ((XAxisExtentPadding * 2) * ResolutionMultiplier);
            return widthTest;
        }

        public int GetExtentFieldPixelHeight(int mapHeight)
        {
            var heightTest = mapHeight - MinimumPlotPixelWidthOrHeight * ResolutionMultiplier;
            return heightTest;
        }

        public Point GetTopLeftScreenCoordinateForPlot(Point leftBaseScreenCoordinate, int range, int row)
        {
            // Int32.MinValue is rejected because row - 1 would overflow.
            if (row == Int32.MinValue)
            {
                throw new ArgumentException(
                    String.Format(
                        CultureInfo.InvariantCulture,
                        "The row must be greater than {0}",
                        Int32.MinValue),
                    "row");
            }
            // The top edge is a full range height above the plot's base row. A base point of
            // (50,500), a 30×20 plot, range 2 and row 3 give (110,460).
            return new Point(leftBaseScreenCoordinate.X + (PlotPixelWidth * (row - 1)), leftBaseScreenCoordinate.Y - (PlotPixelHeight * range));
        }

        public Point GetScreenCoordinateForCenterOfPlot(Point leftBaseScreenCoordinate, int range, int row)
        {
            var topLeft = GetTopLeftScreenCoordinateForPlot(leftBaseScreenCoordinate, range, row);
            // Halves are divided as integers before .5 is added and truncated, so odd sizes round
            // down; the example above gives (125,470).
            return new Point((int)(topLeft.X + (PlotPixelWidth / 2) + .5), (int)(topLeft.Y + (PlotPixelHeight / 2) + .5));
        }
    }
}
