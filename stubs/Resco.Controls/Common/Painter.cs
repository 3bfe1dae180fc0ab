// Stands in for the drawing shared by Resco's Windows CE controls: placing images and text by alignment,
// gradients and colour-keyed (transparent) images. Used by the stand-in controls only.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Resco.Controls
{
    /// <summary>
    /// Drawing helpers shared by the stand-in controls.
    /// </summary>
    internal static class Painter
    {
        /// <summary>
        /// Places <paramref name="size"/> inside <paramref name="bounds"/>: <paramref name="horizontal"/> and
        /// <paramref name="vertical"/> are 0 (left/top), 1 (centre) or 2 (right/bottom).
        /// </summary>
        public static Rectangle Place(Rectangle bounds, Size size, int horizontal, int vertical)
        {
            int x = bounds.X + (bounds.Width - size.Width) * horizontal / 2;
            int y = bounds.Y + (bounds.Height - size.Height) * vertical / 2;
            return new Rectangle(x, y, size.Width, size.Height);
        }

        /// <summary>
        /// Draws <paramref name="image"/>; with <paramref name="transparent"/> the colour of its top-left pixel
        /// is left out.
        /// </summary>
        public static void DrawImage(Graphics g, Image image, Rectangle target, bool transparent)
        {
            Bitmap bitmap = image as Bitmap;
            if (transparent && bitmap != null)
            {
                using (ImageAttributes attributes = new ImageAttributes())
                {
                    Color key = bitmap.GetPixel(0, 0);
                    attributes.SetColorKey(key, key);
                    g.DrawImage(image, target, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
                }
            }
            else
            {
                g.DrawImage(image, target);
            }
        }

        /// <summary>
        /// Draws <paramref name="text"/> in <paramref name="bounds"/>, aligned as
        /// <see cref="Place"/> numbers it.
        /// </summary>
        public static void DrawText(Graphics g, string text, Font font, Color color, Rectangle bounds, int horizontal, int vertical)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            TextFormatFlags flags = TextFormatFlags.WordBreak | TextFormatFlags.NoPadding | TextFormatFlags.EndEllipsis;
            flags |= horizontal == 0 ? TextFormatFlags.Left : horizontal == 1 ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Right;
            flags |= vertical == 0 ? TextFormatFlags.Top : vertical == 1 ? TextFormatFlags.VerticalCenter : TextFormatFlags.Bottom;
            TextRenderer.DrawText(g, text, font, bounds, color, flags);
        }

        /// <summary>
        /// Fills <paramref name="bounds"/> with a gradient through <paramref name="colors"/> (evenly spaced, or at
        /// <paramref name="positions"/>) at <paramref name="angle"/> degrees; one colour or an empty area fills flat.
        /// </summary>
        public static void FillGradient(Graphics g, Rectangle bounds, Color[] colors, float[] positions, float angle)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0)
            {
                return;
            }
            using (LinearGradientBrush brush = new LinearGradientBrush(bounds, colors[0], colors[colors.Length - 1], angle))
            {
                if (colors.Length > 2)
                {
                    ColorBlend blend = new ColorBlend(colors.Length);
                    blend.Colors = colors;
                    if (positions == null)
                    {
                        positions = new float[colors.Length];
                        for (int i = 0; i < colors.Length; i++)
                        {
                            positions[i] = (float)i / (colors.Length - 1);
                        }
                    }
                    blend.Positions = positions;
                    brush.InterpolationColors = blend;
                }
                g.FillRectangle(brush, bounds);
            }
        }

        /// <summary>
        /// Gives <paramref name="color"/> unless it is empty, then <paramref name="fallback"/>.
        /// </summary>
        public static Color Or(Color color, Color fallback)
        {
            return color.IsEmpty ? fallback : color;
        }
    }
}
