/*
 * Runs the GPS screen: it connects to and disconnects from the shared GpsData receiver, edits and
 * saves its serial port settings, and shows position, fix, per-channel signal, a sky plot and a
 * filtered NMEA log. The constructor subscribes form handlers to GpsData events; those handlers
 * push each parsed sentence, coordinate or satellite snapshot into labels, the twelve signal
 * controls and the NMEA list. Satellite snapshots are marshalled to the UI thread with Invoke and
 * kept in _satelliteData, which the sky plot's paint handler reads. The toolbar switches which of
 * four stacked panels is in front. Resize reloads toolbar templates and repositions controls
 * whenever the screen orientation changes. Closing offers to save changed settings and, unless
 * cancelled, detaches the handlers from GpsData.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using Velviza.FRS.Base;
using Velviza.FRS.Logger;
using Velviza.Frs.FieldLayout.Controls;
using Velviza.Gps;
using Velviza.Gps.Strings;
using Microsoft.WindowsCE.Forms;
using Resco.Controls.CommonControls;
using System.Collections.Generic;

namespace Velviza.Frs.FieldLayout.Forms {

    public partial class GpsScreen : Form {

        #region Events

        /// <summary>
        /// Signature used with Invoke so that UpdateSatellites runs on the UI thread rather than on
        /// the thread that raised SatelliteOutput.
        /// </summary>
        private delegate void UpdateSatellitesHandler(SatelliteData satelliteData);

        #endregion Events

        #region Member Variables

        /// <summary>
        /// Toolbar template file names, combined with FrsFieldLayout.TemplatesDirectory in
        /// GpsScreen_Resize; the 240X320 pair is used for Angle0 and Angle180, the 320X240 pair for
        /// every other orientation.
        /// </summary>
        private const string MainMenuTemplate320X240File = "ToolbarWithMenuButton320x240.xml";
        private const string MainMenuTemplate240X320File = "ToolbarWithMenuButton240x320.xml";
        private const string GpsMenuTemplate240X320File = "GpsToolbar240x320.xml";
        private const string GpsMenuTemplate320X240File = "GpsToolbar320x240.xml";


        // Toolbar item indexes.
        private const int ActivateButtonIndex = 0;
        /// <summary>
        /// Positions in toolbarGps.Items, matched against toolbarGps.SelectedIndex in
        /// ToolbarGpsClick; they must follow the item order the loaded template produces.
        /// </summary>
        private const int SetupButtonIndex = 1;
        private const int PositionButtonIndex = 2;
        private const int SatelliteButtonIndex = 3;
        private const int RawOutputButtonIndex = 4;

        // Menu panel toolbar indexes.
        private const int MenuButtonIndex = 0;
        /// <summary>
        /// Index 1 of toolbarMain has no case in MainToolbarClick, so selecting it does nothing.
        /// </summary>
        private const int CloseButtonIndex = 2;

        /// <summary>
        /// Taken from GpsData.Instance, so the receiver and its events are shared beyond this form;
        /// that is why handlers are removed in GpsScreenClosing.
        /// </summary>
        private readonly GpsData _gpsData;
        /// <summary>
        /// Draws the sky plot grid and satellites; it is bound to picSkyPlot and told of its new
        /// bounds on orientation change.
        /// </summary>
        private readonly SatellitePlotter _plotter;
        /// <summary>
        /// Holds sat01..sat12 in channel order 1..12, so UpdateSatellites and ResetData can loop
        /// over every channel.
        /// </summary>
        private readonly System.Collections.Generic.List<SatelliteSignalControl> _satelliteControls;

        /// <summary>
        /// Cleared by Freeze so HandleRawData stops adding rows while the user reads the list.
        /// </summary>
        private bool _addRawDataToList = true;
        /// <summary>
        /// True only while StartCollecting is running from this form, so ComLostHandler does not
        /// pop up a message for a connection the user is just trying out.
        /// </summary>
        private bool _attemptingConnection;
        /// <summary>
        /// The NMEA sentence type picked in cboFilter; "All" shows every sentence, any other value
        /// is matched as a substring.
        /// </summary>
        private string _filter = null;
        /// <summary>
        /// Off-screen bitmap for the sky plot, sized to picSkyPlot and disposed in Dispose.
        /// </summary>
        private Bitmap _plotBuffer = null;
        /// <summary>
        /// Latest satellite snapshot; null means nothing to draw, which ResetData restores.
        /// </summary>
        private SatelliteData _satelliteData;
        /// <summary>
        /// Together with _templatesLoaded this keeps the layout work in GpsScreen_Resize to the
        /// first resize and to real orientation changes.
        /// </summary>
        private ScreenOrientation _previousOrientation;
        private bool _templatesLoaded;


        #endregion Member Variables

        #region Constructors

        /// <summary>
        /// The order matters: _gpsData must be set before SubscribeGpsEvents and
        /// LoadCurrentSettings read it, the list must exist before the signal controls are added to
        /// it, and the plotter must exist before ResetData invalidates the sky plot.
        /// </summary>
        public GpsScreen() {
            InitializeComponent();

            // The test button stays hidden; TestGpsConnectionClick is wired but cannot be reached
            // from this form as laid out.
            button_TestGps.Visible = false;

            _gpsData = GpsData.Instance;
            SubscribeGpsEvents();

            LoadCurrentSettings();

            _satelliteControls = new System.Collections.Generic.List<SatelliteSignalControl>(12);
            InitializeSatelliteSignalControls();

            _plotter = new SatellitePlotter(picSkyPlot);
            ResetData();

            // A connected receiver opens on the position panel; otherwise the setup panel is shown
            // and enabled so the port can be configured first.
            if (_gpsData.IsConnected) {
                pnlPosition.BringToFront();
                pnlSetup.Enabled = false;
                pnlGpsNmea.Enabled = false;
            } else {
                pnlSetup.BringToFront();
                pnlSetup.Enabled = true;
                pnlGpsNmea.Enabled = false;
            }
            SetActivateButtonState();
            // Setting SelectedIndex raises FilterSelectedIndexChanged, which clears the list and
            // also sets _filter from the combo text.
            cboFilter.SelectedIndex = 0;
            _filter = "All";
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Replaces toolbar captions with localized resource strings; it runs after the templates
        /// are loaded so these texts are the ones shown.
        /// </summary>
        private void LoadLabelsFromResource() {
            toolbarMain.Items[MenuButtonIndex].Text = FrsFieldLayout.GetResourceString("MenuLabel");
            toolbarGps.Items[SetupButtonIndex].Text = FrsFieldLayout.GetResourceString("SetupLabel");
            toolbarGps.Items[PositionButtonIndex].Text = FrsFieldLayout.GetResourceString("PositionLabel");
            toolbarGps.Items[SatelliteButtonIndex].Text = FrsFieldLayout.GetResourceString("SignalSkyLabel");
            toolbarGps.Items[RawOutputButtonIndex].Text = FrsFieldLayout.GetResourceString("NmeaLabel");
        }

        /// <summary>
        /// Chooses the Activate or Deactivate icon and label from the current connection state, so
        /// the first toolbar button offers the opposite of the present state.
        /// </summary>
        private void SetActivateButtonState() {
            if (_gpsData != null) {
                if (_gpsData.IsConnected) {
                    toolbarGps.Items[ActivateButtonIndex].ImageDefault = (Bitmap)FrsFieldLayout.GetResourceImage("Deactivate");
                    toolbarGps.Items[ActivateButtonIndex].Text = FrsFieldLayout.GetResourceString("DeactivateLabel");
                } else {
                    toolbarGps.Items[ActivateButtonIndex].ImageDefault = (Bitmap)FrsFieldLayout.GetResourceImage("Activate");
                    toolbarGps.Items[ActivateButtonIndex].Text = FrsFieldLayout.GetResourceString("ActivateLabel");
                }
            }
        }

        #region Gps Event Methods

        /// <summary>
        /// Clearing every Disable flag makes GpsData parse all the sentence types this screen reads
        /// and raise raw and satellite output; the handlers added here must match the ones removed
        /// in UnsubscribeEvents.
        /// </summary>
        private void SubscribeGpsEvents() {
            _gpsData.DisableNmeaParsing = false;
            _gpsData.DisableGgaParsing = false;
            _gpsData.DisableGllParsing = false;
            _gpsData.DisableGsaParsing = false;
            _gpsData.DisableGsvParsing = false;
            _gpsData.DisableRawOutput = false;
            _gpsData.DisableRmcParsing = false;
            _gpsData.DisableSatelliteOutput = false;
            _gpsData.DisableVtgParsing = false;

            _gpsData.RawOutput += HandleRawData;
            _gpsData.SatelliteOutput += HandleSatellite;
            _gpsData.ComLost += ComLostHandler;
            _gpsData.CoordinateOutput += HandleCoordinate;
            _gpsData.StringGgaOutput += HandleGga;
            _gpsData.StringRmcOutput += HandleRmc;
            _gpsData.StringVtgOutput += HandleVtg;
            _gpsData.StringGsaOutput += HandleGsa;
        }

        /// <summary>
        /// Mirrors SubscribeGpsEvents handler for handler; a handler added there but not removed
        /// here would stay attached to the shared GpsData after the form closes.
        /// </summary>
        private void UnsubscribeEvents() {
            _gpsData.RawOutput -= HandleRawData;
            _gpsData.SatelliteOutput -= HandleSatellite;
            _gpsData.ComLost -= ComLostHandler;
            _gpsData.CoordinateOutput -= HandleCoordinate;
            _gpsData.StringGgaOutput -= HandleGga;
            _gpsData.StringRmcOutput -= HandleRmc;
            _gpsData.StringVtgOutput -= HandleVtg;
            _gpsData.StringGsaOutput -= HandleGsa;
        }

        #endregion Gps Event Methods

        /// <summary>
        /// Gives each signal control its fixed channel number; UpdateSatellites uses Channel to
        /// look up which satellite belongs in that row.
        /// </summary>
        private void InitializeSatelliteSignalControls() {
            sat01.Channel = 1;
            sat02.Channel = 2;
            sat03.Channel = 3;
            sat04.Channel = 4;
            sat05.Channel = 5;
            sat06.Channel = 6;
            sat07.Channel = 7;
            sat08.Channel = 8;
            sat09.Channel = 9;
            sat10.Channel = 10;
            sat11.Channel = 11;
            sat12.Channel = 12;

            _satelliteControls.Add(sat01);
            _satelliteControls.Add(sat02);
            _satelliteControls.Add(sat03);
            _satelliteControls.Add(sat04);
            _satelliteControls.Add(sat05);
            _satelliteControls.Add(sat06);
            _satelliteControls.Add(sat07);
            _satelliteControls.Add(sat08);
            _satelliteControls.Add(sat09);
            _satelliteControls.Add(sat10);
            _satelliteControls.Add(sat11);
            _satelliteControls.Add(sat12);
        }

        /// <summary>
        /// Puts every display back to its empty state: labels to "na" or "NoFix" resources,
        /// satellite count to "00" to match the two-digit format of UpdateSatellites, no snapshot,
        /// cleared signal rows and NMEA list, and the Activate icon and label.
        /// </summary>
        private void ResetData() {
            lblAltitude.UpdateLabelText(FrsFieldLayout.GetResourceString("na"));
            lblFix.UpdateLabelText(FrsFieldLayout.GetResourceString("NoFix"));
            lblHeading.UpdateLabelText(FrsFieldLayout.GetResourceString("na"));
            lblLatitude.UpdateLabelText(FrsFieldLayout.GetResourceString("na"));
            lblLongitude.UpdateLabelText(FrsFieldLayout.GetResourceString("na"));
            lblMode.UpdateLabelText(FrsFieldLayout.GetResourceString("NoFix"));
            lblSv.UpdateLabelText("00");
            lblPdop.UpdateLabelText(FrsFieldLayout.GetResourceString("na"));
            lblSatList.UpdateLabelText(FrsFieldLayout.GetResourceString("na"));
            lblSpeed.UpdateLabelText(FrsFieldLayout.GetResourceString("na"));

            _satelliteData = null;
            // With _satelliteData now null the next paint draws the empty plot only.
            picSkyPlot.InvalidateControl();

            // Null check lets ResetData run even if it is called before the list is created.
            if (_satelliteControls != null) {
                foreach (SatelliteSignalControl sat in _satelliteControls) {
                    SatelliteSignalControl.ClearSatelliteControl(sat);
                }
            }

            listViewNmea.ClearListView();
            toolbarGps.SetToolBarItemDefaultImage(toolbarGps.Items[ActivateButtonIndex], (Bitmap)FrsFieldLayout.GetResourceImage("Activate"));
            toolbarGps.UpdateTextInToolBarItem(toolbarGps.Items[ActivateButtonIndex], FrsFieldLayout.GetResourceString("ActivateLabel"));
        }

        /// <summary>
        /// Settings are applied to GpsData only when writing the file succeeded, so a failed save
        /// leaves the receiver settings unchanged.
        /// </summary>
        private void button_SaveGpsSettings_Click(object sender, EventArgs e) {
            if (SaveSelectedSettings()) {
                ApplyGpsSettings();
                FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("GpsSettingsSavedSuccessfully"));
            }
        }

        /// <summary>
        /// The port list is replaced with the ports the system reports, then the current GpsData
        /// settings are selected by text. If the baud text ends up empty the first item, "1200", is
        /// selected.
        /// </summary>
        private void LoadCurrentSettings() {
            comboBox_Port.DataSource = SerialPort.GetPortNames();
            comboBox_Port.Text = _gpsData.PortName;
            comboBox_Baud.Text = _gpsData.BaudRate.ToString(CultureInfo.InvariantCulture);
            comboBox_Parity.Text = _gpsData.Parity.ToString();
            comboBox_DataBits.Text = _gpsData.DataBits.ToString(CultureInfo.InvariantCulture);
            comboBox_StopBits.Text = _gpsData.StopBits.ToString();
            if (string.IsNullOrEmpty(comboBox_Baud.Text)) {
                comboBox_Baud.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Builds a SerialPortSettings from the combo texts and writes it to
        /// SerialPortSettingsPath. Enum.Parse ignores case, so "onepointfive" yields
        /// StopBits.OnePointFive. An XmlException or IOException while writing shows a message,
        /// logs the error and returns false; otherwise true.
        /// </summary>
        private bool SaveSelectedSettings() {
            var valid = true;
            var settings = new SerialPortSettings {
                                                      PortName = comboBox_Port.Text,
                                                      BaudRate = Convert.ToInt32(comboBox_Baud.Text, CultureInfo.InvariantCulture),
                                                      DataBits = Convert.ToInt32(comboBox_DataBits.Text, CultureInfo.InvariantCulture),
                                                      Parity = (Parity)Enum.Parse(typeof (Parity), comboBox_Parity.Text, true),
                                                      StopBits = (StopBits)Enum.Parse(typeof (StopBits), comboBox_StopBits.Text, true)
                                                  };

            try {
                SerialPortSettings.Serialize(FrsFieldLayout.SerialPortSettingsPath, settings);
            }
            catch (System.Xml.XmlException xmlException) {
                MessageBox.Show(FrsFieldLayout.GetResourceString("UnableSaveSerialPortSettings"));
                ErrorLogger.WriteErrorToLog("XmlException", xmlException.Message, xmlException.StackTrace);
                valid = false;
            }
            catch (IOException ioException) {
                MessageBox.Show(FrsFieldLayout.GetResourceString("UnableSaveSerialPortSettings"));
                ErrorLogger.WriteErrorToLog("IOException", ioException.Message, ioException.StackTrace);
                valid = false;
            }
            return valid;
        }

        /// <summary>
        /// Copies the combo selections onto GpsData and turns DTR on; it does not connect, so
        /// callers start collection afterwards when needed.
        /// </summary>
        private void ApplyGpsSettings() {
            _gpsData.DtrEnable = true;
            _gpsData.PortName = comboBox_Port.Text;
            _gpsData.BaudRate = int.Parse(comboBox_Baud.Text, CultureInfo.InvariantCulture);
            _gpsData.Parity = (Parity)Enum.Parse(typeof(Parity), comboBox_Parity.Text, true);
            _gpsData.DataBits = int.Parse(comboBox_DataBits.Text, CultureInfo.InvariantCulture);
            _gpsData.StopBits = (StopBits)Enum.Parse(typeof(StopBits), comboBox_StopBits.Text, true);
        }

        /// <summary>
        /// Compares each GpsData setting with the text shown on the setup panel; the first
        /// difference returns true. Example: GpsData at 4800 baud with "9600" selected returns true
        /// at the baud check.
        /// </summary>
        private bool SettingsAreDirty() {
            if (_gpsData.PortName != comboBox_Port.Text) { return true; }
            if (_gpsData.BaudRate != Convert.ToInt32(comboBox_Baud.Text, CultureInfo.InvariantCulture)) { return true; }
            if (_gpsData.DataBits != Convert.ToInt32(comboBox_DataBits.Text, CultureInfo.InvariantCulture)) { return true; }
            if (_gpsData.StopBits != (StopBits)Enum.Parse(typeof(StopBits), comboBox_StopBits.Text, true)) { return true; }
            if (_gpsData.Parity != (Parity)Enum.Parse(typeof(Parity), comboBox_Parity.Text, true)) { return true; }
            return false;
        }

        /// <summary>
        /// Stops any running collection, applies the shown settings and tries to start. On success
        /// it stops again, so a receiver that was connected before the test is left disconnected
        /// afterwards. Reader and invalid-operation errors are treated as a failed test, and the
        /// finally block restores the cursor, the connection flag and the activate button before
        /// the result message.
        /// </summary>
        private void TestGpsConnectionClick(object sender, EventArgs e) {
            var testSettingsSucceed = false;
            try {
                Cursor.Current = Cursors.WaitCursor;
                if (_gpsData.IsConnected) {
                    _gpsData.StopCollecting();
                }
                ApplyGpsSettings();
                _attemptingConnection = true;
                _gpsData.StartCollecting();
                if (_gpsData.IsConnected) {
                    testSettingsSucceed = true;
                    _gpsData.StopCollecting();
                }
            }
            catch (GpsReaderException) { }
            catch (InvalidOperationException) { }
            finally {
                Cursor.Current = Cursors.Default;
                _attemptingConnection = false;
                SetActivateButtonState();
            }
            if (testSettingsSucceed) {
                FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("GpsScreenConnectionSuccessfulMessage"));
            } else {
                FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("GpsScreenConnectionFailedMessage"));
            }
        }

        /// <summary>
        /// Prompts when the shown settings differ from GpsData or no settings file exists yet. Yes
        /// saves and applies, No closes without saving, Cancel keeps the form open.
        /// </summary>
        private void GpsScreenClosing(object sender, System.ComponentModel.CancelEventArgs e) {
            Cursor.Current = Cursors.WaitCursor;
            if (SettingsAreDirty() || !File.Exists(FrsFieldLayout.SerialPortSettingsPath)) {
                DialogResult result = FrsFieldLayout.DisplayYesNoCancelConfirmation(FrsFieldLayout.GetResourceString("GpsDirtySettingsPrompt"));
                if (result == DialogResult.Yes) {
                    bool saved = SaveSelectedSettings();
                    if (saved) {
                        ApplyGpsSettings();
                        FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("GpsSettingsSavedSuccessfully"));
                    }
                } else if (result == DialogResult.Cancel) {
                    e.Cancel = true;
                }
            }

            // Handlers are detached only when the close goes ahead, so a cancelled close keeps the
            // screen receiving data.
            if (!e.Cancel) {
                UnsubscribeEvents();
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Adds each non-empty raw sentence unless frozen or no filter is set. Example: with filter
        /// "GSV", a sentence like "$GPGSV,3,1,..." contains "GSV" and is added, while "$GPGGA,..."
        /// is skipped.
        /// </summary>
        private void HandleRawData(object sender, GpsDataEventArgs e) {
            if (!string.IsNullOrEmpty(e.GpsString)) {
                var gpsString = e.GpsString;
                if (_addRawDataToList && !string.IsNullOrEmpty(_filter)) {
                    if ("All".Equals(_filter) || gpsString.Contains(_filter)) {
                        listViewNmea.AddRowToListView(new ListViewItem(gpsString), true, 200);
                        listViewNmea.ResizeListViewColumn(0, true);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread via HandleSatellite. Stores the snapshot for the sky plot, shows
        /// the in-use count, builds a space-separated list of in-use satellite ids padded to two
        /// digits, and fills each signal row.
        /// </summary>
        private void UpdateSatellites(SatelliteData satelliteData) {
            
            _satelliteData = satelliteData;
            lblSv.Text = _satelliteData.NumberOfSatellitesInUse.ToString("00", CultureInfo.InvariantCulture);
            var satellites = string.Empty;
            // Null entries and satellites not in use are skipped; ids 5 and 12 in use give " 05
            // 12", trimmed later to "05 12".
            foreach (Satellite satellite in satelliteData.Satellites) {
                if (satellite != null && satellite.IsInUse) {
                    satellites += string.Format(CultureInfo.InvariantCulture, " {0}", satellite.Id.ToString("00", CultureInfo.InvariantCulture));
                }
            }
            foreach (var satelliteControl in _satelliteControls) {
                // ChannelIndexes maps a channel number to a position in Satellites; 0 is taken to
                // mean no satellite on that channel, so the row is cleared.
                var i = _satelliteData.ChannelIndexes[satelliteControl.Channel];
                if (i != 0) {
                    var satelliteInfo = _satelliteData.Satellites[i];
                    if (satelliteInfo != null) {
                        satelliteControl.UpdateSatelliteInfo(satelliteInfo);
                    } else {
                        satelliteControl.ClearSatelliteInfo();
                    }
                }
                else {
                    satelliteControl.ClearSatelliteInfo();
                }
                
            }

            lblSatList.Text = satellites.Trim();

            // Triggers SkyPlotPaint, which draws from the snapshot stored above.
            picSkyPlot.Invalidate();
        }

        /// <summary>
        /// Invoke blocks until the UI thread has run UpdateSatellites; once the form is disposed,
        /// Invoke throws ObjectDisposedException, which is ignored so late events do nothing.
        /// </summary>
        private void HandleSatellite(object sender, SatelliteEventArgs e) {
            try {
                Invoke(new UpdateSatellitesHandler(UpdateSatellites), new object[] { e.SatelliteData });
            }
            catch (ObjectDisposedException) { }
        }

        /// <summary>
        /// Shows the port error unless this form is in the middle of its own connection attempt,
        /// then clears the displays; the ObjectDisposedException catch covers events arriving after
        /// the form is gone.
        /// </summary>
        private void ComLostHandler(object sender, SerialPortErrorEventArgs e) {
            if (!_attemptingConnection) {
                FrsFieldLayout.DisplayMessage(e.Message);  
            }
            try {
                ResetData();
            }
            catch (ObjectDisposedException) { }
        }

        /// <summary>
        /// The state is read from the button caption: while it reads the Freeze resource, clicking
        /// stops list updates and switches the caption to UnFreeze, and clicking again resumes.
        /// </summary>
        private void FreezeClick(object sender, EventArgs e) {
            if (button_Freeze.Text == FrsFieldLayout.GetResourceString("Freeze")) {
                _addRawDataToList = false;
                button_Freeze.Text = FrsFieldLayout.GetResourceString("UnFreeze");
            } else {
                _addRawDataToList = true;
                button_Freeze.Text = FrsFieldLayout.GetResourceString("Freeze");
            }
        }

        /// <summary>
        /// Only the list is emptied; the filter and freeze state stay as they are.
        /// </summary>
        private void ClearClick(object sender, EventArgs e) {
            listViewNmea.Items.Clear();
        }

        /// <summary>
        /// The full plot and satellites are redrawn into the buffer on each paint, then only the
        /// clip rectangle is copied to the screen.
        /// </summary>
        private void SkyPlotPaint(object sender, PaintEventArgs e) {
            if (_plotter != null) {
                // The off-screen bitmap is created on first paint and recreated whenever the sky
                // plot's size changes. It is released in Dispose.
                if (_plotBuffer == null || _plotBuffer.Width != picSkyPlot.Width || _plotBuffer.Height != picSkyPlot.Height) {
                    if (_plotBuffer != null) { _plotBuffer.Dispose(); }
                    _plotBuffer = new Bitmap(picSkyPlot.Width, picSkyPlot.Height);
                }
                using (Graphics g = Graphics.FromImage(_plotBuffer)) {
                    _plotter.DrawPlot(g);
                    if (_satelliteData != null && _satelliteData.Satellites != null) {
                        _plotter.DrawSatellites(g, _satelliteData.Satellites);
                    }
                }
                e.Graphics.DrawImage(_plotBuffer, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// Toggles the receiver. Disconnecting stops collection and clears the displays; connecting
        /// applies the shown settings first. Refresh repaints the form before the blocking call,
        /// and the finally block restores the cursor and button state and clears
        /// _attemptingConnection whether or not an exception occurred.
        /// </summary>
        private void ConnectOrDisconnectGpsReceiver() {
            Refresh();
            try {
                Cursor.Current = Cursors.WaitCursor;
                if (_gpsData.IsConnected) {
                    _gpsData.StopCollecting();
                    ResetData();
                } else {
                    ApplyGpsSettings();
                    _attemptingConnection = true;
                    _gpsData.StartCollecting();
                }
            }
            catch (GpsReaderException) {
                FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("GpsScreenConnectionFailedMessage"));
            }
            catch (InvalidOperationException exception) {
                MessageBox.Show(exception.Message);
            }
            finally {
                Cursor.Current = Cursors.Default;
                SetActivateButtonState();
                _attemptingConnection = false;
            }
        }

        /// <summary>
        /// Changing the filter empties the list so it shows only sentences matching the new filter.
        /// </summary>
        private void FilterSelectedIndexChanged(object sender, EventArgs e) {
            listViewNmea.Items.Clear();
            _filter = cboFilter.Text;
        }

        /// <summary>
        /// Keeps the GPS panel ending 2 pixels above the menu bar and gives all four stacked panels
        /// the same height; with the menu at Top 185, every panel becomes 183 high.
        /// </summary>
        private void MenuPanelResize(object sender, EventArgs e) {
            pnlGps.Height = pnlMenu.Top - 2;

            pnlPosition.Height = pnlGps.Height;
            pnlSetup.Height = pnlGps.Height;
            pnlSatellites.Height = pnlGps.Height;
            pnlGpsNmea.Height = pnlGps.Height;
        }

        /// <summary>
        /// Brings the chosen panel to the front, or toggles the connection for the activate button.
        /// </summary>
        private void ToolbarGpsClick(object sender, EventArgs e) {
            switch (toolbarGps.SelectedIndex) {
                case SetupButtonIndex:
                    
                    pnlSetup.BringToFront();
                    comboBox_Port.Focus();
                    break;
                case PositionButtonIndex:
                    pnlPosition.BringToFront();
                    break;
                case SatelliteButtonIndex:
                    pnlSatellites.BringToFront();
                    break;
                case RawOutputButtonIndex:
                    pnlGpsNmea.BringToFront();
                    cboFilter.Focus();
                    break;
                case ActivateButtonIndex:
                    ConnectOrDisconnectGpsReceiver();
                    break;
            }
            // Only the visible setup or NMEA panel is enabled, so hidden panels cannot take focus
            // or input; the activate button leaves the enabled states as they were.
            if (toolbarGps.SelectedIndex != ActivateButtonIndex) {
                pnlSetup.Enabled = (toolbarGps.SelectedIndex == SetupButtonIndex);
                pnlGpsNmea.Enabled = (toolbarGps.SelectedIndex == RawOutputButtonIndex);
            }
            // The GPS toolbar is a pop-up and is hidden after any choice.
            toolbarGps.Visible = false;
        }

        private void MainToolbarClick(object sender, EventArgs e) {
            switch (toolbarMain.SelectedIndex) {
                case MenuButtonIndex:
                    // Places the GPS toolbar directly above the menu bar at the menu's width
                    // before toggling it, so it opens in the right place after an orientation
                    // change.
                    toolbarGps.Bounds = new Rectangle(0, pnlMenu.Top - toolbarGps.Height, pnlMenu.Width, toolbarGps.Height);
                    toolbarGps.Visible = !toolbarGps.Visible;
                    break;
                case CloseButtonIndex:
                    Close();
                    break;
            }
        }

        /// <summary>
        /// Shows altitude with two decimals and maps the fix indicator to a mode text; any
        /// indicator not listed keeps "No Fix".
        /// </summary>
        private void HandleGga(object sender, StringGgaEventArgs e) {
            if (e.Data != null) {
                var gga = e.Data;
                lblAltitude.UpdateLabelText(
                    string.Format(CultureInfo.CurrentCulture, "{0} m", gga.MslAltitude.ToString("N2", CultureInfo.CurrentCulture)));
                var fixDescription = "No Fix";
                if (gga.PositionFixIndicator == PositionFixIndicator.Differential) {
                    fixDescription = "DGPS";
                } else if (gga.PositionFixIndicator == PositionFixIndicator.Gps) {
                    fixDescription = "SPS";
                } else if (gga.PositionFixIndicator == PositionFixIndicator.DeadReckoning) {
                    fixDescription = "Dead Reckoning";
                }
                lblMode.UpdateLabelText(fixDescription);
            } else {
                lblAltitude.UpdateLabelText("n/a");
                lblMode.UpdateLabelText("No Fix");
            }
        }

        /// <summary>
        /// Shows PDOP and maps the GSA fix mode to "2D", "3D", "n/a" or "Unknown"; other values
        /// keep "No Fix".
        /// </summary>
        private void HandleGsa(object sender, StringGsaEventArgs e) {
            if (e.Data != null) {
                var gsa = e.Data;
                lblPdop.UpdateLabelText(gsa.Pdop.ToString(CultureInfo.CurrentCulture));
                var fixDescription = "No Fix";
                if (gsa.Mode2 == Mode2.Mode2D) {
                    fixDescription = "2D";
                } else if (gsa.Mode2 == Mode2.Mode3D) {
                    fixDescription = "3D";
                } else if (gsa.Mode2 == Mode2.NoFixAvailable) {
                    fixDescription = "n/a";
                } else if (gsa.Mode2 == Mode2.Unknown) {
                    fixDescription = "Unknown";
                }
                lblFix.UpdateLabelText(fixDescription);
            } else {
                lblPdop.UpdateLabelText("n/a");
                lblFix.UpdateLabelText("No Fix");
            }
        }

        /// <summary>
        /// RMC and VTG both write speed and heading, so the sentence handled last decides what is
        /// shown. Speed over ground is in knots and 0.514444 converts to m/s: 10 knots shows "5.14
        /// m/s". Without a fix both labels read "n/a".
        /// </summary>
        private void HandleRmc(object sender, StringRmcEventArgs e) {
            if (e.Data != null && _gpsData != null && _gpsData.FixAvailable) {
                var rmc = e.Data;
                lblSpeed.UpdateLabelText(string.Format(CultureInfo.CurrentCulture, "{0} m/s", ((rmc.SpeedOverGround * 0.514444444444444)).ToString("N2", CultureInfo.CurrentCulture)));
                lblHeading.UpdateLabelText(string.Format(CultureInfo.CurrentCulture, "{0}°", rmc.CourseOverGround));
            } else {
                lblSpeed.UpdateLabelText("n/a");
                lblHeading.UpdateLabelText("n/a");
            }
        }

        /// <summary>
        /// VTG metric speed is km/h; multiplying by 1000/3600 gives m/s, so 36 km/h shows "10.00
        /// m/s".
        /// </summary>
        private void HandleVtg(object sender, StringVtgEventArgs e) {
            if (e.Data != null && _gpsData != null && _gpsData.FixAvailable) {
                var vtg = e.Data;
                lblSpeed.UpdateLabelText(string.Format(CultureInfo.CurrentCulture, "{0} m/s", ((vtg.MetricSpeed * (1000.0 / 3600.0))).ToString("N2", CultureInfo.CurrentCulture)));
                lblHeading.UpdateLabelText(string.Format(CultureInfo.CurrentCulture, "{0}°", vtg.TrueCourse));
            } else {
                lblSpeed.UpdateLabelText("n/a");
                lblHeading.UpdateLabelText("n/a");
            }
        }

        /// <summary>
        /// Coordinates are shown only while GpsData reports a fix; otherwise both labels read
        /// "n/a".
        /// </summary>
        private void HandleCoordinate(object sender, GpsCoordinateEventArgs e) {
            if (e.GpsCoordinate != null && _gpsData != null && _gpsData.FixAvailable) {
                lblLatitude.UpdateLabelText(e.GpsCoordinate.LatitudeString.ToString(CultureInfo.CurrentCulture));
                lblLongitude.UpdateLabelText(e.GpsCoordinate.LongitudeString.ToString(CultureInfo.CurrentCulture));
            } else {
                lblLatitude.UpdateLabelText("n/a");
                lblLongitude.UpdateLabelText("n/a");
            }
        }

        /// <summary>
        /// Layout is redone only on the first resize or when the orientation differs from the last
        /// one handled, because loading templates and moving controls on every resize is not
        /// needed.
        /// </summary>
        private void GpsScreen_Resize(object sender, EventArgs e) {
            if (!_templatesLoaded || SystemSettings.ScreenOrientation != _previousOrientation) {
                if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle180 || SystemSettings.ScreenOrientation == ScreenOrientation.Angle0) {
                    toolbarMain.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, MainMenuTemplate240X320File));
                    toolbarGps.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, GpsMenuTemplate240X320File));
                    picSkyPlot.Location = new Point(3, 3);
                    picSkyPlot.Size = new Size(234, 160);
                    pnlPlotLegend.Location = new Point(40, 163);
                    var labelSize = new Size(116, 14);
                    sat01.Size = labelSize;
                    sat02.Size = labelSize;
                    sat03.Size = labelSize;
                    sat04.Size = labelSize;
                    sat05.Size = labelSize;
                    sat06.Size = labelSize;
                    sat07.Size = labelSize;
                    sat08.Size = labelSize;
                    sat09.Size = labelSize;
                    sat10.Size = labelSize;
                    sat11.Size = labelSize;
                    sat12.Size = labelSize;

                    // Rows overlap by one pixel: 14 - 1 gives a 13-pixel step, so in portrait
                    // sat01..sat06 sit at y 182, 195, ..., 247 in the left column and sat07..sat12
                    // repeat those rows at x 121.
                    var verticalSpace = labelSize.Height - 1;
                    sat01.Location = new Point(3, 182);
                    sat02.Location = new Point(3, 182 + verticalSpace);
                    sat03.Location = new Point(3, 182 + (2 * verticalSpace));
                    sat04.Location = new Point(3, 182 + (3 * verticalSpace));
                    sat05.Location = new Point(3, 182 + (4 * verticalSpace));
                    sat06.Location = new Point(3, 182 + (5 * verticalSpace));
                    sat07.Location = new Point(121, 182);
                    sat08.Location = new Point(121, 182 + verticalSpace);
                    sat09.Location = new Point(121, 182 + (2 * verticalSpace));
                    sat10.Location = new Point(121, 182 + (3 * verticalSpace));
                    sat11.Location = new Point(121, 182 + (4 * verticalSpace));
                    sat12.Location = new Point(121, 182 + (5 * verticalSpace));

                    listViewNmea.Location = new Point(2, 3);
                    listViewNmea.Size = new Size(235, 194);
                    button_Freeze.Location = new Point(37, 234);
                    button_Freeze.Size = new Size(80, 20);
                    button_Clear.Location = new Point(123, 234);
                    button_Clear.Size = new Size(80, 20);
                    cboFilter.Location = new Point(80, 205);
                    cboFilter.Size = new Size(80, 22);

                } else {
                    toolbarMain.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, MainMenuTemplate320X240File));
                    toolbarGps.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, GpsMenuTemplate320X240File));
                    picSkyPlot.Location = new Point(3, 3);
                    picSkyPlot.Size = new Size(176, 161);
                    pnlPlotLegend.Location = new Point(9, 166);

                    var labelSize = new Size(134, 14);
                    sat01.Size = labelSize;
                    sat02.Size = labelSize;
                    sat03.Size = labelSize;
                    sat04.Size = labelSize;
                    sat05.Size = labelSize;
                    sat06.Size = labelSize;
                    sat07.Size = labelSize;
                    sat08.Size = labelSize;
                    sat09.Size = labelSize;
                    sat10.Size = labelSize;
                    sat11.Size = labelSize;
                    sat12.Size = labelSize;

                    // In landscape all twelve rows stack in one column: y runs from 5 to 5 + 11 ×
                    // 13 = 148, matching the designer layout.
                    var verticalSpace = labelSize.Height - 1;
                    sat01.Location = new Point(184, 5);
                    sat02.Location = new Point(184, 5 + verticalSpace);
                    sat03.Location = new Point(184, 5 + (2 * verticalSpace));
                    sat04.Location = new Point(184, 5 + (3 * verticalSpace));
                    sat05.Location = new Point(184, 5 + (4 * verticalSpace));
                    sat06.Location = new Point(184, 5 + (5 * verticalSpace));
                    sat07.Location = new Point(184, 5 + (6 * verticalSpace));
                    sat08.Location = new Point(184, 5 + (7 * verticalSpace));
                    sat09.Location = new Point(184, 5 + (8 * verticalSpace));
                    sat10.Location = new Point(184, 5 + (9 * verticalSpace));
                    sat11.Location = new Point(184, 5 + (10 * verticalSpace));
                    sat12.Location = new Point(184, 5 + (11 * verticalSpace));

                    listViewNmea.Location = new Point(5, 3);
                    listViewNmea.Size = new Size(225, 163);
                    button_Freeze.Location = new Point(236, 69);
                    button_Freeze.Size = new Size(80, 20);
                    button_Clear.Location = new Point(236, 99);
                    button_Clear.Size = new Size(80, 20);
                    cboFilter.Location = new Point(236, 39);
                    cboFilter.Size = new Size(80, 22);
                }
                // Labels and the activate icon are set again after LoadXml so the loaded templates
                // do not leave template captions in place.
                LoadLabelsFromResource();
                SetActivateButtonState();
                if (_plotter != null) {
                    // The plotter recomputes its drawing area from picSkyPlot's new size, which
                    // SkyPlotPaint's buffer also follows.
                    _plotter.UpdatePlotBounds(picSkyPlot);
                }
                _templatesLoaded = true;
                _previousOrientation = SystemSettings.ScreenOrientation;
            }
        }

        #endregion Methods
    }
}
