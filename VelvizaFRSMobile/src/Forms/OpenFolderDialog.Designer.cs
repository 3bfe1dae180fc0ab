namespace Velviza.FRS.Mobile.Forms {
    partial class OpenFolderDialog {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            Resco.Controls.CommonControls.ToolbarItem toolbarItem1;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenFolderDialog));
            Resco.Controls.CommonControls.ToolbarItem toolbarItem2;
            Resco.Controls.CommonControls.ToolbarItem toolbarItem3;
            Resco.Controls.CommonControls.ToolbarItem toolbarItem4;
            Resco.Controls.CommonControls.ToolbarItem toolbarItem5;
            Resco.Controls.AdvancedTree.Node node1 = new Resco.Controls.AdvancedTree.Node();
            Resco.Controls.AdvancedTree.Node node2 = new Resco.Controls.AdvancedTree.Node();
            Resco.Controls.AdvancedTree.NodeTemplate nodeTemplate1 = new Resco.Controls.AdvancedTree.NodeTemplate();
            Resco.Controls.AdvancedTree.ImageCell imageCell1 = new Resco.Controls.AdvancedTree.ImageCell();
            Resco.Controls.AdvancedTree.TextCell textCell1 = new Resco.Controls.AdvancedTree.TextCell();
            Resco.Controls.AdvancedTree.NodeTemplate nodeTemplate2 = new Resco.Controls.AdvancedTree.NodeTemplate();
            Resco.Controls.AdvancedTree.ImageCell imageCell2 = new Resco.Controls.AdvancedTree.ImageCell();
            Resco.Controls.AdvancedTree.TextCell textCell2 = new Resco.Controls.AdvancedTree.TextCell();
            Resco.Controls.AdvancedTree.NodeTemplate nodeTemplate3 = new Resco.Controls.AdvancedTree.NodeTemplate();
            Resco.Controls.AdvancedTree.TextCell textCell3 = new Resco.Controls.AdvancedTree.TextCell();
            Resco.Controls.AdvancedTree.TextCell textCell4 = new Resco.Controls.AdvancedTree.TextCell();
            this.FileExplorerImageList = new System.Windows.Forms.ImageList();
            this.advancedTree = new Resco.Controls.AdvancedTree.AdvancedTree();
            this.vScrollBar1 = new Resco.Controls.ScrollBar.VScrollBar();
            this.scrollBarTrack1 = new Resco.Controls.ScrollBar.ScrollBarTrack();
            this.scrollBarThumb1 = new Resco.Controls.ScrollBar.ScrollBarThumb();
            this._txtData = new System.Windows.Forms.TextBox();
            this.toolbar = new Resco.Controls.CommonControls.ToolbarControl();
            this.treeHeader = new Resco.Controls.CommonControls.ToolbarControl();
            this.toolbarItem6 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem7 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem8 = new Resco.Controls.CommonControls.ToolbarItem();
            toolbarItem1 = new Resco.Controls.CommonControls.ToolbarItem();
            toolbarItem2 = new Resco.Controls.CommonControls.ToolbarItem();
            toolbarItem3 = new Resco.Controls.CommonControls.ToolbarItem();
            toolbarItem4 = new Resco.Controls.CommonControls.ToolbarItem();
            toolbarItem5 = new Resco.Controls.CommonControls.ToolbarItem();
            this.advancedTree.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolbarItem1
            // 
            toolbarItem1.BackColor = System.Drawing.Color.Transparent;
            toolbarItem1.CustomSize = new System.Drawing.Size(70, 29);
            toolbarItem1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            toolbarItem1.ForeColor = System.Drawing.Color.White;
            toolbarItem1.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImageDefault")));
            toolbarItem1.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImagePressed")));
            toolbarItem1.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Large;
            toolbarItem1.Name = "toolbarItem1";
            toolbarItem1.Text = "Save";
            toolbarItem1.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.NoTransparentBackground;
            // 
            // toolbarItem2
            // 
            toolbarItem2.BackColor = System.Drawing.Color.Transparent;
            toolbarItem2.CustomSize = new System.Drawing.Size(25, 29);
            toolbarItem2.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Large;
            toolbarItem2.Name = "toolbarItem2";
            toolbarItem2.StretchImage = true;
            toolbarItem2.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.RetainCurrentColoursOnEnter;
            // 
            // toolbarItem3
            // 
            toolbarItem3.BackColor = System.Drawing.Color.Transparent;
            toolbarItem3.CustomSize = new System.Drawing.Size(0, 0);
            toolbarItem3.FocusedColor = System.Drawing.Color.White;
            toolbarItem3.ForeColor = System.Drawing.Color.White;
            toolbarItem3.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImageDefault")));
            toolbarItem3.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImagePressed")));
            toolbarItem3.Name = "toolbarItem3";
            // 
            // toolbarItem4
            // 
            toolbarItem4.BackColor = System.Drawing.Color.Transparent;
            toolbarItem4.CustomSize = new System.Drawing.Size(20, 29);
            toolbarItem4.FocusedColor = System.Drawing.Color.Transparent;
            toolbarItem4.ForeColor = System.Drawing.Color.Transparent;
            toolbarItem4.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Large;
            toolbarItem4.Name = "toolbarItem4";
            toolbarItem4.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.RetainCurrentColoursOnEnter;
            // 
            // toolbarItem5
            // 
            toolbarItem5.BackColor = System.Drawing.Color.Transparent;
            toolbarItem5.CustomSize = new System.Drawing.Size(30, 29);
            toolbarItem5.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem5.ImageDefault")));
            toolbarItem5.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem5.ImagePressed")));
            toolbarItem5.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Large;
            toolbarItem5.Name = "toolbarItem5";
            toolbarItem5.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.NoTransparentBackground;
            // 
            // FileExplorerImageList
            // 
            this.FileExplorerImageList.Images.Clear();
            this.FileExplorerImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            // 
            // advancedTree
            // 
            this.advancedTree.BackColor = System.Drawing.Color.WhiteSmoke;
            this.advancedTree.Controls.Add(this.vScrollBar1);
            this.advancedTree.DelayLoad = true;
            this.advancedTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedTree.Footer = new Resco.Controls.AdvancedTree.Header(2, new string[] {
                        "Path:"});
            this.advancedTree.KeyNavigation = true;
            this.advancedTree.Location = new System.Drawing.Point(0, 0);
            this.advancedTree.Name = "advancedTree";
            node2.SelectedTemplateIndex = 1;
            node2.StringData = new string[] {
        "AdvancedTreeTest",
        "Connections",
        "Windows Media Player"};
            node1.Nodes.Add(node2);
            node1.SelectedTemplateIndex = 1;
            node1.StringData = new string[] {
        "Program Files"};
            this.advancedTree.Nodes.Add(node1);
            this.advancedTree.PlusMinusMargin = new System.Drawing.Size(2, 2);
            this.advancedTree.PlusMinusSize = new System.Drawing.Size(21, 21);
            this.advancedTree.ScrollBar = this.vScrollBar1;
            this.advancedTree.ScrollbarWidth = 7;
            this.advancedTree.ShowFooter = true;
            this.advancedTree.Size = new System.Drawing.Size(320, 185);
            this.advancedTree.TabIndex = 0;
            nodeTemplate1.BackColor = System.Drawing.SystemColors.GrayText;
            imageCell1.Alignment = Resco.Controls.AdvancedTree.Alignment.TopLeft;
            imageCell1.Bounds = new System.Drawing.Rectangle(0, 0, 16, 25);
            imageCell1.CellSource.ConstantData = "0";
            imageCell1.ImageIndex = 0;
            imageCell1.ImageList = this.FileExplorerImageList;
            imageCell1.Name = "FolderImage";
            imageCell1.TransparentColor = System.Drawing.Color.White;
            textCell1.Alignment = Resco.Controls.AdvancedTree.Alignment.VerticalCenter;
            textCell1.Bounds = new System.Drawing.Rectangle(16, 0, -1, 25);
            textCell1.CellSource.ColumnIndex = 0;
            textCell1.Name = "FolderName";
            textCell1.RestrictSelectedTextToStart = false;
            nodeTemplate1.CellTemplates.Add(imageCell1);
            nodeTemplate1.CellTemplates.Add(textCell1);
            nodeTemplate1.GradientBackColor = new Resco.Controls.AdvancedTree.GradientColor(System.Drawing.Color.Gainsboro, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.LightGray, Resco.Controls.AdvancedTree.FillDirection.ToDown);
            nodeTemplate1.Height = 25;
            nodeTemplate1.Name = "FolderTemplate";
            nodeTemplate1.UseGradient = true;
            nodeTemplate1.UseTemplateBackground = true;
            nodeTemplate2.BackColor = System.Drawing.Color.Gold;
            imageCell2.Alignment = Resco.Controls.AdvancedTree.Alignment.TopLeft;
            imageCell2.Bounds = new System.Drawing.Rectangle(0, 0, 16, 25);
            imageCell2.CellSource.ConstantData = "0";
            imageCell2.ImageIndex = 0;
            imageCell2.ImageList = this.FileExplorerImageList;
            imageCell2.Name = "FolderImage";
            imageCell2.TransparentColor = System.Drawing.Color.White;
            textCell2.Alignment = Resco.Controls.AdvancedTree.Alignment.VerticalCenter;
            textCell2.Bounds = new System.Drawing.Rectangle(16, 0, -1, 25);
            textCell2.CellSource.ColumnIndex = 0;
            textCell2.Name = "FolderName";
            textCell2.RestrictSelectedTextToStart = false;
            nodeTemplate2.CellTemplates.Add(imageCell2);
            nodeTemplate2.CellTemplates.Add(textCell2);
            nodeTemplate2.GradientBackColor = new Resco.Controls.AdvancedTree.GradientColor(System.Drawing.Color.Gold, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.DarkOrange, Resco.Controls.AdvancedTree.FillDirection.ToDown);
            nodeTemplate2.Height = 25;
            nodeTemplate2.Name = "FolderTemplateSelected";
            nodeTemplate2.UseGradient = true;
            nodeTemplate2.UseTemplateBackground = true;
            nodeTemplate3.BackColor = System.Drawing.Color.DarkGray;
            textCell3.Bounds = new System.Drawing.Rectangle(0, 0, -1, 16);
            textCell3.CellSource.ColumnIndex = 0;
            textCell3.Name = "Name";
            textCell3.RestrictSelectedTextToStart = false;
            textCell4.Bounds = new System.Drawing.Rectangle(0, 16, -1, 16);
            textCell4.CellSource.ColumnIndex = 0;
            textCell4.Name = "Path";
            textCell4.RestrictSelectedTextToStart = false;
            nodeTemplate3.CellTemplates.Add(textCell3);
            nodeTemplate3.CellTemplates.Add(textCell4);
            nodeTemplate3.GradientBackColor = new Resco.Controls.AdvancedTree.GradientColor(System.Drawing.Color.Gray, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.DarkGray, Resco.Controls.AdvancedTree.FillDirection.ToDown);
            nodeTemplate3.Name = "FooterTemplate";
            this.advancedTree.Templates.Add(nodeTemplate1);
            this.advancedTree.Templates.Add(nodeTemplate2);
            this.advancedTree.Templates.Add(nodeTemplate3);
            this.advancedTree.TouchScrolling = true;
            this.advancedTree.NodeAdding += new Resco.Controls.AdvancedTree.NodeAddingEventHandler(this.advancedTree1_NodeAdding);
            this.advancedTree.AfterNodeSelect += new Resco.Controls.AdvancedTree.NodeEventHandler(this.advancedTree1_AfterNodeSelect);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vScrollBar1.ArrowButtonsLayout = Resco.Controls.ScrollBar.ScrollBarArrowButtonsLayout.OnOneSide;
            this.vScrollBar1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.vScrollBar1.ExtensionWidth = 7;
            this.vScrollBar1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vScrollBar1.HighTrack = this.scrollBarTrack1;
            this.vScrollBar1.LargeChange = 26;
            this.vScrollBar1.Location = new System.Drawing.Point(313, 0);
            this.vScrollBar1.LowTrack = this.scrollBarTrack1;
            this.vScrollBar1.Maximum = 25;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(7, 185);
            this.vScrollBar1.SmallChange = 16;
            this.vScrollBar1.TabIndex = 7;
            this.vScrollBar1.TabStop = false;
            this.vScrollBar1.Thumb = this.scrollBarThumb1;
            // 
            // scrollBarTrack1
            // 
            this.scrollBarTrack1.BorderColor = System.Drawing.Color.Gray;
            this.scrollBarTrack1.BorderStyle = Resco.Controls.ScrollBar.ScrollBarBorderStyle.Solid;
            this.scrollBarTrack1.Color = System.Drawing.Color.Transparent;
            this.scrollBarTrack1.GradientColor = new Resco.Controls.ScrollBar.GradientColor(System.Drawing.Color.Gray, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.LightGray, 50, 50, Resco.Controls.ScrollBar.FillDirection.ToBottom);
            // 
            // scrollBarThumb1
            // 
            this.scrollBarThumb1.BorderColor = System.Drawing.Color.Silver;
            this.scrollBarThumb1.BorderStyle = Resco.Controls.ScrollBar.ScrollBarBorderStyle.RaisedInner;
            this.scrollBarThumb1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(159)))), ((int)(((byte)(31)))));
            this.scrollBarThumb1.GradientColor = new Resco.Controls.ScrollBar.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Controls.ScrollBar.FillDirection.ToBottom);
            this.scrollBarThumb1.GripColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(159)))), ((int)(((byte)(31)))));
            this.scrollBarThumb1.GripStyle = Resco.Controls.ScrollBar.ScrollBarThumb.ScrollBarThumbGripStyle.None;
            // 
            // _txtData
            // 
            this._txtData.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this._txtData.Location = new System.Drawing.Point(49, 74);
            this._txtData.Name = "_txtData";
            this._txtData.Size = new System.Drawing.Size(137, 26);
            this._txtData.TabIndex = 1;
            this._txtData.TabStop = false;
            this._txtData.Visible = false;
            this._txtData.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._txtData_KeyPress);
            this._txtData.LostFocus += new System.EventHandler(this._txtData_LostFocus);
            // 
            // toolbar
            // 
            this.toolbar.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("toolbar.BackgroundImage")));
            this.toolbar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolbar.Items.Add(toolbarItem1);
            this.toolbar.Items.Add(toolbarItem2);
            this.toolbar.Items.Add(toolbarItem3);
            this.toolbar.Items.Add(toolbarItem4);
            this.toolbar.Items.Add(toolbarItem5);
            this.toolbar.ItemsAlignment = Resco.Controls.CommonControls.Alignment.BottomRight;
            this.toolbar.Location = new System.Drawing.Point(0, 185);
            this.toolbar.Name = "toolbar";
            this.toolbar.SelectedIndex = -1;
            this.toolbar.Size = new System.Drawing.Size(320, 29);
            this.toolbar.TabIndex = 3;
            this.toolbar.TouchSensitivity = 15;
            this.toolbar.ItemEntered += new System.EventHandler(this.bottomToolbar_ItemEntered);
            // 
            // treeHeader
            // 
            this.treeHeader.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.treeHeader.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("treeHeader.BackgroundImage")));
            this.treeHeader.BackgroundImageVGA = ((System.Drawing.Bitmap)(resources.GetObject("treeHeader.BackgroundImageVGA")));
            this.treeHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.treeHeader.Items.Add(this.toolbarItem6);
            this.treeHeader.Items.Add(this.toolbarItem7);
            this.treeHeader.Items.Add(this.toolbarItem8);
            this.treeHeader.ItemsAlignment = Resco.Controls.CommonControls.Alignment.TopRight;
            this.treeHeader.Location = new System.Drawing.Point(0, 0);
            this.treeHeader.Name = "treeHeader";
            this.treeHeader.SelectedIndex = -1;
            this.treeHeader.Size = new System.Drawing.Size(320, 29);
            this.treeHeader.TabIndex = 6;
            this.treeHeader.TouchSensitivity = 15;
            this.treeHeader.ItemEntered += new System.EventHandler(this.treeHeader_ItemEntered);
            // 
            // toolbarItem6
            // 
            this.toolbarItem6.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem6.CustomSize = new System.Drawing.Size(43, 29);
            this.toolbarItem6.FocusedColor = System.Drawing.Color.Transparent;
            this.toolbarItem6.ForeColor = System.Drawing.Color.Transparent;
            this.toolbarItem6.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Large;
            this.toolbarItem6.Name = "toolbarItem6";
            // 
            // toolbarItem7
            // 
            this.toolbarItem7.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem7.CustomSize = new System.Drawing.Size(236, 29);
            this.toolbarItem7.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.toolbarItem7.ForeColor = System.Drawing.Color.White;
            this.toolbarItem7.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Large;
            this.toolbarItem7.Name = "toolbarItem7";
            this.toolbarItem7.Text = "Folder Browser";
            this.toolbarItem7.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.RetainCurrentColoursOnEnter;
            // 
            // toolbarItem8
            // 
            this.toolbarItem8.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem8.CustomSize = new System.Drawing.Size(45, 29);
            this.toolbarItem8.FocusedColor = System.Drawing.Color.White;
            this.toolbarItem8.ForeColor = System.Drawing.Color.White;
            this.toolbarItem8.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopRight;
            this.toolbarItem8.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem8.ImageDefault")));
            this.toolbarItem8.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem8.ImageDefaultVGA")));
            this.toolbarItem8.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem8.ImagePressed")));
            this.toolbarItem8.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem8.ImagePressedVGA")));
            this.toolbarItem8.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByImageWithoutScaling;
            this.toolbarItem8.Name = "toolbarItem8";
            this.toolbarItem8.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.NoTransparentBackground;
            // 
            // OpenFolderDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(320, 214);
            this.ControlBox = false;
            this.Controls.Add(this.treeHeader);
            this.Controls.Add(this.advancedTree);
            this.Controls.Add(this.toolbar);
            this.Controls.Add(this._txtData);
            this.MinimizeBox = false;
            this.Name = "OpenFolderDialog";
            this.Text = "FRS Mobile";
            this.Resize += new System.EventHandler(this.OpenFolderDialog_Resize);
            this.advancedTree.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private Resco.Controls.AdvancedTree.AdvancedTree advancedTree;
        private System.Windows.Forms.ImageList FileExplorerImageList;
        #endregion
        private Resco.Controls.CommonControls.ToolbarControl toolbar;
        private System.Windows.Forms.TextBox _txtData;
        private Resco.Controls.CommonControls.ToolbarControl treeHeader;
        private Resco.Controls.CommonControls.ToolbarItem Title;
        private Resco.Controls.CommonControls.ToolbarItem Add;
        private Resco.Controls.ScrollBar.ScrollBarThumb scrollBarThumb1;
        private Resco.Controls.ScrollBar.ScrollBarTrack scrollBarTrack1;
        private Resco.Controls.ScrollBar.VScrollBar vScrollBar1;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem6;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem7;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem8;
    }
}
