using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Velviza.Gps
{
    /// <summary>
    /// Draws the sky plot: the horizon and 45 degree elevation rings, the compass points, and the
    /// satellites at their azimuth and elevation.
    /// </summary>
    public sealed class SatellitePlotter
    {
        private const int Margin = 12;
        private Point _center;
        private int _radius;
        private Size _size;

        /// <summary>
        /// Creates a plotter sized to the control that shows the sky plot.
        /// </summary>
        public SatellitePlotter(Control skyPlot)
        {
            UpdatePlotBounds(skyPlot);
        }

        /// <summary>
        /// Fits the plot to the control's current size.
        /// </summary>
        public void UpdatePlotBounds(Control skyPlot)
        {
            _size = skyPlot.ClientSize;
            _radius = Math.Max(1, Math.Min(_size.Width, _size.Height) / 2 - Margin);
            _center = new Point(_size.Width / 2, _size.Height / 2);
        }

        /// <summary>
        /// Fills the whole plot area and draws the rings, axes and compass points.
        /// </summary>
        public void DrawPlot(Graphics graphics)
        {
            graphics.Clear(Color.White);
            using (var pen = new Pen(Color.Gray))
            {
                graphics.DrawEllipse(pen, _center.X - _radius, _center.Y - _radius, _radius * 2, _radius * 2);
                graphics.DrawEllipse(pen, _center.X - _radius / 2, _center.Y - _radius / 2, _radius, _radius);
                graphics.DrawLine(pen, _center.X - _radius, _center.Y, _center.X + _radius, _center.Y);
                graphics.DrawLine(pen, _center.X, _center.Y - _radius, _center.X, _center.Y + _radius);
            }

            using (var font = new Font(FontFamily.GenericSansSerif, 7, FontStyle.Regular))
            using (var brush = new SolidBrush(Color.Black))
            {
                DrawCentred(graphics, "N", font, brush, new Point(_center.X, _center.Y - _radius - Margin / 2));
                DrawCentred(graphics, "S", font, brush, new Point(_center.X, _center.Y + _radius + Margin / 2));
                DrawCentred(graphics, "E", font, brush, new Point(_center.X + _radius + Margin / 2, _center.Y));
                DrawCentred(graphics, "W", font, brush, new Point(_center.X - _radius - Margin / 2, _center.Y));
            }
        }

        /// <summary>
        /// Draws each visible satellite; the horizon (elevation 0) lies on the outer ring.
        /// </summary>
        public void DrawSatellites(Graphics graphics, Collection<Satellite> satellites)
        {
            double radiusMultiplier = _radius / 90.0;
            foreach (var satellite in satellites)
            {
                if (satellite != null)
                {
                    var point = new Point(_center.X + satellite.GetPlotXOffset(radiusMultiplier),
                                          _center.Y + satellite.GetPlotYOffset(radiusMultiplier));
                    satellite.DrawOnPlot(point, graphics);
                }
            }
        }

        private static void DrawCentred(Graphics graphics, string text, Font font, Brush brush, Point center)
        {
            var size = graphics.MeasureString(text, font);
            graphics.DrawString(text, font, brush, center.X - size.Width / 2, center.Y - size.Height / 2);
        }
    }
}
