using System.Drawing;
using System.Windows.Forms;

namespace Velviza.FRS.Mobile.Forms
{
	public partial class MapsScreen : Form
	{
		private System.ComponentModel.IContainer components;
	    private Resco.Controls.AdvancedList.AdvancedList advancedListMaps;
		private Resco.Controls.CommonControls.ToolbarControl toolbar;
	    private Resco.Controls.ScrollBar.VScrollBar vScrollBar1;
	    private Resco.Controls.ScrollBar.ScrollBarThumb scrollBarThumb1;
	    private Resco.Controls.ScrollBar.ScrollBarTrack scrollBarTrack1;
	    private Resco.Controls.CommonControls.ToolbarItem toolbarItem1;
	    private Resco.Controls.AdvancedList.RowTemplate HeaderTemplate;
	    private Resco.Controls.AdvancedList.TextCell textCell1;
	    private Resco.Controls.AdvancedList.ButtonCell buttonCell1;
	    private Resco.Controls.AdvancedList.TextCell textCell2;
	    private Resco.Controls.AdvancedList.ButtonCell buttonCell2;
	    private Resco.Controls.AdvancedList.RowTemplate MapRow;
	    private Resco.Controls.AdvancedList.TextCell textCell3;
	    private Resco.Controls.AdvancedList.TextCell textCell4;
	    private Resco.Controls.AdvancedList.RowTemplate MapRowSelected;
	    private Resco.Controls.AdvancedList.TextCell textCell5;
	    private Resco.Controls.AdvancedList.TextCell textCell6;
	    private Resco.Controls.AdvancedList.SeparatorCell separatorCell1;
	    private Resco.Controls.AdvancedList.TextCell textCell7;
	    private Resco.Controls.AdvancedList.ButtonCell buttonCell3;
	    private Resco.Controls.AdvancedList.ButtonCell buttonCell4;
	    private Resco.Controls.AdvancedList.ButtonCell buttonCell5;
	    /// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapsScreen));
            this.advancedListMaps = new Resco.Controls.AdvancedList.AdvancedList();
            this.vScrollBar1 = new Resco.Controls.ScrollBar.VScrollBar();
            this.scrollBarTrack1 = new Resco.Controls.ScrollBar.ScrollBarTrack();
            this.scrollBarThumb1 = new Resco.Controls.ScrollBar.ScrollBarThumb();
            this.toolbar = new Resco.Controls.CommonControls.ToolbarControl();
            this.toolbarItem1 = new Resco.Controls.CommonControls.ToolbarItem();
            this.textCell1 = new Resco.Controls.AdvancedList.TextCell();
            this.buttonCell1 = new Resco.Controls.AdvancedList.ButtonCell();
            this.textCell2 = new Resco.Controls.AdvancedList.TextCell();
            this.buttonCell2 = new Resco.Controls.AdvancedList.ButtonCell();
            this.HeaderTemplate = new Resco.Controls.AdvancedList.RowTemplate();
            this.textCell3 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell4 = new Resco.Controls.AdvancedList.TextCell();
            this.MapRow = new Resco.Controls.AdvancedList.RowTemplate();
            this.textCell5 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell6 = new Resco.Controls.AdvancedList.TextCell();
            this.separatorCell1 = new Resco.Controls.AdvancedList.SeparatorCell();
            this.textCell7 = new Resco.Controls.AdvancedList.TextCell();
            this.buttonCell3 = new Resco.Controls.AdvancedList.ButtonCell();
            this.buttonCell4 = new Resco.Controls.AdvancedList.ButtonCell();
            this.buttonCell5 = new Resco.Controls.AdvancedList.ButtonCell();
            this.MapRowSelected = new Resco.Controls.AdvancedList.RowTemplate();
            this.advancedListMaps.SuspendLayout();
            this.SuspendLayout();
            // 
            // advancedListMaps
            // 
            this.advancedListMaps.BackColor = System.Drawing.Color.DimGray;
            this.advancedListMaps.Controls.Add(this.vScrollBar1);
            this.advancedListMaps.DataRows.Clear();
            this.advancedListMaps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedListMaps.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.Gray, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.LightGray, Resco.Controls.AdvancedList.FillDirection.LeftToRight);
            this.advancedListMaps.HeaderRow = new Resco.Controls.AdvancedList.HeaderRow(0, new string[] {
            ((string)(resources.GetObject("advancedListMaps.HeaderRow")))});
            this.advancedListMaps.KeyNavigation = true;
            this.advancedListMaps.Location = new System.Drawing.Point(0, 0);
            this.advancedListMaps.Name = "advancedListMaps";
            this.advancedListMaps.ScrollBar = this.vScrollBar1;
            this.advancedListMaps.ScrollbarOverlap = false;
            this.advancedListMaps.ScrollbarWidth = 7;
            this.advancedListMaps.SelectedTemplateIndex = 2;
            this.advancedListMaps.ShowHeader = true;
            this.advancedListMaps.Size = new System.Drawing.Size(320, 185);
            this.advancedListMaps.TabIndex = 1;
            this.advancedListMaps.TemplateIndex = 1;
            this.advancedListMaps.Templates.Add(this.HeaderTemplate);
            this.advancedListMaps.Templates.Add(this.MapRow);
            this.advancedListMaps.Templates.Add(this.MapRowSelected);
            this.advancedListMaps.TouchScrolling = true;
            this.advancedListMaps.ButtonClick += new Resco.Controls.AdvancedList.ButtonEventHandler(this.advancedListMaps_ButtonClick);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.vScrollBar1.ArrowButtonsLayout = Resco.Controls.ScrollBar.ScrollBarArrowButtonsLayout.TopLeft;
            this.vScrollBar1.BackColor = System.Drawing.Color.DimGray;
            this.vScrollBar1.ExtensionWidth = 7;
            this.vScrollBar1.ForeColor = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(0)))), ((System.Int32)(((System.Byte)(0)))), ((System.Int32)(((System.Byte)(0)))));
            this.vScrollBar1.HighTrack = this.scrollBarTrack1;
            this.vScrollBar1.LargeChange = 1;
            this.vScrollBar1.Location = new System.Drawing.Point(313, 29);
            this.vScrollBar1.LowTrack = this.scrollBarTrack1;
            this.vScrollBar1.Maximum = 0;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(7, 156);
            this.vScrollBar1.TabIndex = 2;
            this.vScrollBar1.TabStop = false;
            this.vScrollBar1.Thumb = this.scrollBarThumb1;
            // 
            // scrollBarTrack1
            // 
            this.scrollBarTrack1.BorderColor = System.Drawing.Color.Gray;
            this.scrollBarTrack1.BorderStyle = Resco.Controls.ScrollBar.ScrollBarBorderStyle.None;
            this.scrollBarTrack1.Color = System.Drawing.Color.Transparent;
            this.scrollBarTrack1.GradientColor = new Resco.Controls.ScrollBar.GradientColor(System.Drawing.Color.Gray, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.LightGray, 50, 50, Resco.Controls.ScrollBar.FillDirection.LeftToRight);
            // 
            // scrollBarThumb1
            // 
            this.scrollBarThumb1.BorderColor = System.Drawing.Color.Silver;
            this.scrollBarThumb1.BorderStyle = Resco.Controls.ScrollBar.ScrollBarBorderStyle.Inset;
            this.scrollBarThumb1.Color = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(83)))), ((System.Int32)(((System.Byte)(159)))), ((System.Int32)(((System.Byte)(31)))));
            this.scrollBarThumb1.GradientColor = new Resco.Controls.ScrollBar.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Controls.ScrollBar.FillDirection.LeftToRight);
            this.scrollBarThumb1.GripColor = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(83)))), ((System.Int32)(((System.Byte)(159)))), ((System.Int32)(((System.Byte)(31)))));
            this.scrollBarThumb1.GripStyle = Resco.Controls.ScrollBar.ScrollBarThumb.ScrollBarThumbGripStyle.None;
            // 
            // toolbar
            // 
            this.toolbar.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("toolbar.BackgroundImage")));
            this.toolbar.BackgroundImageVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbar.BackgroundImageVGA")));
            this.toolbar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolbar.EnableArrowsTransparency = false;
            this.toolbar.Items.Add(this.toolbarItem1);
            this.toolbar.ItemsAlignment = Resco.Controls.CommonControls.Alignment.MiddleRight;
            this.toolbar.Location = new System.Drawing.Point(0, 185);
            this.toolbar.Name = "toolbar";
            this.toolbar.SelectedIndex = -1;
            this.toolbar.Size = new System.Drawing.Size(320, 29);
            this.toolbar.TabIndex = 1;
            this.toolbar.TouchSensitivity = 15;
            this.toolbar.ItemEntered += new System.EventHandler(this.toolbarControl_Click);
            // 
            // toolbarItem1
            // 
            this.toolbarItem1.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem1.CustomSize = new System.Drawing.Size(30, 29);
            this.toolbarItem1.FocusedColor = System.Drawing.Color.White;
            this.toolbarItem1.ForeColor = System.Drawing.Color.White;
            this.toolbarItem1.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImageDefault")));
            this.toolbarItem1.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImagePressed")));
            this.toolbarItem1.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Auto;
            this.toolbarItem1.Name = "toolbarItem1";
            this.toolbarItem1.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Simple;
            // 
            // textCell1
            // 
            this.textCell1.Alignment = Resco.Controls.AdvancedList.Alignment.TopCenter;
            this.textCell1.Location = new System.Drawing.Point(0, 0);
            this.textCell1.Name = "HeaderText";
            this.textCell1.Size = new System.Drawing.Size(-1, 29);
            this.textCell1.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            // 
            // buttonCell1
            // 
            this.buttonCell1.AutoHeight = true;
            this.buttonCell1.BorderColor = System.Drawing.Color.Transparent;
            this.buttonCell1.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonCell1.ImageDefault")));
            this.buttonCell1.ImageDefaultVGA = ((System.Drawing.Image)(resources.GetObject("buttonCell1.ImageDefaultVGA")));
            this.buttonCell1.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonCell1.ImagePressed")));
            this.buttonCell1.ImagePressedVGA = ((System.Drawing.Image)(resources.GetObject("buttonCell1.ImagePressedVGA")));
            this.buttonCell1.Location = new System.Drawing.Point(10, 0);
            this.buttonCell1.Name = "SortByButton";
            this.buttonCell1.PressedBackColor = System.Drawing.Color.Transparent;
            this.buttonCell1.PressedBorderColor = System.Drawing.Color.Transparent;
            this.buttonCell1.PressedForeColor = System.Drawing.Color.Transparent;
            this.buttonCell1.Selectable = true;
            this.buttonCell1.Size = new System.Drawing.Size(37, 27);
            // 
            // textCell2
            // 
            this.textCell2.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleCenter;
            this.textCell2.CellSource.ConstantData = "A-Z";
            this.textCell2.Location = new System.Drawing.Point(50, 0);
            this.textCell2.Name = "CurrentSortText";
            this.textCell2.Size = new System.Drawing.Size(70, 29);
            this.textCell2.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            // 
            // buttonCell2
            // 
            this.buttonCell2.BorderColor = System.Drawing.Color.Transparent;
            this.buttonCell2.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonCell2.ImageDefault")));
            this.buttonCell2.ImageDefaultVGA = ((System.Drawing.Image)(resources.GetObject("buttonCell2.ImageDefaultVGA")));
            this.buttonCell2.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonCell2.ImagePressed")));
            this.buttonCell2.ImagePressedVGA = ((System.Drawing.Image)(resources.GetObject("buttonCell2.ImagePressedVGA")));
            this.buttonCell2.Location = new System.Drawing.Point(275, 0);
            this.buttonCell2.Name = null;
            this.buttonCell2.PressedBackColor = System.Drawing.Color.Transparent;
            this.buttonCell2.PressedBorderColor = System.Drawing.Color.Transparent;
            this.buttonCell2.PressedForeColor = System.Drawing.Color.Transparent;
            this.buttonCell2.Selectable = true;
            this.buttonCell2.Size = new System.Drawing.Size(37, 27);
            // 
            // HeaderTemplate
            // 
            this.HeaderTemplate.BackColor = System.Drawing.Color.White;
            this.HeaderTemplate.CellTemplates.Add(this.textCell1);
            this.HeaderTemplate.CellTemplates.Add(this.buttonCell1);
            this.HeaderTemplate.CellTemplates.Add(this.textCell2);
            this.HeaderTemplate.CellTemplates.Add(this.buttonCell2);
            this.HeaderTemplate.ForeColor = System.Drawing.Color.White;
            this.HeaderTemplate.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(137)))), ((System.Int32)(((System.Byte)(221)))), ((System.Int32)(((System.Byte)(100))))), System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(83)))), ((System.Int32)(((System.Byte)(159)))), ((System.Int32)(((System.Byte)(31))))), Resco.Controls.AdvancedList.FillDirection.LeftToRight);
            this.HeaderTemplate.Height = 29;
            this.HeaderTemplate.Name = "HeaderTemplate";
            // 
            // textCell3
            // 
            this.textCell3.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleCenter;
            this.textCell3.CellSource.ColumnIndex = 0;
            this.textCell3.Location = new System.Drawing.Point(5, 0);
            this.textCell3.Name = "txtMapName";
            this.textCell3.Selectable = true;
            this.textCell3.Size = new System.Drawing.Size(180, 32);
            this.textCell3.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            // 
            // textCell4
            // 
            this.textCell4.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleRight;
            this.textCell4.CellSource.ColumnIndex = 3;
            this.textCell4.Location = new System.Drawing.Point(183, 0);
            this.textCell4.Name = "txtCreationDate";
            this.textCell4.Size = new System.Drawing.Size(-1, 32);
            this.textCell4.TextFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            // 
            // MapRow
            // 
            this.MapRow.BackColor = System.Drawing.Color.LightGray;
            this.MapRow.CellTemplates.Add(this.textCell3);
            this.MapRow.CellTemplates.Add(this.textCell4);
            this.MapRow.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.DarkGray, Resco.Controls.AdvancedList.FillDirection.LeftToRight);
            this.MapRow.Height = 32;
            this.MapRow.Name = "MapRow";
            // 
            // textCell5
            // 
            this.textCell5.CellSource.ColumnIndex = 0;
            this.textCell5.Location = new System.Drawing.Point(5, 0);
            this.textCell5.Name = "mapName";
            this.textCell5.Size = new System.Drawing.Size(180, 25);
            this.textCell5.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            // 
            // textCell6
            // 
            this.textCell6.CellSource.ColumnIndex = 3;
            this.textCell6.Location = new System.Drawing.Point(183, 0);
            this.textCell6.Name = "createDate";
            this.textCell6.Size = new System.Drawing.Size(-1, 25);
            this.textCell6.TextFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            // 
            // separatorCell1
            // 
            this.separatorCell1.BackColor = System.Drawing.Color.DimGray;
            this.separatorCell1.Location = new System.Drawing.Point(3, 25);
            this.separatorCell1.Name = null;
            this.separatorCell1.Size = new System.Drawing.Size(310, 1);
            // 
            // textCell7
            // 
            this.textCell7.CellSource.ColumnIndex = 1;
            this.textCell7.Location = new System.Drawing.Point(5, 25);
            this.textCell7.Name = "description";
            this.textCell7.Size = new System.Drawing.Size(-1, 20);
            this.textCell7.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            // 
            // buttonCell3
            // 
            this.buttonCell3.BorderColor = System.Drawing.Color.Transparent;
            this.buttonCell3.CellSource.ConstantData = "Edit";
            this.buttonCell3.ImageAlignment = Resco.Controls.AdvancedList.Alignment.TopCenter;
            this.buttonCell3.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonCell3.ImageDefault")));
            this.buttonCell3.ImageDefaultVGA = ((System.Drawing.Image)(resources.GetObject("buttonCell3.ImageDefaultVGA")));
            this.buttonCell3.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonCell3.ImagePressed")));
            this.buttonCell3.ImagePressedVGA = ((System.Drawing.Image)(resources.GetObject("buttonCell3.ImagePressedVGA")));
            this.buttonCell3.Location = new System.Drawing.Point(51, 45);
            this.buttonCell3.Name = "Edit";
            this.buttonCell3.PressedBackColor = System.Drawing.Color.Transparent;
            this.buttonCell3.PressedBorderColor = System.Drawing.Color.Transparent;
            this.buttonCell3.PressedForeColor = System.Drawing.Color.Transparent;
            this.buttonCell3.Selectable = true;
            this.buttonCell3.Size = new System.Drawing.Size(50, 50);
            this.buttonCell3.Text = "Edit";
            this.buttonCell3.TextAlignment = Resco.Controls.AdvancedList.Alignment.BottomCenter;
            // 
            // buttonCell4
            // 
            this.buttonCell4.BorderColor = System.Drawing.Color.Transparent;
            this.buttonCell4.CellSource.ConstantData = "View";
            this.buttonCell4.ImageAlignment = Resco.Controls.AdvancedList.Alignment.TopCenter;
            this.buttonCell4.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonCell4.ImageDefault")));
            this.buttonCell4.ImageDefaultVGA = ((System.Drawing.Image)(resources.GetObject("buttonCell4.ImageDefaultVGA")));
            this.buttonCell4.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonCell4.ImagePressed")));
            this.buttonCell4.ImagePressedVGA = ((System.Drawing.Image)(resources.GetObject("buttonCell4.ImagePressedVGA")));
            this.buttonCell4.Location = new System.Drawing.Point(138, 45);
            this.buttonCell4.Name = "View";
            this.buttonCell4.PressedBackColor = System.Drawing.Color.Transparent;
            this.buttonCell4.PressedBorderColor = System.Drawing.Color.Transparent;
            this.buttonCell4.PressedForeColor = System.Drawing.Color.Transparent;
            this.buttonCell4.Selectable = true;
            this.buttonCell4.Size = new System.Drawing.Size(50, 50);
            this.buttonCell4.Text = "View";
            this.buttonCell4.TextAlignment = Resco.Controls.AdvancedList.Alignment.BottomCenter;
            // 
            // buttonCell5
            // 
            this.buttonCell5.BorderColor = System.Drawing.Color.Transparent;
            this.buttonCell5.CellSource.ConstantData = "Delete";
            this.buttonCell5.ImageAlignment = Resco.Controls.AdvancedList.Alignment.TopCenter;
            this.buttonCell5.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonCell5.ImageDefault")));
            this.buttonCell5.ImageDefaultVGA = ((System.Drawing.Image)(resources.GetObject("buttonCell5.ImageDefaultVGA")));
            this.buttonCell5.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonCell5.ImagePressed")));
            this.buttonCell5.ImagePressedVGA = ((System.Drawing.Image)(resources.GetObject("buttonCell5.ImagePressedVGA")));
            this.buttonCell5.Location = new System.Drawing.Point(225, 45);
            this.buttonCell5.Name = "Delete";
            this.buttonCell5.PressedBackColor = System.Drawing.Color.Transparent;
            this.buttonCell5.PressedBorderColor = System.Drawing.Color.Transparent;
            this.buttonCell5.PressedForeColor = System.Drawing.Color.Transparent;
            this.buttonCell5.Selectable = true;
            this.buttonCell5.Size = new System.Drawing.Size(50, 50);
            this.buttonCell5.Text = "Delete";
            this.buttonCell5.TextAlignment = Resco.Controls.AdvancedList.Alignment.BottomCenter;
            // 
            // MapRowSelected
            // 
            this.MapRowSelected.CellTemplates.Add(this.textCell5);
            this.MapRowSelected.CellTemplates.Add(this.textCell6);
            this.MapRowSelected.CellTemplates.Add(this.separatorCell1);
            this.MapRowSelected.CellTemplates.Add(this.textCell7);
            this.MapRowSelected.CellTemplates.Add(this.buttonCell3);
            this.MapRowSelected.CellTemplates.Add(this.buttonCell4);
            this.MapRowSelected.CellTemplates.Add(this.buttonCell5);
            this.MapRowSelected.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.Gold, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.DarkOrange, Resco.Controls.AdvancedList.FillDirection.LeftToRight);
            this.MapRowSelected.Height = 96;
            this.MapRowSelected.Name = "MapRowSelected";
            // 
            // MapsScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(320, 214);
            this.ControlBox = false;
            this.Controls.Add(this.advancedListMaps);
            this.Controls.Add(this.toolbar);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "MapsScreen";
            this.Text = "FRS Mobile";
            this.Resize += new System.EventHandler(this.Maps_Resize);
            this.advancedListMaps.ResumeLayout(false);
            this.ResumeLayout(false);

        }

	    #endregion
    }
}
