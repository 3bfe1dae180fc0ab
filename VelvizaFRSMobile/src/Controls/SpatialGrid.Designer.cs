namespace Velviza.FRS.Mobile.Controls
{
    partial class SpatialGrid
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
            if (disposing && _fieldMapper != null)
            {
                _fieldMapper.Dispose();
                _fieldMapper = null;
            }
            if (disposing && _buffer != null)
            {
                _buffer.Dispose();
                _buffer = null;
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
            this.dataSelector = new System.Windows.Forms.ComboBox();
            this.plotPositionLabel = new System.Windows.Forms.Label();
            this.btnZoomIn = new Resco.Controls.OutlookControls.ImageButton();
            this.btnZoomOut = new Resco.Controls.OutlookControls.ImageButton();
            this.spatialMap = new Velviza.FRS.Mobile.Controls.DoubleBufferedPanel();
            ((System.ComponentModel.ISupportInitialize)(this.btnZoomIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnZoomOut)).BeginInit();
            this.SuspendLayout();
            // 
            // dataSelector
            // 
            this.dataSelector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dataSelector.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.dataSelector.Location = new System.Drawing.Point(2, 2);
            this.dataSelector.Name = "dataSelector";
            this.dataSelector.Size = new System.Drawing.Size(194, 22);
            this.dataSelector.TabIndex = 1;
            this.dataSelector.SelectedIndexChanged += new System.EventHandler(this.DataSelectorSelectedIndexChanged);
            // 
            // plotPositionLabel
            // 
            this.plotPositionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.plotPositionLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.plotPositionLabel.ForeColor = System.Drawing.Color.White;
            this.plotPositionLabel.Location = new System.Drawing.Point(198, 4);
            this.plotPositionLabel.Name = "plotPositionLabel";
            this.plotPositionLabel.Size = new System.Drawing.Size(62, 20);
            this.plotPositionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZoomIn.BackColor = System.Drawing.Color.LightGray;
            this.btnZoomIn.Location = new System.Drawing.Point(262, 2);
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Size = new System.Drawing.Size(27, 22);
            this.btnZoomIn.TabIndex = 2;
            this.btnZoomIn.TextDefault = "+";
            this.btnZoomIn.TextAlignment = Resco.Controls.OutlookControls.Alignment.MiddleCenter;
            this.btnZoomIn.Click += new System.EventHandler(this.ZoomInClick);
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZoomOut.BackColor = System.Drawing.Color.LightGray;
            this.btnZoomOut.Location = new System.Drawing.Point(291, 2);
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Size = new System.Drawing.Size(27, 22);
            this.btnZoomOut.TabIndex = 3;
            this.btnZoomOut.TextDefault = "-";
            this.btnZoomOut.TextAlignment = Resco.Controls.OutlookControls.Alignment.MiddleCenter;
            this.btnZoomOut.Click += new System.EventHandler(this.ZoomOutClick);
            // 
            // spatialMap
            // 
            this.spatialMap.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.spatialMap.Location = new System.Drawing.Point(0, 26);
            this.spatialMap.Name = "spatialMap";
            this.spatialMap.Size = new System.Drawing.Size(320, 92);
            this.spatialMap.TabIndex = 0;
            this.spatialMap.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MapMouseDown);
            this.spatialMap.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MapMouseMove);
            this.spatialMap.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MapMouseUp);
            this.spatialMap.Resize += new System.EventHandler(this.MapResize);
            this.spatialMap.Paint += new System.Windows.Forms.PaintEventHandler(this.MapPaint);
            this.spatialMap.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MapKeyDown);
            this.spatialMap.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.MapPreviewKeyDown);
            // 
            // SpatialGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.DimGray;
            this.Controls.Add(this.spatialMap);
            this.Controls.Add(this.btnZoomOut);
            this.Controls.Add(this.btnZoomIn);
            this.Controls.Add(this.plotPositionLabel);
            this.Controls.Add(this.dataSelector);
            this.Name = "SpatialGrid";
            this.Size = new System.Drawing.Size(320, 118);
            ((System.ComponentModel.ISupportInitialize)(this.btnZoomIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnZoomOut)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ComboBox dataSelector;
        private System.Windows.Forms.Label plotPositionLabel;
        private Resco.Controls.OutlookControls.ImageButton btnZoomIn;
        private Resco.Controls.OutlookControls.ImageButton btnZoomOut;
        private Velviza.FRS.Mobile.Controls.DoubleBufferedPanel spatialMap;
    }
}
