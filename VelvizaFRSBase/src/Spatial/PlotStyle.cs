namespace Velviza.FRS.Base.Spatial
{
    /// <summary>
    /// Defines the PlotStyles
    /// </summary>
    public enum PlotStyle
    {
        Default = 0,
        Filler = 1,
        Data = 2,
        /// <summary>
        /// For plots outside the current sub-map.
        /// </summary>
        OutOfSubMap = 3,
        NonActive = 4,
        /// <summary>
        /// For the plot being collected now.
        /// </summary>
        CurrentPlot = 5

    }
}
