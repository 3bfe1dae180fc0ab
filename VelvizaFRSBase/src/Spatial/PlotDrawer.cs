/*
 * Pre-renders one bitmap per plot state (empty, filler, selected, data, out of sub-map,
 * non-active), each a solid colour fill with a one-pixel black border, and then copies them onto a
 * caller's Graphics at a given top-left corner. RefillBuffers must run with the plot size before
 * any Draw*Plot call paints anything. Until then, or after Dispose, the buffers are null and those
 * calls silently do nothing. Calling RefillBuffers again disposes the old bitmaps before building
 * new ones, and Dispose releases all six.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace Velviza.FRS.Base.Spatial
{
	public class PlotDrawer : IDisposable
	{
		private const int LineWidth = 1;
		private bool _isDisposed;

		/// <summary>
		/// Each buffer is owned by this instance, stays null until RefillBuffers runs, and is
		/// disposed by ClearBuffers.
		/// </summary>
		private Bitmap _emptyPlotBuffer;
		private Bitmap _fillerBuffer;
		private Bitmap _selectedBuffer;
		private Bitmap _dataInPlotBuffer;
		private Bitmap _outOfSubMapBuffer;
		private Bitmap _nonActivePlotBuffer;

		private static readonly Color EmptyColor = Color.White;
		private static readonly Color FillerColor = Color.Red;
		public static readonly Color LineColor = Color.Black;
		private static readonly Color SelectedColor = Color.Green;
		private static readonly Color DataColor = Color.Orange;
		private static readonly Color OutOfSubMapColor = Color.SteelBlue;
		/// <summary>
		/// Filler and non-active plots share the same fill colour, so their bitmaps render
		/// identically.
		/// </summary>
		private static readonly Color NonActivePlotColor = Color.Red;

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			if (!_isDisposed)
			{
			}

			// Runs on every Dispose call, so a repeated call is harmless because ClearBuffers
			// skips buffers that are already null.
			ClearBuffers();

			_isDisposed = true;
		}

		~PlotDrawer()
		{
			Dispose(false);
		}

		private void ClearBuffers()
		{
			if (_emptyPlotBuffer != null)
			{
				_emptyPlotBuffer.Dispose();
				_emptyPlotBuffer = null;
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

			if (_dataInPlotBuffer != null)
			{
				_dataInPlotBuffer.Dispose();
				_dataInPlotBuffer = null;
			}

			if (_outOfSubMapBuffer != null)
			{
				_outOfSubMapBuffer.Dispose();
				_outOfSubMapBuffer = null;
			}

			if (_nonActivePlotBuffer != null)
			{
				_nonActivePlotBuffer.Dispose();
				_nonActivePlotBuffer = null;
			}
		}

		/// <summary>
		/// Rebuilds all six bitmaps for a new plot size, so it is the call to repeat whenever the
		/// plot dimensions change.
		/// </summary>
		public void RefillBuffers(int plotWidth, int plotHeight)
		{
			if (plotWidth > int.MaxValue)
			{
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                                                          "The plot width must not be greater than {0}",
                                                          int.MaxValue), "plotWidth");
			}

			if (plotHeight > int.MaxValue)
			{
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                                                          "The plot height must not be greater than {0}",
                                                          int.MaxValue), "plotHeight");
			}

			// Releases the previous bitmaps first so their GDI handles are freed before the fields
			// are overwritten.
			ClearBuffers();

			// One pixel larger in each direction because DrawRectangle with a 1-pixel pen at (0,
			// 0, w, h) touches pixel columns 0 to w. For example, plotWidth 20 gives a
			// 21-pixel-wide bitmap whose last column holds the right border. Plots placed
			// plotWidth apart would therefore share a border line.
			_emptyPlotBuffer = new Bitmap(plotWidth + 1, plotHeight + 1);
			_fillerBuffer = new Bitmap(plotWidth + 1, plotHeight + 1);
			_selectedBuffer = new Bitmap(plotWidth + 1, plotHeight + 1);
			_dataInPlotBuffer = new Bitmap(plotWidth + 1, plotHeight + 1);
			_outOfSubMapBuffer = new Bitmap(plotWidth + 1, plotHeight + 1);
			_nonActivePlotBuffer = new Bitmap(plotWidth + 1, plotHeight + 1);

			using (var pen = new Pen(LineColor, LineWidth))
			{
				using (var g = Graphics.FromImage(_emptyPlotBuffer))
				{
					// Clear fills the whole bitmap, and the border is drawn on top of the fill
					// afterwards.
					g.Clear(EmptyColor);
					g.DrawRectangle(pen, 0, 0, plotWidth, plotHeight);
				}

				using (var g = Graphics.FromImage(_fillerBuffer))
				{
					g.Clear(FillerColor);
					g.DrawRectangle(pen, 0, 0, plotWidth, plotHeight);
				}

				using (var g = Graphics.FromImage(_selectedBuffer))
				{
					g.Clear(SelectedColor);
					g.DrawRectangle(pen, 0, 0, plotWidth, plotHeight);
				}

				using (var g = Graphics.FromImage(_dataInPlotBuffer))
				{
					g.Clear(DataColor);
					g.DrawRectangle(pen, 0, 0, plotWidth, plotHeight);
				}

				using (var g = Graphics.FromImage(_outOfSubMapBuffer))
				{
					g.Clear(OutOfSubMapColor);
					g.DrawRectangle(pen, 0, 0, plotWidth, plotHeight);
				}

				using (var g = Graphics.FromImage(_nonActivePlotBuffer))
				{
					g.Clear(NonActivePlotColor);
					g.DrawRectangle(pen, 0, 0, plotWidth, plotHeight);
				}
			}
		}

		/// <summary>
		/// Copies the prebuilt bitmap at its native size with its top-left corner at the given
		/// point.
		/// </summary>
		public void DrawDefaultPlot(Graphics graphics, int topLeftX, int topLeftY)
		{
			if (_emptyPlotBuffer != null)
				graphics.DrawImage(_emptyPlotBuffer, topLeftX, topLeftY);
		}

		public void DrawSelectedPlot(Graphics graphics, int topLeftX, int topLeftY)
		{
			if (_selectedBuffer != null)
				graphics.DrawImage(_selectedBuffer, topLeftX, topLeftY);
		}

		public void DrawFillerPlot(Graphics graphics, int topLeftX, int topLeftY)
		{
			if (_fillerBuffer != null)
				graphics.DrawImage(_fillerBuffer, topLeftX, topLeftY);
		}

		public void DrawDataPlot(Graphics graphics, int topLeftX, int topLeftY)
		{
			if (_dataInPlotBuffer != null)
				graphics.DrawImage(_dataInPlotBuffer, topLeftX, topLeftY);
		}

		public void DrawOutOfSubMapPlot(Graphics graphics, int topLeftX, int topLeftY)
		{
			if (_outOfSubMapBuffer != null)
				graphics.DrawImage(_outOfSubMapBuffer, topLeftX, topLeftY);
		}

		public void DrawNonActivePlot(Graphics graphics, int topLeftX, int topLeftY)
		{
			if (_nonActivePlotBuffer != null)
				graphics.DrawImage(_nonActivePlotBuffer, topLeftX, topLeftY);
		}

		/// <summary>
		/// Static and independent of the buffers, so it can outline the map before RefillBuffers
		/// runs; its pen is created and disposed on each call.
		/// </summary>
		public static void DrawMapOutline(Graphics graphics, Rectangle bounds)
		{
			using (var mapPen = new Pen(LineColor, LineWidth))
			{
				graphics.DrawRectangle(mapPen, bounds);
			}
		}
	}
}
