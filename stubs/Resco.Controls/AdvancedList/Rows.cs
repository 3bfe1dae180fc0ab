// Stands in for Resco MobileForms AdvancedList rows (Resco.Controls.AdvancedList.Row, BoundRow,
// HeaderRow and the list's row collection).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace Resco.Controls.AdvancedList
{
    /// <summary>A row of data drawn with the template at TemplateIndex (SelectedTemplateIndex when selected).</summary>
    public class Row
    {
        private object[] _data;

        public Row()
            : this(0, 0, 0)
        {
        }

        public Row(int fieldCount)
            : this(0, 0, fieldCount)
        {
        }

        public Row(int templateIndex, int selectedTemplateIndex, int fieldCount)
        {
            TemplateIndex = templateIndex;
            SelectedTemplateIndex = selectedTemplateIndex;
            _data = new object[Math.Max(0, fieldCount)];
        }

        /// <summary>A copy of another row: its templates and its data.</summary>
        public Row(Row row)
        {
            TemplateIndex = row.TemplateIndex;
            SelectedTemplateIndex = row.SelectedTemplateIndex;
            _data = new object[row.FieldCount];
            for (int i = 0; i < _data.Length; i++)
                _data[i] = row[i];
        }

        internal AdvancedList Owner { get; set; }

        private int _templateIndex;
        private int _selectedTemplateIndex;

        public int TemplateIndex
        {
            get { return _templateIndex; }
            set { _templateIndex = value; if (Owner != null) Owner.RowsChanged(null); }
        }

        public int SelectedTemplateIndex
        {
            get { return _selectedTemplateIndex; }
            set { _selectedTemplateIndex = value; if (Owner != null) Owner.RowsChanged(null); }
        }

        /// <summary>The row's position in the list's DataRows (-1 when not in a list).</summary>
        public int Index
        {
            get { return Owner == null ? -1 : Owner.DataRows.IndexOf(this); }
        }

        public bool Selected
        {
            get { return Owner != null && Owner.SelectedRow == this; }
        }

        /// <summary>The template the row is drawn with now.</summary>
        public RowTemplate Template
        {
            get { return Owner == null ? null : Owner.Templates.Get(Selected ? SelectedTemplateIndex : TemplateIndex); }
        }

        internal virtual int FieldCount
        {
            get { return _data.Length; }
        }

        /// <summary>Height of the template the row is drawn with now.</summary>
        public int Height
        {
            get { RowTemplate t = Template; return t == null ? 16 : t.Height; }
        }

        public virtual object this[int index]
        {
            get { return index >= 0 && index < _data.Length ? _data[index] : null; }
            set
            {
                if (index >= _data.Length)
                    Array.Resize(ref _data, index + 1);
                _data[index] = value;
                if (Owner != null)
                    Owner.Invalidate();
            }
        }

        /// <summary>A field by name (bound rows only; null otherwise).</summary>
        public virtual object this[string name]
        {
            get { return null; }
        }

        /// <summary>The fields as strings.</summary>
        public string[] StringData
        {
            get
            {
                var result = new string[FieldCount];
                for (int i = 0; i < result.Length; i++)
                    result[i] = Convert.ToString(this[i], CultureInfo.CurrentCulture);
                return result;
            }
            set { SetData(value); }
        }

        /// <summary>Replaces the fields.</summary>
        public void SetData(object[] data)
        {
            _data = (object[])(data ?? new object[0]).Clone();
            if (Owner != null)
                Owner.Invalidate();
        }
    }

    /// <summary>A row showing one record of the list's DataSource; its fields are the record's properties.</summary>
    public class BoundRow : Row
    {
        private readonly PropertyDescriptorCollection _properties;

        public BoundRow(object data)
        {
            Data = data;
            _properties = data == null ? PropertyDescriptorCollection.Empty : TypeDescriptor.GetProperties(data);
        }

        /// <summary>The record.</summary>
        public object Data { get; private set; }

        internal override int FieldCount
        {
            get { return Data is IList ? ((IList)Data).Count : _properties.Count; }
        }

        /// <summary>Property number <paramref name="index"/> of the record, in declaration order.</summary>
        public override object this[int index]
        {
            get
            {
                var list = Data as IList;
                if (list != null)
                    return index >= 0 && index < list.Count ? list[index] : null;
                return index >= 0 && index < _properties.Count ? _properties[index].GetValue(Data) : null;
            }
            set
            {
                var list = Data as IList;
                if (list != null)
                    list[index] = value;
                else
                    _properties[index].SetValue(Data, value);
                if (Owner != null)
                    Owner.Invalidate();
            }
        }

        /// <summary>The record's property of that name.</summary>
        public override object this[string name]
        {
            get
            {
                PropertyDescriptor p = _properties.Find(name, false);
                return p == null ? null : p.GetValue(Data);
            }
        }
    }

    /// <summary>The row drawn above the data rows with the template at TemplateIndex.</summary>
    public class HeaderRow : Row
    {
        public HeaderRow()
            : this(0, new string[0])
        {
        }

        public HeaderRow(int templateIndex, string[] data)
            : base(templateIndex, templateIndex, 0)
        {
            SetData(data);
        }
    }

    /// <summary>The rows of a list.</summary>
    public class RowCollection : IEnumerable
    {
        private readonly AdvancedList _owner;
        private readonly List<Row> _list = new List<Row>();

        internal RowCollection(AdvancedList owner)
        {
            _owner = owner;
        }

        public int Count
        {
            get { return _list.Count; }
        }

        public Row this[int index]
        {
            get { return _list[index]; }
            set
            {
                Row old = _list[index];
                old.Owner = null;
                value.Owner = _owner;
                _list[index] = value;
                _owner.RowsChanged(old);
            }
        }

        public int Add(Row row)
        {
            row.Owner = _owner;
            _list.Add(row);
            _owner.RowsChanged(null);
            return _list.Count - 1;
        }

        public void Insert(int index, Row row)
        {
            row.Owner = _owner;
            _list.Insert(index, row);
            _owner.RowsChanged(null);
        }

        public void RemoveAt(int index)
        {
            Row old = _list[index];
            old.Owner = null;
            _list.RemoveAt(index);
            _owner.RowsChanged(old);
        }

        public void Clear()
        {
            foreach (Row row in _list)
                row.Owner = null;
            _list.Clear();
            _owner.RowsChanged(null);
        }

        public int IndexOf(Row row)
        {
            return _list.IndexOf(row);
        }

        internal void AddSilently(Row row)
        {
            row.Owner = _owner;
            _list.Add(row);
        }

        public IEnumerator GetEnumerator()
        {
            return _list.GetEnumerator();
        }
    }
}
