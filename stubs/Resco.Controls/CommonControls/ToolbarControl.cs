// Stands in for Resco's CommonControls ToolbarControl (Windows CE): a row of image/text items that the user taps,
// with the members Field Layout and FRS Mobile call. Items come from the designer or from a layout template (README.md).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;
using Resco.Controls.Templates;

namespace Resco.Controls.CommonControls
{
    /// <summary>
    /// A toolbar: lays its visible items out in a row, draws them and, when an item that takes taps is tapped,
    /// selects it and raises <see cref="ItemEntered"/>. A row wider than the toolbar scrolls when dragged.
    /// </summary>
    public class ToolbarControl : UserControl
    {
        private readonly ToolbarItemCollection _items;
        private readonly List<Rectangle> _bounds = new List<Rectangle>();
        private int _selectedIndex = -1;
        private int _pressedIndex = -1;
        private int _scrollOffset;
        private int _rowWidth;
        private Point _mouseDownAt;
        private int _scrollAtMouseDown;
        private bool _scrolling;
        private Alignment _itemsAlignment = Alignment.MiddleLeft;
        private Image _backgroundImageVga;
        private int _heightAsked = -1;

        public ToolbarControl()
        {
            _items = new ToolbarItemCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                     | ControlStyles.ResizeRedraw, true);
            // A tap on the toolbar leaves the focus where it was (e.g. in the field being edited).
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
            TouchSensitivity = 10;
            EnableTouchScrolling = true;
        }

        /// <summary>
        /// Raised when the user taps an item; <see cref="SelectedIndex"/> then gives the item.
        /// </summary>
        public event EventHandler ItemEntered;

        public ToolbarItemCollection Items
        {
            get { return _items; }
        }

        /// <summary>
        /// Index of the item last tapped or set, -1 for none. Setting it raises no event.
        /// </summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set { _selectedIndex = value; Invalidate(); }
        }

        /// <summary>
        /// Where the row of items sits in the toolbar.
        /// </summary>
        public Alignment ItemsAlignment
        {
            get { return _itemsAlignment; }
            set { _itemsAlignment = value; ItemChanged(); }
        }

        /// <summary>
        /// Background drawn stretched on a 192-dpi screen instead of BackgroundImage.
        /// </summary>
        public Image BackgroundImageVGA
        {
            get { return _backgroundImageVga; }
            set { _backgroundImageVga = value; Invalidate(); }
        }

        /// <summary>
        /// Pixels the pointer must move before a press becomes a drag that scrolls the row.
        /// </summary>
        public int TouchSensitivity { get; set; }

        /// <summary>
        /// Lets a row wider than the toolbar scroll when dragged.
        /// </summary>
        public bool EnableTouchScrolling { get; set; }

        /// <summary>
        /// Selects the item under the pointer when a drag starts, before the row scrolls.
        /// </summary>
        public bool SelectBeforeScrolling { get; set; }

        /// <summary>
        /// Kept for the callers; this toolbar draws no scroll arrows.
        /// </summary>
        public bool EnableArrowsTransparency { get; set; }

        /// <summary>
        /// Draws the selected item pressed whatever its behaviour (the tab strip of a TabControl).
        /// </summary>
        internal bool KeepSelectionPressed { get; set; }

        /// <summary>
        /// Replaces the items with the &lt;ToolbarItem&gt; elements of a layout template (README.md) and
        /// clears the selection.
        /// </summary>
        public void LoadXml(string path)
        {
            XElement root = TemplateLoader.Load(path, "ToolbarControl");
            List<ToolbarItem> items = new List<ToolbarItem>();
            foreach (XElement element in root.Elements())
            {
                ToolbarItem item = TemplateLoader.Create(element, typeof(ToolbarItem).Namespace) as ToolbarItem;
                if (item == null)
                {
                    throw TemplateLoader.Error(element, "a ToolbarControl holds only <ToolbarItem> elements.");
                }
                items.Add(item);
            }
            TemplateLoader.Apply(this, root);
            _items.Clear();
            foreach (ToolbarItem item in items)
            {
                _items.Add(item);
            }
            _selectedIndex = -1;
            Invalidate();
        }

        /// <summary>
        /// Called when an item or the item list changes: lays the row out again and redraws.
        /// </summary>
        internal void ItemChanged()
        {
            LayoutItems();
            Invalidate();
        }

        protected virtual void OnItemEntered(EventArgs e)
        {
            EventHandler handler = ItemEntered;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            _heightAsked = height;
            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected override void OnResize(EventArgs e)
        {
            // Mono makes a new window at least 1 high, or gives back the window's earlier height, and the control
            // takes that height; a toolbar sized to 0 (the map screen's folded menu, which its callers test by a
            // height of 0) keeps 0, as on Windows.
            if (Height > 0 && _heightAsked == 0)
            {
                Height = 0;
                return;
            }
            base.OnResize(e);
            LayoutItems();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            LayoutItems();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            Image background = IsVga(g) && _backgroundImageVga != null ? _backgroundImageVga : BackgroundImage;
            if (background != null)
            {
                g.DrawImage(background, ClientRectangle);
            }
            for (int i = 0; i < _items.Count && i < _bounds.Count; i++)
            {
                ToolbarItem item = _items[i];
                if (!item.Visible)
                {
                    continue;
                }
                Rectangle r = _bounds[i];
                r.Offset(-_scrollOffset, 0);
                bool pressed = i == _pressedIndex || ((item.StaysPressed || KeepSelectionPressed) && i == _selectedIndex);
                DrawItem(g, item, r, pressed, Font, ForeColor);
            }
            base.OnPaint(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // OnPaint covers the whole area.
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _mouseDownAt = e.Location;
            _scrollAtMouseDown = _scrollOffset;
            _scrolling = false;
            int index = ItemAt(e.Location);
            _pressedIndex = index >= 0 && _items[index].TakesTaps ? index : -1;
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            int dx = e.X - _mouseDownAt.X;
            if (!_scrolling && EnableTouchScrolling && _rowWidth > ClientSize.Width && Math.Abs(dx) > TouchSensitivity)
            {
                _scrolling = true;
                if (SelectBeforeScrolling && _pressedIndex >= 0)
                {
                    _selectedIndex = _pressedIndex;
                }
                _pressedIndex = -1;
            }
            if (_scrolling)
            {
                _scrollOffset = Math.Max(0, Math.Min(_rowWidth - ClientSize.Width, _scrollAtMouseDown - dx));
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            int pressed = _pressedIndex;
            _pressedIndex = -1;
            Invalidate();
            if (!_scrolling && pressed >= 0 && ItemAt(e.Location) == pressed)
            {
                _selectedIndex = pressed;
                OnItemEntered(EventArgs.Empty);
            }
            _scrolling = false;
        }

        /// <summary>
        /// Draws one item in <paramref name="r"/>; the tab strip of a TabControl draws its tabs with this too.
        /// </summary>
        internal static void DrawItem(Graphics g, ToolbarItem item, Rectangle r, bool pressed, Font font, Color foreColor)
        {
            if (item.BackColor.A > 0)
            {
                using (SolidBrush brush = new SolidBrush(item.BackColor))
                {
                    g.FillRectangle(brush, r);
                }
            }
            Image image = ImageOf(item, pressed, IsVga(g));
            if (pressed)
            {
                Color highlight = item.FocusedColor.A > 0 ? item.FocusedColor
                    : (item.ImagePressed == null ? Color.FromArgb(70, Color.White) : Color.Empty);
                if (!highlight.IsEmpty)
                {
                    using (SolidBrush brush = new SolidBrush(highlight))
                    {
                        g.FillRectangle(brush, r);
                    }
                }
            }
            if (image != null)
            {
                Rectangle target;
                if (item.StretchImage)
                {
                    target = r;
                }
                else
                {
                    Size size = Fit(image.Size, r.Size);
                    target = Painter.Place(r, size, (int)item.ImageAlignment % 3, (int)item.ImageAlignment / 3);
                }
                Painter.DrawImage(g, image, target, item.AutoTransparent);
            }
            Rectangle textArea = Rectangle.Inflate(r, -2, -1);
            Painter.DrawText(g, item.Text, item.Font ?? font, Painter.Or(item.ForeColor, foreColor), textArea,
                             (int)item.TextAlignment % 3, (int)item.TextAlignment / 3);
        }

        /// <summary>
        /// Lays the visible items out in a row: widths by each item's size type, the row placed by
        /// <see cref="ItemsAlignment"/>.
        /// </summary>
        private void LayoutItems()
        {
            _bounds.Clear();
            Size client = ClientSize;
            int fixedWidth = 0;
            int fillCount = 0;
            int[] widths = new int[_items.Count];
            int[] heights = new int[_items.Count];
            using (Bitmap surface = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(surface))
            {
                for (int i = 0; i < _items.Count; i++)
                {
                    ToolbarItem item = _items[i];
                    if (!item.Visible)
                    {
                        continue;
                    }
                    Size size = MeasureItem(g, item, client.Height, Font);
                    widths[i] = size.Width;
                    heights[i] = Math.Min(size.Height, Math.Max(client.Height, 1));
                    if (size.Width < 0)
                    {
                        fillCount++;
                    }
                    else
                    {
                        fixedWidth += size.Width;
                    }
                }
            }
            int fillWidth = fillCount > 0 ? Math.Max(0, client.Width - fixedWidth) / fillCount : 0;
            _rowWidth = fixedWidth + fillWidth * fillCount;
            int horizontal = (int)_itemsAlignment % 3;
            int vertical = (int)_itemsAlignment / 3;
            int x = _rowWidth < client.Width ? (client.Width - _rowWidth) * horizontal / 2 : 0;
            for (int i = 0; i < _items.Count; i++)
            {
                int width = widths[i] < 0 ? fillWidth : widths[i];
                int y = (client.Height - heights[i]) * vertical / 2;
                _bounds.Add(_items[i].Visible ? new Rectangle(x, y, width, heights[i]) : Rectangle.Empty);
                if (_items[i].Visible)
                {
                    x += width;
                }
            }
            _scrollOffset = Math.Max(0, Math.Min(_scrollOffset, _rowWidth - client.Width));
        }

        /// <summary>
        /// The size an item asks for; a width of -1 asks for a share of the space left.
        /// </summary>
        internal static Size MeasureItem(Graphics g, ToolbarItem item, int height, Font font)
        {
            Image image = ImageOf(item, false, IsVga(g));
            Size text = string.IsNullOrEmpty(item.Text) ? Size.Empty
                : TextRenderer.MeasureText(g, item.Text, item.Font ?? font, Size.Empty, TextFormatFlags.NoPadding);
            switch (item.ItemSizeType)
            {
                case ToolbarItemSizeType.Custom:
                case ToolbarItemSizeType.ByCustomSize:
                case ToolbarItemSizeType.Fixed:
                case ToolbarItemSizeType.DefinedSize:
                case ToolbarItemSizeType.Large:
                case ToolbarItemSizeType.Horizontal:
                    return item.CustomSize;
                case ToolbarItemSizeType.ByImageWithoutText:
                case ToolbarItemSizeType.ByImageWithoutScaling:
                case ToolbarItemSizeType.Image:
                    return image != null ? new Size(image.Width, Math.Max(image.Height, height)) : new Size(item.CustomSize.Width, height);
                case ToolbarItemSizeType.ByImage:
                case ToolbarItemSizeType.ByImageSize:
                    return new Size(Math.Max(image != null ? image.Width : 0, text.Width + 6), height);
                case ToolbarItemSizeType.Fill:
                case ToolbarItemSizeType.Stretch:
                case ToolbarItemSizeType.Percentage:
                case ToolbarItemSizeType.Relative:
                case ToolbarItemSizeType.Scalable:
                    return new Size(-1, height);
                default:
                    int imageWidth = image != null ? image.Width : 0;
                    bool sideBySide = (int)item.ImageAlignment % 3 != (int)item.TextAlignment % 3 && imageWidth > 0 && text.Width > 0;
                    return new Size(Math.Max(8, sideBySide ? imageWidth + text.Width + 8 : Math.Max(imageWidth, text.Width + 8)), height);
            }
        }

        private static Image ImageOf(ToolbarItem item, bool pressed, bool vga)
        {
            Image normal = vga && item.ImageDefaultVGA != null ? item.ImageDefaultVGA : item.ImageDefault;
            Image down = vga && item.ImagePressedVGA != null ? item.ImagePressedVGA : item.ImagePressed;
            return pressed && down != null ? down : normal;
        }

        private static bool IsVga(Graphics g)
        {
            return g.DpiX >= 192f;
        }

        /// <summary>
        /// Shrinks <paramref name="size"/> to fit <paramref name="room"/>, keeping its shape.
        /// </summary>
        private static Size Fit(Size size, Size room)
        {
            if (size.Width <= room.Width && size.Height <= room.Height)
            {
                return size;
            }
            float scale = Math.Min((float)room.Width / Math.Max(1, size.Width), (float)room.Height / Math.Max(1, size.Height));
            return new Size((int)(size.Width * scale), (int)(size.Height * scale));
        }

        private int ItemAt(Point p)
        {
            p.Offset(_scrollOffset, 0);
            for (int i = 0; i < _bounds.Count && i < _items.Count; i++)
            {
                if (_items[i].Visible && _bounds[i].Contains(p))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
