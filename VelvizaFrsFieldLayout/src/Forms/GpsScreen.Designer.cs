using System.Diagnostics.CodeAnalysis;
using Resco.Controls.CommonControls;
using Microsoft.WindowsCE.Forms;
using Velviza.Frs.FieldLayout.Controls;

namespace Velviza.Frs.FieldLayout.Forms {
    partial class GpsScreen {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) { components.Dispose(); }
                if (_plotBuffer != null) {
                    _plotBuffer.Dispose();
                    _plotBuffer = null;
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "This is in the designer and I don't want to screw it up.")]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GpsScreen));
            this.pnlPosition = new System.Windows.Forms.Panel();
            this.lblSatList = new System.Windows.Forms.Label();
            this.lblSv = new System.Windows.Forms.Label();
            this.lblFix = new System.Windows.Forms.Label();
            this.lblPdop = new System.Windows.Forms.Label();
            this.lblMode = new System.Windows.Forms.Label();
            this.lblAltitude = new System.Windows.Forms.Label();
            this.lblHeading = new System.Windows.Forms.Label();
            this.lblSpeed = new System.Windows.Forms.Label();
            this.lblLongitude = new System.Windows.Forms.Label();
            this.lblLatitude = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.pnlGpsNmea = new System.Windows.Forms.Panel();
            this.cboFilter = new System.Windows.Forms.ComboBox();
            this.listViewNmea = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.button_Clear = new System.Windows.Forms.Button();
            this.button_Freeze = new System.Windows.Forms.Button();
            this.pnlSatellites = new System.Windows.Forms.Panel();
            this.pnlPlotLegend = new System.Windows.Forms.Panel();
            this.label25 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.picSkyPlot = new Velviza.Frs.FieldLayout.Controls.DoubleBufferedPanel();
            this.sat12 = new Velviza.Frs.FieldLayout.Controls.SatelliteSignalControl();
            this.sat11 = new Velviza.Frs.FieldLayout.Controls.SatelliteSignalControl();
            this.sat10 = new Velviza.Frs.FieldLayout.Controls.SatelliteSignalControl();
            this.sat09 = new Velviza.Frs.FieldLayout.Controls.SatelliteSignalControl();
            this.sat08 = new Velviza.Frs.FieldLayout.Controls.SatelliteSignalControl();
            this.sat07 = new Velviza.Frs.FieldLayout.Controls.SatelliteSignalControl();
            this.sat06 = new Velviza.Frs.FieldLayout.Controls.SatelliteSignalControl();
            this.sat05 = new Velviza.Frs.FieldLayout.Controls.SatelliteSignalControl();
            this.sat04 = new Velviza.Frs.FieldLayout.Controls.SatelliteSignalControl();
            this.sat03 = new Velviza.Frs.FieldLayout.Controls.SatelliteSignalControl();
            this.sat02 = new Velviza.Frs.FieldLayout.Controls.SatelliteSignalControl();
            this.sat01 = new Velviza.Frs.FieldLayout.Controls.SatelliteSignalControl();
            this.toolbarGps = new Resco.Controls.CommonControls.ToolbarControl();
            this.ToolbarItem22 = new Resco.Controls.CommonControls.ToolbarItem();
            this.ToolbarItem33 = new Resco.Controls.CommonControls.ToolbarItem();
            this.ToolbarItem4 = new Resco.Controls.CommonControls.ToolbarItem();
            this.ToolbarItem5 = new Resco.Controls.CommonControls.ToolbarItem();
            this.ToolbarItem6 = new Resco.Controls.CommonControls.ToolbarItem();
            this.pnlSetup = new System.Windows.Forms.Panel();
            this.button_TestGps = new System.Windows.Forms.Button();
            this.button_SaveGpsSettings = new System.Windows.Forms.Button();
            this.comboBox_StopBits = new System.Windows.Forms.ComboBox();
            this.comboBox_DataBits = new System.Windows.Forms.ComboBox();
            this.comboBox_Parity = new System.Windows.Forms.ComboBox();
            this.comboBox_Baud = new System.Windows.Forms.ComboBox();
            this.comboBox_Port = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.pnlGps = new System.Windows.Forms.Panel();
            this.pnlMenu = new System.Windows.Forms.Panel();
            this.toolbarMain = new Resco.Controls.CommonControls.ToolbarControl();
            this.toolbarItem1 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem2 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem3 = new Resco.Controls.CommonControls.ToolbarItem();
            this.pnlPosition.SuspendLayout();
            this.pnlGpsNmea.SuspendLayout();
            this.pnlSatellites.SuspendLayout();
            this.pnlPlotLegend.SuspendLayout();
            this.pnlSetup.SuspendLayout();
            this.pnlGps.SuspendLayout();
            this.pnlMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPosition
            // 
            this.pnlPosition.Controls.Add(this.lblSatList);
            this.pnlPosition.Controls.Add(this.lblSv);
            this.pnlPosition.Controls.Add(this.lblFix);
            this.pnlPosition.Controls.Add(this.lblPdop);
            this.pnlPosition.Controls.Add(this.lblMode);
            this.pnlPosition.Controls.Add(this.lblAltitude);
            this.pnlPosition.Controls.Add(this.lblHeading);
            this.pnlPosition.Controls.Add(this.lblSpeed);
            this.pnlPosition.Controls.Add(this.lblLongitude);
            this.pnlPosition.Controls.Add(this.lblLatitude);
            this.pnlPosition.Controls.Add(this.label27);
            this.pnlPosition.Controls.Add(this.label22);
            this.pnlPosition.Controls.Add(this.label23);
            this.pnlPosition.Controls.Add(this.label24);
            this.pnlPosition.Controls.Add(this.label21);
            this.pnlPosition.Controls.Add(this.label20);
            this.pnlPosition.Controls.Add(this.label19);
            this.pnlPosition.Controls.Add(this.label18);
            this.pnlPosition.Controls.Add(this.label17);
            this.pnlPosition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPosition.Location = new System.Drawing.Point(0, 0);
            this.pnlPosition.Name = "pnlPosition";
            this.pnlPosition.Size = new System.Drawing.Size(320, 185);
            // 
            // lblSatList
            // 
            this.lblSatList.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblSatList.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblSatList.Location = new System.Drawing.Point(88, 145);
            this.lblSatList.Name = "lblSatList";
            this.lblSatList.Size = new System.Drawing.Size(179, 14);
            this.lblSatList.Text = "n/a";
            // 
            // lblSv
            // 
            this.lblSv.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblSv.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblSv.Location = new System.Drawing.Point(57, 145);
            this.lblSv.Name = "lblSv";
            this.lblSv.Size = new System.Drawing.Size(22, 14);
            this.lblSv.Text = "n/a";
            // 
            // lblFix
            // 
            this.lblFix.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblFix.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblFix.Location = new System.Drawing.Point(203, 109);
            this.lblFix.Name = "lblFix";
            this.lblFix.Size = new System.Drawing.Size(64, 14);
            this.lblFix.Text = "n/a";
            // 
            // lblPdop
            // 
            this.lblPdop.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblPdop.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblPdop.Location = new System.Drawing.Point(128, 109);
            this.lblPdop.Name = "lblPdop";
            this.lblPdop.Size = new System.Drawing.Size(64, 14);
            this.lblPdop.Text = "n/a";
            // 
            // lblMode
            // 
            this.lblMode.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblMode.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblMode.Location = new System.Drawing.Point(57, 109);
            this.lblMode.Name = "lblMode";
            this.lblMode.Size = new System.Drawing.Size(64, 14);
            this.lblMode.Text = "n/a";
            // 
            // lblAltitude
            // 
            this.lblAltitude.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblAltitude.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblAltitude.Location = new System.Drawing.Point(203, 74);
            this.lblAltitude.Name = "lblAltitude";
            this.lblAltitude.Size = new System.Drawing.Size(64, 14);
            this.lblAltitude.Text = "n/a";
            // 
            // lblHeading
            // 
            this.lblHeading.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblHeading.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblHeading.Location = new System.Drawing.Point(128, 74);
            this.lblHeading.Name = "lblHeading";
            this.lblHeading.Size = new System.Drawing.Size(64, 14);
            this.lblHeading.Text = "n/a";
            // 
            // lblSpeed
            // 
            this.lblSpeed.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblSpeed.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblSpeed.Location = new System.Drawing.Point(57, 74);
            this.lblSpeed.Name = "lblSpeed";
            this.lblSpeed.Size = new System.Drawing.Size(64, 14);
            this.lblSpeed.Text = "n/a";
            // 
            // lblLongitude
            // 
            this.lblLongitude.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblLongitude.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblLongitude.Location = new System.Drawing.Point(113, 42);
            this.lblLongitude.Name = "lblLongitude";
            this.lblLongitude.Size = new System.Drawing.Size(154, 14);
            this.lblLongitude.Text = "n/a";
            // 
            // lblLatitude
            // 
            this.lblLatitude.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblLatitude.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblLatitude.Location = new System.Drawing.Point(113, 26);
            this.lblLatitude.Name = "lblLatitude";
            this.lblLatitude.Size = new System.Drawing.Size(154, 14);
            this.lblLatitude.Text = "n/a";
            // 
            // label27
            // 
            this.label27.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label27.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label27.Location = new System.Drawing.Point(54, 128);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(141, 20);
            this.label27.Text = "Satellites Used in Fix:";
            // 
            // label22
            // 
            this.label22.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label22.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label22.Location = new System.Drawing.Point(203, 93);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(64, 20);
            this.label22.Text = "Fix:";
            // 
            // label23
            // 
            this.label23.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label23.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label23.Location = new System.Drawing.Point(127, 93);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(64, 20);
            this.label23.Text = "PDOP:";
            // 
            // label24
            // 
            this.label24.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label24.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label24.Location = new System.Drawing.Point(54, 93);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(54, 20);
            this.label24.Text = "Mode:";
            // 
            // label21
            // 
            this.label21.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label21.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label21.Location = new System.Drawing.Point(203, 58);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(64, 13);
            this.label21.Text = "Elevation:";
            // 
            // label20
            // 
            this.label20.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label20.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label20.Location = new System.Drawing.Point(127, 58);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(64, 13);
            this.label20.Text = "Heading:";
            // 
            // label19
            // 
            this.label19.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label19.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label19.Location = new System.Drawing.Point(54, 58);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(53, 18);
            this.label19.Text = "Speed:";
            // 
            // label18
            // 
            this.label18.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label18.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label18.Location = new System.Drawing.Point(54, 42);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(60, 13);
            this.label18.Text = "Longitude:";
            // 
            // label17
            // 
            this.label17.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label17.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label17.Location = new System.Drawing.Point(54, 26);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(54, 14);
            this.label17.Text = "Latitude:";
            // 
            // pnlGpsNmea
            // 
            this.pnlGpsNmea.Controls.Add(this.cboFilter);
            this.pnlGpsNmea.Controls.Add(this.listViewNmea);
            this.pnlGpsNmea.Controls.Add(this.button_Clear);
            this.pnlGpsNmea.Controls.Add(this.button_Freeze);
            this.pnlGpsNmea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGpsNmea.Location = new System.Drawing.Point(0, 0);
            this.pnlGpsNmea.Name = "pnlGpsNmea";
            this.pnlGpsNmea.Size = new System.Drawing.Size(320, 185);
            // 
            // cboFilter
            // 
            this.cboFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFilter.Items.Add("All");
            this.cboFilter.Items.Add("GGA");
            this.cboFilter.Items.Add("GLL");
            this.cboFilter.Items.Add("GSA");
            this.cboFilter.Items.Add("GSV");
            this.cboFilter.Items.Add("RMC");
            this.cboFilter.Items.Add("VTG");
            this.cboFilter.Items.Add("ZDA");
            this.cboFilter.Location = new System.Drawing.Point(236, 39);
            this.cboFilter.Name = "cboFilter";
            this.cboFilter.Size = new System.Drawing.Size(80, 22);
            this.cboFilter.TabIndex = 0;
            this.cboFilter.SelectedIndexChanged += new System.EventHandler(this.FilterSelectedIndexChanged);
            // 
            // listViewNmea
            // 
            this.listViewNmea.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listViewNmea.Columns.Add(this.columnHeader1);
            this.listViewNmea.FullRowSelect = true;
            this.listViewNmea.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewNmea.Location = new System.Drawing.Point(5, 3);
            this.listViewNmea.Name = "listViewNmea";
            this.listViewNmea.Size = new System.Drawing.Size(225, 163);
            this.listViewNmea.TabIndex = 5;
            this.listViewNmea.TabStop = false;
            this.listViewNmea.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "GPS String";
            this.columnHeader1.Width = 215;
            // 
            // button_Clear
            // 
            this.button_Clear.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.button_Clear.Location = new System.Drawing.Point(236, 99);
            this.button_Clear.Name = "button_Clear";
            this.button_Clear.Size = new System.Drawing.Size(80, 20);
            this.button_Clear.TabIndex = 2;
            this.button_Clear.Text = "Clear";
            this.button_Clear.Click += new System.EventHandler(this.ClearClick);
            // 
            // button_Freeze
            // 
            this.button_Freeze.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.button_Freeze.Location = new System.Drawing.Point(236, 69);
            this.button_Freeze.Name = "button_Freeze";
            this.button_Freeze.Size = new System.Drawing.Size(80, 20);
            this.button_Freeze.TabIndex = 1;
            this.button_Freeze.Text = "Freeze";
            this.button_Freeze.Click += new System.EventHandler(this.FreezeClick);
            // 
            // pnlSatellites
            // 
            this.pnlSatellites.Controls.Add(this.pnlPlotLegend);
            this.pnlSatellites.Controls.Add(this.picSkyPlot);
            this.pnlSatellites.Controls.Add(this.sat12);
            this.pnlSatellites.Controls.Add(this.sat11);
            this.pnlSatellites.Controls.Add(this.sat10);
            this.pnlSatellites.Controls.Add(this.sat09);
            this.pnlSatellites.Controls.Add(this.sat08);
            this.pnlSatellites.Controls.Add(this.sat07);
            this.pnlSatellites.Controls.Add(this.sat06);
            this.pnlSatellites.Controls.Add(this.sat05);
            this.pnlSatellites.Controls.Add(this.sat04);
            this.pnlSatellites.Controls.Add(this.sat03);
            this.pnlSatellites.Controls.Add(this.sat02);
            this.pnlSatellites.Controls.Add(this.sat01);
            this.pnlSatellites.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSatellites.Location = new System.Drawing.Point(0, 0);
            this.pnlSatellites.Name = "pnlSatellites";
            this.pnlSatellites.Size = new System.Drawing.Size(320, 185);
            // 
            // pnlPlotLegend
            // 
            this.pnlPlotLegend.Controls.Add(this.label25);
            this.pnlPlotLegend.Controls.Add(this.pictureBox1);
            this.pnlPlotLegend.Controls.Add(this.pictureBox2);
            this.pnlPlotLegend.Controls.Add(this.pictureBox3);
            this.pnlPlotLegend.Controls.Add(this.label14);
            this.pnlPlotLegend.Controls.Add(this.label16);
            this.pnlPlotLegend.Location = new System.Drawing.Point(9, 166);
            this.pnlPlotLegend.Name = "pnlPlotLegend";
            this.pnlPlotLegend.Size = new System.Drawing.Size(170, 18);
            // 
            // label25
            // 
            this.label25.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label25.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label25.Location = new System.Drawing.Point(108, 1);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(54, 15);
            this.label25.Text = "Inactive";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pictureBox1.BackColor = System.Drawing.Color.PaleGreen;
            this.pictureBox1.Location = new System.Drawing.Point(4, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(12, 12);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pictureBox2.BackColor = System.Drawing.Color.CornflowerBlue;
            this.pictureBox2.Location = new System.Drawing.Point(52, 3);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(12, 12);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pictureBox3.BackColor = System.Drawing.Color.Red;
            this.pictureBox3.Location = new System.Drawing.Point(96, 3);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(12, 12);
            // 
            // label14
            // 
            this.label14.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label14.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label14.Location = new System.Drawing.Point(16, 1);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(42, 15);
            this.label14.Text = "Active";
            // 
            // label16
            // 
            this.label16.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label16.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label16.Location = new System.Drawing.Point(64, 1);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(39, 15);
            this.label16.Text = "SBAS";
            // 
            // picSkyPlot
            // 
            this.picSkyPlot.Location = new System.Drawing.Point(3, 3);
            this.picSkyPlot.Name = "picSkyPlot";
            this.picSkyPlot.Size = new System.Drawing.Size(176, 161);
            this.picSkyPlot.TabIndex = 69;
            this.picSkyPlot.TabStop = false;
            this.picSkyPlot.Paint += new System.Windows.Forms.PaintEventHandler(this.SkyPlotPaint);
            // 
            // sat12
            // 
            this.sat12.Location = new System.Drawing.Point(184, 148);
            this.sat12.Name = "sat12";
            this.sat12.Size = new System.Drawing.Size(134, 14);
            this.sat12.TabIndex = 62;
            this.sat12.TabStop = false;
            // 
            // sat11
            // 
            this.sat11.Location = new System.Drawing.Point(184, 135);
            this.sat11.Name = "sat11";
            this.sat11.Size = new System.Drawing.Size(134, 14);
            this.sat11.TabIndex = 61;
            this.sat11.TabStop = false;
            // 
            // sat10
            // 
            this.sat10.Location = new System.Drawing.Point(184, 122);
            this.sat10.Name = "sat10";
            this.sat10.Size = new System.Drawing.Size(134, 14);
            this.sat10.TabIndex = 60;
            this.sat10.TabStop = false;
            // 
            // sat09
            // 
            this.sat09.Location = new System.Drawing.Point(184, 109);
            this.sat09.Name = "sat09";
            this.sat09.Size = new System.Drawing.Size(134, 14);
            this.sat09.TabIndex = 59;
            this.sat09.TabStop = false;
            // 
            // sat08
            // 
            this.sat08.Location = new System.Drawing.Point(184, 96);
            this.sat08.Name = "sat08";
            this.sat08.Size = new System.Drawing.Size(134, 14);
            this.sat08.TabIndex = 58;
            this.sat08.TabStop = false;
            // 
            // sat07
            // 
            this.sat07.Location = new System.Drawing.Point(184, 83);
            this.sat07.Name = "sat07";
            this.sat07.Size = new System.Drawing.Size(134, 14);
            this.sat07.TabIndex = 57;
            this.sat07.TabStop = false;
            // 
            // sat06
            // 
            this.sat06.Location = new System.Drawing.Point(184, 70);
            this.sat06.Name = "sat06";
            this.sat06.Size = new System.Drawing.Size(134, 14);
            this.sat06.TabIndex = 56;
            this.sat06.TabStop = false;
            // 
            // sat05
            // 
            this.sat05.Location = new System.Drawing.Point(184, 57);
            this.sat05.Name = "sat05";
            this.sat05.Size = new System.Drawing.Size(134, 14);
            this.sat05.TabIndex = 55;
            this.sat05.TabStop = false;
            // 
            // sat04
            // 
            this.sat04.Location = new System.Drawing.Point(184, 44);
            this.sat04.Name = "sat04";
            this.sat04.Size = new System.Drawing.Size(134, 14);
            this.sat04.TabIndex = 54;
            this.sat04.TabStop = false;
            // 
            // sat03
            // 
            this.sat03.Location = new System.Drawing.Point(184, 31);
            this.sat03.Name = "sat03";
            this.sat03.Size = new System.Drawing.Size(134, 14);
            this.sat03.TabIndex = 53;
            this.sat03.TabStop = false;
            // 
            // sat02
            // 
            this.sat02.Location = new System.Drawing.Point(184, 18);
            this.sat02.Name = "sat02";
            this.sat02.Size = new System.Drawing.Size(134, 14);
            this.sat02.TabIndex = 52;
            this.sat02.TabStop = false;
            // 
            // sat01
            // 
            this.sat01.Location = new System.Drawing.Point(184, 5);
            this.sat01.Name = "sat01";
            this.sat01.Size = new System.Drawing.Size(134, 14);
            this.sat01.TabIndex = 51;
            this.sat01.TabStop = false;
            // 
            // toolbarGps
            // 
            this.toolbarGps.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("toolbarGps.BackgroundImage")));
            this.toolbarGps.Items.Add(this.ToolbarItem22);
            this.toolbarGps.Items.Add(this.ToolbarItem33);
            this.toolbarGps.Items.Add(this.ToolbarItem4);
            this.toolbarGps.Items.Add(this.ToolbarItem5);
            this.toolbarGps.Items.Add(this.ToolbarItem6);
            this.toolbarGps.Location = new System.Drawing.Point(0, 133);
            this.toolbarGps.Name = "toolbarGps";
            this.toolbarGps.SelectBeforeScrolling = false;
            this.toolbarGps.SelectedIndex = -1;
            this.toolbarGps.Size = new System.Drawing.Size(320, 52);
            this.toolbarGps.TabIndex = 0;
            this.toolbarGps.TouchSensitivity = 10;
            this.toolbarGps.Visible = false;
            this.toolbarGps.ItemEntered += new System.EventHandler(this.ToolbarGpsClick);
            // 
            // ToolbarItem22
            // 
            this.ToolbarItem22.AutoTransparent = true;
            this.ToolbarItem22.BackColor = System.Drawing.Color.Transparent;
            this.ToolbarItem22.CustomSize = new System.Drawing.Size(75, 52);
            this.ToolbarItem22.FocusedColor = System.Drawing.Color.Transparent;
            this.ToolbarItem22.ImageAlignment = Resco.Controls.CommonControls.Alignment.Top;
            this.ToolbarItem22.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("ToolbarItem22.ImagePressed")));
            this.ToolbarItem22.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.ToolbarItem22.Name = "ToolbarItem22";
            this.ToolbarItem22.Text = "Deactivate";
            this.ToolbarItem22.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomLeft;
            this.ToolbarItem22.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Toggle;
            // 
            // ToolbarItem33
            // 
            this.ToolbarItem33.AutoTransparent = true;
            this.ToolbarItem33.BackColor = System.Drawing.Color.Transparent;
            this.ToolbarItem33.CustomSize = new System.Drawing.Size(75, 52);
            this.ToolbarItem33.FocusedColor = System.Drawing.Color.Transparent;
            this.ToolbarItem33.ImageAlignment = Resco.Controls.CommonControls.Alignment.Top;
            this.ToolbarItem33.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("ToolbarItem33.ImageDefault")));
            this.ToolbarItem33.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("ToolbarItem33.ImagePressed")));
            this.ToolbarItem33.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.ToolbarItem33.Name = "ToolbarItem33";
            this.ToolbarItem33.Text = "Setup";
            this.ToolbarItem33.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomLeft;
            this.ToolbarItem33.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Toggle;
            // 
            // ToolbarItem4
            // 
            this.ToolbarItem4.AutoTransparent = true;
            this.ToolbarItem4.BackColor = System.Drawing.Color.Transparent;
            this.ToolbarItem4.CustomSize = new System.Drawing.Size(75, 52);
            this.ToolbarItem4.FocusedColor = System.Drawing.Color.Transparent;
            this.ToolbarItem4.ImageAlignment = Resco.Controls.CommonControls.Alignment.Top;
            this.ToolbarItem4.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("ToolbarItem4.ImageDefault")));
            this.ToolbarItem4.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("ToolbarItem4.ImagePressed")));
            this.ToolbarItem4.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.ToolbarItem4.Name = "ToolbarItem4";
            this.ToolbarItem4.Text = "Position";
            this.ToolbarItem4.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomLeft;
            this.ToolbarItem4.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Toggle;
            // 
            // ToolbarItem5
            // 
            this.ToolbarItem5.AutoTransparent = true;
            this.ToolbarItem5.BackColor = System.Drawing.Color.Transparent;
            this.ToolbarItem5.CustomSize = new System.Drawing.Size(75, 52);
            this.ToolbarItem5.FocusedColor = System.Drawing.Color.Transparent;
            this.ToolbarItem5.ImageAlignment = Resco.Controls.CommonControls.Alignment.Top;
            this.ToolbarItem5.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("ToolbarItem5.ImageDefault")));
            this.ToolbarItem5.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("ToolbarItem5.ImagePressed")));
            this.ToolbarItem5.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.ToolbarItem5.Name = "ToolbarItem5";
            this.ToolbarItem5.Text = "Signal/Sky";
            this.ToolbarItem5.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomLeft;
            this.ToolbarItem5.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Toggle;
            // 
            // ToolbarItem6
            // 
            this.ToolbarItem6.AutoTransparent = true;
            this.ToolbarItem6.BackColor = System.Drawing.Color.Transparent;
            this.ToolbarItem6.CustomSize = new System.Drawing.Size(75, 52);
            this.ToolbarItem6.FocusedColor = System.Drawing.Color.Transparent;
            this.ToolbarItem6.ImageAlignment = Resco.Controls.CommonControls.Alignment.Top;
            this.ToolbarItem6.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("ToolbarItem6.ImageDefault")));
            this.ToolbarItem6.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("ToolbarItem6.ImagePressed")));
            this.ToolbarItem6.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.ToolbarItem6.Name = "ToolbarItem6";
            this.ToolbarItem6.Text = "NMEA";
            this.ToolbarItem6.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomLeft;
            this.ToolbarItem6.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Toggle;
            // 
            // pnlSetup
            // 
            this.pnlSetup.Controls.Add(this.button_TestGps);
            this.pnlSetup.Controls.Add(this.button_SaveGpsSettings);
            this.pnlSetup.Controls.Add(this.comboBox_StopBits);
            this.pnlSetup.Controls.Add(this.comboBox_DataBits);
            this.pnlSetup.Controls.Add(this.comboBox_Parity);
            this.pnlSetup.Controls.Add(this.comboBox_Baud);
            this.pnlSetup.Controls.Add(this.comboBox_Port);
            this.pnlSetup.Controls.Add(this.label7);
            this.pnlSetup.Controls.Add(this.label8);
            this.pnlSetup.Controls.Add(this.label9);
            this.pnlSetup.Controls.Add(this.label10);
            this.pnlSetup.Controls.Add(this.label11);
            this.pnlSetup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSetup.Location = new System.Drawing.Point(0, 0);
            this.pnlSetup.Name = "pnlSetup";
            this.pnlSetup.Size = new System.Drawing.Size(320, 185);
            // 
            // button_TestGps
            // 
            this.button_TestGps.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.button_TestGps.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.button_TestGps.Location = new System.Drawing.Point(192, 65);
            this.button_TestGps.Name = "button_TestGps";
            this.button_TestGps.Size = new System.Drawing.Size(72, 20);
            this.button_TestGps.TabIndex = 5;
            this.button_TestGps.Text = "Test Settings";
            this.button_TestGps.Click += new System.EventHandler(this.TestGpsConnectionClick);
            // 
            // button_SaveGpsSettings
            // 
            this.button_SaveGpsSettings.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.button_SaveGpsSettings.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.button_SaveGpsSettings.Location = new System.Drawing.Point(192, 93);
            this.button_SaveGpsSettings.Name = "button_SaveGpsSettings";
            this.button_SaveGpsSettings.Size = new System.Drawing.Size(72, 20);
            this.button_SaveGpsSettings.TabIndex = 6;
            this.button_SaveGpsSettings.Text = "Save Settings";
            this.button_SaveGpsSettings.Click += new System.EventHandler(this.button_SaveGpsSettings_Click);
            // 
            // comboBox_StopBits
            // 
            this.comboBox_StopBits.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBox_StopBits.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.comboBox_StopBits.Items.Add("One");
            this.comboBox_StopBits.Items.Add("OnePointFive");
            this.comboBox_StopBits.Items.Add("Two");
            this.comboBox_StopBits.Location = new System.Drawing.Point(117, 137);
            this.comboBox_StopBits.Name = "comboBox_StopBits";
            this.comboBox_StopBits.Size = new System.Drawing.Size(64, 20);
            this.comboBox_StopBits.TabIndex = 4;
            // 
            // comboBox_DataBits
            // 
            this.comboBox_DataBits.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBox_DataBits.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.comboBox_DataBits.Items.Add("7");
            this.comboBox_DataBits.Items.Add("8");
            this.comboBox_DataBits.Location = new System.Drawing.Point(117, 109);
            this.comboBox_DataBits.Name = "comboBox_DataBits";
            this.comboBox_DataBits.Size = new System.Drawing.Size(64, 20);
            this.comboBox_DataBits.TabIndex = 3;
            // 
            // comboBox_Parity
            // 
            this.comboBox_Parity.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBox_Parity.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.comboBox_Parity.Items.Add("None");
            this.comboBox_Parity.Items.Add("Odd");
            this.comboBox_Parity.Items.Add("Even");
            this.comboBox_Parity.Items.Add("Mark");
            this.comboBox_Parity.Items.Add("Space");
            this.comboBox_Parity.Location = new System.Drawing.Point(117, 81);
            this.comboBox_Parity.Name = "comboBox_Parity";
            this.comboBox_Parity.Size = new System.Drawing.Size(64, 20);
            this.comboBox_Parity.TabIndex = 2;
            // 
            // comboBox_Baud
            // 
            this.comboBox_Baud.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBox_Baud.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.comboBox_Baud.Items.Add("1200");
            this.comboBox_Baud.Items.Add("2400");
            this.comboBox_Baud.Items.Add("4800");
            this.comboBox_Baud.Items.Add("9600");
            this.comboBox_Baud.Items.Add("14400");
            this.comboBox_Baud.Items.Add("19200");
            this.comboBox_Baud.Items.Add("14400");
            this.comboBox_Baud.Items.Add("19200");
            this.comboBox_Baud.Items.Add("38400");
            this.comboBox_Baud.Items.Add("57600");
            this.comboBox_Baud.Items.Add("115200");
            this.comboBox_Baud.Location = new System.Drawing.Point(117, 53);
            this.comboBox_Baud.Name = "comboBox_Baud";
            this.comboBox_Baud.Size = new System.Drawing.Size(64, 20);
            this.comboBox_Baud.TabIndex = 1;
            // 
            // comboBox_Port
            // 
            this.comboBox_Port.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBox_Port.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.comboBox_Port.Items.Add("COM1:");
            this.comboBox_Port.Items.Add("COM2:");
            this.comboBox_Port.Items.Add("COM3:");
            this.comboBox_Port.Items.Add("COM4");
            this.comboBox_Port.Items.Add("COM5:");
            this.comboBox_Port.Items.Add("COM6:");
            this.comboBox_Port.Items.Add("COM7:");
            this.comboBox_Port.Items.Add("COM8:");
            this.comboBox_Port.Location = new System.Drawing.Point(117, 25);
            this.comboBox_Port.Name = "comboBox_Port";
            this.comboBox_Port.Size = new System.Drawing.Size(64, 20);
            this.comboBox_Port.TabIndex = 0;
            // 
            // label7
            // 
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label7.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label7.Location = new System.Drawing.Point(57, 140);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(58, 15);
            this.label7.Text = "Stop Bits:";
            // 
            // label8
            // 
            this.label8.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label8.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label8.Location = new System.Drawing.Point(57, 112);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(58, 15);
            this.label8.Text = "Data Bits:";
            // 
            // label9
            // 
            this.label9.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label9.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label9.Location = new System.Drawing.Point(57, 83);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(42, 15);
            this.label9.Text = "Parity:";
            // 
            // label10
            // 
            this.label10.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label10.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label10.Location = new System.Drawing.Point(57, 55);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(42, 15);
            this.label10.Text = "Baud:";
            // 
            // label11
            // 
            this.label11.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label11.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label11.Location = new System.Drawing.Point(57, 27);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(42, 15);
            this.label11.Text = "Port:";
            // 
            // pnlGps
            // 
            this.pnlGps.BackColor = System.Drawing.SystemColors.Control;
            this.pnlGps.Controls.Add(this.pnlSetup);
            this.pnlGps.Controls.Add(this.pnlPosition);
            this.pnlGps.Controls.Add(this.pnlSatellites);
            this.pnlGps.Controls.Add(this.pnlGpsNmea);
            this.pnlGps.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlGps.Location = new System.Drawing.Point(0, 0);
            this.pnlGps.Name = "pnlGps";
            this.pnlGps.Size = new System.Drawing.Size(320, 185);
            // 
            // pnlMenu
            // 
            this.pnlMenu.Controls.Add(this.toolbarMain);
            this.pnlMenu.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlMenu.Location = new System.Drawing.Point(0, 185);
            this.pnlMenu.Name = "pnlMenu";
            this.pnlMenu.Size = new System.Drawing.Size(320, 29);
            this.pnlMenu.Resize += new System.EventHandler(this.MenuPanelResize);
            // 
            // toolbarMain
            // 
            this.toolbarMain.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("toolbarMain.BackgroundImage")));
            this.toolbarMain.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolbarMain.EnableTouchScrolling = false;
            this.toolbarMain.Items.Add(this.toolbarItem1);
            this.toolbarMain.Items.Add(this.toolbarItem2);
            this.toolbarMain.Items.Add(this.toolbarItem3);
            this.toolbarMain.ItemsAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
            this.toolbarMain.Location = new System.Drawing.Point(0, 0);
            this.toolbarMain.Name = "toolbarMain";
            this.toolbarMain.SelectedIndex = -1;
            this.toolbarMain.Size = new System.Drawing.Size(320, 29);
            this.toolbarMain.TabIndex = 13;
            this.toolbarMain.TabStop = false;
            this.toolbarMain.TouchSensitivity = 10;
            this.toolbarMain.ItemEntered += new System.EventHandler(this.MainToolbarClick);
            // 
            // toolbarItem1
            // 
            this.toolbarItem1.CustomSize = new System.Drawing.Size(0, 0);
            this.toolbarItem1.FocusedColor = System.Drawing.Color.Transparent;
            this.toolbarItem1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.toolbarItem1.ForeColor = System.Drawing.Color.White;
            this.toolbarItem1.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImageDefault")));
            this.toolbarItem1.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImagePressed")));
            this.toolbarItem1.Name = "toolbarItem1";
            this.toolbarItem1.Text = "Menu";
            this.toolbarItem1.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Toggle;
            // 
            // toolbarItem2
            // 
            this.toolbarItem2.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem2.CustomSize = new System.Drawing.Size(75, 29);
            this.toolbarItem2.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.toolbarItem2.Name = "toolbarItem2";
            this.toolbarItem2.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Default;
            // 
            // toolbarItem3
            // 
            this.toolbarItem3.CustomSize = new System.Drawing.Size(0, 0);
            this.toolbarItem3.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImageDefault")));
            this.toolbarItem3.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImagePressed")));
            this.toolbarItem3.Name = "toolbarItem3";
            this.toolbarItem3.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Toggle;
            // 
            // GpsScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(320, 214);
            this.ControlBox = false;
            this.Controls.Add(this.toolbarGps);
            this.Controls.Add(this.pnlMenu);
            this.Controls.Add(this.pnlGps);
            this.MinimizeBox = false;
            this.Name = "GpsScreen";
            this.Text = "FRS Field Layout";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.GpsScreenClosing);
            this.Resize += new System.EventHandler(this.GpsScreen_Resize);
            this.pnlPosition.ResumeLayout(false);
            this.pnlGpsNmea.ResumeLayout(false);
            this.pnlSatellites.ResumeLayout(false);
            this.pnlPlotLegend.ResumeLayout(false);
            this.pnlSetup.ResumeLayout(false);
            this.pnlGps.ResumeLayout(false);
            this.pnlMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlPosition;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Panel pnlGpsNmea;
        private System.Windows.Forms.ListView listViewNmea;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Button button_Clear;
        private System.Windows.Forms.Button button_Freeze;
        private System.Windows.Forms.Panel pnlSatellites;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel pnlSetup;
        private System.Windows.Forms.Button button_TestGps;
        private System.Windows.Forms.Button button_SaveGpsSettings;
        private System.Windows.Forms.ComboBox comboBox_StopBits;
        private System.Windows.Forms.ComboBox comboBox_DataBits;
        private System.Windows.Forms.ComboBox comboBox_Parity;
        private System.Windows.Forms.ComboBox comboBox_Baud;
        private System.Windows.Forms.ComboBox comboBox_Port;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Panel pnlGps;
        private System.Windows.Forms.Panel pnlMenu;
        private System.Windows.Forms.ComboBox cboFilter;
        private System.Windows.Forms.Label lblLatitude;
        private System.Windows.Forms.Label lblLongitude;
        private System.Windows.Forms.Label lblSpeed;
        private System.Windows.Forms.Label lblHeading;
        private System.Windows.Forms.Label lblMode;
        private System.Windows.Forms.Label lblAltitude;
        private System.Windows.Forms.Label lblPdop;
        private System.Windows.Forms.Label lblFix;
        private System.Windows.Forms.Label lblSv;
        private System.Windows.Forms.Label lblSatList;
        private SatelliteSignalControl sat12;
        private SatelliteSignalControl sat11;
        private SatelliteSignalControl sat10;
        private SatelliteSignalControl sat09;
        private SatelliteSignalControl sat08;
        private SatelliteSignalControl sat07;
        private SatelliteSignalControl sat06;
        private SatelliteSignalControl sat05;
        private SatelliteSignalControl sat04;
        private SatelliteSignalControl sat03;
        private SatelliteSignalControl sat02;
        private SatelliteSignalControl sat01;
        private ToolbarControl toolbarGps;
        private ToolbarItem ToolbarItem22;
        private ToolbarItem ToolbarItem33;
        private ToolbarItem ToolbarItem4;
        private ToolbarItem ToolbarItem5;
        private ToolbarItem ToolbarItem6;
        private ToolbarItem btnGpsOnOff;
        private ToolbarItem btnSetup;
        private ToolbarItem btnPosition;
        private ToolbarItem btnSkySignal;
        private ToolbarItem btnNmea;
        private DoubleBufferedPanel picSkyPlot;
        private ToolbarControl toolbarMain;
        private ToolbarItem toolbarItem1;
        private ToolbarItem toolbarItem2;
        private ToolbarItem toolbarItem3;
        private System.Windows.Forms.Panel pnlPlotLegend;
    }
}
