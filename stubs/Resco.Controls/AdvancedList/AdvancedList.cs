// Stands in for Resco MobileForms AdvancedList (Resco.Controls.AdvancedList.AdvancedList): a list whose
// rows are drawn from row templates and data (bound records or rows added by hand), with a header row,
// selection, button cells and the events Field Layout and FRS Mobile handle.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.Templates;

namespace Resco.Controls.AdvancedList
{
    /// <summary>A templated list of rows.</summary>
    public class AdvancedList : Control
    {
        private readonly TemplateCollection _templates = new TemplateCollection();
        private readonly RowCollection _rows;
        private HeaderRow _headerRow;
        private object _dataSource;
        private Row _selectedRow;
        private int _scrollY;
        private int _redrawSuspended;
        private global::Resco.Controls.ScrollBar.VScrollBar _scrollBar;
        private bool _syncingScrollBar;
        private Point _mouseDownAt;
        private int _scrollAtMouseDown;
        private bool _dragging;
        private bool _mouseIsDown;
        private Row _pressedRow;
        private Cell _pressedCell;
        private Row _pressedRowBeforeSelect;

        public AdvancedList()
        {
            _rows = new RowCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = Color.White;
            TemplateIndex = 0;
            SelectedTemplateIndex = 0;
            ScrollbarWidth = 8;
            ShowScrollbar = true;
        }

        public TemplateCollection Templates
        {
            get { return _templates; }
        }

        public RowCollection DataRows
        {
            get { return _rows; }
        }

        /// <summary>The row drawn at the top (when ShowHeader).</summary>
        public HeaderRow HeaderRow
        {
            get { return _headerRow; }
            set
            {
                if (_headerRow != null)
                    _headerRow.Owner = null;
                _headerRow = value;
                if (value != null)
                    value.Owner = this;
                Redraw();
            }
        }

        public bool ShowHeader { get; set; }

        /// <summary>Height of the header row (0 when hidden).</summary>
        public int HeaderHeight
        {
            get
            {
                if (!ShowHeader || _headerRow == null || _headerRow.Template == null)
                    return 0;
                return _headerRow.Template.Height;
            }
        }

        /// <summary>Template of rows bound from the DataSource.</summary>
        public int TemplateIndex { get; set; }

        /// <summary>Template of a bound row while it is selected.</summary>
        public int SelectedTemplateIndex { get; set; }

        public int ActiveTemplateIndex { get; set; }
        public SelectionMode SelectionMode { get; set; }
        public bool KeyNavigation { get; set; }
        public bool TouchScrolling { get; set; }
        public bool ScrollbarOverlap { get; set; }
        public int ScrollbarWidth { get; set; }
        public bool ShowScrollbar { get; set; }
        public GradientColor GradientBackColor { get; set; }
        public AutoValidate AutoValidate { get; set; }

        /// <summary>A scroll bar (usually a child of the list) that follows and moves the list.</summary>
        public global::Resco.Controls.ScrollBar.VScrollBar ScrollBar
        {
            get { return _scrollBar; }
            set
            {
                if (_scrollBar != null)
                    _scrollBar.ValueChanged -= OnScrollBarValueChanged;
                _scrollBar = value;
                if (_scrollBar != null)
                    _scrollBar.ValueChanged += OnScrollBarValueChanged;
                UpdateScrollBar();
            }
        }

        /// <summary>A list of records; each becomes a BoundRow (ValidateData may skip it or pick its templates).</summary>
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                Bind();
            }
        }

        public Row SelectedRow
        {
            get { return _selectedRow; }
            set { Select(value); }
        }

        /// <summary>Index of the selected row (-1 for none).</summary>
        public int ActiveRowIndex
        {
            get { return _selectedRow == null ? -1 : _rows.IndexOf(_selectedRow); }
            set { Select(value >= 0 && value < _rows.Count ? _rows[value] : null); }
        }

        /// <summary>The cell last tapped in the selected row.</summary>
        public Cell SelectedCell { get; private set; }

        public event ButtonEventHandler ButtonClick;
        public event CellEventHandler CellClick;
        public event CellEventHandler HeaderClick;
        public event RowEventHandler RowSelect;
        public event RowEnteredEventHandler RowEntered;
        public event CellEnteredMainEventHandler CellEntered;
        public event EventHandler ActiveRowChanged;
        public event ValidateDataEventHandler ValidateData;
        public event EventHandler Scroll;

        public void SuspendRedraw()
        {
            _redrawSuspended++;
        }

        public void ResumeRedraw()
        {
            if (_redrawSuspended > 0)
                _redrawSuspended--;
            Redraw();
        }

        /// <summary>Scrolls so that the row is fully shown.</summary>
        public void EnsureVisible(Row row)
        {
            int index = row == null ? -1 : _rows.IndexOf(row);
            if (index < 0)
                return;
            int top = RowTop(index);
            int height = RowHeight(row);
            int view = ViewHeight;
            if (top < _scrollY)
                ScrollTo(top);
            else if (top + height > _scrollY + view)
                ScrollTo(top + height - view);
        }

        public void EnsureVisible(int rowIndex)
        {
            if (rowIndex >= 0 && rowIndex < _rows.Count)
                EnsureVisible(_rows[rowIndex]);
        }

        /// <summary>Screen bounds (client coordinates) of a cell of a row (-1: the whole row).</summary>
        public Rectangle GetCellBounds(Row row, int cellIndex)
        {
            int index = _rows.IndexOf(row);
            if (index < 0)
                return Rectangle.Empty;
            var r = new Rectangle(0, HeaderHeight + RowTop(index) - _scrollY, RowWidth, RowHeight(row));
            RowTemplate t = row.Template;
            if (cellIndex < 0 || t == null || cellIndex >= t.CellTemplates.Count)
                return r;
            return t.CellTemplates[cellIndex].GetBounds(r);
        }

        public Rectangle GetCellBounds(int rowIndex, int cellIndex)
        {
            return rowIndex >= 0 && rowIndex < _rows.Count ? GetCellBounds(_rows[rowIndex], cellIndex) : Rectangle.Empty;
        }

        /// <summary>Replaces the row templates with those of a layout template file (README.md).</summary>
        public void LoadXml(string path)
        {
            var root = TemplateLoader.Load(path, "AdvancedList");
            var templates = new System.Collections.Generic.List<RowTemplate>();
            foreach (var element in root.Elements())
            {
                var template = (RowTemplate)TemplateLoader.Create(element, typeof(RowTemplate).Namespace);
                foreach (var cellElement in element.Elements())
                    template.CellTemplates.Add((Cell)TemplateLoader.Create(cellElement, typeof(RowTemplate).Namespace));
                templates.Add(template);
            }
            SuspendRedraw();
            TemplateLoader.Apply(this, root);
            _templates.Clear();
            foreach (RowTemplate t in templates)
                _templates.Add(t);
            ResumeRedraw();
        }

        private void Bind()
        {
            _selectedRow = null;
            SelectedCell = null;
            foreach (Row row in _rows)
                row.Owner = null;
            _rows.Clear();
            var records = _dataSource as IEnumerable;
            if (records != null)
            {
                foreach (object record in records)
                {
                    var row = new BoundRow(record) { TemplateIndex = TemplateIndex, SelectedTemplateIndex = SelectedTemplateIndex };
                    if (ValidateData != null)
                    {
                        var e = new ValidateDataArgs(row, _rows.Count);
                        ValidateData(this, e);
                        if (e.Skip)
                            continue;
                    }
                    _rows.AddSilently(row);
                }
            }
            _scrollY = 0;
            Redraw();
        }

        private void Select(Row row)
        {
            if (row != null && (_rows.IndexOf(row) < 0 || SelectionMode == SelectionMode.NoSelect))
                return;
            if (row == _selectedRow)
                return;
            _selectedRow = row;
            SelectedCell = null;
            if (row != null && RowSelect != null)
                RowSelect(this, new RowEventArgs(row, _rows.IndexOf(row)));
            if (ActiveRowChanged != null)
                ActiveRowChanged(this, EventArgs.Empty);
            if (row != null && _redrawSuspended == 0)
                EnsureVisible(row);
            Redraw();
        }

        internal void RowsChanged(Row removed)
        {
            if (removed != null && removed == _selectedRow)
                _selectedRow = null;
            Redraw();
        }

        private void Redraw()
        {
            if (_redrawSuspended > 0)
                return;
            ClampScroll();
            UpdateScrollBar();
            Invalidate();
        }

        private int RowWidth
        {
            get
            {
                bool barShown = _scrollBar != null && _scrollBar.Visible && !ScrollbarOverlap && ContentHeight > ViewHeight;
                return ClientSize.Width - (barShown ? _scrollBar.Width : 0);
            }
        }

        private int ViewHeight
        {
            get { return Math.Max(0, ClientSize.Height - HeaderHeight); }
        }

        private int RowHeight(Row row)
        {
            RowTemplate t = row.Template;
            return t == null ? 16 : t.Height;
        }

        private int RowTop(int index)
        {
            int y = 0;
            for (int i = 0; i < index; i++)
                y += RowHeight(_rows[i]);
            return y;
        }

        private int ContentHeight
        {
            get { return RowTop(_rows.Count); }
        }

        private void ClampScroll()
        {
            _scrollY = Math.Max(0, Math.Min(_scrollY, ContentHeight - ViewHeight));
        }

        private void ScrollTo(int y)
        {
            int old = _scrollY;
            _scrollY = y;
            ClampScroll();
            if (old == _scrollY)
                return;
            UpdateScrollBar();
            Invalidate();
            if (Scroll != null)
                Scroll(this, EventArgs.Empty);
        }

        private void UpdateScrollBar()
        {
            if (_scrollBar == null)
                return;
            _syncingScrollBar = true;
            try
            {
                int max = Math.Max(0, ContentHeight - ViewHeight);
                _scrollBar.Minimum = 0;
                _scrollBar.LargeChange = Math.Max(1, ViewHeight);
                _scrollBar.SmallChange = 16;
                _scrollBar.Maximum = max + _scrollBar.LargeChange - 1;
                _scrollBar.Value = Math.Min(_scrollY, max);
                if (_scrollBar.Parent == this)
                    _scrollBar.SetBounds(ClientSize.Width - _scrollBar.Width, HeaderHeight, _scrollBar.Width, ViewHeight);
                _scrollBar.Visible = ShowScrollbar && max > 0;
            }
            finally
            {
                _syncingScrollBar = false;
            }
        }

        private void OnScrollBarValueChanged(object sender, EventArgs e)
        {
            if (!_syncingScrollBar)
                ScrollTo(_scrollBar.Value);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Redraw();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (GradientBackColor != null)
                GradientBackColor.Fill(g, ClientRectangle);
            int width = RowWidth;
            int header = HeaderHeight;
            int y = header - _scrollY;
            for (int i = 0; i < _rows.Count; i++)
            {
                Row row = _rows[i];
                int h = RowHeight(row);
                if (y + h > header && y < ClientSize.Height)
                    DrawRow(g, row, new Rectangle(0, y, width, h));
                y += h;
            }
            if (header > 0)
                DrawRow(g, _headerRow, new Rectangle(0, 0, ClientSize.Width, header));
            base.OnPaint(e);
        }

        private void DrawRow(Graphics g, Row row, Rectangle r)
        {
            RowTemplate t = row.Template;
            if (t == null)
                return;
            Region clip = g.Clip;
            g.SetClip(r, System.Drawing.Drawing2D.CombineMode.Intersect);
            t.DrawBackground(g, r);
            Color fore = t.ForeColor.A != 0 ? t.ForeColor : ForeColor;
            bool selected = row.Selected;
            foreach (Cell cell in t.CellTemplates)
            {
                if (cell.Visible)
                    cell.Draw(g, cell.GetBounds(r), row, fore, selected, _mouseIsDown && !_dragging && row == _pressedRow && cell == _pressedCell);
            }
            g.Clip = clip;
        }

        /// <summary>The row (header: the HeaderRow, index -1) and cell at a point.</summary>
        private Row HitTest(Point p, out int rowIndex, out Cell cell, out int cellIndex)
        {
            cell = null;
            cellIndex = -1;
            rowIndex = -1;
            Row row = null;
            Rectangle r = Rectangle.Empty;
            int header = HeaderHeight;
            if (p.Y < header)
            {
                row = _headerRow;
                r = new Rectangle(0, 0, ClientSize.Width, header);
            }
            else
            {
                int y = header - _scrollY;
                for (int i = 0; i < _rows.Count; i++)
                {
                    int h = RowHeight(_rows[i]);
                    if (p.Y >= y && p.Y < y + h)
                    {
                        row = _rows[i];
                        rowIndex = i;
                        r = new Rectangle(0, y, RowWidth, h);
                        break;
                    }
                    y += h;
                }
            }
            if (row == null || row.Template == null)
                return row;
            CellCollection cells = row.Template.CellTemplates;
            for (int i = cells.Count - 1; i >= 0; i--)
            {
                if (cells[i].Visible && cells[i].GetBounds(r).Contains(p))
                {
                    cell = cells[i];
                    cellIndex = i;
                    break;
                }
            }
            return row;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            _mouseIsDown = true;
            _dragging = false;
            _mouseDownAt = e.Location;
            _scrollAtMouseDown = _scrollY;
            int rowIndex, cellIndex;
            Cell cell;
            _pressedRow = HitTest(e.Location, out rowIndex, out cell, out cellIndex);
            _pressedCell = cell;
            _pressedRowBeforeSelect = _selectedRow;
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!_mouseIsDown)
                return;
            if (!_dragging && Math.Abs(e.Y - _mouseDownAt.Y) > 8)
                _dragging = true;
            if (_dragging)
                ScrollTo(_scrollAtMouseDown - (e.Y - _mouseDownAt.Y));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            bool click = _mouseIsDown && !_dragging;
            _mouseIsDown = false;
            Invalidate();
            if (!click)
                return;
            int rowIndex, cellIndex;
            Cell cell;
            Row row = HitTest(e.Location, out rowIndex, out cell, out cellIndex);
            if (row == null || row != _pressedRow)
                return;
            if (row == _headerRow && rowIndex < 0)
            {
                var args = new CellEventArgs(row, cell, -1, cellIndex, 0);
                if (cell is ButtonCell && ButtonClick != null)
                    ButtonClick(this, args);
                if (HeaderClick != null)
                    HeaderClick(this, args);
                return;
            }
            bool wasSelected = row == _pressedRowBeforeSelect;
            Select(row);
            if (SelectionMode != SelectionMode.NoSelect && _selectedRow != row)
                return;
            if (!wasSelected)
            {
                // The tap that selects a row counts for a cell only when the template the row
                // shows now has a cell of the same kind and position there.
                int againIndex, againCellIndex;
                Cell again;
                HitTest(e.Location, out againIndex, out again, out againCellIndex);
                if (cell == null || again == null || againCellIndex != cellIndex || again.GetType() != cell.GetType())
                    cell = null;
                else
                    cell = again;
            }
            SelectedCell = cell;
            var cellArgs = new CellEventArgs(row, cell, rowIndex, cellIndex, 0);
            if (cell is ButtonCell)
            {
                if (ButtonClick != null)
                    ButtonClick(this, cellArgs);
            }
            else if (cell != null && CellClick != null)
                CellClick(this, cellArgs);
            if (CellEntered != null)
                CellEntered(this, new CellEnteredMainEventArgs(row, cell));
            if (RowEntered != null && rowIndex >= 0 && rowIndex < _rows.Count)
                RowEntered(this, new RowEnteredEventArgs(rowIndex));
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            ScrollTo(_scrollY - e.Delta / 4);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            return key == Keys.Up || key == Keys.Down || key == Keys.Left || key == Keys.Right || key == Keys.Enter || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || !KeyNavigation)
                return;
            int index = ActiveRowIndex;
            if (e.KeyCode == Keys.Down && index < _rows.Count - 1)
            {
                ActiveRowIndex = index + 1;
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Up && index > 0)
            {
                ActiveRowIndex = index - 1;
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Enter && index >= 0 && RowEntered != null)
            {
                RowEntered(this, new RowEnteredEventArgs(index));
            }
        }
    }
}
