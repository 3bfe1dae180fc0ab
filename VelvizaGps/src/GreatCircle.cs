using System;

namespace Velviza.Gps
{
    /// <summary>
    /// Distances, bearings and destinations on the great circle of a spherical earth.
    /// </summary>
    public static class GreatCircle
    {
        /// <summary>
        /// Mean earth radius in meters.
        /// </summary>
        private const double EarthRadius = 6371009;

        /// <summary>
        /// Gets the distance in meters between two coordinates (haversine).
        /// </summary>
        public static double GetDistance(GpsCoordinate start, GpsCoordinate finish)
        {
            double lat1 = start.LatitudeDecimal.ToRadians();
            double lat2 = finish.LatitudeDecimal.ToRadians();
            double dLat = lat2 - lat1;
            double dLon = (finish.LongitudeDecimal - start.LongitudeDecimal).ToRadians();
            double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Pow(Math.Sin(dLon / 2), 2);
            return 2 * EarthRadius * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        /// <summary>
        /// Gets the initial bearing from one coordinate to another, in degrees clockwise from north (0 to 360).
        /// </summary>
        public static double GetBearing(GpsCoordinate start, GpsCoordinate finish)
        {
            double lat1 = start.LatitudeDecimal.ToRadians();
            double lat2 = finish.LatitudeDecimal.ToRadians();
            double dLon = (finish.LongitudeDecimal - start.LongitudeDecimal).ToRadians();
            double y = Math.Sin(dLon) * Math.Cos(lat2);
            double x = Math.Cos(lat1) * Math.Sin(lat2) - Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(dLon);
            return (Math.Atan2(y, x).ToDegrees() + 360) % 360;
        }

        /// <summary>
        /// Gets the coordinate reached from a start by going a distance in meters along a bearing in
        /// degrees clockwise from north; a negative bearing is measured anticlockwise.
        /// </summary>
        public static GpsCoordinate GetDestinationCoordinate(GpsCoordinate start, double bearing, double distance)
        {
            double lat1 = start.LatitudeDecimal.ToRadians();
            double lon1 = start.LongitudeDecimal.ToRadians();
            double angle = distance / EarthRadius;
            double theta = bearing.ToRadians();
            double lat2 = Math.Asin(Math.Sin(lat1) * Math.Cos(angle) + Math.Cos(lat1) * Math.Sin(angle) * Math.Cos(theta));
            double lon2 = lon1 + Math.Atan2(Math.Sin(theta) * Math.Sin(angle) * Math.Cos(lat1),
                                            Math.Cos(angle) - Math.Sin(lat1) * Math.Sin(lat2));
            double longitude = (lon2.ToDegrees() + 540) % 360 - 180;
            return new GpsCoordinate(lat2.ToDegrees(), longitude);
        }
    }
}
