/*
 * Draws bold black sans-serif plot labels, either into a new bitmap sized to the measured text or
 * centred inside a plot-sized rectangle on a caller's Graphics. The font and brush are created
 * once in the constructor and reused until Dispose releases them.
 */
using System;
using System.Drawing;

namespace Velviza.FRS.Base.Spatial
{
	public class PlotLabeler : IDisposable
	{
		public const int LabelFontSize = 12;
		private const FontStyle LabelFontStyle = FontStyle.Bold;
		private Brush _brush;
		private Font _font;
		private bool _isDisposed;
		private static readonly Color LabelColor = Color.Black;
		private static readonly FontFamily LabelFontFamily = FontFamily.GenericSansSerif;

		public PlotLabeler()
		{
			_font = new Font(LabelFontFamily, LabelFontSize, LabelFontStyle);
			_brush = new SolidBrush(LabelColor);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public Bitmap GetLabel(Graphics graphics, string label)
		{
			SizeF size = graphics.MeasureString(label, _font);
			// Measures with the caller's Graphics so the size matches that surface. Ceiling rounds
			// up, so a 37.2-pixel width becomes 38 and the text is not clipped. The caller owns
			// the returned bitmap.
			var labelBitmap = new Bitmap((int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height));

			using (Graphics g = Graphics.FromImage(labelBitmap))
			{
				g.Clear(Color.White);
				g.DrawString(label, _font, _brush, 0, 0);
			}

			return labelBitmap;
		}

		public void DrawLabel(Graphics graphics, Size plotSize, string label, int topLeftX, int topLeftY)
		{
			var labelRect = new RectangleF(topLeftX, topLeftY, plotSize.Width, plotSize.Height);
			// Text is centred on both axes, LineLimit keeps lines that would be cut off at the
			// bottom from being drawn, and no background is painted.
			var labelFormat = new StringFormat(StringFormatFlags.LineLimit)
			                  	{
			                  		Alignment = StringAlignment.Center,
			                  		LineAlignment = StringAlignment.Center
			                  	};

			graphics.DrawString(label, _font, _brush, labelRect, labelFormat);
		}

		private void Dispose(bool disposing)
		{
			if (!_isDisposed)
			{
			}

			// Each field is nulled after disposal so a second Dispose call skips it.
			if (_brush != null)
			{
				_brush.Dispose();
				_brush = null;
			}

			if (_font != null)
			{
				_font.Dispose();
				_font = null;
			}

			_isDisposed = true;
		}

		~PlotLabeler()
		{
			Dispose(false);
		}
	}
}
