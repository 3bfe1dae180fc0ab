/*
 * Renders plot labels in a bold, black, 12-point sans-serif font, either into a new bitmap sized
 * to the text or centered inside a plot's rectangle on a supplied Graphics. Both methods share one
 * font and one brush, which Dispose releases.
 */
using System;
using System.Drawing;
using Velviza.Frs.FieldLayout.Forms;

namespace Velviza.Frs.FieldLayout
{
    public class PlotLabeler : IDisposable
    {
        private static readonly Color LabelColor = Color.Black;
        private static readonly FontFamily LabelFontFamily = FontFamily.GenericSansSerif;
        public const int LabelFontSize = 12;
        private const FontStyle LabelFontStyle = FontStyle.Bold;

        private Brush _brush;
        private Font _font;

        public PlotLabeler()
        {
            _font = new Font( LabelFontFamily, LabelFontSize, LabelFontStyle );
            _brush = new SolidBrush( LabelColor );
        }
        public void Dispose()
        {
            this.Dispose( true );
            System.GC.SuppressFinalize( this );
        }

        /// <summary>
        /// The bitmap is the measured text size rounded up, with a white background; for example,
        /// 40.2 x 18.6 gives 41 x 19. The caller owns the returned bitmap.
        /// </summary>
        public Bitmap GetLabel( Graphics graphics, string label )
        {
            SizeF size = graphics.MeasureString( label, _font );

            Bitmap bitmap = new Bitmap( (int)Math.Ceiling( size.Width ), (int)Math.Ceiling( size.Height ) );
            using ( Graphics bitmapGraphics = Graphics.FromImage( bitmap ) )
            {
                bitmapGraphics.Clear( Color.White );
                bitmapGraphics.DrawString( label, _font, _brush, 0, 0 );
            }

            return bitmap;
        }

        /// <summary>
        /// The label is centered both horizontally and vertically in the plotSize rectangle at the
        /// given corner, and NoWrap keeps it on one line.
        /// </summary>
        public void DrawLabel( Graphics graphics, Size plotSize, string label, int topLeftX, int topLeftY )
        {
            RectangleF rect = new RectangleF( topLeftX, topLeftY, plotSize.Width, plotSize.Height );
            StringFormat format = new StringFormat( StringFormatFlags.NoWrap ) { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };

            graphics.DrawString( label, _font, _brush, rect, format );
        }
        /// <summary>
        /// The null checks make a second Dispose do nothing.
        /// </summary>
        private void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if ( _brush != null )
                {
                    _brush.Dispose();
                    _brush = null;
                }

                if ( _font != null )
                {
                    _font.Dispose();
                    _font = null;
                }
            }
        }

    }
}
