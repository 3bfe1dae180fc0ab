namespace Velviza.FRS.Mobile.Forms
{
    partial class CollectDataScreen
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (disposing)
            {
                _spatialGrid.Dispose();
                tabControl.Dispose();
                _formView.Dispose();
                _listView.Dispose();
                _plotNavigationSelector.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CollectDataScreen));
            this._spatialGrid = new Velviza.FRS.Mobile.Controls.SpatialGrid();
            this._formView = new Velviza.FRS.Mobile.Controls.FormView();
            this._listView = new Velviza.FRS.Mobile.Controls.ListView();
            this._plotNavigationSelector = new Velviza.FRS.Mobile.Controls.PlotNavigationSelector();
            this._mapTraits = new Velviza.FRS.Mobile.Controls.MapTraits();
            this.tabControl = new Resco.Controls.CommonControls.TabControl();
            this.tabPageSearch = new Resco.Controls.CommonControls.TabPage();
            this.identifierSearchBar = new Velviza.FRS.Mobile.Controls.IdentifierSearchBar();
            this.bottomToolbar = new Resco.Controls.CommonControls.ToolbarControl();
            this.toolbarItem1 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem2 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem3 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem4 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem5 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem6 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem7 = new Resco.Controls.CommonControls.ToolbarItem();
            Resco.Controls.CommonControls.TabPage tabPageSpatial = new Resco.Controls.CommonControls.TabPage();
            Resco.Controls.CommonControls.TabPage tabPageForm = new Resco.Controls.CommonControls.TabPage();
            Resco.Controls.CommonControls.TabPage tabPageList = new Resco.Controls.CommonControls.TabPage();
            Resco.Controls.CommonControls.TabPage tabPageNavigation = new Resco.Controls.CommonControls.TabPage();
            Resco.Controls.CommonControls.TabPage tabPageTraits = new Resco.Controls.CommonControls.TabPage();
            tabPageSpatial.SuspendLayout();
            tabPageForm.SuspendLayout();
            tabPageList.SuspendLayout();
            tabPageNavigation.SuspendLayout();
            tabPageTraits.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPageSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPageSpatial
            // 
            tabPageSpatial.BackColor = System.Drawing.Color.Transparent;
            tabPageSpatial.Controls.Add(this._spatialGrid);
            tabPageSpatial.Location = new System.Drawing.Point(0, 0);
            tabPageSpatial.Name = "tabPageSpatial";
            tabPageSpatial.Size = new System.Drawing.Size(320, 118);
            tabPageSpatial.TabItem.BackColor = System.Drawing.Color.Transparent;
            tabPageSpatial.TabItem.CustomSize = new System.Drawing.Size(62, 67);
            tabPageSpatial.TabItem.FocusedColor = System.Drawing.Color.Transparent;
            tabPageSpatial.TabItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
            tabPageSpatial.TabItem.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImageDefault")));
            tabPageSpatial.TabItem.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImageDefaultVGA")));
            tabPageSpatial.TabItem.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImagePressed")));
            tabPageSpatial.TabItem.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImagePressedVGA")));
            tabPageSpatial.TabItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByCustomSize;
            tabPageSpatial.TabItem.Name = "tabSpatial";
            tabPageSpatial.TabItem.Text = "Spatial";
            tabPageSpatial.TabItem.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
            tabPageSpatial.TabItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.HighlightWhenPressed;
            // 
            // _spatialGrid
            // 
            this._spatialGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._spatialGrid.Location = new System.Drawing.Point(0, 0);
            this._spatialGrid.Name = "_spatialGrid";
            this._spatialGrid.Size = new System.Drawing.Size(320, 118);
            this._spatialGrid.TabIndex = 0;
            // 
            // tabPageForm
            // 
            tabPageForm.BackColor = System.Drawing.Color.Transparent;
            tabPageForm.Controls.Add(this._formView);
            tabPageForm.Location = new System.Drawing.Point(0, 0);
            tabPageForm.Name = "tabPageForm";
            tabPageForm.Size = new System.Drawing.Size(320, 118);
            tabPageForm.TabItem.BackColor = System.Drawing.Color.Transparent;
            tabPageForm.TabItem.CustomSize = new System.Drawing.Size(62, 67);
            tabPageForm.TabItem.FocusedColor = System.Drawing.Color.Transparent;
            tabPageForm.TabItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
            tabPageForm.TabItem.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImageDefault1")));
            tabPageForm.TabItem.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImageDefaultVGA1")));
            tabPageForm.TabItem.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImagePressed1")));
            tabPageForm.TabItem.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImagePressedVGA1")));
            tabPageForm.TabItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByCustomSize;
            tabPageForm.TabItem.Name = "tabForm";
            tabPageForm.TabItem.Text = "Form";
            tabPageForm.TabItem.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
            tabPageForm.TabItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.HighlightWhenPressed;
            // 
            // _formView
            // 
            this._formView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._formView.Location = new System.Drawing.Point(0, 0);
            this._formView.Name = "_formView";
            this._formView.Size = new System.Drawing.Size(320, 118);
            this._formView.TabIndex = 0;
            // 
            // tabPageList
            // 
            tabPageList.BackColor = System.Drawing.Color.Transparent;
            tabPageList.Controls.Add(this._listView);
            tabPageList.Location = new System.Drawing.Point(0, 0);
            tabPageList.Name = "tabPageList";
            tabPageList.Size = new System.Drawing.Size(320, 118);
            tabPageList.TabItem.BackColor = System.Drawing.Color.Transparent;
            tabPageList.TabItem.CustomSize = new System.Drawing.Size(62, 67);
            tabPageList.TabItem.FocusedColor = System.Drawing.Color.Transparent;
            tabPageList.TabItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
            tabPageList.TabItem.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImageDefault2")));
            tabPageList.TabItem.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImageDefaultVGA2")));
            tabPageList.TabItem.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImagePressed2")));
            tabPageList.TabItem.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImagePressedVGA2")));
            tabPageList.TabItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByCustomSize;
            tabPageList.TabItem.Name = "tabList";
            tabPageList.TabItem.Text = "List";
            tabPageList.TabItem.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
            tabPageList.TabItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.HighlightWhenPressed;
            // 
            // _listView
            // 
            this._listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._listView.Location = new System.Drawing.Point(0, 0);
            this._listView.Name = "_listView";
            this._listView.Size = new System.Drawing.Size(320, 118);
            this._listView.TabIndex = 0;
            // 
            // tabPageNavigation
            // 
            tabPageNavigation.BackColor = System.Drawing.Color.Transparent;
            tabPageNavigation.Controls.Add(this._plotNavigationSelector);
            tabPageNavigation.Location = new System.Drawing.Point(0, 0);
            tabPageNavigation.Name = "tabPageNavigation";
            tabPageNavigation.Size = new System.Drawing.Size(320, 118);
            tabPageNavigation.TabItem.BackColor = System.Drawing.Color.Transparent;
            tabPageNavigation.TabItem.CustomSize = new System.Drawing.Size(62, 67);
            tabPageNavigation.TabItem.FocusedColor = System.Drawing.Color.Transparent;
            tabPageNavigation.TabItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
            tabPageNavigation.TabItem.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImageDefault3")));
            tabPageNavigation.TabItem.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImageDefaultVGA3")));
            tabPageNavigation.TabItem.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImagePressed3")));
            tabPageNavigation.TabItem.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImagePressedVGA3")));
            tabPageNavigation.TabItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByCustomSize;
            tabPageNavigation.TabItem.Name = "tabNavigation";
            tabPageNavigation.TabItem.Text = "Navigation";
            tabPageNavigation.TabItem.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
            tabPageNavigation.TabItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.HighlightWhenPressed;
            // 
            // _plotNavigationSelector
            // 
            this._plotNavigationSelector.Dock = System.Windows.Forms.DockStyle.Fill;
            this._plotNavigationSelector.Location = new System.Drawing.Point(0, 0);
            this._plotNavigationSelector.Name = "_plotNavigationSelector";
            this._plotNavigationSelector.Size = new System.Drawing.Size(320, 118);
            this._plotNavigationSelector.TabIndex = 0;
            // 
            // tabPageTraits
            // 
            tabPageTraits.BackColor = System.Drawing.Color.Transparent;
            tabPageTraits.Controls.Add(this._mapTraits);
            tabPageTraits.Location = new System.Drawing.Point(0, 0);
            tabPageTraits.Name = "tabPageTraits";
            tabPageTraits.Size = new System.Drawing.Size(320, 118);
            tabPageTraits.TabItem.BackColor = System.Drawing.Color.Transparent;
            tabPageTraits.TabItem.CustomSize = new System.Drawing.Size(62, 67);
            tabPageTraits.TabItem.FocusedColor = System.Drawing.Color.Transparent;
            tabPageTraits.TabItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
            tabPageTraits.TabItem.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImageDefault4")));
            tabPageTraits.TabItem.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImageDefaultVGA4")));
            tabPageTraits.TabItem.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImagePressed4")));
            tabPageTraits.TabItem.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImagePressedVGA4")));
            tabPageTraits.TabItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByCustomSize;
            tabPageTraits.TabItem.Name = "tabTraits";
            tabPageTraits.TabItem.Text = "Traits";
            tabPageTraits.TabItem.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
            tabPageTraits.TabItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.HighlightWhenPressed;
            // 
            // _mapTraits
            // 
            this._mapTraits.Dock = System.Windows.Forms.DockStyle.Fill;
            this._mapTraits.Location = new System.Drawing.Point(0, 0);
            this._mapTraits.Name = "_mapTraits";
            this._mapTraits.Size = new System.Drawing.Size(320, 118);
            this._mapTraits.TabIndex = 0;
            // 
            // tabControl
            // 
            this.tabControl.BackColor = System.Drawing.Color.DimGray;
            this.tabControl.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("tabControl.BackgroundImage")));
            this.tabControl.BackgroundImageVGA = ((System.Drawing.Bitmap)(resources.GetObject("tabControl.BackgroundImageVGA")));
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl.DockType = Resco.Controls.CommonControls.TabsDockType.Bottom;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectBeforeScrolling = false;
            this.tabControl.SelectedIndex = 4;
            this.tabControl.Size = new System.Drawing.Size(320, 185);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.Add(tabPageSpatial);
            this.tabControl.TabPages.Add(tabPageForm);
            this.tabControl.TabPages.Add(tabPageList);
            this.tabControl.TabPages.Add(tabPageNavigation);
            this.tabControl.TabPages.Add(tabPageTraits);
            this.tabControl.TabPages.Add(this.tabPageSearch);
            this.tabControl.ToolbarSize = new System.Drawing.Size(320, 67);
            this.tabControl.TouchSensitivity = 15;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this._tabControl_SelectedIndexChanged);
            // 
            // tabPageSearch
            // 
            this.tabPageSearch.Controls.Add(this.identifierSearchBar);
            this.tabPageSearch.Location = new System.Drawing.Point(0, 0);
            this.tabPageSearch.Name = "tabPageSearch";
            this.tabPageSearch.Size = new System.Drawing.Size(320, 118);
            this.tabPageSearch.TabItem.BackColor = System.Drawing.Color.Transparent;
            this.tabPageSearch.TabItem.CustomSize = new System.Drawing.Size(62, 67);
            this.tabPageSearch.TabItem.FocusedColor = System.Drawing.Color.Transparent;
            this.tabPageSearch.TabItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
            this.tabPageSearch.TabItem.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImageDefault5")));
            this.tabPageSearch.TabItem.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImageDefaultVGA5")));
            this.tabPageSearch.TabItem.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImagePressed5")));
            this.tabPageSearch.TabItem.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImagePressedVGA5")));
            this.tabPageSearch.TabItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByCustomSize;
            this.tabPageSearch.TabItem.Name = "";
            this.tabPageSearch.TabItem.Text = "Search";
            this.tabPageSearch.TabItem.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
            this.tabPageSearch.TabItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.HighlightWhenPressed;
            // 
            // identifierSearchBar
            // 
            this.identifierSearchBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.identifierSearchBar.Location = new System.Drawing.Point(0, 0);
            this.identifierSearchBar.Name = "identifierSearchBar";
            this.identifierSearchBar.Size = new System.Drawing.Size(320, 80);
            this.identifierSearchBar.TabIndex = 0;
            // 
            // bottomToolbar
            // 
            this.bottomToolbar.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("bottomToolbar.BackgroundImage")));
            this.bottomToolbar.BackgroundImageVGA = ((System.Drawing.Bitmap)(resources.GetObject("bottomToolbar.BackgroundImageVGA")));
            this.bottomToolbar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomToolbar.Items.Add(this.toolbarItem1);
            this.bottomToolbar.Items.Add(this.toolbarItem2);
            this.bottomToolbar.Items.Add(this.toolbarItem3);
            this.bottomToolbar.Items.Add(this.toolbarItem4);
            this.bottomToolbar.Items.Add(this.toolbarItem5);
            this.bottomToolbar.Items.Add(this.toolbarItem6);
            this.bottomToolbar.Items.Add(this.toolbarItem7);
            this.bottomToolbar.ItemsAlignment = Resco.Controls.CommonControls.Alignment.MiddleRight;
            this.bottomToolbar.Location = new System.Drawing.Point(0, 185);
            this.bottomToolbar.Name = "bottomToolbar";
            this.bottomToolbar.SelectedIndex = -1;
            this.bottomToolbar.Size = new System.Drawing.Size(320, 29);
            this.bottomToolbar.TabIndex = 1;
            this.bottomToolbar.TouchSensitivity = 15;
            this.bottomToolbar.ItemEntered += new System.EventHandler(this.bottomToolbar_ItemEntered);
            // 
            // toolbarItem1
            // 
            this.toolbarItem1.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem1.CustomSize = new System.Drawing.Size(70, 29);
            this.toolbarItem1.FocusedColor = System.Drawing.Color.White;
            this.toolbarItem1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.toolbarItem1.ForeColor = System.Drawing.Color.White;
            this.toolbarItem1.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImageDefault")));
            this.toolbarItem1.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImageDefaultVGA")));
            this.toolbarItem1.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImagePressed")));
            this.toolbarItem1.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImagePressedVGA")));
            this.toolbarItem1.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByImageWithoutScaling;
            this.toolbarItem1.Name = "toolbarItem1";
            this.toolbarItem1.Text = "Menu";
            this.toolbarItem1.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.HighlightWhenPressed;
            // 
            // toolbarItem2
            // 
            this.toolbarItem2.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem2.CustomSize = new System.Drawing.Size(5, 29);
            this.toolbarItem2.FocusedColor = System.Drawing.Color.White;
            this.toolbarItem2.ForeColor = System.Drawing.Color.White;
            this.toolbarItem2.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByCustomSize;
            this.toolbarItem2.Name = "toolbarItem2";
            this.toolbarItem2.StretchImage = true;
            this.toolbarItem2.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.None;
            // 
            // toolbarItem3
            // 
            this.toolbarItem3.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem3.CustomSize = new System.Drawing.Size(50, 29);
            this.toolbarItem3.FocusedColor = System.Drawing.Color.White;
            this.toolbarItem3.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.toolbarItem3.ForeColor = System.Drawing.Color.White;
            this.toolbarItem3.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImageDefault")));
            this.toolbarItem3.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImageDefaultVGA")));
            this.toolbarItem3.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImagePressed")));
            this.toolbarItem3.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImagePressedVGA")));
            this.toolbarItem3.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByImageWithoutScaling;
            this.toolbarItem3.Name = "toolbarItem3";
            this.toolbarItem3.Text = "Apply";
            this.toolbarItem3.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.HighlightWhenPressed;
            // 
            // toolbarItem4
            // 
            this.toolbarItem4.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem4.CustomSize = new System.Drawing.Size(5, 29);
            this.toolbarItem4.FocusedColor = System.Drawing.Color.White;
            this.toolbarItem4.ForeColor = System.Drawing.Color.White;
            this.toolbarItem4.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByCustomSize;
            this.toolbarItem4.Name = "toolbarItem4";
            this.toolbarItem4.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.None;
            // 
            // toolbarItem5
            // 
            this.toolbarItem5.CustomSize = new System.Drawing.Size(0, 0);
            this.toolbarItem5.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem5.ImageDefault")));
            this.toolbarItem5.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem5.ImageDefaultVGA")));
            this.toolbarItem5.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem5.ImagePressed")));
            this.toolbarItem5.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem5.ImagePressedVGA")));
            this.toolbarItem5.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByImageWithoutScaling;
            this.toolbarItem5.Name = "toolbarItem5";
            this.toolbarItem5.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.HighlightWhenPressed;
            // 
            // toolbarItem6
            // 
            this.toolbarItem6.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem6.CustomSize = new System.Drawing.Size(5, 29);
            this.toolbarItem6.FocusedColor = System.Drawing.Color.White;
            this.toolbarItem6.ForeColor = System.Drawing.Color.White;
            this.toolbarItem6.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByCustomSize;
            this.toolbarItem6.Name = "toolbarItem6";
            this.toolbarItem6.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.None;
            // 
            // toolbarItem7
            // 
            this.toolbarItem7.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem7.CustomSize = new System.Drawing.Size(30, 29);
            this.toolbarItem7.FocusedColor = System.Drawing.Color.White;
            this.toolbarItem7.ForeColor = System.Drawing.Color.White;
            this.toolbarItem7.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem7.ImageDefault")));
            this.toolbarItem7.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem7.ImageDefaultVGA")));
            this.toolbarItem7.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem7.ImagePressed")));
            this.toolbarItem7.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem7.ImagePressedVGA")));
            this.toolbarItem7.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByImageWithoutScaling;
            this.toolbarItem7.Name = "toolbarItem7";
            this.toolbarItem7.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.HighlightWhenPressed;
            // 
            // CollectDataScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(320, 214);
            this.ControlBox = false;
            this.Controls.Add(this.bottomToolbar);
            this.Controls.Add(this.tabControl);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "CollectDataScreen";
            this.Text = "FRS Mobile";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.CollectDataScreen_Closing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.CollectDataScreen_KeyUp);
            this.Resize += new System.EventHandler(this.CollectDataScreen_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CollectDataScreenKeyDown);
            tabPageSpatial.ResumeLayout(false);
            tabPageForm.ResumeLayout(false);
            tabPageList.ResumeLayout(false);
            tabPageNavigation.ResumeLayout(false);
            tabPageTraits.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPageSearch.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Resco.Controls.CommonControls.TabControl tabControl;
        private Velviza.FRS.Mobile.Controls.FormView _formView;
        private Velviza.FRS.Mobile.Controls.ListView _listView;
        private Velviza.FRS.Mobile.Controls.MapTraits _mapTraits;
        private Resco.Controls.CommonControls.ToolbarControl bottomToolbar;
        private Resco.Controls.CommonControls.ToolbarItem menu;
        private Resco.Controls.CommonControls.ToolbarItem seperator1;
        private Resco.Controls.CommonControls.ToolbarItem seperator2;
        private Resco.Controls.CommonControls.ToolbarItem apply;
        private Resco.Controls.CommonControls.ToolbarItem close;
        private Velviza.FRS.Mobile.Controls.SpatialGrid _spatialGrid;
        private Velviza.FRS.Mobile.Controls.PlotNavigationSelector _plotNavigationSelector;
        private Resco.Controls.CommonControls.TabPage tabPageSearch;
        private Velviza.FRS.Mobile.Controls.IdentifierSearchBar identifierSearchBar;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem1;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem2;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem3;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem4;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem5;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem6;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem7;
    }
}
