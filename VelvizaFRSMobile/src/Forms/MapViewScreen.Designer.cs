namespace Velviza.FRS.Mobile.Forms
{
    partial class MapViewScreen
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && (_spatialGrid != null))
            {
                _spatialGrid.Dispose();
                _spatialGrid = null;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapViewScreen));
            this.ToolbarItem1 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbar = new Resco.Controls.CommonControls.ToolbarControl();
            this.toolbarItem2 = new Resco.Controls.CommonControls.ToolbarItem();
            this._spatialGrid = new Velviza.FRS.Mobile.Controls.SpatialGrid();
            this.SuspendLayout();
            // 
            // ToolbarItem1
            // 
            this.ToolbarItem1.CustomSize = new System.Drawing.Size(42, 21);
            this.ToolbarItem1.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("ToolbarItem1.ImageDefault")));
            this.ToolbarItem1.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("ToolbarItem1.ImagePressed")));
            this.ToolbarItem1.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByCustomSize;
            this.ToolbarItem1.Name = "ToolbarItem1";
            this.ToolbarItem1.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.HighlightWhenPressed;
            // 
            // toolbar
            // 
            this.toolbar.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("toolbar.BackgroundImage")));
            this.toolbar.BackgroundImageVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbar.BackgroundImageVGA")));
            this.toolbar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolbar.EnableArrowsTransparency = false;
            this.toolbar.Items.Add(this.toolbarItem2);
            this.toolbar.ItemsAlignment = Resco.Controls.CommonControls.Alignment.MiddleRight;
            this.toolbar.Location = new System.Drawing.Point(0, 185);
            this.toolbar.Name = "toolbar";
            this.toolbar.SelectedIndex = -1;
            this.toolbar.Size = new System.Drawing.Size(320, 29);
            this.toolbar.TabIndex = 1;
            this.toolbar.TouchSensitivity = 15;
            this.toolbar.ItemEntered += new System.EventHandler(this.toolbarControl_Click);
            // 
            // toolbarItem2
            // 
            this.toolbarItem2.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem2.CustomSize = new System.Drawing.Size(30, 29);
            this.toolbarItem2.FocusedColor = System.Drawing.Color.White;
            this.toolbarItem2.ForeColor = System.Drawing.Color.White;
            this.toolbarItem2.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem2.ImageDefault")));
            this.toolbarItem2.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem2.ImageDefaultVGA")));
            this.toolbarItem2.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem2.ImagePressed")));
            this.toolbarItem2.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem2.ImagePressedVGA")));
            this.toolbarItem2.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByImageWithoutText;
            this.toolbarItem2.Name = "toolbarItem2";
            this.toolbarItem2.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.HighlightWhenPressed;
            // 
            // _spatialGrid
            // 
            this._spatialGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._spatialGrid.Location = new System.Drawing.Point(0, 0);
            this._spatialGrid.Name = "_spatialGrid";
            this._spatialGrid.Size = new System.Drawing.Size(320, 185);
            this._spatialGrid.TabIndex = 20;
            this._spatialGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this._spatialGrid_KeyDown);
            // 
            // MapViewScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.DimGray;
            this.ClientSize = new System.Drawing.Size(320, 214);
            this.ControlBox = false;
            this.Controls.Add(this._spatialGrid);
            this.Controls.Add(this.toolbar);
            this.Name = "MapViewScreen";
            this.Text = "FRS Mobile";
            this.Resize += new System.EventHandler(this.MapViewScreen_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MapViewScreen_KeyDown);
            this.ResumeLayout(false);
        }

        private Resco.Controls.CommonControls.ToolbarControl toolbar;
        private Velviza.FRS.Mobile.Controls.SpatialGrid _spatialGrid;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem2;
        private Resco.Controls.CommonControls.ToolbarItem ToolbarItem1;
    }
}
