/*
 * Creates a new map file or edits an existing map's record, using a paged detail view bound to a
 * MapSubPlot data source. The constructor loads the orientation templates through
 * AddEditMap_Resize, then LoadPageViews binds either a fresh MapSubPlot or one built from the map
 * record read from the shared map database connection. Bottom toolbar items page through the view,
 * toggle a shared soft keyboard, save or cancel. Each page change first validates the map name,
 * then shows or hides toolbar buttons for the new page. Save either creates the map file or
 * updates the connected map's records and renames its file before the form closes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.Exceptions;
using Velviza.FRS.Base;
using Velviza.FRS.Logger;
using Velviza.FRS.Mobile.Keyboard;
using Microsoft.WindowsCE.Forms;
using Resco.Controls.AdvancedComboBox;
using Resco.Controls.CommonControls;
using Resco.Controls.DetailView;
using Resco.Controls.OutlookControls;
using ToolTip = Resco.Controls.OutlookControls.ToolTip;

namespace Velviza.FRS.Mobile.Forms
{
    /// <summary>
    /// Modal screen whose behaviour depends on whether a MapInfo was passed in. Cancel sets
    /// DialogResult.Cancel before closing, and NewMapName exposes the name typed into the bound
    /// data source.
    /// </summary>
    public class AddEditMapScreen : Form
    {
        /// <summary>
        /// Characters rejected in a map name by OnMapNameChanged, in addition to
        /// Path.GetInvalidPathChars, because the name becomes part of the map's file name.
        /// </summary>
        private readonly char[] _invalidFilenameCharacters = new char[]{'/', '\\', ':', '*', '~', '≤', '·', 'π', '(', ')', '+', '=', 
            '&', '{', '}', '⅝', '⅞', '%', '@', '#', '$', '[', '≥', '⅜', '⅛', ']', '^', ',', ';', '?', '`', '\'', '÷', '!', '≠'};
        /// <summary>
        /// The values are indices into pageView.Items and must match the item order of the detail
        /// view template. The gaps are items that have no name here; the code elsewhere uses raw
        /// indices 18 and 19 for two of them.
        /// </summary>
        private enum ControlEnum
        {
            MapName = 1,

            MapType = 3,

            Range = 5,

            Row = 6,

            /// <summary>
            /// A page-level item: setting its Visible shows or hides that page of the detail view,
            /// as the Type handler does for Tree, Grid and LatinSquare.
            /// </summary>
            RangeRowPage = 11,

            StdRange = 12,

            StdRow = 13,

            /// <summary>
            /// Hidden by LoadPageViews and shown only when the Grid type (combo index 1) is
            /// selected.
            /// </summary>
            StdIdPage = 20,

            ContainsSubPlots = 21,

            SubPlotsPerPlot = 22,

            SubRange = 23,

            SubRow = 24,

            SubRangeIncrement = 25,

            SubRowIncrement = 26,

            SubStartRange = 27,

            SubStartRow = 28,

            /// <summary>
            /// Page item shown for the Tree and LatinSquare types and hidden for Grid.
            /// </summary>
            SubPlotsPage = 29
        };
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Null when creating a new map; otherwise it supplies the path to connect to, and Save
        /// updates its Name, Description and Path.
        /// </summary>
        private readonly Velviza.Frs.Database.Data.MapInfo _mapInfoForEdit;
        private readonly Velviza.Frs.Database.Data.SystemData _systemData;
        /// <summary>
        /// Last orientation the templates were loaded for; AddEditMap_Resize reloads only when this
        /// differs from the system setting.
        /// </summary>
        private ScreenOrientation _currentScreenOrientation;
        private FrsDatabase _database;
        public ToolbarControl headerBar;
        /// <summary>
        /// This flag and the next two break the feedback loop between SubPlotsPerPlot and the
        /// sub-plot ranges and rows: whichever handler writes a linked field sets the other field's
        /// flag, so that field's next change event clears the flag instead of recomputing.
        /// </summary>
        private bool _isRangesDeepModified;
        private bool _isRowsWideModified;
        private bool _isSubPlotsPerPlotModified;
        /// <summary>
        /// Map record read from the database in edit mode; Save treats null as a new map (create
        /// the file) and non-null as an edit (update and rename).
        /// </summary>
        private Map _mapForEdit;
        /// <summary>
        /// Object bound to pageView.DataSource; Save, validation and NewMapName all read the values
        /// the user entered from it rather than from the items.
        /// </summary>
        private MapSubPlot _mapSubPlotDataSource;
        public ToolbarControl toolbar;
        private ToolbarItem toolbarItem1;
        private ToolbarItem toolbarItem2;
        private ToolbarItem toolbarItem3;
        private ToolbarItem toolbarItem4;
        private ToolbarItem toolbarItem5;
        private ToolbarItem toolbarItem6;
        private ToolbarItem back;
        private ToolbarItem next;
        private ToolbarItem toolbarItem7;
        private ToolbarItem toolbarItem8;
        private ToolbarItem toolbarItem9;
        private ToolbarItem toolbarItem10;
        private ToolbarItem toolbarItem11;
        private ToolbarItem toolbarItem12;
        private ToolbarItem toolbarItem13;
        private ToolbarItem toolbarItem14;
        private ToolbarItem toolbarItem15;
        /// <summary>
        /// Sub-plot info read as record 1 of the connected map and combined with _mapForEdit in the
        /// data source.
        /// </summary>
        private SubPlotInfo _subPlotInfo;
        /// <summary>
        /// Created on first use by a RowsWide click on a Grid map, and disposed by SaveAndClose.
        /// </summary>
        private ToolTip _toolTip;
        /// <summary>
        /// False until the first template load, so the constructor's call to AddEditMap_Resize
        /// always loads templates without calling LoadPageViews a second time.
        /// </summary>
        private bool _uiLoaded;
        private readonly bool _newFileMode;
        private DetailView pageView;
        /// <summary>
        /// Non-null only while the shared keyboard panel is added to pageView; UnsubscribeKeyboard
        /// sets it back to null.
        /// </summary>
        private SoftKeyboard _softKeyboard;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbars and detail view. Bottom toolbar items are added in the order
        /// toolbarItem7 to toolbarItem15, which bottomToolbarEntered and the Show/Hide helpers
        /// address as indices 0 to 8. The even indices are buttons and the odd ones are thin spacer
        /// items.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(AddEditMapScreen));
            back = new ToolbarItem();
            toolbarItem3 = new ToolbarItem();
            toolbarItem4 = new ToolbarItem();
            toolbarItem5 = new ToolbarItem();
            next = new ToolbarItem();
            headerBar = new ToolbarControl();
            toolbar = new ToolbarControl();
            toolbarItem7 = new ToolbarItem();
            toolbarItem8 = new ToolbarItem();
            toolbarItem9 = new ToolbarItem();
            toolbarItem10 = new ToolbarItem();
            toolbarItem11 = new ToolbarItem();
            toolbarItem12 = new ToolbarItem();
            toolbarItem13 = new ToolbarItem();
            toolbarItem14 = new ToolbarItem();
            toolbarItem15 = new ToolbarItem();
            pageView = new DetailView();
            var toolbarItem16 = new ToolbarItem();
            SuspendLayout();
            // 
            // toolbarItem16
            // 
            toolbarItem16.BackColor = Color.Transparent;
            toolbarItem16.CustomSize = new Size(225, 29);
            toolbarItem16.FocusedColor = Color.White;
            toolbarItem16.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            toolbarItem16.ForeColor = Color.White;
            toolbarItem16.ItemSizeType = (ToolbarItemSizeType)2;
            toolbarItem16.Name = "toolbarItem16";
            toolbarItem16.Text = "About";
            toolbarItem16.ToolbarItemBehavior = (ToolbarItemBehaviorType)0;
            // 
            // back
            // 
            back.BackColor = Color.Transparent;
            back.CustomSize = new Size(42, 41);
            back.ForeColor = Color.White;
            back.ImageDefault = (Bitmap)resources.GetObject("back.ImageDefault");
            back.ImagePressed = (Bitmap)resources.GetObject("back.ImagePressed");
            back.ItemSizeType = (ToolbarItemSizeType)2;
            back.Name = "back";
            back.TextAlignment = (Resco.Controls.CommonControls.Alignment)7;
            back.ToolbarItemBehavior = (ToolbarItemBehaviorType)2;
            // 
            // toolbarItem3
            // 
            toolbarItem3.BackColor = Color.Transparent;
            toolbarItem3.CustomSize = new Size(42, 41);
            toolbarItem3.ImageDefault = (Bitmap)resources.GetObject("toolbarItem3.ImageDefault");
            toolbarItem3.Name = "toolbarItem3";
            toolbarItem3.ToolbarItemBehavior = (ToolbarItemBehaviorType)0;
            // 
            // toolbarItem4
            // 
            toolbarItem4.BackColor = Color.Transparent;
            toolbarItem4.CustomSize = new Size(42, 41);
            toolbarItem4.ImageDefault = (Bitmap)resources.GetObject("toolbarItem4.ImageDefault");
            toolbarItem4.ImagePressed = (Bitmap)resources.GetObject("toolbarItem4.ImagePressed");
            toolbarItem4.ItemSizeType = (ToolbarItemSizeType)2;
            toolbarItem4.Name = "toolbarItem4";
            toolbarItem4.ToolbarItemBehavior = (ToolbarItemBehaviorType)2;
            // 
            // toolbarItem5
            // 
            toolbarItem5.CustomSize = new Size(42, 41);
            toolbarItem5.ImageDefault = (Bitmap)resources.GetObject("toolbarItem5.ImageDefault");
            toolbarItem5.Name = "toolbarItem5";
            toolbarItem5.ToolbarItemBehavior = (ToolbarItemBehaviorType)0;
            // 
            // next
            // 
            next.BackColor = Color.Transparent;
            next.CustomSize = new Size(42, 41);
            next.ForeColor = Color.White;
            next.ImageDefault = (Bitmap)resources.GetObject("next.ImageDefault");
            next.ImagePressed = (Bitmap)resources.GetObject("next.ImagePressed");
            next.ItemSizeType = (ToolbarItemSizeType)2;
            next.Name = "next";
            next.TextAlignment = (Resco.Controls.CommonControls.Alignment)7;
            next.ToolbarItemBehavior = (ToolbarItemBehaviorType)2;
            // 
            // headerBar
            // 
            headerBar.AutoValidate = AutoValidate.Disable;
            headerBar.BackgroundImage = (Bitmap)resources.GetObject("headerBar.BackgroundImage");
            headerBar.BackgroundImageVGA = (Bitmap)resources.GetObject("headerBar.BackgroundImageVGA");
            headerBar.Dock = DockStyle.Top;
            headerBar.Items.Add(toolbarItem16);
            headerBar.Location = new Point(0, 0);
            headerBar.Name = "headerBar";
            headerBar.SelectedIndex = -1;
            headerBar.Size = new Size(320, 29);
            headerBar.TabIndex = 11;
            headerBar.TabStop = false;
            headerBar.TouchSensitivity = 15;
            // 
            // toolbar
            // 
            toolbar.BackgroundImage = (Bitmap)resources.GetObject("toolbar.BackgroundImage");
            toolbar.BackgroundImageVGA = (Bitmap)resources.GetObject("toolbar.BackgroundImageVGA");
            toolbar.Dock = DockStyle.Bottom;
            toolbar.EnableArrowsTransparency = false;
            toolbar.EnableTouchScrolling = false;
            toolbar.Items.Add(toolbarItem7);
            toolbar.Items.Add(toolbarItem8);
            toolbar.Items.Add(toolbarItem9);
            toolbar.Items.Add(toolbarItem10);
            toolbar.Items.Add(toolbarItem11);
            toolbar.Items.Add(toolbarItem12);
            toolbar.Items.Add(toolbarItem13);
            toolbar.Items.Add(toolbarItem14);
            toolbar.Items.Add(toolbarItem15);
            toolbar.ItemsAlignment = (Resco.Controls.CommonControls.Alignment)5;
            toolbar.Location = new Point(0, 185);
            toolbar.Name = "toolbar";
            toolbar.SelectBeforeScrolling = false;
            toolbar.SelectedIndex = -1;
            toolbar.Size = new Size(320, 29);
            toolbar.TabIndex = 4;
            toolbar.TouchSensitivity = 15;
            toolbar.ItemEntered += bottomToolbarEntered;
            // 
            // toolbarItem7
            // 
            toolbarItem7.BackColor = Color.Transparent;
            toolbarItem7.CustomSize = new Size(30, 29);
            toolbarItem7.ForeColor = Color.Transparent;
            toolbarItem7.ImageAlignment = (Resco.Controls.CommonControls.Alignment)0;
            toolbarItem7.ImageDefault = (Bitmap)resources.GetObject("toolbarItem7.ImageDefault");
            toolbarItem7.ImageDefaultVGA = (Bitmap)resources.GetObject("toolbarItem7.ImageDefaultVGA");
            toolbarItem7.ImagePressed = (Bitmap)resources.GetObject("toolbarItem7.ImagePressed");
            toolbarItem7.ImagePressedVGA = (Bitmap)resources.GetObject("toolbarItem7.ImagePressedVGA");
            toolbarItem7.ItemSizeType = (ToolbarItemSizeType)1;
            toolbarItem7.Name = "toolbarItem7";
            toolbarItem7.StretchImage = true;
            toolbarItem7.ToolbarItemBehavior = (ToolbarItemBehaviorType)2;
            // 
            // toolbarItem8
            // 
            toolbarItem8.BackColor = Color.Transparent;
            toolbarItem8.CustomSize = new Size(1, 29);
            toolbarItem8.FocusedColor = Color.Transparent;
            toolbarItem8.ForeColor = Color.White;
            toolbarItem8.ImageAlignment = (Resco.Controls.CommonControls.Alignment)0;
            toolbarItem8.ItemSizeType = (ToolbarItemSizeType)2;
            toolbarItem8.Name = "toolbarItem8";
            toolbarItem8.StretchImage = true;
            toolbarItem8.ToolbarItemBehavior = (ToolbarItemBehaviorType)0;
            // 
            // toolbarItem9
            // 
            toolbarItem9.AutoTransparent = true;
            toolbarItem9.BackColor = Color.Transparent;
            toolbarItem9.CustomSize = new Size(30, 29);
            toolbarItem9.ForeColor = Color.Transparent;
            toolbarItem9.ImageAlignment = (Resco.Controls.CommonControls.Alignment)0;
            toolbarItem9.ImageDefault = (Bitmap)resources.GetObject("toolbarItem9.ImageDefault");
            toolbarItem9.ImageDefaultVGA = (Bitmap)resources.GetObject("toolbarItem9.ImageDefaultVGA");
            toolbarItem9.ImagePressed = (Bitmap)resources.GetObject("toolbarItem9.ImagePressed");
            toolbarItem9.ImagePressedVGA = (Bitmap)resources.GetObject("toolbarItem9.ImagePressedVGA");
            toolbarItem9.ItemSizeType = (ToolbarItemSizeType)1;
            toolbarItem9.Name = "toolbarItem9";
            toolbarItem9.StretchImage = true;
            toolbarItem9.ToolbarItemBehavior = (ToolbarItemBehaviorType)2;
            // 
            // toolbarItem10
            // 
            toolbarItem10.BackColor = Color.Transparent;
            toolbarItem10.CustomSize = new Size(1, 29);
            toolbarItem10.FocusedColor = Color.Transparent;
            toolbarItem10.ForeColor = Color.White;
            toolbarItem10.ItemSizeType = (ToolbarItemSizeType)2;
            toolbarItem10.Name = "toolbarItem10";
            toolbarItem10.StretchImage = true;
            toolbarItem10.ToolbarItemBehavior = (ToolbarItemBehaviorType)0;
            // 
            // toolbarItem11
            // 
            toolbarItem11.BackColor = Color.Transparent;
            toolbarItem11.CustomSize = new Size(71, 29);
            toolbarItem11.Font = new Font("Tahoma", 8F, FontStyle.Bold);
            toolbarItem11.ForeColor = Color.White;
            toolbarItem11.ImageAlignment = (Resco.Controls.CommonControls.Alignment)0;
            toolbarItem11.ImageDefault = (Bitmap)resources.GetObject("toolbarItem11.ImageDefault");
            toolbarItem11.ImageDefaultVGA = (Bitmap)resources.GetObject("toolbarItem11.ImageDefaultVGA");
            toolbarItem11.ImagePressed = (Bitmap)resources.GetObject("toolbarItem11.ImagePressed");
            toolbarItem11.ImagePressedVGA = (Bitmap)resources.GetObject("toolbarItem11.ImagePressedVGA");
            toolbarItem11.ItemSizeType = (ToolbarItemSizeType)1;
            toolbarItem11.Name = "toolbarItem11";
            toolbarItem11.StretchImage = true;
            toolbarItem11.Text = "Save";
            toolbarItem11.ToolbarItemBehavior = (ToolbarItemBehaviorType)2;
            // 
            // toolbarItem12
            // 
            toolbarItem12.BackColor = Color.Transparent;
            toolbarItem12.CustomSize = new Size(1, 29);
            toolbarItem12.FocusedColor = Color.Transparent;
            toolbarItem12.ForeColor = Color.White;
            toolbarItem12.ImageAlignment = (Resco.Controls.CommonControls.Alignment)0;
            toolbarItem12.ItemSizeType = (ToolbarItemSizeType)2;
            toolbarItem12.Name = "toolbarItem12";
            toolbarItem12.StretchImage = true;
            toolbarItem12.ToolbarItemBehavior = (ToolbarItemBehaviorType)0;
            // 
            // toolbarItem13
            // 
            toolbarItem13.CustomSize = new Size(0, 0);
            toolbarItem13.ImageDefault = (Bitmap)resources.GetObject("toolbarItem13.ImageDefault");
            toolbarItem13.ImageDefaultVGA = (Bitmap)resources.GetObject("toolbarItem13.ImageDefaultVGA");
            toolbarItem13.ImagePressed = (Bitmap)resources.GetObject("toolbarItem13.ImagePressed");
            toolbarItem13.ImagePressedVGA = (Bitmap)resources.GetObject("toolbarItem13.ImagePressedVGA");
            toolbarItem13.ItemSizeType = (ToolbarItemSizeType)1;
            toolbarItem13.Name = "toolbarItem13";
            // 
            // toolbarItem14
            // 
            toolbarItem14.BackColor = Color.Transparent;
            toolbarItem14.CustomSize = new Size(1, 29);
            toolbarItem14.FocusedColor = Color.Transparent;
            toolbarItem14.ForeColor = Color.White;
            toolbarItem14.ItemSizeType = (ToolbarItemSizeType)2;
            toolbarItem14.Name = "toolbarItem14";
            toolbarItem14.ToolbarItemBehavior = (ToolbarItemBehaviorType)0;
            // 
            // toolbarItem15
            // 
            toolbarItem15.AutoTransparent = true;
            toolbarItem15.BackColor = Color.Transparent;
            toolbarItem15.CustomSize = new Size(30, 29);
            toolbarItem15.ForeColor = Color.Transparent;
            toolbarItem15.ImageAlignment = (Resco.Controls.CommonControls.Alignment)0;
            toolbarItem15.ImageDefault = (Bitmap)resources.GetObject("toolbarItem15.ImageDefault");
            toolbarItem15.ImageDefaultVGA = (Bitmap)resources.GetObject("toolbarItem15.ImageDefaultVGA");
            toolbarItem15.ImagePressed = (Bitmap)resources.GetObject("toolbarItem15.ImagePressed");
            toolbarItem15.ImagePressedVGA = (Bitmap)resources.GetObject("toolbarItem15.ImagePressedVGA");
            toolbarItem15.ItemSizeType = (ToolbarItemSizeType)1;
            toolbarItem15.Name = "toolbarItem15";
            toolbarItem15.StretchImage = true;
            toolbarItem15.ToolbarItemBehavior = (ToolbarItemBehaviorType)2;
            // 
            // pageView
            // 
            pageView.Dock = DockStyle.Fill;
            pageView.KeyNavigation = true;
            pageView.Location = new Point(0, 29);
            pageView.Name = "pageView";
            pageView.PagingStyle = (RescoPageStyle)2;
            pageView.Size = new Size(320, 156);
            pageView.TabIndex = 0;
            pageView.TouchScrolling = true;
            pageView.UseClickVisualize = true;
            pageView.ItemClick += pageView_ItemClick;
            pageView.PageChanging += pageView_PageChanging;
            pageView.ItemChanged += pageView_ItemChanged;
            // 
            // AddEditMapScreen
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScroll = true;
            ClientSize = new Size(320, 214);
            ControlBox = false;
            Controls.Add(pageView);
            Controls.Add(toolbar);
            Controls.Add(headerBar);
            KeyPreview = true;
            MinimizeBox = false;
            Name = "AddEditMapScreen";
            Text = "FRS Mobile";
            Closing += AddEditMapScreen_Closing;
            Resize += AddEditMap_Resize;
            KeyDown += AddEditMap_KeyDown;
            ResumeLayout(false);
        }

        /// <summary>
        /// Passing null selects new-map mode; any MapInfo selects edit mode for that map's file.
        /// </summary>
        public AddEditMapScreen(MapInfo mapInfo)
        {
            InitializeComponent();
            // Shared singletons: the map connection opened here is the one Save later writes to
            // and disconnects.
            _database = FrsDatabase.Instance;
            _systemData = Velviza.Frs.Database.Data.SystemData.Instance;

            _mapInfoForEdit = mapInfo;
            // Fixed at construction; Save uses it to reject an existing file of the same name only
            // when creating.
            _newFileMode = _mapInfoForEdit == null;
            // The page view's items come only from its layout template, which LoadPageViews reads.
            AddEditMap_Resize(this, EventArgs.Empty);
            // If loading fails, the form closes once shown: a form closed in its constructor is
            // disposed before ShowDialog.
            if (!LoadPageViews())
            {
                Load += (sender, args) => Close();
                Cursor.Current = Cursors.Default;
            }
            // The view starts on page 0, so Previous and Save are hidden until
            // SetToolbarNavigationState shows them.
            HideToolbarPreviousButton();
            HideToolbarSaveButton();
        }

        /// <summary>
        /// Takes the shared keyboard and hosts its panel inside pageView, so it overlays the fields
        /// being edited.
        /// </summary>
        private void SubscribeKeyboard()
        {
            _softKeyboard = SoftKeyboard.Instance;
            pageView.Controls.Add(_softKeyboard.KeyboardPanel);
        }

        /// <summary>
        /// Hides the keyboard, detaches its panel and clears the field, so the next ShowKeyboard
        /// subscribes again; calling it while already unsubscribed does nothing.
        /// </summary>
        private void UnsubscribeKeyboard()
        {
            if (_softKeyboard != null)
            {
                _softKeyboard.HideKeyboard();
                pageView.Controls.Remove(_softKeyboard.KeyboardPanel);
                _softKeyboard = null;
            }
        }

        /// <summary>
        /// Valid only after LoadPageViews has assigned the data source; the caller reads it after
        /// the dialog closes to learn the saved name.
        /// </summary>
        public string NewMapName
        {
            get { return _mapSubPlotDataSource.Name; }
        }

        #region Language

        /// <summary>
        /// Looks items up by the names the detail view template defines, so every name used here
        /// must exist in both the portrait and landscape templates. Runs after each template load.
        /// </summary>
        private void LoadLabels()
        {
            headerBar.Items[0].Text = FrsMobile.GetResourceString("NewMapLabel");
            toolbar.Items[4].Text = FrsMobile.GetResourceString("SaveLabel");
            pageView.Items["MapName"].Label = FrsMobile.GetResourceString("NameLabel") + ":";
            pageView.Items["Description"].Label = FrsMobile.GetResourceString("DescriptionLabel") + ":";
            pageView.Items["MapType"].Label = FrsMobile.GetResourceString("TypeLabel") + ":";
            pageView.Items["RangesDeep"].Label = FrsMobile.GetResourceString("RangesDeepLabel") + ":";
            pageView.Items["RowsWide"].Label = FrsMobile.GetResourceString("RowsWideLabel") + ":";
            pageView.Items["RangeIncrement"].Label = FrsMobile.GetResourceString("RangeIncrementLabel") + ":";
            pageView.Items["RowIncrement"].Label = FrsMobile.GetResourceString("RowIncrementLabel") + ":";
            pageView.Items["StartingRange"].Label = FrsMobile.GetResourceString("StartingRangeLabel") + ":";
            pageView.Items["StartingRow"].Label = FrsMobile.GetResourceString("StartingRowLabel") + ":";
            pageView.Items["StdRangesDeep"].Label = FrsMobile.GetResourceString("RangesDeepLabel") + ":";
            pageView.Items["StdRowsWide"].Label = FrsMobile.GetResourceString("RowsWideLabel") + ":";
            pageView.Items["StartingPlotId"].Label = FrsMobile.GetResourceString("StartingPlotIdLabel") + ":";
            pageView.Items["PlotsPerRep"].Label = FrsMobile.GetResourceString("PlotsPerRepLabel") + ":";
            pageView.Items["RepIncrement"].Label = FrsMobile.GetResourceString("RepIncrementLabel") + ":";
            pageView.Items["PlotIncrement"].Label = FrsMobile.GetResourceString("PlotIncrementLabel") + ":";
            pageView.Items["LayoutPattern"].Label = FrsMobile.GetResourceString("LayoutPatternLabel") + ":";
            pageView.Items["PatternDirection"].Label = FrsMobile.GetResourceString("PatternDirectionLabel") + ":";
            //SubPlots
            pageView.Items["ContainsSubPlots"].Label = FrsMobile.GetResourceString("ContainsSubPlotsLabel") + ":";
            pageView.Items["SubPlotsPerPlot"].Label = FrsMobile.GetResourceString("SubPlotsPerPlotLabel") + ":";
        }

        #endregion

        /// <summary>
        /// KeyPreview lets the form see keys before the focused item; Tab and Enter are consumed
        /// and turned into down-key presses, or up-key presses when Shift alone is held, so they
        /// move between fields.
        /// </summary>
        private void AddEditMap_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                if ((int) e.Modifiers == (int) Keys.Shift)
                {
                    TabHelper.PressUpKey();
                }
                else
                {
                    TabHelper.PressDownKey();
                }
            }
        }

        /// <summary>
        /// Acts on the index of the bottom toolbar item that was entered: 0 previous page, 2 next
        /// page, 4 save, 6 keyboard toggle, 8 cancel. The odd indices are spacers and fall to the
        /// default message.
        /// </summary>
        private void bottomToolbarEntered(object sender, EventArgs e)
        {
            switch (toolbar.SelectedIndex)
            {
                case 0:
                    // The keyboard is removed before the page turns, so it is not left over the
                    // fields of the page being left.
                    HideKeyboard();
                    pageView.PreviousPage();
                    break;
                case 2:
                    HideKeyboard();
                    pageView.NextPage();
                    break;
                case 4:
                    // The keyboard panel is detached before saving so it is not still attached if
                    // the save closes the form.
                    UnsubscribeKeyboard();
                    SaveAndClose();
                    break;
                case 6:
                    HandleKeyboard();
                    break;
                case 8:
                    UnsubscribeKeyboard();
                    DialogResult = DialogResult.Cancel;
                    Close();
                    break;
                default:
                    MessageBox.Show("Unhandeld item Index Clicked: Index:" + toolbar.SelectedIndex);
                    break;
            }
        }

        /// <summary>
        /// Toggles the keyboard: hides it when it is attached and showing, and shows it in any
        /// other case.
        /// </summary>
        private void HandleKeyboard()
        {

            if (_softKeyboard != null && _softKeyboard.KeyboardShowing)
            {
                HideKeyboard();
            }
            else
            {
                ShowKeyboard();
            }

        }

        /// <summary>
        /// Subscribes on demand, then attaches the keyboard to the selected item's control,
        /// captioned with that item's label. With nothing selected the panel is added but not
        /// shown.
        /// </summary>
        private void ShowKeyboard()
        {
            if (_softKeyboard == null)
            {
                SubscribeKeyboard();
            }
            if (_softKeyboard != null)
            {
                if (pageView.SelectedItem != null)
                {
                    _softKeyboard.ShowKeyboard(pageView.SelectedItem.Control, pageView.SelectedItem.Label);
                }
            }

        }

        /// <summary>
        /// Hides the keyboard and detaches its panel in one step, so a later ShowKeyboard starts
        /// from a clean subscription.
        /// </summary>
        private void HideKeyboard()
        {
            if (_softKeyboard != null)
            {
                _softKeyboard.HideKeyboard();
                UnsubscribeKeyboard();
            }
        }

        /// <summary>
        /// Opens the edited map's file on the shared map connection and builds the data source from
        /// its records. Returns true only if Connect succeeded and a map record was read.
        /// </summary>
        private bool LoadMapInfoForEdit()
        {
            var rval = false;

            if (_database == null)
            {
                _database = FrsDatabase.Instance;
            }

            // Only one map connection exists, so any map left open is closed before the edited one
            // is opened.
            if (_database.Map.IsConnected)
            {
                _database.Map.Disconnect();
            }

            try
            {
                // The two known exceptions show a specific message and return false. Any other
                // exception is logged and execution continues; the IsConnected check below then
                // decides whether records are read.
                _database.Map.Connect(_mapInfoForEdit.Path);
                rval = true;
            }
            catch (DatabaseFileNotFoundException)
            {
                FrsMobile.DisplayMessageFromResource("DatabaseFileNotFoundErrorMessage");
                return rval;
            }
            catch (InvalidDatabasePathException)
            {
                FrsMobile.DisplayMessageFromResource("DatabasePathInvalidErrorMessage");
                return rval;
            }
            catch (Exception ex)
            {
                FrsMobile.DisplayMessageFromResource("MapOpenUnexpectedErrorMessage");
                var sError = string.Format("Error opening map {0}, Exception:{1}", _mapInfoForEdit.Path, ex.Message);
                ErrorLogger.WriteErrorToLog("Exception", sError, ex.StackTrace);
            }
            if (_database.Map.IsConnected)
            {
                // A null record means the file opened but holds no readable map; the form shows
                // the corrupt-map message and arranges to close once it is shown.
                _mapForEdit = _database.Map.ReadMapRecord();
                if (_mapForEdit == null)
                {
                    FrsMobile.DisplayMessageFromResource("MapDatabaseCorruptErrorMessage");
                    rval = false;
                    Load += (sender, args) => Close();
                }
                // Record 1 is read whether or not the map has sub-plots; the data source pairs it
                // with the map record.
                _subPlotInfo = _database.Map.ReadSubPlotInfoRecord(1);
                _mapSubPlotDataSource = new MapSubPlot(_mapForEdit, _subPlotInfo);
                pageView.DataSource = _mapSubPlotDataSource;
                headerBar.Items[0].Text =
                    FrsMobile.GetResourceString("EditMapLabel");
            }
            return rval;
        }
        /// <summary>
        /// Resets the page items to the Tree defaults (type index 0, standard-ID page hidden, focus
        /// on the name), then binds the data source. Returns false only when an edited map could
        /// not be loaded. It runs again after each orientation change, which reconnects an edited
        /// map.
        /// </summary>
        private bool LoadPageViews()
        {
            var rval = false;
            var itemMapType = (ItemComboBox) pageView.Items[(int) ControlEnum.MapType];
            itemMapType.SelectedIndex = 0;
            pageView.Items[(int) ControlEnum.StdIdPage].Visible = false;

            pageView.Items[(int) ControlEnum.MapName].SetFocus();

            if (_mapInfoForEdit != null)
            {
                rval = LoadMapInfoForEdit();
                // Once the map holds trait data, its layout size can no longer be changed: a
                // LatinSquare map locks its StdRange and StdRow items, and any other type locks
                // Range and Row.
                if (MapHasData())
                {
                    if (_mapSubPlotDataSource.Map.Type == Map.MapType.LatinSquare)
                    {
                        pageView.Items[(int) ControlEnum.StdRange].Enabled = false;
                        pageView.Items[(int) ControlEnum.StdRow].Enabled = false;
                    }
                    else
                    {
                        pageView.Items[(int) ControlEnum.Range].Enabled = false;
                        pageView.Items[(int) ControlEnum.Row].Enabled = false;
                    }
                }
            }
            else
            {
                _mapSubPlotDataSource = new MapSubPlot();
                // Clearing DataSource first forces the view to rebind to the new, empty
                // MapSubPlot.
                pageView.DataSource = null;
                pageView.DataSource = _mapSubPlotDataSource;
                rval = true;
            }
            return rval;
        }
        /// <summary>
        /// True only when a map is connected and it has at least one trait data record; with no
        /// connection it returns false without counting.
        /// </summary>
        private static bool MapHasData()
        {
            var database = FrsDatabase.Instance;
            if (database.Map.IsConnected && database.Map.GetRecordCountForTraitData() > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Matches the toolbar to the page about to show: page 0 has Next only, page 1 has Previous
        /// and Next and hides the RowsWide note, and pages 2 and 3 show Previous and Save and hide
        /// Next. Any other index leaves the toolbar unchanged.
        /// </summary>
        private void SetToolbarNavigationState(int newPageIndex)
        {
            var pageIndex = newPageIndex;

            switch (pageIndex)
            {
                case 0:
                    HideToolbarPreviousButton();
                    ShowToolbarNextButton();
                    HideToolbarSaveButton();
                    break;
                case 1:
                    ShowToolbarPreviousButton();
                    ShowToolbarNextButton();
                    HideToolbarSaveButton();
                    if (_toolTip != null)
                    {
                        _toolTip.Hide();
                    }
                    break;
                case 2:
                    ShowToolbarPreviousButton();
                    if (_mapSubPlotDataSource.Map.Type != Map.MapType.LatinSquare)
                    {
                        HideToolbarNextButton();
                        ShowToolbarSaveIcon();
                    }
                    else
                    {
                        HideToolbarNextButton();
                        ShowToolbarSaveIcon();
                    }
                    break;
                case 3:
                    ShowToolbarSaveIcon();
                    HideToolbarNextButton();
                    ShowToolbarPreviousButton();
                    break;
            }
        }

        /// <summary>
        /// Dispatches on the changed item's DataMember. The cases are ordinal string matches, so
        /// each one must equal the template's DataMember exactly, including case.
        /// </summary>
        private void pageView_ItemChanged(object sender, ItemEventArgs e)
        {
            switch (e.item.DataMember)
            {
                case "Name":
                    // ValidateMapName checks the bound data source's Name and shows its own error;
                    // on failure this branch also drops the last character of the item's value,
                    // when it has one, and keeps focus on the name.
                    if (!ValidateMapName())
                    {
                        var mapName = (string) pageView.Items[(int) ControlEnum.MapName].Value;
                        if (!string.IsNullOrEmpty(mapName))
                        {
                            var nameLength = mapName.Length;
                            var newmapName = mapName.Remove(nameLength - 1, 1);
                            pageView.Items[(int) ControlEnum.MapName].Value = newmapName;
                        }
                        pageView.Items[(int) ControlEnum.MapName].SetFocus();
                    }
                    break;
                case "ContainsSubPlots":
                    // A null value leaves visibility as it is. Checking the box shows only
                    // SubPlotsPerPlot; the detailed sub-range and sub-row items stay hidden in
                    // both states.
                    if (pageView.Items[(int) ControlEnum.ContainsSubPlots].Value != null)
                    {
                        if ((bool)pageView.Items[(int)ControlEnum.ContainsSubPlots].Value == true)
                        {
                            pageView.Items[(int)ControlEnum.SubPlotsPerPlot].Visible = true;
                            pageView.Items[(int)ControlEnum.SubRange].Visible = false;
                            pageView.Items[(int)ControlEnum.SubRow].Visible = false;
                            pageView.Items[(int)ControlEnum.SubRangeIncrement].Visible = false;
                            pageView.Items[(int)ControlEnum.SubRowIncrement].Visible = false;
                            pageView.Items[(int)ControlEnum.SubStartRange].Visible = false;
                            pageView.Items[(int)ControlEnum.SubStartRow].Visible = false;
                        }
                        else
                        {
                            pageView.Items[(int)ControlEnum.SubPlotsPerPlot].Visible = false;
                            pageView.Items[(int)ControlEnum.SubRange].Visible = false;
                            pageView.Items[(int)ControlEnum.SubRow].Visible = false;
                            pageView.Items[(int)ControlEnum.SubRangeIncrement].Visible = false;
                            pageView.Items[(int)ControlEnum.SubRowIncrement].Visible = false;
                            pageView.Items[(int)ControlEnum.SubStartRange].Visible = false;
                            pageView.Items[(int)ControlEnum.SubStartRow].Visible = false;
                        }
                    }
                    break;
                case "subPlotsPerPlot":
                    // Entering N sub-plots per plot lays them out as N ranges by 1 row; entering 0
                    // gives 1 range. For example, 6 sets SubRange to 6 and SubRow to 1. Both range
                    // and row flags are set first, so if those writes raise ItemChanged, their
                    // handlers clear the flags instead of recomputing.
                    if (!_isSubPlotsPerPlotModified)
                    {
                        _isRangesDeepModified = true;
                        _isRowsWideModified = true;
                        var itemRange = (ItemNumeric) pageView.Items[(int) ControlEnum.SubRange];
                        if (((ItemNumeric) pageView.Items[(int)ControlEnum.SubPlotsPerPlot]).NumericValue != 0)
                            itemRange.NumericValue = ((ItemNumeric)pageView.Items[(int) ControlEnum.SubPlotsPerPlot]).NumericValue;
                        else
                            itemRange.NumericValue = 1;
                        ((ItemNumeric) pageView.Items[(int) ControlEnum.SubRow]).NumericValue = 1;
                    }
                    else
                    {
                        _isSubPlotsPerPlotModified = false;
                    }
                    break;
                case "SubPlotRangesDeep":
                    // Recomputes SubPlotsPerPlot as ranges times rows; for example, 3 ranges by 2
                    // rows gives 6. If either value is 0 the result is 1.
                    // _isSubPlotsPerPlotModified is set so the resulting SubPlotsPerPlot change
                    // does not write ranges and rows back.
                    if (_isRangesDeepModified == false)
                    {
                        _isSubPlotsPerPlotModified = true;
                        if (((ItemNumeric) pageView.Items[(int) ControlEnum.SubRange]).NumericValue != 0 &&
                            ((ItemNumeric) pageView.Items[(int) ControlEnum.SubRow]).NumericValue != 0)
                        {
                            ((ItemNumeric)pageView.Items[(int)ControlEnum.SubPlotsPerPlot]).NumericValue = ((ItemNumeric) pageView.Items[(int) ControlEnum.SubRange]).NumericValue * ((ItemNumeric) pageView.Items[(int) ControlEnum.SubRow]).NumericValue;
                        }
                        else
                        {
                            ((ItemNumeric) pageView.Items[(int) ControlEnum.SubPlotsPerPlot]).NumericValue = 1;
                        }
                    }
                    else
                    {
                        _isRangesDeepModified = false;
                    }
                    break;
                case "SubPlotRowsWide":
                    // Same computation as for ranges, run when the row count changes; for example,
                    // 3 ranges by 4 rows gives 12, and a 0 in either gives 1.
                    if (_isRowsWideModified == false)
                    {
                        _isSubPlotsPerPlotModified = true;
                        if (((ItemNumeric) pageView.Items[(int) ControlEnum.SubRange]).NumericValue != 0 &&
                            ((ItemNumeric) pageView.Items[(int) ControlEnum.SubRow]).NumericValue != 0)
                        {
                            ((ItemNumeric)pageView.Items[(int) ControlEnum.SubPlotsPerPlot]).NumericValue = ((ItemNumeric) pageView.Items[(int) ControlEnum.SubRange]).NumericValue * ((ItemNumeric) pageView.Items[(int) ControlEnum.SubRow]).NumericValue;
                        }
                        else
                        {
                            ((ItemNumeric) pageView.Items[(int) ControlEnum.SubPlotsPerPlot]).NumericValue = 1;
                        }
                    }
                    else
                    {
                        _isRowsWideModified = false;
                    }
                    break;
                case "Type":
                    // The combo index chooses which pages are visible: Tree (0) and LatinSquare
                    // (2) use the range/row and sub-plot pages, while Grid (1) uses only the
                    // standard-ID page.
                    switch (((ItemComboBox) pageView.Items[(int) ControlEnum.MapType]).SelectedIndex)
                    {
                        case 0:
                            //Tree
                            pageView.Items[(int) ControlEnum.StdIdPage].Visible = false;
                            pageView.Items[(int) ControlEnum.RangeRowPage].Visible = true;
                            pageView.Items[(int) ControlEnum.SubPlotsPage].Visible = true;
                            break;
                        case 1:
                            //Grid/Plot
                            pageView.Items[(int) ControlEnum.SubPlotsPage].Visible = false;
                            pageView.Items[(int) ControlEnum.RangeRowPage].Visible = false;
                            pageView.Items[(int) ControlEnum.StdIdPage].Visible = true;
                            break;
                        case 2:
                            //LatinSquare
                            pageView.Items[(int) ControlEnum.StdIdPage].Visible = false;
                            pageView.Items[(int) ControlEnum.RangeRowPage].Visible = true;
                            pageView.Items[(int) ControlEnum.SubPlotsPage].Visible = true;
                            break;
                    }
                    break;
            }
        }

        private void pageView_ItemClick(object sender, ItemEventArgs e)
        {
            switch (e.item.DataMember)
            {
                case "RowsWide":
                    // Only Grid maps (type index 1) get a note about rows wide. The tooltip is
                    // created once and then reused at a fixed position.
                    if (1 == ((ItemComboBox) pageView.Items[(int) ControlEnum.MapType]).SelectedIndex)
                    {
                        if (_toolTip == null)
                        {
                            _toolTip = new ToolTip
                                           {
                                               Parent = this,
                                               ShowTitle = true,
                                               TitleText = FrsMobile.GetResourceString("NoteLabel"),
                                               TitleHeight = 16,
                                               BorderStyle = BorderStyle.FixedSingle,
                                               Anchor = AnchorStyles.Left,
                                               TitleBackColor = Color.FromArgb(207, 95, 0)
                                           };
                        }
                        _toolTip.Show(new Point(20, 70), FrsMobile.GetResourceString("DoNotCountFillerRowsNote"));
                    }
                    break;
                // Opening the type combo leaves any tooltip as it is; clicking any other item
                // hides it.
                case "MapType":
                    break;
                default:
                    if (_toolTip != null)
                    {
                        _toolTip.Hide();
                    }
                    break;
            }

            // Handle Soft Keyboard
            if (_softKeyboard != null && _softKeyboard.KeyboardShowing)
            {
                if (pageView.SelectedItem != null)
                {
            
                    var controlName = pageView.SelectedItem.GetType().Name;
                    if (controlName.Equals("ItemTextBox") || controlName.Equals("ItemNumeric"))
                    {                        
                        ShowKeyboard();                       
                    }
                    else
                    {                        
                        HideKeyboard();                        
                    }
                }
                else
                {
                    HideKeyboard();
                }
            }
        }

        /// <summary>
        /// Page changes are blocked while the name is empty; an allowed change updates the toolbar
        /// for the new page before that page is shown.
        /// </summary>
        private void pageView_PageChanging(object sender, PageChangeEventArgs e)
        {
            if (ValidateMapName())
            {
                SetToolbarNavigationState(e.NewPageIndex);
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Returns true when the map was created or updated. Every failure reports a message and
        /// returns false, so the form stays open for correction. Nothing is saved unless
        /// ValidateMap passes.
        /// </summary>
        private bool Save()
        {
            var rval = true;
            if (ValidateMap())
            {
                // Map files are named after the map itself: the map directory, then the name, then
                // the map extension.
                var newMapPath = Path.Combine(_systemData.MapDirectory, _mapSubPlotDataSource.Name + _database.Map.MapExtension);
                // Records whether RowsWide was doubled below, so the doubling can be undone if the
                // save fails.
                var rowsDoubled = false;
                pageView.Items[(int) ControlEnum.RangeRowPage].SetFocus();
                try
                {
                    // In new-file mode an existing file of the same name is an error; the catch
                    // below reports it as a duplicate map name. In edit mode an existing path skips
                    // the rename only when it is the map's own file.
                    // File names ignore case, as on Windows.
                    if (_newFileMode && Directory.Exists(_systemData.MapDirectory) && Array.Exists(Directory.GetFiles(_systemData.MapDirectory),
                            f => string.Equals(Path.GetFileName(f), Path.GetFileName(newMapPath), StringComparison.OrdinalIgnoreCase)))
                        throw new DatabaseFileAlreadyExistsException("Rename File.");
                    // A Grid map stores twice the rows entered, so 5 rows wide is saved as 10.
                    // This runs only before the create below; an edited map already holds the
                    // stored value.
                    if (_mapSubPlotDataSource.Map.Type == Map.MapType.Grid && _mapForEdit == null)
                    {
                        _mapSubPlotDataSource.RowsWide = _mapSubPlotDataSource.RowsWide * 2;
                        rowsDoubled = true;
                    }

                    if (_mapSubPlotDataSource.Map.Type == Map.MapType.LatinSquare)
                    {
                        // Items 18 and 19 are the layout pattern and direction combos; their
                        // selected indices are cast straight to the enums, so combo order must
                        // match enum order.
                        _mapSubPlotDataSource.LayoutPattern = (Map.LayoutPattern) ((ItemComboBox) pageView.Items[18]).SelectedIndex;
                        _mapSubPlotDataSource.PatternDirection = (Map.PatternDirection)((ItemComboBox)pageView.Items[19]).SelectedIndex;
                    }

                    if (_mapForEdit == null) //New Map
                    {
                        // A new map carries the system's activation code and registration number
                        // before its file is created.
                        _mapSubPlotDataSource.Map.ActivationCode = _systemData.NoteTakingActivationCode;
                        _mapSubPlotDataSource.Map.RegistrationNumber = _systemData.NoteTakingRegistrationNumber;
                        _database.CreateNewMap(newMapPath, _mapSubPlotDataSource.Map, true);
                        if (_mapSubPlotDataSource.ContainsSubPlots)
                        {
                            // A map with sub-plots also gets a sub-plot identifier, which sorts
                            // after the other identifiers (4 for LatinSquare, 3 otherwise), and
                            // its sub-plot info record.
                            var subPlotIdentifier = new Identifier
                            {
                                Name = FrsMobile.GetResourceString("SubRange"),
                                Type = Identifier.IdentifierType.SubPlot,
                                SortOrder = _mapSubPlotDataSource.Map.Type == Map.MapType.LatinSquare ? 4 : 3,
                                DisplayName = FrsMobile.GetResourceString("SubID")
                            };
                            _database.Map.AddIdentifierRecord(subPlotIdentifier);
                            _database.Map.AddSubPlotInfoRecord(_mapSubPlotDataSource.SubPlotInfo);
                        }
                    }
                    else
                    {
                        //This is an edit; get the newMapName
                        var oldName = _mapInfoForEdit.Name;
                        _mapInfoForEdit.Name = _mapSubPlotDataSource.Map.Name;
                        _mapInfoForEdit.Description = _mapSubPlotDataSource.Map.Description;
                        var oldMapPath = _mapInfoForEdit.Path;
                        // The new file name is the old one with the old map name replaced by the
                        // new one, keeping folder and extension; for example, Trial.map with the
                        // name changed from Trial to Trial2 becomes Trial2.map.
                        var newFilePath = Path.Combine(Path.GetDirectoryName(oldMapPath), Path.GetFileNameWithoutExtension(oldMapPath).Replace(oldName, _mapInfoForEdit.Name) + Path.GetExtension(oldMapPath));
                        // Another existing file at the target path is a name clash; the old name
                        // is restored before the duplicate-name error is reported. A path that
                        // differs only in case is treated as the same file.
                        if (!string.Equals(newFilePath, oldMapPath, StringComparison.OrdinalIgnoreCase) && File.Exists(newFilePath))
                        {
                            _mapInfoForEdit.Name = oldName;
                            throw new DatabaseFileAlreadyExistsException("Rename File.");
                        }

                        //See if it is a valid folder
                        if(FrsBase.IsValidFolderPath(newFilePath))
                        {
                            _database.Map.UpdateMap(_mapSubPlotDataSource.Map);
                            if (_mapSubPlotDataSource.ContainsSubPlots)
                            {
                                // An id of 0 means no sub-plot record was stored yet, so the
                                // identifier and info are added; otherwise the info is updated, or
                                // added if its record is not found.
                                if (_mapSubPlotDataSource.SubPlotInfo.SubPlotInfoId == 0)
                                {
                                    var subPlotIdentifier = new Identifier
                                    {
                                        Name = FrsMobile.GetResourceString("SubRange"),
                                        Type = Identifier.IdentifierType.SubPlot,
                                        SortOrder = _mapSubPlotDataSource.Map.Type == Map.MapType.LatinSquare ? 4 : 3,
                                        DisplayName = FrsMobile.GetResourceString("SubID")
                                    };
                                    _database.Map.AddIdentifierRecord(subPlotIdentifier);
                                    _database.Map.AddSubPlotInfoRecord(_mapSubPlotDataSource.SubPlotInfo);
                                }
                                else
                                {
                                    try
                                    {
                                        _database.Map.UpdateSubPlotInfo(_mapSubPlotDataSource.SubPlotInfo);
                                    }
                                    catch (RecordNotFoundException)
                                    {
                                        _database.Map.AddSubPlotInfoRecord(_mapSubPlotDataSource.SubPlotInfo);
                                    }
                                }
                            }

                            _mapInfoForEdit.Path = newFilePath;

                            // The system's map list is updated under the old name, since that is
                            // how the existing entry is found.
                            _database.System.UpdateMapInfoRecord(oldName, _mapInfoForEdit);
                            // The map must be disconnected before its file can be moved.
                            _database.Map.Disconnect();
                            // The move runs only when the target is absent, which after the clash
                            // check means the name really changed. The old file's .log companion
                            // is then deleted.
                            if (!File.Exists(newFilePath)) //Rename
                            {
                                File.Move(oldMapPath, newFilePath);
                                var directory = Path.GetDirectoryName(oldMapPath);
                                var oldFileName = Path.GetFileNameWithoutExtension(oldMapPath) + ".log";
                                var fullName = Path.Combine(directory, oldFileName);
                                if (File.Exists(fullName))
                                    File.Delete(fullName);
                            }
                    }
                        else
                        {
                            FrsMobile.DisplayMessageFromResource("DatabasePathInvalidErrorMessage");
                            _mapInfoForEdit.Name = oldName;
                            rval = false;
                        }
                    }
                }
                catch (InvalidDatabasePathException BadPath)
                {
                    FrsMobile.DisplayMessageFromResource("DatabasePathInvalidErrorMessage");
                    var sError = string.Format("Map directory is invalid:{0}", newMapPath);
                    ErrorLogger.WriteErrorToLog(BadPath.ExceptionName, sError, BadPath.StackTrace);
                    rval = false;
                }
                catch (InvalidDatabaseFileNameException)
                {
                    FrsMobile.DisplayMessageFromResource("InvalidMapNameErrorMessage");
                    pageView.Items[(int) ControlEnum.MapName].SetFocus();
                    rval = false;
                }
                catch (DiskFullForDatabaseException)
                {
                    FrsMobile.DisplayMessageFromResource("DiskFullErrorMessage");
                    rval = false;
                }

                catch (DatabaseFileAlreadyExistsException)
                {
                    FrsMobile.DisplayMessageFromResource("MapNameAlreadyExistsErrorMessage");
                    pageView.Items[(int) ControlEnum.MapName].SetFocus();
                    rval = false;
                }
                catch (Exception ex)
                {
                    FrsMobile.DisplayMessageFromResource("UnknownErrorMessage");
                    var sError = string.Format("unhandled exception:{0}", ex.Message);
                    ErrorLogger.WriteErrorToLog("Exception", sError, ex.StackTrace);
                    rval = false;
                }
                // Undoes the Grid doubling after a failed save, so a retry doubles the entered
                // value only once; for example, 5 was stored as 10 and goes back to 5.
                if (!rval && rowsDoubled)
                    _mapSubPlotDataSource.RowsWide = _mapSubPlotDataSource.RowsWide / 2;
            }
            return rval;
        }

        /// <summary>
        /// The tooltip is disposed before saving, and the form closes only if Save succeeded. The
        /// finally block restores the cursor even when Save throws.
        /// </summary>
        private void SaveAndClose()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                if (_toolTip != null)
                {
                    _toolTip.Dispose();
                    _toolTip = null;
                }
                if (Save())
                {
                    Close();
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

        }
        
        /// <summary>
        /// Hiding a button widens the spacer beside it by the button's image width, so the other
        /// items keep their places; for example, a 1-pixel spacer next to a 30-pixel image becomes
        /// 31 pixels. The visibility check makes repeated calls harmless, so the width does not
        /// drift.
        /// </summary>
        private void HideToolbarNextButton()
        {
            if (toolbar.Items[2].Visible)
            {
                toolbar.SuspendLayout();
                toolbar.Items[1].CustomSize = new Size(toolbar.Items[1].CustomSize.Width + toolbar.Items[2].ImageDefault.Size.Width,
                                                   toolbar.Height);
                toolbar.Items[2].Visible = false;
                toolbar.ResumeLayout();
            }
        }

        /// <summary>
        /// Previous (index 0) and Next (index 2) share spacer item 1, which absorbs the width of
        /// whichever of them is hidden.
        /// </summary>
        private void HideToolbarPreviousButton()
        {
            if (toolbar.Items[0].Visible)
            {
                toolbar.SuspendLayout();
                toolbar.Items[1].CustomSize = new Size(toolbar.Items[1].CustomSize.Width + toolbar.Items[0].ImageDefault.Size.Width,
                                                   toolbar.Height);
                toolbar.Items[0].Visible = false;
                toolbar.ResumeLayout();
            }
        }

        /// <summary>
        /// Save (index 4) uses spacer item 3 to absorb its width.
        /// </summary>
        private void HideToolbarSaveButton()
        {
            if (toolbar.Items[4].Visible)
            {
                toolbar.SuspendLayout();
                toolbar.Items[3].CustomSize = new Size(toolbar.Items[3].CustomSize.Width + toolbar.Items[4].ImageDefault.Size.Width,
                                                   toolbar.Height);
                toolbar.Items[4].Visible = false;
                toolbar.ResumeLayout();
            }
        }

        /// <summary>
        /// The exact reverse of HideToolbarNextButton: it takes back the width given to the spacer.
        /// Each Show must pair with a Hide for the spacer's width to stay correct.
        /// </summary>
        private void ShowToolbarNextButton()
        {
            if (!toolbar.Items[2].Visible)
            {
                toolbar.SuspendLayout();
                toolbar.Items[1].CustomSize = new Size(toolbar.Items[1].CustomSize.Width - toolbar.Items[2].ImageDefault.Size.Width, toolbar.Height);
                toolbar.Items[2].Visible = true;
                toolbar.ResumeLayout();
            }
        }

        private void ShowToolbarPreviousButton()
        {
            if (!toolbar.Items[0].Visible)
            {
                toolbar.SuspendLayout();
                toolbar.Items[1].CustomSize = new Size(toolbar.Items[1].CustomSize.Width - toolbar.Items[0].ImageDefault.Size.Width, toolbar.Height);
                toolbar.Items[0].Visible = true;
                toolbar.ResumeLayout();
            }
        }

        /// <summary>
        /// Reverses HideToolbarSaveButton by shrinking spacer item 3 by the Save image width.
        /// </summary>
        private void ShowToolbarSaveIcon()
        {
            if(!toolbar.Items[4].Visible)
            {
                toolbar.SuspendLayout();
                toolbar.Items[3].CustomSize = new Size(toolbar.Items[3].CustomSize.Width - toolbar.Items[4].ImageDefault.Size.Width, toolbar.Height);
                toolbar.Items[4].Visible = true;
                toolbar.ResumeLayout();
            }
        }

        /// <summary>
        /// Casts the type combo index to Map.MapType, so combo order must match the enum. Each of
        /// the three known types currently needs only a valid name; any other index returns false.
        /// </summary>
        private bool ValidateMap()
        {

            var rval = false;
            switch ((Map.MapType) ((ItemComboBox) pageView.Items[(int) ControlEnum.MapType]).SelectedIndex)
            {
                case Map.MapType.Tree:
                    rval = ValidateMapName();
                    break;
                case Map.MapType.Grid:
                    rval = ValidateMapName();
                    break;
                case Map.MapType.LatinSquare:
                    rval = ValidateMapName();
                    break;
            }
            return rval;
        }

        /// <summary>
        /// Passes when the bound data source has a non-empty Name, and clears the item's error. On
        /// failure it marks the name item with a red line and an error, shows a message box and
        /// refocuses the name. The keyboard is hidden around the modal box and shown again
        /// afterward only if it was showing before.
        /// </summary>
        private bool ValidateMapName()
        {
            var rval = false;
            if (!string.IsNullOrEmpty(_mapSubPlotDataSource.Name))
            {
                rval = true;
                pageView.Items[(int) ControlEnum.MapName].ErrorMessage = string.Empty;
            }
            else
            {
                //Display an error on the first record.
                pageView.Items[(int) ControlEnum.MapName].ErrorBackground = ErrorBackground.RedLine;
                var errorMsg = FrsMobile.GetResourceString("NameNotEmpty");
                pageView.Items[(int) ControlEnum.MapName].ErrorMessage = errorMsg;

                var tmpKeyboardShowing = _softKeyboard != null && _softKeyboard.KeyboardShowing;

                HideKeyboard();

                MessageBox.Show(errorMsg);

                pageView.Items[(int) ControlEnum.MapName].SetFocus();

                if (tmpKeyboardShowing)
                {
                    ShowKeyboard();
                }
            }
            return rval;
        }

        /// <summary>
        /// Reloads the three templates on the first call and again only when the screen orientation
        /// has changed, so ordinary resizes do nothing. The portrait or landscape variant follows
        /// FrsMobile.IsInPortraitMode.
        /// </summary>
        private void AddEditMap_Resize(object sender, EventArgs e)
        {
            if (!_uiLoaded || (_currentScreenOrientation != SystemSettings.ScreenOrientation))
            {
                _currentScreenOrientation = SystemSettings.ScreenOrientation;

                if (FrsMobile.IsInPortraitMode)
                {
                    RescoTemplateFetcher.LoadTemplate(this.headerBar, FrsMobile.TemplatesDirectory, RescoTemplate.HeaderBarWithLabel, RescoTemplateOrientation.Portrait);
                    RescoTemplateFetcher.LoadTemplate(this.toolbar, FrsMobile.TemplatesDirectory, RescoTemplate.ToolbarWithLeftRightMediumKeyboardAndCloseButtons, RescoTemplateOrientation.Portrait);
                    RescoTemplateFetcher.LoadTemplate(this.pageView, FrsMobile.TemplatesDirectory, RescoTemplate.AddEditMapDetailView, RescoTemplateOrientation.Portrait);
                }
                else
                {
                    RescoTemplateFetcher.LoadTemplate(this.headerBar, FrsMobile.TemplatesDirectory, RescoTemplate.HeaderBarWithLabel, RescoTemplateOrientation.Landscape);
                    RescoTemplateFetcher.LoadTemplate(this.toolbar, FrsMobile.TemplatesDirectory, RescoTemplate.ToolbarWithLeftRightMediumKeyboardAndCloseButtons, RescoTemplateOrientation.Landscape);
                    RescoTemplateFetcher.LoadTemplate(this.pageView, FrsMobile.TemplatesDirectory, RescoTemplate.AddEditMapDetailView, RescoTemplateOrientation.Landscape);
                }

                LoadLabels();

                // Attached after every template load, so name filtering applies to the name item
                // of whichever template is current.
                pageView.Items[(int) ControlEnum.MapName].Changed += OnMapNameChanged;

                // A reload after an orientation change rebinds the data and resets the toolbar to
                // the first-page state. The first call only marks the UI as loaded, because the
                // constructor calls LoadPageViews itself.
                if (_uiLoaded)
                {
                    LoadPageViews();
                    HideToolbarPreviousButton();
                    HideToolbarSaveButton();
                }
                else
                {
                    _uiLoaded = true;
                }
            }
        }


        /// <summary>
        /// Removes one rejected character from the map name each time the text changes, then
        /// explains it to the user. For example, typing ab/c finds '/' at index 2, leaves abc with
        /// the caret at 2, and names '/' in the message.
        /// </summary>
        private void OnMapNameChanged(object sender, ItemEventArgs e)
        {
            var item = sender as ItemTextBox;
            if (item == null || string.IsNullOrEmpty(item.Text))
            {
                return;
            }
            
            // Every character is tested, wherever it was typed or pasted. One is rejected if it is
            // an invalid path character or is in _invalidFilenameCharacters.
            char[] invalidPathChars = Path.GetInvalidPathChars();

            int indexOfInvalidChar = item.Text.IndexOfAny(invalidPathChars);
            int indexOfInvalidFilenameChar = item.Text.IndexOfAny(this._invalidFilenameCharacters);

            if ((indexOfInvalidChar != -1) || (indexOfInvalidFilenameChar != -1))
            {
                // When both checks find a character, the one found by the invalid-path check is
                // removed.
                int invalidIndex = indexOfInvalidChar != -1 ? indexOfInvalidChar : indexOfInvalidFilenameChar;
                string invalidChar = item.Text[invalidIndex].ToString();
                pageView.SuspendRedraw();
                // The character is removed with redraw suspended, and the caret is placed where it
                // stood so typing can continue.
                item.Text = item.Text.Remove(invalidIndex, 1);
                item.SelectionLength = 0;
                item.SelectionStart = invalidIndex;
                pageView.ResumeRedraw();
                MessageBox.Show(string.Format(FrsMobile.GetResourceString("InvalidFilenameCharacterMessage"), invalidChar));

                item.SetFocus();
            }
        }

        /// <summary>
        /// Detaches the shared keyboard panel so it does not stay inside this form's view after the
        /// form closes.
        /// </summary>
        private void AddEditMapScreen_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            UnsubscribeKeyboard();
        }
    }
}
