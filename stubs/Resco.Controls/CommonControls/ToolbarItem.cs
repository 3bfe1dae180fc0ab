// Stands in for Resco's CommonControls ToolbarItem (Windows CE): one button, label or tab of a ToolbarControl,
// with the members Field Layout and FRS Mobile set.
using System.Drawing;

namespace Resco.Controls.CommonControls
{
    /// <summary>
    /// An item of a <see cref="ToolbarControl"/>: its image, text, colours, size and behaviour. Changing it redraws
    /// the toolbar that holds it.
    /// </summary>
    public class ToolbarItem
    {
        private string _text = string.Empty;
        private bool _visible = true;
        private Size _customSize = new Size(40, 40);
        private ToolbarItemSizeType _itemSizeType = ToolbarItemSizeType.Auto;
        private ToolbarItemBehaviorType _behavior = ToolbarItemBehaviorType.Normal;
        private Color _backColor = Color.Transparent;
        private Color _foreColor = Color.Empty;
        private Color _focusedColor = Color.Empty;
        private Font _font;
        private Image _imageDefault;
        private Image _imagePressed;
        private Image _imageDefaultVga;
        private Image _imagePressedVga;
        private bool _stretchImage;
        private bool _autoTransparent;
        private Alignment _imageAlignment = Alignment.MiddleCenter;
        private Alignment _textAlignment = Alignment.MiddleCenter;

        /// <summary>
        /// The toolbar holding the item, or null.
        /// </summary>
        internal ToolbarControl Owner { get; set; }

        public string Name { get; set; }

        public string Text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; Changed(); }
        }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; Changed(); }
        }

        public Size CustomSize
        {
            get { return _customSize; }
            set { _customSize = value; Changed(); }
        }

        public ToolbarItemSizeType ItemSizeType
        {
            get { return _itemSizeType; }
            set { _itemSizeType = value; Changed(); }
        }

        public ToolbarItemBehaviorType ToolbarItemBehavior
        {
            get { return _behavior; }
            set { _behavior = value; Changed(); }
        }

        public Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; Changed(); }
        }

        /// <summary>
        /// Text colour; empty takes the toolbar's.
        /// </summary>
        public Color ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; Changed(); }
        }

        /// <summary>
        /// Colour behind the item while it is pressed or selected; empty or transparent draws no highlight.
        /// </summary>
        public Color FocusedColor
        {
            get { return _focusedColor; }
            set { _focusedColor = value; Changed(); }
        }

        /// <summary>
        /// Text font; null takes the toolbar's.
        /// </summary>
        public Font Font
        {
            get { return _font; }
            set { _font = value; Changed(); }
        }

        public Image ImageDefault
        {
            get { return _imageDefault; }
            set { _imageDefault = value; Changed(); }
        }

        public Image ImagePressed
        {
            get { return _imagePressed; }
            set { _imagePressed = value; Changed(); }
        }

        public Image ImageDefaultVGA
        {
            get { return _imageDefaultVga; }
            set { _imageDefaultVga = value; Changed(); }
        }

        public Image ImagePressedVGA
        {
            get { return _imagePressedVga; }
            set { _imagePressedVga = value; Changed(); }
        }

        /// <summary>
        /// Stretches the image over the whole item instead of placing it at its own size.
        /// </summary>
        public bool StretchImage
        {
            get { return _stretchImage; }
            set { _stretchImage = value; Changed(); }
        }

        /// <summary>
        /// Leaves out the colour of the image's top-left pixel.
        /// </summary>
        public bool AutoTransparent
        {
            get { return _autoTransparent; }
            set { _autoTransparent = value; Changed(); }
        }

        public Alignment ImageAlignment
        {
            get { return _imageAlignment; }
            set { _imageAlignment = value; Changed(); }
        }

        public Alignment TextAlignment
        {
            get { return _textAlignment; }
            set { _textAlignment = value; Changed(); }
        }

        /// <summary>
        /// True when a tap on the item selects it.
        /// </summary>
        internal bool TakesTaps
        {
            get
            {
                return _behavior != ToolbarItemBehaviorType.None && _behavior != ToolbarItemBehaviorType.Label
                       && _behavior != ToolbarItemBehaviorType.Disabled;
            }
        }

        /// <summary>
        /// True when the item stays drawn pressed while it is the toolbar's selected item.
        /// </summary>
        internal bool StaysPressed
        {
            get
            {
                switch (_behavior)
                {
                    case ToolbarItemBehaviorType.Toggle:
                    case ToolbarItemBehaviorType.State:
                    case ToolbarItemBehaviorType.Selectable:
                    case ToolbarItemBehaviorType.PushButton:
                    case ToolbarItemBehaviorType.Push:
                    case ToolbarItemBehaviorType.HoldDown:
                        return true;
                    default:
                        return false;
                }
            }
        }

        private void Changed()
        {
            if (Owner != null)
            {
                Owner.ItemChanged();
            }
        }
    }
}
