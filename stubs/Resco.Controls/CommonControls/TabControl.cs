// Stands in for Resco's CommonControls TabControl (Windows CE): pages switched by a strip of tab items, with the
// members FRS Mobile calls. A layout template (README.md) restyles the tabs.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;
using Resco.Controls.Templates;

namespace Resco.Controls.CommonControls
{
    /// <summary>
    /// Shows one of its pages at a time above (or below) a strip of tabs; tapping a tab or setting
    /// <see cref="SelectedIndex"/> shows its page and raises <see cref="SelectedIndexChanged"/>.
    /// </summary>
    public class TabControl : Control, ISupportInitialize
    {
        private readonly TabPageCollection _tabPages;
        private readonly ToolbarControl _strip = new ToolbarControl();
        private int _selectedIndex = -1;
        private Size _toolbarSize = new Size(240, 40);

        public TabControl()
        {
            _tabPages = new TabPageCollection(this);
            _strip.KeepSelectionPressed = true;
            _strip.ItemsAlignment = Alignment.MiddleCenter;
            _strip.ItemEntered += OnStripItemEntered;
            Controls.Add(_strip);
        }

        /// <summary>
        /// Raised when the shown page changes, by a tap or by setting <see cref="SelectedIndex"/>.
        /// </summary>
        public event EventHandler SelectedIndexChanged;

        public TabPageCollection TabPages
        {
            get { return _tabPages; }
        }

        /// <summary>
        /// Index of the page shown; set before the pages are added, it shows that page once it exists.
        /// </summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (value == _selectedIndex)
                {
                    return;
                }
                _selectedIndex = value;
                _strip.SelectedIndex = value;
                ShowSelectedPage();
                EventHandler handler = SelectedIndexChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Size of the tab strip (its height is used; it spans the control's width).
        /// </summary>
        public Size ToolbarSize
        {
            get { return _toolbarSize; }
            set { _toolbarSize = value; PerformLayout(); }
        }

        /// <summary>
        /// Which edge carries the tab strip.
        /// </summary>
        public TabsDockType DockType { get; set; }

        /// <summary>
        /// Background of the tab strip.
        /// </summary>
        public override Image BackgroundImage
        {
            get { return _strip.BackgroundImage; }
            set { _strip.BackgroundImage = value; }
        }

        /// <summary>
        /// Background of the tab strip on a 192-dpi screen.
        /// </summary>
        public Image BackgroundImageVGA
        {
            get { return _strip.BackgroundImageVGA; }
            set { _strip.BackgroundImageVGA = value; }
        }

        public int TouchSensitivity
        {
            get { return _strip.TouchSensitivity; }
            set { _strip.TouchSensitivity = value; }
        }

        public bool SelectBeforeScrolling
        {
            get { return _strip.SelectBeforeScrolling; }
            set { _strip.SelectBeforeScrolling = value; }
        }

        /// <summary>
        /// Restyles the tabs from a layout template (README.md): the i-th &lt;TabItem&gt; element sets the
        /// properties of TabPages[i].TabItem; the pages and their controls stay.
        /// </summary>
        public void LoadXml(string path)
        {
            XElement root = TemplateLoader.Load(path, "TabControl");
            int index = 0;
            foreach (XElement element in root.Elements())
            {
                if (element.Name.LocalName != "TabItem" || index >= _tabPages.Count)
                {
                    throw TemplateLoader.Error(element, "a TabControl holds one <TabItem> element per page.");
                }
                TemplateLoader.Apply(_tabPages[index].TabItem, element);
                index++;
            }
            TemplateLoader.Apply(this, root);
            PagesChanged();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            PagesChanged();
        }

        /// <summary>
        /// Called when pages are added or removed: rebuilds the tab strip and shows the selected page.
        /// </summary>
        internal void PagesChanged()
        {
            _strip.Items.Clear();
            foreach (TabPage page in _tabPages)
            {
                _strip.Items.Add(page.TabItem);
                if (page.Parent != this)
                {
                    Controls.Add(page);
                }
            }
            for (int i = Controls.Count - 1; i >= 0; i--)
            {
                TabPage page = Controls[i] as TabPage;
                if (page != null && !_tabPages.Contains(page))
                {
                    Controls.Remove(page);
                }
            }
            _strip.SelectedIndex = _selectedIndex;
            ShowSelectedPage();
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            Rectangle client = ClientRectangle;
            int stripHeight = Math.Min(_toolbarSize.Height, client.Height);
            Rectangle pages = new Rectangle(0, 0, client.Width, client.Height - stripHeight);
            _strip.Bounds = new Rectangle(0, client.Height - stripHeight, client.Width, stripHeight);
            foreach (TabPage page in _tabPages)
            {
                page.Bounds = pages;
            }
            base.OnLayout(levent);
        }

        private void ShowSelectedPage()
        {
            for (int i = 0; i < _tabPages.Count; i++)
            {
                _tabPages[i].Visible = i == _selectedIndex;
            }
        }

        private void OnStripItemEntered(object sender, EventArgs e)
        {
            SelectedIndex = _strip.SelectedIndex;
        }
    }
}
