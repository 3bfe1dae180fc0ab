using System;
using System.Drawing;

namespace Velviza.Gps
{
    /// <summary>
    /// Drawing and geometry helpers for the map shapes and markers. A size is the distance from
    /// the centre to the edge of the drawn figure.
    /// </summary>
    public static class Drawer
    {
        public static void DrawCircleOutline(Graphics graphics, Point center, Color color, int size)
        {
            using (var pen = new Pen(color))
            {
                graphics.DrawEllipse(pen, GetRectangleBounds(center, size));
            }
        }

        public static void DrawFilledCircle(Graphics graphics, Point center, Color color, int size)
        {
            using (var brush = new SolidBrush(color))
            {
                graphics.FillEllipse(brush, GetRectangleBounds(center, size));
            }
        }

        public static void DrawFilledSquare(Graphics graphics, Point center, Color color, int size)
        {
            using (var brush = new SolidBrush(color))
            {
                graphics.FillRectangle(brush, GetRectangleBounds(center, size));
            }
        }

        public static void DrawFilledPolygon(Graphics graphics, Point[] vertices, Color color)
        {
            using (var brush = new SolidBrush(color))
            {
                graphics.FillPolygon(brush, vertices);
            }
        }

        public static void DrawPolygonOutline(Graphics graphics, Point[] vertices, Color color, int width)
        {
            using (var pen = new Pen(color, width))
            {
                graphics.DrawPolygon(pen, vertices);
            }
        }

        public static void DrawPolyLine(Graphics graphics, Point[] vertices, Color color, int width)
        {
            using (var pen = new Pen(color, width))
            {
                graphics.DrawLines(pen, vertices);
            }
        }

        public static void DrawRectangleOutline(Color color, int width, Rectangle rectangle, Graphics graphics)
        {
            using (var pen = new Pen(color, width))
            {
                graphics.DrawRectangle(pen, rectangle);
            }
        }

        /// <summary>
        /// Gets the square of side 2 × size centred on the point.
        /// </summary>
        public static Rectangle GetRectangleBounds(Point center, int size)
        {
            return new Rectangle(center.X - size, center.Y - size, size * 2, size * 2);
        }

        /// <summary>
        /// Gets the vertices of the upward triangle that fits the square of GetRectangleBounds.
        /// </summary>
        public static Point[] GetTriangleVertices(Point center, int size)
        {
            return new[]
                       {
                           new Point(center.X, center.Y - size),
                           new Point(center.X + size, center.Y + size),
                           new Point(center.X - size, center.Y + size)
                       };
        }

        /// <summary>
        /// Gets the smallest rectangle holding all vertices, grown by padding on every side.
        /// </summary>
        public static Rectangle GetPolygonBoundingRectangle(Point[] vertices, int padding)
        {
            if (vertices == null || vertices.Length == 0)
            {
                return Rectangle.Empty;
            }

            int left = int.MaxValue, top = int.MaxValue, right = int.MinValue, bottom = int.MinValue;
            foreach (var vertex in vertices)
            {
                left = Math.Min(left, vertex.X);
                top = Math.Min(top, vertex.Y);
                right = Math.Max(right, vertex.X);
                bottom = Math.Max(bottom, vertex.Y);
            }

            return Rectangle.FromLTRB(left - padding, top - padding, right + padding, bottom + padding);
        }

        public static Rectangle GetExpandedRectangleBounds(Rectangle rectangle, int amount)
        {
            return Rectangle.FromLTRB(rectangle.Left - amount, rectangle.Top - amount,
                                      rectangle.Right + amount, rectangle.Bottom + amount);
        }

        /// <summary>
        /// Gets a new label font; the caller disposes it.
        /// </summary>
        public static Font GetLabelFont()
        {
            return new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular);
        }

        /// <summary>
        /// Gets the rectangle for a label placed to the right of the bounds, centred on them vertically.
        /// </summary>
        public static Rectangle GetLabelRectangle(Rectangle bounds, Graphics graphics, string label)
        {
            using (var font = GetLabelFont())
            {
                var size = graphics.MeasureString(label, font);
                int width = (int) Math.Ceiling(size.Width);
                int height = (int) Math.Ceiling(size.Height);
                return new Rectangle(bounds.Right + 2, bounds.Top + (bounds.Height - height) / 2, width, height);
            }
        }

        public static bool VertexInClipRectangle(Point vertex, Rectangle clip)
        {
            return clip.Contains(vertex);
        }

        public static bool BoundingRectangleInClippingRectangle(Rectangle bounds, Rectangle clip)
        {
            return clip.IntersectsWith(bounds);
        }
    }
}
