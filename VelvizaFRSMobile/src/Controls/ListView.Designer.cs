using Resco.Controls.ScrollBar;
using Resco.Controls.SmartGrid;

namespace Velviza.FRS.Mobile.Controls
{
    partial class ListView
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
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            IdentifierStyle = new Style();
            NoDataStyle = new Style();
            NormalPlotDataStyle = new Style();
            FillerPlotDataStyle = new Style();
            IdentifierRowSelected = new Style();
            smartGridListView = new SmartGrid();
            vScrollBar = new VScrollBar();
            scrollBarTrackVertical = new ScrollBarTrack();
            scrollBarThumbVertical = new ScrollBarThumb();
            hScrollBar = new HScrollBar();
            scrollBarTrackHorizontal = new ScrollBarTrack();
            scrollBarThumbHorizontal = new ScrollBarThumb();
            smartGridListView.SuspendLayout();
            SuspendLayout();
            // 
            // IdentifierStyle
            // 
            IdentifierStyle.BackColor = System.Drawing.Color.Tan;
            IdentifierStyle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            IdentifierStyle.Name = "IdentifierStyle";
            IdentifierStyle.TextAlignment = Alignment.Center;
            // 
            // NoDataStyle
            // 
            NoDataStyle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            NoDataStyle.Name = "NoDataStyle";
            // 
            // NormalPlotDataStyle
            // 
            NormalPlotDataStyle.BackColor = System.Drawing.Color.LightGray;
            NormalPlotDataStyle.Name = "NormalPlotDataStyle";
            NormalPlotDataStyle.TextAlignment = Alignment.Center;
            // 
            // FillerPlotDataStyle
            // 
            FillerPlotDataStyle.BackColor = System.Drawing.Color.OrangeRed;
            FillerPlotDataStyle.Name = "FillerPlotDataStyle";
            FillerPlotDataStyle.TextAlignment = Alignment.Center;
            // 
            // IdentifierRowSelected
            // 
            IdentifierRowSelected.BackColor = System.Drawing.Color.Brown;
            IdentifierRowSelected.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            IdentifierRowSelected.Name = "IdentifierRowSelected";
            // 
            // smartGridListView
            //
            smartGridListView.ColumnHeaderHeight = 29;
            smartGridListView.Controls.Add(vScrollBar);
            smartGridListView.Controls.Add(hScrollBar);
            smartGridListView.Dock = System.Windows.Forms.DockStyle.Fill;
            smartGridListView.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            smartGridListView.FreeSpaceWidth = 5;
            smartGridListView.HeaderFont = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
            smartGridListView.HeaderVistaStyle = true;
            smartGridListView.HScrollBar = hScrollBar;
            smartGridListView.KeyNavigation = true;
            smartGridListView.Location = new System.Drawing.Point(0, 0);
            smartGridListView.Name = "smartGridListView";
            smartGridListView.RowHeight = RowHeight;
            smartGridListView.ScrollHeight = 6;
            smartGridListView.ScrollWidth = 6;
            smartGridListView.Size = new System.Drawing.Size(274, 234);
            smartGridListView.Styles.Add(IdentifierStyle);
            smartGridListView.Styles.Add(NoDataStyle);
            smartGridListView.Styles.Add(NormalPlotDataStyle);
            smartGridListView.Styles.Add(FillerPlotDataStyle);
            smartGridListView.Styles.Add(IdentifierRowSelected);
            smartGridListView.TabIndex = 0;
            smartGridListView.TouchScrolling = true;
            smartGridListView.VScrollBar = vScrollBar;
            smartGridListView.CustomizeCell += new CustomizeCellHandler(smartGridListView_CustomizeCell);
            smartGridListView.AfterCustomEdit += OnSmartGridAfterCustomEdit;
            smartGridListView.SelectionChanged += new System.EventHandler(smartGridListView_SelectionChanged);
            smartGridListView.KeyPress += OnSmartGridKeyPress;
            smartGridListView.KeyDown += OnSmartGridKeyDown;
            smartGridListView.SelectionChanging += new SelectionChangingHandler(smartGridListView_SelectionChanging);
            // 
            // vScrollBar
            // 
            vScrollBar.ArrowButtonsLayout = ScrollBarArrowButtonsLayout.DoubleAtEnds;
            vScrollBar.BackColor = System.Drawing.Color.FromArgb(201, 220, 233);
            vScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
            vScrollBar.ExtensionWidth = 6;
            vScrollBar.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            vScrollBar.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            vScrollBar.HighTrack = scrollBarTrackVertical;
            vScrollBar.LargeChange = 1;
            vScrollBar.Location = new System.Drawing.Point(266, 0);
            vScrollBar.LowTrack = scrollBarTrackVertical;
            vScrollBar.Maximum = 0;
            vScrollBar.Name = "vScrollBar";
            vScrollBar.Size = new System.Drawing.Size(6, 226);
            vScrollBar.TabIndex = 1;
            vScrollBar.TabStop = false;
            vScrollBar.Thumb = scrollBarThumbVertical;
            // 
            // scrollBarTrackVertical
            // 
            scrollBarTrackVertical.BorderColor = System.Drawing.Color.Gray;
            scrollBarTrackVertical.BorderStyle = ScrollBarBorderStyle.FullFlat;
            scrollBarTrackVertical.Color = System.Drawing.Color.Transparent;
            scrollBarTrackVertical.GradientColor = new Resco.Controls.ScrollBar.GradientColor(System.Drawing.Color.Gray, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.LightGray, 50, 50, FillDirection.Vertical);
            //scrollbarthumbvertical
            scrollBarThumbVertical.BorderColor = System.Drawing.Color.Silver;
            scrollBarThumbVertical.BorderStyle = ScrollBarBorderStyle.FullRaised;
            scrollBarThumbVertical.Color = System.Drawing.Color.FromArgb(83, 159, 31);
            scrollBarThumbVertical.GradientColor = new Resco.Controls.ScrollBar.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, FillDirection.Vertical);
            scrollBarThumbVertical.GripColor = System.Drawing.Color.FromArgb(83, 159, 31);
            scrollBarThumbVertical.GripStyle = ScrollBarThumb.ScrollBarThumbGripStyle.ThreeLines;
            // 
            // hScrollBar
            // 
            hScrollBar.ArrowButtonsLayout = ScrollBarArrowButtonsLayout.DoubleAtEnds;
            hScrollBar.BackColor = System.Drawing.Color.FromArgb(201, 220, 233);
            hScrollBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            hScrollBar.ExtensionHeight = 6;
            hScrollBar.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            hScrollBar.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            hScrollBar.HighTrack = scrollBarTrackHorizontal;
            hScrollBar.LargeChange = 1;
            hScrollBar.Location = new System.Drawing.Point(0, 226);
            hScrollBar.LowTrack = scrollBarTrackHorizontal;
            hScrollBar.Maximum = 0;
            hScrollBar.Name = "hScrollBar";
            hScrollBar.Size = new System.Drawing.Size(272, 6);
            hScrollBar.TabIndex = 1;
            hScrollBar.TabStop = false;
            hScrollBar.Thumb = scrollBarThumbHorizontal;
            // 
            // scrollBarTrackHorizontal
            // 
            scrollBarTrackHorizontal.BorderColor = System.Drawing.Color.Gray;
            scrollBarTrackHorizontal.BorderStyle = ScrollBarBorderStyle.FullFlat;
            scrollBarTrackHorizontal.GradientColor = new Resco.Controls.ScrollBar.GradientColor(System.Drawing.Color.Gray, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.LightGray, 50, 50, FillDirection.Horizontal);
            //scrollbarthumbhorizontal
            scrollBarThumbHorizontal.BorderColor = System.Drawing.Color.Silver;
            scrollBarThumbHorizontal.BorderStyle = ScrollBarBorderStyle.FullRaised;
            scrollBarThumbHorizontal.Color = System.Drawing.Color.FromArgb(83, 159, 31);
            scrollBarThumbHorizontal.GripColor = System.Drawing.Color.FromArgb(83, 159, 31);
            //
            // ListView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(smartGridListView);
            Name = "ListView";
            Size = new System.Drawing.Size(274, 234);
            smartGridListView.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        public Resco.Controls.SmartGrid.SmartGrid smartGridListView;
        private Resco.Controls.ScrollBar.VScrollBar vScrollBar;
        private Resco.Controls.ScrollBar.ScrollBarTrack scrollBarTrackVertical;
        private Resco.Controls.ScrollBar.ScrollBarThumb scrollBarThumbVertical;
        private Resco.Controls.ScrollBar.HScrollBar hScrollBar;
        private Resco.Controls.ScrollBar.ScrollBarThumb scrollBarThumbHorizontal;
        private Resco.Controls.ScrollBar.ScrollBarTrack scrollBarTrackHorizontal;
        private Resco.Controls.SmartGrid.Style IdentifierStyle;
        private Resco.Controls.SmartGrid.Style NoDataStyle;
        private Resco.Controls.SmartGrid.Style NormalPlotDataStyle;
        private Resco.Controls.SmartGrid.Style FillerPlotDataStyle;
        private Resco.Controls.SmartGrid.Style IdentifierRowSelected;
    }
}
