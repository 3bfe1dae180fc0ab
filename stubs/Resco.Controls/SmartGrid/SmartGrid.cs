// Stands in for Resco MobileForms SmartGrid (Resco.Controls.SmartGrid.SmartGrid): a grid of rows x columns
// drawn from cell data and named styles, with an active cell, CustomizeCell before each cell is drawn,
// and editing through EditingTextBox or a column's custom control.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Resco.Controls.SmartGrid
{
    /// <summary>A grid of cells.</summary>
    public class SmartGrid : Control
    {
        private readonly ColumnCollection _columns;
        private readonly RowCollection _rows;
        private readonly CellCollection _cells;
        private readonly StyleCollection _styles = new StyleCollection();
        private readonly TextBox _editingTextBox = new TextBox { Visible = false, BorderStyle = System.Windows.Forms.BorderStyle.None };
        private int _activeRow = -1;
        private int _activeColumn = -1;
        private int _scrollVPos;
        private int _scrollX;
        private int _initCount;
        private int _rowHeight = 20;
        private Control _customEditor;
        private global::Resco.Controls.ScrollBar.VScrollBar _vScrollBar;
        private global::Resco.Controls.ScrollBar.HScrollBar _hScrollBar;
        private bool _syncing;
        private BorderStyle _borderStyle;

        public SmartGrid()
        {
            _columns = new ColumnCollection(this);
            _rows = new RowCollection(this);
            _cells = new CellCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = Color.White;
            GridLineColor = Color.Gray;
            SelectionBackColor = SystemColors.Highlight;
            ColumnHeaderHeight = 20;
            ColumnHeadersVisible = true;
            HeaderFont = new Font("Tahoma", 8F, FontStyle.Bold);
            Controls.Add(_editingTextBox);
            _editingTextBox.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Escape)
                {
                    EndEdit();
                    Focus();
                }
            };
        }

        public ColumnCollection Columns
        {
            get { return _columns; }
        }

        public RowCollection Rows
        {
            get { return _rows; }
        }

        public CellCollection Cells
        {
            get { return _cells; }
        }

        public StyleCollection Styles
        {
            get { return _styles; }
        }

        /// <summary>The text box that edits EditTextBox columns.</summary>
        public TextBox EditingTextBox
        {
            get { return _editingTextBox; }
        }

        /// <summary>Row of the active cell (-1: none); setting it moves there through SelectionChanging.</summary>
        public int ActiveRowIndex
        {
            get { return _activeRow; }
            set { ActivateCell(value, _activeColumn); }
        }

        /// <summary>Column of the active cell (-1: none); setting it moves there through SelectionChanging.</summary>
        public int ActiveColumnIndex
        {
            get { return _activeColumn; }
            set { ActivateCell(_activeRow, value); }
        }

        /// <summary>The active cell, or null.</summary>
        public Cell SelectedCell
        {
            get
            {
                if (_activeRow < 0 || _activeRow >= _rows.Count || _activeColumn < 0 || _activeColumn >= _columns.Count)
                    return null;
                return _cells[_activeRow, _activeColumn];
            }
        }

        /// <summary>Default height of rows whose Height is -1.</summary>
        public int RowHeight
        {
            get { return _rowHeight; }
            set { _rowHeight = value; Changed(); }
        }

        /// <summary>Index of the first row shown.</summary>
        public int ScrollVPos
        {
            get { return _scrollVPos; }
            set
            {
                _scrollVPos = Math.Max(0, Math.Min(value, MaxScrollVPos));
                Changed();
            }
        }

        public int ColumnHeaderHeight { get; set; }
        public bool ColumnHeadersVisible { get; set; }
        public Font HeaderFont { get; set; }
        public bool HeaderVistaStyle { get; set; }
        public Color GridLineColor { get; set; }
        public Color SelectionBackColor { get; set; }
        public int FreeSpaceWidth { get; set; }
        public int ScrollHeight { get; set; }
        public int ScrollWidth { get; set; }
        public bool KeyNavigation { get; set; }
        public bool TouchScrolling { get; set; }
        public bool DelayLoad { get; set; }
        public CustomizeCellMode CustomizeCellMode { get; set; }

        public BorderStyle BorderStyle
        {
            get { return _borderStyle; }
            set { _borderStyle = value; Invalidate(); }
        }

        public global::Resco.Controls.ScrollBar.VScrollBar VScrollBar
        {
            get { return _vScrollBar; }
            set
            {
                if (_vScrollBar != null)
                    _vScrollBar.ValueChanged -= OnScrollBarChanged;
                _vScrollBar = value;
                if (value != null)
                    value.ValueChanged += OnScrollBarChanged;
                Changed();
            }
        }

        public global::Resco.Controls.ScrollBar.HScrollBar HScrollBar
        {
            get { return _hScrollBar; }
            set
            {
                if (_hScrollBar != null)
                    _hScrollBar.ValueChanged -= OnScrollBarChanged;
                _hScrollBar = value;
                if (value != null)
                    value.ValueChanged += OnScrollBarChanged;
                Changed();
            }
        }

        public event CustomizeCellHandler CustomizeCell;
        public event EventHandler SelectionChanged;
        public event SelectionChangingHandler SelectionChanging;
        public event TextBoxEditHandler TextBoxEdit;
        public event CustomEditHandler BeforeCustomEdit;
        public event CustomEditHandler AfterCustomEdit;

        public void BeginInit()
        {
            _initCount++;
        }

        public void EndInit()
        {
            if (_initCount > 0)
                _initCount--;
            Changed();
        }

        /// <summary>Makes a cell the active one (-1, -1: none), through SelectionChanging.</summary>
        public void ActivateCell(int rowIndex, int columnIndex)
        {
            if (rowIndex == _activeRow && columnIndex == _activeColumn)
                return;
            if (SelectionChanging != null)
            {
                var e = new SelectionChangingEventArgs(_activeRow, _activeColumn, rowIndex, columnIndex);
                SelectionChanging(this, e);
                if (e.Cancel)
                    return;
            }
            EndEdit();
            _activeRow = rowIndex;
            _activeColumn = columnIndex;
            if (rowIndex >= 0 && columnIndex >= 0)
                EnsureVisible(rowIndex, columnIndex);
            Invalidate();
            if (SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>Opens the active cell's editor: EditingTextBox or the column's custom control.</summary>
        public void EditSelectedCell()
        {
            Cell cell = SelectedCell;
            if (cell == null)
                return;
            Column column = _columns[_activeColumn];
            if (column.CellEdit == CellEditType.EditCustom && column.CellEditCustomControl != null)
            {
                var e = new CustomEditEventArgs(cell, column.CellEditCustomControl);
                if (BeforeCustomEdit != null)
                    BeforeCustomEdit(this, e);
                if (e.Cancel)
                    return;
                _customEditor = column.CellEditCustomControl;
                if (_customEditor.Parent != this)
                    Controls.Add(_customEditor);
                PlaceEditor();
                _customEditor.Visible = true;
                _customEditor.BringToFront();
                _customEditor.Focus();
            }
            else
            {
                var e = new TextBoxEditEventArgs(cell);
                if (TextBoxEdit != null)
                    TextBoxEdit(this, e);
                if (e.Cancel)
                    return;
                _editingTextBox.Text = cell.Text;
                _editingTextBox.Visible = true;
                PlaceEditor();
                _editingTextBox.BringToFront();
                _editingTextBox.Focus();
                _editingTextBox.SelectionStart = _editingTextBox.Text.Length;
            }
        }

        /// <summary>Closes the open editor (the cell's data is set by the caller).</summary>
        public void EndEdit()
        {
            Control editor = _customEditor ?? (_editingTextBox.Visible ? _editingTextBox : null);
            if (editor == null)
                return;
            Cell cell = SelectedCell;
            bool hadFocus = editor.ContainsFocus;
            editor.Visible = false;
            _customEditor = null;
            if (hadFocus)
                Focus();
            Invalidate();
            if (AfterCustomEdit != null && cell != null)
                AfterCustomEdit(this, new CustomEditEventArgs(cell, editor));
        }

        /// <summary>Scrolls so that the cell is shown.</summary>
        public void EnsureVisible(int rowIndex, int columnIndex)
        {
            if (rowIndex >= 0 && rowIndex < _rows.Count)
            {
                if (rowIndex < _scrollVPos)
                    _scrollVPos = rowIndex;
                else
                {
                    while (_scrollVPos < rowIndex && RowTop(rowIndex) + HeightOf(rowIndex) > ClientSize.Height)
                        _scrollVPos++;
                }
            }
            if (columnIndex >= 0 && columnIndex < _columns.Count)
            {
                int left = 0;
                for (int i = 0; i < columnIndex; i++)
                    left += _columns[i].Width;
                int right = left + _columns[columnIndex].Width;
                if (left < _scrollX)
                    _scrollX = left;
                else if (right > _scrollX + ClientSize.Width)
                    _scrollX = right - ClientSize.Width;
            }
            Changed();
        }

        internal void Changed()
        {
            if (_initCount > 0)
                return;
            _scrollVPos = Math.Max(0, Math.Min(_scrollVPos, MaxScrollVPos));
            SyncScrollBars();
            PlaceEditor();
            Invalidate();
        }

        /// <summary>Keeps the open editor over the active cell as rows scroll or the grid is laid out.</summary>
        private void PlaceEditor()
        {
            Control editor = _customEditor ?? (_editingTextBox.Visible ? _editingTextBox : null);
            if (editor == null || SelectedCell == null)
                return;
            Rectangle r = CellBounds(_activeRow, _activeColumn);
            if (editor == _customEditor)
                editor.SetBounds(r.X, r.Y, Math.Max(r.Width, 60), r.Height);
            else
                editor.SetBounds(r.X + 1, r.Y + 1, r.Width - 1, Math.Max(r.Height - 1, editor.Height));
        }

        internal void RowsShifted(int index, int delta)
        {
            if (delta == 0)
            {
                _activeRow = -1;
                _scrollVPos = 0;
            }
            else if (_activeRow >= index)
                _activeRow = Math.Max(-1, _activeRow + delta);
            Changed();
        }

        private int HeightOf(int rowIndex)
        {
            int h = _rows[rowIndex].Height;
            return h > 0 ? h : _rowHeight;
        }

        private int HeaderHeight
        {
            get { return ColumnHeadersVisible ? ColumnHeaderHeight : 0; }
        }

        private int RowTop(int rowIndex)
        {
            int y = HeaderHeight;
            for (int i = _scrollVPos; i < rowIndex; i++)
                y += HeightOf(i);
            return y;
        }

        private int MaxScrollVPos
        {
            get
            {
                int space = ClientSize.Height - HeaderHeight;
                int pos = _rows.Count;
                while (pos > 0 && space - HeightOf(pos - 1) >= 0)
                {
                    space -= HeightOf(pos - 1);
                    pos--;
                }
                return pos;
            }
        }

        private int TotalWidth
        {
            get
            {
                int w = 0;
                foreach (Column c in _columns)
                    w += c.Width;
                return w;
            }
        }

        private Rectangle CellBounds(int rowIndex, int columnIndex)
        {
            int x = -_scrollX;
            for (int i = 0; i < columnIndex; i++)
                x += _columns[i].Width;
            return new Rectangle(x, RowTop(rowIndex), _columns[columnIndex].Width, HeightOf(rowIndex));
        }

        private void SyncScrollBars()
        {
            _syncing = true;
            try
            {
                if (_vScrollBar != null)
                {
                    _vScrollBar.Minimum = 0;
                    _vScrollBar.LargeChange = 1;
                    _vScrollBar.SmallChange = 1;
                    _vScrollBar.Maximum = MaxScrollVPos;
                    _vScrollBar.Value = _scrollVPos;
                }
                if (_hScrollBar != null)
                {
                    int max = Math.Max(0, TotalWidth - ClientSize.Width);
                    _scrollX = Math.Min(_scrollX, max);
                    _hScrollBar.Minimum = 0;
                    _hScrollBar.SmallChange = 10;
                    _hScrollBar.LargeChange = 1;
                    _hScrollBar.Maximum = max;
                    _hScrollBar.Value = _scrollX;
                }
            }
            finally
            {
                _syncing = false;
            }
        }

        private void OnScrollBarChanged(object sender, EventArgs e)
        {
            if (_syncing)
                return;
            if (sender == _vScrollBar)
                _scrollVPos = _vScrollBar.Value;
            else
                _scrollX = _hScrollBar.Value;
            EndEdit();
            Changed();
        }

        private Style StyleFor(Cell cell, Column column, int rowIndex)
        {
            Style style = cell.Style;
            if (style == null && cell.Selected && column.SelectionStyle != null)
                style = _styles[column.SelectionStyle];
            if (style == null)
                style = _styles[rowIndex % 2 == 1 && column.AlternatingStyle != null ? column.AlternatingStyle : column.Style];
            return style;
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // Mono raises this before the editor taking the focus counts as Focused (on the device it
            // already does), so focus passing to the grid's own editor is not raised as a loss.
            if (!ContainsFocus)
                base.OnLostFocus(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Changed();
        }

        /// <summary>True while OnPaint runs.</summary>
        internal bool Painting { get; private set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            Painting = true;
            try
            {
                PaintGrid(e);
            }
            finally
            {
                Painting = false;
            }
        }

        private void PaintGrid(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (var grid = new Pen(GridLineColor))
            {
                int y = HeaderHeight;
                for (int r = _scrollVPos; r < _rows.Count && y < ClientSize.Height; r++)
                {
                    int h = HeightOf(r);
                    int x = -_scrollX;
                    for (int c = 0; c < _columns.Count; c++)
                    {
                        Column column = _columns[c];
                        var bounds = new Rectangle(x, y, column.Width, h);
                        x += column.Width;
                        if (bounds.Right < 0 || bounds.Left > ClientSize.Width)
                            continue;
                        Cell cell = _cells[r, c];
                        Style own = cell.Style;
                        if (column.CustomizeCells && CustomizeCell != null)
                            CustomizeCell(this, new CustomizeCellEventArgs(cell));
                        DrawCell(g, bounds, cell.Text, StyleFor(cell, column, r), cell.Selected && cell.Style == null && column.SelectionStyle == null);
                        // A style set in CustomizeCell is for this drawing only.
                        cell.Style = own;
                        g.DrawRectangle(grid, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                    }
                    y += h;
                }
                if (HeaderHeight > 0)
                {
                    int x = -_scrollX;
                    for (int c = 0; c < _columns.Count; c++)
                    {
                        Column column = _columns[c];
                        var bounds = new Rectangle(x, 0, column.Width, HeaderHeight);
                        x += column.Width;
                        var header = new Cell(this, -1, c, true) { Text = column.HeaderText };
                        if (column.CustomizeCells && CustomizeCell != null)
                            CustomizeCell(this, new CustomizeCellEventArgs(header));
                        g.FillRectangle(SystemBrushes.Control, bounds);
                        TextRenderer.DrawText(g, header.Text, header.Style != null ? header.Style.Font : HeaderFont, bounds, ForeColor,
                                              TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                        g.DrawRectangle(grid, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                    }
                }
            }
            if (_borderStyle != BorderStyle.None)
                ControlPaint.DrawBorder(g, ClientRectangle, Color.Black, ButtonBorderStyle.Solid);
            base.OnPaint(e);
        }

        private void DrawCell(Graphics g, Rectangle r, string text, Style style, bool selected)
        {
            Color back = selected ? SelectionBackColor : (style != null ? style.BackColor : BackColor);
            using (var b = new SolidBrush(back))
                g.FillRectangle(b, r);
            Font font = style != null ? style.Font : Font;
            Color fore = style != null ? style.ForeColor : ForeColor;
            TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.WordBreak;
            Alignment a = style != null ? style.TextAlignment : Alignment.TopLeft;
            string name = a.ToString();
            if (name.EndsWith("Center", StringComparison.Ordinal))
                flags |= TextFormatFlags.HorizontalCenter;
            else if (name.EndsWith("Right", StringComparison.Ordinal))
                flags |= TextFormatFlags.Right;
            if (name.StartsWith("Middle", StringComparison.Ordinal) || a == Alignment.Center)
                flags |= TextFormatFlags.VerticalCenter;
            else if (name.StartsWith("Bottom", StringComparison.Ordinal))
                flags |= TextFormatFlags.Bottom;
            TextRenderer.DrawText(g, text, font, r, fore, flags);
        }

        private bool HitTest(Point p, out int rowIndex, out int columnIndex)
        {
            rowIndex = -1;
            columnIndex = -1;
            if (p.Y < HeaderHeight)
                return false;
            int y = HeaderHeight;
            for (int r = _scrollVPos; r < _rows.Count; r++)
            {
                int h = HeightOf(r);
                if (p.Y < y + h)
                {
                    rowIndex = r;
                    break;
                }
                y += h;
            }
            int x = -_scrollX;
            for (int c = 0; c < _columns.Count; c++)
            {
                if (p.X >= x && p.X < x + _columns[c].Width)
                {
                    columnIndex = c;
                    break;
                }
                x += _columns[c].Width;
            }
            return rowIndex >= 0 && columnIndex >= 0;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            int row, column;
            if (HitTest(e.Location, out row, out column))
                ActivateCell(row, column);
            base.OnMouseDown(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (SelectedCell != null && _columns[_activeColumn].CellEdit != CellEditType.None)
                EditSelectedCell();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            ScrollVPos = _scrollVPos - Math.Sign(e.Delta);
            UserScrolled();
        }

        /// <summary>Lets the vertical bar report a user move that ends at either end.</summary>
        private void UserScrolled()
        {
            if (_vScrollBar == null)
                return;
            _syncing = true;
            try
            {
                _vScrollBar.ScrollTo(_scrollVPos);
            }
            finally
            {
                _syncing = false;
            }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            return key == Keys.Up || key == Keys.Down || key == Keys.Left || key == Keys.Right || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || !KeyNavigation || _rows.Count == 0 || _columns.Count == 0)
                return;
            int row = Math.Max(0, _activeRow);
            int column = Math.Max(0, _activeColumn);
            switch (e.KeyCode)
            {
                case Keys.Up: row = Math.Max(0, row - 1); break;
                case Keys.Down: row = Math.Min(_rows.Count - 1, row + 1); break;
                case Keys.Left: column = Math.Max(0, column - 1); break;
                case Keys.Right: column = Math.Min(_columns.Count - 1, column + 1); break;
                default: return;
            }
            ActivateCell(row, column);
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                UserScrolled();
            e.Handled = true;
        }
    }
}
