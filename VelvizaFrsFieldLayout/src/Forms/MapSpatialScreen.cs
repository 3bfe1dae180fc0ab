/*
 * Runs the field map screen: a touch map of a field's plot grid built from two GPS base points,
 * with the live GPS position, navigation, measuring and base point editing, and one info panel
 * below or beside the map at a time. The constructor loads the map through MapDatabaseHelper,
 * builds a FieldMapper plus compass and measure helpers around it, restores the stored base points
 * and, when both exist, draws the grid. Mapper events fill the detail views, while GPS events
 * arrive off the UI thread and update controls through ThreadSafe; a one-second timer switches
 * between the coordinate labels and a no-fix status. _currentActivePanel holds the mode, and
 * ShowActivePanel must run after each change. An orientation change reloads XML templates that
 * replace the detail items, so item fields, labels, formats and the filler handler are bound
 * again, and the dialogs that log points or show diagnostics are bracketed by removing and
 * restoring this form's GPS handlers.
 */
using System;
using System.Data.SqlTypes;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Exceptions;
using Velviza.Frs.Database.Data;
using Velviza.Frs.FieldLayout.Controls;
using Velviza.Gps;
using Microsoft.WindowsCE.Forms;
using Velviza.FRS.Logger;
using Velviza.Gps.Strings;
using Resco.Controls.CommonControls;
using Resco.Controls.DetailView;
using Resco.Controls.NumericUpDown;
using Resco.Controls.OutlookControls;
using System.Media;

namespace Velviza.Frs.FieldLayout.Forms
{
    /// <summary>
    /// Provides the form for the map screen of FRS FieldLayout.
    /// </summary>
    public class MapSpatialScreen : Form
    {
        /// <summary>
        /// This is compared with the compass plotter's distance to the destination, to switch
        /// between maximum zoom and the extent.
        /// </summary>
        private const int AutoZoomThreshold = 5;
        /// <summary>
        /// The P (240x320) template names are loaded by RestorePanelControlsForPortrait and the L
        /// (320x240) names by RestorePanelControlsForLandscape, each joined to
        /// FrsFieldLayout.TemplatesDirectory. A loaded base point template must contain items named
        /// txtBaseLineDistance and numOffset, because the fields are rebound by those names.
        /// </summary>
        private const string BasePointTemplate240X320PFile = "SpaBasePnt240x320P.xml";
        private const string BasePointTemplate320X240LFile = "SpaBasePnt320x240L.xml";
        /// <summary>
        /// ShowNoGpsFix beeps only while _beepCount is below this value, and HandleCoordinate sets
        /// the count back to 0 when a fix arrives.
        /// </summary>
        private const int Beeplimit = 4;
        /// <summary>
        /// CloseButtonIndex and MenuButtonIndex index toolbarMain. The other button indexes index
        /// toolbarMap, in the order its items are added.
        /// </summary>
        private const int CloseButtonIndex = 2;
        /// <summary>
        /// The fourth toolbarMap item. SetLabelsFromResource overwrites its designer text with the
        /// DiagnosticsLabel resource, and MapToolbarClick opens the GPS screen for it.
        /// </summary>
        private const int DiagnosticsButtonIndex = 3;
        /// <summary>
        /// EditButtonIndex and CloseButtonIndex share the value 2 but index different toolbars, so
        /// MapToolbarClick and MainToolbarClick each switch only on their own toolbar's
        /// SelectedIndex.
        /// </summary>
        private const int EditButtonIndex = 2;
        /// <summary>
        /// Loaded into toolbarMain on every template load. The loaded items must keep the menu item
        /// at index 0 and the close item at index 2, or MainToolbarClick and SetLabelsFromResource
        /// address the wrong item.
        /// </summary>
        private const string MainMenuTemplate240X320File = "ToolbarWithMenuButton240x320.xml";
        private const string MainMenuTemplate320X240File = "ToolbarWithMenuButton320x240.xml";
        /// <summary>
        /// Loaded into detailViewMapInfo. The template must name its items txtNumRanges,
        /// txtNumRows, txtTotalPlots and txtAvailablePlots, since the fields are rebound by those
        /// names after the load.
        /// </summary>
        private const string MapInfoTemplate240X320PFile = "SpaMapInfo240x320P.xml";
        private const string MapInfoTemplate320X240LFile = "SpaMapInfo320x240L.xml";
        /// <summary>
        /// Loaded into toolbarMap. Its items must come in the order Navigate, Measure, Edit,
        /// Diagnostics that the four map button index constants assume, and there must be at least
        /// four, since SetLabelsFromResource indexes up to 3.
        /// </summary>
        private const string MapMenuTemplate240X320File = "SpaMapToolbar240x320.xml";
        private const string MapMenuTemplate320X240File = "SpaMapToolbar320x240.xml";
        private const int MeasureButtonIndex = 1;
        /// <summary>
        /// Loaded into detailViewMeasure. The items txtMeasureFrom, txtMeasureTo and
        /// txtMeasureDistance are rebound by name and then handed to the Measure helper.
        /// </summary>
        private const string MeasureTemplate240X320PFile = "SpaMeasure240x320P.xml";
        private const string MeasureTemplate320X240LFile = "SpaMeasure320x240L.xml";
        private const int MenuButtonIndex = 0;
        private const int NavigateButtonIndex = 0;
        /// <summary>
        /// Loaded into detailViewNavigation. The items txtNavTo and txtNavDistance are rebound by
        /// name and then handed to the compass plotter.
        /// </summary>
        private const string NavigationTemplate240X320PFile = "SpaNavigation240x320P.xml";
        private const string NavigationTemplate320X240LFile = "SpaNavigation320x240L.xml";
        /// <summary>
        /// The minimum finger movement, in pixels, before a touch counts as a drag.
        /// </summary>
        private const int PanSensitivity = 10;
        /// <summary>
        /// Loaded into detailViewPlotInfo. Its range, row and filler items are rebound by name,
        /// while the Deselect button stays a form control that is only repositioned.
        /// </summary>
        private const string PlotInfoTemplate240X320PFile = "SpaPlotInfo240x320P.xml";
        private const string PlotInfoTemplate320X240LFile = "SpaPlotInfo320x240L.xml";
        /// <summary>
        /// Loaded into detailViewPointInfo. The name and coordinate items are rebound by name,
        /// while the Move, Delete and Deselect buttons stay form controls that are only
        /// repositioned.
        /// </summary>
        private const string PointInfoTemplate240X320PFile = "SpaPointInfo240x320P.xml";
        private const string PointInfoTemplate320X240LFile = "SpaPointInfo320x240L.xml";

        /// <summary>
        /// This is static, so every instance of this screen shares it.
        /// </summary>
        private static int _beepCount;
        /// <summary>
        /// Created once in the constructor. It supplies the map, the total and usable plot counts
        /// and the filler positions, and it writes filler changes and the plot removals after a map
        /// size edit.
        /// </summary>
        private readonly MapDatabaseHelper _databaseHelper;
        /// <summary>
        /// Computed once at construction. When true, every UpdateMap call in this form is skipped,
        /// so base point changes live only in _map and the mapper.
        /// </summary>
        private readonly bool _inDemoMode;
        /// <summary>
        /// The Map object taken from the helper. Base point coordinates are copied onto it from the
        /// mapper before each UpdateMap, and its MapSize supplies the range and row counts shown in
        /// map info.
        /// </summary>
        private readonly Map _map;

        /// <summary>
        /// Set on MouseDown and cleared on MouseUp, so MapMouseMove pans only while a finger or
        /// stylus is down.
        /// </summary>
        private bool _allowDrag;
        /// <summary>
        /// Passed to SelectFeatureOrPlot on every tap. HandleMeasureButtonClick turns it on;
        /// Measure Done and entering navigation from Measure turn it off.
        /// </summary>
        private bool _allowMultiSelect;
        /// <summary>
        /// Off-screen bitmap matching spatialMap's size. MapPaint creates it on demand, MapResize
        /// drops it so it is rebuilt at the new size, and Dispose releases it.
        /// </summary>
        private Bitmap _buffer;
        /// <summary>
        /// Draws the navigation compass and holds the current and destination coordinates;
        /// HandleCoordinate reads its distance between them to decide auto zoom.
        /// </summary>
        private CompassArrowPlotter _compassArrowPlotter;
        /// <summary>
        /// Until the constructor assigns it, this holds the enum's zero value, Measure. Panel
        /// switches write it and then call ShowActivePanel.
        /// </summary>
        private ActivePanel _currentActivePanel;
        /// <summary>
        /// Set by MapMouseMove once a drag passes PanSensitivity and cleared by the next MouseUp,
        /// which then skips selection.
        /// </summary>
        private bool _dragging;
        /// <summary>
        /// The last touch point used as the pan reference. MouseDown sets it, and each pan step in
        /// MapMouseMove moves it to the new touch.
        /// </summary>
        private Point _dragOrigin;
        /// <summary>
        /// Created in InitializeSpatialScreen and disposed in Dispose, which sets it back to null;
        /// several handlers check it for null before use.
        /// </summary>
        private FieldMapper _fieldMapper;
        /// <summary>
        /// Shows the measure points and their distance in the measure detail view. It holds item
        /// references, which the Restore methods replace after each template load.
        /// </summary>
        private Measure _measure;
        /// <summary>
        /// The orientation at the last template load, compared in SpatialScreenResize to detect a
        /// rotation.
        /// </summary>
        private ScreenOrientation _previousScreenOrientation;
        /// <summary>
        /// False until the first template load in SpatialScreenResize, which forces that load
        /// whatever the orientation.
        /// </summary>
        private bool _templatesLoaded;
        private IContainer components;
        private ToolbarControl toolbarMap;
        private ToolbarItem btnNavigate;
        private ToolbarItem btnMeasure;
        private ToolbarItem btnEdit;
        private ToolbarItem btnDiagnostics;
        private Panel pnlMap;
        private Panel pnlMapInfo;
        private ImageButton btnExtent;
        private ImageButton btnZoomOut;
        private ImageButton btnZoomIn;
        private ImageButton btnCenter;
        private Panel pnlBaselineInfo;
        private DetailView detailViewBasePoint;
        /// <summary>
        /// Holds the base point offset the user types in display units with two decimals;
        /// SetBasePointClick reads it only when it sets the right base point.
        /// </summary>
        private ItemNumeric numOffset;
        private ImageButton btnSetPoint;
        private DetailView detailViewMapInfo;
        private Panel pnlPointInfo;
        private DetailView detailViewPointInfo;
        private Panel pnlMeasure;
        private DetailView detailViewMeasure;
        private ItemTextBox txtMeasureFrom;
        private ItemTextBox txtMeasureTo;
        private Panel pnlNavigation;
        private PictureBox picCompassPlot;
        private DetailView detailViewNavigation;
        private ItemTextBox txtNavTo;
        /// <summary>
        /// The map drawing surface; its mouse, resize and paint events drive panning, selection,
        /// resizing and drawing.
        /// </summary>
        private DoubleBufferedPanel spatialMap;
        private ItemTextBox txtBaseLineDistance;
        private ItemTextBox txtNavDistance;
        private ItemTextBox txtFeatureName;
        private ItemTextBox txtFeatureLatitude;
        private ItemTextBox txtFeatureLongitude;
        private ImageButton btnNavigationDone;
        private ImageButton btnMeasureDone;
        private ToolbarControl toolbarMain;
        private ItemTextBox txtNumRanges;
        private ItemTextBox txtNumRows;
        private ItemTextBox txtTotalPlots;
        private ItemTextBox txtAvailablePlots;
        private ItemTextBox txtMeasureDistance;
        private Label lblLat;
        private Label lblLong;
        private ImageButton btnDeletePoint;
        private Panel pnlPlotInfo;
        private ImageButton btnDeselectPlot;
        private DetailView detailViewPlotInfo;
        private ItemTextBox txtPlotRange;
        private ItemTextBox txtPlotRow;
        private ItemCheckBox chkPlotIsFiller;
        /// <summary>
        /// A 10-pixel borderless spacer item between the row text and the filler check box in the
        /// plot detail view.
        /// </summary>
        private Item seperator;
        private Label lblGpsStatus;
        /// <summary>
        /// Ticks every 1000 ms into GpsTimerTick. SubscribeGpsEvents enables it and
        /// UnsubscriveGpsEvents disables it.
        /// </summary>
        private Timer GpsTimer;
        private ImageButton btnDeselectPoint;
        private ImageButton btnMovePoint;
        /// <summary>
        /// toolbarMain items in index order: the menu item (0), a fixed-width spacer with no
        /// behaviour (1) and the image-only item that closes the form (2).
        /// </summary>
        private ToolbarItem toolbarItem1;
        private ToolbarItem toolbarItem2;
        private ToolbarItem toolbarItem3;
        /// <summary>
        /// toolbarMap items in the order they are added, which the Navigate, Measure, Edit and
        /// Diagnostics index constants (0 to 3) follow.
        /// </summary>
        private ToolbarItem ToolbarItem22;
        private ToolbarItem ToolbarItem33;
        private ToolbarItem ToolbarItem4;
        private ToolbarItem ToolbarItem5;

        #region Private Enumerations

        /// <summary>
        /// Selects which bottom panel ShowActivePanel raises; any value without its own case shows
        /// map info.
        /// </summary>
        private enum ActivePanel
        {
            /// <summary>
            /// Raises pnlMeasure; taps may select a second feature as measure point 2.
            /// </summary>
            Measure,
            /// <summary>
            /// Raises pnlNavigation with the compass; this is the only mode in which
            /// HandleCoordinate auto-zooms.
            /// </summary>
            Navigate,
            /// <summary>
            /// Raises pnlMapInfo with the range, row and plot counts; it is also the panel shown by
            /// the default case of ShowActivePanel.
            /// </summary>
            MapInfo,
            /// <summary>
            /// Raises pnlPlotInfo for the selected plot's range, row and filler flag.
            /// </summary>
            PlotInfo,
            /// <summary>
            /// Raises pnlPointInfo for the selected feature's name and coordinates.
            /// </summary>
            FeatureInfo,
            /// <summary>
            /// Raises pnlBaselineInfo, from which the base points are logged.
            /// </summary>
            BaseLine
        }

        #endregion
        #region Disposer

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // All of this cleanup runs only when components is set. The timer is stopped before it
            // is disposed so that no tick arrives during teardown.
            if (disposing && components != null)
            {
                components.Dispose();

                // The mapper and the buffer are disposed after the components, and their fields
                // are set to null so later null checks see them as gone.
                if (_fieldMapper != null)
                {
                    _fieldMapper.Dispose();
                    _fieldMapper = null;
                }

                if (_buffer != null)
                {
                    _buffer.Dispose();
                    _buffer = null;
                }

                if (GpsTimer != null)
                {
                    GpsTimer.Enabled = false;
                    GpsTimer.Dispose();
                    GpsTimer = null;
                }
            }

            // The base class runs in every case, whether or not the block above ran.
            base.Dispose(disposing);
        }

        #endregion
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {

			ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapSpatialScreen));
			this.toolbarMap = new Resco.Controls.CommonControls.ToolbarControl();
			this.ToolbarItem22 = new Resco.Controls.CommonControls.ToolbarItem();
			this.ToolbarItem33 = new Resco.Controls.CommonControls.ToolbarItem();
			this.ToolbarItem4 = new Resco.Controls.CommonControls.ToolbarItem();
			this.ToolbarItem5 = new Resco.Controls.CommonControls.ToolbarItem();
			this.pnlMap = new System.Windows.Forms.Panel();
			this.pnlMapInfo = new System.Windows.Forms.Panel();
			this.detailViewMapInfo = new Resco.Controls.DetailView.DetailView();
			this.txtNumRanges = new Resco.Controls.DetailView.ItemTextBox();
			this.txtNumRows = new Resco.Controls.DetailView.ItemTextBox();
			this.txtTotalPlots = new Resco.Controls.DetailView.ItemTextBox();
			this.txtAvailablePlots = new Resco.Controls.DetailView.ItemTextBox();
			this.pnlMeasure = new System.Windows.Forms.Panel();
			this.btnMeasureDone = new Resco.Controls.OutlookControls.ImageButton();
			this.detailViewMeasure = new Resco.Controls.DetailView.DetailView();
			this.txtMeasureFrom = new Resco.Controls.DetailView.ItemTextBox();
			this.txtMeasureTo = new Resco.Controls.DetailView.ItemTextBox();
			this.txtMeasureDistance = new Resco.Controls.DetailView.ItemTextBox();
			this.pnlPlotInfo = new System.Windows.Forms.Panel();
			this.btnDeselectPlot = new Resco.Controls.OutlookControls.ImageButton();
			this.detailViewPlotInfo = new Resco.Controls.DetailView.DetailView();
			this.txtPlotRange = new Resco.Controls.DetailView.ItemTextBox();
			this.txtPlotRow = new Resco.Controls.DetailView.ItemTextBox();
			this.seperator = new Resco.Controls.DetailView.Item();
			this.chkPlotIsFiller = new Resco.Controls.DetailView.ItemCheckBox();
			this.btnExtent = new Resco.Controls.OutlookControls.ImageButton();
			this.btnZoomOut = new Resco.Controls.OutlookControls.ImageButton();
			this.btnZoomIn = new Resco.Controls.OutlookControls.ImageButton();
			this.btnCenter = new Resco.Controls.OutlookControls.ImageButton();
			this.pnlBaselineInfo = new System.Windows.Forms.Panel();
			this.btnSetPoint = new Resco.Controls.OutlookControls.ImageButton();
			this.detailViewBasePoint = new Resco.Controls.DetailView.DetailView();
			this.txtBaseLineDistance = new Resco.Controls.DetailView.ItemTextBox();
			this.numOffset = new Resco.Controls.DetailView.ItemNumeric();
			this.pnlPointInfo = new System.Windows.Forms.Panel();
			this.btnDeselectPoint = new Resco.Controls.OutlookControls.ImageButton();
			this.btnMovePoint = new Resco.Controls.OutlookControls.ImageButton();
			this.btnDeletePoint = new Resco.Controls.OutlookControls.ImageButton();
			this.detailViewPointInfo = new Resco.Controls.DetailView.DetailView();
			this.txtFeatureName = new Resco.Controls.DetailView.ItemTextBox();
			this.txtFeatureLatitude = new Resco.Controls.DetailView.ItemTextBox();
			this.txtFeatureLongitude = new Resco.Controls.DetailView.ItemTextBox();
			this.pnlNavigation = new System.Windows.Forms.Panel();
			this.btnNavigationDone = new Resco.Controls.OutlookControls.ImageButton();
			this.detailViewNavigation = new Resco.Controls.DetailView.DetailView();
			this.txtNavTo = new Resco.Controls.DetailView.ItemTextBox();
			this.txtNavDistance = new Resco.Controls.DetailView.ItemTextBox();
			this.picCompassPlot = new System.Windows.Forms.PictureBox();
			this.toolbarMain = new Resco.Controls.CommonControls.ToolbarControl();
			this.toolbarItem1 = new Resco.Controls.CommonControls.ToolbarItem();
			this.toolbarItem2 = new Resco.Controls.CommonControls.ToolbarItem();
			this.toolbarItem3 = new Resco.Controls.CommonControls.ToolbarItem();
			this.lblLat = new System.Windows.Forms.Label();
			this.lblLong = new System.Windows.Forms.Label();
			this.lblGpsStatus = new System.Windows.Forms.Label();
			this.GpsTimer = new System.Windows.Forms.Timer();
			this.spatialMap = new Velviza.Frs.FieldLayout.Controls.DoubleBufferedPanel();
			(this.pnlMap).SuspendLayout();
			(this.pnlMapInfo).SuspendLayout();
			(this.pnlMeasure).SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.btnMeasureDone)).BeginInit();
			(this.pnlPlotInfo).SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.btnDeselectPlot)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnExtent)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnZoomOut)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnZoomIn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCenter)).BeginInit();
			(this.pnlBaselineInfo).SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.btnSetPoint)).BeginInit();
			(this.pnlPointInfo).SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.btnDeselectPoint)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnMovePoint)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnDeletePoint)).BeginInit();
			(this.pnlNavigation).SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.btnNavigationDone)).BeginInit();
			this.SuspendLayout();
			// 
			// toolbarMap
			// 
			this.toolbarMap.BackgroundImage = (System.Drawing.Bitmap)(resources.GetObject("toolbarMap.BackgroundImage"));
			this.toolbarMap.EnableArrowsTransparency = false;
			this.toolbarMap.Items.Add(this.ToolbarItem22);
			this.toolbarMap.Items.Add(this.ToolbarItem33);
			this.toolbarMap.Items.Add(this.ToolbarItem4);
			this.toolbarMap.Items.Add(this.ToolbarItem5);
			this.toolbarMap.Location = new System.Drawing.Point(0, 185);
			this.toolbarMap.Name = "toolbarMap";
			this.toolbarMap.SelectedIndex = -1;
			this.toolbarMap.Size = new System.Drawing.Size(240, 0);
			this.toolbarMap.TabIndex = 1;
			this.toolbarMap.TouchSensitivity = 10;
			this.toolbarMap.ItemEntered += new System.EventHandler(this.MapToolbarClick);
			// 
			// ToolbarItem22
			// 
			this.ToolbarItem22.BackColor = System.Drawing.Color.Transparent;
			this.ToolbarItem22.CustomSize = new System.Drawing.Size(75, 52);
			this.ToolbarItem22.FocusedColor = System.Drawing.Color.Transparent;
			this.ToolbarItem22.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopMiddle;
			this.ToolbarItem22.ImageDefault = (System.Drawing.Bitmap)(resources.GetObject("ToolbarItem22.ImageDefault"));
			this.ToolbarItem22.ImagePressed = (System.Drawing.Bitmap)(resources.GetObject("ToolbarItem22.ImagePressed"));
			this.ToolbarItem22.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Fixed;
			this.ToolbarItem22.Name = "ToolbarItem22";
			this.ToolbarItem22.Text = "Navigate";
			this.ToolbarItem22.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
			this.ToolbarItem22.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Button;
			// 
			// ToolbarItem33
			// 
			this.ToolbarItem33.BackColor = System.Drawing.Color.Transparent;
			this.ToolbarItem33.CustomSize = new System.Drawing.Size(75, 52);
			this.ToolbarItem33.FocusedColor = System.Drawing.Color.Transparent;
			this.ToolbarItem33.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopMiddle;
			this.ToolbarItem33.ImageDefault = (System.Drawing.Bitmap)(resources.GetObject("ToolbarItem33.ImageDefault"));
			this.ToolbarItem33.ImagePressed = (System.Drawing.Bitmap)(resources.GetObject("ToolbarItem33.ImagePressed"));
			this.ToolbarItem33.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Fixed;
			this.ToolbarItem33.Name = "ToolbarItem33";
			this.ToolbarItem33.Text = "Measure";
			this.ToolbarItem33.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
			this.ToolbarItem33.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Button;
			// 
			// ToolbarItem4
			// 
			this.ToolbarItem4.BackColor = System.Drawing.Color.Transparent;
			this.ToolbarItem4.CustomSize = new System.Drawing.Size(75, 52);
			this.ToolbarItem4.FocusedColor = System.Drawing.Color.Transparent;
			this.ToolbarItem4.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopMiddle;
			this.ToolbarItem4.ImageDefault = (System.Drawing.Bitmap)(resources.GetObject("ToolbarItem4.ImageDefault"));
			this.ToolbarItem4.ImagePressed = (System.Drawing.Bitmap)(resources.GetObject("ToolbarItem4.ImagePressed"));
			this.ToolbarItem4.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Fixed;
			this.ToolbarItem4.Name = "ToolbarItem4";
			this.ToolbarItem4.Text = "Edit";
			this.ToolbarItem4.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
			this.ToolbarItem4.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Button;
			// 
			// ToolbarItem5
			// 
			this.ToolbarItem5.BackColor = System.Drawing.Color.Transparent;
			this.ToolbarItem5.CustomSize = new System.Drawing.Size(75, 52);
			this.ToolbarItem5.FocusedColor = System.Drawing.Color.Transparent;
			this.ToolbarItem5.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopMiddle;
			this.ToolbarItem5.ImageDefault = (System.Drawing.Bitmap)(resources.GetObject("ToolbarItem5.ImageDefault"));
			this.ToolbarItem5.ImagePressed = (System.Drawing.Bitmap)(resources.GetObject("ToolbarItem5.ImagePressed"));
			this.ToolbarItem5.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Fixed;
			this.ToolbarItem5.Name = "ToolbarItem5";
			this.ToolbarItem5.Text = "GPS Setup";
			this.ToolbarItem5.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
			this.ToolbarItem5.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Button;
			// 
			// pnlMap
			// 
			this.pnlMap.BackColor = System.Drawing.Color.Black;
			this.pnlMap.Controls.Add(this.spatialMap);
			this.pnlMap.Location = new System.Drawing.Point(2, 2);
			this.pnlMap.Name = "pnlMap";
			this.pnlMap.Size = new System.Drawing.Size(235, 154);
			// 
			// pnlMapInfo
			// 
			this.pnlMapInfo.BackColor = System.Drawing.Color.LightGray;
			this.pnlMapInfo.Controls.Add(this.detailViewMapInfo);
			this.pnlMapInfo.Location = new System.Drawing.Point(0, 185);
			this.pnlMapInfo.Name = "pnlMapInfo";
			this.pnlMapInfo.Size = new System.Drawing.Size(240, 81);
			// 
			// detailViewMapInfo
			// 
			this.detailViewMapInfo.BackColor = System.Drawing.Color.LightGray;
			this.detailViewMapInfo.Dock = System.Windows.Forms.DockStyle.Top;
			this.detailViewMapInfo.Items.Add(this.txtNumRanges);
			this.detailViewMapInfo.Items.Add(this.txtNumRows);
			this.detailViewMapInfo.Items.Add(this.txtTotalPlots);
			this.detailViewMapInfo.Items.Add(this.txtAvailablePlots);
			this.detailViewMapInfo.Location = new System.Drawing.Point(0, 0);
			this.detailViewMapInfo.Name = "detailViewMapInfo";
			this.detailViewMapInfo.SeparatorWidth = 2;
			this.detailViewMapInfo.Size = new System.Drawing.Size(240, 81);
			this.detailViewMapInfo.TabIndex = 0;
			this.detailViewMapInfo.TabStop = false;
			// 
			// txtNumRanges
			// 
			this.txtNumRanges.Height = 15;
			this.txtNumRanges.Label = "Ranges:";
			this.txtNumRanges.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.txtNumRanges.LabelFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.txtNumRanges.Name = "txtNumRanges";
			this.txtNumRanges.NewLine = false;
			this.txtNumRanges.ReadOnly = true;
			this.txtNumRanges.Style = Resco.Controls.DetailView.RescoItemStyle.Flat;
			this.txtNumRanges.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			// 
			// txtNumRows
			// 
			this.txtNumRows.Height = 15;
			this.txtNumRows.Label = "Rows:";
			this.txtNumRows.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.txtNumRows.LabelFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.txtNumRows.Name = "txtNumRows";
			this.txtNumRows.NewLine = false;
			this.txtNumRows.ReadOnly = true;
			this.txtNumRows.Style = Resco.Controls.DetailView.RescoItemStyle.Flat;
			this.txtNumRows.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			// 
			// txtTotalPlots
			// 
			this.txtTotalPlots.Height = 15;
			this.txtTotalPlots.Label = "Total Plots:";
			this.txtTotalPlots.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.txtTotalPlots.LabelFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.txtTotalPlots.Name = "txtTotalPlots";
			this.txtTotalPlots.ReadOnly = true;
			this.txtTotalPlots.Style = Resco.Controls.DetailView.RescoItemStyle.Flat;
			this.txtTotalPlots.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			// 
			// txtAvailablePlots
			// 
			this.txtAvailablePlots.Height = 15;
			this.txtAvailablePlots.Label = "Usable Plots:";
			this.txtAvailablePlots.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.txtAvailablePlots.LabelFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.txtAvailablePlots.Name = "txtAvailablePlots";
			this.txtAvailablePlots.NewLine = false;
			this.txtAvailablePlots.ReadOnly = true;
			this.txtAvailablePlots.Style = Resco.Controls.DetailView.RescoItemStyle.Flat;
			this.txtAvailablePlots.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			// 
			// pnlMeasure
			// 
			this.pnlMeasure.BackColor = System.Drawing.Color.LightGray;
			this.pnlMeasure.Controls.Add(this.btnMeasureDone);
			this.pnlMeasure.Controls.Add(this.detailViewMeasure);
			this.pnlMeasure.Location = new System.Drawing.Point(0, 185);
			this.pnlMeasure.Name = "pnlMeasure";
			this.pnlMeasure.Size = new System.Drawing.Size(240, 81);
			// 
			// btnMeasureDone
			// 
			this.btnMeasureDone.BackColor = System.Drawing.Color.DarkGray;
			this.btnMeasureDone.Checked = false;
			this.btnMeasureDone.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.btnMeasureDone.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Black, Resco.Controls.OutlookControls.FillDirection.LeftToRight);
			this.btnMeasureDone.GradientColorsPressed = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.LightGray, Resco.Controls.OutlookControls.FillDirection.LeftToRight);
			this.btnMeasureDone.ImageAlignment = Resco.Controls.OutlookControls.Alignment.TopMiddle;
			this.btnMeasureDone.Location = new System.Drawing.Point(154, 48);
			this.btnMeasureDone.Name = "btnMeasureDone";
			this.btnMeasureDone.Size = new System.Drawing.Size(46, 17);
			this.btnMeasureDone.TabIndex = 1;
			this.btnMeasureDone.TextDefault = "Done";
			this.btnMeasureDone.TextLocation = new System.Drawing.Point(-1, -1);
			this.btnMeasureDone.Click += new System.EventHandler(this.btnMeasureDone_Click);
			// 
			// detailViewMeasure
			// 
			this.detailViewMeasure.BackColor = System.Drawing.Color.LightGray;
			this.detailViewMeasure.Dock = System.Windows.Forms.DockStyle.Top;
			this.detailViewMeasure.Items.Add(this.txtMeasureFrom);
			this.detailViewMeasure.Items.Add(this.txtMeasureTo);
			this.detailViewMeasure.Items.Add(this.txtMeasureDistance);
			this.detailViewMeasure.LabelWidth = 53;
			this.detailViewMeasure.Location = new System.Drawing.Point(0, 0);
			this.detailViewMeasure.Name = "detailViewMeasure";
			this.detailViewMeasure.Size = new System.Drawing.Size(240, 63);
			this.detailViewMeasure.TabIndex = 0;
			// 
			// txtMeasureFrom
			// 
			this.txtMeasureFrom.Height = 15;
			this.txtMeasureFrom.Label = "Point 1";
			this.txtMeasureFrom.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.txtMeasureFrom.LabelFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.txtMeasureFrom.Name = "txtMeasureFrom";
			this.txtMeasureFrom.NewLine = false;
			this.txtMeasureFrom.Style = Resco.Controls.DetailView.RescoItemStyle.Flat;
			this.txtMeasureFrom.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			// 
			// txtMeasureTo
			// 
			this.txtMeasureTo.Height = 15;
			this.txtMeasureTo.Label = "Point 2";
			this.txtMeasureTo.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.txtMeasureTo.LabelFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.txtMeasureTo.Name = "txtMeasureTo";
			this.txtMeasureTo.NewLine = false;
			this.txtMeasureTo.Style = Resco.Controls.DetailView.RescoItemStyle.Flat;
			this.txtMeasureTo.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			// 
			// txtMeasureDistance
			// 
			this.txtMeasureDistance.Height = 15;
			this.txtMeasureDistance.ItemWidth = 120;
			this.txtMeasureDistance.Label = "Distance";
			this.txtMeasureDistance.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.txtMeasureDistance.LabelFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.txtMeasureDistance.Name = "txtMeasureDistance";
			this.txtMeasureDistance.Style = Resco.Controls.DetailView.RescoItemStyle.Flat;
			this.txtMeasureDistance.Text = "0";
			this.txtMeasureDistance.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			// 
			// pnlPlotInfo
			// 
			this.pnlPlotInfo.BackColor = System.Drawing.Color.LightGray;
			this.pnlPlotInfo.Controls.Add(this.btnDeselectPlot);
			this.pnlPlotInfo.Controls.Add(this.detailViewPlotInfo);
			this.pnlPlotInfo.Location = new System.Drawing.Point(0, 185);
			this.pnlPlotInfo.Name = "pnlPlotInfo";
			this.pnlPlotInfo.Size = new System.Drawing.Size(240, 81);
			// 
			// btnDeselectPlot
			// 
			this.btnDeselectPlot.BackColor = System.Drawing.Color.DarkGray;
			this.btnDeselectPlot.Checked = false;
			this.btnDeselectPlot.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Black, Resco.Controls.OutlookControls.FillDirection.LeftToRight);
			this.btnDeselectPlot.GradientColorsPressed = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.LightGray, Resco.Controls.OutlookControls.FillDirection.LeftToRight);
			this.btnDeselectPlot.ImageAlignment = Resco.Controls.OutlookControls.Alignment.TopMiddle;
			this.btnDeselectPlot.Location = new System.Drawing.Point(145, 49);
			this.btnDeselectPlot.Name = "btnDeselectPlot";
			this.btnDeselectPlot.Size = new System.Drawing.Size(64, 20);
			this.btnDeselectPlot.TabIndex = 1;
			this.btnDeselectPlot.TextDefault = "Deselect";
			this.btnDeselectPlot.TextLocation = new System.Drawing.Point(-1, -1);
			this.btnDeselectPlot.Click += new System.EventHandler(this.btnDeselectPlot_Click);
			// 
			// detailViewPlotInfo
			// 
			this.detailViewPlotInfo.BackColor = System.Drawing.Color.LightGray;
			this.detailViewPlotInfo.Dock = System.Windows.Forms.DockStyle.Top;
			this.detailViewPlotInfo.Items.Add(this.txtPlotRange);
			this.detailViewPlotInfo.Items.Add(this.txtPlotRow);
			this.detailViewPlotInfo.Items.Add(this.seperator);
			this.detailViewPlotInfo.Items.Add(this.chkPlotIsFiller);
			this.detailViewPlotInfo.Location = new System.Drawing.Point(0, 0);
			this.detailViewPlotInfo.Name = "detailViewPlotInfo";
			this.detailViewPlotInfo.SeparatorWidth = 0;
			this.detailViewPlotInfo.Size = new System.Drawing.Size(240, 81);
			this.detailViewPlotInfo.TabIndex = 0;
			// 
			// txtPlotRange
			// 
			this.txtPlotRange.Height = 20;
			this.txtPlotRange.Label = "Range:";
			this.txtPlotRange.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.txtPlotRange.LabelFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.txtPlotRange.LabelWidth = 120;
			this.txtPlotRange.Name = "txtPlotRange";
			this.txtPlotRange.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			// 
			// txtPlotRow
			// 
			this.txtPlotRow.Height = 20;
			this.txtPlotRow.Label = "Row:";
			this.txtPlotRow.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.txtPlotRow.LabelFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.txtPlotRow.LabelWidth = 120;
			this.txtPlotRow.Name = "txtPlotRow";
			this.txtPlotRow.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			// 
			// seperator
			// 
			this.seperator.Height = 10;
			this.seperator.ItemBorder = Resco.Controls.DetailView.ItemBorder.None;
			this.seperator.Name = "seperator";
			// 
			// chkPlotIsFiller
			// 
			this.chkPlotIsFiller.Height = 8;
			this.chkPlotIsFiller.ItemBorder = Resco.Controls.DetailView.ItemBorder.Bottom;
			this.chkPlotIsFiller.ItemWidth = 90;
			this.chkPlotIsFiller.Label = "Filler";
			this.chkPlotIsFiller.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.chkPlotIsFiller.LabelFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.chkPlotIsFiller.Name = "chkPlotIsFiller";
			this.chkPlotIsFiller.QuickChange = true;
			this.chkPlotIsFiller.Style = Resco.Controls.DetailView.RescoItemStyle.Office2003;
			this.chkPlotIsFiller.ThreeState = false;
			// 
			// btnExtent
			// 
			this.btnExtent.BackColor = System.Drawing.Color.Transparent;
			this.btnExtent.Checked = false;
			this.btnExtent.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Black, Resco.Controls.OutlookControls.FillDirection.LeftToRight);
			this.btnExtent.GradientColorsPressed = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.LightGray, Resco.Controls.OutlookControls.FillDirection.LeftToRight);
			this.btnExtent.ImageDefault = (System.Drawing.Image)(resources.GetObject("btnExtent.ImageDefault"));
			this.btnExtent.ImagePressed = (System.Drawing.Image)(resources.GetObject("btnExtent.ImagePressed"));
			this.btnExtent.ImageVgaDefault = (System.Drawing.Image)(resources.GetObject("btnExtent.ImageVgaDefault"));
			this.btnExtent.ImageVgaPressed = (System.Drawing.Image)(resources.GetObject("btnExtent.ImageVgaPressed"));
			this.btnExtent.Location = new System.Drawing.Point(154, 158);
			this.btnExtent.Name = "btnExtent";
			this.btnExtent.Size = new System.Drawing.Size(25, 25);
			this.btnExtent.TabIndex = 1;
			this.btnExtent.TextDefault = "All";
			this.btnExtent.TextLocation = new System.Drawing.Point(-1, -1);
			this.btnExtent.Click += new System.EventHandler(this.ExtentClick);
			// 
			// btnZoomOut
			// 
			this.btnZoomOut.BackColor = System.Drawing.Color.Transparent;
			this.btnZoomOut.Checked = false;
			this.btnZoomOut.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Black, Resco.Controls.OutlookControls.FillDirection.LeftToRight);
			this.btnZoomOut.GradientColorsPressed = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.LightGray, Resco.Controls.OutlookControls.FillDirection.LeftToRight);
			this.btnZoomOut.ImageDefault = (System.Drawing.Image)(resources.GetObject("btnZoomOut.ImageDefault"));
			this.btnZoomOut.ImagePressed = (System.Drawing.Image)(resources.GetObject("btnZoomOut.ImagePressed"));
			this.btnZoomOut.ImageVgaDefault = (System.Drawing.Image)(resources.GetObject("btnZoomOut.ImageVgaDefault"));
			this.btnZoomOut.ImageVgaPressed = (System.Drawing.Image)(resources.GetObject("btnZoomOut.ImageVgaPressed"));
			this.btnZoomOut.Location = new System.Drawing.Point(212, 158);
			this.btnZoomOut.Name = "btnZoomOut";
			this.btnZoomOut.Size = new System.Drawing.Size(25, 25);
			this.btnZoomOut.TabIndex = 3;
			this.btnZoomOut.TextDefault = "-";
			this.btnZoomOut.TextLocation = new System.Drawing.Point(-1, -1);
			this.btnZoomOut.Click += new System.EventHandler(this.ZoomOutClick);
			// 
			// btnZoomIn
			// 
			this.btnZoomIn.BackColor = System.Drawing.Color.Transparent;
			this.btnZoomIn.Checked = false;
			this.btnZoomIn.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Black, Resco.Controls.OutlookControls.FillDirection.LeftToRight);
			this.btnZoomIn.GradientColorsPressed = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.LightGray, Resco.Controls.OutlookControls.FillDirection.LeftToRight);
			this.btnZoomIn.ImageDefault = (System.Drawing.Image)(resources.GetObject("btnZoomIn.ImageDefault"));
			this.btnZoomIn.ImagePressed = (System.Drawing.Image)(resources.GetObject("btnZoomIn.ImagePressed"));
			this.btnZoomIn.ImageVgaDefault = (System.Drawing.Image)(resources.GetObject("btnZoomIn.ImageVgaDefault"));
			this.btnZoomIn.ImageVgaPressed = (System.Drawing.Image)(resources.GetObject("btnZoomIn.ImageVgaPressed"));
			this.btnZoomIn.Location = new System.Drawing.Point(183, 158);
			this.btnZoomIn.Name = "btnZoomIn";
			this.btnZoomIn.Size = new System.Drawing.Size(25, 25);
			this.btnZoomIn.TabIndex = 2;
			this.btnZoomIn.TextDefault = "+";
			this.btnZoomIn.TextLocation = new System.Drawing.Point(-1, -1);
			this.btnZoomIn.Click += new System.EventHandler(this.ZoomInClick);
			// 
			// btnCenter
			// 
			this.btnCenter.BackColor = System.Drawing.Color.Transparent;
			this.btnCenter.Checked = false;
			this.btnCenter.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Black, Resco.Controls.OutlookControls.FillDirection.LeftToRight);
			this.btnCenter.GradientColorsPressed = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.LightGray, Resco.Controls.OutlookControls.FillDirection.LeftToRight);
			this.btnCenter.ImageDefault = (System.Drawing.Image)(resources.GetObject("btnCenter.ImageDefault"));
			this.btnCenter.ImagePressed = (System.Drawing.Image)(resources.GetObject("btnCenter.ImagePressed"));
			this.btnCenter.ImageVgaDefault = (System.Drawing.Image)(resources.GetObject("btnCenter.ImageVgaDefault"));
			this.btnCenter.ImageVgaPressed = (System.Drawing.Image)(resources.GetObject("btnCenter.ImageVgaPressed"));
			this.btnCenter.Location = new System.Drawing.Point(125, 158);
			this.btnCenter.Name = "btnCenter";
			this.btnCenter.Size = new System.Drawing.Size(25, 25);
			this.btnCenter.TabIndex = 0;
			this.btnCenter.TextDefault = "Ctr";
			this.btnCenter.TextLocation = new System.Drawing.Point(-1, -1);
			this.btnCenter.Click += new System.EventHandler(this.CenterClick);
			// 
			// pnlBaselineInfo
			// 
			this.pnlBaselineInfo.BackColor = System.Drawing.Color.LightGray;
			this.pnlBaselineInfo.Controls.Add(this.btnSetPoint);
			this.pnlBaselineInfo.Controls.Add(this.detailViewBasePoint);
			this.pnlBaselineInfo.Location = new System.Drawing.Point(2, 185);
			this.pnlBaselineInfo.Name = "pnlBaselineInfo";
			this.pnlBaselineInfo.Size = new System.Drawing.Size(240, 80);
			// 
			// btnSetPoint
			// 
			this.btnSetPoint.BackColor = System.Drawing.Color.Transparent;
			this.btnSetPoint.BorderColor = System.Drawing.Color.Transparent;
			this.btnSetPoint.Checked = false;
			this.btnSetPoint.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.btnSetPoint.ForeColorPressed = System.Drawing.Color.Black;
			this.btnSetPoint.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Black, Resco.Controls.OutlookControls.FillDirection.LeftToRight);
			this.btnSetPoint.GradientColorsPressed = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.LightGray, Resco.Controls.OutlookControls.FillDirection.LeftToRight);
			this.btnSetPoint.ImageAlignment = Resco.Controls.OutlookControls.Alignment.TopMiddle;
			this.btnSetPoint.ImageDefault = (System.Drawing.Image)(resources.GetObject("btnSetPoint.ImageDefault"));
			this.btnSetPoint.ImagePressed = (System.Drawing.Image)(resources.GetObject("btnSetPoint.ImagePressed"));
			this.btnSetPoint.Location = new System.Drawing.Point(138, 11);
			this.btnSetPoint.Name = "btnSetPoint";
			this.btnSetPoint.PressedBackColor = System.Drawing.Color.Transparent;
			this.btnSetPoint.PressedBorderColor = System.Drawing.Color.Transparent;
			this.btnSetPoint.Size = new System.Drawing.Size(95, 63);
			this.btnSetPoint.TabIndex = 3;
			this.btnSetPoint.TextAlignment = Resco.Controls.OutlookControls.Alignment.MiddleCenter;
			this.btnSetPoint.TextDefault = "Set Left Base Point";
			this.btnSetPoint.TextLocation = new System.Drawing.Point(-1, -1);
			this.btnSetPoint.Click += new System.EventHandler(this.SetBasePointClick);
			// 
			// detailViewBasePoint
			// 
			this.detailViewBasePoint.BackColor = System.Drawing.Color.LightGray;
			this.detailViewBasePoint.Items.Add(this.txtBaseLineDistance);
			this.detailViewBasePoint.Items.Add(this.numOffset);
			this.detailViewBasePoint.Location = new System.Drawing.Point(0, 0);
			this.detailViewBasePoint.Name = "detailViewBasePoint";
			this.detailViewBasePoint.SeparatorWidth = 2;
			this.detailViewBasePoint.Size = new System.Drawing.Size(134, 80);
			this.detailViewBasePoint.TabIndex = 0;
			// 
			// txtBaseLineDistance
			// 
			this.txtBaseLineDistance.DisplayFormat = "{0}";
			this.txtBaseLineDistance.Height = 15;
			this.txtBaseLineDistance.Label = "Distance:";
			this.txtBaseLineDistance.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.txtBaseLineDistance.LabelFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.txtBaseLineDistance.Name = "txtBaseLineDistance";
			this.txtBaseLineDistance.ReadOnly = true;
			this.txtBaseLineDistance.Style = Resco.Controls.DetailView.RescoItemStyle.Flat;
			this.txtBaseLineDistance.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			// 
			// numOffset
			// 
			this.numOffset.DecimalPlaces = 2;
			this.numOffset.Height = 15;
			this.numOffset.Label = "Offset:";
			this.numOffset.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.numOffset.LabelFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.numOffset.LabelHeight = 15;
			this.numOffset.Name = "numOffset";
			this.numOffset.Style = Resco.Controls.DetailView.RescoItemStyle.Flat;
			this.numOffset.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.numOffset.UpDownAlign = Resco.Controls.NumericUpDown.UpDownAlignment.Right;
			this.numOffset.UpDownWidth = 16;
			// 
			// pnlPointInfo
			// 
			this.pnlPointInfo.BackColor = System.Drawing.Color.LightGray;
			this.pnlPointInfo.Controls.Add(this.btnDeselectPoint);
			this.pnlPointInfo.Controls.Add(this.btnMovePoint);
			this.pnlPointInfo.Controls.Add(this.btnDeletePoint);
			this.pnlPointInfo.Controls.Add(this.detailViewPointInfo);
			this.pnlPointInfo.Location = new System.Drawing.Point(0, 185);
			this.pnlPointInfo.Name = "pnlPointInfo";
			this.pnlPointInfo.Size = new System.Drawing.Size(240, 81);
			// 
			// btnDeselectPoint
			// 
			this.btnDeselectPoint.BackColor = System.Drawing.Color.DarkGray;
			this.btnDeselectPoint.Checked = false;
			this.btnDeselectPoint.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Black, Resco.Controls.OutlookControls.FillDirection.LeftToRight);
			this.btnDeselectPoint.GradientColorsPressed = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.LightGray, Resco.Controls.OutlookControls.FillDirection.LeftToRight);
			this.btnDeselectPoint.ImageAlignment = Resco.Controls.OutlookControls.Alignment.TopMiddle;
			this.btnDeselectPoint.Location = new System.Drawing.Point(169, 6);
			this.btnDeselectPoint.Name = "btnDeselectPoint";
			this.btnDeselectPoint.Size = new System.Drawing.Size(55, 21);
			this.btnDeselectPoint.TabIndex = 0;
			this.btnDeselectPoint.TextDefault = "Deselect";
			this.btnDeselectPoint.TextLocation = new System.Drawing.Point(-1, -1);
			this.btnDeselectPoint.Click += new System.EventHandler(this.btnDeselectPoint_Click);
			// 
			// btnMovePoint
			// 
			this.btnMovePoint.BackColor = System.Drawing.Color.DarkGray;
			this.btnMovePoint.Checked = false;
			this.btnMovePoint.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Black, Resco.Controls.OutlookControls.FillDirection.LeftToRight);
			this.btnMovePoint.GradientColorsPressed = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.LightGray, Resco.Controls.OutlookControls.FillDirection.LeftToRight);
			this.btnMovePoint.ImageAlignment = Resco.Controls.OutlookControls.Alignment.TopMiddle;
			this.btnMovePoint.Location = new System.Drawing.Point(169, 56);
			this.btnMovePoint.Name = "btnMovePoint";
			this.btnMovePoint.Size = new System.Drawing.Size(55, 21);
			this.btnMovePoint.TabIndex = 2;
			this.btnMovePoint.TextDefault = "Move";
			this.btnMovePoint.TextLocation = new System.Drawing.Point(-1, -1);
			this.btnMovePoint.Click += new System.EventHandler(this.btnMovePoint_Click);
			// 
			// btnDeletePoint
			// 
			this.btnDeletePoint.BackColor = System.Drawing.Color.DarkGray;
			this.btnDeletePoint.Checked = false;
			this.btnDeletePoint.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Black, Resco.Controls.OutlookControls.FillDirection.LeftToRight);
			this.btnDeletePoint.GradientColorsPressed = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.LightGray, Resco.Controls.OutlookControls.FillDirection.LeftToRight);
			this.btnDeletePoint.ImageAlignment = Resco.Controls.OutlookControls.Alignment.TopMiddle;
			this.btnDeletePoint.Location = new System.Drawing.Point(169, 31);
			this.btnDeletePoint.Name = "btnDeletePoint";
			this.btnDeletePoint.Size = new System.Drawing.Size(55, 21);
			this.btnDeletePoint.TabIndex = 1;
			this.btnDeletePoint.TextDefault = "Delete";
			this.btnDeletePoint.TextLocation = new System.Drawing.Point(-1, -1);
			this.btnDeletePoint.Click += new System.EventHandler(this.btnDeletePoint_Click);
			// 
			// detailViewPointInfo
			// 
			this.detailViewPointInfo.BackColor = System.Drawing.Color.LightGray;
			this.detailViewPointInfo.Items.Add(this.txtFeatureName);
			this.detailViewPointInfo.Items.Add(this.txtFeatureLatitude);
			this.detailViewPointInfo.Items.Add(this.txtFeatureLongitude);
			this.detailViewPointInfo.LabelWidth = 15;
			this.detailViewPointInfo.Location = new System.Drawing.Point(0, 0);
			this.detailViewPointInfo.Name = "detailViewPointInfo";
			this.detailViewPointInfo.SeparatorWidth = 2;
			this.detailViewPointInfo.Size = new System.Drawing.Size(150, 81);
			this.detailViewPointInfo.TabIndex = 0;
			this.detailViewPointInfo.TabStop = false;
			// 
			// txtFeatureName
			// 
			this.txtFeatureName.Label = "Name:";
			this.txtFeatureName.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.txtFeatureName.LabelFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.txtFeatureName.LabelHeight = 10;
			this.txtFeatureName.Name = "txtFeatureName";
			this.txtFeatureName.ReadOnly = true;
			this.txtFeatureName.Style = Resco.Controls.DetailView.RescoItemStyle.Flat;
			this.txtFeatureName.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			// 
			// txtFeatureLatitude
			// 
			this.txtFeatureLatitude.Label = "Lat:";
			this.txtFeatureLatitude.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.txtFeatureLatitude.LabelFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.txtFeatureLatitude.LabelHeight = 10;
			this.txtFeatureLatitude.Name = "txtFeatureLatitude";
			this.txtFeatureLatitude.ReadOnly = true;
			this.txtFeatureLatitude.Style = Resco.Controls.DetailView.RescoItemStyle.Flat;
			this.txtFeatureLatitude.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			// 
			// txtFeatureLongitude
			// 
			this.txtFeatureLongitude.Label = "Long:";
			this.txtFeatureLongitude.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.txtFeatureLongitude.LabelFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.txtFeatureLongitude.LabelHeight = 10;
			this.txtFeatureLongitude.Name = "txtFeatureLongitude";
			this.txtFeatureLongitude.ReadOnly = true;
			this.txtFeatureLongitude.Style = Resco.Controls.DetailView.RescoItemStyle.Flat;
			this.txtFeatureLongitude.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			// 
			// pnlNavigation
			// 
			this.pnlNavigation.BackColor = System.Drawing.Color.LightGray;
			this.pnlNavigation.Controls.Add(this.btnNavigationDone);
			this.pnlNavigation.Controls.Add(this.detailViewNavigation);
			this.pnlNavigation.Controls.Add(this.picCompassPlot);
			this.pnlNavigation.Location = new System.Drawing.Point(0, 185);
			this.pnlNavigation.Name = "pnlNavigation";
			this.pnlNavigation.Size = new System.Drawing.Size(240, 82);
			// 
			// btnNavigationDone
			// 
			this.btnNavigationDone.BackColor = System.Drawing.Color.DarkGray;
			this.btnNavigationDone.Checked = false;
			this.btnNavigationDone.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.btnNavigationDone.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Black, Resco.Controls.OutlookControls.FillDirection.LeftToRight);
			this.btnNavigationDone.GradientColorsPressed = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.LightGray, Resco.Controls.OutlookControls.FillDirection.LeftToRight);
			this.btnNavigationDone.Location = new System.Drawing.Point(46, 63);
			this.btnNavigationDone.Name = "btnNavigationDone";
			this.btnNavigationDone.Size = new System.Drawing.Size(46, 15);
			this.btnNavigationDone.TabIndex = 0;
			this.btnNavigationDone.TextDefault = "Done";
			this.btnNavigationDone.TextLocation = new System.Drawing.Point(-1, -1);
			this.btnNavigationDone.Click += new System.EventHandler(this.btnNavigationDone_Click);
			// 
			// detailViewNavigation
			// 
			this.detailViewNavigation.BackColor = System.Drawing.Color.LightGray;
			this.detailViewNavigation.Items.Add(this.txtNavTo);
			this.detailViewNavigation.Items.Add(this.txtNavDistance);
			this.detailViewNavigation.Location = new System.Drawing.Point(0, 0);
			this.detailViewNavigation.Name = "detailViewNavigation";
			this.detailViewNavigation.Size = new System.Drawing.Size(157, 64);
			this.detailViewNavigation.TabIndex = 1;
			this.detailViewNavigation.TabStop = false;
			// 
			// txtNavTo
			// 
			this.txtNavTo.Height = 15;
			this.txtNavTo.Label = "To";
			this.txtNavTo.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.txtNavTo.LabelFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.txtNavTo.LabelHeight = 15;
			this.txtNavTo.Name = "txtNavTo";
			this.txtNavTo.ReadOnly = true;
			this.txtNavTo.Style = Resco.Controls.DetailView.RescoItemStyle.Flat;
			this.txtNavTo.TextFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			// 
			// txtNavDistance
			// 
			this.txtNavDistance.Height = 15;
			this.txtNavDistance.Label = "Distance";
			this.txtNavDistance.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.txtNavDistance.LabelFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.txtNavDistance.LabelHeight = 15;
			this.txtNavDistance.Name = "txtNavDistance";
			this.txtNavDistance.ReadOnly = true;
			this.txtNavDistance.Style = Resco.Controls.DetailView.RescoItemStyle.Flat;
			this.txtNavDistance.TextFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			// 
			// picCompassPlot
			// 
			this.picCompassPlot.Location = new System.Drawing.Point(160, 2);
			this.picCompassPlot.Name = "picCompassPlot";
			this.picCompassPlot.Size = new System.Drawing.Size(78, 78);
			this.picCompassPlot.Paint += new System.Windows.Forms.PaintEventHandler(this.picCompass_Paint);
			// 
			// toolbarMain
			// 
			this.toolbarMain.BackgroundImage = (System.Drawing.Bitmap)(resources.GetObject("toolbarMain.BackgroundImage"));
			this.toolbarMain.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.toolbarMain.EnableTouchScrolling = false;
			this.toolbarMain.Items.Add(this.toolbarItem1);
			this.toolbarMain.Items.Add(this.toolbarItem2);
			this.toolbarMain.Items.Add(this.toolbarItem3);
			this.toolbarMain.ItemsAlignment = Resco.Controls.CommonControls.Alignment.BottomRight;
			this.toolbarMain.Location = new System.Drawing.Point(0, 265);
			this.toolbarMain.Name = "toolbarMain";
			this.toolbarMain.SelectedIndex = -1;
			this.toolbarMain.Size = new System.Drawing.Size(240, 29);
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
			this.toolbarItem1.ImageDefault = (System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImageDefault"));
			this.toolbarItem1.ImagePressed = (System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImagePressed"));
			this.toolbarItem1.Name = "toolbarItem1";
			this.toolbarItem1.Text = "Menu";
			this.toolbarItem1.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Button;
			// 
			// toolbarItem2
			// 
			this.toolbarItem2.BackColor = System.Drawing.Color.Transparent;
			this.toolbarItem2.CustomSize = new System.Drawing.Size(20, 29);
			this.toolbarItem2.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Fixed;
			this.toolbarItem2.Name = "toolbarItem2";
			this.toolbarItem2.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.None;
			// 
			// toolbarItem3
			// 
			this.toolbarItem3.CustomSize = new System.Drawing.Size(0, 0);
			this.toolbarItem3.ImageDefault = (System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImageDefault"));
			this.toolbarItem3.ImagePressed = (System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImagePressed"));
			this.toolbarItem3.Name = "toolbarItem3";
			this.toolbarItem3.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Button;
			// 
			// lblLat
			// 
			this.lblLat.Font = new System.Drawing.Font("Calibri", 8F, System.Drawing.FontStyle.Regular);
			this.lblLat.Location = new System.Drawing.Point(4, 157);
			this.lblLat.Name = "lblLat";
			this.lblLat.Size = new System.Drawing.Size(83, 12);
			// 
			// lblLong
			// 
			this.lblLong.Font = new System.Drawing.Font("Calibri", 8F, System.Drawing.FontStyle.Regular);
			this.lblLong.Location = new System.Drawing.Point(4, 171);
			this.lblLong.Name = "lblLong";
			this.lblLong.Size = new System.Drawing.Size(83, 12);
			// 
			// lblGpsStatus
			// 
			this.lblGpsStatus.Font = new System.Drawing.Font("Calibri", 8F, System.Drawing.FontStyle.Regular);
			this.lblGpsStatus.Location = new System.Drawing.Point(4, 160);
			this.lblGpsStatus.Name = "lblGpsStatus";
			this.lblGpsStatus.Size = new System.Drawing.Size(80, 17);
			// 
			// GpsTimer
			// 
			this.GpsTimer.Enabled = true;
			this.GpsTimer.Interval = 1000;
			this.GpsTimer.Tick += new System.EventHandler(this.GpsTimerTick);
			// 
			// spatialMap
			// 
			this.spatialMap.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.spatialMap.Location = new System.Drawing.Point(2, 2);
			this.spatialMap.Name = "spatialMap";
			this.spatialMap.Size = new System.Drawing.Size(231, 150);
			this.spatialMap.TabIndex = 0;
			this.spatialMap.TabStop = false;
			this.spatialMap.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MapMouseMove);
			this.spatialMap.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MapMouseDown);
			this.spatialMap.Resize += new System.EventHandler(this.MapResize);
			this.spatialMap.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MapMouseUp);
			this.spatialMap.Paint += new System.Windows.Forms.PaintEventHandler(this.MapPaint);
			// 
			// MapSpatialScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.ControlBox = false;
			this.Controls.Add(this.pnlPointInfo);
			this.Controls.Add(this.pnlPlotInfo);
			this.Controls.Add(this.pnlNavigation);
			this.Controls.Add(this.pnlMeasure);
			this.Controls.Add(this.pnlMapInfo);
			this.Controls.Add(this.pnlMap);
			this.Controls.Add(this.pnlBaselineInfo);
			this.Controls.Add(this.lblLat);
			this.Controls.Add(this.btnCenter);
			this.Controls.Add(this.btnZoomIn);
			this.Controls.Add(this.btnZoomOut);
			this.Controls.Add(this.btnExtent);
			this.Controls.Add(this.toolbarMap);
			this.Controls.Add(this.toolbarMain);
			this.Controls.Add(this.lblGpsStatus);
			this.Controls.Add(this.lblLong);
			this.Name = "MapSpatialScreen";
			this.Text = "FRS Field Layout";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MapSpatialScreenClosing);
			this.Resize += new System.EventHandler(SpatialScreenResize);
			(this.pnlMap).ResumeLayout(false);
			(this.pnlMapInfo).ResumeLayout(false);
			(this.pnlMeasure).ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.btnMeasureDone)).EndInit();
			(this.pnlPlotInfo).ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.btnDeselectPlot)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnExtent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnZoomOut)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnZoomIn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCenter)).EndInit();
			(this.pnlBaselineInfo).ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.btnSetPoint)).EndInit();
			(this.pnlPointInfo).ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.btnDeselectPoint)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnMovePoint)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnDeletePoint)).EndInit();
			(this.pnlNavigation).ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.btnNavigationDone)).EndInit();
			this.ResumeLayout(false);

		}

        #endregion
        #region Public Methods

        /// <summary>
        /// The constructor.
        /// </summary>
        public MapSpatialScreen()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // _map must be set before InitializeSpatialScreen, because the FieldMapper is built
            // with it.
            _databaseHelper = new MapDatabaseHelper();
            // _map comes from the helper created just above; its base point fields and MapSize
            // feed the mapper and the map info texts below.
            _map = _databaseHelper.Map;

            // Without a valid activation the screen runs in demo mode, and base point changes are
            // kept only in memory.
            _inDemoMode = !ProductActivation.IsFieldLayoutActivated(SystemData.Instance.FieldLayoutRegistrationNumber,
                                                                    SystemData.Instance.FieldLayoutActivationCode);

            // This also attaches the GPS handlers and enables the timer, so GPS callbacks can
            // arrive before the starting panel is chosen below.
            this.InitializeSpatialScreen();

            // Restoring the right base point passes false. Setting it from GPS or after editing
            // passes true.
            if (this._map.HasLeftBasePoint)
                this._fieldMapper.SetLeftBasePoint(
                    new GpsCoordinate((double) this._map.BaseLeftLatitude, (double) this._map.BaseLeftLongitude));

            // The stored coordinates are SqlDouble values, whose explicit cast to double throws on
            // SqlDouble.Null, so each cast runs only when the map reports that point as present.
            if (this._map.HasRightBasePoint)
                this._fieldMapper.SetRightBasePoint(
                    new GpsCoordinate((double) this._map.BaseRightLatitude, (double) this._map.BaseRightLongitude),
                    false);

            // The grid is drawn only when both base points exist. It uses offset 0 and the filler
            // plots stored for the map.
            if (this._fieldMapper.HasLeftBasePoint && this._fieldMapper.HasRightBasePoint)
            {
                // The check reads the mapper's state after both restore calls above.
                this._fieldMapper.CreateGrid(0, this._databaseHelper.FillerPlotPositions);
                // The same four count texts are written in HandleEditButtonClick,
                // SetBasePointClick and SpatialScreenResize, so a change to what map info shows
                // has to be repeated in each.
                this.txtNumRanges.Text = this._map.MapSize.RangesDeep.ToString(CultureInfo.CurrentCulture);
                this.txtNumRows.Text = this._map.MapSize.RowsWide.ToString(CultureInfo.CurrentCulture);
                this.txtTotalPlots.Text = this._databaseHelper.TotalPlots.ToString(CultureInfo.CurrentCulture);
                this.txtAvailablePlots.Text = this._databaseHelper.UsablePlots.ToString(CultureInfo.CurrentCulture);
                // Setting the field and then calling ShowActivePanel does what ShowMapInfoPanel
                // does.
                this._currentActivePanel = ActivePanel.MapInfo;
                this.ShowActivePanel();
            }
            else
            {
                // Without both base points, the user starts on the base line panel to log them.
                this._currentActivePanel = ActivePanel.BaseLine;
                this.ShowActivePanel();
            }
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Builds the mapper and its two helpers, and must run after _map is set. GPS handlers are
        /// attached first, then the FieldMapper is sized to spatialMap and its events hooked, and
        /// only then do the compass plotter and Measure receive it.
        /// </summary>
        private void InitializeSpatialScreen()
        {
            this.SubscribeGpsEvents();

            // The scale factor is the DPI height divided by 96 in whole numbers. For example, 96
            // gives 1, 192 gives 2, and 144 is cut down to 1.
            this._fieldMapper = new FieldMapper(this.spatialMap.Width, this.spatialMap.Height,
                                                (int) this.CurrentAutoScaleDimensions.Height/96, this._map);
            // Hooking the events right after construction means every later selection, distance
            // and redraw change from the mapper reaches this form.
            this.SubscribeFieldMapperEvents();

            // The plotter draws into picCompassPlot and writes the destination name and distance
            // into the navigation detail items it is given.
            this._compassArrowPlotter = new CompassArrowPlotter(this.picCompassPlot,
                                                                this.detailViewNavigation,
                                                                this.txtNavDistance,
                                                                this.txtNavTo,
                                                                this._fieldMapper);

            // Measure writes point 1, point 2 and the distance into the measure detail items; like
            // the plotter, it keeps the references.
            this._measure = new Measure(this.detailViewMeasure,
                                        this.txtMeasureDistance,
                                        this.txtMeasureFrom,
                                        this.txtMeasureTo,
                                        this._fieldMapper);

            // The screen shows no fix until the timer sees one.
            this.ShowNoGpsFix();
        }

        /// <summary>
        /// Copies localized texts onto the items currently loaded. The "{0}:" format adds a colon,
        /// so a resource text Rows becomes "Rows:"; button captions and the filler check box label
        /// are taken without a colon.
        /// </summary>
        private void SetLabelsFromResource()
        {
            //Row data
            // ReSharper disable RedundantStringFormatCall
            this.txtNumRows.Label = string.Format(CultureInfo.InvariantCulture, "{0}:",
                                                  FrsFieldLayout.GetResourceString("RowsLabel"));

            this.txtNumRanges.Label = string.Format(CultureInfo.InvariantCulture, "{0}:",
                                                    FrsFieldLayout.GetResourceString("RangesLabel"));

            this.txtTotalPlots.Label = string.Format(CultureInfo.InvariantCulture, "{0}:",
                                                     FrsFieldLayout.GetResourceString("TotalPlotsLabel"));

            this.txtAvailablePlots.Label = string.Format(CultureInfo.InvariantCulture, "{0}:",
                                                         FrsFieldLayout.GetResourceString(
                                                             "AvailablePlotsLabel"));

            //Point data
            this.txtFeatureName.Label = string.Format(CultureInfo.InvariantCulture, "{0}:",
                                                      FrsFieldLayout.GetResourceString("NameLabel"));

            this.txtFeatureLatitude.Label = string.Format(CultureInfo.InvariantCulture, "{0}:",
                                                          FrsFieldLayout.GetResourceString("LatitudeLabel"));

            this.txtFeatureLongitude.Label = string.Format(CultureInfo.InvariantCulture, "{0}:",
                                                           FrsFieldLayout.GetResourceString("LongitudeLabel"));

            // Button captions are plain resource strings with no colon added.
            this.btnDeselectPoint.Text = FrsFieldLayout.GetResourceString("DeselectLabel");

            this.btnDeletePoint.Text = FrsFieldLayout.GetResourceString("DeleteLabel");

            this.btnMovePoint.Text = FrsFieldLayout.GetResourceString("MoveLabel");

            //Measure Data
            this.txtMeasureFrom.Label = string.Format(CultureInfo.InvariantCulture, "{0}:",
                                                      FrsFieldLayout.GetResourceString("Point1Label"));

            this.txtMeasureTo.Label = string.Format(CultureInfo.InvariantCulture, "{0}:",
                                                    FrsFieldLayout.GetResourceString("Point2Label"));

            this.txtBaseLineDistance.Label = string.Format(CultureInfo.InvariantCulture, "{0}:",
                                                           FrsFieldLayout.GetResourceString("DistanceLabel"));

            this.btnMeasureDone.Text = FrsFieldLayout.GetResourceString("DoneLabel");

            //BaselInfo Data

            this.txtBaseLineDistance.Label = string.Format(CultureInfo.InvariantCulture, "{0}:",
                                                           FrsFieldLayout.GetResourceString("DistanceLabel"));

            this.numOffset.Label = string.Format(CultureInfo.InvariantCulture, "{0}:",
                                                 FrsFieldLayout.GetResourceString("OffsetLabel"));

            //Navigation data
            this.txtNavTo.Label = string.Format(CultureInfo.InvariantCulture, "{0}:",
                                                FrsFieldLayout.GetResourceString("ToLabel"));

            this.txtNavDistance.Label = string.Format(CultureInfo.InvariantCulture, "{0}:",
                                                      FrsFieldLayout.GetResourceString("DistanceLabel"));

            this.btnNavigationDone.Text = FrsFieldLayout.GetResourceString("DoneLabel");

            //Plot Data
            this.txtPlotRange.Label = string.Format(CultureInfo.InvariantCulture, "{0}:",
                                                    FrsFieldLayout.GetResourceString("RangeLabel"));

            this.txtPlotRow.Label = string.Format(CultureInfo.InvariantCulture, "{0}:",
                                                  FrsFieldLayout.GetResourceString("RowLabel"));

            // The filler check box label is set without a colon.
            this.chkPlotIsFiller.Label = FrsFieldLayout.GetResourceString("FillerLabel");

            this.btnDeselectPlot.Text = FrsFieldLayout.GetResourceString("DeselectLabel");
            // ReSharper restore RedundantStringFormatCall

            this.toolbarMain.Items[MenuButtonIndex].Text = FrsFieldLayout.GetResourceString("MenuLabel");
	    // These index the toolbars loaded from the templates, so an index past a toolbar's item
	    // count throws here.
	    this.toolbarMap.Items[NavigateButtonIndex].Text = FrsFieldLayout.GetResourceString("NavigateLabel");
	    this.toolbarMap.Items[MeasureButtonIndex].Text = FrsFieldLayout.GetResourceString("MeasureLabel");
	    this.toolbarMap.Items[EditButtonIndex].Text = FrsFieldLayout.GetResourceString("EditLabel");
	    this.toolbarMap.Items[DiagnosticsButtonIndex].Text = FrsFieldLayout.GetResourceString("DiagnosticsLabel");

            // This runs after every template load, so the flags apply to the items currently
            // loaded.
            this.SetTextFieldsToReadOnly();
        }

        /// <summary>
        /// Forces display-only items back to read-only after a template load. Only the items listed
        /// are set; numOffset, the plot range and row items and the navigation items keep whatever
        /// the template gives them.
        /// </summary>
        private void SetTextFieldsToReadOnly()
        {
            this.txtFeatureName.ReadOnly = true;
            this.txtFeatureLatitude.ReadOnly = true;
            this.txtFeatureLongitude.ReadOnly = true;
            this.txtMeasureTo.ReadOnly = true;
            this.txtMeasureFrom.ReadOnly = true;
            this.txtMeasureDistance.ReadOnly = true;
            this.txtNumRows.ReadOnly = true;
            this.txtNumRows.ReadOnly = true;
            this.txtAvailablePlots.ReadOnly = true;
        }

        private void SetNumberFormats()
        {
            // The abbreviation follows SystemData.Instance.CurrentUnits, and the formats are
            // rebuilt on every template load, so they use the units in force at that load.
            string abbreviation = UnitHelper.GetUnitAbbreviation(SystemData.Instance.CurrentUnits);

            // The result keeps "{0}" as the placeholder for the item's value. For example, the
            // abbreviation "m" gives "{0} m".
            this.txtBaseLineDistance.DisplayFormat = string.Format(CultureInfo.CurrentCulture, "{0} {1}", "{0}", abbreviation);
            // numOffset's format starts from the TwoDecimalPlaceDoubleDisplayFormat resource
            // instead of a bare "{0}", then a space and the abbreviation.
            this.numOffset.DisplayFormat = string.Format(CultureInfo.CurrentCulture,
                                                         "{0} {1}", FrsFieldLayout.GetResourceString("TwoDecimalPlaceDoubleDisplayFormat"), abbreviation);
            this.txtNavDistance.DisplayFormat = string.Format(CultureInfo.CurrentCulture, "{0} {1}", "{0}", abbreviation);
            this.txtMeasureDistance.DisplayFormat = string.Format(CultureInfo.CurrentCulture, "{0} {1}", "{0}", abbreviation);
        }

        /// <summary>
        /// Called once, right after the mapper is created; nothing here detaches these handlers.
        /// </summary>
        private void SubscribeFieldMapperEvents()
        {
            // The base line distance text comes only from this event, apart from the reset to 0
            // after a template load and the clearing when the left base point is deleted.
            this._fieldMapper.BaseDistanceChanged += this.HandleBaseDistanceChanged;
            this._fieldMapper.SelectedFeatureChanged += this.HandleSelectedFeatureChanged;
            this._fieldMapper.SecondarySelectedFeatureChanged += this.HandleSecondarySelectedFeatureChanged;
            this._fieldMapper.SelectedPlotChanged += this.HandleSelectedPlotChanged;
            // Lets the mapper ask for a partial repaint of spatialMap instead of a full one.
            this._fieldMapper.MapInvalidated += this.HandleInvalidateMap;
        }

        /// <summary>
        /// Sets the parsing switches on the shared GpsData instance, attaches four handlers and
        /// enables the timer.
        /// </summary>
        private void SubscribeGpsEvents()
        {
            // GGA, RMC, GSA and VTG sentences are parsed. GLL, GSV, raw and satellite output are
            // switched off. RMC and VTG feed the compass.
            GpsData.Instance.DisableNmeaParsing = false;
            GpsData.Instance.DisableGgaParsing = false;
            GpsData.Instance.DisableRmcParsing = false;
            GpsData.Instance.DisableGsaParsing = false;
            GpsData.Instance.DisableGllParsing = true;
            GpsData.Instance.DisableGsvParsing = true;
            GpsData.Instance.DisableRawOutput = true;
            GpsData.Instance.DisableSatelliteOutput = true;
            GpsData.Instance.DisableVtgParsing = false;

            // Each call adds another handler, so every call must follow an UnsubscriveGpsEvents
            // call. The dialogs that log points keep that order.
            GpsData.Instance.ComLost += this.HandleGpsComLost;
            GpsData.Instance.CoordinateOutput += this.HandleCoordinate;
            GpsData.Instance.StringRmcOutput += this.HandleRmc;
            GpsData.Instance.StringVtgOutput += this.HandleVtg;

            this.GpsTimer.Enabled = true;
        }

        /// <summary>
        /// Reverses SubscribeGpsEvents for the handlers and the timer but leaves the parsing
        /// switches as they are; MapSpatialScreenClosing turns NMEA parsing off separately.
        /// </summary>
        private void UnsubscriveGpsEvents()
        {
            GpsData.Instance.ComLost -= this.HandleGpsComLost;
            GpsData.Instance.CoordinateOutput -= this.HandleCoordinate;
            GpsData.Instance.StringRmcOutput -= this.HandleRmc;
            GpsData.Instance.StringVtgOutput -= this.HandleVtg;

            // Stopping the timer pauses no-fix beeps and status changes while another screen uses
            // the GPS.
            this.GpsTimer.Enabled = false;
        }

        /// <summary>
        /// Attached to the filler check box after each template load. It applies the new state to
        /// whichever plot the mapper has selected, in the database first and then in the mapper.
        /// </summary>
        private void HandlePlotFillerCheckedChanged(object sender, ItemEventArgs e)
        {
            if (this._fieldMapper != null)
            {
                if (this.chkPlotIsFiller.Checked)
                {
                    // The database is updated before the mapper. The usable plot count is then
                    // read again from the database.
                    this._databaseHelper.SetPlotAsFillerPlot(this._fieldMapper.SelectedPlot);
                    this._fieldMapper.SetSelectedPlotAsFillerPlot();
                }
                else
                {
                    this._databaseHelper.SetPlotAsDefaultPlot(this._fieldMapper.SelectedPlot);
                    this._fieldMapper.SetSelectedPlotAsDefaultPlot();
                }

                // The usable count is read after both updates, so the map info text reflects this
                // change.
                ThreadSafe.UpdateDetailViewTextItem(this.detailViewMapInfo, this.txtAvailablePlots,
                                                    this._databaseHelper.UsablePlots.ToString(
                                                        CultureInfo.CurrentCulture));
            }
        }

        private void HandleInvalidateMap(object sender, MapInvalidatedEventArgs e)
        {
            // Only the rectangle the mapper reports is redrawn.
            ThreadSafe.InvalidateControl(this.spatialMap, e.ClipRectangle);
        }

        /// <summary>
        /// Converts the mapper's base point distance into the current display units and writes it,
        /// formatted by the TwoDecimalPlaceToStringFormat resource, into the base line panel.
        /// </summary>
        private void HandleBaseDistanceChanged(object sender, BaseDistanceChangedEventArgs e)
        {
            // The distance is converted to display units and shown with two decimals.
            double baseLineDistance = UnitHelper.GetValueForFieldLayout(e.BasePointDistance,
                                                                        SystemData.Instance.CurrentUnits);
            string distance = baseLineDistance.ToString(FrsFieldLayout.GetResourceString("TwoDecimalPlaceToStringFormat"),
                                                        CultureInfo.CurrentCulture);

            // The write goes through ThreadSafe like the other detail item updates.
            ThreadSafe.UpdateDetailViewTextItem(this.detailViewBasePoint, this.txtBaseLineDistance, distance);
        }

        /// <summary>
        /// Keeps the point info, the navigation destination and measure point 1 in step with the
        /// mapper's primary selection.
        /// </summary>
        private void HandleSelectedFeatureChanged(object sender, EventArgs e)
        {
            // Nothing here reads the old selection; every value is rebuilt from SelectedFeature.
            if (this._fieldMapper.SelectedFeature != null)
            {
                // Only the left base point can be moved or deleted. The check compares against the
                // localized BaseLeftLabel text, so it depends on that resource string.
                if (this._fieldMapper.SelectedFeature.Label == FrsFieldLayout.GetResourceString("BaseLeftLabel"))
                {
                    // Move and Delete are shown on the point info panel together or not at all.
                    this.btnDeletePoint.Visible = true;
                    this.btnMovePoint.Visible = true;
                }
                else
                {
                    this.btnMovePoint.Visible = false;
                    this.btnDeletePoint.Visible = false;
                }

              // A new GpsCoordinate is built from the decimal latitude and longitude, so the
              // feature's own coordinate object is not passed on.
              GpsCoordinate coordinate = new GpsCoordinate(this._fieldMapper.SelectedFeature.GpsCoordinate.LatitudeDecimal,
                                                           this._fieldMapper.SelectedFeature.GpsCoordinate.LongitudeDecimal);

              // The same copy of the coordinate is used as the navigation destination and as
              // measure point 1.
              this._compassArrowPlotter.DestinationGpsCoordinate = coordinate;

                // The navigation target shows the feature's label.
                ThreadSafe.UpdateDetailViewTextItem(this.detailViewNavigation, this.txtNavTo,
                                                    this._fieldMapper.SelectedFeature.Label);

                // The point info coordinates use the invariant culture, so the decimal separator
                // is always a period, while the live GPS labels use the current culture.
                string lat = this._fieldMapper.SelectedFeature.GpsCoordinate.LatitudeDecimal.ToString(
                    FrsFieldLayout.GetResourceString("GpsLatLongDisplayFormat"),
                    CultureInfo.InvariantCulture);

                string lon =
                    this._fieldMapper.SelectedFeature.GpsCoordinate.LongitudeDecimal.ToString(
                        FrsFieldLayout.GetResourceString("GpsLatLongDisplayFormat"),
                        CultureInfo.InvariantCulture);

                ThreadSafe.UpdateDetailViewTextItem(this.detailViewPointInfo, this.txtFeatureName,
                                                    this._fieldMapper.SelectedFeature.Label);
                ThreadSafe.UpdateDetailViewTextItem(this.detailViewPointInfo, this.txtFeatureLatitude, lat);
                ThreadSafe.UpdateDetailViewTextItem(this.detailViewPointInfo, this.txtFeatureLongitude, lon);

                this._measure.Point1GpsCoordinate = coordinate;

                // While navigating or measuring, the panel stays as it is. The selection only
                // feeds the compass and the measurement.
                if (this._currentActivePanel != ActivePanel.Navigate && this._currentActivePanel != ActivePanel.Measure)
                    this.ShowPointInfoPanel();
            }
            else
            {
                // Clearing the selection hides Move and Delete whatever the panel.
                this.btnMovePoint.Visible = false;
                this.btnDeletePoint.Visible = false;
                // Deselecting clears only the value that the current mode uses.
                if (this._currentActivePanel == ActivePanel.Measure)
                    this._measure.Point1GpsCoordinate = null;
                else if (this._currentActivePanel == ActivePanel.Navigate)
                {
                    this._compassArrowPlotter.DestinationGpsCoordinate = null;
                    // Navigation may have zoomed in near the destination, so without a destination
                    // the map goes back to the extent.
                    if (this._fieldMapper.AutoZoom && !this._fieldMapper.AtExtent)
                        this._fieldMapper.ZoomToExtent(false);
                }
            }
        }

        /// <summary>
        /// Feeds measure point 2 from the mapper's secondary selection. Unlike the primary handler,
        /// the feature's coordinate object is passed on directly rather than copied.
        /// </summary>
        private void HandleSecondarySelectedFeatureChanged(object sender, EventArgs e)
        {
            // A cleared secondary feature resets measure point 2 only in Measure mode.
            if (this._fieldMapper.SelectedSecondaryFeature != null)
            {
                this._measure.Point2GpsCoordinate = this._fieldMapper.SelectedSecondaryFeature.GpsCoordinate;
            }
            else if (this._currentActivePanel == ActivePanel.Measure)
            {
                this._measure.Point2GpsCoordinate = null;
            }
        }

        /// <summary>
        /// Fills the plot panel from the mapper's selected plot.
        /// </summary>
        private void HandleSelectedPlotChanged(object sender, EventArgs e)
        {
            if (this._fieldMapper.SelectedPlot != null)
            {
                ThreadSafe.UpdateDetailViewTextItem(this.detailViewPlotInfo, this.txtPlotRange,
                                                    this._fieldMapper.SelectedPlot.Range.ToString(CultureInfo.CurrentCulture));
                ThreadSafe.UpdateDetailViewTextItem(this.detailViewPlotInfo, this.txtPlotRow,
                                                    this._fieldMapper.SelectedPlot.Row.ToString(CultureInfo.CurrentCulture));
                // The check box is set from the mapper's filler flag for the newly selected plot.
                ThreadSafe.UpdateDetailViewCheckBoxItem(this.detailViewPlotInfo, this.chkPlotIsFiller,
                                                        this._fieldMapper.SelectedPlotIsFiller);

                // Selecting a plot always switches to the plot panel, even while navigating or
                // measuring. Deselecting only leaves the plot panel if it is the one showing.
                this.ShowPlotInfoPanel();
            }
            else if (this._currentActivePanel == ActivePanel.PlotInfo)
                this.ShowMapInfoPanel();
        }

        /// <summary>
        /// FeatureInfo is the mode whose panel is pnlPointInfo.
        /// </summary>
        private void ShowPointInfoPanel()
        {
            this._currentActivePanel = ActivePanel.FeatureInfo;
            this.ShowActivePanel();
        }

        /// <summary>
        /// Used after deselecting, after Done in navigation or measuring without a selected
        /// feature, and after base points are set or moved.
        /// </summary>
        private void ShowMapInfoPanel()
        {
            this._currentActivePanel = ActivePanel.MapInfo;
            this.ShowActivePanel();
        }

        /// <summary>
        /// Used when base points are missing or the left one has been deleted.
        /// </summary>
        private void ShowBaselineInfoPanel()
        {
            this._currentActivePanel = ActivePanel.BaseLine;
            this.ShowActivePanel();
        }

        /// <summary>
        /// Its caller checks the connection, the fix and both base points before using this.
        /// </summary>
        private void ShowNavigationPanel()
        {
            this._currentActivePanel = ActivePanel.Navigate;
            this.ShowActivePanel();
        }

        private void ShowMeasurePanel()
        {
            this._currentActivePanel = ActivePanel.Measure;
            this.ShowActivePanel();
        }

        private void ShowPlotInfoPanel()
        {
            this._currentActivePanel = ActivePanel.PlotInfo;
            this.ShowActivePanel();
        }

        /// <summary>
        /// Called once from InitializeSpatialScreen and then on each timer tick that lacks a
        /// connection or a fix.
        /// </summary>
        private void ShowNoGpsFix()
        {
            // The first call only swaps the coordinate labels for the status label. The status
            // text is set on the following ticks.
            if (!this.lblGpsStatus.Visible)
            {
                this.lblLat.Visible = false;
                this.lblLong.Visible = false;
                this.lblLong.SendToBack();
                this.lblLat.SendToBack();
                this.lblGpsStatus.Visible = true;
            }
            else
            {
                // A connected receiver without a fix shows NoFix; no connection shows
                // NotConnected.
                if (GpsData.Instance.IsConnected)
                    ThreadSafe.UpdateLabelText(this.lblGpsStatus, FrsFieldLayout.GetResourceString("NoFix"));
                else
                    ThreadSafe.UpdateLabelText(this.lblGpsStatus, FrsFieldLayout.GetResourceString("NotConnected"));
            }

            // The timer ticks once a second, so a lost fix beeps at most 4 times in a row.
            // _beepCount is static, so every instance of this screen shares the count.
            if (_beepCount < Beeplimit)
                SystemSounds.Beep.Play();
            // The count goes on rising past the limit while the fix stays absent. For example, the
            // first four calls see 0 to 3 and beep; the fifth sees 4 and stays silent, as does
            // every later call until a fix resets the count.
            _beepCount++;

            // Clearing the position stops the map from drawing a stale current location.
            if (this._fieldMapper != null)
                this._fieldMapper.SetCurrentPosition(null);
        }

        /// <summary>
        /// Reverses the label swap of ShowNoGpsFix; the coordinate texts themselves come from
        /// HandleCoordinate.
        /// </summary>
        private void ShowLatAndLong()
        {
            this.lblGpsStatus.SendToBack();
            this.lblGpsStatus.Visible = false;
            this.lblLat.Visible = true;
            this.lblLong.Visible = true;
        }

        /// <summary>
        /// This runs on the GPS event thread, so label updates go through ThreadSafe. The form may
        /// already be disposed when the event arrives.
        /// </summary>
        private void HandleGpsComLost(object sender, SerialPortErrorEventArgs e)
        {
            try
            {
                // A lost port clears the position, the compass origin and both coordinate labels
                // at once; the timer later swaps in the status label through ShowNoGpsFix.
                this._fieldMapper.SetCurrentPosition(null);
                this._compassArrowPlotter.CurrentGpsCoordinate = null;
                ThreadSafe.UpdateLabelText(this.lblLat, string.Empty);
                ThreadSafe.UpdateLabelText(this.lblLong, string.Empty);
            }
            catch (ObjectDisposedException)
            {
                /* May have been disposed if main form was closed before event thread */
            }
        }

        /// <summary>
        /// This is called on the GPS event thread for every coordinate, so every control update
        /// here goes through ThreadSafe.
        /// </summary>
        private void HandleCoordinate(object sender, GpsCoordinateEventArgs e)
        {
            try
            {
                // The fix state is read from GpsData when the event arrives, not from the event
                // arguments.
                if (GpsData.Instance.FixAvailable)
                {
                    // A fix resets the counter, so the next loss of fix beeps again, up to
                    // Beeplimit times.
                    _beepCount = 0;
                    // The mapper and the compass receive the same coordinate object.
                    this._fieldMapper.SetCurrentPosition(e.GpsCoordinate);
                    this._compassArrowPlotter.CurrentGpsCoordinate = e.GpsCoordinate;

                    // These labels use the current culture, unlike the invariant-culture point
                    // info texts.
                    ThreadSafe.UpdateLabelText(this.lblLat,
                                               e.GpsCoordinate.LatitudeDecimal.ToString(
                                                   FrsFieldLayout.GetResourceString("GpsLatLongDisplayFormat"),
                                                   CultureInfo.CurrentCulture));
                    ThreadSafe.UpdateLabelText(this.lblLong,
                                               e.GpsCoordinate.LongitudeDecimal.ToString(
                                                   FrsFieldLayout.GetResourceString("GpsLatLongDisplayFormat"),
                                                   CultureInfo.CurrentCulture));

                    // Auto zoom needs Navigate mode, the mapper's AutoZoom flag and both compass
                    // coordinates; the current one was just set above, so in practice the
                    // destination decides.
                    if (this._currentActivePanel == ActivePanel.Navigate
                        && this._fieldMapper.AutoZoom
                        && this._compassArrowPlotter.CurrentGpsCoordinate != null
                        && this._compassArrowPlotter.DestinationGpsCoordinate != null)
                    {
                        // The zoom changes only when the zoom state and the distance disagree. At
                        // the extent and within AutoZoomThreshold (5), it zooms to maximum. Zoomed
                        // in and farther than 5, it goes back to the extent. Repeated fixes on the
                        // same side leave the zoom alone.
                        if (this._fieldMapper.AtExtent
                            && this._compassArrowPlotter.DistanceBetweenCurrentAndDestinationCoordinates <=
                            AutoZoomThreshold)
                        {
                            this._fieldMapper.ZoomToMax();
                        }
                        else if (!this._fieldMapper.AtExtent
                                 && this._compassArrowPlotter.DistanceBetweenCurrentAndDestinationCoordinates >
                                 AutoZoomThreshold)
                        {
                            this._fieldMapper.ZoomToExtent(false);
                        }
                    }
                }
                else
                {
                    // Without a fix, the position is cleared on every coordinate event, but lblLat
                    // and lblLong keep their last texts until the timer hides them.
                    this._fieldMapper.SetCurrentPosition(null);
                    this._compassArrowPlotter.CurrentGpsCoordinate = null;
                }

                // At this point exactly one of the two features is selected. The current GPS
                // position then serves as the other measure point, so a selected point is measured
                // against where the user stands.
                if (this._currentActivePanel == ActivePanel.Measure
                    && (this._fieldMapper.SelectedFeature == null || this._fieldMapper.SelectedSecondaryFeature == null)
                    && (this._fieldMapper.SelectedFeature != null || this._fieldMapper.SelectedSecondaryFeature != null))
                {
                    // This check sits outside the fix test, so it runs on every coordinate event,
                    // fix or not, while exactly one of the two features is selected.
                    this._measure.StoreCurrentPositionInMeasure();
                }
            }
            catch (ObjectDisposedException)
            {
                /* May have been disposed if main form was closed before event thread */
            }
        }

        /// <summary>
        /// RMC and VTG both set bearing and speed. Whichever sentence arrives last decides what the
        /// compass shows.
        /// </summary>
        private void HandleRmc(object sender, StringRmcEventArgs e)
        {
            // A sentence without data, or one arriving without a fix, leaves the compass
            // unchanged.
            if (e.Data != null && GpsData.Instance.FixAvailable)
            {
                StringRmc rmc = e.Data;
                this._compassArrowPlotter.CurrentBearing = rmc.CourseOverGround;
                // Bearing comes from the course over ground and speed from the speed over ground.
                this._compassArrowPlotter.Speed = UnitHelper.GetSpeedForFieldLayout(rmc.SpeedOverGround, SystemData.Unit.English);
                // Only the compass picture box is repainted; the map is not.
                ThreadSafe.InvalidateControl(this.picCompassPlot);
            }
        }

        private void HandleVtg(object sender, StringVtgEventArgs e)
        {
            if ((e.Data != null) && (GpsData.Instance.FixAvailable))
            {
                StringVtg vtg = e.Data;
                // VTG supplies the true course and the metric speed.
                this._compassArrowPlotter.CurrentBearing = vtg.TrueCourse;
                this._compassArrowPlotter.Speed = UnitHelper.GetSpeedForFieldLayout(vtg.MetricSpeed, SystemData.Unit.English);
                ThreadSafe.InvalidateControl(this.picCompassPlot);
            }
        }

        /// <summary>
        /// Runs when an item of the map menu toolbar is entered and dispatches on its index.
        /// </summary>
        private void MapToolbarClick(object sender, EventArgs e)
        {
            // An index with no matching case does nothing here but still collapses the toolbar
            // below.
            switch (this.toolbarMap.SelectedIndex)
            {
                case NavigateButtonIndex:
                    this.HandleNavigationButtonClick();
                    break;
                case MeasureButtonIndex:
                    this.HandleMeasureButtonClick();
                    break;
                case EditButtonIndex:
                    this.HandleEditButtonClick();
                    break;
                case DiagnosticsButtonIndex:
                    this.HandleGpsDiagnosticsButtonClick();
                    break;
            }

            // Choosing any item collapses the menu toolbar. The rest of the form treats a height
            // of 0 as collapsed.
            this.toolbarMap.Height = 0;
            // Moving it to toolbarMain's top matches where HandleMenuButtonClick puts it when
            // collapsing, because the main toolbar is docked to the bottom.
            this.toolbarMap.Location = new Point(0, this.toolbarMain.Top);
            this.toolbarMap.Visible = false;
        }

        /// <summary>
        /// Opens the GPS diagnostics screen as a modal dialog.
        /// </summary>
        private void HandleGpsDiagnosticsButtonClick()
        {
            // The diagnostics screen gets the GPS stream to itself. This screen's handlers come
            // back after that screen closes.
            this.UnsubscriveGpsEvents();

            Cursor.Current = Cursors.WaitCursor;
            // The wait cursor covers only the construction of the screen and is reset before it is
            // shown.
            GpsScreen gpsScreen = new GpsScreen {Owner = this};
            Cursor.Current = Cursors.Default;

            gpsScreen.ShowDialog();
            // ShowDialog blocks until the screen closes; a form shown modally is not disposed on
            // close, so it is disposed here.
            gpsScreen.Dispose();

            this.SubscribeGpsEvents();
        }

        /// <summary>
        /// Enters measure mode only when the stored map has both base points; otherwise it sends
        /// the user to the base line panel.
        /// </summary>
        private void HandleMeasureButtonClick()
        {
            if (this._map.HasLeftBasePoint && this._map.HasRightBasePoint)
            {
                // Measuring stops the map from following the current position.
                if (this._currentActivePanel == ActivePanel.Navigate)
                    this._fieldMapper.TrackCurrentPosition = false;

                // Measure mode is switched on in the mapper before multi-select, and
                // DisableMeasureMode undoes it on Done or when navigation starts.
                this._fieldMapper.EnableMeasureMode();
                // This lets a tap pick a second feature as measure point 2.
                this._allowMultiSelect = true;
                this._currentActivePanel = ActivePanel.Measure;
                this.ShowMeasurePanel();
                // The helper redraws its points and distance once the measure panel is showing.
                this._measure.DrawMeasurePointsAndDistance();
            }
            else
            {
                // The message comes first, then the base line panel replaces whatever was showing.
                FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("SetBasePoints"));
                this._currentActivePanel = ActivePanel.BaseLine;
                this.ShowBaselineInfoPanel();
            }
        }

        /// <summary>
        /// Starts navigation only with a GPS connection, a fix and both stored base points; each
        /// failing check shows its own message.
        /// </summary>
        private void HandleNavigationButtonClick()
        {
            if (!GpsData.Instance.IsConnected)
            {
                FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("GpsConnectionInactive"));
                // On failure, the current panel is shown again unchanged.
                this.ShowActivePanel();
            }
            else if (!GpsData.Instance.FixAvailable)
            {
                FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("NoGpsFix"));
                this.ShowActivePanel();
            }
            else
            {
                // Navigation needs both base points as well as a connection and a fix.
                if (this._map.HasLeftBasePoint && this._map.HasRightBasePoint)
                {
                    // Any second selection is cleared before tracking starts; in the Measure
                    // branch below it is cleared once more together with measure mode.
                    this._fieldMapper.ClearSecondarySelectedFeature();
                    // Tracking stays on until Navigation Done or the Measure button turns it off.
                    this._fieldMapper.TrackCurrentPosition = true;

                    // Leaving Measure clears the second point and measure mode before navigation
                    // starts.
                    if (this._currentActivePanel == ActivePanel.Measure)
                    {
                        this._allowMultiSelect = false;
                        this._fieldMapper.ClearSecondarySelectedFeature();
                        this._fieldMapper.DisableMeasureMode();
                    }

                    this._currentActivePanel = ActivePanel.Navigate;
                    this.ShowNavigationPanel();
                }
                else
                {
                    FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("SetBasePoints"));
                    this._currentActivePanel = ActivePanel.BaseLine;
                    this.ShowBaselineInfoPanel();
                }
            }
        }

        /// <summary>
        /// Opens MapDetailsScreen on this form's _map and, after OK, applies size, right base point
        /// and grid changes in that order.
        /// </summary>
        private void HandleEditButtonClick()
        {
            Cursor.Current = Cursors.WaitCursor;
            // The dialog receives this form's _map; after OK, the code reads the new MapSize from
            // that same object.
            MapDetailsScreen screen = new MapDetailsScreen(this._map, false);
            Cursor.Current = Cursors.Default;

            // Any result other than OK leaves the screen unchanged.
            DialogResult result = screen.ShowDialog();
            if (result == DialogResult.OK)
            {
                Cursor.Current = Cursors.WaitCursor;

                // Plots outside the new size are removed and the filler plots are reloaded. A
                // database failure is only logged, and the counts are refreshed either way.
                if (screen.MapSizeChanged)
                {
                    try
                    {
                        this._databaseHelper.RemovePlotsOutsideBounds(this._map.MapSize);
                        this._databaseHelper.RefreshFillerPlots();
                    }
                    catch (DatabaseException databaseException)
                    {
                        ErrorLogger.WriteErrorToLog("DatabaseException", databaseException.Message,
                                                    databaseException.StackTrace);
                    }

                    // These counts are read after the removal attempt, whether or not it threw.
                    this.txtNumRanges.Text = this._map.MapSize.RangesDeep.ToString(CultureInfo.CurrentCulture);
                    this.txtNumRows.Text = this._map.MapSize.RowsWide.ToString(CultureInfo.CurrentCulture);
                    this.txtTotalPlots.Text = this._databaseHelper.TotalPlots.ToString(CultureInfo.CurrentCulture);
                    this.txtAvailablePlots.Text = this._databaseHelper.UsablePlots.ToString(CultureInfo.CurrentCulture);
                }

                // Skipped when the mapper has no right base point yet.
                if (screen.ResetRightBasePoint && this._fieldMapper.HasRightBasePoint)
                {
                    // The right base point is recomputed from its current coordinate, and the
                    // result is written back to the stored map.
                    this._fieldMapper.SetRightBasePoint(this._fieldMapper.RightBaseCoordinate, true);

                    try
                    {
                        // The coordinates are cast to double and stored in the map fields, which
                        // also accept SqlDouble.Null when a point is deleted.
                        this._map.BaseRightLatitude = (double) this._fieldMapper.RightBaseCoordinate.LatitudeDecimal;
                        this._map.BaseRightLongitude = (double) this._fieldMapper.RightBaseCoordinate.LongitudeDecimal;
                        if (!this._inDemoMode)
                            FrsDatabase.Instance.Map.UpdateMap(this._map);
                    }
                    catch (DatabaseException databaseException)
                    {
                        // A failed update shows a message and is logged; the mapper keeps the
                        // recomputed point even if the write failed.
                        FrsFieldLayout.DisplayMessage(
                            FrsFieldLayout.GetResourceString("MapDatabaseUpdateRightBasePointFailureMessage"));
                        ErrorLogger.WriteErrorToLog("DatabaseException", databaseException.Message,
                                                    databaseException.StackTrace);
                    }
                }

                // Rebuilding uses offset 0 and the stored filler plots.
                if (screen.RecalculateGrid && this._fieldMapper.HasRightBasePoint
                    && this._fieldMapper.HasLeftBasePoint)
                {
                    // Both points must exist in the mapper, so a grid rebuild request without them
                    // is ignored.
                    this._fieldMapper.CreateGrid(0, this._databaseHelper.FillerPlotPositions);
                }

                // The cursor is reset only on the OK path, where it was set.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Runs when the form closes, including through the close toolbar item.
        /// </summary>
        private void MapSpatialScreenClosing(object sender, CancelEventArgs e)
        {
            this.UnsubscriveGpsEvents();
            // SubscribeGpsEvents turned parsing on, and closing the screen turns it off again.
            GpsData.Instance.DisableNmeaParsing = true;
        }

        /// <summary>
        /// Centers the map on the best available target, or shows a message when none can be used.
        /// </summary>
        private void CenterClick(object sender, EventArgs e)
        {
            if (this._fieldMapper != null)
            {
                // Centering uses the selected feature first, then the selected plot, and only then
                // the current GPS position.
                if (this._fieldMapper.SelectedFeature != null)
                    this._fieldMapper.CenterToSelectedFeature();
                else if (this._fieldMapper.SelectedPlot != null)
                    this._fieldMapper.CenterToSelectedPlot();
                else if (GpsData.Instance != null)
                {
                    // With neither a feature nor a plot selected, the GPS state decides between a
                    // message and centering on the current position.
                    if (!GpsData.Instance.IsConnected)
                        FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("GpsConnectionInactive"));
                    else if (!GpsData.Instance.FixAvailable)
                        FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("NoGpsFix"));
                    else
                        this._fieldMapper.CenterToCurrentLocation();
                }
            }
        }

        /// <summary>
        /// This user-triggered extent passes true, while the automatic returns elsewhere pass
        /// false.
        /// </summary>
        private void ExtentClick(object sender, EventArgs e)
        {
            if (this._fieldMapper != null)
                this._fieldMapper.ZoomToExtent(true);
            // Only the plot panel is replaced; the plot selection itself is kept.
            if (this._currentActivePanel == ActivePanel.PlotInfo)
            {
                this._currentActivePanel = ActivePanel.MapInfo;
                this.ShowActivePanel();
            }
        }

        /// <summary>
        /// Both zoom buttons do nothing until the mapper exists.
        /// </summary>
        private void ZoomInClick(object sender, EventArgs e)
        {
            if (this._fieldMapper != null)
                this._fieldMapper.ZoomIn();
        }

        private void ZoomOutClick(object sender, EventArgs e)
        {
            if (this._fieldMapper != null)
                this._fieldMapper.ZoomOut();
        }

        /// <summary>
        /// Keeps the mapper's view size equal to spatialMap after a resize, including the size
        /// changes made by the Restore methods.
        /// </summary>
        private void MapResize(object sender, EventArgs e)
        {
            if (this._fieldMapper != null)
            {
                // The mapper is told the new pixel size before any refit or redraw.
                this._fieldMapper.SetMapSize(this.spatialMap.Width, this.spatialMap.Height);

                // At the extent the view is refitted to the new size. Otherwise it is only redrawn
                // at the current zoom.
                if (this._fieldMapper.AtExtent)
                    this._fieldMapper.ZoomToExtent(false);
                else
                    ThreadSafe.InvalidateControl(this.spatialMap);
            }

            // The old buffer has the old size, so the next paint creates one that matches the new
            // map size.
            if (this._buffer != null)
            {
                this._buffer.Dispose();
                this._buffer = null;
            }
        }

        /// <summary>
        /// Before the mapper exists, the surface is just cleared to white.
        /// </summary>
        private void MapPaint(object sender, PaintEventArgs e)
        {
            if (this._fieldMapper != null)
            {
                // The buffer is created at the current control size on the first paint after
                // construction or a resize.
                if (this._buffer == null)
                    this._buffer = new Bitmap(this.spatialMap.Width, this.spatialMap.Height);

                // The whole map is drawn into the buffer on every paint, but only the clipped area
                // is copied to the screen. The buffer has the control's size, so the source and
                // target rectangles are the same.
                using (Graphics graphics = Graphics.FromImage(this._buffer))
                {
                    this._fieldMapper.DrawFieldMap(graphics);
                    e.Graphics.DrawImage(this._buffer, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
                }
            }
            else
            {
                e.Graphics.Clear(Color.White);
            }
        }

        /// <summary>
        /// Records where the touch began; whether it becomes a tap or a drag is decided later by
        /// MapMouseMove and MapMouseUp.
        /// </summary>
        private void MapMouseDown(object sender, MouseEventArgs e)
        {
            Point point = new Point(e.X, e.Y);

            this._dragOrigin = point;
            this._allowDrag = true;
        }

        private void MapMouseUp(object sender, MouseEventArgs e)
        {
            // Dragging stops on every release, whether it was a drag or a tap.
            this._allowDrag = false;

            // A finished drag must not also count as a tap on a feature or plot.
            if (this._dragging == true)
            {
                this._dragging = false;
                return;
            }

            if (this._fieldMapper != null)
            {
                // This is read before selecting, because selecting raises the feature and plot
                // events, and those can switch the active panel.
                bool measureMode = (this._currentActivePanel == ActivePanel.Measure);
                // A second selection is allowed only while _allowMultiSelect is on, which
                // HandleMeasureButtonClick turns on.
                this._fieldMapper.SelectFeatureOrPlot(new Point(e.X, e.Y), this._allowMultiSelect);

                // The position is stored only if the panel is still Measure after those events
                // have run.
                if (measureMode && this._currentActivePanel == ActivePanel.Measure)
                {
                    // Once at least one feature is selected, the current position is stored as the
                    // other measure point, as HandleCoordinate also does on each coordinate event.
                    if (this._fieldMapper.SelectedFeature != null || this._fieldMapper.SelectedSecondaryFeature != null)
                    {
                        this._measure.StoreCurrentPositionInMeasure();
                    }
                }
                else if (!this._fieldMapper.HasSelection && this._currentActivePanel != ActivePanel.Navigate)
                {
                    // If nothing is selected and navigation is off, the panel goes back to map
                    // info when both base points exist, and to the base line panel otherwise.
                    if (this._fieldMapper.HasLeftBasePoint && this._fieldMapper.HasRightBasePoint)
                        this._currentActivePanel = ActivePanel.MapInfo;
                    else
                        this._currentActivePanel = ActivePanel.BaseLine;
                }

                // The panel is refreshed after every tap that reaches the mapper, whether or not
                // the mode changed.
                this.ShowActivePanel();
            }
        }

        /// <summary>
        /// Raises the panel for _currentActivePanel and enables only that panel.
        /// </summary>
        private void ShowActivePanel()
        {
            // All bottom panels share one position. The active panel is raised, and the others are
            // disabled so hidden panels do not take taps.
            this.SuspendLayout();
            switch (this._currentActivePanel)
            {
                case ActivePanel.Measure:
                    this.pnlMeasure.BringToFront();
                    break;
                case ActivePanel.Navigate:
                    this.pnlNavigation.BringToFront();
                    break;
                case ActivePanel.FeatureInfo:
                    this.pnlPointInfo.BringToFront();
                    break;
                case ActivePanel.PlotInfo:
                    this.pnlPlotInfo.BringToFront();
                    break;
                case ActivePanel.BaseLine:
                    this.pnlBaselineInfo.BringToFront();
                    break;
                default:
                    this.pnlMapInfo.BringToFront();
                    break;
            }

            // Each panel is enabled only when it matches the mode, so exactly one of the six is
            // enabled at a time.
            this.pnlMeasure.Enabled = (this._currentActivePanel == ActivePanel.Measure);
            this.pnlNavigation.Enabled = (this._currentActivePanel == ActivePanel.Navigate);
            this.pnlPointInfo.Enabled = (this._currentActivePanel == ActivePanel.FeatureInfo);
            this.pnlPlotInfo.Enabled = (this._currentActivePanel == ActivePanel.PlotInfo);
            this.pnlBaselineInfo.Enabled = (this._currentActivePanel == ActivePanel.BaseLine);
            this.pnlMapInfo.Enabled = (this._currentActivePanel == ActivePanel.MapInfo);

            // An expanded menu toolbar stays on top of whichever panel was raised.
            if (this.toolbarMap.Height != 0)
                this.toolbarMap.BringToFront();

            // The layout suspended above is resumed once all panel changes are made.
            this.ResumeLayout();
        }

        /// <summary>
        /// Pans the map by the touch movement once it passes PanSensitivity on either axis.
        /// </summary>
        private void MapMouseMove(object sender, MouseEventArgs e)
        {
            if (this._allowDrag)
            {
                // Each difference runs from the current touch back to the origin. A finger moving
                // right from x 100 to x 115 gives xDif -15, which pans left by 15 pixels. A finger
                // moving down gives a negative yDif and pans up.
                int xDif = this._dragOrigin.X - e.X;
                int yDif = this._dragOrigin.Y - e.Y;

                // If the touch moves less than PanSensitivity (10 pixels) on both axes, it counts
                // as a tap. A slightly shaky tap therefore still selects instead of panning.
                if (Math.Abs(xDif) >= PanSensitivity || Math.Abs(yDif) >= PanSensitivity)
                {
                    // Once this is set, the next MouseUp ends the drag without selecting anything.
                    this._dragging = true;

                    // The pan methods take a positive count: for xDif -15 the map pans left by 15,
                    // and for xDif 12 it pans right by 12.
                    if (xDif < 0)
                        this._fieldMapper.PanLeft(-xDif, true);
                    else
                        this._fieldMapper.PanRight(xDif, true);

                    // The horizontal calls pass true as their second argument and the vertical
                    // calls false; the map is invalidated below after both.
                    if (yDif > 0)
                        this._fieldMapper.PanDown(yDif, false);
                    else
                        this._fieldMapper.PanUp(-yDif, false);

                    // A full invalidate follows each pan step, not the mapper's clip rectangle.
                    this.spatialMap.Invalidate();

                    // The origin follows every pan step, so each step pans only the distance moved
                    // since the previous step.
                    this._dragOrigin = new Point(e.X, e.Y);
                }
            }
        }

        /// <summary>
        /// Paints the compass only once the plotter exists.
        /// </summary>
        private void picCompass_Paint(object sender, PaintEventArgs e)
        {
            if (this._compassArrowPlotter != null)
            {
                this._compassArrowPlotter.DrawCompass(e.Graphics);
            }
        }

        /// <summary>
        /// Logs a base point from GPS: the first as the left point, later ones as the right point
        /// followed by a grid rebuild.
        /// </summary>
        private void SetBasePointClick(object sender, EventArgs e)
        {
            // The point-logging dialog uses the GPS itself, so this screen's handlers are removed
            // for as long as it is open. They are restored in the finally block even if a call
            // throws.
            this.UnsubscriveGpsEvents();

            try
            {
                if (!GpsData.Instance.IsConnected)
                    FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("GpsConnectionInactive"));
                else if (!GpsData.Instance.FixAvailable)
                    FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("NoGpsFix"));
                else
                {
                    // PointLogGpsForm reads the GPS while this form's handlers are detached; its
                    // Latitude and Longitude are used only after OK.
                    PointLogGpsForm gpsForm = new PointLogGpsForm {Owner = this};
                    DialogResult result = gpsForm.ShowDialog();

                    if (result == DialogResult.OK)
                    {
                        GpsCoordinate gpsCoordinate = new GpsCoordinate(gpsForm.Latitude, gpsForm.Longitude);
                        // The first logged point always becomes the left base point. After that,
                        // every further point becomes the right base point and rebuilds the grid.
                        if (!this._fieldMapper.HasLeftBasePoint)
                        {
                            this._fieldMapper.SetLeftBasePoint(gpsCoordinate);
                            // The button caption now asks for the right base point.
                            this.btnSetPoint.TextDefault = FrsFieldLayout.GetResourceString("SetRightPoint");

                            this._map.BaseLeftLatitude = (double) this._fieldMapper.LeftBaseCoordinate.LatitudeDecimal;
                            this._map.BaseLeftLongitude = (double) this._fieldMapper.LeftBaseCoordinate.LongitudeDecimal;

                            // In demo mode the map object changes, but nothing is written to the
                            // database.
                            if (!this._inDemoMode)
                                FrsDatabase.Instance.Map.UpdateMap(this._map);
                        }
                        else
                        {
                            // With both points already set, this branch runs again on each press
                            // and replaces the right base point.
                            this._fieldMapper.SetRightBasePoint(gpsCoordinate, true);
                            this._map.BaseRightLatitude = (double) this._fieldMapper.RightBaseCoordinate.LatitudeDecimal;
                            this._map.BaseRightLongitude = (double) this._fieldMapper.RightBaseCoordinate.LongitudeDecimal;

                            if (!this._inDemoMode)
                                FrsDatabase.Instance.Map.UpdateMap(this._map);

                            // The wait cursor covers the grid rebuild and is reset at the end of
                            // this branch only.
                            Cursor.Current = Cursors.WaitCursor;

                            // The offset is typed in the current display units and converted to
                            // database units before the grid uses it.
                            double basePointOffset = UnitHelper.GetValueForDatabase(Convert.ToDouble(this.numOffset.Value, CultureInfo.CurrentCulture),
                                                                                    SystemData.Instance.CurrentUnits);

                            // A null filler list builds a fresh grid with no filler plots. The
                            // constructor and the edit dialog pass the stored positions instead.
                            this._fieldMapper.CreateGrid(basePointOffset, null);
                            // The counts are read after CreateGrid has run.
                            this.txtNumRanges.Text = this._map.MapSize.RangesDeep.ToString(CultureInfo.CurrentCulture);
                            this.txtNumRows.Text = this._map.MapSize.RowsWide.ToString(CultureInfo.CurrentCulture);
                            this.txtTotalPlots.Text = this._databaseHelper.TotalPlots.ToString(CultureInfo.CurrentCulture);
                            this.txtAvailablePlots.Text = this._databaseHelper.UsablePlots.ToString(CultureInfo.CurrentCulture);
                            this.ShowMapInfoPanel();
                            Cursor.Current = Cursors.Default;
                        }
                    }
                }
            }
            catch (DatabaseException databaseException)
            {
                // A database failure in either branch shows this message and is logged; the mapper
                // keeps the new point.
                FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("MapDatabaseUpdateFailureMessage"));
                ErrorLogger.WriteErrorToLog("DatabaseException", databaseException.Message, databaseException.StackTrace);
            }
            finally
            {
                this.SubscribeGpsEvents();
            }
        }

        /// <summary>
        /// Leaves navigation: tracking is turned off before the panel changes.
        /// </summary>
        private void btnNavigationDone_Click(object sender, EventArgs e)
        {
            // This stops following the current position. The panel goes back to point info if a
            // feature is still selected.
            this._fieldMapper.TrackCurrentPosition = false;
            if(this._fieldMapper != null && this._fieldMapper.SelectedFeature != null)
                this.ShowPointInfoPanel();
            else
                this.ShowMapInfoPanel();
        }

        /// <summary>
        /// Leaves measure mode and returns to point info when a primary feature remains selected,
        /// otherwise to map info.
        /// </summary>
        private void btnMeasureDone_Click(object sender, EventArgs e)
        {
            // This ends measuring: the second point is cleared and multi-select is turned off, so
            // the next tap selects a single feature.
            this._allowMultiSelect = false;
            this._fieldMapper.ClearSecondarySelectedFeature();
            this._fieldMapper.DisableMeasureMode();

            if (this._fieldMapper != null && this._fieldMapper.SelectedFeature != null)
                this.ShowPointInfoPanel();
            else
                this.ShowMapInfoPanel();
        }

        /// <summary>
        /// Dispatches the bottom toolbar's items by index.
        /// </summary>
        private void MainToolbarClick(object sender, EventArgs e)
        {
            // Index 1 is a spacer item with no behaviour, so only 0 and 2 do anything.
            switch (this.toolbarMain.SelectedIndex)
            {
                case MenuButtonIndex:
                    this.HandleMenuButtonClick();
                    break;
                case CloseButtonIndex:
                    this.HandleCloseButtonClick();
                    break;
            }
        }

        /// <summary>
        /// Toggles the map menu toolbar between expanded and collapsed, using a height of 0 as the
        /// collapsed state.
        /// </summary>
        private void HandleMenuButtonClick()
        {
            this.SuspendLayout();
            if (this.toolbarMap.Height == 0)
            {
                // 52 is the height of the menu toolbar items, and the toolbar sits directly above
                // the main toolbar. For example, a client height of 294 and a main toolbar height of
                // 29 put its top at 213.
                this.toolbarMap.Location = new Point(0, (this.ClientSize.Height - this.toolbarMain.Height) - 52);
                this.toolbarMap.Height = 52;
                // The width follows toolbarMain, so the menu spans the form in either orientation.
                this.toolbarMap.Width = this.toolbarMain.Width;
                this.toolbarMap.BringToFront();
                this.toolbarMap.Visible = true;
            }
            else
            {
                // Collapsing parks it at the top edge of the main toolbar with zero height.
                this.toolbarMap.Height = 0;
                this.toolbarMap.Location = new Point(0, this.ClientSize.Height - this.toolbarMain.Height);
                this.toolbarMap.Visible = false;
            }

            this.ResumeLayout();
        }

        /// <summary>
        /// Close raises Closing, where the GPS handlers are detached and NMEA parsing is turned
        /// off.
        /// </summary>
        private void HandleCloseButtonClick()
        {
            this.Close();
        }

        /// <summary>
        /// The point panel is replaced by map info after the mapper drops the feature.
        /// </summary>
        private void btnDeselectPoint_Click(object sender, EventArgs e)
        {
            if (this._fieldMapper != null)
            {
                this._fieldMapper.ClearSelectedFeature();
                this.ShowMapInfoPanel();
            }
        }

        /// <summary>
        /// The plot panel is replaced by map info after the mapper drops the plot.
        /// </summary>
        private void btnDeselectPlot_Click(object sender, EventArgs e)
        {
            if (this._fieldMapper != null)
            {
                this._fieldMapper.ClearSelectedPlot();
                this.ShowMapInfoPanel();
            }
        }

        /// <summary>
        /// Switches the status area between coordinates and the no-fix status once a second.
        /// </summary>
        private void GpsTimerTick(object sender, EventArgs e)
        {
            // Unsubscribing disables the timer, so a tick that still arrives afterwards does
            // nothing.
            if (this.GpsTimer.Enabled)
            {
                try
                {
                    // Coordinates show only with both a connection and a fix; any other state goes
                    // to ShowNoGpsFix. A tick after disposal is ignored.
                    if (GpsData.Instance.IsConnected && GpsData.Instance.FixAvailable)
                        this.ShowLatAndLong();
                    else
                        this.ShowNoGpsFix();
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        /// <summary>
        /// Lays out the form for landscape (320x240) and reloads the landscape templates.
        /// </summary>
        private void RestorePanelControlsForLandscape()
        {
            // The toolbars are reloaded first; SetLabelsFromResource later sets their item texts
            // by index.
            this.toolbarMain.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, MainMenuTemplate320X240File));
            this.toolbarMap.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, MapMenuTemplate320X240File));

            // In landscape the info panels form a 115-pixel-wide column at x 205, next to a
            // narrower map.
            this.pnlMapInfo.Location = new Point(205, 0);
            this.pnlMapInfo.Size = new Size(115, 177);
            this.detailViewMapInfo.Location = new Point(0, 0);
            this.detailViewMapInfo.Size = new Size(115, 165);
            this.detailViewMapInfo.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, MapInfoTemplate320X240LFile));
            // LoadXml replaces the items, so every field is bound again by name. If a template has
            // no item with that name, the field becomes null.
            this.txtNumRanges = detailViewMapInfo.Items["txtNumRanges"] as ItemTextBox;
            this.txtNumRows = detailViewMapInfo.Items["txtNumRows"] as ItemTextBox;
            this.txtTotalPlots = detailViewMapInfo.Items["txtTotalPlots"] as ItemTextBox;
            this.txtAvailablePlots = detailViewMapInfo.Items["txtAvailablePlots"] as ItemTextBox;

            this.pnlNavigation.Location = new Point(205, 0);
            this.pnlNavigation.Size = new Size(115, 185);
            this.picCompassPlot.Location = new Point(14, 4);
            this.picCompassPlot.Size = new Size(85, 80);
            this.detailViewNavigation.Location = new Point(3, 85);
            this.detailViewNavigation.Size = new Size(109, 68);
            this.detailViewNavigation.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, NavigationTemplate320X240LFile));
            this.txtNavTo = detailViewNavigation.Items["txtNavTo"] as ItemTextBox;
            this.txtNavDistance = detailViewNavigation.Items["txtNavDistance"] as ItemTextBox;
            // The compass and measure helpers hold item references, so they must receive the new
            // items after each load.
            if (this._compassArrowPlotter != null)
                this._compassArrowPlotter.SetControlFields(this.txtNavDistance, this.txtNavTo);
            this.btnNavigationDone.Location = new Point(33, 158);
            this.btnNavigationDone.Size = new Size(46, 21);

            this.pnlMeasure.Location = new Point(205, 0);
            this.pnlMeasure.Size = new Size(115, 185);
            this.detailViewMeasure.Location = new Point(0, 0);
            this.detailViewMeasure.Size = new Size(115, 129);
            this.detailViewMeasure.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, MeasureTemplate320X240LFile));
            this.txtMeasureFrom = detailViewMeasure.Items["txtMeasureFrom"] as ItemTextBox;
            this.txtMeasureTo = detailViewMeasure.Items["txtMeasureTo"] as ItemTextBox;
            this.txtMeasureDistance = detailViewMeasure.Items["txtMeasureDistance"] as ItemTextBox;
            // In landscape, Done sits below the measure details at (30, 144), the same spot as the
            // plot panel's Deselect button.
            this.btnMeasureDone.Location = new Point(30, 144);
            this.btnMeasureDone.Size = new Size(49, 21);
            if (this._measure != null)
                this._measure.SetControlFields(this.txtMeasureDistance, this.txtMeasureFrom, this.txtMeasureTo);

            this.pnlPlotInfo.Location = new Point(205, 00);
            this.pnlPlotInfo.Size = new Size(115, 185);
            this.detailViewPlotInfo.Location = new Point(0, 0);
            this.detailViewPlotInfo.Size = new Size(115, 140);
            this.detailViewPlotInfo.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, PlotInfoTemplate320X240LFile));
            this.txtPlotRange = detailViewPlotInfo.Items["txtPlotRange"] as ItemTextBox;
            this.txtPlotRow = detailViewPlotInfo.Items["txtPlotRow"] as ItemTextBox;
            // If the template lacks this item, the field is null and attaching the filler handler
            // in SpatialScreenResize throws.
            this.chkPlotIsFiller = detailViewPlotInfo.Items["chkPlotIsFiller"] as ItemCheckBox;
            this.btnDeselectPlot.Location = new Point(30, 144);
            this.btnDeselectPlot.Size = new Size(49, 21);

            this.pnlPointInfo.Location = new Point(205, 0);
            this.pnlPointInfo.Size = new Size(115, 177);
            this.detailViewPointInfo.Location = new Point(0, 0);
            this.detailViewPointInfo.Size = new Size(115, 113);
            this.detailViewPointInfo.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, PointInfoTemplate320X240LFile));
            this.txtFeatureName = detailViewPointInfo.Items["txtFeatureName"] as ItemTextBox;
            this.txtFeatureLatitude = detailViewPointInfo.Items["txtFeatureLatitude"] as ItemTextBox;
            this.txtFeatureLongitude = detailViewPointInfo.Items["txtFeatureLongitude"] as ItemTextBox;
            this.btnDeletePoint.Location = new Point(30, 137);
            this.btnDeletePoint.Size = new Size(55, 21);

            this.pnlBaselineInfo.Location = new Point(205, 0);
            this.pnlBaselineInfo.Size = new Size(115, 185);
            this.detailViewBasePoint.Location = new Point(0, 0);
            this.detailViewBasePoint.Size = new Size(115, 100);
            this.detailViewBasePoint.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, BasePointTemplate320X240LFile));
            this.txtBaseLineDistance = detailViewBasePoint.Items["txtBaseLineDistance"] as ItemTextBox;
            this.numOffset = detailViewBasePoint.Items["numOffset"] as ItemNumeric;
            this.btnSetPoint.Location = new Point(3, 106);
            this.btnSetPoint.Size = new Size(109, 59);
            // In landscape, the Move and Delete buttons sit side by side at y 118, with Deselect
            // below at y 142.
            this.btnMovePoint.Location = new Point(2, 118);
            this.btnDeletePoint.Location = new Point(58, 118);
            this.btnDeselectPoint.Location = new Point(30, 142);

            this.spatialMap.Location = new Point(2, 2);
            // The map narrows from 231 to 196 pixels to make room for the panel column; MapResize
            // then updates the mapper.
            this.spatialMap.Size = new Size(196, 150);
            this.pnlMap.Location = new Point(2, 2);
            this.pnlMap.Size = new Size(200, 154);

            // The four map buttons move 35 pixels left compared with portrait, from x 125, 154,
            // 183 and 212 to 90, 119, 148 and 177.
            this.btnCenter.Location = new Point(90, 158);
            this.btnExtent.Location = new Point(119, 158);
            this.btnZoomIn.Location = new Point(148, 158);
            this.btnZoomOut.Location = new Point(177, 158);

            this.lblLat.Location = new Point(4, 157);
            this.lblLong.Location = new Point(4, 171);
            this.lblGpsStatus.Location = new Point(4, 160);
        }

        /// <summary>
        /// Lays out the form for portrait (240x320) and reloads the portrait templates.
        /// </summary>
        private void RestorePanelControlsForPortrait()
        {
            this.toolbarMain.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, MainMenuTemplate240X320File));
            this.toolbarMap.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, MapMenuTemplate240X320File));

            // In portrait the info panels sit below the map at y 185 and span the full width.
            this.pnlMapInfo.Location = new Point(0, 185);
            this.pnlMapInfo.Size = new Size(240, 81);
            this.detailViewMapInfo.Location = new Point(0, 0);
            this.detailViewMapInfo.Size = new Size(239, 81);
            this.detailViewMapInfo.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, MapInfoTemplate240X320PFile));
            this.txtNumRanges = detailViewMapInfo.Items["txtNumRanges"] as ItemTextBox;
            this.txtNumRows = detailViewMapInfo.Items["txtNumRows"] as ItemTextBox;
            this.txtTotalPlots = detailViewMapInfo.Items["txtTotalPlots"] as ItemTextBox;
            this.txtAvailablePlots = detailViewMapInfo.Items["txtAvailablePlots"] as ItemTextBox;

            this.pnlNavigation.Location = new Point(0, 185);
            this.pnlNavigation.Size = new Size(240, 81);
            // The compass sits to the right of the navigation details at x 160.
            this.picCompassPlot.Location = new Point(160, 2);
            this.picCompassPlot.Size = new Size(78, 78);
            this.detailViewNavigation.Location = new Point(0, 0);
            this.detailViewNavigation.Size = new Size(157, 64);
            this.detailViewNavigation.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, NavigationTemplate240X320PFile));
            this.txtNavTo = detailViewNavigation.Items["txtNavTo"] as ItemTextBox;
            this.txtNavDistance = detailViewNavigation.Items["txtNavDistance"] as ItemTextBox;
            if (this._compassArrowPlotter != null)
                this._compassArrowPlotter.SetControlFields(this.txtNavDistance, this.txtNavTo);
            this.btnNavigationDone.Location = new Point(56, 63);
            this.btnNavigationDone.Size = new Size(46, 15);

            this.pnlMeasure.Location = new Point(0, 185);
            this.pnlMeasure.Size = new Size(240, 81);
            this.detailViewMeasure.Location = new Point(0, 0);
            this.detailViewMeasure.Size = new Size(235, 63);
            this.detailViewMeasure.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, MeasureTemplate240X320PFile));
            this.txtMeasureFrom = detailViewMeasure.Items["txtMeasureFrom"] as ItemTextBox;
            this.txtMeasureTo = detailViewMeasure.Items["txtMeasureTo"] as ItemTextBox;
            this.txtMeasureDistance = detailViewMeasure.Items["txtMeasureDistance"] as ItemTextBox;
            this.btnMeasureDone.Location = new Point(154, 48);
            this.btnMeasureDone.Size = new Size(46, 19);
            if (this._measure != null)
                this._measure.SetControlFields(this.txtMeasureDistance, this.txtMeasureFrom, this.txtMeasureTo);

            this.pnlPlotInfo.Location = new Point(0, 185);
            this.pnlPlotInfo.Size = new Size(240, 81);
            this.detailViewPlotInfo.Location = new Point(0, 0);
            this.detailViewPlotInfo.Size = new Size(236, 62);
            this.detailViewPlotInfo.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, PlotInfoTemplate240X320PFile));
            this.txtPlotRange = detailViewPlotInfo.Items["txtPlotRange"] as ItemTextBox;
            this.txtPlotRow = detailViewPlotInfo.Items["txtPlotRow"] as ItemTextBox;
            this.chkPlotIsFiller = detailViewPlotInfo.Items["chkPlotIsFiller"] as ItemCheckBox;
            this.btnDeselectPlot.Location = new Point(145, 49);
            this.btnDeselectPlot.Size = new Size(64, 20);

            this.pnlPointInfo.Location = new Point(0, 185);
            this.pnlPointInfo.Size = new Size(240, 81);
            this.detailViewPointInfo.Location = new Point(0, 0);
            this.detailViewPointInfo.Size = new Size(150, 81);
            this.detailViewPointInfo.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, PointInfoTemplate240X320PFile));
            this.txtFeatureName = detailViewPointInfo.Items["txtFeatureName"] as ItemTextBox;
            this.txtFeatureLatitude = detailViewPointInfo.Items["txtFeatureLatitude"] as ItemTextBox;
            this.txtFeatureLongitude = detailViewPointInfo.Items["txtFeatureLongitude"] as ItemTextBox;
            this.btnDeletePoint.Location = new Point(169, 31);
            this.btnMovePoint.Location = new Point(169, 56);
            this.btnDeselectPoint.Location = new Point(169, 6);

            this.pnlBaselineInfo.Location = new Point(0, 185);
            this.pnlBaselineInfo.Size = new Size(240, 81);
            this.detailViewBasePoint.Location = new Point(0, 0);
            this.detailViewBasePoint.Size = new Size(138, 80);
            this.detailViewBasePoint.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, BasePointTemplate240X320PFile));
            this.txtBaseLineDistance = detailViewBasePoint.Items["txtBaseLineDistance"] as ItemTextBox;
            this.numOffset = detailViewBasePoint.Items["numOffset"] as ItemNumeric;
            this.btnSetPoint.Location = new Point(138, 11);
            this.btnSetPoint.Size = new Size(95, 63);

            this.spatialMap.Location = new Point(2, 2);
            // The map returns to 231x150 pixels, and MapResize updates the mapper to that size.
            this.spatialMap.Size = new Size(231, 150);
            this.pnlMap.Location = new Point(2, 2);
            this.pnlMap.Size = new Size(235, 154);

            // The buttons return to portrait spacing, 29 pixels apart starting at x 125.
            this.btnCenter.Location = new Point(125, 158);
            this.btnExtent.Location = new Point(154, 158);
            this.btnZoomIn.Location = new Point(183, 158);
            this.btnZoomOut.Location = new Point(212, 158);

            this.lblLat.Location = new Point(4, 157);
            this.lblLong.Location = new Point(4, 171);
            this.lblGpsStatus.Location = new Point(4, 160);
        }

        /// <summary>
        /// Reloads the templates on the first resize and on each rotation.
        /// </summary>
        private void SpatialScreenResize(object sender, EventArgs e)
        {
            // _templatesLoaded forces the first load even when the orientation equals the field's
            // default value. After that, templates reload only when the orientation changes,
            // because each load replaces the detail items.
            if (!this._templatesLoaded || SystemSettings.ScreenOrientation != this._previousScreenOrientation)
            {
                // Angle0 and Angle180 count as portrait, and the other two angles as landscape.
                if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle0 ||
                    SystemSettings.ScreenOrientation == ScreenOrientation.Angle180)
                {
                    this.RestorePanelControlsForPortrait();
                }
                else
                {
                    this.RestorePanelControlsForLandscape();
                }

                // Labels, formats and read-only flags apply to the items just loaded, so they are
                // set again after every load.
                this.SetLabelsFromResource();
                this.SetNumberFormats();

                // The filler check box is a new item after each load, so it needs its handler
                // attached again.
                this.chkPlotIsFiller.Changed += this.HandlePlotFillerCheckedChanged;

                // These checks matter for a resize raised before the constructor has assigned _map
                // and _databaseHelper.
                if (this._map != null)
                {
                    // The new items start empty, so the map figures are copied back into them.
                    this.txtNumRanges.Text = this._map.MapSize.RangesDeep.ToString(CultureInfo.CurrentCulture);
                    this.txtNumRows.Text = this._map.MapSize.RowsWide.ToString(CultureInfo.CurrentCulture);
                }
                if (this._databaseHelper != null)
                {
                    this.txtTotalPlots.Text = this._databaseHelper.TotalPlots.ToString(CultureInfo.CurrentCulture);
                    this.txtAvailablePlots.Text = this._databaseHelper.UsablePlots.ToString(CultureInfo.CurrentCulture);
                }
                // Until the mapper next raises BaseDistanceChanged, the distance reads 0.
                if (this._fieldMapper != null)
                    this.txtBaseLineDistance.Text = "0";
                this.txtNavDistance.Text = "0";
                this.txtMeasureDistance.Text = "0";

                // Both flags are set last, after everything above has run.
                this._templatesLoaded = true;
                this._previousScreenOrientation = SystemSettings.ScreenOrientation;
            }
        }

        /// <summary>
        /// Deletes the left base point after a Yes confirmation and clears both stored points.
        /// </summary>
        private void btnDeletePoint_Click(object sender, EventArgs e)
        {
            try
            {
							// Any answer other than Yes leaves the point and the map unchanged.
							DialogResult selection = FrsFieldLayout.DisplayYesNoConfirmation(FrsFieldLayout.GetResourceString("DeleteLeftBasePointPrompt"));
		
							if (selection == DialogResult.Yes)
							{
                // Deleting the left base point also clears the right one in the stored map,
                // because the grid needs both.
                this._fieldMapper.DeleteLeftBasePoint();

                this._map.BaseLeftLatitude = SqlDouble.Null;
                this._map.BaseLeftLongitude = SqlDouble.Null;
                this._map.BaseRightLatitude = SqlDouble.Null;
                this._map.BaseRightLongitude = SqlDouble.Null;
	
	              if (!this._inDemoMode)
	                  FrsDatabase.Instance.Map.UpdateMap(this._map);

                // The base line distance is emptied, not set to 0.
                this.txtBaseLineDistance.Text = string.Empty;
                this.ShowBaselineInfoPanel();
                // The next logged point becomes the left base point again.
                this.btnSetPoint.TextDefault = FrsFieldLayout.GetResourceString("SetLeftPoint");
	           }
            }
            catch (DatabaseException databaseException)
            {
                // A database failure shows the delete failure message; the mapper and _map have
                // already changed by then.
                FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("LeftBasePointDeleteFailureMessage"));
                ErrorLogger.WriteErrorToLog("DatabaseException", databaseException.Message, databaseException.StackTrace);
            }
        }

        /// <summary>
        /// Moves the left base point to a newly logged GPS position, with this form's GPS handlers
        /// detached while the dialog is open and restored in finally.
        /// </summary>
        private void btnMovePoint_Click(object sender, EventArgs e)
        {
            this.UnsubscriveGpsEvents();
            
            try
            {
                if (!GpsData.Instance.IsConnected)
                    FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("GpsConnectionInactive"));
                else if (!GpsData.Instance.FixAvailable)
                    FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("NoGpsFix"));
                else
                {
                    // This is the same logging dialog as in SetBasePointClick; its result is used
                    // only after OK.
                    PointLogGpsForm gpsForm = new PointLogGpsForm {Owner = this};
                    DialogResult result = gpsForm.ShowDialog();

                    if (result == DialogResult.OK)
                    {
                        GpsCoordinate gpsCoordinate = new GpsCoordinate(gpsForm.Latitude, gpsForm.Longitude);
                        // Moving the left base point also changes the right base coordinate, so
                        // both are written back.
                        this._fieldMapper.MoveLeftBasePoint(gpsCoordinate);

                        // Both coordinates are read back from the mapper after the move, not taken
                        // from the dialog.
                        this._map.BaseLeftLatitude = (double) this._fieldMapper.LeftBaseCoordinate.LatitudeDecimal;
                        this._map.BaseLeftLongitude = (double) this._fieldMapper.LeftBaseCoordinate.LongitudeDecimal;
                        this._map.BaseRightLatitude = (double) this._fieldMapper.RightBaseCoordinate.LatitudeDecimal;
                        this._map.BaseRightLongitude = (double) this._fieldMapper.RightBaseCoordinate.LongitudeDecimal;

                        if (!this._inDemoMode)
                            FrsDatabase.Instance.Map.UpdateMap(this._map);

                        // Existing selections refer to the old grid position, so they are cleared.
                        if (this._fieldMapper.HasSelection)
                        {
                            // All three selections are cleared whenever any selection exists.
                            this._fieldMapper.ClearSelectedFeature();
                            this._fieldMapper.ClearSecondarySelectedFeature();
                            this._fieldMapper.ClearSelectedPlot();
                        }

                        // Map info is shown whether or not a selection was cleared.
                        this.ShowMapInfoPanel();
                    }
                }
            }
            catch (DatabaseException databaseException)
            {
                // A database failure shows the move failure message; the mapper and _map already
                // hold the moved point.
                FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("LeftBasePointMoveFailureMessage"));
                ErrorLogger.WriteErrorToLog("DatabaseException", databaseException.Message, databaseException.StackTrace);
            }
            finally
            {
                // This resubscribes on every path, including the early messages and database
                // failures.
                this.SubscribeGpsEvents();
            }
        }

        #endregion
    }
}
