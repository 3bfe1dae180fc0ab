// Stands in for the item collections of Resco's Windows CE controls (the cells and row or node templates of
// AdvancedList and AdvancedTree, SmartGrid's styles, DetailView's items): a list read by index or by name.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Resco.Controls
{
    /// <summary>
    /// Named items by index or by name (the first of that name, or null).
    /// </summary>
    public class NamedList<T> : IEnumerable where T : class
    {
        private readonly List<T> _list = new List<T>();
        private readonly Func<T, string> _nameOf;

        protected NamedList(Func<T, string> nameOf)
        {
            _nameOf = nameOf;
        }

        public int Count
        {
            get { return _list.Count; }
        }

        public T this[int index]
        {
            get { return _list[index]; }
        }

        public T this[string name]
        {
            get { return name == null ? null : _list.Find(item => _nameOf(item) == name); }
        }

        public virtual int Add(T item)
        {
            _list.Add(item);
            return _list.Count - 1;
        }

        public virtual void Clear()
        {
            _list.Clear();
        }

        public int IndexOf(T item)
        {
            return _list.IndexOf(item);
        }

        internal T Get(int index)
        {
            return index >= 0 && index < _list.Count ? _list[index] : null;
        }

        public IEnumerator GetEnumerator()
        {
            return _list.GetEnumerator();
        }
    }
}
