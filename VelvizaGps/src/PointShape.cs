namespace Velviza.Gps
{
    /// <summary>
    /// The shapes GPS points can be drawn as.
    /// </summary>
    public enum PointShape
    {
        Circle,
        Square,
        Triangle
    }
}
