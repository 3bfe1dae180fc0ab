using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;
using Resco.Controls.DetailView;
using Resco.Controls.OutlookControls;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.FieldLayout;
using Velviza.Frs.FieldLayout.Forms;
using Velviza.FRS.Base;
using Velviza.Gps;
using Velviza.Gps.Markers;
using Xunit;

namespace Velviza.Tests.FieldLayout
{
    /// <summary>
    /// Field Layout's map screens, driven as a new user in Demo drives them at 240x320, with the GPS
    /// receiver stand-in walking around the field in field-walk.txt (2 m a fix, a fix every 250 ms:
    /// east along the base line, then north, west and south back to the start).
    /// </summary>
    [Collection("Database")]
    public class MapScreenTests : IDisposable
    {
        private readonly List<string> _messages = new List<string>();
        private readonly System.Windows.Forms.Timer _answerer = new System.Windows.Forms.Timer { Interval = 50 };
        private readonly string _maps = Path.Combine(Path.GetTempPath(), "velviza-fl-" + Guid.NewGuid().ToString("N"));
        private readonly string _frs;
        private DialogResult _answer = DialogResult.OK;
        private Process _receiver;

        public MapScreenTests()
        {
            // Field Layout fixes its folders when first used, so these tests use the folder the
            // first Field Layout test of the run gave it, and leave it clean.
            if (Environment.GetEnvironmentVariable("XDG_CONFIG_HOME") == null)
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "velviza-fl-" + Guid.NewGuid().ToString("N")));
            }
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", FrsFieldLayout.ApplicationDataDirectory);
            FrsFieldLayout.Exit();
            _frs = Path.Combine(Path.Combine(FrsFieldLayout.ApplicationDataDirectory, "Velviza Systems"), "FRS");
            Directory.CreateDirectory(_frs);
            Directory.CreateDirectory(_maps);
            DeleteDatabaseAndSettings();
            File.WriteAllText(Path.Combine(_frs, "systemdata.xml"), "<SystemData><MapDirectory>" + _maps + "</MapDirectory></SystemData>");
            FrsFieldLayout.Initialize();
            _answerer.Tick += AnswerMessageBoxes;
            _answerer.Start();
        }

        private static string Demo
        {
            get { return FrsFieldLayout.GetResourceString("DemoMapName"); }
        }

        public void Dispose()
        {
            _answerer.Dispose();
            // Closing lets each screen give the receiver back, as the user's Close does.
            foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToList())
            {
                form.Close();
                form.Dispose();
            }
            FrsFieldLayout.Exit();
            if (_receiver != null && !_receiver.HasExited)
            {
                _receiver.Kill();
                _receiver.WaitForExit();
            }
            DeleteDatabaseAndSettings();
            Directory.Delete(_maps, true);
        }

        /// <summary>The master database and the settings go; the error log stays open for the whole run.</summary>
        private void DeleteDatabaseAndSettings()
        {
            foreach (string file in Directory.GetFiles(_frs, "*.*", SearchOption.AllDirectories).Where(f => f.EndsWith(".sdf") || f.EndsWith(".xml")))
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void J7_ANewMapIsCreatedAndItsLayoutOpens()
        {
            var maps = Show(new MapsScreen());
            MapSpatialScreen layout = null;
            RunWhenShown<MapSpatialScreen>(() => RunWhenShown<MapDetailsScreen>(() => TapCell(Find<AdvancedList>(maps), -1, 3), details =>
                {
                    var view = Find<DetailView>(details);
                    Assert.Equal(Demo, view.Items["txtName"].Text);
                    Assert.False(view.Items["txtName"].Enabled);
                    view.Items["txtDescription"].Text = string.Empty;
                    TapItem(Find<ToolbarControl>(details), 0);
                    Assert.True(details.Visible);
                    view.Items["txtDescription"].Text = "Wheat trial";
                    ((ItemNumeric)view.Items["numRanges"]).NumericValue = 3;
                    ((ItemNumeric)view.Items["numRows"]).NumericValue = 4;
                    ((ItemNumeric)view.Items["numPlotWidth"]).NumericValue = 2;
                    TapItem(Find<ToolbarControl>(details), 0);
                }), screen =>
                {
                    layout = screen;
                    screen.Close();
                });

            Assert.Equal(FrsFieldLayout.GetResourceString("MapDescriptionEmpty"), _messages.Single());
            Assert.NotNull(layout);
            MapInfo created = FrsDatabase.Instance.System.GetMapsAsList().Single();
            Assert.Equal(Demo, created.Name);
            Assert.Equal("Wheat trial", created.Description);
            FrsDatabase.Instance.Map.Connect(created.Path);
            Map map = FrsDatabase.Instance.Map.ReadMapRecord();
            Assert.Equal(new[] { 3, 4 }, new[] { map.MapSize.RangesDeep, map.MapSize.RowsWide });
            Assert.Equal(UnitHelper.GetValueForDatabase(2, SystemData.Instance.CurrentUnits), (double)map.PlotWidth, 6);
        }

        [Fact]
        public void J8_EditOpensTheMapsLayout()
        {
            CreateMap(Demo, 3, 4);
            FrsDatabase.Instance.Map.Disconnect();
            var maps = Show(new MapsScreen());
            var list = Find<AdvancedList>(maps);
            string ranges = null;
            TapCell(list, 0, 0);
            RunWhenShown<MapSpatialScreen>(() => TapCell(list, 0, 5), screen =>
                {
                    ranges = Item(screen, "txtNumRanges").Text;
                    screen.Close();
                });

            Assert.True(ranges == "3", string.Join("|", _messages));
            Assert.Empty(_messages);
        }

        [Fact]
        public void J11_J12_TheBasePointsAreLoggedAndTheGridIsBuiltWithTheOffset()
        {
            var screen = OpenLayout();
            FieldMapper mapper = Mapper(screen);
            GpsCoordinate left = LogBasePoint(screen);
            Assert.True(mapper.HasLeftBasePoint);
            Assert.False(mapper.HasGrid);
            Assert.Equal(FrsFieldLayout.GetResourceString("SetRightPoint"), Find<ImageButton>(screen, b => b.Name == "btnSetPoint").TextDefault);

            ((ItemNumeric)Find<DetailView>(screen, v => v.Name == "detailViewBasePoint").Items["numOffset"]).NumericValue = 1;
            WaitFor(() => GreatCircle.GetDistance(left, GpsData.Instance.CurrentPosition) >= 7.9);
            GpsCoordinate right = LogBasePoint(screen);

            Assert.True(mapper.HasGrid);
            Assert.Equal("12", Item(screen, "txtTotalPlots").Text);
            Assert.Equal(8, GreatCircle.GetDistance(mapper.LeftBaseCoordinate, mapper.RightBaseCoordinate), 1);
            Assert.Equal(UnitHelper.GetValueForDatabase(1, SystemData.Instance.CurrentUnits), GreatCircle.GetDistance(left, mapper.LeftBaseCoordinate), 1);
            Assert.True(Find<Panel>(screen, p => p.Name == "pnlMapInfo").Enabled);
            // Demo keeps the base points in memory only.
            Assert.True(FrsDatabase.Instance.Map.ReadMapRecord().BaseLeftLatitude.IsNull);
        }

        [Fact]
        public void J13_APointIsAveragedOverTheFixes()
        {
            StartReceiver();
            double latitude = 0;
            List<double> logged = null;
            RunWhenShown<PointLogGpsForm>(() => new PointLogGpsForm().ShowDialog(), form =>
                {
                    var view = Find<DetailView>(form);
                    ((ItemCheckBox)view.Items["cbPointAverage"]).Checked = true;
                    ((ItemNumeric)view.Items["numPointsToAverage"]).NumericValue = 3;
                    TapItem(Find<ToolbarControl>(form), 0);
                    var points = Find<ListView>(form);
                    Assert.True(WaitFor(() => form.Latitude != 0));
                    logged = points.Items.Cast<ListViewItem>().Select(i => double.Parse(i.SubItems[0].Text)).ToList();
                    TapItem(Find<ToolbarControl>(form), 2);
                    latitude = form.Latitude;
                });

            Assert.Equal(3, logged.Count);
            Assert.Equal(logged.Average(), latitude, 9);
        }

        [Fact]
        public void J14_TheLeftBasePointIsDeleted()
        {
            var screen = OpenLaidOutLayout();
            FieldMapper mapper = Mapper(screen);
            TapMarker(screen, "_baseLeft");
            _answer = DialogResult.Yes;
            TapButton(screen, "btnDeletePoint");

            Assert.Equal(FrsFieldLayout.GetResourceString("DeleteLeftBasePointPrompt"), _messages.Single());
            Assert.False(mapper.HasLeftBasePoint);
            Assert.True(Find<Panel>(screen, p => p.Name == "pnlBaselineInfo").Enabled);
        }

        [Fact]
        public void J15_MovingTheLeftBasePointMovesTheGrid()
        {
            var screen = OpenLaidOutLayout();
            FieldMapper mapper = Mapper(screen);
            GpsCoordinate oldRight = mapper.RightBaseCoordinate;
            WaitFor(() => GreatCircle.GetDistance(mapper.LeftBaseCoordinate, GpsData.Instance.CurrentPosition) >= 4);
            TapMarker(screen, "_baseLeft");
            GpsCoordinate moved = null;
            RunWhenShown<PointLogGpsForm>(() => TapButton(screen, "btnMovePoint"), form => moved = LogAndSave(form));

            Assert.Equal(moved.LatitudeDecimal, mapper.LeftBaseCoordinate.LatitudeDecimal, 7);
            Assert.NotEqual(oldRight.LongitudeDecimal, mapper.RightBaseCoordinate.LongitudeDecimal);
            Assert.Null(mapper.SelectedFeature);
        }

        [Fact]
        public void J16_APlotIsMarkedAsFillerAndBack()
        {
            var screen = OpenLaidOutLayout();
            FieldMapper mapper = Mapper(screen);
            TapButton(screen, "btnZoomIn");
            PlotPosition plot = TapPlot(screen);
            var filler = (ItemCheckBox)Find<DetailView>(screen, v => v.Name == "detailViewPlotInfo").Items["chkPlotIsFiller"];

            filler.Checked = true;
            Assert.True(mapper.SelectedPlotIsFiller);
            Assert.Equal("11", Item(screen, "txtAvailablePlots").Text);
            Assert.Equal(Plot.Status.FillerPlot, FrsDatabase.Instance.Map.ReadPlotRecord(plot.Range, plot.Row).PlotStatus);
            filler.Checked = false;
            Assert.False(mapper.SelectedPlotIsFiller);
            Assert.Equal("12", Item(screen, "txtAvailablePlots").Text);
        }

        [Fact]
        public void J17_MapInfoShowsTheSizeAndPlots()
        {
            var screen = OpenLaidOutLayout();

            Assert.True(Find<Panel>(screen, p => p.Name == "pnlMapInfo").Enabled);
            Assert.Equal(new[] { "3", "4", "12", "12" }, new[] { "txtNumRanges", "txtNumRows", "txtTotalPlots", "txtAvailablePlots" }.Select(n => Item(screen, n).Text));
        }

        [Fact]
        public void J18_NavigationShowsTheDistanceToTheSelectedPoint()
        {
            var screen = OpenLaidOutLayout();
            FieldMapper mapper = Mapper(screen);
            TapMarker(screen, "_baseRight");
            TapMenu(screen, 0);
            Assert.True(Find<Panel>(screen, p => p.Name == "pnlNavigation").Enabled);
            Assert.True(mapper.TrackCurrentPosition);

            Assert.Equal(FrsFieldLayout.GetResourceString("BaseRightLabel"), Item(screen, "txtNavTo").Text);
            // The receiver walks on: the distance shown follows it.
            Func<double> distance = () => UnitHelper.GetValueForFieldLayout(GreatCircle.GetDistance(GpsData.Instance.CurrentPosition, mapper.RightBaseCoordinate), SystemData.Instance.CurrentUnits);
            Assert.True(WaitFor(() => Math.Abs(double.Parse(Item(screen, "txtNavDistance").Text) - distance()) < 0.5, 3000), Item(screen, "txtNavDistance").Text + " " + distance());
        }

        [Fact]
        public void J19_MeasureBetweenTwoPointsAndToTheReceiver()
        {
            var screen = OpenLaidOutLayout();
            FieldMapper mapper = Mapper(screen);
            TapMenu(screen, 1);
            TapMarker(screen, "_baseLeft");
            TapMarker(screen, "_baseRight");
            Assert.Equal(UnitHelper.GetValueForFieldLayout(8, SystemData.Instance.CurrentUnits), double.Parse(Item(screen, "txtMeasureDistance").Text), 0);

            TapMarker(screen, "_baseRight");
            Func<double> distance = () => UnitHelper.GetValueForFieldLayout(GreatCircle.GetDistance(GpsData.Instance.CurrentPosition, mapper.LeftBaseCoordinate), SystemData.Instance.CurrentUnits);
            Assert.True(WaitFor(() => Math.Abs(double.Parse(Item(screen, "txtMeasureDistance").Text) - distance()) < 0.5, 3000), Item(screen, "txtMeasureDistance").Text + " " + distance());
        }

        [Fact]
        public void J20_PanZoomCentreAndExtent()
        {
            var screen = OpenLaidOutLayout();
            FieldMapper mapper = Mapper(screen);
            var map = Find<Control>(screen, c => c.Name == "spatialMap");
            Point leftBase = Marker(screen, "_baseLeft").ScreenCoordinate;

            TapButton(screen, "btnZoomIn");
            Assert.False(mapper.AtExtent);
            Point zoomed = Marker(screen, "_baseLeft").ScreenCoordinate;
            Drag(map, new Point(100, 100), new Point(130, 80));
            Assert.Equal(new Point(zoomed.X + 30, zoomed.Y - 20), Marker(screen, "_baseLeft").ScreenCoordinate);
            TapMarker(screen, "_baseLeft");
            TapButton(screen, "btnCenter");
            Point centre = Marker(screen, "_baseLeft").GetScreenCoordinateForCenter();
            Assert.True(Math.Abs(centre.X - mapper.MapCenter.X) <= 1 && Math.Abs(centre.Y - mapper.MapCenter.Y) <= 1, centre + " " + mapper.MapCenter);
            TapButton(screen, "btnZoomOut");
            TapButton(screen, "btnExtent");
            Assert.True(mapper.AtExtent);
            Assert.Equal(leftBase, Marker(screen, "_baseLeft").ScreenCoordinate);
        }

        [Fact]
        public void J21_PointsAndPlotsAreSelectedAndDeselected()
        {
            var screen = OpenLaidOutLayout();
            FieldMapper mapper = Mapper(screen);
            TapMarker(screen, "_baseLeft");
            Assert.Equal(FrsFieldLayout.GetResourceString("BaseLeftLabel"), mapper.SelectedFeature.Label);
            Assert.Equal(FrsFieldLayout.GetResourceString("BaseLeftLabel"), Item(screen, "txtFeatureName").Text);
            TapButton(screen, "btnDeselectPoint");
            Assert.Null(mapper.SelectedFeature);

            TapButton(screen, "btnZoomIn");
            PlotPosition plot = TapPlot(screen);
            Assert.Equal(new[] { plot.Range, plot.Row }, new[] { mapper.SelectedPlot.Range, mapper.SelectedPlot.Row });
            Assert.Equal(plot.Row.ToString(), Item(screen, "txtPlotRow").Text);
            TapButton(screen, "btnDeselectPlot");
            Assert.Null(mapper.SelectedPlot);
            Assert.True(Find<Panel>(screen, p => p.Name == "pnlMapInfo").Enabled);
        }

        [Fact]
        public void J22_EditChangesTheDetailsAndRenamesTheMap()
        {
            var screen = OpenLaidOutLayout();
            RunWhenShown<MapDetailsScreen>(() => TapMenu(screen, 2), details =>
                {
                    var view = Find<DetailView>(details);
                    // Demo disables the name field; the rename path is driven through it all the same.
                    view.Items["txtName"].Text = "Barley";
                    view.Items["txtDescription"].Text = "Barley trial";
                    ((ItemNumeric)view.Items["numRows"]).NumericValue = 5;
                    TapItem(Find<ToolbarControl>(details), 0);
                });

            Assert.Equal("15", Item(screen, "txtTotalPlots").Text);
            MapInfo renamed = FrsDatabase.Instance.System.GetMapsAsList().Single();
            Assert.Equal("Barley", renamed.Name);
            Assert.Equal("Barley trial", renamed.Description);
            Assert.True(File.Exists(Path.Combine(_maps, "Barley" + FrsDatabase.Instance.Map.MapExtension)));
            Assert.False(File.Exists(Path.Combine(_maps, Demo + FrsDatabase.Instance.Map.MapExtension)));
            Assert.Equal(5, FrsDatabase.Instance.Map.ReadMapRecord().MapSize.RowsWide);
        }

        [Fact]
        public void J23_GpsDiagnosticsOpenFromTheMapAndHandBackTheReceiver()
        {
            var screen = OpenLayout();
            string latitude = null;
            RunWhenShown<GpsScreen>(() => TapMenu(screen, 3), gps =>
                {
                    TapItem((ToolbarControl)gps.Controls.Find("toolbarGps", true)[0], 1);
                    var label = (Label)gps.Controls.Find("lblLatitude", true)[0];
                    WaitFor(() => label.Text.StartsWith("45", StringComparison.Ordinal));
                    latitude = label.Text;
                    gps.Close();
                });

            Assert.StartsWith("45", latitude);
            var lat = Find<Label>(screen, l => l.Name == "lblLat");
            lat.Text = string.Empty;
            Assert.True(WaitFor(() => lat.Text.StartsWith("45", StringComparison.Ordinal)));
        }

        /// <summary>Opens the layout of a new 3 x 4 Demo map (plots 2 m wide) with the receiver walking.</summary>
        private MapSpatialScreen OpenLayout()
        {
            StartReceiver();
            CreateMap(Demo, 3, 4);
            return Show(new MapSpatialScreen());
        }

        /// <summary>Opens the layout with both base points logged 8 m apart, the grid built.</summary>
        private MapSpatialScreen OpenLaidOutLayout()
        {
            var screen = OpenLayout();
            GpsCoordinate left = LogBasePoint(screen);
            WaitFor(() => GreatCircle.GetDistance(left, GpsData.Instance.CurrentPosition) >= 7.9);
            LogBasePoint(screen);
            return screen;
        }

        private GpsCoordinate LogBasePoint(MapSpatialScreen screen)
        {
            GpsCoordinate logged = null;
            RunWhenShown<PointLogGpsForm>(() => TapButton(screen, "btnSetPoint"), form => logged = LogAndSave(form));
            return logged;
        }

        private static GpsCoordinate LogAndSave(PointLogGpsForm form)
        {
            ((ItemCheckBox)Find<DetailView>(form).Items["cbPointAverage"]).Checked = false;
            TapItem(Find<ToolbarControl>(form), 0);
            Assert.True(WaitFor(() => form.Latitude != 0));
            var logged = new GpsCoordinate(form.Latitude, form.Longitude);
            TapItem(Find<ToolbarControl>(form), 2);
            return logged;
        }

        private static FieldMapper Mapper(MapSpatialScreen screen)
        {
            return (FieldMapper)typeof(MapSpatialScreen).GetField("_fieldMapper", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen);
        }

        private static FeatureMarker Marker(MapSpatialScreen screen, string field)
        {
            return (FeatureMarker)typeof(FieldMapper).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Mapper(screen));
        }

        private static Item Item(MapSpatialScreen screen, string name)
        {
            return AllDetailViews(screen).Select(v => v.Items[name]).First(i => i != null);
        }

        private static IEnumerable<DetailView> AllDetailViews(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                if (child is DetailView)
                {
                    yield return (DetailView)child;
                }
                foreach (DetailView view in AllDetailViews(child))
                {
                    yield return view;
                }
            }
        }

        private static void TapMarker(MapSpatialScreen screen, string field)
        {
            Tap(Find<Control>(screen, c => c.Name == "spatialMap"), Marker(screen, field).ScreenCoordinate);
        }

        /// <summary>Taps the first plot in view and gives it.</summary>
        private static PlotPosition TapPlot(MapSpatialScreen screen)
        {
            object calculator = typeof(FieldMapper).GetField("_calculator", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Mapper(screen));
            var plot = (PlotPosition)calculator.GetType().GetProperty("MinimumPlotVisible").GetValue(calculator, null);
            var topLeft = (Point)calculator.GetType().GetMethod("GetTopLeftScreenCoordinateForPlot").Invoke(calculator,
                new object[] { Marker(screen, "_baseLeft").ScreenCoordinate, plot.Range, plot.Row });
            Tap(Find<Control>(screen, c => c.Name == "spatialMap"), topLeft + new Size(3, 3));
            return plot;
        }

        private static void TapButton(Control screen, string name)
        {
            var button = Find<ImageButton>(screen, b => b.Name == name);
            Tap(button, new Point(button.Width / 2, button.Height / 2));
        }

        /// <summary>Opens the menu and taps item index of the map toolbar.</summary>
        private static void TapMenu(MapSpatialScreen screen, int index)
        {
            TapItem(Find<ToolbarControl>(screen, t => t.Name == "toolbarMain"), 0);
            TapItem(Find<ToolbarControl>(screen, t => t.Name == "toolbarMap"), index);
        }

        private static void Drag(Control control, Point from, Point to)
        {
            Invoke(control, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
            Invoke(control, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
            Invoke(control, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
            Application.DoEvents();
        }

        private static void Invoke(Control control, string name, object args)
        {
            control.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { args.GetType() }, null).Invoke(control, new[] { args });
        }

        private void AnswerMessageBoxes(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form.GetType().Name == "MessageBoxForm" && form.Visible)
                {
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    _messages.Add(text != null ? (string)text.GetValue(form) : form.Text);
                    form.DialogResult = _answer;
                }
            }
        }

        private static T Show<T>(T screen) where T : Form
        {
            screen.Show();
            screen.Bounds = new Rectangle(0, 0, 240, 320);
            Application.DoEvents();
            return screen;
        }

        /// <summary>Runs the call and, once a screen of type T opens from it, drives that screen.</summary>
        private static void RunWhenShown<T>(Action call, Action<T> drive) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
                {
                    var screen = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                    if (screen != null)
                    {
                        timer.Stop();
                        screen.Bounds = new Rectangle(0, 0, 240, 320);
                        Application.DoEvents();
                        drive(screen);
                    }
                };
            timer.Start();
            call();
            timer.Dispose();
        }

        private static T Find<T>(Control parent, Func<T, bool> match = null) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                var found = child as T;
                if (found != null && (match == null || match(found)))
                {
                    return found;
                }
                found = Find(child, match);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static void Tap(Control control, Point point)
        {
            var args = new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0);
            Invoke(control, "OnMouseDown", args);
            Invoke(control, "OnMouseUp", args);
            if (control is ImageButton)
            {
                control.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(EventArgs) }, null).Invoke(control, new object[] { args });
            }
            Application.DoEvents();
        }

        private static void TapItem(ToolbarControl toolbar, int index)
        {
            var bounds = (List<Rectangle>)typeof(ToolbarControl).GetField("_bounds", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(toolbar);
            Rectangle r = bounds[index];
            Tap(toolbar, new Point(r.X + r.Width / 2, r.Y + r.Height / 2));
        }

        /// <summary>Taps a cell of a row, or of the header when row is -1.</summary>
        private static void TapCell(AdvancedList list, int row, int cell)
        {
            Rectangle r = row < 0
                ? new Rectangle(list.Templates[list.HeaderRow.TemplateIndex][cell].Location, list.Templates[list.HeaderRow.TemplateIndex][cell].Size)
                : list.GetCellBounds(row, cell);
            Tap(list, new Point(r.X + r.Width / 2, r.Y + r.Height / 2));
        }

        private static bool WaitFor(Func<bool> condition, int milliseconds = 10000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return condition();
        }

        private static void CreateMap(string name, int ranges, int rows)
        {
            var map = new Map { Name = name, Description = name + " trial", PlotDepth = 6, PlotWidth = 2, AlleyDepth = 1 };
            map.MapSize = new MapSize(ranges, rows);
            MapDatabaseHelper.CreateNewMap(map);
        }

        /// <summary>
        /// Starts the receiver stand-in on field-walk.txt, and Field Layout connects to it as at its
        /// start; returns once the first fix is in.
        /// </summary>
        private void StartReceiver()
        {
            string folder = Path.GetDirectoryName(new Uri(typeof(MapScreenTests).Assembly.CodeBase).LocalPath);
            var startInfo = new ProcessStartInfo("mono", "\"" + Path.Combine(folder, "GpsReceiver.exe") + "\" \"" + Path.Combine(folder, "field-walk.txt") + "\" --interval 250")
                                {
                                    UseShellExecute = false,
                                    RedirectStandardOutput = true,
                                    RedirectStandardError = true
                                };
            startInfo.EnvironmentVariables.Remove("LD_PRELOAD");
            _receiver = Process.Start(startInfo);
            SerialPortSettings.Serialize(FrsFieldLayout.SerialPortSettingsPath, new SerialPortSettings { PortName = _receiver.StandardOutput.ReadLine(), BaudRate = 4800 });
            FrsFieldLayout.LoadSerialPortSettings();
            FrsFieldLayout.ConnectToGpsReceiver();
            GpsData.Instance.DisableNmeaParsing = false;
            Assert.True(WaitFor(() => GpsData.Instance.FixAvailable && GpsData.Instance.CurrentPosition != null));
        }
    }
}
