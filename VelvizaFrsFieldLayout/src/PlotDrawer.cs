/*
 * Pre-renders three bitmaps of one plot cell, white, red and green, each with a black one-pixel
 * border, and copies them onto a Graphics when asked. RefillBuffers must run before drawing, and
 * again whenever the plot size changes; until then the three draw methods do nothing. Each refill
 * disposes the old bitmaps before creating new ones. A static helper draws a rectangle outline in
 * the same line colour and width. Dispose releases the bitmaps through ClearBuffers.
 */
using System;
using System.Drawing;

namespace Velviza.Frs.FieldLayout
{
    public class PlotDrawer : IDisposable
    {
        private static readonly Color DefaultColor = Color.White;
        private static readonly Color FillerColor = Color.Red;
        public static readonly Color LineColor = Color.Black;
        private static readonly Color SelectedColor = Color.Green;

        /// <summary>
        /// Pen width for both the cell borders and the map outline.
        /// </summary>
        private const int LineWidth = 1;

        private Bitmap _defaultBuffer;
        private Bitmap _fillerBuffer;
        private Bitmap _selectedBuffer;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        
        /// <summary>
        /// Disposes and nulls each bitmap, so a second call, or a Draw call afterwards, finds null
        /// and does nothing.
        /// </summary>
        private void ClearBuffers()
        {
            if (_defaultBuffer != null)
            {
                _defaultBuffer.Dispose();
                _defaultBuffer = null;
            }
            if (_fillerBuffer != null)
            {
                _fillerBuffer.Dispose();
                _fillerBuffer = null;
            }
            if (_selectedBuffer != null)
            {
                _selectedBuffer.Dispose();
                _selectedBuffer = null;
            }
        }

        public void RefillBuffers(int plotWidth, int plotHeight)
        {
            if (plotWidth > int.MaxValue)
            {
                throw new ArgumentException(string.Format(
                    global::System.Globalization.CultureInfo.InvariantCulture,
                    "The plot width must not be greater than {0}", int.MaxValue), "plotWidth");
            }

            if (plotHeight > int.MaxValue)
            {
                throw new ArgumentException(string.Format(
                    global::System.Globalization.CultureInfo.InvariantCulture,
                    "The plot height must not be greater than {0}", int.MaxValue), "plotHeight");
            }

            // Old bitmaps are released before new ones are made, so repeated refills do not keep
            // earlier buffers alive.
            ClearBuffers();

            // DrawRectangle with width w and height h covers w+1 by h+1 pixels; for a 10x6 plot
            // the bitmap is 11x7 so the right and bottom border lines at x=10 and y=6 fit inside
            // it.
            _defaultBuffer = new Bitmap(plotWidth + 1, plotHeight + 1);
            _fillerBuffer = new Bitmap(plotWidth + 1, plotHeight + 1);
            _selectedBuffer = new Bitmap(plotWidth + 1, plotHeight + 1);

            // One pen is shared by all three buffers and disposed after the last one is drawn.
            using (var linePen = new Pen(LineColor, LineWidth))
            {
                using (Graphics defaultGraphics = Graphics.FromImage(_defaultBuffer))
                {
                    // Clear fills the whole bitmap first, then the border is drawn over its edge
                    // pixels.
                    defaultGraphics.Clear(DefaultColor);
                    defaultGraphics.DrawRectangle(linePen, 0, 0, plotWidth, plotHeight);
                }

                using (Graphics fillerGraphics = Graphics.FromImage(_fillerBuffer))
                {
                    fillerGraphics.Clear(FillerColor);
                    fillerGraphics.DrawRectangle(linePen, 0, 0, plotWidth, plotHeight);
                }

                using (Graphics selectedGraphics = Graphics.FromImage(_selectedBuffer))
                {
                    selectedGraphics.Clear(SelectedColor);
                    selectedGraphics.DrawRectangle(linePen, 0, 0, plotWidth, plotHeight);
                }
            }
        }

        /// <summary>
        /// Copies the prebuilt white cell with its top-left corner at the given point, so the
        /// border is included.
        /// </summary>
        public void DrawDefaultPlot(Graphics graphics, int topLeftX, int topLeftY)
        {
            if (_defaultBuffer != null)
            {
                graphics.DrawImage(_defaultBuffer, topLeftX, topLeftY);
            }
        }

        public void DrawSelectedPlot(Graphics graphics, int topLeftX, int topLeftY)
        {
            if (_selectedBuffer != null)
            {
                graphics.DrawImage(_selectedBuffer, topLeftX, topLeftY);
            }
        }

        public void DrawFillerPlot(Graphics graphics, int topLeftX, int topLeftY)
        {
            if (_fillerBuffer != null)
            {
                graphics.DrawImage(_fillerBuffer, topLeftX, topLeftY);
            }
        }

        /// <summary>
        /// Static, so it needs no buffers; a new pen is created and disposed on every call.
        /// </summary>
        public static void DrawMapOutline(Graphics graphics, Rectangle bounds)
        {
            using (var outlinePen = new Pen(LineColor, LineWidth))
            {
                graphics.DrawRectangle(outlinePen, bounds);
            }
        }

        /// <summary>
        /// Only the managed bitmaps are released, and only when called from the public Dispose with
        /// disposing set to true.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClearBuffers();
            }
        }
    }
}
