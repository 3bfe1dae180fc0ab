using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Velviza.Frs.Database.DataCollections
{
    /// <summary>
    /// A sorted list of map records with a current selection, bindable as a list. Every change is
    /// stored through an <see cref="IMapDataController{T}"/> before the list changes.
    /// </summary>
    /// <typeparam name="T">The record type.</typeparam>
    public class MapDataCollection<T> : ReadOnlyCollection<T> where T : class
    {
        private readonly List<T> _items;
        private int _currentSelectedItemIndex = -1;

        public MapDataCollection() : this(new List<T>())
        {
        }

        private MapDataCollection(List<T> items) : base(items)
        {
            _items = items;
            SortColumn = new SortableColumn(string.Empty, SortType.None);
        }

        public event EventHandler MapDataCollectionChanged;

        public event EventHandler SelectedItemChanged;

        public event EventHandler SortOrderChanged;

        public SortableColumn SortColumn { get; private set; }

        /// <summary>
        /// Gets or sets the index of the selected item; -1 when none is selected.
        /// </summary>
        public int CurrentSelectedItemIndex
        {
            get { return _currentSelectedItemIndex; }
            set
            {
                int index = value >= 0 && value < _items.Count ? value : -1;
                if (index != _currentSelectedItemIndex)
                {
                    _currentSelectedItemIndex = index;
                    Raise(SelectedItemChanged);
                }
            }
        }

        /// <summary>
        /// Gets the selected item, or null when none is selected.
        /// </summary>
        public T CurrentSelectedItem
        {
            get { return _currentSelectedItemIndex >= 0 ? _items[_currentSelectedItemIndex] : null; }
        }

        public void Add(T item, IMapDataController<T> controller, bool select)
        {
            controller.Add(item);
            T selected = CurrentSelectedItem;
            _items.Add(item);
            SortItems();
            Changed(MapDataCollectionChanged, select ? item : selected);
        }

        public void Update(T item, IMapDataController<T> controller)
        {
            controller.Update(item);
            T selected = CurrentSelectedItem;
            SortItems();
            Changed(MapDataCollectionChanged, selected);
        }

        public void Remove(T item, IMapDataController<T> controller)
        {
            controller.Delete(item);
            T selected = CurrentSelectedItem;
            _items.Remove(item);
            Changed(MapDataCollectionChanged, selected);
        }

        /// <summary>
        /// Reloads the items from the database; the selection is cleared.
        /// </summary>
        public void RefreshData(IMapDataController<T> controller)
        {
            _items.Clear();
            _items.AddRange(controller.GetList());
            SortItems();
            _currentSelectedItemIndex = -1;
            Raise(MapDataCollectionChanged);
        }

        public void Sort(SortableColumn sortableColumn)
        {
            SortColumn = sortableColumn;
            T selected = CurrentSelectedItem;
            SortItems();
            Changed(SortOrderChanged, selected);
        }

        private void SortItems()
        {
            if (SortColumn.SortType == SortType.None)
            {
                return;
            }
            var property = typeof(T).GetProperty(SortColumn.SortKey);
            int sign = SortColumn.SortType == SortType.Descending ? -1 : 1;
            // A stable sort keeps records with equal keys in their stored order.
            var sorted = new List<T>(_items);
            sorted.Sort((a, b) =>
                        {
                            int result = sign * Comparer.Default.Compare(property.GetValue(a, null), property.GetValue(b, null));
                            return result != 0 ? result : _items.IndexOf(a).CompareTo(_items.IndexOf(b));
                        });
            _items.Clear();
            _items.AddRange(sorted);
        }

        /// <summary>
        /// Raises the change, then moves the selection to where the item now is (the list is
        /// rebuilt by its handlers before the selection follows).
        /// </summary>
        private void Changed(EventHandler change, T selectedItem)
        {
            int index = selectedItem == null ? -1 : _items.IndexOf(selectedItem);
            bool selectionMoved = index != _currentSelectedItemIndex;
            _currentSelectedItemIndex = index;
            Raise(change);
            if (selectionMoved)
            {
                Raise(SelectedItemChanged);
            }
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
