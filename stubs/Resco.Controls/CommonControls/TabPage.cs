// Stands in for Resco's CommonControls TabPage (Windows CE): a page of a TabControl with its tab item.
using System.Windows.Forms;

namespace Resco.Controls.CommonControls
{
    /// <summary>
    /// A page of a <see cref="TabControl"/>: a panel holding the page's controls, and the item drawn as its tab.
    /// </summary>
    public class TabPage : Panel
    {
        private readonly ToolbarItem _tabItem = new ToolbarItem();

        /// <summary>
        /// The page's tab in the tab strip.
        /// </summary>
        public ToolbarItem TabItem
        {
            get { return _tabItem; }
        }
    }
}
