/*
 * Exports every plot position of the current map to a text file, one line per plot with range,
 * row, latitude and longitude. Coordinates are computed from the map's two base points. The user
 * picks the file through a link that opens a save dialog. The first toolbar button starts a
 * background thread running Export and then acts as a stop button. That thread and the UI thread
 * share the flags _exportInProgress, _stopExporting and _exportComplete and the counter
 * _exportedPlots. A one-second timer reads them to update the progress labels, then shows the
 * final status once the thread clears _exportInProgress. Stopping sets _stopExporting, joins the
 * thread and offers to delete the partial file.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.Exceptions;
using Velviza.FRS.Logger;
using Velviza.Gps;

using Microsoft.WindowsCE.Forms;

using Resco.Controls.CommonControls;
using Resco.Controls.DetailView;
#endregion

namespace Velviza.Frs.FieldLayout.Forms
{
    /// <summary>
    /// Form whose export work runs on a separate thread while its timer and toolbar handlers run on
    /// the UI thread, so every field read by both sides is written by one side and only polled by
    /// the other.
    /// </summary>
    public class ExportScreen : Form
    {
        /// <summary>
        /// Identifies the export toolbar button
        /// </summary>
        const int ExportButtonIndex = 0;

        /// <summary>
        /// Identifies the close toolbar button
        /// </summary>
        const int CloseButtonIndex = 2;

        /// <summary>
        /// Indicates whether plot records should be created when exporting
        /// </summary>
        bool _createPlotRecords;

        /// <summary>
        /// Indicates whether the export process completed successfully
        /// </summary>
        bool _exportComplete;

        /// <summary>
        /// The total number of plots that have been output
        /// </summary>
        int _exportedPlots;

        /// <summary>
        /// Indicates whether the export process is running
        /// </summary>
        bool _exportInProgress;

        /// <summary>
        /// The database helper object
        /// </summary>
        readonly MapDatabaseHelper _databaseHelper;

        /// <summary>
        /// The export thread
        /// </summary>
        Thread _exportThread;

        /// <summary>
        /// The seperator character used when importing or exporting a text file
        /// </summary>
        private readonly string _seperatorCharacter;

        /// <summary>
        /// The name of the file plouts will be exported to
        /// </summary>
        string _outputFile;

        /// <summary>
        /// The filename of the template used for the toolbar in portrait mode
        /// </summary>
        private const string Toolbar240X320TemplateFile = "ToolbarWithMenuButton240x320.xml";

        /// <summary>
        /// The filename of the template used for the toolbar in landscape mode
        /// </summary>
        private const string Toolbar320X240TemplateFile = "ToolbarWithMenuButton320x240.xml";

        /// <summary>
        /// The page orientation prior to a resize event
        /// </summary>
        private ScreenOrientation _previousScreenOrientation;

        /// <summary>
        /// Indicates whether exporting should be stopped
        /// </summary>
        bool _stopExporting;

        /// <summary>
        /// Indicates whether the template files have been loaded
        /// </summary>
        bool _templatesLoaded;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportScreen"/> class.
        /// </summary>
        public ExportScreen()
        {
            // Must run first, because SetLabelsFromResource and the handler hookup below use the
            // toolbar, lnkFile and chkCreatePlotRecords controls it creates.
            InitializeComponent();

            _databaseHelper = new MapDatabaseHelper();

            // Needs _databaseHelper to exist already, since the default output path is built from
            // the map name.
            SetLabelsFromResource();

            lnkFile.Clicked += HandleOutputFileClicked;

            // The bar is measured in plots, so the timer can assign _exportedPlots to Value
            // directly.
            progressBar.Maximum = _databaseHelper.Map.TotalPlots;

            // The list separator follows the device culture (for example "," for en-US), while
            // numbers are written with the invariant culture, so a decimal point never changes
            // with the culture.
            _seperatorCharacter = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
        }

        /// <summary>
        /// Replaces the link text only when the dialog returns OK with a non-empty name; cancelling
        /// keeps the previous path. HandleExportButtonClick later compares the link text with
        /// dlgSave.FileName to decide whether to prompt before overwriting.
        /// </summary>
        private void HandleOutputFileClicked(Object sender, ItemEventArgs e)
        {
            DialogResult result = dlgSave.ShowDialog();

            if (result == DialogResult.OK && !String.IsNullOrEmpty(dlgSave.FileName))
            {
                lnkFile.Text = dlgSave.FileName;
            }
        }

        private void SetLabelsFromResource()
        {
            toolbar.Items[ExportButtonIndex].Text = FrsFieldLayout.GetResourceString("ExportLabel");
            lnkFile.Label = String.Format(CultureInfo.InvariantCulture, "{0}:", FrsFieldLayout.GetResourceString("OutputFileLabel"));

            // Default output path is the export directory plus the map name with a .csv extension,
            // e.g. a map named North gives ExportDirectory\North.csv.
            lnkFile.Text = Path.Combine(Database.Data.SystemData.Instance.ExportDirectory, String.Format(CultureInfo.InvariantCulture, "{0}.csv", _databaseHelper.Map.Name.ToString(CultureInfo.InvariantCulture)));
            chkCreatePlotRecords.Text = FrsFieldLayout.GetResourceString("CreatePlotRecordsLabel");
        }

        /// <summary>
        /// Thread body started by HandleExportButtonClick. It reads only fields copied from the
        /// controls before the thread starts (_outputFile, _createPlotRecords), and reports back
        /// through the shared flags and counter.
        /// </summary>
        private void Export()
        {
            _exportComplete = false;
            _exportInProgress = true;

            try
            {
                // Creates the target folder if needed, so a path typed into a new folder can still
                // be written.
                if (!Directory.Exists(Path.GetDirectoryName(_outputFile)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(_outputFile));
                }

                // This StreamWriter constructor replaces any existing file, which is why
                // HandleExportButtonClick asks before overwriting.
                using (StreamWriter streamWriter = new StreamWriter(_outputFile))
                {
                    streamWriter.WriteLine(FrsFieldLayout.GetResourceString("ExportFileHeader"));

                    GpsCoordinate leftBase = new GpsCoordinate((double)_databaseHelper.Map.BaseLeftLatitude, (double)_databaseHelper.Map.BaseLeftLongitude);
                    GpsCoordinate rightBase = new GpsCoordinate((double)_databaseHelper.Map.BaseRightLatitude, (double)_databaseHelper.Map.BaseRightLongitude);

                    // The base line from left to right base point fixes the row direction; ranges
                    // run along the bearing 90 degrees counter-clockwise from it.
                    double baseBearing = GreatCircle.GetBearing(leftBase, rightBase);
                    // The result may be negative, e.g. a base bearing of 30 gives -60, and is
                    // passed to GreatCircle unchanged; a base bearing of 90 (east) gives 0
                    // (north).
                    double perpendicularBearing = baseBearing - 90;
                    double rangeDepth = (double)_databaseHelper.Map.PlotDepth;
                    double rowWidth = (double)_databaseHelper.Map.PlotWidth;

                    int rangesDeep = _databaseHelper.Map.MapSize.RangesDeep;
                    int rowsWide = _databaseHelper.Map.MapSize.RowsWide;

                    _exportedPlots = 0;

                    // Plots are written in serpentine order: odd ranges go from row 1 upward, even
                    // ranges from the last row down. With 2 ranges of 3 rows the order is
                    // (1,1),(1,2),(1,3),(2,3),(2,2),(2,1). Each inner loop checks _stopExporting,
                    // so a stop request ends the export after the current plot.
                    for (int range = 1; range <= rangesDeep && !_stopExporting; range++)
                    {
                        if (range % 2 == 0)
                        {
                            for (int row = rowsWide; row >= 1 && !_stopExporting; row--)
                            {
                                streamWriter.WriteLine(GetPlotInfo(new PlotPosition(range, row), leftBase, baseBearing, perpendicularBearing, rangeDepth, rowWidth));
                            }
                        }
                        else
                        {
                            for (int row = 1; row <= rowsWide && !_stopExporting; row++)
                            {
                                streamWriter.WriteLine(GetPlotInfo(new PlotPosition(range, row), leftBase, baseBearing, perpendicularBearing, rangeDepth, rowWidth));
                            }
                        }

                        // The counter advances by a whole range after each range's loop, so the
                        // timer sees progress in steps of rowsWide plots.
                        _exportedPlots += rowsWide;
                    }

                    // A stopped run leaves _exportComplete false, so the timer reports it as
                    // stopped rather than complete.
                    if (!_stopExporting)
                    {
                        _exportComplete = true;
                    }
                }
            }
            catch (DatabaseException ex)
            {
                FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("ExportFailureMessage"));
                ErrorLogger.WriteErrorToLog("DatabaseException", ex.Message, ex.StackTrace);
            }
            catch (IOException ex)
            {
                FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("ExportFailureMessage"));
                ErrorLogger.WriteErrorToLog("IOException", ex.Message, ex.StackTrace);
            }
            catch (UnauthorizedAccessException ex)
            {
                FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("ExportFailureMessage"));
                ErrorLogger.WriteErrorToLog("UnauthorizedAccessException", ex.Message, ex.StackTrace);
            }
            finally
            {
                // Clearing this flag is the signal the timer waits for before showing the final
                // status and re-enabling the Export label.
                _exportInProgress = false;
            }
        }

        /// <summary>
        /// Gets the info for the specified plot.  Optionally creates plot records.
        /// </summary>
        /// <param name="plotPosition">The position of the plot to get the information for</param>
        /// <param name="leftBase">The GpsCoordinate of the left base of the map</param>
        /// <param name="baseBearing">The bearing from left base to right base of the map</param>
        /// <param name="perpendicularBearing">The perpendicular bearing of the base line of the map</param>
        /// <param name="rangeDepth">The range depth in meters</param>
        /// <param name="rowWidth">The row width in meters</param>
        /// <returns>String representation of the plot's latitude, longitude, range, and row</returns>
        private string GetPlotInfo(PlotPosition plotPosition, GpsCoordinate leftBase, double baseBearing, double perpendicularBearing, double rangeDepth, double rowWidth)
        {
            // The plot corner is found in two great-circle steps: first along the base line by
            // (row - 1) row widths, then along the perpendicular by (range - 1) range depths.
            // Range 1, row 1 is the left base point itself; row 3 with 1.5 m rows lies 3 m along
            // the base line.
            GpsCoordinate gpsCoordinate = GreatCircle.GetDestinationCoordinate(leftBase, baseBearing, (plotPosition.Row - 1) * rowWidth);
            gpsCoordinate = GreatCircle.GetDestinationCoordinate(gpsCoordinate, perpendicularBearing, (plotPosition.Range - 1) * rangeDepth);

            // Database writes happen on the export thread, so a DatabaseException raised here ends
            // the whole export through Export's catch block.
            if (_createPlotRecords)
            {
                bool plotExists = false;

                Plot plot = FrsDatabase.Instance.Map.ReadPlotRecord(plotPosition.Range, plotPosition.Row);

                // Despite its name, plotExists is set true only when no record was found; true
                // selects AddPlotRecord for the new Plot, and false updates the stored record with
                // the new coordinates.
                if (plot == null)
                {
                    plot = new Plot(plotPosition, plotPosition);
                    plotExists = true;
                }

                plot.Latitude = gpsCoordinate.LatitudeDecimal;
                plot.Longitude = gpsCoordinate.LongitudeDecimal;

                if (plotExists)
                {
                    FrsDatabase.Instance.Map.AddPlotRecord(plot);
                }
                else
                {
                    FrsDatabase.Instance.Map.UpdatePlot(plot);
                }
            }

            // Output line layout matches the header: range, row, latitude, longitude joined by the
            // culture's list separator, e.g. "3,2,lat,lon" with a comma separator.
            StringBuilder builder = new StringBuilder(50);
            builder.Append(plotPosition.Range.ToString(CultureInfo.InvariantCulture));
            builder.Append(_seperatorCharacter);
            builder.Append(plotPosition.Row.ToString(CultureInfo.InvariantCulture));
            builder.Append(_seperatorCharacter);
            builder.Append(gpsCoordinate.LatitudeDecimal.ToString(CultureInfo.InvariantCulture));
            builder.Append(_seperatorCharacter);
            builder.Append(gpsCoordinate.LongitudeDecimal.ToString(CultureInfo.InvariantCulture));

            return builder.ToString();
        }

        /// <summary>
        /// Button 0 toggles between starting and stopping depending on whether an export is
        /// running; button 2 closes the form. Button 1 is a fixed-size spacer and has no case.
        /// </summary>
        private void ToolbarClick(object sender, EventArgs e)
        {
            switch(toolbar.SelectedIndex)
            {
                case ExportButtonIndex:
                    if(_exportInProgress)
                    {
                        HandleStopButtonClick();
                    }
                    else
                    {
                        HandleExportButtonClick();
                    }
                    break;
                case CloseButtonIndex:
                    HandleCloseButtonClicked();
                    break;
            }
        }

        private void HandleCloseButtonClicked()
        {
            // Closing is refused while the export thread is running, so the user must stop the
            // export first.
            if (_exportInProgress)
            {
                FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("StopExportBeforeExitingMessage"));
            }
            else
            {
                Close();
            }
        }

        private void HandleExportButtonClick()
        {
            // Both base points are required, because every plot coordinate is derived from the
            // bearing between them.
            if (!_databaseHelper.Map.HasLeftBasePoint || !_databaseHelper.Map.HasRightBasePoint)
            {
                FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("MapHasNoSpatialCoordinatesMessage"));
                return;
            }

            // Control values are copied into fields here, on the UI thread, because the export
            // thread reads only the fields.
            _outputFile = lnkFile.Text;
            _createPlotRecords = chkCreatePlotRecords.Checked;

            if (String.IsNullOrEmpty(_outputFile))
            {
                FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("OutputFileEmptyMessage"));
                return;
            }

            //Only prompt for overwrite if the file exists and was not accepted from the save file dialog
            if (_outputFile != dlgSave.FileName && File.Exists(_outputFile))
            {
                DialogResult result = FrsFieldLayout.DisplayYesNoConfirmation(FrsFieldLayout.GetResourceString("OverwriteFilePrompt"));

                if (result == DialogResult.No)
                {
                    return;
                }
            }

            // Resets the progress display before the thread starts, so the first timer tick does
            // not show counts from an earlier run.
            progressBar.Value = 0;

            lblStatus.Text = String.Empty;
            // lblStatus overlaps the two count labels, so it is moved behind them while counting
            // and brought to the front again when the export ends.
            lblStatus.SendToBack();
            lblExportedCount.Text = String.Format(CultureInfo.InvariantCulture, FrsFieldLayout.GetResourceString("ExportCountMessage"), 0);
            lblRemainingCount.Text = String.Format(CultureInfo.InvariantCulture, FrsFieldLayout.GetResourceString("ExportRemainingMessage"), 0);

            // Must be cleared before the thread starts; a flag left over from an earlier stop
            // would otherwise end the new export at its first check.
            _stopExporting = false;
            _exportThread = new Thread(Export) { Name = "Export Thread" };
            _exportThread.Start();
            toolbar.Items[ExportButtonIndex].Text = FrsFieldLayout.GetResourceString("StopLabel");
            // The timer polls every 1000 ms and disables itself on the first tick after the thread
            // finishes.
            timerUpdater.Enabled = true;
        }

        /// <summary>
        /// Blocks the UI thread until the export loop notices _stopExporting and closes the file;
        /// the wait cursor signals this pause. The toolbar label is restored later by the timer,
        /// not here.
        /// </summary>
        private void HandleStopButtonClick()
        {
            Cursor.Current = Cursors.WaitCursor;
            _stopExporting = true;

            //wait until the export is stopped
            if (_exportThread != null)
            {
                try
                {
                    _exportThread.Join();
                }
                catch (ThreadAbortException ex)
                {
                    ErrorLogger.WriteErrorToLog("ThreadAbortException", ex.Message, ex.StackTrace);
                }
            }

            Cursor.Current = Cursors.Default;

            // The file is closed by the time Join returns, so it can be deleted here. A failed
            // delete is reported and logged, and the partial file stays on disk.
            DialogResult result = FrsFieldLayout.DisplayYesNoConfirmation(FrsFieldLayout.GetResourceString("DeletePartialExportFilePrompt"));

            if (result == DialogResult.Yes)
            {
                try
                {
                    File.Delete(_outputFile);
                }
                catch (IOException ex)
                {
                    FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("DeletePartialExportFileFailureMessage"));
                    ErrorLogger.WriteErrorToLog("IOException", ex.Message, ex.StackTrace);
                }
                catch (UnauthorizedAccessException ex)
                {
                    FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("DeletePartialExportFileFailureMessage"));
                    ErrorLogger.WriteErrorToLog("UnauthorizedAccessException", ex.Message, ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// While the export runs, this tick mirrors the shared counter into the labels and bar. On
        /// the first tick after the thread ends, it shows the outcome, restores the Export label
        /// and stops itself.
        /// </summary>
        private void timerUpdater_Tick(Object sender, EventArgs e)
        {
            if (_exportInProgress)
            {
                lblExportedCount.Text = String.Format(CultureInfo.InvariantCulture, FrsFieldLayout.GetResourceString("ExportCountMessage"), _exportedPlots.ToString(CultureInfo.InvariantCulture));
                // Remaining is the map total minus the counter, e.g. 120 plots with 40 exported
                // shows 80.
                lblRemainingCount.Text = String.Format(CultureInfo.InvariantCulture, FrsFieldLayout.GetResourceString("ExportRemainingMessage"), (_databaseHelper.Map.TotalPlots - _exportedPlots).ToString(CultureInfo.InvariantCulture));
                progressBar.Value = _exportedPlots;
            }
            else
            {
                lblStatus.BringToFront();
                lblExportedCount.Text = String.Empty;
                lblRemainingCount.Text = String.Empty;

                // Completion is checked before the stop flag; if neither is set, the thread ended
                // through one of Export's catch blocks.
                if (_exportComplete)
                {
                    lblStatus.Text = FrsFieldLayout.GetResourceString("ExportCompleteMessage");
                }
                else if (_stopExporting)
                {
                    lblStatus.Text = FrsFieldLayout.GetResourceString("ExportStoppedMessage");
                }
                else
                {
                    lblStatus.Text = FrsFieldLayout.GetResourceString("ExportFailureMessage");
                }

                progressBar.Value = 0;
                toolbar.Items[ExportButtonIndex].Text = FrsFieldLayout.GetResourceString("ExportLabel");
                timerUpdater.Enabled = false;
            }
        }

        /// <summary>
        /// Reloads the toolbar template on the first resize and whenever the orientation changes.
        /// Angle0 and Angle180 use the 240x320 portrait layout, and any other angle uses the
        /// landscape one.
        /// </summary>
        private void ExportScreen_Resize(Object sender, EventArgs e)
        {
            if (!_templatesLoaded || SystemSettings.ScreenOrientation != _previousScreenOrientation)
            {
                // The export button's current text is saved and restored around the reload, so a
                // Stop label survives a rotation during an export.
                string toolbarText = toolbar.Items[ExportButtonIndex].Text;

                if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle180 ||
                    SystemSettings.ScreenOrientation == ScreenOrientation.Angle0)
                {
                    toolbar.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, Toolbar240X320TemplateFile));
                }
                else
                {
                    toolbar.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, Toolbar320X240TemplateFile));
                }

                toolbar.Items[ExportButtonIndex].Text = toolbarText;
                _templatesLoaded = true;
                _previousScreenOrientation = SystemSettings.ScreenOrientation;
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container's components before the base form releases its own
            // resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportScreen));
            this.toolbar = new ToolbarControl();
            this.toolbarItem1 = new ToolbarItem();
            this.toolbarItem2 = new ToolbarItem();
            this.toolbarItem3 = new ToolbarItem();
            this.detailView = new DetailView();
            this.lnkFile = new ItemLink();
            this.item1 = new Item();
            this.chkCreatePlotRecords = new ItemCheckBox();
            this.dlgSave = new SaveFileDialog();
            this.lblStatus = new Label();
            this.progressBar = new ProgressBar();
            this.lblExportedCount = new Label();
            this.lblRemainingCount = new Label();
            this.timerUpdater = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // toolbar
            // 
            this.toolbar.BackgroundImage = ((Bitmap)(resources.GetObject("toolbar.BackgroundImage")));
            this.toolbar.Dock = DockStyle.Bottom;
            this.toolbar.EnableTouchScrolling = false;
            this.toolbar.Items.Add(this.toolbarItem1);
            this.toolbar.Items.Add(this.toolbarItem2);
            this.toolbar.Items.Add(this.toolbarItem3);
            this.toolbar.ItemsAlignment = Alignment.MiddleCenter;
            this.toolbar.Location = new Point(0, 185);
            this.toolbar.Name = "toolbar";
            this.toolbar.SelectedIndex = -1;
            this.toolbar.Size = new Size(320, 29);
            this.toolbar.TabIndex = 13;
            this.toolbar.TouchSensitivity = 10;
            this.toolbar.ItemEntered += new EventHandler(this.ToolbarClick);
            // 
            // toolbarItem1
            // 
            this.toolbarItem1.CustomSize = new Size(0, 0);
            this.toolbarItem1.FocusedColor = Color.Transparent;
            this.toolbarItem1.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.toolbarItem1.ForeColor = Color.White;
            this.toolbarItem1.ImageDefault = ((Bitmap)(resources.GetObject("toolbarItem1.ImageDefault")));
            this.toolbarItem1.ImagePressed = ((Bitmap)(resources.GetObject("toolbarItem1.ImagePressed")));
            this.toolbarItem1.Name = "toolbarItem1";
            this.toolbarItem1.Text = "Export";
            this.toolbarItem1.ToolbarItemBehavior = ToolbarItemBehaviorType.HighlightOnly;
            // 
            // toolbarItem2
            // 
            this.toolbarItem2.BackColor = Color.Transparent;
            this.toolbarItem2.CustomSize = new Size(75, 29);
            this.toolbarItem2.ItemSizeType = ToolbarItemSizeType.Custom;
            this.toolbarItem2.Name = "toolbarItem2";
            this.toolbarItem2.ToolbarItemBehavior = ToolbarItemBehaviorType.Normal;
            // 
            // toolbarItem3
            // 
            this.toolbarItem3.CustomSize = new Size(0, 0);
            this.toolbarItem3.ImageDefault = ((Bitmap)(resources.GetObject("toolbarItem3.ImageDefault")));
            this.toolbarItem3.ImagePressed = ((Bitmap)(resources.GetObject("toolbarItem3.ImagePressed")));
            this.toolbarItem3.Name = "toolbarItem3";
            this.toolbarItem3.ToolbarItemBehavior = ToolbarItemBehaviorType.HighlightOnly;
            // 
            // detailView
            // 
            this.detailView.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.detailView.Items.Add(this.lnkFile);
            this.detailView.Items.Add(this.item1);
            this.detailView.Items.Add(this.chkCreatePlotRecords);
            this.detailView.LabelWidth = 0;
            this.detailView.Location = new Point(4, 23);
            this.detailView.Name = "detailView";
            this.detailView.SeparatorWidth = 0;
            this.detailView.Size = new Size(313, 72);
            this.detailView.TabIndex = 5;
            // 
            // lnkFile
            // 
            this.lnkFile.AutoHeight = true;
            this.lnkFile.Height = 21;
            this.lnkFile.Label = "Output File:";
            this.lnkFile.LabelAlignment = HorizontalAlignment.Left;
            this.lnkFile.LabelFont = new Font("Tahoma", 10F, FontStyle.Bold);
            this.lnkFile.Name = "lnkFile";
            this.lnkFile.Style = RescoItemStyle.LabelTop;
            this.lnkFile.TextBackColor = Color.White;
            this.lnkFile.TextFont = new Font("Tahoma", 9F, FontStyle.Regular);
            // 
            // item1
            // 
            this.item1.Height = 10;
            this.item1.ItemBorder = ItemBorder.None;
            this.item1.LabelForeColor = Color.Transparent;
            this.item1.Name = "item1";
            // 
            // chkCreatePlotRecords
            // 
            this.chkCreatePlotRecords.AutoHeight = true;
            this.chkCreatePlotRecords.Height = 21;
            this.chkCreatePlotRecords.ItemBorder = ItemBorder.Underline;
            this.chkCreatePlotRecords.LabelAlignment = HorizontalAlignment.Left;
            this.chkCreatePlotRecords.LabelFont = new Font("Tahoma", 10F, FontStyle.Bold);
            this.chkCreatePlotRecords.LabelWidth = 0;
            this.chkCreatePlotRecords.Name = "chkCreatePlotRecords";
            this.chkCreatePlotRecords.QuickChange = true;
            this.chkCreatePlotRecords.Text = "Create Plot Records";
            this.chkCreatePlotRecords.TextFont = new Font("Tahoma", 10F, FontStyle.Bold);
            this.chkCreatePlotRecords.ThreeState = false;
            this.chkCreatePlotRecords.Visible = false;
            // 
            // dlgSave
            // 
            this.dlgSave.Filter = "CSV Files (*.csv)|*.csv";
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.lblStatus.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.lblStatus.Location = new Point(4, 99);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(313, 32);
            this.lblStatus.TextAlign = ContentAlignment.TopCenter;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.progressBar.Location = new Point(4, 135);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(313, 20);
            // 
            // lblExportedCount
            // 
            this.lblExportedCount.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.lblExportedCount.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.lblExportedCount.Location = new Point(44, 94);
            this.lblExportedCount.Name = "lblExportedCount";
            this.lblExportedCount.Size = new Size(254, 20);
            // 
            // lblRemainingCount
            // 
            this.lblRemainingCount.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.lblRemainingCount.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.lblRemainingCount.Location = new Point(44, 114);
            this.lblRemainingCount.Name = "lblRemainingCount";
            this.lblRemainingCount.Size = new Size(254, 20);
            // 
            // timerUpdater
            // 
            this.timerUpdater.Interval = 1000;
            this.timerUpdater.Tick += new EventHandler(this.timerUpdater_Tick);
            // 
            // ExportScreen
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(320, 214);
            this.ControlBox = false;
            this.Controls.Add(this.lblRemainingCount);
            this.Controls.Add(this.lblExportedCount);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.detailView);
            this.Controls.Add(this.toolbar);
            this.Name = "ExportScreen";
            this.Text = "FRS Field Layout";
            this.Resize += new EventHandler(this.ExportScreen_Resize);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Items are addressed by position: 0 is Export/Stop, 1 is a 75-pixel spacer, and 2 is
        /// Close, matching ExportButtonIndex and CloseButtonIndex.
        /// </summary>
        private ToolbarControl toolbar;
        private DetailView detailView;
        /// <summary>
        /// Its Text holds the output path that HandleExportButtonClick copies into _outputFile.
        /// </summary>
        private ItemLink lnkFile;
        private SaveFileDialog dlgSave;
        private Label lblStatus;
        private ProgressBar progressBar;
        private Label lblExportedCount;
        private Label lblRemainingCount;
        /// <summary>
        /// Created with Visible set to false in InitializeComponent, yet its Checked value is still
        /// copied into _createPlotRecords at each export start.
        /// </summary>
        private ItemCheckBox chkCreatePlotRecords;
        private System.Windows.Forms.Timer timerUpdater;
        private Item item1;
        private ToolbarItem toolbarItem1;
        private ToolbarItem toolbarItem2;
        private ToolbarItem toolbarItem3;
    }
}
