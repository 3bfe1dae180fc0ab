// Stands in for the item collection of Resco's CommonControls ToolbarControl (Windows CE).
using System.Collections.ObjectModel;

namespace Resco.Controls.CommonControls
{
    /// <summary>
    /// The items of a <see cref="ToolbarControl"/>; adding, removing or replacing one redraws the toolbar.
    /// </summary>
    public class ToolbarItemCollection : Collection<ToolbarItem>
    {
        private readonly ToolbarControl _owner;

        internal ToolbarItemCollection(ToolbarControl owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, ToolbarItem item)
        {
            item.Owner = _owner;
            base.InsertItem(index, item);
            _owner.ItemChanged();
        }

        protected override void SetItem(int index, ToolbarItem item)
        {
            this[index].Owner = null;
            item.Owner = _owner;
            base.SetItem(index, item);
            _owner.ItemChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
            _owner.ItemChanged();
        }

        protected override void ClearItems()
        {
            foreach (ToolbarItem item in this)
            {
                item.Owner = null;
            }
            base.ClearItems();
            _owner.ItemChanged();
        }
    }
}
