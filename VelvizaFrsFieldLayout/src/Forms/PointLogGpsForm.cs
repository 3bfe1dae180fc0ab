/*
 * Logs GPS positions from the shared GpsData receiver, either as one fix or as a run of a set
 * number of points that are averaged into one latitude and longitude. The Log toolbar button goes
 * through StartOrStopLogging, which connects the receiver if needed and raises _logCoordinates.
 * Each CoordinateOutput event is passed through Invoke to UpdateCoordinate on the form's thread;
 * the run's points are kept only as list view rows, which CalculateAverage parses back once the
 * count is reached. Averaging settings are read from an XML file in the constructor, changed by
 * the checkbox and numeric handlers, and written back on closing. Closing with any result other
 * than Cancel is refused until both coordinates are non-zero and their text parses.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;
using System.Collections.ObjectModel;
using System.Linq;
using Velviza.Gps;
using Velviza.FRS.Base;
using Microsoft.WindowsCE.Forms;
using Resco.Controls.DetailView;

namespace Velviza.Frs.FieldLayout.Forms
{
    public partial class PointLogGpsForm : Form
    {
        #region "Constants"

        /// <summary>
        /// Detail view templates for the averaged latitude and longitude, picked by PointLogResize:
        /// the 320x240 file in landscape, the 240x320 file in portrait.
        /// </summary>
        private const string Template320X240LFile = "PointLogAve320x240L.xml";
        private const string Template240X320PFile = "PointLogAve240x320P.xml";
        /// <summary>
        /// Combined with PlotLayoutApplicationDataDirectory in LoadPointLogSettings; it is written
        /// when defaults are created and again on closing.
        /// </summary>
        private const string PointLogSettingsFile = "PointAveragingSettings.xml";
        private const string Toolbar240X320TemplateFile = "PointLogToolbar240x320.xml";
        private const string Toolbar320X240TemplateFile = "PointLogToolbar320x240.xml";
        /// <summary>
        /// Positions in toolbar.Items and values of toolbar.SelectedIndex in the designer order: 0
        /// Log, 1 spacer, 2 Save, 3 spacer, 4 close. The toolbar templates loaded in PointLogResize
        /// must keep these positions for the indexes to hold.
        /// </summary>
        private const int LogButtonIndex = 0;
        private const int SaveButtonIndex = 2;
        private const int CloseButtonIndex = 4;

        #endregion "Constants"

        #region "Member Variables"

        /// <summary>
        /// Last coordinate shown to the user; 0 means no value, and GPSCollect_Closing rejects it.
        /// </summary>
        private double _latitude;
        private double _longitude;
        /// <summary>
        /// The GpsData.Instance singleton; SubscribeEvents sets its parsing flags and attaches
        /// handlers to it.
        /// </summary>
        private readonly GpsData _gpsData;
        /// <summary>
        /// True from a Log press until the run ends, is stopped, or loses its fix; UpdateCoordinate
        /// ignores every coordinate while it is false.
        /// </summary>
        private bool _logCoordinates;
        /// <summary>
        /// Points taken in the current run, compared with NumberOfPointsToAverage to end an
        /// averaging run.
        /// </summary>
        private int _numberCollected;

        /// <summary>
        /// Set in LoadPointLogSettings and never null after it, since defaults are used when the
        /// file gives nothing.
        /// </summary>
        private PointAveragingSettings _pointAveragingSettings;

        #endregion "Member Variables"

        #region "Properties"
        
        public double Latitude
        {
            get
            {
                return _latitude;
            }
            set
            {
                _latitude = value;
                // Invoke marshals the text update onto the form's thread, so the setter works both
                // from GPS callbacks and from UI code. A value of 0 clears the box; otherwise "N7"
                // keeps seven decimals, so -122.5 shows as -122.5000000 in an en-US culture.
                Invoke(new Action(() =>
                {
                    txtLat.Text = (value == 0) ? string.Empty : value.ToString("N7", CultureInfo.CurrentCulture);
                }));
            }
        }

        public double Longitude
        {
            get
            {
                return _longitude;
            }
            set
            {
                _longitude = value;
                Invoke(new Action(() =>
                {
                    txtLong.Text = (value == 0) ? string.Empty : value.ToString("N7", CultureInfo.CurrentCulture);
                }));
            }
        }

        #endregion "Properties"

        #region "Constructors"

        public PointLogGpsForm()
        {
            InitializeComponent();

            txtLat.Text = string.Empty;
            txtLong.Text = string.Empty;

            // Must follow InitializeComponent, which creates the controls these methods fill, and
            // must come before the settings are copied into the controls below.
            LoadPointLogSettings();
            LoadLabelsFromResource();
            numPointsToAverage.Text = _pointAveragingSettings.NumberOfPointsToAverage.ToString(CultureInfo.CurrentCulture);
            cbPointAverage.Checked = _pointAveragingSettings.AveragingEnabled;
            numPointsToAverage.Enabled = _pointAveragingSettings.AveragingEnabled;

            //Connect to GPS Serial
            _gpsData = GpsData.Instance;
            // Runs after _gpsData is assigned because the handlers are attached to that field.
            SubscribeEvents();
        }

        #endregion "Constructors"

        #region "Event Handlers"

        /// <summary>
        /// Allows the user to tab through the dialog controls using either the down or right arrow(s) and up or left arrow(s)
        /// </summary>
        /// <param name="sender">Object this delegate is attached to</param>
        /// <param name="e">KeyboardEventArgs contains info on key pressed/modifiers/etc</param>
        private void LogPoints_KeyDown(object sender, KeyEventArgs e)
        {
            //If the Keys.Tab or Keys.Enter was pressed, shift focus to next/previous control
            if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Enter)
            {
                //Mark the event as handled so the key press is not passed on to the control with focus
                e.Handled = true;

                // Only Shift on its own moves backwards; other modifier combinations move forward.
                if (e.Modifiers == Keys.Shift)
                {
                    //Shift key combination back tabs
                    TabHelper.PressUpKey();
                }
                else
                {
                    TabHelper.PressDownKey();
                }
            }
        }

        /// <summary>
        /// Subscribes the events.
        /// </summary>
        private void SubscribeEvents()
        {
            //Decrease the number of different NMEA messages output
            GpsData.Instance.DisableNmeaParsing = false;
            // Leaves only GGA and GSA sentence parsing on; RMC, GLL, GSV and VTG parsing, raw
            // output and satellite output are turned off on the shared receiver.
            GpsData.Instance.DisableGgaParsing = false;
            GpsData.Instance.DisableGsaParsing = false;
            GpsData.Instance.DisableRmcParsing = true;
            GpsData.Instance.DisableGllParsing = true;
            GpsData.Instance.DisableGsvParsing = true;
            GpsData.Instance.DisableRawOutput = true;
            GpsData.Instance.DisableSatelliteOutput = true;
            GpsData.Instance.DisableVtgParsing = true;

            // Each handler attached here is detached in UnsubscribeEvents; the two lists must stay
            // in step.
            _gpsData.CoordinateOutput += HandleCoordinate;
            _gpsData.ComLost += ComLostHandler;
            cbPointAverage.Changed += HandleCheckboxPointAverage;
            numPointsToAverage.Changed += HandleNumberPointsToAverageChanged;
        }

        /// <summary>
        /// Unsubscribes the events.
        /// </summary>
        private void UnsubscribeEvents()
        {
            // Detaches from the shared receiver so its events stop reaching this form after it
            // closes.
            _gpsData.CoordinateOutput -= HandleCoordinate;
            _gpsData.ComLost -= ComLostHandler;
            cbPointAverage.Changed -= HandleCheckboxPointAverage;
            numPointsToAverage.Changed -= HandleNumberPointsToAverageChanged;
        }

        /// <summary>
        /// Keeps the numeric field usable only while averaging is on; the change reaches the file
        /// only when the form closes.
        /// </summary>
        private void HandleCheckboxPointAverage(object sender, ItemEventArgs e)
        {
            numPointsToAverage.Enabled = cbPointAverage.Checked;
            _pointAveragingSettings.AveragingEnabled = cbPointAverage.Checked;
        }

        private void HandleNumberPointsToAverageChanged(object sender, ItemEventArgs e)
        {
            // The decimal is truncated to int; the designer limits it to 2 through 10000.
            _pointAveragingSettings.NumberOfPointsToAverage = (int)numPointsToAverage.NumericValue;
        }

        /// <summary>
        /// Loads the point log averaging settings from the file.
        /// </summary>
        private void LoadPointLogSettings()
        {
            //If the directory doesn't exist - create it
            if (Directory.Exists(FrsFieldLayout.PlotLayoutApplicationDataDirectory) == false)
            {
                // Created first so that Serialize can write the default settings file below.
                Directory.CreateDirectory(FrsFieldLayout.PlotLayoutApplicationDataDirectory);
            }

            string settingsFilePath = Path.Combine(FrsFieldLayout.PlotLayoutApplicationDataDirectory, PointLogSettingsFile);
            if (File.Exists(settingsFilePath))
            {
                //If the settings file exists, deserialize it
                _pointAveragingSettings = PointAveragingSettings.Deserialize(settingsFilePath);
            }
            // Null when the file is absent or Deserialize gave nothing; the defaults are then
            // given the file path and saved at once, so the next open finds a file.
            if (_pointAveragingSettings == null)
            {
                _pointAveragingSettings = PointAveragingSettings.DefaultSettings;
                _pointAveragingSettings.FilePath = settingsFilePath;
                PointAveragingSettings.Serialize(_pointAveragingSettings);
            }
            // These assignments come before SubscribeEvents, so they do not fire the Changed
            // handlers.
            cbPointAverage.Checked = _pointAveragingSettings.AveragingEnabled;
            numPointsToAverage.Enabled = _pointAveragingSettings.AveragingEnabled;
            numPointsToAverage.NumericValue = _pointAveragingSettings.NumberOfPointsToAverage;
        }

        /// <summary>
        /// Loads the labels from resource.
        /// </summary>
        private void LoadLabelsFromResource()
        {
            // Each label is the resource text with a colon appended, replacing the designer's
            // fixed English labels.
            cbPointAverage.Label = string.Format(CultureInfo.CurrentCulture, "{0}:", FrsFieldLayout.GetResourceString("EnableAveragingLabel"));
            numPointsToAverage.Label = string.Format(CultureInfo.CurrentCulture, "{0}:", FrsFieldLayout.GetResourceString("PointsToAverageLabel"));
            txtPointsCollected.Label = string.Format(CultureInfo.CurrentCulture, "{0}:", FrsFieldLayout.GetResourceString("PointsCollectedLabel"));
            txtLat.Label = string.Format(CultureInfo.CurrentCulture, "{0}:", FrsFieldLayout.GetResourceString("LatitudeLabel"));
            txtLong.Label = string.Format(CultureInfo.CurrentCulture, "{0}:", FrsFieldLayout.GetResourceString("LongitudeLabel"));
            listView_Points.Columns[0].Text = FrsFieldLayout.GetResourceString("LatitudeLabel");
            listView_Points.Columns[1].Text = FrsFieldLayout.GetResourceString("LongitudeLabel");
            toolbar.Items[LogButtonIndex].Text = FrsFieldLayout.GetResourceString("LogLabel");
            toolbar.Items[SaveButtonIndex].Text = FrsFieldLayout.GetResourceString("SaveLabel");
        }

        /// <summary>
        /// Resets the data.
        /// </summary>
        private void ResetData()
        {
            // Going through the properties clears txtLat and txtLong, because the setters blank
            // the text for 0.
            Latitude = 0;
            Longitude = 0;
            listView_Points.Items.Clear();
            _numberCollected = 0;
            txtPointsCollected.Text = string.Empty;
            // Puts back the Log caption, which StartOrStopLogging swaps for Stop during a run.
            toolbar.Items[LogButtonIndex].Text = FrsFieldLayout.GetResourceString("LogLabel");
        }

        /// <summary>
        /// Handler that gets called when the COM port is lost.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Velviza.Gps.SerialPortErrorEventArgs"/> instance containing the event data.</param>
        private void ComLostHandler(object sender, SerialPortErrorEventArgs e)
        {
            // Shown on the thread that raised the event, before the reset is marshalled to the
            // form.
            MessageBox.Show(e.Message);
            try
            {
                // Invoke throws ObjectDisposedException once the form is gone; that case is
                // ignored.
                Invoke(new ResetDataHandler(ResetData));
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// Updates the coordinate.
        /// </summary>
        /// <param name="latitude">The latitude.</param>
        /// <param name="longitude">The longitude.</param>
        private void UpdateCoordinate(double latitude, double longitude)
        {
            // Coordinates arriving while no run is active are dropped.
            if (_logCoordinates)
            {
                // Losing the fix mid-run discards the points collected so far and ends the run.
                if (!_gpsData.FixAvailable)
                {
                    FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("NoGpsFix"));
                    try
                    {
                        Invoke(new ResetDataHandler(ResetData));
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                    _logCoordinates = false;
                }
                else
                {
                    if (_pointAveragingSettings.AveragingEnabled)
                    {
                        double lat = latitude;
                        double lon = longitude;

                        // The coordinate is stored as current-culture text; CalculateAverage
                        // parses it back with the same culture, so both must keep using one
                        // culture.
                        ListViewItem lvItem = new ListViewItem(lat.ToString(CultureInfo.CurrentCulture));
                        lvItem.SubItems.Add(lon.ToString(CultureInfo.CurrentCulture));
                        ThreadSafe.AddRowToListView(listView_Points, lvItem, true, _pointAveragingSettings.NumberOfPointsToAverage);

                        _numberCollected++;
                        txtPointsCollected.Text = _numberCollected.ToString(CultureInfo.CurrentCulture);

                        // Equality ends the run on exactly the Nth point; with 30 points to
                        // average, the 30th coordinate stops logging and computes the average.
                        if (_numberCollected == _pointAveragingSettings.NumberOfPointsToAverage)
                        {
                            _logCoordinates = false;
                            toolbar.Items[LogButtonIndex].Text = FrsFieldLayout.GetResourceString("LogLabel");
                            CalculateAverage();
                        }
                    }
                    else
                    {
                        // With averaging off, the first coordinate received with a fix becomes the
                        // result and the count shows 1.
                        _numberCollected++;
                        txtPointsCollected.Text = _numberCollected.ToString(CultureInfo.CurrentCulture);

                        _logCoordinates = false;
                        Latitude = latitude;
                        Longitude = longitude;
                        toolbar.Items[LogButtonIndex].Text = FrsFieldLayout.GetResourceString("LogLabel");
                    }
                }
            }
        }

        /// <summary>
        /// Handles the coordinate.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Velviza.Gps.GpsCoordinateEventArgs"/> instance containing the event data.</param>
        private void HandleCoordinate(object sender, GpsCoordinateEventArgs e)
        {
            try
            {
                // Reads the receiver's current position rather than the event arguments, and skips
                // the event while no position exists.
                if (_gpsData.CurrentPosition != null)
                {
                    // Invoke blocks the calling thread until UpdateCoordinate finishes on the
                    // form's thread; a disposed form throws ObjectDisposedException, which is
                    // ignored.
                    Invoke(new UpdateCoordinateHandler(UpdateCoordinate),
                        _gpsData.CurrentPosition.LatitudeDecimal,
                        _gpsData.CurrentPosition.LongitudeDecimal);
                }
            }
            catch (ObjectDisposedException)
            {
            }
        }

        #endregion "Event Handlers"

        /// <summary>
        /// Calculates the average of all the points.
        /// </summary>
        private void CalculateAverage()
        {
            double tlat = 0;
            double tlng = 0;

            // The list view rows are the only store of the run's points.
            ReadOnlyCollection<ListViewItem> lvItems = ThreadSafe.GetRowsFromListView(listView_Points);

            //Sum the latitude and longitude
            foreach (ListViewItem item in lvItems)
            {
                tlat = tlat + Convert.ToDouble(item.SubItems[0].Text, CultureInfo.CurrentCulture);
                tlng = tlng + Convert.ToDouble(item.SubItems[1].Text, CultureInfo.CurrentCulture);
            }

            // Divides by the configured count, not by the number of rows. With a count of 3 and
            // rows 45.0, 45.3 and 45.6, the sum 135.9 gives 45.3.
            double globalLat = tlat / _pointAveragingSettings.NumberOfPointsToAverage;
            double globalLng = tlng / _pointAveragingSettings.NumberOfPointsToAverage;

            Latitude = globalLat;
            Longitude = globalLng;
        }

        #region "Form Events"

        /// <summary>
        /// Handles the Closing event of the GPSCollect control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void GPSCollect_Closing(object sender, CancelEventArgs e)
        {
            //Validate input is a double
            if (DialogResult != DialogResult.Cancel)
            {
                // Checks the backing fields, where 0 means nothing was collected.
                if ((Latitude == 0) || (Longitude == 0))
                {
                    FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("EnterValidLatLong"));
                    e.Cancel = true;
                    return;
                }

                bool flag = false;
                try
                {
                    // Parses whatever text txtLat and txtLong hold now; after a template reload in
                    // PointLogResize these are the new items from that template.
                    double.Parse(txtLat.Text, CultureInfo.CurrentCulture);
                    double.Parse(txtLong.Text, CultureInfo.CurrentCulture);
                    flag = true;
                    UnsubscribeEvents();
                }
                catch (FormatException)
                {
                }

                if (!flag)
                {
                    FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("EnterValidLatLong"));
                    e.Cancel = true;
                    return;
                }
            }

            // Reached both for Cancel and for a close that passed validation, so the averaging
            // settings are saved either way.
            UnsubscribeEvents();
            PointAveragingSettings.Serialize(_pointAveragingSettings);
        }

        /// <summary>
        /// Starts or stops the logging of points.
        /// </summary>
        private void StartOrStopLogging()
        {
            //If we are not connected, start the collection process
            if (_gpsData.IsConnected == false)
            {
                try
                {
                    // The wait cursor stays up through the connect call and the two-second sleep,
                    // which both block the form's thread.
                    Cursor.Current = Cursors.WaitCursor;
                    _gpsData.StartCollecting();
                    Thread.Sleep(2000); //Give it time to lock on to a signal
                }
                catch (Velviza.Gps.GpsReaderException ex)
                {
                    // The resource string takes the exception message as its {0} argument.
                    FrsFieldLayout.DisplayMessage(string.Format(CultureInfo.CurrentCulture,
                        FrsFieldLayout.GetResourceString("GpsConnectionFailedPleaseRetry"), ex.Message));
                    return;
                }
                catch (InvalidOperationException ex)
                {
                    FrsFieldLayout.DisplayMessage(ex.Message);
                    return;
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }

            // A new run starts only when the receiver reports a fix; earlier results are cleared
            // first.
            if (!_logCoordinates)
            {
                if (_gpsData.FixAvailable)
                {
                    _numberCollected = 0;
                    txtPointsCollected.Text = string.Empty;
                    Latitude = 0;
                    Longitude = 0;
                    listView_Points.Items.Clear();
                    toolbar.Items[LogButtonIndex].Text = FrsFieldLayout.GetResourceString("StopLabel");
                    _logCoordinates = true;
                }
                else
                {
                    FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("NoGpsFix"));
                    ResetData();
                }
            }
            else
            {
                // While the form's thread sleeps, Invoke calls from the GPS side wait; once they
                // run, UpdateCoordinate sees the cleared flag and drops them. The partial run is
                // then discarded.
                Cursor.Current = Cursors.WaitCursor;
                _logCoordinates = false;
                Thread.Sleep(1000); //Give it time to receive input
                Cursor.Current = Cursors.Default;
                Latitude = 0;
                Longitude = 0;
                listView_Points.Items.Clear();
                _numberCollected = 0;
                txtPointsCollected.Text = string.Empty;
                toolbar.Items[LogButtonIndex].Text = FrsFieldLayout.GetResourceString("LogLabel");
            }
        }

        /// <summary>
        /// Handles the button click events of the toolbar.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ToolbarClick(object sender, EventArgs e)
        {
            // The spacer items at indexes 1 and 3 match no case, so selecting them does nothing.
            switch (toolbar.SelectedIndex)
            {
                case LogButtonIndex:
                    StartOrStopLogging();
                    break;

                case SaveButtonIndex:
                    // Saving during a run is refused; otherwise the OK result makes
                    // GPSCollect_Closing validate the coordinates.
                    if (_logCoordinates)
                    {
                        FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("PointsStillLogging"));
                    }
                    else
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                    break;

                case CloseButtonIndex:
                    // Stops any active run the same way as the Stop button before closing with
                    // Cancel, which skips validation.
                    if (_logCoordinates)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        _logCoordinates = false;
                        Thread.Sleep(1000); //Give it time to receive input
                        Cursor.Current = Cursors.Default;
                    }
                    DialogResult = DialogResult.Cancel;
                    Close();
                    break;
            }
        }

        /// <summary>
        /// Adjusts the layouts.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PointLogResize(object sender, EventArgs e)
        {
            // Runs on the first Resize and again only when the orientation changed since the last
            // load.
            if (!_templatesLoaded || SystemSettings.ScreenOrientation != _previousScreenOrientation)
            {
                //Save the toolbar labels
                string saveLabel = toolbar.Items[LogButtonIndex].Text;

                // Angle0 and Angle180 are portrait and use the 240x320 templates; other angles use
                // the landscape ones.
                if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle0 || SystemSettings.ScreenOrientation == ScreenOrientation.Angle180)
                {
                    listView_Points.Width = 236;
                    listView_Points.Height = 100;
                    // In landscape the designer position holds: the list's top 67 plus height 67
                    // gives bottom 134, and the detail view sits at 140. In portrait the list
                    // grows to 100, so the view moves to 67 + 100 + 6 = 173.
                    detailView_AverageLatLong.Top = listView_Points.Bottom + 6;
                    detailView_AverageLatLong.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, Template240X320PFile));
                    listView_Points.Columns[0].Width = 115;
                    listView_Points.Columns[1].Width = 115;
                    // Loading the toolbar template replaces its items, so the Log caption saved
                    // above is restored afterwards.
                    toolbar.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, Toolbar240X320TemplateFile));
                }
                else
                {
                    listView_Points.Width = 314;
                    listView_Points.Height = 67;
                    detailView_AverageLatLong.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, Template320X240LFile));
                    listView_Points.Columns[0].Width = 155;
                    listView_Points.Columns[1].Width = 155;
                    toolbar.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, Toolbar320X240TemplateFile));
                }

                // The template load replaces the items, so the fields are rebound by name for the
                // Latitude and Longitude setters to write to the visible boxes.
                txtLat = detailView_AverageLatLong.Items["txtLat"] as ItemTextBox;
                txtLong = detailView_AverageLatLong.Items["txtLong"] as ItemTextBox;

                //Restore the toolbar labels
                toolbar.Items[LogButtonIndex].Text = saveLabel;

                _templatesLoaded = true;
                _previousScreenOrientation = SystemSettings.ScreenOrientation;
            }
        }

        #endregion "Form Events"

        #region Member Variables
        /// <summary>
        /// Forces the first PointLogResize call to load templates whatever the orientation.
        /// </summary>
        private bool _templatesLoaded = false;
        private ScreenOrientation _previousScreenOrientation = ScreenOrientation.Angle0;
        #endregion

        /// <summary>
        /// Delegate types for the Invoke calls in ComLostHandler, UpdateCoordinate and
        /// HandleCoordinate.
        /// </summary>
        private delegate void ResetDataHandler();
        private delegate void UpdateCoordinateHandler(double latitude, double longitude);
    }
}
