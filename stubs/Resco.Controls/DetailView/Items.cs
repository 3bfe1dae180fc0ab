// Stands in for Resco MobileForms DetailView items (Resco.Controls.DetailView.Item and its family).
// Each item holds a label and a value; the editable ones edit it with the matching WinForms control,
// which the owning DetailView places as its direct child (the soft keyboard moves it there).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Resco.Controls.NumericUpDown;

namespace Resco.Controls.DetailView
{
    /// <summary>A labelled line of a DetailView; the plain Item shows its Text read-only.</summary>
    public class Item : Component
    {
        private string _label = string.Empty;
        private string _text = string.Empty;
        private bool _visible = true;
        private bool _enabled = true;
        private int _height = 16;
        private string _errorMessage = string.Empty;
        private ErrorBackground _errorBackground = ErrorBackground.Default;
        private Control _control;
        internal bool Silent;

        public Item()
        {
            LabelWidth = -1;
            ItemWidth = -1;
            LabelHeight = -1;
            NewLine = true;
            Style = RescoItemStyle.LabelLeft;
            ItemBorder = ItemBorder.Underline;
            LabelFont = new Font("Tahoma", 8F, FontStyle.Regular);
            TextFont = new Font("Tahoma", 8F, FontStyle.Regular);
            LabelForeColor = SystemColors.ControlText;
            TextForeColor = SystemColors.ControlText;
            TextBackColor = SystemColors.Window;
            LineAlign = VerticalAlignment.Middle;
        }

        internal DetailView Owner { get; set; }

        public string Name { get; set; }
        public string DataMember { get; set; }
        public int LabelWidth { get; set; }
        public int ItemWidth { get; set; }
        public int LabelHeight { get; set; }
        public bool NewLine { get; set; }
        public bool AutoHeight { get; set; }
        public bool LabelAutoHeight { get; set; }
        public RescoItemStyle Style { get; set; }
        public ItemBorder ItemBorder { get; set; }
        public Font LabelFont { get; set; }
        public Color LabelForeColor { get; set; }
        public HorizontalAlignment LabelAlignment { get; set; }
        public HorizontalAlignment TextAlign { get; set; }
        public VerticalAlignment LineAlign { get; set; }
        public Color TextForeColor { get; set; }

        public Font TextFont { get; set; }
        public Color TextBackColor { get; set; }

        public string Label
        {
            get { return _label; }
            set { _label = value ?? string.Empty; Repaint(); }
        }

        public int Height
        {
            get { return _height; }
            set { _height = value; Relayout(); }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible == value)
                    return;
                _visible = value;
                Relayout();
            }
        }

        public virtual bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                if (_control != null)
                    _control.Enabled = value;
                Repaint();
            }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value ?? string.Empty; Repaint(); }
        }

        public ErrorBackground ErrorBackground
        {
            get { return _errorBackground; }
            set { _errorBackground = value; Repaint(); }
        }

        /// <summary>The text the item shows.</summary>
        public virtual string Text
        {
            get { return _text; }
            set
            {
                string text = value ?? string.Empty;
                if (_text == text)
                    return;
                _text = text;
                Repaint();
                OnValueChanged();
            }
        }

        /// <summary>The item's value; for the plain item its text.</summary>
        public virtual object Value
        {
            get { return Text; }
            set { Text = value == null ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture); }
        }

        /// <summary>The WinForms control that edits the value (null for read-only items).</summary>
        public Control Control
        {
            get
            {
                if (_control == null)
                {
                    _control = CreateControl();
                    if (_control != null)
                    {
                        _control.Enabled = _enabled;
                        _control.GotFocus += (s, e) => { if (Owner != null) Owner.OnItemGotFocus(this); };
                        _control.LostFocus += (s, e) => { if (Owner != null) Owner.OnItemLostFocus(this); };
                        _control.Click += (s, e) => { if (Owner != null) Owner.OnItemClick(this); };
                        _control.KeyDown += (s, e) => { if (Owner != null) Owner.OnEditorKeyDown(this, e); };
                        UpdateControl();
                    }
                }
                return _control;
            }
        }

        internal bool HasControl
        {
            get { return _control != null; }
        }

        /// <summary>Raised whenever the value changes, typed or set in code.</summary>
        public event ItemEventHandler Changed;

        /// <summary>Raised when the item (a link) is clicked.</summary>
        public event ItemEventHandler Clicked;

        internal void OnClicked()
        {
            if (Clicked != null)
                Clicked(this, new ItemEventArgs(this, Owner != null ? Owner.Items.IndexOf(this) : -1));
        }

        /// <summary>Puts the focus on the item's editor and makes it the selected item.</summary>
        public void SetFocus()
        {
            if (Owner != null)
                Owner.FocusItem(this);
        }

        /// <summary>Whether the view draws the value itself (no editor).</summary>
        internal virtual bool IsEditable
        {
            get { return true; }
        }

        protected virtual Control CreateControl()
        {
            return null;
        }

        /// <summary>Copies the item's state into its editor.</summary>
        internal virtual void UpdateControl()
        {
            if (_control == null)
                return;
            _control.Font = TextFont;
            _control.ForeColor = TextForeColor;
            _control.BackColor = (_errorBackground == ErrorBackground.Red) ? Color.MistyRose : TextBackColor;
        }

        internal void OnValueChanged()
        {
            if (Silent)
                return;
            if (Owner != null)
                Owner.OnItemValueChanged(this);
            if (Changed != null)
                Changed(this, new ItemEventArgs(this, Owner != null ? Owner.Items.IndexOf(this) : -1));
        }

        internal void Repaint()
        {
            if (Owner != null)
            {
                UpdateControl();
                Owner.Invalidate();
            }
        }

        internal void Relayout()
        {
            if (Owner != null)
                Owner.RelayoutItems();
        }

        internal void SetSilently(object value)
        {
            Silent = true;
            try
            {
                Value = value;
            }
            finally
            {
                Silent = false;
            }
        }
    }

    /// <summary>An item whose text is edited in a TextBox.</summary>
    public class ItemTextBox : Item
    {
        private TextBox _box;
        private int _maxLength = 32767;
        private bool _readOnly;
        private bool _multiLine;
        private string _textOnEnter;

        public int MaxLength
        {
            get { return _maxLength; }
            set { _maxLength = value; if (_box != null) _box.MaxLength = value; }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; if (_box != null) _box.ReadOnly = value; }
        }

        public bool MultiLine
        {
            get { return _multiLine; }
            set { _multiLine = value; if (_box != null) _box.Multiline = value; }
        }

        public bool WordWrap { get; set; }
        public ScrollBars ScrollBars { get; set; }
        public string DisplayFormat { get; set; }

        public int SelectionStart
        {
            get { return ((TextBox)Control).SelectionStart; }
            set { ((TextBox)Control).SelectionStart = value; }
        }

        public int SelectionLength
        {
            get { return ((TextBox)Control).SelectionLength; }
            set { ((TextBox)Control).SelectionLength = value; }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                if (_box != null && _box.Text != base.Text)
                    _box.Text = base.Text;
            }
        }

        protected override Control CreateControl()
        {
            _box = new TextBox
            {
                BorderStyle = BorderStyle.None,
                MaxLength = _maxLength,
                ReadOnly = _readOnly,
                Multiline = _multiLine,
                Text = base.Text
            };
            _box.TextChanged += (s, e) => base.Text = _box.Text;
            _box.Enter += (s, e) => _textOnEnter = _box.Text;
            _box.Validating += (s, e) =>
            {
                if (Owner != null && _textOnEnter != null && _textOnEnter != _box.Text && Owner.OnItemValidating(this, _box.Text))
                    _box.Text = _textOnEnter;
            };
            return _box;
        }

        internal override void UpdateControl()
        {
            base.UpdateControl();
            if (_box != null)
                _box.TextAlign = TextAlign;
        }
    }

    /// <summary>A number edited in a TextBox with up/down buttons; no value when AllowNoneValue.</summary>
    public class ItemNumeric : Item
    {
        private decimal _numericValue;
        private bool _hasValue = true;
        private TextBox _box;
        private bool _updatingBox;

        public ItemNumeric()
        {
            Maximum = 100;
            Minimum = 0;
            Increment = 1;
            UpDownWidth = 16;
            UpDownAlign = UpDownAlignment.Right;
            NoneText = string.Empty;
        }

        public decimal Maximum { get; set; }
        public decimal Minimum { get; set; }
        public decimal Increment { get; set; }
        public int DecimalPlaces { get; set; }
        public string DisplayFormat { get; set; }
        public string NoneText { get; set; }
        public bool AllowNoneValue { get; set; }
        public UpDownAlignment UpDownAlign { get; set; }
        public int UpDownWidth { get; set; }

        /// <summary>The number shown (0 when there is no value).</summary>
        public decimal NumericValue
        {
            get { return _hasValue ? _numericValue : 0; }
            set { SetNumber(value, true); }
        }

        /// <summary>The number as decimal, or null when there is none.</summary>
        public override object Value
        {
            get { return _hasValue ? (object)_numericValue : null; }
            set
            {
                if (value == null || (value is string && ((string)value).Length == 0))
                    SetNumber(0, false);
                else
                    SetNumber(Convert.ToDecimal(value, CultureInfo.CurrentCulture), true);
            }
        }

        public override string Text
        {
            get { return _hasValue ? FormatNumber(false) : NoneText; }
            set
            {
                decimal d;
                if (string.IsNullOrEmpty(value))
                    SetNumber(0, false);
                else if (decimal.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out d))
                    SetNumber(d, true);
            }
        }

        private void SetNumber(decimal value, bool hasValue)
        {
            if (hasValue)
                value = Math.Max(Minimum, Math.Min(Maximum, value));
            bool changed = hasValue != _hasValue || (hasValue && value != _numericValue);
            _numericValue = hasValue ? value : 0;
            _hasValue = hasValue;
            UpdateBox();
            if (changed)
            {
                Repaint();
                OnValueChanged();
            }
        }

        private string FormatNumber(bool editing)
        {
            decimal v = Math.Round(_numericValue, DecimalPlaces);
            if (!editing && !string.IsNullOrEmpty(DisplayFormat))
                return string.Format(CultureInfo.CurrentCulture, DisplayFormat, v);
            return v.ToString("F" + DecimalPlaces, CultureInfo.CurrentCulture);
        }

        private void UpdateBox()
        {
            if (_box == null)
                return;
            _updatingBox = true;
            _box.Text = _hasValue ? FormatNumber(_box.Focused) : NoneText;
            _updatingBox = false;
        }

        internal void Step(int direction)
        {
            if (!Enabled)
                return;
            SetNumber((_hasValue ? _numericValue : 0) + direction * Increment, true);
        }

        protected override Control CreateControl()
        {
            _box = new TextBox { BorderStyle = BorderStyle.None };
            _box.TextChanged += (s, e) =>
            {
                if (_updatingBox)
                    return;
                decimal d;
                if (_box.Text.Trim().Length == 0 && AllowNoneValue)
                    SetTyped(0, false);
                else if (decimal.TryParse(_box.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out d)
                         && d >= Minimum && d <= Maximum)
                    SetTyped(d, true);
            };
            _box.Enter += (s, e) => UpdateBox();
            _box.Leave += (s, e) => UpdateBox();
            _box.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.PageUp) { Step(1); e.Handled = true; }
                else if (e.KeyCode == Keys.PageDown) { Step(-1); e.Handled = true; }
            };
            UpdateBox();
            return _box;
        }

        private void SetTyped(decimal value, bool hasValue)
        {
            bool changed = hasValue != _hasValue || (hasValue && value != _numericValue);
            _numericValue = value;
            _hasValue = hasValue;
            if (changed)
                OnValueChanged();
        }

        internal override void UpdateControl()
        {
            base.UpdateControl();
            if (_box != null)
                _box.TextAlign = TextAlign;
        }
    }

    /// <summary>A yes/no value edited in a CheckBox.</summary>
    public class ItemCheckBox : Item
    {
        private CheckState _state = CheckState.Unchecked;
        private CheckBox _box;

        public bool ThreeState { get; set; }
        public bool QuickChange { get; set; }

        public bool Checked
        {
            get { return _state == CheckState.Checked; }
            set { SetState(value ? CheckState.Checked : CheckState.Unchecked); }
        }

        /// <summary>True or false, or null when a three-state box is undecided.</summary>
        public override object Value
        {
            get { return _state == CheckState.Indeterminate ? null : (object)(_state == CheckState.Checked); }
            set { SetState(value == null ? (ThreeState ? CheckState.Indeterminate : CheckState.Unchecked) : (Convert.ToBoolean(value) ? CheckState.Checked : CheckState.Unchecked)); }
        }

        private void SetState(CheckState state)
        {
            if (_state == state)
                return;
            _state = state;
            if (_box != null)
                _box.CheckState = state;
            Repaint();
            OnValueChanged();
        }

        protected override Control CreateControl()
        {
            _box = new CheckBox { ThreeState = ThreeState, CheckState = _state, Text = base.Text };
            _box.CheckStateChanged += (s, e) => SetState(_box.CheckState);
            return _box;
        }

        internal override void UpdateControl()
        {
            base.UpdateControl();
            if (_box != null)
            {
                _box.Text = base.Text;
                _box.BackColor = Color.Transparent;
            }
        }
    }

    /// <summary>A choice from a list, edited in a ComboBox.</summary>
    public class ItemComboBox : Item
    {
        private readonly ComboItems _items;
        private int _selectedIndex = -1;
        private ComboBox _box;
        private object _dataSource;
        private RescoComboBoxStyle _dropDownStyle = RescoComboBoxStyle.DropDownList;

        public ItemComboBox()
        {
            _items = new ComboItems(this);
        }

        /// <summary>The choices.</summary>
        public ComboItems Items
        {
            get { return _items; }
        }

        public RescoComboBoxStyle DropDownStyle
        {
            get { return _dropDownStyle; }
            set
            {
                _dropDownStyle = value;
                if (_box != null)
                    _box.DropDownStyle = value == RescoComboBoxStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            }
        }

        /// <summary>A list whose elements become the choices.</summary>
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                _items.Fill(value as IEnumerable);
            }
        }

        /// <summary>The choices as strings.</summary>
        public string[] StringData
        {
            get
            {
                var list = new List<string>();
                foreach (object o in _items)
                    list.Add(Convert.ToString(o, CultureInfo.CurrentCulture));
                return list.ToArray();
            }
            set { _items.Fill(value); }
        }

        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set { Select(value < _items.Count ? value : -1); }
        }

        /// <summary>Removes all choices.</summary>
        public void Clear()
        {
            _items.Clear();
        }

        /// <summary>Adds a choice.</summary>
        public int Add(object item)
        {
            return _items.Add(item);
        }

        public object SelectedItem
        {
            get { return _selectedIndex >= 0 ? _items[_selectedIndex] : null; }
        }

        /// <summary>The chosen text; setting it chooses the matching entry.</summary>
        public override string Text
        {
            get { return _selectedIndex >= 0 ? Convert.ToString(_items[_selectedIndex], CultureInfo.CurrentCulture) : base.Text; }
            set
            {
                int index = _items.IndexOfText(value);
                if (index >= 0 || _dropDownStyle == RescoComboBoxStyle.DropDownList)
                    Select(index);
                else
                {
                    _selectedIndex = -1;
                    base.Text = value;
                }
            }
        }

        /// <summary>The chosen entry; an int or enum set selects by position.</summary>
        public override object Value
        {
            get { return SelectedItem; }
            set
            {
                if (value is int || (value != null && value.GetType().IsEnum))
                    Select(Convert.ToInt32(value, CultureInfo.InvariantCulture));
                else
                {
                    int index = _items.IndexOf(value);
                    Select(index >= 0 ? index : _items.IndexOfText(Convert.ToString(value, CultureInfo.CurrentCulture)));
                }
            }
        }

        private void Select(int index)
        {
            if (index >= _items.Count)
                index = -1;
            if (_box != null && _box.SelectedIndex != index)
                _box.SelectedIndex = index;
            if (_selectedIndex == index)
                return;
            _selectedIndex = index;
            Repaint();
            OnValueChanged();
        }

        internal void ItemsChanged()
        {
            if (_box != null)
            {
                _box.Items.Clear();
                foreach (object o in _items)
                    _box.Items.Add(o);
            }
            if (_selectedIndex >= _items.Count)
                Select(-1);
            else if (_box != null)
                _box.SelectedIndex = _selectedIndex;
        }

        protected override Control CreateControl()
        {
            _box = new NavigatingComboBox
            {
                Item = this,
                DropDownStyle = _dropDownStyle == RescoComboBoxStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown,
                FlatStyle = FlatStyle.Flat
            };
            foreach (object o in _items)
                _box.Items.Add(o);
            _box.SelectedIndex = _selectedIndex;
            _box.SelectedIndexChanged += (s, e) => Select(_box.SelectedIndex);
            return _box;
        }

        /// <summary>A ComboBox that leaves Up/Down to the view's item navigation while closed.</summary>
        private sealed class NavigatingComboBox : ComboBox
        {
            internal Item Item;

            protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
            {
                if (!DroppedDown && Item.Owner != null && Item.Owner.Navigate(Item, keyData))
                    return true;
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        /// <summary>The choices of an ItemComboBox.</summary>
        public class ComboItems : IEnumerable
        {
            private readonly ItemComboBox _owner;
            private readonly List<object> _list = new List<object>();

            internal ComboItems(ItemComboBox owner)
            {
                _owner = owner;
            }

            public int Count
            {
                get { return _list.Count; }
            }

            public object this[int index]
            {
                get { return _list[index]; }
            }

            public int Add(object item)
            {
                _list.Add(item);
                _owner.ItemsChanged();
                return _list.Count - 1;
            }

            public void Clear()
            {
                _list.Clear();
                _owner.ItemsChanged();
            }

            public int IndexOf(object item)
            {
                return _list.IndexOf(item);
            }

            internal int IndexOfText(string text)
            {
                return _list.FindIndex(o => string.Equals(Convert.ToString(o, CultureInfo.CurrentCulture), text));
            }

            internal void Fill(IEnumerable values)
            {
                _list.Clear();
                if (values != null)
                    foreach (object o in values)
                        _list.Add(o);
                _owner.ItemsChanged();
            }

            public IEnumerator GetEnumerator()
            {
                return _list.GetEnumerator();
            }

            /// <summary>The choices as an array.</summary>
            public static explicit operator object[](ComboItems items)
            {
                return items._list.ToArray();
            }
        }
    }

    /// <summary>A link (or button) showing its Text; clicking it raises Clicked.</summary>
    public class ItemLink : Item
    {
        public bool ButtonLike { get; set; }

        protected override Control CreateControl()
        {
            Control c;
            if (ButtonLike)
                c = new Button { Text = base.Text, FlatStyle = FlatStyle.Flat };
            else
                c = new LinkLabel { Text = base.Text, AutoEllipsis = true };
            c.Click += (s, e) => OnClicked();
            return c;
        }

        internal override void UpdateControl()
        {
            base.UpdateControl();
            if (HasControl)
            {
                Control.Text = base.Text;
                if (!ButtonLike)
                    Control.BackColor = Color.Transparent;
            }
        }
    }

    /// <summary>Closes the page made of the items before it; hiding it hides that page.</summary>
    public class ItemPageBreak : Item
    {
        internal override bool IsEditable
        {
            get { return false; }
        }
    }
}
