// Stands in for Resco's ScrollBar ScrollBarTrack and ScrollBarThumb (Windows CE): the looks of a scroll bar's
// track and thumb.
using System.Drawing;
using System.Windows.Forms;

namespace Resco.Controls.ScrollBar
{
    /// <summary>
    /// The look of the track on either side of the thumb: a colour, a gradient over it and an edge.
    /// </summary>
    public class ScrollBarTrack
    {
        public ScrollBarTrack()
        {
            Color = Color.Transparent;
            BorderColor = Color.Gray;
        }

        public Color Color { get; set; }

        public Color BorderColor { get; set; }

        public ScrollBarBorderStyle BorderStyle { get; set; }

        public GradientColor GradientColor { get; set; }

        /// <summary>
        /// Draws the part in <paramref name="bounds"/>.
        /// </summary>
        internal virtual void Draw(Graphics g, Rectangle bounds)
        {
            ScrollBarThumb.DrawFace(g, bounds, Color, GradientColor, BorderStyle, BorderColor);
        }
    }

    /// <summary>
    /// The look of the thumb: a colour, a gradient over it, an edge and grip marks.
    /// </summary>
    public class ScrollBarThumb : ScrollBarTrack
    {
        /// <summary>
        /// The marks drawn across the middle of the thumb: none, three lines (Sizeable, Lines, ThreeLines,
        /// Left) or dots.
        /// </summary>
        public enum ScrollBarThumbGripStyle
        {
            None,
            Sizeable,
            Lines,
            ThreeLines,
            Left,
            Dots
        }

        public ScrollBarThumb()
        {
            Color = Color.DarkGray;
            GripColor = Color.Black;
        }

        public Color GripColor { get; set; }

        public ScrollBarThumbGripStyle GripStyle { get; set; }

        internal override void Draw(Graphics g, Rectangle bounds)
        {
            base.Draw(g, bounds);
            if (GripStyle == ScrollBarThumbGripStyle.None)
            {
                return;
            }
            bool vertical = bounds.Height >= bounds.Width;
            int cx = bounds.X + bounds.Width / 2;
            int cy = bounds.Y + bounds.Height / 2;
            using (Pen pen = new Pen(ControlPaint.Dark(GripColor)))
            {
                for (int i = -1; i <= 1; i++)
                {
                    if (GripStyle == ScrollBarThumbGripStyle.Dots)
                    {
                        Point p = vertical ? new Point(cx, cy + 3 * i) : new Point(cx + 3 * i, cy);
                        g.DrawRectangle(pen, p.X, p.Y, 1, 1);
                    }
                    else if (vertical)
                    {
                        g.DrawLine(pen, bounds.X + 1, cy + 2 * i, bounds.Right - 2, cy + 2 * i);
                    }
                    else
                    {
                        g.DrawLine(pen, cx + 2 * i, bounds.Y + 1, cx + 2 * i, bounds.Bottom - 2);
                    }
                }
            }
        }

        /// <summary>
        /// Fills <paramref name="bounds"/> with a colour and a gradient and draws the edge.
        /// </summary>
        internal static void DrawFace(Graphics g, Rectangle bounds, Color color, GradientColor gradient, ScrollBarBorderStyle border, Color borderColor)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0)
            {
                return;
            }
            if (color.A > 0)
            {
                using (SolidBrush brush = new SolidBrush(color))
                {
                    g.FillRectangle(brush, bounds);
                }
            }
            if (gradient != null)
            {
                gradient.Fill(g, bounds);
            }
            switch (border)
            {
                case ScrollBarBorderStyle.None:
                case ScrollBarBorderStyle.Fill:
                    break;
                case ScrollBarBorderStyle.Raised3D:
                case ScrollBarBorderStyle.RaisedInner:
                case ScrollBarBorderStyle.FullRaised:
                case ScrollBarBorderStyle.Bump:
                    ControlPaint.DrawBorder(g, bounds, borderColor, ButtonBorderStyle.Outset);
                    break;
                case ScrollBarBorderStyle.Inset:
                    ControlPaint.DrawBorder(g, bounds, borderColor, ButtonBorderStyle.Inset);
                    break;
                default:
                    ControlPaint.DrawBorder(g, bounds, borderColor, ButtonBorderStyle.Solid);
                    break;
            }
        }
    }
}
