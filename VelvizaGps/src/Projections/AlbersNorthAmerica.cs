namespace Velviza.Gps.Projections
{
    /// <summary>
    /// Albers - minimal distortion projection
    /// </summary>
    public sealed class AlbersNorthAmerica : IProjector
    {
        /// <summary>
        /// Default origin, in decimal degrees.
        /// </summary>
        private const double OriginLatitude = 23;
        private const double OriginLongitude = -96;

        /// <summary>
        /// Both constructors use these standard parallels; only the origin can be changed.
        /// </summary>
        private const double StandardParallelOne = 29.5;
        private const double StandardParallelTwo = 45.5;

        private readonly GpsCoordinate _origin;

        private readonly Albers _albers;

        
        /// <summary>
        /// Creates a new instance of Albers using North American standards.
        /// </summary>
        public AlbersNorthAmerica()
        {
            _origin = new GpsCoordinate(OriginLatitude, OriginLongitude);
            // The cone constants are fixed when the projector is built, so changing the origin
            // needs a new instance.
            _albers = new Albers(StandardParallelOne, StandardParallelTwo, _origin);
        }

        /// <summary>
        /// Creates a new instance of Albers using North American standards.
        /// </summary>
        public AlbersNorthAmerica(double originLatitude, double originLongitude)
        {
            // Arguments are decimal degrees, latitude first.
            _origin = new GpsCoordinate(originLatitude, originLongitude);
            _albers = new Albers(StandardParallelOne, StandardParallelTwo, _origin);
        }

        /// <summary>
        /// Gets the Origin of the Albers projector.
        /// </summary>
        public GpsCoordinate Origin
        {
            get { return _origin; }
        }

        /// <summary>
        /// Gets the X (horizontal) screen coordinate based on the gps coordinate.
        /// </summary>
        /// <param name="coordinate">Coordinate.</param>
        /// <returns>Returns the X (horizontal) screen coordinate based on the gps coordinate.</returns>
        public double GetXCoordinate(GpsCoordinate coordinate)
        {
            // Returns meters relative to the origin, not pixels; screen placement happens in the
            // shapes.
            return _albers.GetXCoordinate(coordinate);
        }

        /// <summary>
        /// Gets the Y (vertical) screen coordinate based on the gps coordinate.
        /// </summary>
        /// <param name="coordinate">Coordinate.</param>
        /// <returns>Returns the Y (vertical) screen coordinate based on the gps coordinate.</returns>
        public double GetYCoordinate(GpsCoordinate coordinate)
        {
            return _albers.GetYCoordinate(coordinate);
        }

        /// <summary>
        /// Gets the gps coordinate based on the X (horizontal) and Y screen coordinate.
        /// </summary>
        /// <param name="x">The x screen coordinate.</param>
        /// <param name="y">The y screen coordinate.</param>
        /// <returns>Returns the gps coordinate based on the X (horizontal) and Y screen coordinate.</returns>
        public GpsCoordinate GetGpsCoordinate(double x, double y)
        {
            // Inverse of the two methods above for the same origin.
            return _albers.GetGpsCoordinate(x, y);
        }
    }
}
