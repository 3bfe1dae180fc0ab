/*
 * Runs Field Layout in-process through its real screens and checks what each job leaves behind:
 * message texts, control contents, files on disk and the shared SystemData, FrsDatabase and
 * GpsData state. The constructor ends any earlier Field Layout and clears databases and settings
 * files from its settings folder. It then writes a systemdata.xml that sends maps and exports to a
 * per-test folder, calls Initialize, and starts a timer that answers message boxes with _answer
 * and records their texts in _messages; Dispose undoes this. GPS tests start a separate receiver
 * process through StartReceiver. One test runs Field Layout as its own process on a virtual X
 * display and drives it with synthetic clicks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;
using Resco.Controls.DetailView;
using Resco.Controls.Keyboard;
using Resco.Controls.OutlookControls;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.FieldLayout;
using Velviza.Frs.FieldLayout.Forms;
using Velviza.FRS.Base;
using Velviza.Gps;
using Xunit;
using static Velviza.Tests.Screens;

namespace Velviza.Tests.FieldLayout
{
    /// <summary>
    /// Field Layout's jobs, each driven through its real screen: the screen is shown, given the
    /// 240x320 screen as Windows CE does (its Resize loads the layout templates), and tapped.
    /// Message boxes are answered as they appear. FrsFieldLayout, SystemData, FrsDatabase and GpsData
    /// are process-wide, so every test starts Field Layout afresh in its own folders.
    /// </summary>
    [Collection("Database")]
    public class FieldLayoutTests : IDisposable
    {
        /// <summary>
        /// Created once per run, since a static field is initialized once, so every test offers
        /// Field Layout the same folder.
        /// </summary>
        private static readonly string Config = NewFolder();
        private readonly List<string> _messages = new List<string>();
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread and only while messages are pumped, such as
        /// inside a message box's own loop, which is where this 50 ms answerer does its work.
        /// </summary>
        private readonly System.Windows.Forms.Timer _answerer = new System.Windows.Forms.Timer { Interval = 50 };
        /// <summary>
        /// The button each message box is answered with; OK unless a test sets Yes or No before the
        /// box appears.
        /// </summary>
        private DialogResult _answer = DialogResult.OK;
        /// <summary>
        /// The receiver process and its /dev/ttyS link, if any, are kept so Dispose can stop the
        /// one and delete the other.
        /// </summary>
        private Process _receiver;
        private string _link;
        private readonly string _maps;

        public FieldLayoutTests()
        {
            // Set before ApplicationDataDirectory is first read, so that if Field Layout is first
            // used here it takes Config; the next line then points the variable at whichever
            // folder it holds.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Config);
            // Field Layout keeps the folder it was first given in the run (the map screens' tests may come first).
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", FrsFieldLayout.ApplicationDataDirectory);
            // Exit first ends whatever the previous test left running, so the state Initialize
            // builds below is this test's own.
            FrsFieldLayout.Exit();
            _maps = NewFolder();
            string frs = Path.Combine(Path.Combine(FrsFieldLayout.ApplicationDataDirectory, "Velviza Systems"), "FRS");
            Directory.CreateDirectory(frs);
            // The master database and the settings go; the error log stays open for the whole run.
            foreach (string file in Directory.GetFiles(frs, "*.*", SearchOption.AllDirectories).Where(f => f.EndsWith(".sdf") || f.EndsWith(".xml")))
            {
                File.Delete(file);
            }
            // Written before Initialize so the settings it reads send maps and exports into this
            // test's own folder.
            File.WriteAllText(Path.Combine(frs, "systemdata.xml"),
                "<SystemData><MapDirectory>" + _maps + "</MapDirectory><ExportDirectory>" + Path.Combine(_maps, "exports") + "</ExportDirectory></SystemData>");
            FrsFieldLayout.Initialize();
            // _answer is read through a lambda at each tick, so a value a test sets later is the
            // one used.
            _answerer.Tick += (s, e) => AnswerMessageBoxes(_messages, () => _answer);
            _answerer.Start();
        }

        public void Dispose()
        {
            // Answering stops first, then Field Layout ends, then the receiver and its link go,
            // and last the maps folder is removed with its exports subfolder, hence the recursive
            // delete.
            _answerer.Dispose();
            FrsFieldLayout.Exit();
            if (_receiver != null && !_receiver.HasExited)
            {
                _receiver.Kill();
                // Waiting after the kill makes sure the receiver is gone before the next test
                // starts another.
                _receiver.WaitForExit();
            }
            if (_link != null)
            {
                File.Delete(_link);
            }
            Directory.Delete(_maps, true);
        }

        [Fact]
        public void AWrongUnlockCodeIsRefused()
        {
            var screen = Show(new ActivationScreen());
            var details = Find<DetailView>(screen);
            details.Items["SerialNumber"].Text = "12345";
            details.Items["UnlockCode"].Text = "ABCD-EFGH-IJKL";
            // Toolbar item 0 submits the codes; a refused code must keep the screen open and leave
            // the saved activation code empty.
            TapItem(Find<ToolbarControl>(screen), 0);

            Assert.Equal(FrsFieldLayout.GetResourceString("UnlockCodeInvalidMessage"), _messages.Single());
            Assert.True(screen.Visible);
            Assert.Equal(string.Empty, SystemData.Instance.FieldLayoutActivationCode);
            screen.Dispose();
        }

        [Fact]
        public void ActivationAsksForTheSerialNumberThenTheUnlockCode()
        {
            var screen = Show(new ActivationScreen());
            var details = Find<DetailView>(screen);
            var toolbar = Find<ToolbarControl>(screen);
            // The first submit has both fields empty and must complain of the serial number only;
            // the second has a serial number and an unlock code of a dash between spaces, which
            // must count as empty.
            TapItem(toolbar, 0);
            details.Items["SerialNumber"].Text = "12345";
            details.Items["UnlockCode"].Text = " - ";
            TapItem(toolbar, 0);

            Assert.Equal(new[] { FrsFieldLayout.GetResourceString("EmptySerialNumberMessage"), FrsFieldLayout.GetResourceString("EmptyUnlockCodeMessage") }, _messages);
            Assert.True(screen.Visible);
            screen.Dispose();
        }

        [Fact]
        public void DemoLeadsOnWithoutActivating()
        {
            var screen = Show(new ActivationScreen());
            // Toolbar item 2 chooses demo: the screen closes with OK, yet the stored activation
            // code must still fail the activation check.
            TapItem(Find<ToolbarControl>(screen), 2);

            Assert.Equal(FrsFieldLayout.GetResourceString("EnteringDemoModeMessage"), _messages.Single());
            Assert.Equal(DialogResult.OK, screen.DialogResult);
            Assert.False(ProductActivation.IsFieldLayoutActivated(ProductActivation.GetRegistrationCode(), SystemData.Instance.FieldLayoutActivationCode));
            screen.Dispose();
        }

        [Fact]
        public void TheReceiversPortIsPickedAndSaved()
        {
            // A listed port is needed because the GPS screen's port list comes from
            // SerialPort.GetPortNames.
            string port = StartReceiver(true);
            // Yes answers the prompt about missing settings, which opens the GPS screen from
            // LoadSerialPortSettings.
            _answer = DialogResult.Yes;
            RunWhenShown<GpsScreen>(() => FrsFieldLayout.LoadSerialPortSettings(), screen =>
                {
                    var ports = (ComboBox)screen.Controls.Find("comboBox_Port", true)[0];
                    Assert.Contains(port, ports.Items.Cast<string>());
                    ports.Text = port;
                    ((Button)screen.Controls.Find("button_SaveGpsSettings", true)[0]).PerformClick();
                    screen.Close();
                });

            Assert.Equal(FrsFieldLayout.GetResourceString("GpsNoSettingsPrompt"), _messages.First());
            // The picked port must reach both the settings file and the live GpsData.
            Assert.Equal(port, SerialPortSettings.Deserialize(FrsFieldLayout.SerialPortSettingsPath).PortName);
            Assert.Equal(port, GpsData.Instance.PortName);
        }

        [Fact]
        public void TheReceiverIsConnectedAtStart()
        {
            string port = StartReceiver();
            // The settings are written first, so loading finds them and the connect goes to the
            // receiver's port.
            WriteSerialPortSettings(port);
            Assert.True(FrsFieldLayout.LoadSerialPortSettings());
            FrsFieldLayout.ConnectToGpsReceiver();

            Assert.True(GpsData.Instance.IsConnected);
            Assert.Equal(port, GpsData.Instance.PortName);
            Assert.Empty(_messages);
        }

        [Fact]
        public void UnreadableGpsSettingsOfferTheGpsScreenAndDeclinedLeaveTheReceiverAlone()
        {
            // A truncated XML element makes the settings file unreadable.
            File.WriteAllText(FrsFieldLayout.SerialPortSettingsPath, "<SerialPortSettings");
            // No declines the offer of the GPS screen, so nothing connects.
            _answer = DialogResult.No;

            Assert.False(FrsFieldLayout.LoadSerialPortSettings());
            Assert.Equal(FrsFieldLayout.GetResourceString("GpsSettingsLoadErrorPrompt"), _messages.Single());
            Assert.False(GpsData.Instance.IsConnected);
        }

        [Fact]
        public void MapsInTheFolderAreListedAndCatalogued()
        {
            CreateMap("Wheat", 2, 3);
            CreateMap("Barley", 2, 3);
            // Wheat's catalogue entry is removed while its file stays, so opening the screen must
            // catalogue it again from the folder.
            FrsDatabase.Instance.System.DeleteMapInfoRecord("Wheat");

            var screen = Show(new MapsScreen());
            var list = Find<AdvancedList>(screen);

            Assert.Equal(new[] { "Barley", "Wheat" }, FrsDatabase.Instance.System.GetMapsAsList().Select(m => m.Name).OrderBy(n => n));
            // The list shows names ascending by default, Barley before Wheat.
            Assert.Equal(new[] { "Barley", "Wheat" }, Enumerable.Range(0, list.DataRows.Count).Select(i => (string)list.DataRows[i][0]));
            screen.Dispose();
        }

        [Fact]
        public void TheSortButtonTurnsTheOrder()
        {
            CreateMap("Barley", 2, 3);
            CreateMap("Wheat", 2, 3);
            var screen = Show(new MapsScreen());
            var list = Find<AdvancedList>(screen);
            Func<string> first = () => (string)list.DataRows[0][0];

            Assert.Equal("Barley", first());
            // The header cell of column 1 turns the order to descending, and the sort label in the
            // list's first template must follow.
            TapCell(list, -1, 1);
            Assert.Equal("Wheat", first());
            Assert.Equal(FrsFieldLayout.GetResourceString("MapNameDescendingSortLabel"), ((TextCell)list.Templates[0][2]).CellSource.ConstantData);
            screen.Dispose();
        }

        [Fact]
        public void DeleteRemovesTheMapFileAndItsEntry()
        {
            CreateMap("Barley", 2, 3);
            CreateMap("Wheat", 2, 3);
            var screen = Show(new MapsScreen());
            var list = Find<AdvancedList>(screen);
            // Yes is set before the delete so its confirmation is accepted.
            _answer = DialogResult.Yes;
            // In the default ascending order row 0 is Barley; column 0 selects the row and column
            // 6 deletes it.
            TapCell(list, 0, 0);
            TapCell(list, 0, 6);

            Assert.Equal(FrsFieldLayout.GetResourceString("MapScreenDeleteMapConfirmationMessage"), _messages.Single());
            Assert.False(File.Exists(Path.Combine(_maps, "Barley" + FrsDatabase.Instance.Map.MapExtension)));
            Assert.Equal(new[] { "Wheat" }, FrsDatabase.Instance.System.GetMapsAsList().Select(m => m.Name));
            Assert.Equal("Wheat", (string)list.DataRows.Cast<Row>().Single()[0]);
            screen.Dispose();
        }

        [Fact]
        public void ExportWritesEveryPlotInSerpentineOrder()
        {
            CreateMap("Wheat", 2, 3);
            Map map = FrsDatabase.Instance.Map.ReadMapRecord();
            map.BaseLeftLatitude = 45.5;
            map.BaseLeftLongitude = -73.5;
            // The base line runs due east, bearing 90, three plot widths long from the left base
            // point.
            var right = GreatCircle.GetDestinationCoordinate(new GpsCoordinate(45.5, -73.5), 90, 3 * (double)map.PlotWidth);
            map.BaseRightLatitude = right.LatitudeDecimal;
            map.BaseRightLongitude = right.LongitudeDecimal;
            FrsDatabase.Instance.Map.UpdateMap(map);

            var screen = Show(new ExportScreen());
            TapItem(Find<ToolbarControl>(screen), 0);
            var status = (Label)screen.Controls.Find("lblStatus", true)[0];
            // The export ends some time after the tap, so the status label is polled; on failure
            // the collected messages and the status text show why.
            Assert.True(WaitFor(() => status.Text == FrsFieldLayout.GetResourceString("ExportCompleteMessage")), string.Join("|", _messages) + status.Text);

            string[] lines = File.ReadAllLines(Path.Combine(Path.Combine(_maps, "exports"), "Wheat.csv"));
            Assert.Equal(FrsFieldLayout.GetResourceString("ExportFileHeader"), lines[0]);
            // Two ranges of three rows: range 1 comes out rows 1 to 3 and range 2 back from 3 to
            // 1, compared on each line's first two columns only.
            Assert.Equal(new[] { "1,1", "1,2", "1,3", "2,3", "2,2", "2,1" }, lines.Skip(1).Select(l => string.Join(",", l.Split(',').Take(2))));
            screen.Close();
            screen.Dispose();
        }

        [Fact]
        public void GpsPagesShowTheReceiversOutput()
        {
            WriteSerialPortSettings(StartReceiver());
            FrsFieldLayout.LoadSerialPortSettings();
            var screen = Show(new GpsScreen());
            var gpsToolbar = (ToolbarControl)screen.Controls.Find("toolbarGps", true)[0];
            // Toolbar item 0 toggles the connection: on here, off again at the end.
            TapItem(gpsToolbar, 0);
            Assert.True(GpsData.Instance.IsConnected);

            var latitude = (Label)screen.Controls.Find("lblLatitude", true)[0];
            // The receiver's track starts at latitude 45.5017, so the latitude label must come to
            // start with 45.
            Assert.True(WaitFor(() => latitude.Text.StartsWith("45", StringComparison.Ordinal)));
            TapItem(gpsToolbar, 3);
            var satelliteIds = screen.Controls.Find("lblId", true);
            Assert.True(WaitFor(() => satelliteIds.Any(l => l.Text.Length > 0)));
            TapItem(gpsToolbar, 4);
            var nmea = (ListView)screen.Controls.Find("listViewNmea", true)[0];
            Assert.True(WaitFor(() => nmea.Items.Count > 0));
            var filter = (ComboBox)screen.Controls.Find("cboFilter", true)[0];
            filter.SelectedItem = filter.Items.Cast<object>().First(i => i.ToString().Contains("GGA"));
            // A sentence passed by the old filter may still be on its way in: the next one is the new filter's.
            Assert.True(WaitFor(() => nmea.Items.Count > 0));
            ((Button)screen.Controls.Find("button_Clear", true)[0]).PerformClick();
            // After Clear, every sentence that arrives must be a GGA one.
            Assert.True(WaitFor(() => nmea.Items.Count > 0));
            Assert.All(nmea.Items.Cast<ListViewItem>(), i => Assert.StartsWith("$GPGGA", i.Text));

            ((Button)screen.Controls.Find("button_Freeze", true)[0]).PerformClick();
            int frozen = nmea.Items.Count;
            // A condition that never holds makes WaitFor use its whole 1500 limit, in which an
            // unfrozen list would have grown.
            WaitFor(() => false, 1500);
            Assert.Equal(frozen, nmea.Items.Count);

            TapItem(gpsToolbar, 0);
            Assert.False(GpsData.Instance.IsConnected);
            screen.Close();
            screen.Dispose();
        }

        [Fact]
        public void UnitsAndLanguageAreSaved()
        {
            var screen = Show(new SettingsScreen());
            var details = Find<DetailView>(screen);
            ((ItemComboBox)details.Items["cboUnits"]).SelectedIndex = (int)SystemData.Unit.English;
            ((ItemComboBox)details.Items["cboLanguage"]).SelectedIndex = 1;
            TapItem((ToolbarControl)screen.Controls.Find("toolBar", true)[0], 0);

            // Dropping the instance makes the next SystemData.Instance start afresh, so the checks
            // see what was saved rather than what was in memory.
            SystemData.DisposeInstance();
            Assert.Equal(SystemData.Unit.English, SystemData.Instance.CurrentUnits);
            Assert.Equal(1, (int)SystemData.Instance.CurrentLanguage);
            Assert.Equal(SystemData.Instance.CurrentLanguageCulture, FrsFieldLayout.UICulture);
            screen.Dispose();
        }

        [Fact]
        public void AboutShowsTheRegistration()
        {
            // Set in memory just before the About screen reads it.
            SystemData.Instance.FieldLayoutSerialNumber = "SN-77";
            var screen = Show(new AboutScreen());
            var details = Find<DetailView>(screen);

            Assert.Equal("SN-77", details.Items["SerialNumber"].Text);
            Assert.Equal(FrsFieldLayout.GetResourceString("ApplicationName"), details.Items["ApplicationName"].Text);
            Assert.StartsWith("Version: ", details.Items["Version"].Text);
            screen.Dispose();
        }

        [Fact]
        public void TheOnScreenKeyboardTypesIntoTheField()
        {
            var screen = Show(new ActivationScreen());
            screen.Activate();
            // Activate gives the screen focus first; toolbar item 4 then shows the on-screen
            // keyboard.
            TapItem(Find<ToolbarControl>(screen), 4);
            var keyboard = Find<CustomKeyboard>(screen);
            Assert.True(keyboard.Parent.Visible);

            Tap(keyboard, new Point(12, 26 + 13));
            // DoEvents lets the key reach the field before the field is read.
            Application.DoEvents();
            Assert.Equal("q", Find<DetailView>(screen).Items["SerialNumber"].Text);
            screen.Dispose();
        }

        [Fact]
        public void ExitClosesTheMainMenuAndReleasesTheDatabase()
        {
            var menu = Show(new MainMenuScreen());
            var exit = Find<ImageButton>(menu, b => b.Name == "btnExit");
            Tap(exit, new Point(exit.Width / 2, exit.Height / 2));
            Assert.False(menu.Visible);

            // Exit is called after the menu has closed and must leave no SystemData instance and
            // no GPS connection.
            FrsFieldLayout.Exit();
            Assert.False(SystemData.IsInstanceActive);
            Assert.False(GpsData.Instance.IsConnected);
        }

        [Fact]
        public void AnErrorInAScreenIsLoggedShownAndEndsTheProgram()
        {
            // Field Layout from its start on a 240x320 screen of its own, with a map file that is no database:
            // the Maps screen fails as it opens.
            string home = NewFolder();
            string settings = Path.Combine(home, ".config", "Velviza Systems", "FRS", "Field Layout");
            Directory.CreateDirectory(settings);
            // The serial settings are written in advance so start-up finds a settings file naming
            // the receiver.
            SerialPortSettings.Serialize(Path.Combine(settings, "SerialPortSettings.xml"), new SerialPortSettings { PortName = StartReceiver(), BaudRate = 4800 });
            Directory.CreateDirectory(Path.Combine(home, "My FRS Maps"));
            // A text file with the .sdf extension gives the Maps screen a map to open that is no
            // database.
            File.WriteAllText(Path.Combine(home, "My FRS Maps", "Broken.sdf"), "no database");
            // -displayfd 1 makes Xvfb write the number of the display it picked to standard
            // output, which is read next.
            Process screen = Process.Start(new ProcessStartInfo("Xvfb", "-displayfd 1 -screen 0 240x320x24") { UseShellExecute = false, RedirectStandardOutput = true });
            string display = ":" + screen.StandardOutput.ReadLine();
            // The program runs under mono on that display, with its own HOME and a config folder
            // beneath it, so its settings and error log land in the folders made above.
            var start = new ProcessStartInfo("mono", "\"" + typeof(FrsFieldLayout).Assembly.Location + "\"") { UseShellExecute = false };
            start.EnvironmentVariables["DISPLAY"] = display;
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(home, ".config");
            Process program = Process.Start(start);

            // Demo, the OK of its message, Maps and the OK of the error message, tapped in turn until the program
            // ends: a tap where its screen is not up falls on nothing.
            IntPtr x = XOpenDisplay(display);
            // i % 4 repeats the four taps in order, and each round first waits up to 200 ms for
            // the program to end, so 300 rounds allow it about a minute.
            var taps = new[] { new Point(121, 278), new Point(120, 191), new Point(60, 99), new Point(120, 177) };
            for (int i = 0; i < 300 && !program.WaitForExit(200); i++)
            {
                // Screen -1 moves the pointer on the current screen; button 1 is then pressed and
                // released with no delay, and XFlush sends the events at once.
                XTestFakeMotionEvent(x, -1, taps[i % taps.Length].X, taps[i % taps.Length].Y, 0);
                XTestFakeButtonEvent(x, 1, true, 0);
                XTestFakeButtonEvent(x, 1, false, 0);
                XFlush(x);
            }
            // The result is taken before any kill, so a program that had to be killed still fails
            // the test.
            bool ended = program.HasExited;
            if (!ended)
            {
                program.Kill();
            }
            XCloseDisplay(x);
            screen.Kill();
            screen.WaitForExit();

            Assert.True(ended);
            // The error log in the program's own settings folder must name a DatabaseException.
            Assert.Contains("DatabaseException", File.ReadAllText(Path.Combine(settings, "ErrorLog.txt")));
            Directory.Delete(home, true);
        }

        [DllImport("libX11.so.6")]
        private static extern IntPtr XOpenDisplay(string name);

        [DllImport("libX11.so.6")]
        private static extern int XFlush(IntPtr display);

        [DllImport("libX11.so.6")]
        private static extern int XCloseDisplay(IntPtr display);

        [DllImport("libXtst.so.6")]
        private static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, ulong delay);

        [DllImport("libXtst.so.6")]
        private static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool press, ulong delay);

        private static string NewFolder()
        {
            // The N format gives 32 hex digits without dashes, so each run of this makes a new
            // folder name.
            string folder = Path.Combine(Path.GetTempPath(), "velviza-fl-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>Gives a screen the 240x320 screen of Windows CE.</summary>
        internal static void PlaceOnScreen(Form screen)
        {
            screen.Bounds = new Rectangle(0, 0, 240, 320);
            // DoEvents lets the resize be handled before the test goes on with the screen.
            Application.DoEvents();
        }

        internal static T Show<T>(T screen) where T : Form
        {
            screen.Show();
            PlaceOnScreen(screen);
            return screen;
        }

        /// <summary>Runs the call and, once a screen of type T opens from it, gives it the screen and drives it.</summary>
        internal static void RunWhenShown<T>(Action call, Action<T> drive) where T : Form
        {
            // Passing PlaceOnScreen gives the screen that opens the same size before drive gets
            // it.
            Screens.RunWhenShown(call, drive, PlaceOnScreen);
        }

        private void CreateMap(string name, int ranges, int rows)
        {
            // Plots are 6 deep and 2 wide, with alleys 1 deep; MapSize takes ranges, then rows.
            var map = new Map { Name = name, Description = name + " trial", PlotDepth = 6, PlotWidth = 2, AlleyDepth = 1 };
            map.MapSize = new MapSize(ranges, rows);
            MapDatabaseHelper.CreateNewMap(map);
        }

        /// <summary>
        /// Starts the GPS receiver stand-in and gives its pseudo-terminal, or with listed a /dev/ttyS* link to it,
        /// which SerialPort.GetPortNames lists.
        /// </summary>
        private string StartReceiver(bool listed = false)
        {
            string track = Path.Combine(NewFolder(), "track.txt");
            // The receiver is given a track of a single point.
            File.WriteAllText(track, "45.5017, -73.5673, 30\n");
            // GpsReceiver.exe is looked for beside the test assembly, whose CodeBase URI is turned
            // into a local path.
            string exe = Path.Combine(Path.GetDirectoryName(new Uri(typeof(FieldLayoutTests).Assembly.CodeBase).LocalPath), "GpsReceiver.exe");
            // Next(50) gives 0 to 49, so the link is one of /dev/ttyS40 to /dev/ttyS89.
            _link = listed ? "/dev/ttyS" + (40 + new Random().Next(50)) : null;
            var startInfo = new ProcessStartInfo("mono", "\"" + exe + "\" \"" + track + "\" --interval 250" + (listed ? " --link " + _link : ""))
                                {
                                    UseShellExecute = false,
                                    RedirectStandardOutput = true,
                                    RedirectStandardError = true
                                };
            // LD_PRELOAD is dropped from the child's environment, so no library it names is loaded
            // into the receiver.
            startInfo.EnvironmentVariables.Remove("LD_PRELOAD");
            _receiver = Process.Start(startInfo);
            // The receiver's first output line is taken as its port; reading blocks until it
            // writes one.
            string port = _receiver.StandardOutput.ReadLine();
            // With a link, the link's name is returned instead of the pseudo-terminal.
            return _link ?? port;
        }

        private static void WriteSerialPortSettings(string port)
        {
            SerialPortSettings.Serialize(FrsFieldLayout.SerialPortSettingsPath, new SerialPortSettings { PortName = port, BaudRate = 4800 });
        }
    }
}
