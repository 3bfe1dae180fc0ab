using System;

namespace Velviza.Gps.Projections
{
    /// <summary>
    /// Albers Equal Area Conic Projection. 
    /// http://www.remotesensing.org/geotiff/proj_list/albers_equal_area_conic.html
    /// </summary>
    public class Albers
    {
        // Earth radius in meters.
        private const int EarthRadius = 6378137;

        /// <summary>
        /// Stored in radians; all inputs arrive in degrees.
        /// </summary>
        private readonly double _originLatitudeRadians;
        private readonly double _originLongitudeRadians;

        // Sometimes called rho Not, is the legacy notification.
        private readonly double _pNot;

        /// <summary>
        /// Spherical form: one radius, no ellipsoid terms.
        /// </summary>
        private readonly double _c;
        private readonly double _n;

        /// <summary>
        /// Albers Equal Area Conic Projection.
        /// </summary>
        /// <param name="parallelOne">Standard Parallel One</param>
        /// <param name="parallelTwo">Standard Parallel Two</param>
        /// <param name="origin">Coordinate in GPS decimal degrees.</param>
        public Albers(double parallelOne, double parallelTwo, GpsCoordinate origin)
        {
            _originLatitudeRadians = origin.LatitudeDecimal.ToRadians();
            _originLongitudeRadians = origin.LongitudeDecimal.ToRadians();
            // n is the mean of the sines of the two parallels; 29.5 and 45.5 degrees give about
            // 0.603.
            _n = CalculateN(parallelOne.ToRadians(), parallelTwo.ToRadians());
            _c = CalculateC(parallelOne.ToRadians(), _n);
            // Rho at the origin latitude; the origin projects to Y = 0.
            _pNot = CalculateP(_c, _n, _originLatitudeRadians);
        }

        /// <summary>
        /// Gets the X Coordinate using the destination point. 
        /// </summary>
        /// <param name="destination">destination point</param>
        /// <returns>Returns the X Coordinate.</returns>
        public double GetXCoordinate(GpsCoordinate destination)
        {
            var destinationLatitude = destination.LatitudeDecimal.ToRadians();
            var destinationLongitude = destination.LongitudeDecimal.ToRadians();
            var theta = CalculateTheta(_n, destinationLongitude, _originLongitudeRadians);
            // Longitude differences are not wrapped, so points across the ±180 degree meridian
            // from the origin get a theta far from zero.
            var p = CalculateP(_c, _n, destinationLatitude);

            var X = p * Math.Sin(theta);
            return X;
        }

        /// <summary>
        /// Gets the Y Coordinate using the destination point.
        /// </summary>
        /// <param name="destination">destination point</param>
        /// <returns>Returns the Y Coordinate using the destination point.</returns>
        public double GetYCoordinate(GpsCoordinate destination)
        {
            var destinationLatitude = destination.LatitudeDecimal.ToRadians();
            var destinationLongitude = destination.LongitudeDecimal.ToRadians();
            var theta = CalculateTheta(_n, destinationLongitude, _originLongitudeRadians);
            var p = CalculateP(_c, _n, destinationLatitude);

            // Y grows northward because rho shrinks as latitude rises when n is positive.
            var Y = _pNot - p * Math.Cos(theta);
            return Y;
        }

        /// <summary>
        /// Gets the gps coordinate (inverse) from the Albers projector.
        /// </summary>
        /// <param name="x">X screen coordinate.</param>
        /// <param name="y">Y screen coordinate.</param>
        /// <returns>Returns the gps coordinate (inverse) from the Albers projector.</returns>
        public GpsCoordinate GetGpsCoordinate(double x, double y)
        {
            // Expects x and y in the projection's meters, as returned by GetXCoordinate and
            // GetYCoordinate.
            var p = CalculateInverseP(x, y, _pNot);
            var theta = CalculateInverseTheta(x, y, _pNot);
            // Solves rho = R*sqrt(C - 2n sin(lat))/n for latitude.
            var latitude = Math.Asin((_c - Math.Pow(((p * _n) / EarthRadius), 2)) / (2 * _n));
            // theta = n*(lon - lon0), so dividing by n recovers the longitude offset.
            var longitude = _originLongitudeRadians + theta / _n;

            var latitudeDegrees = latitude.ToDegrees();
            var longitudeDegrees = longitude.ToDegrees();

            return new GpsCoordinate(latitudeDegrees, longitudeDegrees);
        }

        #region Helper Methods

        /// <summary>
        /// Calculates the N number (Cone Constant).
        /// </summary>
        /// <param name="parallelOne">The first std parallels (latitudes) in GPS decimal degrees.</param>
        /// <param name="parellelTwo">The second std parallels (latitudes) in GPS decimal degrees.</param>
        /// <returns>Returns the cone constant.</returns>
        static double CalculateN(double parallelOne, double parellelTwo)
        {
            // If the two parallels are opposite (sum of sines zero), n is 0 and later divisions by
            // n fail.
            var result = 0.5 * (Math.Sin(parallelOne) + Math.Sin(parellelTwo));
            return result;
        }

        /// <summary>
        /// Calculates the C contant.
        /// </summary>
        /// <param name="parallelOne">The first std parallels (latitudes) in GPS decimal degrees.</param>
        /// <param name="n">The cone constant (n).</param>
        /// <returns>Returns the C constant.</returns>
        static double CalculateC(double parallelOne, double n)
        {
            // C = cos²(phi1) + 2n sin(phi1).
            var result = Math.Pow(Math.Cos(parallelOne), 2) + 2 * n * Math.Sin(parallelOne);
            return result;
        }

        /// <summary>
        /// Calculates the Theta constant.
        /// </summary>
        /// <param name="n">The cone constant (n).</param>
        /// <param name="destinationLongitude">The destination longitude.</param>
        /// <param name="originLongitude">The origin longitude.</param>
        /// <returns>Returns the Theta constant.</returns>
        static double CalculateTheta(double n, double destinationLongitude, double originLongitude)
        {
            var result = n * (destinationLongitude - originLongitude);
            return result;
        }


        /// <summary>
        /// Calculations the P constant for the destination point.
        /// </summary>
        /// <param name="c">The C constant.</param>
        /// <param name="n">The cone constant (n).</param>
        /// <param name="latitude">The destination point for p</param>
        /// <returns>Returns the p constant.</returns>
        static double CalculateP(double c, double n, double latitude)
        {
            var result = EarthRadius * (Math.Sqrt(c - 2 * n*Math.Sin(latitude))/n);
            return result;
        }

        /// <summary>
        /// Calculates the inverse "p" point
        /// </summary>
        /// <param name="x">X screen coordinate.</param>
        /// <param name="y">Y screen coordinate.</param>
        /// <param name="pNot">Rho Not value.</param>
        /// <returns>Returns the inverse p calculation. </returns>
        static double CalculateInverseP(double x, double y, double pNot)
        {
            // Distance from the cone apex, which sits at (0, pNot).
            var result = Math.Sqrt(Math.Pow(x, 2) + Math.Pow(pNot - y, 2));
            return result;
        }

        /// <summary>
        /// Calculates the inverse theta.
        /// </summary>
        /// <param name="x">X screen coordinate.</param>
        /// <param name="y">Y screen coordinate.</param>
        /// <param name="pNot">Rho Not value.</param>
        /// <returns>Returns the inverse theta.</returns>
        static double CalculateInverseTheta(double x, double y, double pNot)
        {
            // Atan2 keeps the sign of x, so points west of the origin get negative theta.
            var result = Math.Atan2(x, pNot - y);
            return result;
        }

        #endregion
    }
}
