namespace Velviza.Gps.Markers
{
    /// <summary>
    /// Where a feature marker draws its label.
    /// </summary>
    public enum LabelPosition
    {
        Left,
        Right,

        /// <summary>
        /// Field Layout's names: its left-hand corners take Bottom and its right-hand corners Top.
        /// </summary>
        Bottom = Left,
        Top = Right
    }
}
