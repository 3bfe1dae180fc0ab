/*
 * Moves a GPS coordinate by a fixed X and Y offset in the projector's planar space, then converts
 * it back through the same projector.
 */
using Velviza.Gps.Projections;

namespace Velviza.Gps
{
    public static class GpsCoordinateExtensions
    {
        public static GpsCoordinate ToNad83(this GpsCoordinate gpsCoordinate, IProjector projector)
        {
            var x = projector.GetXCoordinate(gpsCoordinate);
            var y = projector.GetYCoordinate(gpsCoordinate);
            x = x + .991;
            y = y + -1.9072;
            return projector.GetGpsCoordinate(x, y);
        }
    }
}
