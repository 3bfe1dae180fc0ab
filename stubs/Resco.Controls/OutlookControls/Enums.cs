// Stands in for the enums of Resco's OutlookControls (Windows CE): the members Field Layout and FRS Mobile name.
namespace Resco.Controls.OutlookControls
{
    /// <summary>
    /// Where an image button's image or text sits: column (0 left, 1 centre, 2 right) plus 3 x row
    /// (0 top, 1 middle, 2 bottom).
    /// </summary>
    public enum Alignment
    {
        TopCenter = 1,
        MiddleLeft = 3,
        MiddleCenter = 4,
        BottomCenter = 7,
        TopMiddle = TopCenter
    }

    /// <summary>
    /// The direction of a <see cref="GradientColor"/>.
    /// </summary>
    public enum FillDirection
    {
        Vertical,
        UpToDown,
        LeftToRight,
        ForwardDiagonal
    }
}
