/*
 * Sets the contract each map shape meets. A shape converts its coordinates through an IProjector
 * and places itself on the screen from the projected centre, zoom and rotation. It then draws,
 * labels and highlights itself, and answers taps and extent queries.
 */
using System.Drawing;
using Velviza.Gps.Projections;

namespace Velviza.Gps.Shapes
{
    /// <summary>
    /// A shape drawn on the map: projected, placed on the screen, then drawn.
    /// </summary>
    public interface IShape
    {
        string Name { get; set; }

        bool IsHighlighted { get; set; }

        void Draw(MapSettings mapSettings, Graphics graphics);

        void Highlight(MapSettings mapSettings, Graphics graphics);

        Rectangle RemoveHighlight();

        void Label(MapSettings mapSettings, Graphics graphics);

        bool NeedsToBeDrawn(MapSettings mapSettings, Graphics graphics, Rectangle clip);

        /// <summary>
        /// Takes the projector whose Origin and X/Y methods turn GPS coordinates into planar ones.
        /// </summary>
        void Project(IProjector projector);

        void SetScreenCoordinates(PointD projectedCenter, Point mapCenter, double zoom, double rotation);

        void SetBoundingRectangle(MapSettings mapSettings);

        void SetLabelRectangle(Graphics graphics);

        bool IsTapOn(Point tapPoint);

        Rectangle GetExtent();
    }
}
