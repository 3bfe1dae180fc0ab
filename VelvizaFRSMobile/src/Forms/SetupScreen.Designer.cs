namespace Velviza.FRS.Mobile.Forms {
    partial class SetupScreen {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.setupHeader = new Resco.Controls.CommonControls.ToolbarControl();
            this.toolbar = new Resco.Controls.CommonControls.ToolbarControl();
            this.advancedList = new Resco.Controls.AdvancedList.AdvancedList();
            this.vScrollBar1 = new Resco.Controls.ScrollBar.VScrollBar();
            this.scrollBarTrack1 = new Resco.Controls.ScrollBar.ScrollBarTrack();
            this.scrollBarThumb1 = new Resco.Controls.ScrollBar.ScrollBarThumb();
            this.advancedList.SuspendLayout();
            this.SuspendLayout();
            // 
            // setupHeader
            // 
            this.setupHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.setupHeader.Location = new System.Drawing.Point(0, 0);
            this.setupHeader.Name = "setupHeader";
            this.setupHeader.SelectedIndex = -1;
            this.setupHeader.Size = new System.Drawing.Size(320, 29);
            this.setupHeader.TabIndex = 0;
            this.setupHeader.TouchSensitivity = 15;
            // 
            // toolbar
            // 
            this.toolbar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolbar.EnableArrowsTransparency = false;
            this.toolbar.ItemsAlignment = Resco.Controls.CommonControls.Alignment.Far;
            this.toolbar.Location = new System.Drawing.Point(0, 185);
            this.toolbar.Name = "toolbar";
            this.toolbar.SelectedIndex = -1;
            this.toolbar.Size = new System.Drawing.Size(320, 29);
            this.toolbar.TabIndex = 1;
            this.toolbar.TouchSensitivity = 15;
            this.toolbar.ItemEntered += new System.EventHandler(this.bottomToolbar_Click);
            // 
            // advancedList
            // 
            this.advancedList.Controls.Add(this.vScrollBar1);
            this.advancedList.DataRows.Clear();
            this.advancedList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedList.KeyNavigation = true;
            this.advancedList.Location = new System.Drawing.Point(0, 29);
            this.advancedList.Name = "advancedList";
            this.advancedList.ScrollBar = this.vScrollBar1;
            this.advancedList.ScrollbarOverlap = false;
            this.advancedList.ScrollbarWidth = 7;
            this.advancedList.Size = new System.Drawing.Size(320, 156);
            this.advancedList.TabIndex = 2;
            this.advancedList.TouchScrolling = true;
            this.advancedList.ActiveRowChanged += new System.EventHandler(this.OnActiveRowChanged);
            this.advancedList.RowEntered += new Resco.Controls.AdvancedList.RowEnteredEventHandler(this.OnRowEntered);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vScrollBar1.ArrowButtonsLayout = Resco.Controls.ScrollBar.ScrollBarArrowButtonsLayout.None;
            this.vScrollBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.vScrollBar1.ExtensionWidth = 7;
            this.vScrollBar1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vScrollBar1.HighTrack = this.scrollBarTrack1;
            this.vScrollBar1.LargeChange = 1;
            this.vScrollBar1.Location = new System.Drawing.Point(313, 0);
            this.vScrollBar1.LowTrack = this.scrollBarTrack1;
            this.vScrollBar1.Maximum = 0;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(7, 156);
            this.vScrollBar1.TabIndex = 3;
            this.vScrollBar1.TabStop = false;
            this.vScrollBar1.Thumb = this.scrollBarThumb1;
            // 
            // scrollBarTrack1
            // 
            this.scrollBarTrack1.BorderColor = System.Drawing.Color.Gray;
            this.scrollBarTrack1.BorderStyle = Resco.Controls.ScrollBar.ScrollBarBorderStyle.None;
            this.scrollBarTrack1.Color = System.Drawing.Color.Transparent;
            this.scrollBarTrack1.GradientColor = new Resco.Controls.ScrollBar.GradientColor(System.Drawing.Color.Gray, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.LightGray, 50, 50, Resco.Controls.ScrollBar.FillDirection.Rectangle);
            // 
            // scrollBarThumb1
            // 
            this.scrollBarThumb1.BorderColor = System.Drawing.Color.Silver;
            this.scrollBarThumb1.BorderStyle = Resco.Controls.ScrollBar.ScrollBarBorderStyle.Bump;
            this.scrollBarThumb1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(159)))), ((int)(((byte)(31)))));
            this.scrollBarThumb1.GradientColor = new Resco.Controls.ScrollBar.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Controls.ScrollBar.FillDirection.Rectangle);
            this.scrollBarThumb1.GripColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(159)))), ((int)(((byte)(31)))));
            this.scrollBarThumb1.GripStyle = Resco.Controls.ScrollBar.ScrollBarThumb.ScrollBarThumbGripStyle.Left;
            // 
            // SetupScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(320, 214);
            this.ControlBox = false;
            this.Controls.Add(this.advancedList);
            this.Controls.Add(this.toolbar);
            this.Controls.Add(this.setupHeader);
            this.MinimizeBox = false;
            this.Name = "SetupScreen";
            this.Text = "FRS Mobile";
            this.Resize += new System.EventHandler(this.Setup_Resize);
            this.advancedList.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Resco.Controls.CommonControls.ToolbarControl setupHeader;
        private Resco.Controls.CommonControls.ToolbarControl toolbar;
        private Resco.Controls.AdvancedList.AdvancedList advancedList;
        private Resco.Controls.ScrollBar.ScrollBarThumb scrollBarThumb1;
        private Resco.Controls.ScrollBar.ScrollBarTrack scrollBarTrack1;
        private Resco.Controls.ScrollBar.VScrollBar vScrollBar1;
    }
}
