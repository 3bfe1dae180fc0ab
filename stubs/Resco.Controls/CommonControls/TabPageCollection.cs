// Stands in for the page collection of Resco's CommonControls TabControl (Windows CE).
using System.Collections.ObjectModel;

namespace Resco.Controls.CommonControls
{
    /// <summary>
    /// The pages of a <see cref="TabControl"/>; adding or removing one adds or removes its tab.
    /// </summary>
    public class TabPageCollection : Collection<TabPage>
    {
        private readonly TabControl _owner;

        internal TabPageCollection(TabControl owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, TabPage item)
        {
            base.InsertItem(index, item);
            _owner.PagesChanged();
        }

        protected override void SetItem(int index, TabPage item)
        {
            base.SetItem(index, item);
            _owner.PagesChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            _owner.PagesChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            _owner.PagesChanged();
        }
    }
}
