/*
 * Tests great-circle distance, bearing and destination on a sphere, and a North American Albers
 * projection. The destination test feeds GetDestinationCoordinate's result back into GetDistance
 * and GetBearing, so each function checks the others. The projection test checks the projector
 * against its own inverse.
 */
using Velviza.Gps;
using Velviza.Gps.Projections;
using Xunit;

namespace Velviza.Tests.Gps
{
    public class GeometryTests
    {
        [Fact]
        public void GreatCircleDistanceBearingAndDestination()
        {
            var origin = new GpsCoordinate(0.0, 0.0);
            // Precision 0 rounds both values to whole metres, so one degree of longitude along the
            // equator must come out as 111195 m.
            Assert.Equal(111195, GreatCircle.GetDistance(origin, new GpsCoordinate(0.0, 1.0)), 0);
            // Bearings are compass degrees clockwise from north, so due east, north and west give
            // 90, 0 and 270.
            Assert.Equal(90, GreatCircle.GetBearing(origin, new GpsCoordinate(0.0, 1.0)), 6);
            Assert.Equal(0, GreatCircle.GetBearing(origin, new GpsCoordinate(1.0, 0.0)), 6);
            Assert.Equal(270, GreatCircle.GetBearing(origin, new GpsCoordinate(0.0, -1.0)), 6);
            Assert.Equal(343.5, GreatCircle.GetDistance(new GpsCoordinate(51.5074, -0.1278), new GpsCoordinate(48.8566, 2.3522)) / 1000, 0);

            // Field Layout walks a negative bearing (base bearing - 90) from a base point.
            var basePoint = new GpsCoordinate(-33.8688, 151.2093);
            var corner = GreatCircle.GetDestinationCoordinate(basePoint, -60, 250);
            // Walking 250 m on bearing -60 must land 250 m away, and GetBearing reports that
            // direction as 300, in the 0–360 range.
            Assert.Equal(250, GreatCircle.GetDistance(basePoint, corner), 3);
            Assert.Equal(300, GreatCircle.GetBearing(basePoint, corner), 3);
        }

        [Fact]
        public void AlbersProjectsAndReturns()
        {
            var projector = new AlbersNorthAmerica();
            // The projector's Origin maps to (0, 0), so positive X and Y mean east and north of
            // it.
            Assert.Equal(0, projector.GetXCoordinate(projector.Origin), 6);
            Assert.Equal(0, projector.GetYCoordinate(projector.Origin), 6);

            var point = new GpsCoordinate(41.5868, -93.625);
            double x = projector.GetXCoordinate(point);
            double y = projector.GetYCoordinate(point);
            Assert.True(x > 0 && y > 0, "east and north of the origin");
            // Projecting and inverting must reproduce the latitude and longitude to 9 decimal
            // places.
            var back = projector.GetGpsCoordinate(x, y);
            Assert.Equal(point.LatitudeDecimal, back.LatitudeDecimal, 9);
            Assert.Equal(point.LongitudeDecimal, back.LongitudeDecimal, 9);

            // 100 m north moves Y by about 100 m (the projection's own scale and earth radius).
            double north = projector.GetYCoordinate(GreatCircle.GetDestinationCoordinate(point, 0, 100));
            // The 99–102 m window allows for the projection's scale distortion away from its
            // origin.
            Assert.InRange(north - y, 99, 102);
        }
    }
}
