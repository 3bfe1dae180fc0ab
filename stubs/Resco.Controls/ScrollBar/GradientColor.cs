// Stands in for Resco's ScrollBar GradientColor (Windows CE): a four-colour gradient for scroll bar tracks and
// thumbs.
using System.Drawing;

namespace Resco.Controls.ScrollBar
{
    /// <summary>
    /// A gradient through four colours: from ColorTop to ColorMiddle1 up to MiddleColorOffset percent, then from
    /// ColorMiddle2 (from LastColorOffset percent) to ColorBottom. Transparent colours let the colour below show.
    /// </summary>
    public class GradientColor
    {
        public GradientColor()
        {
            ColorTop = Color.Transparent;
            ColorMiddle1 = Color.Transparent;
            ColorMiddle2 = Color.Transparent;
            ColorBottom = Color.Transparent;
            MiddleColorOffset = 50;
            LastColorOffset = 50;
        }

        public GradientColor(Color colorTop, Color colorMiddle1, Color colorMiddle2, Color colorBottom, int middleColorOffset, int lastColorOffset, FillDirection fillDirection)
        {
            ColorTop = colorTop;
            ColorMiddle1 = colorMiddle1;
            ColorMiddle2 = colorMiddle2;
            ColorBottom = colorBottom;
            MiddleColorOffset = middleColorOffset;
            LastColorOffset = lastColorOffset;
            FillDirection = fillDirection;
        }

        public Color ColorTop { get; set; }

        public Color ColorMiddle1 { get; set; }

        public Color ColorMiddle2 { get; set; }

        public Color ColorBottom { get; set; }

        public int MiddleColorOffset { get; set; }

        public int LastColorOffset { get; set; }

        public FillDirection FillDirection { get; set; }

        /// <summary>
        /// Fills <paramref name="bounds"/> with the gradient.
        /// </summary>
        internal void Fill(Graphics g, Rectangle bounds)
        {
            float middle = Clamp(MiddleColorOffset) / 100f;
            float last = System.Math.Max(middle, Clamp(LastColorOffset) / 100f);
            bool vertical = FillDirection == FillDirection.Vertical || FillDirection == FillDirection.TopToBottom
                            || FillDirection == FillDirection.ToBottom;
            Painter.FillGradient(g, bounds, new[] { ColorTop, ColorMiddle1, ColorMiddle2, ColorBottom },
                                 new[] { 0f, middle, last, 1f }, vertical ? 90f : 0f);
        }

        private static int Clamp(int percent)
        {
            return System.Math.Max(0, System.Math.Min(100, percent));
        }
    }
}
