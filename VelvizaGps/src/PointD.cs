namespace Velviza.Gps
{
    /// <summary>
    /// A point with double precision coordinates, such as a projected coordinate in meters.
    /// A class, so an unset point is null.
    /// </summary>
    public sealed class PointD
    {
        public PointD(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }
    }
}
