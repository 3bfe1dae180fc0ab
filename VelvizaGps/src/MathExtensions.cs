using System;

namespace Velviza.Gps
{
    /// <summary>
    /// Angle conversions and planar distance.
    /// </summary>
    public static class MathExtensions
    {
        /// <summary>
        /// Converts degrees to radians.
        /// </summary>
        public static double ToRadians(this double degrees)
        {
            return degrees * Math.PI / 180.0;
        }

        /// <summary>
        /// Converts degrees to radians.
        /// </summary>
        public static double ToRadians(this int degrees)
        {
            return ((double) degrees).ToRadians();
        }

        /// <summary>
        /// Converts radians to degrees.
        /// </summary>
        public static double ToDegrees(this double radians)
        {
            return radians * 180.0 / Math.PI;
        }

        /// <summary>
        /// Gets the straight-line distance between two points.
        /// </summary>
        public static double CalculateDistance(this PointD start, PointD finish)
        {
            double dx = finish.X - start.X;
            double dy = finish.Y - start.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }
    }
}
