// Stands in for the enums of Resco's CommonControls (Windows CE): the members Field Layout and FRS Mobile name. Names the callers
// use for the same thing share one value.
namespace Resco.Controls.CommonControls
{
    /// <summary>
    /// Where an item's image or text, or the toolbar's items, sit: the value is column (0 left, 1 centre,
    /// 2 right) plus 3 x row (0 top, 1 middle, 2 bottom).
    /// </summary>
    public enum Alignment
    {
        TopLeft = 0,
        TopCenter = 1,
        TopRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        BottomLeft = 6,
        BottomCenter = 7,
        BottomRight = 8,
        Top = TopCenter,
        TopMiddle = TopCenter,
        Center = MiddleCenter,
        Over = MiddleCenter,
        Right = MiddleRight,
        Far = MiddleRight
    }

    /// <summary>
    /// How a toolbar item answers a tap. None, Label and Disabled items take no taps; Toggle, State, Selectable,
    /// PushButton, Push and HoldDown items stay shown as pressed while selected; the others show pressed while
    /// held. Every tap on an item that takes taps selects it and raises ToolbarControl.ItemEntered.
    /// </summary>
    public enum ToolbarItemBehaviorType
    {
        Normal,
        Default,
        Button,
        Simple,
        OneClick,
        Menu,
        Holding,
        NonToggled,
        HighlightWhenPressed,
        HighlightOnClick,
        HighlightOnly,
        HighlightWholeItem,
        WholeArea,
        ImageChange,
        NoTransparentBackground,
        RetainCurrentColoursOnEnter,
        Overlapped,
        Toggle,
        State,
        Selectable,
        PushButton,
        Push,
        HoldDown,
        None,
        Label,
        Disabled
    }

    /// <summary>
    /// How a toolbar item's width is found: from CustomSize (Custom, ByCustomSize, Fixed, DefinedSize, Large,
    /// Horizontal), from its image (ByImage, ByImageSize, ByImageWithoutText, ByImageWithoutScaling, Image), by
    /// sharing the space left (Fill, Stretch, Percentage, Relative, Scalable) or from its image and text
    /// (Auto, Fit, Default, None).
    /// </summary>
    public enum ToolbarItemSizeType
    {
        Custom,
        ByCustomSize,
        Fixed,
        DefinedSize,
        Large,
        Horizontal,
        ByImage,
        ByImageSize,
        ByImageWithoutText,
        ByImageWithoutScaling,
        Image,
        Fill,
        Stretch,
        Percentage,
        Relative,
        Scalable,
        Auto,
        Fit,
        Default,
        None
    }

    /// <summary>
    /// Which edge of a TabControl carries its tabs.
    /// </summary>
    public enum TabsDockType
    {
        Bottom
    }
}
