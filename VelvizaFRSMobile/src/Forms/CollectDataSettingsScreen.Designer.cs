using Microsoft.WindowsCE.Forms;using Resco.Controls.AdvancedList;using Resco.Controls.CommonControls;namespace Velviza.FRS.Mobile.Forms
{
  partial class CollectDataSettingsScreen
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
            Resco.Controls.AdvancedList.TextCell textCell1 = new Resco.Controls.AdvancedList.TextCell();
            Resco.Controls.AdvancedList.TextCell textCell2 = new Resco.Controls.AdvancedList.TextCell();
            Resco.Controls.AdvancedList.ImageCell imageCell1 = new Resco.Controls.AdvancedList.ImageCell();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CollectDataSettingsScreen));
            Resco.Controls.CommonControls.ToolbarItem toolbarItem1 = new Resco.Controls.CommonControls.ToolbarItem();
            Resco.Controls.AdvancedList.TextCell textCell3 = new Resco.Controls.AdvancedList.TextCell();
            Resco.Controls.AdvancedList.TextCell textCell4 = new Resco.Controls.AdvancedList.TextCell();
            Resco.Controls.AdvancedList.TextCell textCell6 = new Resco.Controls.AdvancedList.TextCell();
            Resco.Controls.AdvancedList.TextCell textCell7 = new Resco.Controls.AdvancedList.TextCell();
            Resco.Controls.AdvancedList.TextCell textCell9 = new Resco.Controls.AdvancedList.TextCell();
            Resco.Controls.AdvancedList.ImageCell imageCell2 = new Resco.Controls.AdvancedList.ImageCell();
            Resco.Controls.CommonControls.ToolbarItem toolbarItem2 = new Resco.Controls.CommonControls.ToolbarItem();
            Resco.Controls.CommonControls.ToolbarItem toolbarItem3 = new Resco.Controls.CommonControls.ToolbarItem();
            Resco.Controls.CommonControls.ToolbarItem toolbarItem4 = new Resco.Controls.CommonControls.ToolbarItem();
            imageList = new System.Windows.Forms.ImageList();
            headerBar = new Resco.Controls.CommonControls.ToolbarControl();
            toolbar = new Resco.Controls.CommonControls.ToolbarControl();
            _settingsList = new Resco.Controls.AdvancedList.AdvancedList();
            _settingsRow = new Resco.Controls.AdvancedList.RowTemplate();
            _settingsRowSelected = new Resco.Controls.AdvancedList.RowTemplate();
            _selectionList = new Resco.Controls.AdvancedList.AdvancedList();
            normalRow = new Resco.Controls.AdvancedList.RowTemplate();
            textCell10 = new Resco.Controls.AdvancedList.TextCell();
            selectedRow = new Resco.Controls.AdvancedList.RowTemplate();
            imageListVga = new System.Windows.Forms.ImageList();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageSize = new System.Drawing.Size(24, 24);
            this.imageList.Images.Clear();
            this.imageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.imageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            // 
            // headerBar
            // 
            this.headerBar.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("headerBar.BackgroundImage")));
            this.headerBar.Dock = System.Windows.Forms.DockStyle.Top;
            toolbarItem1.BackColor = System.Drawing.Color.Transparent;
            toolbarItem1.CustomSize = new System.Drawing.Size(225, 29);
            toolbarItem1.FocusedColor = System.Drawing.Color.White;
            toolbarItem1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            toolbarItem1.ForeColor = System.Drawing.Color.White;
            toolbarItem1.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Percentage;
            toolbarItem1.Name = "ToolbarItem1";
            toolbarItem1.Text = "Collect Data Settings";
            toolbarItem1.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Menu;
            this.headerBar.Items.Add(toolbarItem1);
            this.headerBar.Location = new System.Drawing.Point(0, 0);
            this.headerBar.Name = "headerBar";
            this.headerBar.SelectedIndex = -1;
            this.headerBar.Size = new System.Drawing.Size(320, 29);
            this.headerBar.TabIndex = 11;
            this.headerBar.TouchSensitivity = 15;
            // 
            // toolbar
            // 
            this.toolbar.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("toolbar.BackgroundImage")));
            this.toolbar.BackgroundImageVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbar.BackgroundImageVGA")));
            this.toolbar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolbar.Items.Add(toolbarItem2);
            this.toolbar.Items.Add(toolbarItem3);
            this.toolbar.Items.Add(toolbarItem4);
            this.toolbar.ItemsAlignment = Resco.Controls.CommonControls.Alignment.MiddleRight;
            this.toolbar.Location = new System.Drawing.Point(0, 185);
            this.toolbar.Name = "toolbar";
            this.toolbar.SelectedIndex = -1;
            this.toolbar.Size = new System.Drawing.Size(320, 29);
            this.toolbar.TabIndex = 3;
            this.toolbar.TouchSensitivity = 15;
            this.toolbar.ItemEntered += new System.EventHandler(this.toolbarControl2_ItemEntered);
            // 
            // _settingsList
            // 
            this._settingsList.DataRows.Clear();
            this._settingsList.Dock = System.Windows.Forms.DockStyle.Fill;
            this._settingsList.KeyNavigation = true;
            this._settingsList.Location = new System.Drawing.Point(0, 29);
            this._settingsList.Name = "_settingsList";
            this._settingsList.SelectedTemplateIndex = 1;
            this._settingsList.ShowScrollbar = false;
            this._settingsList.Size = new System.Drawing.Size(320, 156);
            this._settingsList.TabIndex = 13;
            this._settingsList.Templates.Add(this._settingsRow);
            this._settingsList.Templates.Add(this._settingsRowSelected);
            this._settingsList.TouchScrolling = true;
            this._settingsList.ValidateData += new Resco.Controls.AdvancedList.ValidateDataEventHandler(this._settingsList_ValidateData);
            this._settingsList.KeyUp += new System.Windows.Forms.KeyEventHandler(this._settingsList_KeyUp);
            this._settingsList.CellClick +=
                new Resco.Controls.AdvancedList.CellEventHandler(this._settingsList_CellClick);
            // 
            // _settingsRow
            // 
            this._settingsRow.CellTemplates.Add(textCell1);
            this._settingsRow.CellTemplates.Add(textCell2);
            this._settingsRow.CellTemplates.Add(imageCell1);
            this._settingsRow.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.White, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Gainsboro, Resco.Controls.AdvancedList.FillDirection.TopToBottom);
            this._settingsRow.Height = 37;
            this._settingsRow.Name = "_settingsRow";
            // 
            // _settingsRowSelected
            // 
            this._settingsRowSelected.CellTemplates.Add(textCell9);
            this._settingsRowSelected.CellTemplates.Add(textCell3);
            this._settingsRowSelected.CellTemplates.Add(imageCell2);
            this._settingsRowSelected.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.Gold, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Orange, Resco.Controls.AdvancedList.FillDirection.TopToBottom);
            this._settingsRowSelected.Height = 37;
            this._settingsRowSelected.Name = "_settingsRowSelected";
            // 
            // textCell1
            // 
            textCell1.CellSource.ColumnIndex = 0;
            textCell1.Location = new System.Drawing.Point(0, 0);
            textCell1.Name = "ItemText";
            textCell1.Size = new System.Drawing.Size(280, 12);
            textCell1.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            // 
            // textCell2
            // 
            textCell2.Alignment = Resco.Controls.AdvancedList.Alignment.BottomLeft;
            textCell2.CellSource.ColumnIndex = 1;
            textCell2.Location = new System.Drawing.Point(15, 12);
            textCell2.Name = "ItemValue";
            textCell2.Size = new System.Drawing.Size(280, 25);
            textCell2.TextFont = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            // 
            // imageCell1
            // 
            imageCell1.Alignment = Resco.Controls.AdvancedList.Alignment.BottomLeft;
            imageCell1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            imageCell1.CellSource.ConstantData = "0";
            imageCell1.ImageIndex = 0;
            imageCell1.ImageList = this.imageList;
            imageCell1.ImageListIndex = 0;
            imageCell1.Location = new System.Drawing.Point(293, 0);
            imageCell1.Size = new System.Drawing.Size(24, 37);
            imageCell1.TransparentColor = System.Drawing.Color.White;
            // 
            // _selectionList
            // 
            this._selectionList.BackColor = System.Drawing.Color.DarkGray;
            this._selectionList.DataRows.Clear();
            this._selectionList.Dock = System.Windows.Forms.DockStyle.Fill;
            this._selectionList.KeyNavigation = true;
            this._selectionList.Location = new System.Drawing.Point(0, 29);
            this._selectionList.Name = "_selectionList";
            this._selectionList.SelectedTemplateIndex = 1;
            this._selectionList.ShowScrollbar = false;
            this._selectionList.Size = new System.Drawing.Size(320, 156);
            this._selectionList.TabIndex = 14;
            this._selectionList.Templates.Add(this.normalRow);
            this._selectionList.Templates.Add(this.selectedRow);
            this._selectionList.TouchScrolling = true;
            this._selectionList.CellEntered += new Resco.Controls.AdvancedList.CellEnteredMainEventHandler(this._selectionList_CellEntered);
            this._selectionList.RowSelect += new Resco.Controls.AdvancedList.RowEventHandler(this._selectionList_RowSelect);
            this._selectionList.KeyUp += new System.Windows.Forms.KeyEventHandler(this._selectionList_KeyUp);
            // 
            // normalRow
            // 
            this.normalRow.CellTemplates.Add(textCell4);
            this.normalRow.CellTemplates.Add(textCell10);
            this.normalRow.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.White, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Gainsboro, Resco.Controls.AdvancedList.FillDirection.TopToBottom);
            this.normalRow.Height = 35;
            this.normalRow.Name = "normalRow";
            // 
            // textCell4
            // 
            textCell4.CellSource.ColumnIndex = 0;
            textCell4.Location = new System.Drawing.Point(0, 0);
            textCell4.Name = "Text";
            textCell4.Selectable = true;
            textCell4.Size = new System.Drawing.Size(-1, 22);
            textCell4.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            // 
            // textCell10
            // 
            textCell10.CellSource.ColumnIndex = 2;
            textCell10.Location = new System.Drawing.Point(5, 18);
            textCell10.Name = "Description";
            textCell10.Selectable = true;
            textCell10.Size = new System.Drawing.Size(-1, 35);
            // 
            // selectedRow
            // 
            this.selectedRow.CellTemplates.Add(textCell6);
            this.selectedRow.CellTemplates.Add(textCell7);
            this.selectedRow.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.Gold, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Orange, Resco.Controls.AdvancedList.FillDirection.TopToBottom);
            this.selectedRow.Height = 35;
            this.selectedRow.Name = "selectedRow";
            // 
            // textCell6
            // 
            textCell6.Alignment = Resco.Controls.AdvancedList.Alignment.BottomRight;
            textCell6.CellSource.ColumnIndex = 0;
            textCell6.Location = new System.Drawing.Point(0, 0);
            textCell6.Name = "Text";
            textCell6.Selectable = true;
            textCell6.Size = new System.Drawing.Size(-1, 22);
            textCell6.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            // 
            // textCell7
            // 
            textCell7.Alignment = Resco.Controls.AdvancedList.Alignment.BottomRight;
            textCell7.CellSource.ColumnIndex = 2;
            textCell7.Location = new System.Drawing.Point(5, 18);
            textCell7.Name = "Description";
            textCell7.Selectable = true;
            textCell7.Size = new System.Drawing.Size(-1, 35);
            // 
            // imageCell2
            // 
            imageCell2.Alignment = Resco.Controls.AdvancedList.Alignment.BottomLeft;
            imageCell2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            imageCell2.CellSource.ConstantData = "1";
            imageCell2.ImageIndex = 1;
            imageCell2.ImageList = this.imageList;
            imageCell2.ImageListIndex = 1;
            imageCell2.Location = new System.Drawing.Point(293, 0);
            imageCell2.Size = new System.Drawing.Size(24, 37);
            imageCell2.TransparentColor = System.Drawing.Color.White;
            // 
            // textCell9
            // 
            textCell9.CellSource.ColumnIndex = 0;
            textCell9.Location = new System.Drawing.Point(0, 0);
            textCell9.Size = new System.Drawing.Size(280, 12);
            textCell9.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            // 
            // textCell3
            // 
            textCell3.Alignment = Resco.Controls.AdvancedList.Alignment.BottomLeft;
            textCell3.CellSource.ColumnIndex = 1;
            textCell3.Location = new System.Drawing.Point(15, 12);
            textCell3.Size = new System.Drawing.Size(280, 25);
            textCell3.TextFont = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            // 
            // imageListVga
            // 
            this.imageListVga.ImageSize = new System.Drawing.Size(48, 48);
            this.imageListVga.Images.Clear();
            this.imageListVga.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
            this.imageListVga.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
            // 
            // toolbarItem2
            // 
            toolbarItem2.BackColor = System.Drawing.Color.Transparent;
            toolbarItem2.CustomSize = new System.Drawing.Size(70, 29);
            toolbarItem2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            toolbarItem2.ForeColor = System.Drawing.Color.White;
            toolbarItem2.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem2.ImageDefault")));
            toolbarItem2.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem2.ImageDefaultVGA")));
            toolbarItem2.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem2.ImagePressed")));
            toolbarItem2.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem2.ImagePressedVGA")));
            toolbarItem2.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Relative;
            toolbarItem2.Name = "toolbarItem2";
            toolbarItem2.Text = "Collect";
            toolbarItem2.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.OneClick;
            // 
            // toolbarItem3
            // 
            toolbarItem3.BackColor = System.Drawing.Color.Transparent;
            toolbarItem3.CustomSize = new System.Drawing.Size(75, 29);
            toolbarItem3.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Percentage;
            toolbarItem3.Name = "toolbarItem3";
            toolbarItem3.StretchImage = true;
            toolbarItem3.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Menu;
            // 
            // toolbarItem4
            // 
            toolbarItem4.BackColor = System.Drawing.Color.Transparent;
            toolbarItem4.CustomSize = new System.Drawing.Size(30, 29);
            toolbarItem4.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem4.ImageDefault")));
            toolbarItem4.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem4.ImageDefaultVGA")));
            toolbarItem4.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem4.ImagePressed")));
            toolbarItem4.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem4.ImagePressedVGA")));
            toolbarItem4.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Relative;
            toolbarItem4.Name = "toolbarItem4";
            toolbarItem4.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.OneClick;
            // 
            // CollectDataSettingsScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(320, 214);
            this.ControlBox = false;
            this.Controls.Add(this._settingsList);
            this.Controls.Add(this._selectionList);
            this.Controls.Add(this.headerBar);
            this.Controls.Add(this.toolbar);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "CollectDataSettingsScreen";
            this.Text = "FRS Mobile";
            this.Resize += new System.EventHandler(this.CollectDataSettingsScreen_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CollectDataSettingsScreen_KeyDown);
            this.ResumeLayout(false);
    }

    

    #endregion

    private System.Windows.Forms.ImageList imageList;
        private ToolbarControl headerBar;
    private ToolbarControl toolbar;
    private Resco.Controls.AdvancedList.AdvancedList _settingsList;
    private Resco.Controls.AdvancedList.AdvancedList _selectionList;
    private Resco.Controls.AdvancedList.RowTemplate _settingsRow;
    private Resco.Controls.AdvancedList.RowTemplate normalRow;
    private Resco.Controls.AdvancedList.TextCell textCell10;
    private Resco.Controls.AdvancedList.RowTemplate selectedRow;
    private Resco.Controls.AdvancedList.RowTemplate _settingsRowSelected;
      private System.Windows.Forms.ImageList imageListVga;
  }
}
