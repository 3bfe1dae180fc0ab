namespace Velviza.Gps.Projections
{
    /// <summary>
    /// Projects GPS coordinates to planar coordinates and back.
    /// </summary>
    public interface IProjector
    {
        /// <summary>
        /// Gets the origin of the projection.
        /// </summary>
        GpsCoordinate Origin { get; }

        double GetXCoordinate(GpsCoordinate coordinate);

        double GetYCoordinate(GpsCoordinate coordinate);

        GpsCoordinate GetGpsCoordinate(double x, double y);
    }
}
