namespace Velviza.FRS.Mobile.Controls
{
    partial class PlotNavigationSelector
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlotNavigationSelector));
            this.detailView = new Resco.Controls.DetailView.DetailView();
            this.StandardPlotId = new Resco.Controls.DetailView.ItemNumeric();
            this.Range = new Resco.Controls.DetailView.ItemNumeric();
            this.Row = new Resco.Controls.DetailView.ItemNumeric();
            this.Observers = new Resco.Controls.DetailView.ItemNumeric();
            this.SubMap = new Resco.Controls.DetailView.ItemLink();
            this.Clear = new Resco.Controls.DetailView.ItemLink();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnSecondaryDirection = new Resco.Controls.OutlookControls.ImageButton();
            this.btnPrimaryDirection = new Resco.Controls.OutlookControls.ImageButton();
            this.btnNavigationType = new Resco.Controls.OutlookControls.ImageButton();
            this.lblNavigationType = new System.Windows.Forms.Label();
            this.lblSecondaryDirection = new System.Windows.Forms.Label();
            this.lblPrimaryDirection = new System.Windows.Forms.Label();
            this.serpentine48x48 = new System.Windows.Forms.ImageList();
            this.sequential48x48 = new System.Windows.Forms.ImageList();
            this.circular48x48 = new System.Windows.Forms.ImageList();
            this.random48x48 = new System.Windows.Forms.ImageList();
            this.pnlNavigationType = new System.Windows.Forms.Panel();
            this.lblNavigationPanel = new System.Windows.Forms.Label();
            this.btnCircular = new Resco.Controls.OutlookControls.ImageButton();
            this.btnSequential = new Resco.Controls.OutlookControls.ImageButton();
            this.btnRandom = new Resco.Controls.OutlookControls.ImageButton();
            this.btnSerpentine = new Resco.Controls.OutlookControls.ImageButton();
            this.arrows34x34 = new System.Windows.Forms.ImageList();
            this.pnlDirection = new System.Windows.Forms.Panel();
            this.lblDirectionPanel = new System.Windows.Forms.Label();
            this.btnRight = new Resco.Controls.OutlookControls.ImageButton();
            this.btnDown = new Resco.Controls.OutlookControls.ImageButton();
            this.btnUp = new Resco.Controls.OutlookControls.ImageButton();
            this.btnLeft = new Resco.Controls.OutlookControls.ImageButton();
            this.serpentine96x96 = new System.Windows.Forms.ImageList();
            this.sequential96x96 = new System.Windows.Forms.ImageList();
            this.circular96x96 = new System.Windows.Forms.ImageList();
            this.random96x96 = new System.Windows.Forms.ImageList();
            this.arrows68x68 = new System.Windows.Forms.ImageList();

            this.pnlButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnSecondaryDirection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnPrimaryDirection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnNavigationType)).BeginInit();
            this.pnlNavigationType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnCircular)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSequential)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRandom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSerpentine)).BeginInit();
            this.pnlDirection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnUp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnLeft)).BeginInit();
            this.SuspendLayout();
            // 
            // detailView
            // 
            this.detailView.Dock = System.Windows.Forms.DockStyle.Top;
            this.detailView.Items.Add(this.StandardPlotId);
            this.detailView.Items.Add(this.Range);
            this.detailView.Items.Add(this.Row);
            this.detailView.Items.Add(this.Observers);
            this.detailView.Items.Add(this.SubMap);
            this.detailView.Items.Add(this.Clear);
            this.detailView.KeyNavigation = true;
            this.detailView.Location = new System.Drawing.Point(0, 0);
            this.detailView.Name = "detailView";
            this.detailView.ScrollbarWidth = 0;
            this.detailView.SeparatorWidth = 0;
            this.detailView.Size = new System.Drawing.Size(240, 125);
            this.detailView.TabIndex = 0;
            this.detailView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DetailViewOnKeyDown);
            // 
            // StandardPlotId
            // 
            this.StandardPlotId.Label = "Standard Plot ID:";
            this.StandardPlotId.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.StandardPlotId.LabelFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.StandardPlotId.Name = "StandardPlotId";
            this.StandardPlotId.Style = Resco.Controls.DetailView.RescoItemStyle.LabelTop;
            this.StandardPlotId.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.StandardPlotId.UpDownAlign = Resco.Controls.NumericUpDown.UpDownAlignment.Right;
            this.StandardPlotId.UpDownWidth = 16;
            this.StandardPlotId.Visible = false;
            // 
            // Range
            // 
            this.Range.AutoHeight = true;
            this.Range.Height = 19;
            this.Range.Label = "Range:";
            this.Range.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.Range.LabelAutoHeight = true;
            this.Range.LabelFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.Range.Name = "Range";
            this.Range.NumericValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.Range.Style = Resco.Controls.DetailView.RescoItemStyle.LabelTop;
            this.Range.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.Range.UpDownAlign = Resco.Controls.NumericUpDown.UpDownAlignment.Right;
            this.Range.UpDownWidth = 16;
            // 
            // Row
            // 
            this.Row.AutoHeight = true;
            this.Row.Height = 19;
            this.Row.Label = "Row:";
            this.Row.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.Row.LabelAutoHeight = true;
            this.Row.LabelFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.Row.Name = "Row";
            this.Row.NewLine = false;
            this.Row.NumericValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.Row.Style = Resco.Controls.DetailView.RescoItemStyle.LabelTop;
            this.Row.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.Row.UpDownAlign = Resco.Controls.NumericUpDown.UpDownAlignment.Right;
            this.Row.UpDownWidth = 16;
            // 
            // Observers
            // 
            this.Observers.AutoHeight = true;
            this.Observers.Height = 19;
            this.Observers.Label = "Observers:";
            this.Observers.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.Observers.LabelAutoHeight = true;
            this.Observers.LabelFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.Observers.Name = "Observers";
            this.Observers.NumericValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.Observers.Style = Resco.Controls.DetailView.RescoItemStyle.LabelTop;
            this.Observers.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.Observers.UpDownAlign = Resco.Controls.NumericUpDown.UpDownAlignment.Right;
            this.Observers.UpDownWidth = 16;
            // 
            // SubMap
            // 
            this.SubMap.AutoHeight = true;
            this.SubMap.Height = 21;
            this.SubMap.Label = "SubMap:";
            this.SubMap.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.SubMap.LabelAutoHeight = true;
            this.SubMap.LabelFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.SubMap.Name = "SubMap";
            this.SubMap.Style = Resco.Controls.DetailView.RescoItemStyle.LabelTop;
            this.SubMap.Text = "None";
            this.SubMap.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // Clear
            // 
            this.Clear.AutoHeight = true;
            this.Clear.ButtonLike = true;
            this.Clear.Height = 20;
            this.Clear.ItemWidth = 65;
            this.Clear.LabelHeight = 23;
            this.Clear.Name = "Clear";
            this.Clear.NewLine = false;
            this.Clear.Style = Resco.Controls.DetailView.RescoItemStyle.LabelTop;
            this.Clear.Text = "Clear";
            this.Clear.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnSecondaryDirection);
            this.pnlButtons.Controls.Add(this.btnPrimaryDirection);
            this.pnlButtons.Controls.Add(this.btnNavigationType);
            this.pnlButtons.Controls.Add(this.lblNavigationType);
            this.pnlButtons.Controls.Add(this.lblSecondaryDirection);
            this.pnlButtons.Controls.Add(this.lblPrimaryDirection);
            this.pnlButtons.Location = new System.Drawing.Point(0, 125);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(240, 140);
            // 
            // btnSecondaryDirection
            // 
            this.btnSecondaryDirection.AutoTransparent = false;
            this.btnSecondaryDirection.BackColor = System.Drawing.Color.Transparent;
            this.btnSecondaryDirection.BorderColor = System.Drawing.Color.Black;
            this.btnSecondaryDirection.BorderEnabled = true;
            this.btnSecondaryDirection.Checked = false;
            this.btnSecondaryDirection.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Black, Resco.Controls.OutlookControls.FillDirection.UpToDown);
            this.btnSecondaryDirection.GradientColorsPressed = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.LightGray, Resco.Controls.OutlookControls.FillDirection.UpToDown);
            this.btnSecondaryDirection.Location = new System.Drawing.Point(156, 102);
            this.btnSecondaryDirection.Name = "btnSecondaryDirection";
            this.btnSecondaryDirection.PressedBackColor = System.Drawing.Color.Transparent;
            this.btnSecondaryDirection.PressedBorderColor = System.Drawing.Color.Black;
            this.btnSecondaryDirection.Size = new System.Drawing.Size(36, 36);
            this.btnSecondaryDirection.TabIndex = 7;
            this.btnSecondaryDirection.TextAlignment = Resco.Controls.OutlookControls.Alignment.MiddleCenter;
            this.btnSecondaryDirection.TextLocation = new System.Drawing.Point(-1, -1);
            this.btnSecondaryDirection.Click += new System.EventHandler(this.btnSecondaryDirection_Click);
            // 
            // btnPrimaryDirection
            // 
            this.btnPrimaryDirection.AutoTransparent = false;
            this.btnPrimaryDirection.BackColor = System.Drawing.Color.Transparent;
            this.btnPrimaryDirection.BorderColor = System.Drawing.Color.Black;
            this.btnPrimaryDirection.BorderEnabled = true;
            this.btnPrimaryDirection.Checked = false;
            this.btnPrimaryDirection.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Black, Resco.Controls.OutlookControls.FillDirection.UpToDown);
            this.btnPrimaryDirection.GradientColorsPressed = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.LightGray, Resco.Controls.OutlookControls.FillDirection.UpToDown);
            this.btnPrimaryDirection.Location = new System.Drawing.Point(39, 102);
            this.btnPrimaryDirection.Name = "btnPrimaryDirection";
            this.btnPrimaryDirection.PressedBackColor = System.Drawing.Color.Transparent;
            this.btnPrimaryDirection.PressedBorderColor = System.Drawing.Color.Black;
            this.btnPrimaryDirection.Size = new System.Drawing.Size(36, 36);
            this.btnPrimaryDirection.TabIndex = 4;
            this.btnPrimaryDirection.TextAlignment = Resco.Controls.OutlookControls.Alignment.MiddleCenter;
            this.btnPrimaryDirection.TextLocation = new System.Drawing.Point(-1, -1);
            this.btnPrimaryDirection.Click += new System.EventHandler(this.btnPrimaryDirection_Click);
            // 
            // btnNavigationType
            // 
            this.btnNavigationType.AutoTransparent = false;
            this.btnNavigationType.BackColor = System.Drawing.Color.Transparent;
            this.btnNavigationType.BorderColor = System.Drawing.Color.Black;
            this.btnNavigationType.BorderEnabled = true;
            this.btnNavigationType.Checked = false;
            this.btnNavigationType.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Black, Resco.Controls.OutlookControls.FillDirection.UpToDown);
            this.btnNavigationType.GradientColorsPressed = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.LightGray, Resco.Controls.OutlookControls.FillDirection.UpToDown);
            this.btnNavigationType.Location = new System.Drawing.Point(96, 20);
            this.btnNavigationType.Name = "btnNavigationType";
            this.btnNavigationType.PressedBackColor = System.Drawing.Color.Transparent;
            this.btnNavigationType.PressedBorderColor = System.Drawing.Color.Black;
            this.btnNavigationType.Size = new System.Drawing.Size(48, 48);
            this.btnNavigationType.TabIndex = 1;
            this.btnNavigationType.TextAlignment = Resco.Controls.OutlookControls.Alignment.MiddleCenter;
            this.btnNavigationType.TextLocation = new System.Drawing.Point(-1, -1);
            this.btnNavigationType.Click += new System.EventHandler(this.btnNavigationType_Click);
            // 
            // lblNavigationType
            // 
            this.lblNavigationType.Location = new System.Drawing.Point(47, 2);
            this.lblNavigationType.Name = "lblNavigationType";
            this.lblNavigationType.Size = new System.Drawing.Size(146, 20);
            this.lblNavigationType.Text = "Navigation Type:";
            this.lblNavigationType.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblSecondaryDirection
            // 
            this.lblSecondaryDirection.Location = new System.Drawing.Point(117, 70);
            this.lblSecondaryDirection.Name = "lblSecondaryDirection";
            this.lblSecondaryDirection.Size = new System.Drawing.Size(115, 30);
            this.lblSecondaryDirection.Text = "Secondary Direction:";
            this.lblSecondaryDirection.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblPrimaryDirection
            // 
            this.lblPrimaryDirection.Location = new System.Drawing.Point(8, 70);
            this.lblPrimaryDirection.Name = "lblPrimaryDirection";
            this.lblPrimaryDirection.Size = new System.Drawing.Size(98, 30);
            this.lblPrimaryDirection.Text = "Primary Direction:";
            this.lblPrimaryDirection.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // serpentine48x48
            // 
            this.serpentine48x48.ImageSize = new System.Drawing.Size(48, 48);
            this.serpentine48x48.Images.Clear();
            this.serpentine48x48.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.serpentine48x48.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            this.serpentine48x48.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
            this.serpentine48x48.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
            this.serpentine48x48.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
            this.serpentine48x48.Images.Add(((System.Drawing.Image)(resources.GetObject("resource5"))));
            this.serpentine48x48.Images.Add(((System.Drawing.Image)(resources.GetObject("resource6"))));
            this.serpentine48x48.Images.Add(((System.Drawing.Image)(resources.GetObject("resource7"))));
            // 
            // sequential48x48
            // 
            this.sequential48x48.ImageSize = new System.Drawing.Size(48, 48);
            this.sequential48x48.Images.Clear();
            this.sequential48x48.Images.Add(((System.Drawing.Image)(resources.GetObject("resource8"))));
            this.sequential48x48.Images.Add(((System.Drawing.Image)(resources.GetObject("resource9"))));
            this.sequential48x48.Images.Add(((System.Drawing.Image)(resources.GetObject("resource10"))));
            this.sequential48x48.Images.Add(((System.Drawing.Image)(resources.GetObject("resource11"))));
            this.sequential48x48.Images.Add(((System.Drawing.Image)(resources.GetObject("resource12"))));
            this.sequential48x48.Images.Add(((System.Drawing.Image)(resources.GetObject("resource13"))));
            this.sequential48x48.Images.Add(((System.Drawing.Image)(resources.GetObject("resource14"))));
            this.sequential48x48.Images.Add(((System.Drawing.Image)(resources.GetObject("resource15"))));
            // 
            // circular48x48
            // 
            this.circular48x48.ImageSize = new System.Drawing.Size(48, 48);
            this.circular48x48.Images.Clear();
            this.circular48x48.Images.Add(((System.Drawing.Image)(resources.GetObject("resource16"))));
            this.circular48x48.Images.Add(((System.Drawing.Image)(resources.GetObject("resource17"))));
            this.circular48x48.Images.Add(((System.Drawing.Image)(resources.GetObject("resource18"))));
            this.circular48x48.Images.Add(((System.Drawing.Image)(resources.GetObject("resource19"))));
            this.circular48x48.Images.Add(((System.Drawing.Image)(resources.GetObject("resource20"))));
            this.circular48x48.Images.Add(((System.Drawing.Image)(resources.GetObject("resource21"))));
            this.circular48x48.Images.Add(((System.Drawing.Image)(resources.GetObject("resource22"))));
            this.circular48x48.Images.Add(((System.Drawing.Image)(resources.GetObject("resource23"))));
            // 
            // random48x48
            // 
            this.random48x48.ImageSize = new System.Drawing.Size(48, 48);
            this.random48x48.Images.Clear();
            this.random48x48.Images.Add(((System.Drawing.Image)(resources.GetObject("resource24"))));
            // 
            // pnlNavigationType
            // 
            this.pnlNavigationType.Controls.Add(this.lblNavigationPanel);
            this.pnlNavigationType.Controls.Add(this.btnCircular);
            this.pnlNavigationType.Controls.Add(this.btnSequential);
            this.pnlNavigationType.Controls.Add(this.btnRandom);
            this.pnlNavigationType.Controls.Add(this.btnSerpentine);
            this.pnlNavigationType.Location = new System.Drawing.Point(0, 0);
            this.pnlNavigationType.Name = "pnlNavigationType";
            this.pnlNavigationType.Size = new System.Drawing.Size(320, 185);
            // 
            // lblNavigationPanel
            // 
            this.lblNavigationPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNavigationPanel.Location = new System.Drawing.Point(4, 6);
            this.lblNavigationPanel.Name = "lblNavigationPanel";
            this.lblNavigationPanel.Size = new System.Drawing.Size(312, 20);
            this.lblNavigationPanel.Text = "Select Navigation Type:";
            this.lblNavigationPanel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnCircular
            // 
            this.btnCircular.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnCircular.AutoTransparent = false;
            this.btnCircular.BackColor = System.Drawing.Color.Transparent;
            this.btnCircular.BorderColor = System.Drawing.Color.Black;
            this.btnCircular.BorderEnabled = true;
            this.btnCircular.Checked = false;
            this.btnCircular.ForeColorPressed = System.Drawing.Color.Black;
            this.btnCircular.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Black, Resco.Controls.OutlookControls.FillDirection.UpToDown);
            this.btnCircular.GradientColorsPressed = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.LightGray, Resco.Controls.OutlookControls.FillDirection.UpToDown);
            this.btnCircular.Location = new System.Drawing.Point(100, 101);
            this.btnCircular.Name = "btnCircular";
            this.btnCircular.TextDefault = "Circular";
            this.btnCircular.PressedBackColor = System.Drawing.Color.Transparent;
            this.btnCircular.PressedBorderColor = System.Drawing.Color.Black;
            this.btnCircular.Size = new System.Drawing.Size(48, 48);
            this.btnCircular.TabIndex = 3;
            this.btnCircular.TextLocation = new System.Drawing.Point(-1, -1);
            this.btnCircular.Click += new System.EventHandler(this.btnCircular_Click);
            // 
            // btnSequential
            // 
            this.btnSequential.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnSequential.AutoTransparent = false;
            this.btnSequential.BackColor = System.Drawing.Color.Transparent;
            this.btnSequential.BorderColor = System.Drawing.Color.Black;
            this.btnSequential.BorderEnabled = true;
            this.btnSequential.Checked = false;
            this.btnSequential.ForeColorPressed = System.Drawing.Color.Black;
            this.btnSequential.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Black, Resco.Controls.OutlookControls.FillDirection.UpToDown);
            this.btnSequential.GradientColorsPressed = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.LightGray, Resco.Controls.OutlookControls.FillDirection.UpToDown);
            this.btnSequential.Location = new System.Drawing.Point(173, 35);
            this.btnSequential.Name = "btnSequential";
            this.btnSequential.TextDefault = "Sequential";
            this.btnSequential.PressedBackColor = System.Drawing.Color.Transparent;
            this.btnSequential.PressedBorderColor = System.Drawing.Color.Black;
            this.btnSequential.Size = new System.Drawing.Size(48, 48);
            this.btnSequential.TabIndex = 2;
            this.btnSequential.TextLocation = new System.Drawing.Point(-1, -1);
            this.btnSequential.Click += new System.EventHandler(this.btnSequential_Click);
            // 
            // btnRandom
            // 
            this.btnRandom.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnRandom.AutoTransparent = false;
            this.btnRandom.BackColor = System.Drawing.Color.Transparent;
            this.btnRandom.BorderColor = System.Drawing.Color.Black;
            this.btnRandom.BorderEnabled = true;
            this.btnRandom.Checked = false;
            this.btnRandom.ForeColorPressed = System.Drawing.Color.Black;
            this.btnRandom.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Black, Resco.Controls.OutlookControls.FillDirection.UpToDown);
            this.btnRandom.GradientColorsPressed = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.LightGray, Resco.Controls.OutlookControls.FillDirection.UpToDown);
            this.btnRandom.Location = new System.Drawing.Point(173, 101);
            this.btnRandom.Name = "btnRandom";
            this.btnRandom.TextDefault = "Random";
            this.btnRandom.PressedBackColor = System.Drawing.Color.Transparent;
            this.btnRandom.PressedBorderColor = System.Drawing.Color.Black;
            this.btnRandom.Size = new System.Drawing.Size(48, 48);
            this.btnRandom.TabIndex = 1;
            this.btnRandom.TextLocation = new System.Drawing.Point(-1, -1);
            this.btnRandom.Click += new System.EventHandler(this.btnRandom_Click);
            // 
            // btnSerpentine
            // 
            this.btnSerpentine.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnSerpentine.AutoTransparent = false;
            this.btnSerpentine.BackColor = System.Drawing.Color.Transparent;
            this.btnSerpentine.BorderColor = System.Drawing.Color.Black;
            this.btnSerpentine.BorderEnabled = true;
            this.btnSerpentine.Checked = false;
            this.btnSerpentine.ForeColorPressed = System.Drawing.Color.Black;
            this.btnSerpentine.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Black, Resco.Controls.OutlookControls.FillDirection.UpToDown);
            this.btnSerpentine.GradientColorsPressed = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.LightGray, Resco.Controls.OutlookControls.FillDirection.UpToDown);
            this.btnSerpentine.Location = new System.Drawing.Point(100, 35);
            this.btnSerpentine.Name = "btnSerpentine";
            this.btnSerpentine.TextDefault = "Serpentine";
            this.btnSerpentine.PressedBackColor = System.Drawing.Color.Transparent;
            this.btnSerpentine.PressedBorderColor = System.Drawing.Color.Black;
            this.btnSerpentine.Size = new System.Drawing.Size(48, 48);
            this.btnSerpentine.TabIndex = 0;
            this.btnSerpentine.TextLocation = new System.Drawing.Point(-1, -1);
            this.btnSerpentine.Click += new System.EventHandler(this.btnSerpentine_Click);
            // 
            // arrows34x34
            // 
            this.arrows34x34.ImageSize = new System.Drawing.Size(34, 34);
            this.arrows34x34.Images.Clear();
            this.arrows34x34.Images.Add(((System.Drawing.Image)(resources.GetObject("resource25"))));
            this.arrows34x34.Images.Add(((System.Drawing.Image)(resources.GetObject("resource26"))));
            this.arrows34x34.Images.Add(((System.Drawing.Image)(resources.GetObject("resource27"))));
            this.arrows34x34.Images.Add(((System.Drawing.Image)(resources.GetObject("resource28"))));
            this.arrows34x34.Images.Add(((System.Drawing.Image)(resources.GetObject("resource29"))));
            this.arrows34x34.Images.Add(((System.Drawing.Image)(resources.GetObject("resource30"))));
            this.arrows34x34.Images.Add(((System.Drawing.Image)(resources.GetObject("resource31"))));
            this.arrows34x34.Images.Add(((System.Drawing.Image)(resources.GetObject("resource32"))));
            // 
            // pnlDirection
            // 
            this.pnlDirection.Controls.Add(this.lblDirectionPanel);
            this.pnlDirection.Controls.Add(this.btnRight);
            this.pnlDirection.Controls.Add(this.btnDown);
            this.pnlDirection.Controls.Add(this.btnUp);
            this.pnlDirection.Controls.Add(this.btnLeft);
            this.pnlDirection.Location = new System.Drawing.Point(0, 0);
            this.pnlDirection.Name = "pnlDirection";
            this.pnlDirection.Size = new System.Drawing.Size(320, 185);
            // 
            // lblDirectionPanel
            // 
            this.lblDirectionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDirectionPanel.Location = new System.Drawing.Point(4, 12);
            this.lblDirectionPanel.Name = "lblDirectionPanel";
            this.lblDirectionPanel.Size = new System.Drawing.Size(312, 20);
            this.lblDirectionPanel.Text = "Select Direction:";
            this.lblDirectionPanel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnRight
            // 
            this.btnRight.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnRight.AutoTransparent = false;
            this.btnRight.BackColor = System.Drawing.Color.Transparent;
            this.btnRight.BorderColor = System.Drawing.Color.Black;
            this.btnRight.BorderEnabled = true;
            this.btnRight.Checked = false;
            this.btnRight.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Black, Resco.Controls.OutlookControls.FillDirection.UpToDown);
            this.btnRight.GradientColorsPressed = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.LightGray, Resco.Controls.OutlookControls.FillDirection.UpToDown);
            this.btnRight.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btnRight.ImageDefault")));
            this.btnRight.ImageIndexDefault = 5;
            this.btnRight.ImageIndexPressed = 5;
            this.btnRight.ImageList = this.arrows34x34;
            this.btnRight.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnRight.ImagePressed")));
            this.btnRight.ImageVgaDefault = ((System.Drawing.Image)(resources.GetObject("btnRight.ImageVgaDefault")));
            this.btnRight.ImageVgaPressed = ((System.Drawing.Image)(resources.GetObject("btnRight.ImageVgaPressed")));
            this.btnRight.Location = new System.Drawing.Point(177, 75);
            this.btnRight.Name = "btnRight";
            this.btnRight.TextDefault = ">";
            this.btnRight.PressedBackColor = System.Drawing.Color.Transparent;
            this.btnRight.PressedBorderColor = System.Drawing.Color.Black;
            this.btnRight.Size = new System.Drawing.Size(34, 34);
            this.btnRight.TabIndex = 3;
            this.btnRight.TextLocation = new System.Drawing.Point(-1, -1);
            this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
            // 
            // btnDown
            // 
            this.btnDown.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnDown.AutoTransparent = false;
            this.btnDown.BackColor = System.Drawing.Color.Transparent;
            this.btnDown.BorderColor = System.Drawing.Color.Black;
            this.btnDown.BorderEnabled = true;
            this.btnDown.Checked = false;
            this.btnDown.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Black, Resco.Controls.OutlookControls.FillDirection.UpToDown);
            this.btnDown.GradientColorsPressed = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.LightGray, Resco.Controls.OutlookControls.FillDirection.UpToDown);
            this.btnDown.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btnDown.ImageDefault")));
            this.btnDown.ImageIndexDefault = 1;
            this.btnDown.ImageIndexPressed = 1;
            this.btnDown.ImageList = this.arrows34x34;
            this.btnDown.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnDown.ImagePressed")));
            this.btnDown.ImageVgaDefault = ((System.Drawing.Image)(resources.GetObject("btnDown.ImageVgaDefault")));
            this.btnDown.ImageVgaPressed = ((System.Drawing.Image)(resources.GetObject("btnDown.ImageVgaPressed")));
            this.btnDown.Location = new System.Drawing.Point(143, 109);
            this.btnDown.Name = "btnDown";
            this.btnDown.TextDefault = "v";
            this.btnDown.PressedBackColor = System.Drawing.Color.Transparent;
            this.btnDown.PressedBorderColor = System.Drawing.Color.Black;
            this.btnDown.Size = new System.Drawing.Size(34, 34);
            this.btnDown.TabIndex = 1;
            this.btnDown.TextLocation = new System.Drawing.Point(-1, -1);
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnUp.AutoTransparent = false;
            this.btnUp.BackColor = System.Drawing.Color.Transparent;
            this.btnUp.BorderColor = System.Drawing.Color.Black;
            this.btnUp.BorderEnabled = true;
            this.btnUp.Checked = false;
            this.btnUp.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Black, Resco.Controls.OutlookControls.FillDirection.UpToDown);
            this.btnUp.GradientColorsPressed = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.LightGray, Resco.Controls.OutlookControls.FillDirection.UpToDown);
            this.btnUp.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btnUp.ImageDefault")));
            this.btnUp.ImageIndexDefault = 7;
            this.btnUp.ImageIndexPressed = 7;
            this.btnUp.ImageList = this.arrows34x34;
            this.btnUp.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnUp.ImagePressed")));
            this.btnUp.ImageVgaDefault = ((System.Drawing.Image)(resources.GetObject("btnUp.ImageVgaDefault")));
            this.btnUp.ImageVgaPressed = ((System.Drawing.Image)(resources.GetObject("btnUp.ImageVgaPressed")));
            this.btnUp.Location = new System.Drawing.Point(143, 41);
            this.btnUp.Name = "btnUp";
            this.btnUp.TextDefault = "^";
            this.btnUp.PressedBackColor = System.Drawing.Color.Transparent;
            this.btnUp.PressedBorderColor = System.Drawing.Color.Black;
            this.btnUp.Size = new System.Drawing.Size(34, 34);
            this.btnUp.TabIndex = 0;
            this.btnUp.TextLocation = new System.Drawing.Point(-1, -1);
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnLeft
            // 
            this.btnLeft.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnLeft.AutoTransparent = false;
            this.btnLeft.BackColor = System.Drawing.Color.Transparent;
            this.btnLeft.BorderColor = System.Drawing.Color.Black;
            this.btnLeft.BorderEnabled = true;
            this.btnLeft.Checked = false;
            this.btnLeft.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Black, Resco.Controls.OutlookControls.FillDirection.UpToDown);
            this.btnLeft.GradientColorsPressed = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.LightGray, Resco.Controls.OutlookControls.FillDirection.UpToDown);
            this.btnLeft.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btnLeft.ImageDefault")));
            this.btnLeft.ImageIndexDefault = 3;
            this.btnLeft.ImageIndexPressed = 3;
            this.btnLeft.ImageList = this.arrows34x34;
            this.btnLeft.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnLeft.ImagePressed")));
            this.btnLeft.ImageVgaDefault = ((System.Drawing.Image)(resources.GetObject("btnLeft.ImageVgaDefault")));
            this.btnLeft.ImageVgaPressed = ((System.Drawing.Image)(resources.GetObject("btnLeft.ImageVgaPressed")));
            this.btnLeft.Location = new System.Drawing.Point(109, 75);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.TextDefault = "<";
            this.btnLeft.PressedBackColor = System.Drawing.Color.Transparent;
            this.btnLeft.PressedBorderColor = System.Drawing.Color.Black;
            this.btnLeft.Size = new System.Drawing.Size(34, 34);
            this.btnLeft.TabIndex = 2;
            this.btnLeft.TextLocation = new System.Drawing.Point(-1, -1);
            this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
            // 
            // serpentine96x96
            // 
            this.serpentine96x96.ImageSize = new System.Drawing.Size(96, 96);
            this.serpentine96x96.Images.Clear();
            this.serpentine96x96.Images.Add(((System.Drawing.Image)(resources.GetObject("resource33"))));
            this.serpentine96x96.Images.Add(((System.Drawing.Image)(resources.GetObject("resource34"))));
            this.serpentine96x96.Images.Add(((System.Drawing.Image)(resources.GetObject("resource35"))));
            this.serpentine96x96.Images.Add(((System.Drawing.Image)(resources.GetObject("resource36"))));
            this.serpentine96x96.Images.Add(((System.Drawing.Image)(resources.GetObject("resource37"))));
            this.serpentine96x96.Images.Add(((System.Drawing.Image)(resources.GetObject("resource38"))));
            this.serpentine96x96.Images.Add(((System.Drawing.Image)(resources.GetObject("resource39"))));
            this.serpentine96x96.Images.Add(((System.Drawing.Image)(resources.GetObject("resource40"))));
            // 
            // sequential96x96
            // 
            this.sequential96x96.ImageSize = new System.Drawing.Size(96, 96);
            this.sequential96x96.Images.Clear();
            this.sequential96x96.Images.Add(((System.Drawing.Image)(resources.GetObject("resource41"))));
            this.sequential96x96.Images.Add(((System.Drawing.Image)(resources.GetObject("resource42"))));
            this.sequential96x96.Images.Add(((System.Drawing.Image)(resources.GetObject("resource43"))));
            this.sequential96x96.Images.Add(((System.Drawing.Image)(resources.GetObject("resource44"))));
            this.sequential96x96.Images.Add(((System.Drawing.Image)(resources.GetObject("resource45"))));
            this.sequential96x96.Images.Add(((System.Drawing.Image)(resources.GetObject("resource46"))));
            this.sequential96x96.Images.Add(((System.Drawing.Image)(resources.GetObject("resource47"))));
            this.sequential96x96.Images.Add(((System.Drawing.Image)(resources.GetObject("resource48"))));
            // 
            // circular96x96
            // 
            this.circular96x96.ImageSize = new System.Drawing.Size(96, 96);
            this.circular96x96.Images.Clear();
            this.circular96x96.Images.Add(((System.Drawing.Image)(resources.GetObject("resource49"))));
            this.circular96x96.Images.Add(((System.Drawing.Image)(resources.GetObject("resource50"))));
            this.circular96x96.Images.Add(((System.Drawing.Image)(resources.GetObject("resource51"))));
            this.circular96x96.Images.Add(((System.Drawing.Image)(resources.GetObject("resource52"))));
            this.circular96x96.Images.Add(((System.Drawing.Image)(resources.GetObject("resource53"))));
            this.circular96x96.Images.Add(((System.Drawing.Image)(resources.GetObject("resource54"))));
            this.circular96x96.Images.Add(((System.Drawing.Image)(resources.GetObject("resource55"))));
            this.circular96x96.Images.Add(((System.Drawing.Image)(resources.GetObject("resource56"))));
            // 
            // random96x96
            // 
            this.random96x96.ImageSize = new System.Drawing.Size(96, 96);
            this.random96x96.Images.Clear();
            this.random96x96.Images.Add(((System.Drawing.Image)(resources.GetObject("resource57"))));
            // 
            // arrows68x68
            // 
            this.arrows68x68.ImageSize = new System.Drawing.Size(68, 68);
            this.arrows68x68.Images.Clear();
            this.arrows68x68.Images.Add(((System.Drawing.Image)(resources.GetObject("resource58"))));
            this.arrows68x68.Images.Add(((System.Drawing.Image)(resources.GetObject("resource59"))));
            this.arrows68x68.Images.Add(((System.Drawing.Image)(resources.GetObject("resource60"))));
            this.arrows68x68.Images.Add(((System.Drawing.Image)(resources.GetObject("resource61"))));
            this.arrows68x68.Images.Add(((System.Drawing.Image)(resources.GetObject("resource62"))));
            this.arrows68x68.Images.Add(((System.Drawing.Image)(resources.GetObject("resource63"))));
            this.arrows68x68.Images.Add(((System.Drawing.Image)(resources.GetObject("resource64"))));
            this.arrows68x68.Images.Add(((System.Drawing.Image)(resources.GetObject("resource65"))));
            // 
            // PlotNavigationSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.detailView);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.pnlNavigationType);
            this.Controls.Add(this.pnlDirection);
            this.Name = "PlotNavigationSelector";
            this.Size = new System.Drawing.Size(240, 265);
            this.GotFocus += new System.EventHandler(this.OnGotFocus);
            this.pnlButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnSecondaryDirection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnPrimaryDirection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnNavigationType)).EndInit();
            this.pnlNavigationType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnCircular)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSequential)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRandom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSerpentine)).EndInit();
            this.pnlDirection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnUp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnLeft)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
        private Resco.Controls.DetailView.DetailView detailView;
        private Resco.Controls.DetailView.ItemNumeric Range;
        private Resco.Controls.DetailView.ItemNumeric Row;
        private Resco.Controls.DetailView.ItemNumeric Observers;
        private Resco.Controls.DetailView.ItemLink SubMap;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Label lblSecondaryDirection;
        private Resco.Controls.DetailView.ItemNumeric StandardPlotId;
        private Resco.Controls.DetailView.ItemLink Clear;
        private System.Windows.Forms.ImageList serpentine48x48;
        private System.Windows.Forms.ImageList sequential48x48;
        private System.Windows.Forms.ImageList circular48x48;
        private System.Windows.Forms.ImageList random48x48;
        private System.Windows.Forms.Panel pnlNavigationType;
        private Resco.Controls.OutlookControls.ImageButton btnSerpentine;
        private Resco.Controls.OutlookControls.ImageButton btnCircular;
        private Resco.Controls.OutlookControls.ImageButton btnSequential;
        private Resco.Controls.OutlookControls.ImageButton btnRandom;
        private System.Windows.Forms.ImageList arrows34x34;
        private System.Windows.Forms.Panel pnlDirection;
        private Resco.Controls.OutlookControls.ImageButton btnUp;
        private System.Windows.Forms.Label lblDirectionPanel;
        private Resco.Controls.OutlookControls.ImageButton btnRight;
        private Resco.Controls.OutlookControls.ImageButton btnLeft;
        private Resco.Controls.OutlookControls.ImageButton btnDown;
        private System.Windows.Forms.Label lblNavigationPanel;
        private System.Windows.Forms.ImageList serpentine96x96;
        private System.Windows.Forms.ImageList sequential96x96;
        private System.Windows.Forms.ImageList circular96x96;
        private System.Windows.Forms.ImageList random96x96;
        private System.Windows.Forms.ImageList arrows68x68;
        private Resco.Controls.OutlookControls.ImageButton btnSecondaryDirection;
        private Resco.Controls.OutlookControls.ImageButton btnPrimaryDirection;
        private Resco.Controls.OutlookControls.ImageButton btnNavigationType;
        private System.Windows.Forms.Label lblNavigationType;
        private System.Windows.Forms.Label lblPrimaryDirection;
    }
}
