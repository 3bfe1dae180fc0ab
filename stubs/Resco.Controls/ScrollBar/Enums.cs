// Stands in for the enums of Resco's ScrollBar (Windows CE): the members Field Layout and FRS Mobile name.
namespace Resco.Controls.ScrollBar
{
    /// <summary>
    /// The edge drawn around a track or thumb: None and Fill draw none; Raised3D, RaisedInner,
    /// FullRaised and Bump a raised edge; Inset a sunken one; the others a line in the border colour.
    /// </summary>
    public enum ScrollBarBorderStyle
    {
        None,
        Fill,
        Solid,
        Flat,
        FullFlat,
        FlatShadow,
        Rounded,
        Raised3D,
        RaisedInner,
        FullRaised,
        Bump,
        Inset
    }

    /// <summary>
    /// Where the arrow buttons go: None and Hidden show none; OnOneSide puts both at the far end, TopLeft both
    /// at the near end; the others one at each end.
    /// </summary>
    public enum ScrollBarArrowButtonsLayout
    {
        None,
        Hidden,
        DoubleAtEnds,
        OnOpposite,
        Outline,
        SingleArrowButton,
        OnOneSide,
        TopLeft
    }

    /// <summary>
    /// The direction of a <see cref="GradientColor"/>: Vertical, TopToBottom and ToBottom run top to bottom;
    /// the others run left to right.
    /// </summary>
    public enum FillDirection
    {
        Vertical,
        TopToBottom,
        ToBottom,
        Horizontal,
        LeftToRight,
        ToRight,
        ToCenter,
        Rectangle
    }
}
