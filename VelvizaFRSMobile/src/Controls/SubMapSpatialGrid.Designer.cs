namespace Velviza.FRS.Mobile.Controls
{
    partial class SubMapSpatialGrid
    {
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Resco.Controls.SmartGrid.Style style1 = new Resco.Controls.SmartGrid.Style();
            Resco.Controls.SmartGrid.Style style2 = new Resco.Controls.SmartGrid.Style();
            Resco.Controls.SmartGrid.Style style3 = new Resco.Controls.SmartGrid.Style();
            Resco.Controls.SmartGrid.Style style4 = new Resco.Controls.SmartGrid.Style();
            Resco.Controls.SmartGrid.Style style5 = new Resco.Controls.SmartGrid.Style();
            Resco.Controls.SmartGrid.Style style6 = new Resco.Controls.SmartGrid.Style();
            this.smartGrid = new Resco.Controls.SmartGrid.SmartGrid();
            this.vScrollBar1 = new Resco.Controls.ScrollBar.VScrollBar();
            this.scrollBarTrack1 = new Resco.Controls.ScrollBar.ScrollBarTrack();
            this.scrollBarThumb1 = new Resco.Controls.ScrollBar.ScrollBarThumb();
            this.hScrollBar1 = new Resco.Controls.ScrollBar.HScrollBar();
            this.scrollBarTrack2 = new Resco.Controls.ScrollBar.ScrollBarTrack();
            this.smartGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // smartGrid
            // 
            this.smartGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.smartGrid.ColumnHeadersVisible = false;
            this.smartGrid.Controls.Add(this.vScrollBar1);
            this.smartGrid.Controls.Add(this.hScrollBar1);
            this.smartGrid.CustomizeCellMode = Resco.Controls.SmartGrid.CustomizeCellMode.CacheWithRefresh;
            this.smartGrid.DelayLoad = true;
            this.smartGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.smartGrid.HScrollBar = this.hScrollBar1;
            this.smartGrid.KeyNavigation = true;
            this.smartGrid.Location = new System.Drawing.Point(0, 0);
            this.smartGrid.Name = "smartGrid";
            this.smartGrid.ScrollHeight = 4;
            this.smartGrid.ScrollWidth = 4;
            this.smartGrid.SelectionBackColor = System.Drawing.Color.Green;
            this.smartGrid.Size = new System.Drawing.Size(274, 234);
            style1.BackColor = System.Drawing.Color.White;
            style1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            style1.Name = "Default";
            style1.TextAlignment = Resco.Controls.SmartGrid.Alignment.TopLeft;
            style2.BackColor = System.Drawing.Color.Red;
            style2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            style2.Name = "Filler";
            style2.TextAlignment = Resco.Controls.SmartGrid.Alignment.TopLeft;
            style3.BackColor = System.Drawing.Color.Orange;
            style3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            style3.Name = "Text";
            style3.TextAlignment = Resco.Controls.SmartGrid.Alignment.TopLeft;
            style4.BackColor = System.Drawing.Color.Green;
            style4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            style4.Name = "CurrentPlot";
            style4.TextAlignment = Resco.Controls.SmartGrid.Alignment.TopLeft;
            style5.BackColor = System.Drawing.Color.SteelBlue;
            style5.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            style5.Name = "OutOfSubMap";
            style5.TextAlignment = Resco.Controls.SmartGrid.Alignment.TopLeft;
            style6.BackColor = System.Drawing.Color.Red;
            style6.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            style6.Name = "NonActive";
            style6.TextAlignment = Resco.Controls.SmartGrid.Alignment.TopLeft;
            this.smartGrid.Styles.Add(style1);
            this.smartGrid.Styles.Add(style2);
            this.smartGrid.Styles.Add(style3);
            this.smartGrid.Styles.Add(style4);
            this.smartGrid.Styles.Add(style5);
            this.smartGrid.Styles.Add(style6);
            this.smartGrid.TabIndex = 0;
            this.smartGrid.TouchScrolling = true;
            this.smartGrid.VScrollBar = this.vScrollBar1;
            this.smartGrid.CustomizeCell += new Resco.Controls.SmartGrid.CustomizeCellHandler(this.CustomizeCell);
            this.smartGrid.SelectionChanged += SpatialGridSelectionChanged;
            this.smartGrid.SelectionChanging += new Resco.Controls.SmartGrid.SelectionChangingHandler(this.smartGrid_SelectionChanging);
            this.smartGrid.Click += GridClick;
            //
            // vScrollBar1
            //
            this.vScrollBar1.ArrowButtonsLayout = Resco.Controls.ScrollBar.ScrollBarArrowButtonsLayout.OnOpposite;
            this.vScrollBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(220)))), ((int)(((byte)(233)))));
            this.vScrollBar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBar1.ExtensionWidth = 4;
            this.vScrollBar1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.vScrollBar1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vScrollBar1.HighTrack = this.scrollBarTrack1;
            this.vScrollBar1.LargeChange = 1;
            this.vScrollBar1.Location = new System.Drawing.Point(268, 0);
            this.vScrollBar1.LowTrack = this.scrollBarTrack1;
            this.vScrollBar1.Maximum = 0;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(4, 228);
            this.vScrollBar1.TabIndex = 1;
            this.vScrollBar1.TabStop = false;
            this.vScrollBar1.Thumb = this.scrollBarThumb1;
            // 
            // scrollBarTrack1
            //
            this.scrollBarTrack1.BorderColor = System.Drawing.Color.Transparent;
            this.scrollBarTrack1.GradientColor = new Resco.Controls.ScrollBar.GradientColor(System.Drawing.Color.Silver, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Gray, 50, 50, Resco.Controls.ScrollBar.FillDirection.ToRight);
            //
            // scrollBarThumb1
            //
            this.scrollBarThumb1.BorderColor = System.Drawing.Color.Silver;
            this.scrollBarThumb1.BorderStyle = Resco.Controls.ScrollBar.ScrollBarBorderStyle.Fill;
            this.scrollBarThumb1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(159)))), ((int)(((byte)(31)))));
            this.scrollBarThumb1.GripColor = System.Drawing.Color.Transparent;
            this.scrollBarThumb1.GripStyle = Resco.Controls.ScrollBar.ScrollBarThumb.ScrollBarThumbGripStyle.Lines;
            // 
            // hScrollBar1
            //
            this.hScrollBar1.ArrowButtonsLayout = Resco.Controls.ScrollBar.ScrollBarArrowButtonsLayout.OnOpposite;
            this.hScrollBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(220)))), ((int)(((byte)(233)))));
            this.hScrollBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hScrollBar1.ExtensionHeight = 4;
            this.hScrollBar1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.hScrollBar1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.hScrollBar1.HighTrack = this.scrollBarTrack2;
            this.hScrollBar1.LargeChange = 1;
            this.hScrollBar1.Location = new System.Drawing.Point(0, 228);
            this.hScrollBar1.LowTrack = this.scrollBarTrack2;
            this.hScrollBar1.Maximum = 0;
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(272, 4);
            this.hScrollBar1.TabIndex = 1;
            this.hScrollBar1.TabStop = false;
            this.hScrollBar1.Thumb = this.scrollBarThumb1;
            // 
            // scrollBarTrack2
            //
            this.scrollBarTrack2.BorderColor = System.Drawing.Color.Transparent;
            this.scrollBarTrack2.BorderStyle = Resco.Controls.ScrollBar.ScrollBarBorderStyle.FlatShadow;
            this.scrollBarTrack2.GradientColor = new Resco.Controls.ScrollBar.GradientColor(System.Drawing.Color.Silver, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Gray, 50, 50, Resco.Controls.ScrollBar.FillDirection.ToBottom);
            // 
            // SubMapSpatialGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.smartGrid);
            this.Name = "SubMapSpatialGrid";
            this.Size = new System.Drawing.Size(274, 234);
            this.smartGrid.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
        #region Fields
        private Resco.Controls.SmartGrid.SmartGrid smartGrid;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Resco.Controls.ScrollBar.VScrollBar vScrollBar1;
        private Resco.Controls.ScrollBar.ScrollBarTrack scrollBarTrack1;
        private Resco.Controls.ScrollBar.ScrollBarThumb scrollBarThumb1;
        private Resco.Controls.ScrollBar.HScrollBar hScrollBar1;
        private Resco.Controls.ScrollBar.ScrollBarTrack scrollBarTrack2;

        #endregion
    }
}
