namespace Velviza.Frs.FieldLayout.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlTypes;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Windows.Forms;
    using Velviza.Frs.Database;
    using Velviza.Frs.Database.Data;
    using Velviza.Frs.Database.Exceptions;
    using Microsoft.WindowsCE.Forms;
    using ScreenOrientation = Microsoft.WindowsCE.Forms.ScreenOrientation;
    using Resco.Controls.CommonControls;
    using Resco.Controls.DetailView;
    using Resco.Controls.NumericUpDown;

    /// <summary>
    /// The map details screen.
    /// </summary>
    public partial class MapDetailsScreen : Form
    {
        #region General

        private System.ComponentModel.IContainer components;
        private Resco.Controls.DetailView.DetailView mapDetailsView;
        private Resco.Controls.CommonControls.ToolbarControl toolbarControl;
        private System.Windows.Forms.Panel pnlMapDetails;
        private Resco.Controls.DetailView.ItemTextBox txtName;
        private Resco.Controls.DetailView.ItemTextBox txtDescription;
        private Resco.Controls.DetailView.ItemNumeric numRanges;
        private Resco.Controls.DetailView.ItemNumeric numRows;
        private Resco.Controls.DetailView.ItemNumeric numPlotDepth;
        private Resco.Controls.DetailView.ItemNumeric numPlotWidth;
        private Resco.Controls.DetailView.ItemNumeric numAlleyDepth;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem1;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem2;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem3;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem4;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem5;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The initialize component.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                    new System.ComponentModel.ComponentResourceManager(typeof(MapDetailsScreen));
            this.mapDetailsView = new Resco.Controls.DetailView.DetailView();
            this.txtName = new Resco.Controls.DetailView.ItemTextBox();
            this.txtDescription = new Resco.Controls.DetailView.ItemTextBox();
            this.numRanges = new Resco.Controls.DetailView.ItemNumeric();
            this.numRows = new Resco.Controls.DetailView.ItemNumeric();
            this.numPlotDepth = new Resco.Controls.DetailView.ItemNumeric();
            this.numPlotWidth = new Resco.Controls.DetailView.ItemNumeric();
            this.numAlleyDepth = new Resco.Controls.DetailView.ItemNumeric();
            this.toolbarControl = new Resco.Controls.CommonControls.ToolbarControl();
            this.toolbarItem1 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem2 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem3 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem4 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem5 = new Resco.Controls.CommonControls.ToolbarItem();
            this.pnlMapDetails = new System.Windows.Forms.Panel();
            this.pnlMapDetails.SuspendLayout();
            this.SuspendLayout();
            //
            // mapDetailsView
            //
            this.mapDetailsView.AutoScroll = true;
            this.mapDetailsView.BackColor = SystemColors.Window;
            this.mapDetailsView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mapDetailsView.Items.Add(this.txtName);
            this.mapDetailsView.Items.Add(this.txtDescription);
            this.mapDetailsView.Items.Add(this.numRanges);
            this.mapDetailsView.Items.Add(this.numRows);
            this.mapDetailsView.Items.Add(this.numPlotDepth);
            this.mapDetailsView.Items.Add(this.numPlotWidth);
            this.mapDetailsView.Items.Add(this.numAlleyDepth);
            this.mapDetailsView.KeyNavigation = true;
            this.mapDetailsView.LabelWidth = 0;
            this.mapDetailsView.Location = new Point(0, 0);
            this.mapDetailsView.Name = "mapDetailsView";
            this.mapDetailsView.ScrollbarWidth = 0;
            this.mapDetailsView.SeparatorWidth = 2;
            this.mapDetailsView.Size = new Size(240, 265);
            this.mapDetailsView.TabIndex = 0;
            this.mapDetailsView.TabStop = false;
            this.mapDetailsView.Resize += new EventHandler(this.DetailsResize);
            //
            // txtName
            //
            this.txtName.AutoHeight = true;
            this.txtName.DataMember = "Name";
            this.txtName.Height = 21;
            this.txtName.Label = "Name:";
            this.txtName.LabelFont = new Font("Tahoma", 9F, FontStyle.Bold);
            this.txtName.LabelWidth = 85;
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtName.Text = "Name goes here";
            this.txtName.TextFont = new Font("Tahoma", 9F, FontStyle.Regular);
            //
            // txtDescription
            //
            this.txtDescription.AutoHeight = true;
            this.txtDescription.DataMember = "Description";
            this.txtDescription.Height = 21;
            this.txtDescription.Label = "Description:";
            this.txtDescription.LabelFont = new Font("Tahoma", 9F, FontStyle.Bold);
            this.txtDescription.LabelWidth = 85;
            this.txtDescription.MaxLength = 200;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDescription.Text = "Description goes here";
            this.txtDescription.TextFont = new Font("Tahoma", 9F, FontStyle.Regular);
            //
            // numRanges
            //
            this.numRanges.Height = 26;
            this.numRanges.ItemWidth = 180;
            this.numRanges.Label = "Ranges:";
            this.numRanges.LabelFont = new Font("Tahoma", 9F, FontStyle.Bold);
            this.numRanges.LabelWidth = 85;
            this.numRanges.Maximum = 100000M;
            this.numRanges.Minimum = 1M;
            this.numRanges.Name = "numRanges";
            this.numRanges.NumericValue = 10M;
            this.numRanges.TextFont = new Font("Tahoma", 9F, FontStyle.Regular);
            this.numRanges.UpDownAlign = UpDownAlignment.Left;
            this.numRanges.UpDownWidth = 16;
            //
            // numRows
            //
            this.numRows.Height = 26;
            this.numRows.ItemWidth = 180;
            this.numRows.Label = "Rows:";
            this.numRows.LabelFont = new Font("Tahoma", 9F, FontStyle.Bold);
            this.numRows.LabelWidth = 85;
            this.numRows.Maximum = 100000M;
            this.numRows.Minimum = 1M;
            this.numRows.Name = "numRows";
            this.numRows.NumericValue = 10M;
            this.numRows.TextFont = new Font("Tahoma", 9F, FontStyle.Regular);
            this.numRows.UpDownAlign = UpDownAlignment.Left;
            this.numRows.UpDownWidth = 16;
            //
            // numPlotDepth
            //
            this.numPlotDepth.DecimalPlaces = 2;
            this.numPlotDepth.DisplayFormat = "{0:0.##} ft";
            this.numPlotDepth.Height = 26;
            this.numPlotDepth.ItemWidth = 180;
            this.numPlotDepth.Label = "Plot Depth:";
            this.numPlotDepth.LabelFont = new Font("Tahoma", 9F, FontStyle.Bold);
            this.numPlotDepth.LabelWidth = 80;
            this.numPlotDepth.Minimum = 0.01M;
            this.numPlotDepth.Name = "numPlotDepth";
            this.numPlotDepth.NumericValue = 10M;
            this.numPlotDepth.TextFont = new Font("Tahoma", 9F, FontStyle.Regular);
            this.numPlotDepth.UpDownAlign = UpDownAlignment.Left;
            this.numPlotDepth.UpDownWidth = 16;
            //
            // numPlotWidth
            //
            this.numPlotWidth.DecimalPlaces = 2;
            this.numPlotWidth.DisplayFormat = "{0:0.##} ft";
            this.numPlotWidth.Height = 26;
            this.numPlotWidth.ItemWidth = 180;
            this.numPlotWidth.Label = "Plot Width:";
            this.numPlotWidth.LabelFont = new Font("Tahoma", 9F, FontStyle.Bold);
            this.numPlotWidth.LabelWidth = 80;
            this.numPlotWidth.Maximum = 1000M;
            this.numPlotWidth.Minimum = 0.01M;
            this.numPlotWidth.Name = "numPlotWidth";
            this.numPlotWidth.NumericValue = 10M;
            this.numPlotWidth.TextFont = new Font("Tahoma", 9F, FontStyle.Regular);
            this.numPlotWidth.UpDownAlign = UpDownAlignment.Left;
            this.numPlotWidth.UpDownWidth = 16;
            //
            // numAlleyDepth
            //
            this.numAlleyDepth.DecimalPlaces = 2;
            this.numAlleyDepth.DisplayFormat = "{0:0.##} ft";
            this.numAlleyDepth.Height = 26;
            this.numAlleyDepth.ItemWidth = 180;
            this.numAlleyDepth.Label = "Alley Depth:";
            this.numAlleyDepth.LabelFont = new Font("Tahoma", 9F, FontStyle.Bold);
            this.numAlleyDepth.LabelWidth = 85;
            this.numAlleyDepth.Name = "numAlleyDepth";
            this.numAlleyDepth.TextFont = new Font("Tahoma", 9F, FontStyle.Regular);
            this.numAlleyDepth.UpDownAlign = UpDownAlignment.Left;
            this.numAlleyDepth.UpDownWidth = 16;
            //
            // toolbarControl
            //
            this.toolbarControl.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("toolbarControl.BackgroundImage")));
            this.toolbarControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolbarControl.EnableTouchScrolling = false;
            this.toolbarControl.Items.Add(this.toolbarItem1);
            this.toolbarControl.Items.Add(this.toolbarItem2);
            this.toolbarControl.Items.Add(this.toolbarItem3);
            this.toolbarControl.Items.Add(this.toolbarItem4);
            this.toolbarControl.Items.Add(this.toolbarItem5);
            this.toolbarControl.ItemsAlignment = Resco.Controls.CommonControls.Alignment.Right;
            this.toolbarControl.Location = new Point(0, 265);
            this.toolbarControl.Name = "toolbarControl";
            this.toolbarControl.SelectedIndex = -1;
            this.toolbarControl.Size = new Size(240, 29);
            this.toolbarControl.TabIndex = 13;
            this.toolbarControl.TouchSensitivity = 10;
            this.toolbarControl.ItemEntered += new EventHandler(this.ToolbarClick);
            //
            // toolbarItem1
            //
            this.toolbarItem1.CustomSize = new Size(0, 0);
            this.toolbarItem1.FocusedColor = Color.Transparent;
            this.toolbarItem1.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.toolbarItem1.ForeColor = Color.White;
            this.toolbarItem1.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImageDefault")));
            this.toolbarItem1.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImagePressed")));
            this.toolbarItem1.Name = "toolbarItem1";
            this.toolbarItem1.Text = "Save";
            this.toolbarItem1.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.State;
            //
            // toolbarItem2
            //
            this.toolbarItem2.BackColor = Color.Transparent;
            this.toolbarItem2.CustomSize = new Size(15, 29);
            this.toolbarItem2.FocusedColor = Color.Transparent;
            this.toolbarItem2.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.None;
            this.toolbarItem2.Name = "toolbarItem2";
            this.toolbarItem2.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Normal;
            //
            // toolbarItem3
            //
            this.toolbarItem3.CustomSize = new Size(0, 0);
            this.toolbarItem3.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImageDefault")));
            this.toolbarItem3.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImagePressed")));
            this.toolbarItem3.Name = "toolbarItem3";
            this.toolbarItem3.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.State;
            //
            // toolbarItem4
            //
            this.toolbarItem4.BackColor = Color.Transparent;
            this.toolbarItem4.CustomSize = new Size(15, 29);
            this.toolbarItem4.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.None;
            this.toolbarItem4.Name = "toolbarItem4";
            this.toolbarItem4.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Normal;
            //
            // toolbarItem5
            //
            this.toolbarItem5.CustomSize = new Size(0, 0);
            this.toolbarItem5.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem5.ImageDefault")));
            this.toolbarItem5.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem5.ImagePressed")));
            this.toolbarItem5.Name = "toolbarItem5";
            this.toolbarItem5.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.State;
            //
            // pnlMapDetails
            //
            this.pnlMapDetails.Controls.Add(this.mapDetailsView);
            this.pnlMapDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMapDetails.Location = new Point(0, 0);
            this.pnlMapDetails.Name = "pnlMapDetails";
            this.pnlMapDetails.Size = new Size(240, 265);
            //
            // MapDetailsScreen
            //
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(240, 294);
            this.ControlBox = false;
            this.Controls.Add(this.pnlMapDetails);
            this.Controls.Add(this.toolbarControl);
            this.KeyPreview = true;
            this.Name = "MapDetailsScreen";
            this.Text = "FRS Field Layout";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
            this.KeyDown += new KeyEventHandler(this.MapDetails_KeyDown);
            this.pnlMapDetails.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region  Fields

        /// <summary>
        /// The close button index.
        /// </summary>
        private const int CloseButtonIndex = 4;

        /// <summary>
        /// The keyboard button index.
        /// </summary>
        private const int KeyboardButtonIndex = 2;

        /// <summary>
        /// The save button index.
        /// </summary>
        private const int SaveButtonIndex = 0;

        private readonly bool _addingNewMap;
        private readonly bool _inDemoMode;
        private readonly Map _map;
        private readonly List<string> _mapNames;
        private readonly char[] _invalidFilenameCharacters = new[]
                                                                 {
                                                                     '/', '\\', ':', '*', '~', '≤', '·', 'π', '(',
                                                                     ')', '+', '=', '&', '{', '}', '⅝', '⅞', '%', '@',
                                                                     '#', '$', '[', '≥', '⅜', '⅛', ']', '^', ',', ';',
                                                                     '?', '`', '\'', '÷', '!', '≠',
                                                                 };

        private ScreenOrientation _currentScreenOrientation;
        private MapDetailSettings _mapDetailSettings;
        private Size _previous;

        /// <summary>
        /// The templates loaded.
        /// </summary>
        private bool _templatesLoaded;

        /// <summary>
        /// The keyboard.
        /// </summary>
        private Velviza.FRS.FieldLayout.Keyboard.SoftKeyboard _softKeyboard;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MapDetailsScreen"/> class.
        /// </summary>
        public MapDetailsScreen()
            : this(
                new Map
                    {
                        MapSize = new MapSize(10, 10),
                        PlotDepth = UnitHelper.GetValueForDatabase(20, SystemData.Instance.CurrentUnits),
                        PlotWidth = UnitHelper.GetValueForDatabase(6, SystemData.Instance.CurrentUnits),
                        AlleyDepth = 2.5,
                        Name = "New Map",
                        Description = "New field map."
                    },
                addingNewMap: true)
        {
        }

        public MapDetailsScreen(Map map, bool addingNewMap)
        {
            this.InitializeComponent();
            this._previous = this.pnlMapDetails.Size;
            this.mapDetailsView.ItemGotFocus += this.MapDetailsViewItemGotFocus;
            this.mapDetailsView.ItemLostFocus += this.MapDetailsViewItemLostFocus;
            this._mapNames = new List<string>(MapDatabaseHelper.SystemDatabaseMapNames);
            this._map = map;
            this._addingNewMap = addingNewMap;
            this._inDemoMode = !ProductActivation.IsFieldLayoutActivated(SystemData.Instance.FieldLayoutRegistrationNumber, SystemData.Instance.FieldLayoutActivationCode);
            this.SetLabelsFromResource();
            this.SetNumberFormats();
            this.SetupUserInterfaceForMap();
            this.SubscribeEvents();
            this.SetMaximumDetailedValues();
            if (!this._addingNewMap)
            {
                this.LoadData();
            }
            else
            {
                this.LoadMapDetailSettings();
            }

            if (this._inDemoMode)
            {
                this._map.Name = FrsFieldLayout.GetResourceString("DemoMapName");
                this.txtName.Text = FrsFieldLayout.GetResourceString("DemoMapName");
                this.txtName.Enabled = false;
            }

            if (this._softKeyboard != null)
            {
                this.HideSip();
            }
        }
        #endregion

        #region  Public Properties

        /// <summary>
        /// Gets the map.
        /// </summary>
        public Map Map => this._map;

        /// <summary>
        /// Gets a value indicating whether map size changed.
        /// </summary>
        public bool MapSizeChanged { get; private set; }

        /// <summary>
        /// Gets a value indicating whether recalculate grid.
        /// </summary>
        public bool RecalculateGrid { get; private set; }

        /// <summary>
        /// Gets a value indicating whether reset right base point.
        /// </summary>
        public bool ResetRightBasePoint { get; private set; }

        #endregion

        #region  Events

        /// <summary>
        /// The map details view item lost focus.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void MapDetailsViewItemLostFocus(object sender, ItemEventArgs e)
        {
            if (this._softKeyboard != null && this._softKeyboard.KeyboardShowing
                && e.item.Equals(this.mapDetailsView.Items[this.mapDetailsView.Items.Count - 1]))
            {
                this._softKeyboard.HideKeyboard();
            }
        }

        /// <summary>
        /// The map details view item got focus.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void MapDetailsViewItemGotFocus(object sender, ItemEventArgs e)
        {
            if (this._softKeyboard != null && this._softKeyboard.KeyboardShowing)
            {
                this._softKeyboard.ShowKeyboard(e.item.Control, e.item.Label);
            }
        }

        #endregion

        #region  Methods

        #region  Formatting

        private void SetLabelsFromResource()
        {
            this.txtName.Label  = string.Format(CultureInfo.InvariantCulture, "{0}:", FrsFieldLayout.GetResourceString("NameLabel"));
            this.txtDescription.Label = string.Format(CultureInfo.InvariantCulture, "{0}:", FrsFieldLayout.GetResourceString("DescriptionLabel"));
            this.numRanges.Label = string.Format(CultureInfo.InvariantCulture, "{0}:", FrsFieldLayout.GetResourceString("RangesLabel"));
            this.numPlotDepth.Label = string.Format(CultureInfo.InvariantCulture, "{0}:", FrsFieldLayout.GetResourceString("RangeDepthLabel"));
            this.numRows.Label = string.Format(CultureInfo.InvariantCulture, "{0}:", FrsFieldLayout.GetResourceString("RowsLabel"));
            this.numPlotWidth.Label = string.Format(CultureInfo.InvariantCulture, "{0}:", FrsFieldLayout.GetResourceString("RowWidthLabel"));
            this.numAlleyDepth.Label = string.Format(CultureInfo.InvariantCulture, "{0}:", FrsFieldLayout.GetResourceString("AlleyDepthLabel"));
            this.toolbarControl.Items[SaveButtonIndex].Text = this._addingNewMap ? FrsFieldLayout.GetResourceString("CreateLabel") : FrsFieldLayout.GetResourceString("SaveLabel");
        }

        private void SetNumberFormats()
        {
            this.numPlotDepth.DisplayFormat = string.Format(CultureInfo.CurrentCulture, "{0} {1}", "{0:0.##}", UnitHelper.GetUnitAbbreviation(SystemData.Instance.CurrentUnits));
            this.numPlotWidth.DisplayFormat = string.Format(CultureInfo.CurrentCulture, "{0} {1}", "{0:0.##}", UnitHelper.GetUnitAbbreviation(SystemData.Instance.CurrentUnits));
            this.numAlleyDepth.DisplayFormat = string.Format(CultureInfo.CurrentCulture, "{0} {1}", "{0:0.##}", UnitHelper.GetUnitAbbreviation(SystemData.Instance.CurrentUnits));
        }

        private void SubscribeEvents()
        {
            this.txtName.Changed += this.HandleNameChanged;
            this.txtDescription.Changed += this.HandleDescriptionChanged;
        }

        private void SetMaximumDetailedValues()
        {
            this.numRanges.Maximum = 1000;
            this.numRows.Maximum = 1000;
            this.numPlotDepth.Maximum = 3000;
            this.numPlotWidth.Maximum = 100;
            this.numAlleyDepth.Maximum = 50;
        }

        #endregion

        #region Initialize Data from Database

        /// <summary>
        /// Load the data from the map instance passed into the constructor.
        /// </summary>
        private void LoadData()
        {
            this.txtName.Text = this._map.Name;
            this.txtDescription.Text = this._map.Description;
            try
            {
                this.numRanges.NumericValue = this._map.MapSize.RangesDeep;
                this.numRows.NumericValue = this._map.MapSize.RowsWide;
                decimal plotDepth = (decimal)UnitHelper.GetValueForFieldLayout((double)this._map.PlotDepth, SystemData.Instance.CurrentUnits);
                this.numPlotDepth.NumericValue = plotDepth > this.numPlotDepth.Maximum ? this.numPlotDepth.Maximum : plotDepth;
                decimal plotWidth = (decimal)UnitHelper.GetValueForFieldLayout((double)this._map.PlotWidth, SystemData.Instance.CurrentUnits);
                this.numPlotWidth.NumericValue = plotWidth > this.numPlotWidth.Maximum ? this.numPlotWidth.Maximum : plotWidth;
                decimal alleyDepth = (decimal)UnitHelper.GetValueForFieldLayout((double)this._map.AlleyDepth, SystemData.Instance.CurrentUnits);
                this.numAlleyDepth.NumericValue = alleyDepth > this.numAlleyDepth.Maximum ? this.numAlleyDepth.Maximum : alleyDepth;
            }
            catch (Exception exception)
            {
                FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("ValueNotWithinMinMaxRange"));
                Velviza.FRS.Logger.ErrorLogger.WriteErrorToLog("Not within range.", exception.Message, exception.StackTrace);
            }
        }

        /// <summary>
        /// Load the data from the directory and file location of the map's details settings file into memory.
        /// </summary>
        private void LoadMapDetailSettings()
        {
            if (!Directory.Exists(FrsFieldLayout.PlotLayoutApplicationDataDirectory))
            {
                Directory.CreateDirectory(FrsFieldLayout.PlotLayoutApplicationDataDirectory);
            }

            string path = Path.Combine(FrsFieldLayout.PlotLayoutApplicationDataDirectory, MapDetailSettingsFile);
            if (File.Exists(path))
            {
                this._mapDetailSettings = MapDetailSettings.Deserialize(path);
            }

            if (this._mapDetailSettings == null)
            {
                this._mapDetailSettings = MapDetailSettings.DefaultSettings;
                this._mapDetailSettings.FilePath = path;
                MapDetailSettings.Serialize(this._mapDetailSettings);
            }

            try
            {
                this.numRanges.NumericValue = this._mapDetailSettings.NumberOfRanges;
                this.numRows.NumericValue = this._mapDetailSettings.NumberOfRows;
                decimal plotDepth = (decimal)UnitHelper.GetValueForFieldLayout(this._mapDetailSettings.PlotDepth, SystemData.Instance.CurrentUnits);
                this.numPlotDepth.NumericValue = plotDepth > this.numPlotDepth.Maximum ? this.numPlotDepth.Maximum : plotDepth;

                decimal plotWidth = (decimal)UnitHelper.GetValueForFieldLayout(this._mapDetailSettings.PlotWidth, SystemData.Instance.CurrentUnits);
                this.numPlotWidth.NumericValue = plotWidth > this.numPlotWidth.Maximum ? this.numPlotWidth.Maximum : plotWidth;
                decimal alleyDepth = (decimal)UnitHelper.GetValueForFieldLayout(this._mapDetailSettings.AlleyDepth, SystemData.Instance.CurrentUnits);
                this.numAlleyDepth.NumericValue = alleyDepth > this.numAlleyDepth.Maximum ? this.numAlleyDepth.Maximum : alleyDepth;

                if (this.numRanges.NumericValue > this.numRanges.Maximum)
                {
                    this.numRanges.NumericValue = this.numRanges.Maximum;
                }

                if (this.numRows.NumericValue > this.numRows.Maximum)
                {
                    this.numRows.NumericValue = this.numRows.Maximum;
                }
            }
            catch (Exception exception)
            {
                FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("ValueNotWithinMinMaxRange"));
                Velviza.FRS.Logger.ErrorLogger.WriteErrorToLog("Not within range.", exception.Message, exception.StackTrace);
            }

            // Always load map name and description from the map, even when the map details
            // settings file comes from a previous (adding new map) session.
            this.txtName.Text = this._map.Name;
            this.txtDescription.Text = this._map.Description;
        }
        #endregion

        #region Data Persistence
        /// <summary>
        /// The save data.
        /// </summary>
        private bool SaveData()
        {
            if (this._addingNewMap)
            {
                this._map.Name = this.txtName.Text;
                this._map.Description = this.txtDescription.Text;
                this._map.MapSize = new MapSize((int)this.numRanges.NumericValue, (int)this.numRows.NumericValue);
                this._map.PlotDepth = UnitHelper.GetValueForDatabase((double)this.numPlotDepth.NumericValue, SystemData.Instance.CurrentUnits);
                this._map.PlotWidth = UnitHelper.GetValueForDatabase((double)this.numPlotWidth.NumericValue, SystemData.Instance.CurrentUnits);
                this._map.AlleyDepth = UnitHelper.GetValueForDatabase((double)this.numAlleyDepth.NumericValue, SystemData.Instance.CurrentUnits);

                this._mapDetailSettings.NumberOfRanges = (int)this.numRanges.NumericValue;
                this._mapDetailSettings.NumberOfRows = (int)this.numRows.NumericValue;
                this._mapDetailSettings.PlotDepth = (double)this._map.PlotDepth;
                this._mapDetailSettings.PlotWidth = (double)this._map.PlotWidth;
                this._mapDetailSettings.AlleyDepth = (double)this._map.AlleyDepth;
                MapDetailSettings.Serialize(this._mapDetailSettings);
            }
            else
            {
                if (string.Compare(this._map.Name, this.txtName.Text, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    try
                    {
                        MapDatabaseHelper.RenameMap(
                            this._map.Name,
                            this.txtName.Text,
                            FrsDatabase.Instance.System,
                            FrsDatabase.Instance.Map);
                        this._map.Name = this.txtName.Text;
                    }
                    catch (MapRenameException exception)
                    {
                        FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("MapDatabaseRenameFailureMessage"));
                        Velviza.FRS.Logger.ErrorLogger.WriteErrorToLog("MapRenameException", exception.Message, exception.StackTrace);
                        this.txtName.Text = this._map.Name;
                        return false;
                    }
                    catch (NullReferenceException exception)
                    {
                        FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("MapDatabaseRenameFailureMessage"));
                        Velviza.FRS.Logger.ErrorLogger.WriteErrorToLog("NullReferenceException", exception.Message, exception.StackTrace);
                        this.txtName.Text = this._map.Name;
                        return false;
                    }
                }

                if (string.Compare(this._map.Description, this.txtDescription.Text, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    try
                    {
                        MapDatabaseHelper.UpdateMapDescription(
                            this._map,
                            this._map.Description,
                            this.txtDescription.Text,
                            FrsDatabase.Instance.System,
                            FrsDatabase.Instance.Map);
                    }
                    catch (DatabaseException exception)
                    {
                        FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("SystemDatabaseDescriptionUpdateFailureMessage"));
                        Velviza.FRS.Logger.ErrorLogger.WriteErrorToLog("DatabaseException", exception.Message, exception.StackTrace);
                        return false;
                    }
                }

                bool mapUpdated = false;
                MapSize originalMapSize = this._map.MapSize;
                SqlDouble originalPlotDepth = this._map.PlotDepth;
                SqlDouble originalPlotWidth = this._map.PlotWidth;
                SqlDouble originalAlleyDepth = this._map.AlleyDepth;

                MapSize updatedMapSize = new MapSize((int)this.numRanges.NumericValue, (int)this.numRows.NumericValue);
                if (this._map.MapSize != updatedMapSize)
                {
                    this.RecalculateGrid = true;
                    this.MapSizeChanged = true;
                    if (this._map.MapSize.RowsWide != updatedMapSize.RowsWide)
                    {
                        this.ResetRightBasePoint = true;
                    }

                    this._map.MapSize = updatedMapSize;
                    mapUpdated = true;
                }

                double updatedPlotWidth = UnitHelper.GetValueForDatabase((double)this.numPlotWidth.NumericValue, SystemData.Instance.CurrentUnits);

                if (Math.Round(updatedPlotWidth, 4) != Math.Round((double)this._map.PlotWidth, 4))
                {
                    this.RecalculateGrid = true;
                    this.ResetRightBasePoint = true;

                    this._map.PlotWidth = updatedPlotWidth;
                    mapUpdated = true;
                }

                double updatedPlotDepth = UnitHelper.GetValueForDatabase((double)this.numPlotDepth.NumericValue, SystemData.Instance.CurrentUnits);

                if (Math.Round(updatedPlotDepth, 4) != Math.Round((double)this._map.PlotDepth, 4))
                {
                    this.RecalculateGrid = true;

                    this._map.PlotDepth = updatedPlotDepth;
                    mapUpdated = true;
                }

                double updatedAlleyDepth = UnitHelper.GetValueForDatabase((double)this.numAlleyDepth.NumericValue, SystemData.Instance.CurrentUnits);

                if (Math.Round(updatedAlleyDepth, 4) != Math.Round((double)this._map.AlleyDepth, 4))
                {
                    this._map.AlleyDepth = updatedAlleyDepth;
                    mapUpdated = true;
                }

                if (mapUpdated)
                {
                    try
                    {
                        FrsDatabase.Instance.Map.UpdateMap(this._map);
                    }
                    catch (DatabaseException exception)
                    {
                        FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("MapDatabaseUpdateFailureMessage"));
                        Velviza.FRS.Logger.ErrorLogger.WriteErrorToLog("DatabaseException", exception.Message, exception.StackTrace);
                        this._map.MapSize = originalMapSize;
                        this._map.PlotDepth = originalPlotDepth;
                        this._map.PlotWidth = originalPlotWidth;
                        this._map.AlleyDepth = originalAlleyDepth;
                        this.RecalculateGrid = false;
                        this.ResetRightBasePoint = false;
                        this.MapSizeChanged = false;
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Setup the user interface for the map.
        /// </summary>
        private void SetupUserInterfaceForMap()
        {
            if (!this._addingNewMap && MapDatabaseHelper.MapHasData)
            {
                this.numRanges.Enabled = false;
                this.numRows.Enabled = false;
            }
        }
        #endregion

        #region  Event Handling Methods

        /// <summary>
        /// The toolbar control_ tool bar item clicked.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void ToolbarClick(object sender, EventArgs e)
        {
            switch (this.toolbarControl.SelectedIndex)
            {
                case SaveButtonIndex:
                    this.HandleSaveButtonClick();
                    break;
                case CloseButtonIndex:
                    this.HandleCloseButtonClick();
                    break;
                case KeyboardButtonIndex:
                    this.HandleKeyboardButtonClick();
                    break;
            }
        }

        private void HandleSaveButtonClick()
        {
            this.mapDetailsView.Focus();

            if (!string.IsNullOrEmpty(this.txtName.ErrorMessage))
            {
                FrsFieldLayout.DisplayMessage(this.txtName.ErrorMessage);
                return;
            }

            if (!string.IsNullOrEmpty(this.txtDescription.ErrorMessage))
            {
                FrsFieldLayout.DisplayMessage(this.txtDescription.ErrorMessage);
                return;
            }

            if (this._addingNewMap || this.txtName.Text != this._map.Name)
            {
                // Make sure map name is not used by an existing map.
                int index = this._mapNames.FindIndex(m => m == this.txtName.Text);
                if (index != -1)
                {
                    FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("MapNameAlreadyExists"));
                    return;
                }
            }

            bool success = this.SaveData();
            if (success)
            {
                this.DialogResult = DialogResult.OK;
                if (this._softKeyboard != null)
                {
                    this.HideSip();
                }

                this.Close();
            }
        }

        private void HandleCloseButtonClick()
        {
            this.DialogResult = DialogResult.Cancel;
            if (this._softKeyboard != null)
            {
                this.HideSip();
            }

            this.Close();
        }

        private void HandleKeyboardButtonClick()
        {
            if (this._softKeyboard == null)
            {
                this.ShowSip();
            }
            else
            {
                this.HideSip();
            }
        }

        /// <summary>
        /// The show sip.
        /// </summary>
        private void ShowSip()
        {
            this._softKeyboard = Velviza.FRS.FieldLayout.Keyboard.SoftKeyboard.Instance;
            this.mapDetailsView.Controls.Add(this._softKeyboard.KeyboardPanel);
            this._previous = this.pnlMapDetails.Size;
            this.pnlMapDetails.Dock = DockStyle.Fill;
            if (this.mapDetailsView.SelectedItem != null)
            {
                this._softKeyboard.ShowKeyboard(this.mapDetailsView.SelectedItem.Control, this.mapDetailsView.SelectedItem.Label);
            }
            else
            {
                this.mapDetailsView.SelectedItem = this.mapDetailsView.Items[0];
                this._softKeyboard.ShowKeyboard(this.mapDetailsView.SelectedItem.Control, this.mapDetailsView.SelectedItem.Label);
            }
        }

        /// <summary>
        /// The hide sip.
        /// </summary>
        private void HideSip()
        {
            this.SuspendLayout();
            this.pnlMapDetails.SuspendLayout();

            this.mapDetailsView.Controls.Remove(this._softKeyboard.KeyboardPanel);
            this.pnlMapDetails.Dock = DockStyle.None;
            this.pnlMapDetails.Size = this._previous;
            this._softKeyboard.HideKeyboard();
            this._softKeyboard = null;

            this.pnlMapDetails.ResumeLayout();
            this.ResumeLayout();
        }

        /// <summary>
        /// The handle backspace for text box.
        /// </summary>
        /// <param name="textBox">
        /// The text box.
        /// </param>
        private void HandleBackspaceForTextBox(ItemTextBox textBox)
        {
            if (string.IsNullOrEmpty(textBox.Text))
            {
                return;
            }

            int selectionStart = textBox.SelectionStart;
            if (selectionStart == 0)
            {
                return;
            }

            this.mapDetailsView.SuspendLayout();
            textBox.Text = textBox.Text.Remove(selectionStart - 1, 1);
            textBox.SelectionStart = selectionStart - 1;
            this.mapDetailsView.ResumeLayout();
        }

        /// <summary>
        /// The handle name changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void HandleNameChanged(object sender, ItemEventArgs e)
        {
            if (string.IsNullOrEmpty(this.txtName.Text))
            {
                this.txtName.ErrorMessage = FrsFieldLayout.GetResourceString("MapNameEmpty");
                return;
            }

            var invalidPathCharacters = Path.GetInvalidPathChars();

            // Don't allow any invalid file system chars for name, wherever they were typed or pasted.
            int index = this.txtName.Text.IndexOfAny(invalidPathCharacters);
            int invalidFilenameCharacterIndex = this.txtName.Text.IndexOfAny(this._invalidFilenameCharacters);
            if (index != -1 || invalidFilenameCharacterIndex != -1)
            {
                int invalidIndex = index != -1 ? index : invalidFilenameCharacterIndex;
                string enteredCharacter = this.txtName.Text[invalidIndex].ToString();
                this.mapDetailsView.SuspendRedraw();
                this.txtName.Text = this.txtName.Text.Remove(invalidIndex, 1);
                this.txtName.SelectionLength = 0;
                this.txtName.SelectionStart = invalidIndex;
                this.mapDetailsView.ResumeRedraw();
                MessageBox.Show(string.Format(FrsFieldLayout.GetResourceString("InvalidFilenameCharacterMessage"), enteredCharacter));
                this.txtName.SetFocus();
            }

            if (this._addingNewMap || this.txtName.Text != this._map.Name)
            {
                // Make sure map name is not used by an existing map.
                int index2 = this._mapNames.FindIndex(name => name == this.txtName.Text);
                if (index2 != -1)
                {
                    this.txtName.ErrorMessage = FrsFieldLayout.GetResourceString("MapNameAlreadyExists");
                    return;
                }
                else
                {
                    if (File.Exists(
                        Path.Combine(
                            SystemData.Instance.MapDirectory,
                            string.Format(
                                CultureInfo.InvariantCulture,
                                "{0}{1}",
                                this.txtName.Text,
                                FrsDatabase.Instance.Map.MapExtension))))
                    {
                        this.txtName.ErrorMessage = FrsFieldLayout.GetResourceString("FileOfSameNameInMapsDirectory");
                        return;
                    }
                }
            }

            this.txtName.ErrorMessage = string.Empty;
        }

        /// <summary>
        /// The handle description changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void HandleDescriptionChanged(object sender, ItemEventArgs e)
        {
            this.txtDescription.ErrorMessage = string.IsNullOrEmpty(this.txtDescription.Text) ? FrsFieldLayout.GetResourceString("MapDescriptionEmpty") : string.Empty;
        }


        /// <summary>
        /// The details resize.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void DetailsResize(object sender, EventArgs e)
        {
            if (!this._templatesLoaded || SystemSettings.ScreenOrientation != this._currentScreenOrientation)
            {
                string initialSaveButtonText = this.toolbarControl.Items[SaveButtonIndex].Text;

                if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle0
                    || SystemSettings.ScreenOrientation == ScreenOrientation.Angle180)
                {
                    this.mapDetailsView.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, Template240X320PFile));
                    this.toolbarControl.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, Toolbar240X320TemplateFile));
                }
                else
                {
                    this.mapDetailsView.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, Template320X240LFile));
                    this.toolbarControl.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, Toolbar320X240TemplateFile));
                }

                if (this._softKeyboard != null)
                {
                    this._softKeyboard.ChangeLayouts();
                    this.HideSip();
                }

                // Reset 'name space' to match controls defined in current template file.
                this.txtName = this.mapDetailsView.Items["txtName"] as ItemTextBox;
                this.txtDescription = this.mapDetailsView.Items["txtDescription"] as ItemTextBox;
                this.numRanges = this.mapDetailsView.Items["numRanges"] as ItemNumeric;
                this.numRows = this.mapDetailsView.Items["numRows"] as ItemNumeric;
                this.numPlotDepth = this.mapDetailsView.Items["numPlotDepth"] as ItemNumeric;
                this.numPlotWidth = this.mapDetailsView.Items["numPlotWidth"] as ItemNumeric;
                this.numAlleyDepth = this.mapDetailsView.Items["numAlleyDepth"] as ItemNumeric;
                this.SubscribeEvents();
                this.SetMaximumDetailedValues();

                this.SetLabelsFromResource();
                this.SetNumberFormats();

                if (this._map != null)
                {
                    if (!this._addingNewMap)
                    {
                        this.LoadData();
                    }
                    else
                    {
                        this.LoadMapDetailSettings();
                    }

                    if (this.txtName != null && this._inDemoMode)
                    {
                        this._map.Name = FrsFieldLayout.GetResourceString("DemoMapName");
                        this.txtName.Text = FrsFieldLayout.GetResourceString("DemoMapName");
                        this.txtName.Enabled = false;
                    }
                }

                this.toolbarControl.Items[SaveButtonIndex].Text = initialSaveButtonText;

                this._templatesLoaded = true;
                this._currentScreenOrientation = SystemSettings.ScreenOrientation;
            }
        }

        /// <summary>
        /// The map details_ key down.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void MapDetails_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Enter)
            {
                e.Handled = true;

                if (this._softKeyboard != null && this._softKeyboard.KeyboardShowing)
                {
                    if (this.mapDetailsView.SelectedItem != null)
                    {
                        this._softKeyboard.ShowKeyboard(this.mapDetailsView.SelectedItem.Control, this.mapDetailsView.SelectedItem.Label);
                    }
                    else
                    {
                        this._softKeyboard.HideKeyboard();
                    }
                }

                if (e.Modifiers == Keys.Shift)
                {
                    Velviza.FRS.Base.TabHelper.PressUpKey();
                }
                else
                {
                    Velviza.FRS.Base.TabHelper.PressDownKey();
                }
            }
        }

        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this._softKeyboard != null)
            {
                this.HideSip();
            }
        }
        #endregion

        #endregion
    }
}
