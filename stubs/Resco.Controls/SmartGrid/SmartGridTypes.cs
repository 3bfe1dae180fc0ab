// Stands in for Resco MobileForms SmartGrid (Resco.Controls.SmartGrid): columns, rows, cells, styles and
// the event arguments FRS Mobile's List tab and SubMapSpatialGrid use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Resco.Controls.SmartGrid
{
    /// <summary>Where a cell's text sits.</summary>
    public enum Alignment { TopLeft, TopCenter, TopRight, MiddleLeft, Center, MiddleRight, BottomLeft, BottomCenter, BottomRight }

    /// <summary>How a column's cells are edited.</summary>
    public enum CellEditType { None, EditTextBox, EditCustom }

    /// <summary>When editing starts.</summary>
    public enum EditMode { EditOnEnter, EditOnClick }

    /// <summary>How CustomizeCell results are kept (the stand-in asks on every paint).</summary>
    public enum CustomizeCellMode { NoCache, CacheWithRefresh }

    /// <summary>A named look for cells.</summary>
    public class Style
    {
        public Style()
        {
            BackColor = Color.White;
            ForeColor = Color.Black;
            Font = new Font("Tahoma", 9F, FontStyle.Regular);
            TextAlignment = Alignment.TopLeft;
        }

        public string Name { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        public Alignment TextAlignment { get; set; }
    }

    /// <summary>The styles of a grid, by index or by name.</summary>
    public class StyleCollection : NamedList<Style>
    {
        public StyleCollection() : base(style => style.Name)
        {
        }
    }

    /// <summary>A grid column: width, header and the names of its cell styles.</summary>
    public class Column
    {
        public Column()
        {
            Width = 50;
            CellEdit = CellEditType.None;
        }

        public int Width { get; set; }
        public string HeaderText { get; set; }
        public string Style { get; set; }
        public string AlternatingStyle { get; set; }
        public string SelectionStyle { get; set; }
        public bool CustomizeCells { get; set; }
        public CellEditType CellEdit { get; set; }
        public Control CellEditCustomControl { get; set; }
        public EditMode EditMode { get; set; }
    }

    /// <summary>One cell: its data, the text shown (the data unless set) and its own style.</summary>
    public class Cell
    {
        private string _text;

        internal Cell(SmartGrid grid, int rowIndex, int columnIndex, bool header)
        {
            Grid = grid;
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
            Header = header;
        }

        internal SmartGrid Grid { get; set; }
        public int RowIndex { get; internal set; }
        public int ColumnIndex { get; internal set; }
        public bool Header { get; private set; }

        public bool Selected
        {
            get { return !Header && Grid != null && Grid.ActiveRowIndex == RowIndex && Grid.ActiveColumnIndex == ColumnIndex; }
        }

        private object _data;

        public object Data
        {
            get { return _data; }
            set
            {
                _data = value;
                _text = null;
                if (Grid != null)
                    Grid.Invalidate();
            }
        }

        public string Text
        {
            get { return _text ?? Convert.ToString(_data, CultureInfo.CurrentCulture); }
            set { _text = value; }
        }

        private Style _style;

        public Style Style
        {
            get { return _style; }
            set
            {
                _style = value;
                // Set from CustomizeCell while the grid paints, it is drawn at once; no new paint is asked.
                if (Grid != null && !Grid.Painting)
                    Grid.Invalidate();
            }
        }
    }

    /// <summary>A grid row: its height and its cells.</summary>
    public class Row
    {
        private readonly List<Cell> _cells = new List<Cell>();

        public Row()
            : this(0)
        {
        }

        public Row(int cellCount)
        {
            Height = -1;
            for (int i = 0; i < cellCount; i++)
                _cells.Add(new Cell(null, -1, i, false));
        }

        /// <summary>Height in pixels; -1 uses the grid's RowHeight.</summary>
        public int Height { get; set; }

        internal Cell GetCell(SmartGrid grid, int rowIndex, int columnIndex)
        {
            while (_cells.Count <= columnIndex)
                _cells.Add(new Cell(null, -1, _cells.Count, false));
            Cell cell = _cells[columnIndex];
            cell.Grid = grid;
            cell.RowIndex = rowIndex;
            return cell;
        }
    }

    /// <summary>The columns of a grid.</summary>
    public class ColumnCollection : IEnumerable
    {
        private readonly SmartGrid _grid;
        private readonly List<Column> _list = new List<Column>();

        internal ColumnCollection(SmartGrid grid)
        {
            _grid = grid;
        }

        public int Count
        {
            get { return _list.Count; }
        }

        public Column this[int index]
        {
            get { return _list[index]; }
        }

        public int Add(Column column)
        {
            _list.Add(column);
            _grid.Changed();
            return _list.Count - 1;
        }

        public void Clear()
        {
            _list.Clear();
            _grid.Changed();
        }

        public IEnumerator GetEnumerator()
        {
            return _list.GetEnumerator();
        }
    }

    /// <summary>The rows of a grid.</summary>
    public class RowCollection : IEnumerable
    {
        private readonly SmartGrid _grid;
        private readonly List<Row> _list = new List<Row>();

        internal RowCollection(SmartGrid grid)
        {
            _grid = grid;
        }

        public int Count
        {
            get { return _list.Count; }
        }

        public Row this[int index]
        {
            get { return _list[index]; }
        }

        public int Add(Row row)
        {
            _list.Add(row);
            _grid.Changed();
            return _list.Count - 1;
        }

        public void Insert(int index, Row row)
        {
            _list.Insert(index, row);
            _grid.RowsShifted(index, 1);
        }

        public void RemoveAt(int index)
        {
            _list.RemoveAt(index);
            _grid.RowsShifted(index, -1);
        }

        public void Clear()
        {
            _list.Clear();
            _grid.RowsShifted(0, 0);
        }

        /// <summary>Gives every row the same height.</summary>
        public void SetHeight(int height)
        {
            foreach (Row row in _list)
                row.Height = height;
            _grid.Changed();
        }

        public IEnumerator GetEnumerator()
        {
            return _list.GetEnumerator();
        }
    }

    /// <summary>The cells of a grid by [row, column].</summary>
    public class CellCollection
    {
        private readonly SmartGrid _grid;

        internal CellCollection(SmartGrid grid)
        {
            _grid = grid;
        }

        public Cell this[int rowIndex, int columnIndex]
        {
            get { return _grid.Rows[rowIndex].GetCell(_grid, rowIndex, columnIndex); }
        }
    }

    /// <summary>Arguments of CustomizeCell: the cell about to be drawn (Text and Style may be changed).</summary>
    public class CustomizeCellEventArgs : EventArgs
    {
        public CustomizeCellEventArgs(Cell cell)
        {
            Cell = cell;
        }

        public Cell Cell { get; private set; }
    }

    public delegate void CustomizeCellHandler(object sender, CustomizeCellEventArgs e);

    /// <summary>Arguments of SelectionChanging: Cancel keeps the current cell.</summary>
    public class SelectionChangingEventArgs : EventArgs
    {
        public SelectionChangingEventArgs(int oldRow, int oldColumn, int newRow, int newColumn)
        {
            OldActiveRowIndex = oldRow;
            OldActiveColumnIndex = oldColumn;
            NewActiveRowIndex = newRow;
            NewActiveColumnIndex = newColumn;
        }

        public int OldActiveRowIndex { get; private set; }
        public int OldActiveColumnIndex { get; private set; }
        public int NewActiveRowIndex { get; private set; }
        public int NewActiveColumnIndex { get; private set; }
        public bool Cancel { get; set; }
    }

    public delegate void SelectionChangingHandler(object sender, SelectionChangingEventArgs e);

    /// <summary>Arguments of TextBoxEdit: Cancel keeps the text box closed.</summary>
    public class TextBoxEditEventArgs : EventArgs
    {
        public TextBoxEditEventArgs(Cell cell)
        {
            Cell = cell;
        }

        public Cell Cell { get; private set; }
        public bool Cancel { get; set; }
    }

    public delegate void TextBoxEditHandler(object sender, TextBoxEditEventArgs e);

    /// <summary>Arguments of Before/AfterCustomEdit: the cell and the editing control.</summary>
    public class CustomEditEventArgs : EventArgs
    {
        public CustomEditEventArgs(Cell cell, Control control)
        {
            Cell = cell;
            Control = control;
        }

        public Cell Cell { get; private set; }
        public Control Control { get; private set; }
        public bool Cancel { get; set; }
    }

    public delegate void CustomEditHandler(object sender, CustomEditEventArgs e);
}
