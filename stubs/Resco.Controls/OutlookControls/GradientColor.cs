// Stands in for Resco's OutlookControls GradientColor (Windows CE): a two-colour gradient for image buttons.
using System.Drawing;

namespace Resco.Controls.OutlookControls
{
    /// <summary>
    /// A gradient from one colour to another in a direction.
    /// </summary>
    public class GradientColor
    {
        public GradientColor(Color startColor, Color endColor, FillDirection fillDirection)
        {
            StartColor = startColor;
            EndColor = endColor;
            FillDirection = fillDirection;
        }

        public Color StartColor { get; }

        public Color EndColor { get; }

        public FillDirection FillDirection { get; }

        /// <summary>
        /// Fills <paramref name="bounds"/> with the gradient.
        /// </summary>
        internal void Fill(Graphics g, Rectangle bounds)
        {
            float angle = FillDirection == FillDirection.LeftToRight ? 0f : FillDirection == FillDirection.ForwardDiagonal ? 45f : 90f;
            Painter.FillGradient(g, bounds, new[] { StartColor, EndColor }, null, angle);
        }
    }
}
