namespace Velviza.Frs.FieldLayout.Forms
{
    partial class PointLogGpsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PointLogGpsForm));
            this.pnlMain = new System.Windows.Forms.Panel();
            this.detailView1 = new Resco.Controls.DetailView.DetailView();
            this.cbPointAverage = new Resco.Controls.DetailView.ItemCheckBox();
            this.numPointsToAverage = new Resco.Controls.DetailView.ItemNumeric();
            this.txtPointsCollected = new Resco.Controls.DetailView.ItemTextBox();
            this.pnlSip = new System.Windows.Forms.Panel();
            this.listView_Points = new System.Windows.Forms.ListView();
            this.columnHeader_Lat = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Long = new System.Windows.Forms.ColumnHeader();
            this.detailView_AverageLatLong = new Resco.Controls.DetailView.DetailView();
            this.txtLat = new Resco.Controls.DetailView.ItemTextBox();
            this.txtLong = new Resco.Controls.DetailView.ItemTextBox();
            this.toolbar = new Resco.Controls.CommonControls.ToolbarControl();
            this.toolbarItem1 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem2 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem3 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem4 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem5 = new Resco.Controls.CommonControls.ToolbarItem();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.AutoScroll = true;
            this.pnlMain.Controls.Add(this.detailView1);
            this.pnlMain.Controls.Add(this.pnlSip);
            this.pnlMain.Controls.Add(this.listView_Points);
            this.pnlMain.Controls.Add(this.detailView_AverageLatLong);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(320, 214);
            // 
            // detailView1
            // 
            this.detailView1.Dock = System.Windows.Forms.DockStyle.Top;
            this.detailView1.Items.Add(this.cbPointAverage);
            this.detailView1.Items.Add(this.numPointsToAverage);
            this.detailView1.Items.Add(this.txtPointsCollected);
            this.detailView1.KeyNavigation = true;
            this.detailView1.Location = new System.Drawing.Point(0, 0);
            this.detailView1.Name = "detailView1";
            this.detailView1.Size = new System.Drawing.Size(320, 61);
            this.detailView1.TabIndex = 10;
            // 
            // cbPointAverage
            // 
            this.cbPointAverage.AutoHeight = true;
            this.cbPointAverage.Checked = true;
            this.cbPointAverage.Height = 19;
            this.cbPointAverage.ItemBorder = Resco.Controls.DetailView.ItemBorder.Flat;
            this.cbPointAverage.Label = "Enable Averaging:";
            this.cbPointAverage.LabelFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.cbPointAverage.LabelWidth = 150;
            this.cbPointAverage.Name = "cbPointAverage";
            this.cbPointAverage.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.cbPointAverage.ThreeState = false;
            // 
            // numPointsToAverage
            // 
            this.numPointsToAverage.AutoHeight = true;
            this.numPointsToAverage.Height = 19;
            this.numPointsToAverage.Label = "Points to Average:";
            this.numPointsToAverage.LabelFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.numPointsToAverage.LabelWidth = 150;
            this.numPointsToAverage.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numPointsToAverage.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numPointsToAverage.Name = "numPointsToAverage";
            this.numPointsToAverage.NumericValue = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numPointsToAverage.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.numPointsToAverage.UpDownAlign = Resco.Controls.NumericUpDown.UpDownAlignment.Right;
            this.numPointsToAverage.UpDownWidth = 16;
            // 
            // txtPointsCollected
            // 
            this.txtPointsCollected.AutoHeight = true;
            this.txtPointsCollected.Enabled = false;
            this.txtPointsCollected.Height = 21;
            this.txtPointsCollected.Label = "Points Collected:";
            this.txtPointsCollected.LabelFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.txtPointsCollected.LabelWidth = 150;
            this.txtPointsCollected.Name = "txtPointsCollected";
            this.txtPointsCollected.ReadOnly = true;
            this.txtPointsCollected.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // pnlSip
            // 
            this.pnlSip.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlSip.Location = new System.Drawing.Point(0, 211);
            this.pnlSip.Name = "pnlSip";
            this.pnlSip.Size = new System.Drawing.Size(320, 3);
            // 
            // listView_Points
            // 
            this.listView_Points.Columns.Add(this.columnHeader_Lat);
            this.listView_Points.Columns.Add(this.columnHeader_Long);
            this.listView_Points.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView_Points.Location = new System.Drawing.Point(3, 67);
            this.listView_Points.Name = "listView_Points";
            this.listView_Points.Size = new System.Drawing.Size(314, 67);
            this.listView_Points.TabIndex = 3;
            this.listView_Points.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader_Lat
            // 
            this.columnHeader_Lat.Text = "Latitude";
            this.columnHeader_Lat.Width = 155;
            // 
            // columnHeader_Long
            // 
            this.columnHeader_Long.Text = "Longitude";
            this.columnHeader_Long.Width = 111;
            // 
            // detailView_AverageLatLong
            // 
            this.detailView_AverageLatLong.Items.Add(this.txtLat);
            this.detailView_AverageLatLong.Items.Add(this.txtLong);
            this.detailView_AverageLatLong.KeyNavigation = true;
            this.detailView_AverageLatLong.LabelWidth = 45;
            this.detailView_AverageLatLong.Location = new System.Drawing.Point(3, 140);
            this.detailView_AverageLatLong.Name = "detailView_AverageLatLong";
            this.detailView_AverageLatLong.SeparatorWidth = 4;
            this.detailView_AverageLatLong.Size = new System.Drawing.Size(314, 38);
            this.detailView_AverageLatLong.TabIndex = 11;
            // 
            // txtLat
            // 
            this.txtLat.Height = 21;
            this.txtLat.Label = "Lat:";
            this.txtLat.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtLat.LabelFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.txtLat.Name = "txtLat";
            this.txtLat.NewLine = false;
            this.txtLat.Style = Resco.Controls.DetailView.RescoItemStyle.LabelRight;
            this.txtLat.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // txtLong
            // 
            this.txtLong.Height = 21;
            this.txtLong.Label = "Long:";
            this.txtLong.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtLong.LabelFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.txtLong.Name = "txtLong";
            this.txtLong.NewLine = false;
            this.txtLong.Style = Resco.Controls.DetailView.RescoItemStyle.LabelRight;
            this.txtLong.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // toolbar
            // 
            this.toolbar.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("toolbar.BackgroundImage")));
            this.toolbar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolbar.Items.Add(this.toolbarItem1);
            this.toolbar.Items.Add(this.toolbarItem2);
            this.toolbar.Items.Add(this.toolbarItem3);
            this.toolbar.Items.Add(this.toolbarItem4);
            this.toolbar.Items.Add(this.toolbarItem5);
            this.toolbar.ItemsAlignment = Resco.Controls.CommonControls.Alignment.MiddleRight;
            this.toolbar.Location = new System.Drawing.Point(0, 185);
            this.toolbar.Name = "toolbar";
            this.toolbar.SelectedIndex = -1;
            this.toolbar.Size = new System.Drawing.Size(320, 29);
            this.toolbar.TabIndex = 2;
            this.toolbar.TouchSensitivity = 15;
            this.toolbar.ItemEntered += new System.EventHandler(this.ToolbarClick);
            // 
            // toolbarItem1
            // 
            this.toolbarItem1.BackColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.toolbarItem1.CustomSize = new System.Drawing.Size(-1, -1);
            this.toolbarItem1.FocusedColor = System.Drawing.Color.White;
            this.toolbarItem1.ForeColor = System.Drawing.Color.White;
            this.toolbarItem1.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImageDefault")));
            this.toolbarItem1.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImagePressed")));
            this.toolbarItem1.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByImageWithoutText;
            this.toolbarItem1.Name = "toolbarItem1";
            this.toolbarItem1.StretchImage = true;
            this.toolbarItem1.Text = "Log";
            this.toolbarItem1.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.HighlightOnClick;
            // 
            // toolbarItem2
            // 
            this.toolbarItem2.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem2.CustomSize = new System.Drawing.Size(10, 29);
            this.toolbarItem2.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.toolbarItem2.Name = "toolbarItem2";
            this.toolbarItem2.StretchImage = true;
            this.toolbarItem2.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Disabled;
            // 
            // toolbarItem3
            // 
            this.toolbarItem3.CustomSize = new System.Drawing.Size(-1, -1);
            this.toolbarItem3.FocusedColor = System.Drawing.Color.White;
            this.toolbarItem3.ForeColor = System.Drawing.Color.White;
            this.toolbarItem3.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImageDefault")));
            this.toolbarItem3.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImagePressed")));
            this.toolbarItem3.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByImageWithoutText;
            this.toolbarItem3.Name = "toolbarItem3";
            this.toolbarItem3.Text = "Save";
            this.toolbarItem3.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.HighlightOnClick;
            // 
            // toolbarItem4
            // 
            this.toolbarItem4.CustomSize = new System.Drawing.Size(10, 0);
            this.toolbarItem4.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem4.ImageDefault")));
            this.toolbarItem4.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByImageWithoutText;
            this.toolbarItem4.Name = "toolbarItem4";
            this.toolbarItem4.StretchImage = true;
            this.toolbarItem4.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Disabled;
            // 
            // toolbarItem5
            // 
            this.toolbarItem5.BackColor = System.Drawing.Color.LimeGreen;
            this.toolbarItem5.CustomSize = new System.Drawing.Size(-1, -1);
            this.toolbarItem5.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem5.ImageDefault")));
            this.toolbarItem5.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem5.ImagePressed")));
            this.toolbarItem5.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByImageWithoutText;
            this.toolbarItem5.Name = "toolbarItem5";
            this.toolbarItem5.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.HighlightOnClick;
            // 
            // PointLogGpsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(320, 214);
            this.ControlBox = false;
            this.Controls.Add(this.toolbar);
            this.Controls.Add(this.pnlMain);
            this.MinimizeBox = false;
            this.Name = "PointLogGpsForm";
            this.Text = "FRS Field Layout";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.GPSCollect_Closing);
            this.Resize += new System.EventHandler(this.PointLogResize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LogPoints_KeyDown);
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Panel pnlSip;
        private System.Windows.Forms.ListView listView_Points;
        private System.Windows.Forms.ColumnHeader columnHeader_Lat;
        private System.Windows.Forms.ColumnHeader columnHeader_Long;
        private Resco.Controls.DetailView.DetailView detailView1;
        private Resco.Controls.DetailView.ItemCheckBox cbPointAverage;
        private Resco.Controls.DetailView.ItemTextBox txtPointsCollected;
        private Resco.Controls.CommonControls.ToolbarControl toolbar;
        private Resco.Controls.DetailView.DetailView detailView_AverageLatLong;
        private Resco.Controls.DetailView.ItemNumeric numPointsToAverage;
        private Resco.Controls.DetailView.ItemTextBox txtLat;
        private Resco.Controls.DetailView.ItemTextBox txtLong;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem1;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem2;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem3;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem4;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem5;
    }
}
