// Stands in for Resco MobileForms DetailView (Resco.Controls.DetailView.DetailView): a paged form of
// labelled items. The view draws the labels, page title and pager; each item's editor is a direct
// child control. Items bind to a record's properties through DataSource/DataMember both ways.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using Resco.Controls.Templates;

namespace Resco.Controls.DetailView
{
    /// <summary>A paged list of labelled items editing one record.</summary>
    public class DetailView : Control
    {
        private readonly ItemCollection _items;
        private readonly List<Page> _pages = new List<Page>();
        private readonly Dictionary<Item, Rectangle> _bounds = new Dictionary<Item, Rectangle>();
        private readonly System.Windows.Forms.VScrollBar _scroll = new System.Windows.Forms.VScrollBar { Visible = false };
        private int _currentPageIndex;
        private int _redrawSuspended;
        private object _dataSource;
        private Item _selectedItem;
        private int _labelWidth = 80;
        private bool _binding;

        public DetailView()
        {
            _items = new ItemCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            PagerHeight = 16;
            SeparatorWidth = 1;
            ScrollbarWidth = 13;
            PagingStyle = RescoPageStyle.BottomNavigation;
            _scroll.Scroll += (s, e) => RelayoutItems();
            Controls.Add(_scroll);
        }

        public ItemCollection Items
        {
            get { return _items; }
        }

        /// <summary>All pages, each indexed by its place among them; a hidden page break hides its page.</summary>
        public IList<Page> Pages
        {
            get
            {
                BuildPages();
                return _pages.AsReadOnly();
            }
        }

        public Page CurrentPage
        {
            get
            {
                BuildPages();
                return _pages[Math.Min(_currentPageIndex, _pages.Count - 1)];
            }
            set
            {
                if (value != null)
                    ChangePage(value.PageIndex);
            }
        }

        public int CurrentPageIndex
        {
            get { return CurrentPage.PageIndex; }
            set { ChangePage(value); }
        }

        public int LabelWidth
        {
            get { return _labelWidth; }
            set { _labelWidth = value; RelayoutItems(); }
        }

        public RescoPageStyle PagingStyle { get; set; }
        public int PagerHeight { get; set; }
        public bool SplitArrows { get; set; }
        public RescoArrowStyle ArrowStyle { get; set; }
        public int SeparatorWidth { get; set; }
        public int ScrollbarWidth { get; set; }
        public bool KeyNavigation { get; set; }
        public bool AutoScroll { get; set; }
        /// <summary>
        /// TouchScrolling and TouchSensitivity are only stored in this stub and nothing reads them,
        /// so dragging never scrolls the items; only the scroll bar and the mouse wheel do. In
        /// Resco's DetailView, TouchScrolling lets a drag scroll the view.
        /// </summary>
        public bool TouchScrolling { get; set; }
        public int TouchSensitivity { get; set; }
        public bool UseClickVisualize { get; set; }
        public bool UseGradient { get; set; }
        public GradientColor GradientBackColor { get; set; }

        /// <summary>The item that has (or last had) the focus.</summary>
        public Item SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (value != null)
                    FocusItem(value);
                else
                    _selectedItem = null;
            }
        }

        /// <summary>The record the items' DataMembers read from and write to.</summary>
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                if (value == null)
                    return;
                _binding = true;
                try
                {
                    foreach (Item item in _items)
                    {
                        PropertyInfo p = BoundProperty(item);
                        if (p != null && p.CanRead)
                            item.SetSilently(p.GetValue(value, null));
                    }
                }
                finally
                {
                    _binding = false;
                }
                Invalidate();
            }
        }

        public event ItemEventHandler ItemGotFocus;
        public event ItemEventHandler ItemLostFocus;
        public event ItemEventHandler ItemChanged;
        public event ItemEventHandler ItemClick;
        public event ValidatingEventHandler ItemValidating;
        public event PageChangingEventHandler PageChanging;
        public event EventHandler PageChanged;

        public void SuspendRedraw()
        {
            _redrawSuspended++;
        }

        public void ResumeRedraw()
        {
            if (_redrawSuspended > 0)
                _redrawSuspended--;
            if (_redrawSuspended == 0)
                RelayoutItems();
        }

        public void NextPage()
        {
            ChangePage(ShownPage(1));
        }

        public void PreviousPage()
        {
            ChangePage(ShownPage(-1));
        }

        /// <summary>The index of the next shown page in the direction of step (out of range when none).</summary>
        private int ShownPage(int step)
        {
            BuildPages();
            int i = _currentPageIndex + step;
            while (i >= 0 && i < _pages.Count && _pages[i].PageBreak != null && !_pages[i].PageBreak.Visible)
                i += step;
            return i;
        }

        /// <summary>Replaces the items with those of a layout template file (README.md).</summary>
        public void LoadXml(string path)
        {
            var root = TemplateLoader.Load(path, "DetailView");
            var loaded = TemplateLoader.CreateChildren(root, typeof(Item).Namespace);
            SuspendRedraw();
            TemplateLoader.Apply(this, root);
            _items.Clear();
            foreach (Item item in loaded)
                _items.Add(item);
            _currentPageIndex = 0;
            _selectedItem = null;
            ResumeRedraw();
            if (_dataSource != null)
                DataSource = _dataSource;
        }

        internal void FocusItem(Item item)
        {
            int index = _items.IndexOf(item);
            if (index < 0)
                return;
            BuildPages();
            for (int i = 0; i < _pages.Count; i++)
            {
                if (index >= _pages[i].FirstIndex && index < _pages[i].FirstIndex + _pages[i].Count && i != _currentPageIndex)
                {
                    ChangePage(i);
                    break;
                }
            }
            _selectedItem = item;
            if (item.Control != null && item.Control.CanFocus)
                item.Control.Focus();
            else
                Focus();
        }

        internal void OnItemGotFocus(Item item)
        {
            _selectedItem = item;
            if (ItemGotFocus != null)
                ItemGotFocus(this, new ItemEventArgs(item, _items.IndexOf(item)));
            Invalidate();
        }

        internal void OnItemLostFocus(Item item)
        {
            if (ItemLostFocus != null)
                ItemLostFocus(this, new ItemEventArgs(item, _items.IndexOf(item)));
        }

        internal void OnItemClick(Item item)
        {
            _selectedItem = item;
            if (ItemClick != null)
                ItemClick(this, new ItemEventArgs(item, _items.IndexOf(item)));
        }

        /// <returns>true when a handler cancelled the new text.</returns>
        internal bool OnItemValidating(Item item, string newText)
        {
            if (ItemValidating == null)
                return false;
            var e = new ValidatingEventArgs(item, newText);
            ItemValidating(this, e);
            return e.Cancel;
        }

        internal void OnItemValueChanged(Item item)
        {
            if (_binding)
                return;
            PropertyInfo p = BoundProperty(item);
            if (p != null && p.CanWrite)
            {
                object converted;
                if (TryConvert(item, p.PropertyType, out converted))
                    p.SetValue(_dataSource, converted, null);
            }
            if (ItemChanged != null)
                ItemChanged(this, new ItemEventArgs(item, _items.IndexOf(item)));
        }

        private PropertyInfo BoundProperty(Item item)
        {
            if (_dataSource == null || string.IsNullOrEmpty(item.DataMember))
                return null;
            return _dataSource.GetType().GetProperty(item.DataMember);
        }

        private static bool TryConvert(Item item, Type type, out object result)
        {
            object value = item.Value;
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            result = null;
            var combo = item as ItemComboBox;
            if (combo != null && (target.IsEnum || target == typeof(int)))
                value = combo.SelectedIndex;
            if (value == null)
                return !type.IsValueType || target != type;
            try
            {
                if (target.IsEnum)
                    result = Enum.ToObject(target, Convert.ToInt32(value, CultureInfo.InvariantCulture));
                else if (target == typeof(object) || target.IsInstanceOfType(value))
                    result = value;
                else
                    result = Convert.ChangeType(value, target, CultureInfo.CurrentCulture);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (InvalidCastException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
        }

        /// <summary>Keys pressed in an item's editor reach the view's KeyDown, then the item navigation.</summary>
        internal void OnEditorKeyDown(Item item, KeyEventArgs e)
        {
            OnKeyDown(e);
            if (!e.Handled && Navigate(item, e.KeyData))
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>With KeyNavigation, Up/Down move to the previous/next usable item of the page.</summary>
        /// <returns>true when the focus moved.</returns>
        internal bool Navigate(Item item, Keys keyData)
        {
            if (!KeyNavigation || (keyData != Keys.Up && keyData != Keys.Down))
                return false;
            var combo = item.Control as ComboBox;
            var box = item.Control as TextBox;
            if ((combo != null && combo.DroppedDown) || (box != null && box.Multiline))
                return false;
            Page page = CurrentPage;
            int step = keyData == Keys.Up ? -1 : 1;
            for (int i = _items.IndexOf(item) + step; i >= page.FirstIndex && i < page.FirstIndex + page.Count; i += step)
            {
                Item next = _items[i];
                if (next.Visible && next.Enabled && next.Control != null)
                {
                    FocusItem(next);
                    return true;
                }
            }
            return false;
        }

        private void ChangePage(int newIndex)
        {
            BuildPages();
            if (newIndex < 0 || newIndex >= _pages.Count || newIndex == _currentPageIndex)
                return;
            if (PageChanging != null)
            {
                var e = new PageChangeEventArgs(_currentPageIndex, newIndex);
                PageChanging(this, e);
                if (e.Cancel)
                    return;
            }
            _currentPageIndex = newIndex;
            _scroll.Value = 0;
            RelayoutItems();
            if (PageChanged != null)
                PageChanged(this, EventArgs.Empty);
        }

        private void BuildPages()
        {
            _pages.Clear();
            int first = 0;
            for (int i = 0; i <= _items.Count; i++)
            {
                var pageBreak = i < _items.Count ? _items[i] as ItemPageBreak : null;
                if (i < _items.Count && pageBreak == null)
                    continue;
                if (pageBreak != null || i > first || _pages.Count == 0)
                    _pages.Add(new Page(_pages.Count, first, i - first, pageBreak));
                first = i + 1;
            }
            if (_currentPageIndex >= _pages.Count)
                _currentPageIndex = _pages.Count - 1;
        }

        private bool PagerShown
        {
            get { return (PagingStyle == RescoPageStyle.BottomNavigation || PagingStyle == RescoPageStyle.OneButton) && _pages.FindAll(p => p.PageBreak == null || p.PageBreak.Visible).Count > 1; }
        }

        /// <summary>Places the editors of the current page and hides the others.</summary>
        internal void RelayoutItems()
        {
            if (_redrawSuspended > 0)
                return;
            BuildPages();
            Page page = _pages[_currentPageIndex];
            _bounds.Clear();
            int bottom = ClientSize.Height - (PagerShown ? PagerHeight : 0);
            int width = ClientSize.Width;
            int y = 0;
            var lines = new List<List<Item>>();
            for (int i = page.FirstIndex; i < page.FirstIndex + page.Count; i++)
            {
                Item item = _items[i];
                if (!item.Visible)
                    continue;
                if (item.NewLine || lines.Count == 0)
                    lines.Add(new List<Item>());
                lines[lines.Count - 1].Add(item);
            }
            int total = 0;
            foreach (var line in lines)
                total += LineHeight(line);
            bool scroll = total > bottom && bottom > 0;
            if (scroll)
            {
                width -= ScrollbarWidth;
                _scroll.SetBounds(width, 0, ScrollbarWidth, bottom);
                _scroll.Maximum = total;
                _scroll.LargeChange = Math.Max(1, bottom);
                _scroll.SmallChange = 16;
            }
            else
                _scroll.Value = 0;
            _scroll.Visible = scroll;
            y = -(scroll ? _scroll.Value : 0);
            foreach (var line in lines)
            {
                int h = LineHeight(line);
                int x = 0;
                for (int k = 0; k < line.Count; k++)
                {
                    Item item = line[k];
                    int w = k == line.Count - 1 ? width - x
                        : item.ItemWidth > 0 ? item.ItemWidth : (width - x) / (line.Count - k);
                    _bounds[item] = new Rectangle(x, y, w, h);
                    x += w;
                }
                y += h;
            }
            for (int i = 0; i < _items.Count; i++)
            {
                Item item = _items[i];
                Rectangle r;
                bool shown = _bounds.TryGetValue(item, out r) && !(item is ItemPageBreak);
                Control c = shown ? item.Control : (item.HasControl ? item.Control : null);
                if (c == null)
                    continue;
                if (c.Parent != this)
                    Controls.Add(c);
                if (shown)
                {
                    Rectangle v = ValueBounds(item, r);
                    c.SetBounds(v.X, v.Y, v.Width, v.Height);
                    item.UpdateControl();
                }
                c.Visible = shown && r.Bottom > 0 && r.Top < bottom;
            }
            Invalidate();
        }

        private static int LineHeight(List<Item> line)
        {
            int h = 0;
            foreach (Item item in line)
                h = Math.Max(h, item.Style == RescoItemStyle.LabelTop ? item.Height * 2 : item.Height);
            return h;
        }

        private int ItemLabelWidth(Item item, Rectangle r)
        {
            if (item.Style == RescoItemStyle.LabelTop || item is ItemLink && string.IsNullOrEmpty(item.Label))
                return 0;
            if (item.GetType() == typeof(Item) && string.IsNullOrEmpty(item.Label))
                return 0;
            return Math.Min(r.Width, item.LabelWidth >= 0 ? item.LabelWidth : _labelWidth);
        }

        private Rectangle ValueBounds(Item item, Rectangle r)
        {
            if (item.Style == RescoItemStyle.LabelTop)
                return new Rectangle(r.X + 2, r.Y + r.Height / 2 + 1, r.Width - 4, r.Height / 2 - 3);
            int lw = ItemLabelWidth(item, r);
            var numeric = item as ItemNumeric;
            int left = r.X + lw + 2;
            int right = r.Right - 2;
            if (numeric != null)
            {
                if (numeric.UpDownAlign == Resco.Controls.NumericUpDown.UpDownAlignment.Left)
                    left += numeric.UpDownWidth;
                else
                    right -= numeric.UpDownWidth;
            }
            int h = item is ItemTextBox && ((ItemTextBox)item).MultiLine ? r.Height - 3 : Math.Min(r.Height - 3, TextRenderer.MeasureText("Ag", item.TextFont).Height + 2);
            if (item.Control is ComboBox)
                h = r.Height - 2;
            int top = item.LineAlign == VerticalAlignment.Bottom ? r.Bottom - 2 - h
                : item.LineAlign == VerticalAlignment.Top ? r.Y + 1 : r.Y + (r.Height - h) / 2;
            return new Rectangle(left, top, Math.Max(1, right - left), Math.Max(1, h));
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            RelayoutItems();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (UseGradient && GradientBackColor != null)
                GradientBackColor.Fill(g, ClientRectangle);
            foreach (var pair in _bounds)
            {
                Item item = pair.Key;
                Rectangle r = pair.Value;
                int lw = ItemLabelWidth(item, r);
                bool error = item.ErrorMessage.Length > 0 || item.ErrorBackground == ErrorBackground.Red || item.ErrorBackground == ErrorBackground.RedLine;
                if (item.ErrorBackground == ErrorBackground.Red)
                    g.FillRectangle(Brushes.MistyRose, r);
                else if (item == _selectedItem && Focused == false && item.Control == null && UseClickVisualize)
                    g.FillRectangle(SystemBrushes.Highlight, r);
                var labelRect = item.Style == RescoItemStyle.LabelTop
                    ? new Rectangle(r.X + 2, r.Y, r.Width - 4, r.Height / 2)
                    : new Rectangle(r.X + 2, r.Y, lw - 2, r.Height);
                var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.WordBreak |
                            (item.LabelAlignment == HorizontalAlignment.Right ? TextFormatFlags.Right
                             : item.LabelAlignment == HorizontalAlignment.Center ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left);
                Color labelColor = error && item.ErrorMessage.Length > 0 ? Color.Red : (item.Enabled ? item.LabelForeColor : SystemColors.GrayText);
                if (labelRect.Width > 0)
                    TextRenderer.DrawText(g, item.Label, item.LabelFont, labelRect, labelColor, flags);
                Rectangle v = ValueBounds(item, r);
                if (item.Control == null)
                {
                    var textFlags = TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak |
                                    (item.TextAlign == HorizontalAlignment.Right ? TextFormatFlags.Right
                                     : item.TextAlign == HorizontalAlignment.Center ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left);
                    var textRect = new Rectangle(r.X + lw + 2, r.Y, r.Width - lw - 4, r.Height);
                    TextRenderer.DrawText(g, item.Text, item.TextFont, textRect, item.TextForeColor, textFlags);
                }
                var numeric = item as ItemNumeric;
                if (numeric != null)
                    DrawUpDown(g, numeric, v);
                if (item.ItemBorder != ItemBorder.None && item.Control != null)
                {
                    using (var pen = new Pen(item.ErrorBackground == ErrorBackground.RedLine ? Color.Red : Color.Gray))
                    {
                        if (item.ItemBorder == ItemBorder.Flat)
                            g.DrawRectangle(pen, v.X - 1, v.Y - 1, v.Width + 1, v.Height + 1);
                        else
                            g.DrawLine(pen, v.X, v.Bottom + 1, v.Right, v.Bottom + 1);
                    }
                }
                if (item.ErrorMessage.Length > 0)
                    TextRenderer.DrawText(g, "!", item.LabelFont, new Point(r.Right - 8, r.Y), Color.Red);
            }
            if (PagerShown)
                DrawPager(g);
            base.OnPaint(e);
        }

        private Rectangle UpDownBounds(ItemNumeric numeric, Rectangle v)
        {
            return numeric.UpDownAlign == Resco.Controls.NumericUpDown.UpDownAlignment.Left
                ? new Rectangle(v.X - numeric.UpDownWidth, v.Y, numeric.UpDownWidth, v.Height)
                : new Rectangle(v.Right, v.Y, numeric.UpDownWidth, v.Height);
        }

        private void DrawUpDown(Graphics g, ItemNumeric numeric, Rectangle v)
        {
            Rectangle r = UpDownBounds(numeric, v);
            Brush b = numeric.Enabled ? Brushes.Black : Brushes.Gray;
            int cx = r.X + r.Width / 2;
            int mid = r.Y + r.Height / 2;
            g.FillPolygon(b, new[] { new Point(cx - 4, mid - 2), new Point(cx + 4, mid - 2), new Point(cx, mid - 6) });
            g.FillPolygon(b, new[] { new Point(cx - 4, mid + 2), new Point(cx + 4, mid + 2), new Point(cx, mid + 6) });
        }

        private Rectangle PagerBounds
        {
            get { return new Rectangle(0, ClientSize.Height - PagerHeight, ClientSize.Width, PagerHeight); }
        }

        private void DrawPager(Graphics g)
        {
            Rectangle r = PagerBounds;
            g.FillRectangle(SystemBrushes.Control, r);
            Page page = _pages[_currentPageIndex];
            TextRenderer.DrawText(g, page.Text, Font, r, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            int mid = r.Y + r.Height / 2;
            if (ShownPage(-1) >= 0)
                g.FillPolygon(Brushes.Black, new[] { new Point(4, mid), new Point(12, mid - 5), new Point(12, mid + 5) });
            if (ShownPage(1) < _pages.Count)
                g.FillPolygon(Brushes.Black, new[] { new Point(r.Right - 4, mid), new Point(r.Right - 12, mid - 5), new Point(r.Right - 12, mid + 5) });
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (PagerShown && PagerBounds.Contains(e.Location))
            {
                if (e.X < Width / 2)
                    PreviousPage();
                else
                    NextPage();
                return;
            }
            foreach (var pair in _bounds)
            {
                if (!pair.Value.Contains(e.Location))
                    continue;
                var numeric = pair.Key as ItemNumeric;
                if (numeric != null)
                {
                    Rectangle ud = UpDownBounds(numeric, ValueBounds(numeric, pair.Value));
                    if (ud.Contains(e.Location))
                        numeric.Step(e.Y < ud.Y + ud.Height / 2 ? 1 : -1);
                }
                if (pair.Key.Control != null && pair.Key.Enabled)
                    FocusItem(pair.Key);
                else
                    _selectedItem = pair.Key;
                OnItemClick(pair.Key);
                var link = pair.Key as ItemLink;
                if (link != null && link.Control == null)
                    link.OnClicked();
                Invalidate();
                return;
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (_scroll.Visible)
            {
                _scroll.Value = Math.Max(0, Math.Min(_scroll.Maximum - _scroll.LargeChange + 1, _scroll.Value - e.Delta / 4));
                RelayoutItems();
            }
        }

        /// <summary>The items of a DetailView, by index or by name.</summary>
        public class ItemCollection : NamedList<Item>
        {
            private readonly DetailView _owner;

            internal ItemCollection(DetailView owner) : base(item => item.Name)
            {
                _owner = owner;
            }

            public override int Add(Item item)
            {
                item.Owner = _owner;
                int index = base.Add(item);
                _owner.RelayoutItems();
                return index;
            }

            public override void Clear()
            {
                foreach (Item item in this)
                {
                    if (item.HasControl)
                        _owner.Controls.Remove(item.Control);
                    item.Owner = null;
                }
                base.Clear();
                _owner.RelayoutItems();
            }
        }
    }
}
