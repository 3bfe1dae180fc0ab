/*
 * Drives Field Layout's maps list, map details and map layout screens through their controls, then
 * checks the screens, the FieldMapper behind the layout and the map database. xUnit builds a new
 * instance for each test: the constructor gives it a fresh map folder named in systemdata.xml,
 * deletes the database and settings, initialises Field Layout and starts a timer that answers
 * message boxes. Dispose closes the open forms, shuts Field Layout down on a worker thread and
 * deletes the files again. One Receiver process, shared by the whole class through the fixture,
 * replays a recorded walk on a serial port, and Connect points Field Layout at it for the tests
 * that need positions. The helpers reach private members such as _fieldMapper, the marker fields
 * and the plot calculator by reflection, so they can find screen positions and tap them as a user
 * would.
 */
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
using static Velviza.Tests.Screens;
using static Velviza.Tests.FieldLayout.FieldLayoutTests;

namespace Velviza.Tests.FieldLayout
{
    /// <summary>
    /// Field Layout's map screens, driven as a new user in Demo drives them at 240x320. A laid-out map
    /// has its base points from an earlier logging (the start of field-walk.txt and 8 m east of it),
    /// which the screen restores as it opens; the jobs that read the receiver have the GPS receiver
    /// stand-in, shared by the class, walking round the field in field-walk.txt (2 m a fix, a fix every
    /// 250 ms: east along the base line, then north, west and south back to the start).
    /// </summary>
    [Collection("Database")]
    public class MapScreenTests : IDisposable, IClassFixture<MapScreenTests.Receiver>
    {
        /// <summary>
        /// Left and Right share a latitude, and Right's longitude is 0.0001025° greater. At
        /// latitude 45.5, where a degree of longitude is about 78 km, that puts Right about 8 m
        /// east of Left: the width of the 4 rows of 2 m that CreateMap gives each map.
        /// </summary>
        private static readonly GpsCoordinate Left = new GpsCoordinate(45.5017, -73.5673);
        private static readonly GpsCoordinate Right = new GpsCoordinate(45.5017, -73.5671975);
        /// <summary>
        /// Gathers the text of each message box that the answerer deals with. Tests that expect one
        /// prompt or one refusal check this list with Single, so any extra message box also fails
        /// them.
        /// </summary>
        private readonly List<string> _messages = new List<string>();
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread through the message loop, so it keeps
        /// ticking inside a message box's modal loop and can answer that box while the test waits
        /// on the call that showed it.
        /// </summary>
        private readonly System.Windows.Forms.Timer _answerer = new System.Windows.Forms.Timer { Interval = 50 };
        /// <summary>
        /// A new folder for each test's map files. Its path goes into systemdata.xml as the map
        /// directory, and Dispose deletes it along with everything the test saved there.
        /// </summary>
        private readonly string _maps = Path.Combine(Path.GetTempPath(), "velviza-fl-" + Guid.NewGuid().ToString("N"));
        private readonly string _frs;
        private readonly Receiver _receiver;
        /// <summary>
        /// The answer the timer gives each message box. It is OK unless a test sets another one
        /// before the prompting action, as TheLeftBasePointIsDeleted sets Yes to confirm a delete.
        /// </summary>
        private DialogResult _answer = DialogResult.OK;

        public MapScreenTests(Receiver receiver)
        {
            _receiver = receiver;
            // Field Layout fixes its folders when first used, so these tests use the folder the
            // first Field Layout test of the run gave it, and leave it clean.
            if (Environment.GetEnvironmentVariable("XDG_CONFIG_HOME") == null)
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "velviza-fl-" + Guid.NewGuid().ToString("N")));
            }
            // Whatever the variable held, it now names the folder Field Layout has fixed, so
            // anything that reads it later in the run sees the same place.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", FrsFieldLayout.ApplicationDataDirectory);
            FrsFieldLayout.Exit();
            _frs = Path.Combine(Path.Combine(FrsFieldLayout.ApplicationDataDirectory, "Velviza Systems"), "FRS");
            Directory.CreateDirectory(_frs);
            Directory.CreateDirectory(_maps);
            DeleteDatabaseAndSettings();
            // This has to be written after DeleteDatabaseAndSettings, which removes every .xml
            // file under the FRS folder and would remove this one too. It points the map directory
            // at this test's own folder.
            File.WriteAllText(Path.Combine(_frs, "systemdata.xml"), "<SystemData><MapDirectory>" + _maps + "</MapDirectory></SystemData>");
            FrsFieldLayout.Initialize();
            // The lambda reads _answer at each tick, so a test that changes _answer part-way
            // through affects the next message box, not one already answered.
            _answerer.Tick += (s, e) => AnswerMessageBoxes(_messages, () => _answer);
            _answerer.Start();
        }

        private static string Demo
        {
            // The name a new map gets in Demo. The details screen shows it in a disabled name
            // field, and the tests create their maps under it so that the screens find them.
            get { return FrsFieldLayout.GetResourceString("DemoMapName"); }
        }

        public void Dispose()
        {
            _answerer.Dispose();
            // Closing lets each screen give the receiver back, as the user's Close does.
            foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToList())
            {
                // OpenForms is copied with ToList because closing a form removes it from that
                // collection, which would break the enumeration. Reverse closes the latest forms,
                // such as dialogs, before the screens beneath them.
                form.Close();
                form.Dispose();
            }
            // Field Layout stops reading the receiver while the screens' last updates still get through.
            var exit = new Thread(FrsFieldLayout.Exit);
            exit.Start();
            WaitFor(() => !exit.IsAlive);
            DeleteDatabaseAndSettings();
            // The delete is recursive, so the map files the test created, renamed ones included,
            // go with the folder.
            Directory.Delete(_maps, true);
        }

        /// <summary>The master database and the settings go; the error log stays open for the whole run.</summary>
        private void DeleteDatabaseAndSettings()
        {
            // Only names ending in .sdf or .xml match, and the comparison is case-sensitive, so
            // every other file under the FRS folder survives. The search covers subfolders too.
            foreach (string file in Directory.GetFiles(_frs, "*.*", SearchOption.AllDirectories).Where(f => f.EndsWith(".sdf") || f.EndsWith(".xml")))
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ANewMapIsCreatedAndItsLayoutOpens()
        {
            var maps = Show(new MapsScreen());
            MapSpatialScreen layout = null;
            // The inner call taps the cell at row -1, column 3 of the list to bring up the details
            // screen for a new map. The last save there brings up the layout screen, which the
            // outer call captures and closes.
            RunWhenShown<MapSpatialScreen>(() => RunWhenShown<MapDetailsScreen>(() => TapCell(Find<AdvancedList>(maps), -1, 3), details =>
                {
                    var view = Find<DetailView>(details);
                    Assert.Equal(Demo, view.Items["txtName"].Text);
                    Assert.False(view.Items["txtName"].Enabled);
                    view.Items["txtDescription"].Text = string.Empty;
                    // A save with an empty description is refused: the details screen stays up,
                    // and the MapDescriptionEmpty message is the one message this test expects.
                    TapItem(Find<ToolbarControl>(details), 0);
                    Assert.True(details.Visible);
                    view.Items["txtDescription"].Text = "Wheat trial";
                    // The sizes keep the screen's limits once its template is loaded.
                    ((ItemNumeric)view.Items["numRanges"]).NumericValue = 5000;
                    // 5000 is more than the 1000 ranges the template allows, so the field holds
                    // 1000.
                    Assert.Equal(1000, ((ItemNumeric)view.Items["numRanges"]).NumericValue);
                    ((ItemNumeric)view.Items["numRanges"]).NumericValue = 3;
                    ((ItemNumeric)view.Items["numRows"]).NumericValue = 4;
                    ((ItemNumeric)view.Items["numPlotWidth"]).NumericValue = 2;
                    // This save, with 3 ranges, 4 rows and plots 2 units wide, succeeds and opens
                    // the layout screen.
                    TapItem(Find<ToolbarControl>(details), 0);
                }), screen =>
                {
                    layout = screen;
                    screen.Close();
                });

            // Single also proves that the successful save raised no message of its own.
            Assert.Equal(FrsFieldLayout.GetResourceString("MapDescriptionEmpty"), _messages.Single());
            Assert.NotNull(layout);
            MapInfo created = FrsDatabase.Instance.System.GetMapsAsList().Single();
            Assert.Equal(Demo, created.Name);
            Assert.Equal("Wheat trial", created.Description);
            // The new map's own database has to be connected before its map record can be read.
            FrsDatabase.Instance.Map.Connect(created.Path);
            Map map = FrsDatabase.Instance.Map.ReadMapRecord();
            Assert.Equal(new[] { 3, 4 }, new[] { map.MapSize.RangesDeep, map.MapSize.RowsWide });
            // The width was typed in the current display units. GetValueForDatabase gives the
            // value the database should hold for it, and the two are compared to 6 decimal places.
            Assert.Equal(UnitHelper.GetValueForDatabase(2, SystemData.Instance.CurrentUnits), (double)map.PlotWidth, 6);
        }

        [Fact]
        public void ANewMapUnderAnExistingNameIsRefused()
        {
            CreateMap(Demo, 3, 4);
            FrsDatabase.Instance.Map.Disconnect();
            var maps = Show(new MapsScreen());
            RunWhenShown<MapDetailsScreen>(() => TapCell(Find<AdvancedList>(maps), -1, 3), details =>
                {
                    // The save is refused because a map with that name already exists. The details
                    // screen stays up, so the test closes it itself.
                    TapItem(Find<ToolbarControl>(details), 0);
                    Assert.True(details.Visible);
                    details.Close();
                });

            Assert.Equal(FrsFieldLayout.GetResourceString("MapNameAlreadyExists"), _messages.Single());
            Assert.Single(FrsDatabase.Instance.System.GetMapsAsList());
        }

        [Fact]
        public void MetricSizesAreShownInMetres()
        {
            // Units are switched to metric before the maps screen is created, and the plot depth
            // text must then end in a space and m.
            SystemData.Instance.CurrentUnits = SystemData.Unit.Metric;
            var maps = Show(new MapsScreen());
            string depth = null;
            RunWhenShown<MapDetailsScreen>(() => TapCell(Find<AdvancedList>(maps), -1, 3), details =>
                {
                    depth = Find<DetailView>(details).Items["numPlotDepth"].Text;
                    details.Close();
                });

            Assert.EndsWith(" m", depth);
        }

        [Fact]
        public void EditOpensTheMapsLayout()
        {
            CreateMap(Demo, 3, 4);
            FrsDatabase.Instance.Map.Disconnect();
            var maps = Show(new MapsScreen());
            var list = Find<AdvancedList>(maps);
            string ranges = null;
            // The first tap selects row 0; the tap on column 5 of that row opens the map's layout.
            TapCell(list, 0, 0);
            RunWhenShown<MapSpatialScreen>(() => TapCell(list, 0, 5), screen =>
                {
                    ranges = Item(screen, "txtNumRanges").Text;
                    screen.Close();
                });

            // The messages, joined by |, serve as the failure text, so an unexpected prompt shows
            // up in the report.
            Assert.True(ranges == "3", string.Join("|", _messages));
            Assert.Empty(_messages);
        }

        [Fact]
        public void TheBasePointsAreLoggedAndTheGridIsBuiltWithTheOffset()
        {
            var screen = OpenLayout();
            FieldMapper mapper = Mapper(screen);
            // The first point logged becomes the left base point, and no grid exists until the
            // right one is logged.
            GpsCoordinate left = LogBasePoint(screen);
            Assert.True(mapper.HasLeftBasePoint);
            Assert.False(mapper.HasGrid);
            Assert.Equal(FrsFieldLayout.GetResourceString("SetRightPoint"), Find<ImageButton>(screen, b => b.Name == "btnSetPoint").TextDefault);

            ((ItemNumeric)Find<DetailView>(screen, v => v.Name == "detailViewBasePoint").Items["numOffset"]).NumericValue = 1;
            // The walk heads east along the base line at 2 m a reading, so by about the third
            // reading the receiver is 5 m or more from the left point. That gives the right point
            // a separate position and a bearing.
            Assert.True(WaitFor(() => GreatCircle.GetDistance(left, GpsData.Instance.CurrentPosition) >= 5));
            GpsCoordinate right = LogBasePoint(screen);

            Assert.True(mapper.HasGrid);
            // 3 ranges by 4 rows gives 12 plots.
            Assert.Equal("12", Item(screen, "txtTotalPlots").Text);
            // The base line runs the field's width (4 rows of 2 m) the way it was logged, moved by the offset.
            GpsCoordinate expectedRight = GreatCircle.GetDestinationCoordinate(mapper.LeftBaseCoordinate, GreatCircle.GetBearing(left, right), 8);
            // The logged right point only supplies the bearing. The right base point is placed 8 m
            // from the left base point along that bearing, within 5 cm, wherever the right point
            // was logged.
            Assert.Equal(0, GreatCircle.GetDistance(expectedRight, mapper.RightBaseCoordinate), 0.05);
            // The left base point lies the offset of 1 display unit, converted to database units,
            // away from the point that was logged.
            Assert.Equal(UnitHelper.GetValueForDatabase(1, SystemData.Instance.CurrentUnits), GreatCircle.GetDistance(left, mapper.LeftBaseCoordinate), 0.05);
            Assert.True(Find<Panel>(screen, p => p.Name == "pnlMapInfo").Enabled);
            // Demo keeps the base points in memory only.
            Assert.True(FrsDatabase.Instance.Map.ReadMapRecord().BaseLeftLatitude.IsNull);
        }

        [Fact]
        public void APointIsAveragedOverTheFixes()
        {
            // The logging dialog reads the receiver, so Field Layout has to be connected first.
            Connect();
            double latitude = 0;
            List<double> logged = null;
            // The dialog is created outside RunWhenShown so it can be disposed at the end; a form
            // shown with ShowDialog is hidden, not disposed, when it closes.
            var dialog = new PointLogGpsForm();
            RunWhenShown<PointLogGpsForm>(() => dialog.ShowDialog(), form =>
                {
                    var view = Find<DetailView>(form);
                    ((ItemCheckBox)view.Items["cbPointAverage"]).Checked = true;
                    ((ItemNumeric)view.Items["numPointsToAverage"]).NumericValue = 3;
                    TapItem(Find<ToolbarControl>(form), 0);
                    var points = Find<ListView>(form);
                    // The test treats a non-zero Latitude as the logged result. The walk stays
                    // near latitude 45, so a real value is never 0.
                    Assert.True(WaitFor(() => form.Latitude != 0));
                    // The list's first column holds each logged latitude. They are read before the
                    // toolbar tap that ends the dialog.
                    logged = points.Items.Cast<ListViewItem>().Select(i => double.Parse(i.SubItems[0].Text)).ToList();
                    TapItem(Find<ToolbarControl>(form), 2);
                    latitude = form.Latitude;
                });

            dialog.Dispose();
            Assert.Equal(3, logged.Count);
            // The result must equal the mean of the three listed latitudes to 9 decimal places,
            // which shows it is an average and not just the last reading.
            Assert.Equal(logged.Average(), latitude, 9);
        }

        [Fact]
        public void TheLeftBasePointIsDeleted()
        {
            var screen = OpenLaidOutLayout();
            FieldMapper mapper = Mapper(screen);
            TapMarker(screen, "_baseLeft");
            // This is set before the tap so that the confirmation prompt the delete raises is
            // answered Yes.
            _answer = DialogResult.Yes;
            TapButton(screen, "btnDeletePoint");

            Assert.Equal(FrsFieldLayout.GetResourceString("DeleteLeftBasePointPrompt"), _messages.Single());
            Assert.False(mapper.HasLeftBasePoint);
            // With no left base point, the baseline panel is enabled again so a new one can be
            // logged.
            Assert.True(Find<Panel>(screen, p => p.Name == "pnlBaselineInfo").Enabled);
            // A fix while the map follows the position has no left base point to pan from.
            mapper.TrackCurrentPosition = true;
            // No assertion follows. The test passes as long as this call returns without throwing.
            mapper.SetCurrentPosition(Right);
        }

        [Fact]
        public void MovingTheLeftBasePointMovesTheGrid()
        {
            var screen = OpenLaidOutLayout(true);
            FieldMapper mapper = Mapper(screen);
            GpsCoordinate oldRight = mapper.RightBaseCoordinate;
            // Waiting until the receiver is at least 4 m from Left makes the moved point clearly
            // different from the old one.
            Assert.True(WaitFor(() => GreatCircle.GetDistance(Left, GpsData.Instance.CurrentPosition) >= 4));
            TapMarker(screen, "_baseLeft");
            GpsCoordinate moved = null;
            // Move Point opens the same logging dialog as Set Point, and the position logged there
            // becomes the new left base point.
            RunWhenShown<PointLogGpsForm>(() => TapButton(screen, "btnMovePoint"), form => moved = LogAndSave(form));

            Assert.Equal(0, GreatCircle.GetDistance(moved, mapper.LeftBaseCoordinate), 0.05);
            // The right base point moves by the same distance as the left one, within 5 cm, so the
            // whole grid shifts rather than one end of it.
            Assert.Equal(GreatCircle.GetDistance(Left, moved), GreatCircle.GetDistance(oldRight, mapper.RightBaseCoordinate), 0.05);
            // Moving the point also clears the selection.
            Assert.Null(mapper.SelectedFeature);
        }

        [Fact]
        public void APlotIsMarkedAsFillerAndBack()
        {
            var screen = OpenLaidOutLayout();
            FieldMapper mapper = Mapper(screen);
            // After zooming in, TapPlot taps whichever plot is first in view, just inside that
            // plot's top-left corner.
            TapButton(screen, "btnZoomIn");
            PlotPosition plot = TapPlot(screen);
            var filler = (ItemCheckBox)Find<DetailView>(screen, v => v.Name == "detailViewPlotInfo").Items["chkPlotIsFiller"];

            // Checking the box marks the plot as filler at once, with no separate save: the
            // available count drops from 12 to 11, and the plot's database record already has
            // FillerPlot status.
            filler.Checked = true;
            Assert.True(mapper.SelectedPlotIsFiller);
            Assert.Equal("11", Item(screen, "txtAvailablePlots").Text);
            Assert.Equal(Plot.Status.FillerPlot, FrsDatabase.Instance.Map.ReadPlotRecord(plot.Range, plot.Row).PlotStatus);
            filler.Checked = false;
            Assert.False(mapper.SelectedPlotIsFiller);
            Assert.Equal("12", Item(screen, "txtAvailablePlots").Text);
        }

        [Fact]
        public void MapInfoShowsTheSizeAndPlots()
        {
            var screen = OpenLaidOutLayout();

            Assert.True(Find<Panel>(screen, p => p.Name == "pnlMapInfo").Enabled);
            // 3 ranges and 4 rows give 12 plots, and all 12 are available on a new map.
            Assert.Equal(new[] { "3", "4", "12", "12" }, new[] { "txtNumRanges", "txtNumRows", "txtTotalPlots", "txtAvailablePlots" }.Select(n => Item(screen, n).Text));
        }

        [Fact]
        public void NavigationShowsTheDistanceToTheSelectedPoint()
        {
            var screen = OpenLaidOutLayout(true);
            FieldMapper mapper = Mapper(screen);
            TapMarker(screen, "_baseRight");
            // Menu item 0 starts navigation to the selected marker and makes the map follow the
            // receiver.
            TapMenu(screen, 0);
            Assert.True(Find<Panel>(screen, p => p.Name == "pnlNavigation").Enabled);
            Assert.True(mapper.TrackCurrentPosition);

            Assert.Equal(FrsFieldLayout.GetResourceString("BaseRightLabel"), Item(screen, "txtNavTo").Text);
            // The receiver walks on: the distance shown follows it.
            Func<double> distance = () => UnitHelper.GetValueForFieldLayout(GreatCircle.GetDistance(GpsData.Instance.CurrentPosition, mapper.RightBaseCoordinate), SystemData.Instance.CurrentUnits);
            // Text that is not a number gives NaN, and a NaN difference is never less than 0.5. So
            // WaitFor keeps waiting, up to the 3000 it is given, until a distance shows within 0.5
            // of the receiver's current one. The failure text shows both values.
            Assert.True(WaitFor(() => Math.Abs(Number(screen, "txtNavDistance") - distance()) < 0.5, 3000), Item(screen, "txtNavDistance").Text + " " + distance());

            Click(Find<ImageButton>(screen, b => b.Name == "btnNavigationDone"));
            // TapMenu asserts that the menu shows, so opening it again after Done checks that the
            // menu still works once navigation has ended.
            TapMenu(screen, 0);
        }

        [Fact]
        public void MeasureBetweenTwoPointsAndToTheReceiver()
        {
            var screen = OpenLaidOutLayout(true);
            FieldMapper mapper = Mapper(screen);
            // Menu item 1 starts measuring, and the next two marker taps pick its end points.
            TapMenu(screen, 1);
            TapMarker(screen, "_baseLeft");
            TapMarker(screen, "_baseRight");
            // Left and Right are about 8 m apart. The shown text must parse to exactly the
            // converted value, with no tolerance.
            Assert.Equal(UnitHelper.GetValueForFieldLayout(8, SystemData.Instance.CurrentUnits), double.Parse(Item(screen, "txtMeasureDistance").Text), 0);

            // Tapping the second point again switches the measurement to the distance from the
            // first point, the left base, to the receiver.
            TapMarker(screen, "_baseRight");
            Func<double> distance = () => UnitHelper.GetValueForFieldLayout(GreatCircle.GetDistance(GpsData.Instance.CurrentPosition, mapper.LeftBaseCoordinate), SystemData.Instance.CurrentUnits);
            // The distance shows from the receiver's next fix on, and follows it.
            Assert.True(WaitFor(() => Math.Abs(Number(screen, "txtMeasureDistance") - distance()) < 0.5, 3000), Item(screen, "txtMeasureDistance").Text + " " + distance());
        }

        [Fact]
        public void PanZoomCentreAndExtent()
        {
            var screen = OpenLaidOutLayout();
            FieldMapper mapper = Mapper(screen);
            var map = Find<Control>(screen, c => c.Name == "spatialMap");
            // This is taken at the extent the map opens with, to compare against after returning
            // to the extent.
            Point leftBase = Marker(screen, "_baseLeft").ScreenCoordinate;

            TapButton(screen, "btnZoomIn");
            Assert.False(mapper.AtExtent);
            Point zoomed = Marker(screen, "_baseLeft").ScreenCoordinate;
            // A single move straight from (100,100) to (130,80) should pan the map, and the marker
            // with it, 30 px right and 20 px up.
            Drag(map, new Point(100, 100), new Point(130, 80));
            Assert.Equal(new Point(zoomed.X + 30, zoomed.Y - 20), Marker(screen, "_baseLeft").ScreenCoordinate);
            TapMarker(screen, "_baseLeft");
            TapButton(screen, "btnCenter");
            // After Center, the marker's centre point must lie within 1 px of the map's centre in
            // each direction.
            Point centre = Marker(screen, "_baseLeft").GetScreenCoordinateForCenter();
            Assert.True(Math.Abs(centre.X - mapper.MapCenter.X) <= 1 && Math.Abs(centre.Y - mapper.MapCenter.Y) <= 1, centre + " " + mapper.MapCenter);
            TapButton(screen, "btnZoomOut");
            TapButton(screen, "btnExtent");
            Assert.True(mapper.AtExtent);
            // Back at the extent, the marker must be exactly where it was when the screen opened.
            Assert.Equal(leftBase, Marker(screen, "_baseLeft").ScreenCoordinate);
        }

        [Fact]
        public void ZoomStepsFromTheZoomItWasSetTo()
        {
            // This exercises Zoom alone, with no screen, between limits of 0.5 and 50.
            var zoom = new Zoom { MinimumZoom = 0.5, MaximumZoom = 50 };
            zoom.ZoomIn();
            zoom.ZoomIn();
            // SetZoom resets the level the steps start from: the two earlier ZoomIn calls do not
            // carry over, and the next ZoomIn goes from 1 to 2.5.
            zoom.SetZoom(1);
            zoom.ZoomIn();
            Assert.Equal(2.5, zoom.CurrentZoom);
            zoom.ZoomToMax();
            // From the maximum of 50, one ZoomOut step gives 25.
            zoom.ZoomOut();
            Assert.Equal(25, zoom.CurrentZoom);
        }

        [Fact]
        public void PointsAndPlotsAreSelectedAndDeselected()
        {
            var screen = OpenLaidOutLayout();
            FieldMapper mapper = Mapper(screen);
            TapMarker(screen, "_baseLeft");
            // Tapping the left marker selects it, and both the selected feature and the name field
            // carry the BaseLeftLabel resource text.
            Assert.Equal(FrsFieldLayout.GetResourceString("BaseLeftLabel"), mapper.SelectedFeature.Label);
            Assert.Equal(FrsFieldLayout.GetResourceString("BaseLeftLabel"), Item(screen, "txtFeatureName").Text);
            TapButton(screen, "btnDeselectPoint");
            Assert.Null(mapper.SelectedFeature);

            TapButton(screen, "btnZoomIn");
            PlotPosition plot = TapPlot(screen);
            // The selected plot must be the one tapped, compared by range and row.
            Assert.Equal(new[] { plot.Range, plot.Row }, new[] { mapper.SelectedPlot.Range, mapper.SelectedPlot.Row });
            Assert.Equal(plot.Row.ToString(), Item(screen, "txtPlotRow").Text);
            TapButton(screen, "btnDeselectPlot");
            Assert.Null(mapper.SelectedPlot);
            // With nothing selected, the map info panel is enabled again.
            Assert.True(Find<Panel>(screen, p => p.Name == "pnlMapInfo").Enabled);
        }

        [Fact]
        public void EditChangesTheDetailsAndRenamesTheMap()
        {
            var screen = OpenLaidOutLayout();
            // Menu item 2 opens the map's details for editing.
            RunWhenShown<MapDetailsScreen>(() => TapMenu(screen, 2), details =>
                {
                    var view = Find<DetailView>(details);
                    // Demo disables the name field; the rename path is driven through it all the same.
                    // A character a file name cannot hold is taken out wherever it was typed.
                    view.Items["txtName"].Text = "Bar:ley";
                    // The colon is taken out when the text is set, which leaves Barley.
                    Assert.Equal("Barley", view.Items["txtName"].Text);
                    view.Items["txtDescription"].Text = "Barley trial";
                    ((ItemNumeric)view.Items["numRows"]).NumericValue = 5;
                    TapItem(Find<ToolbarControl>(details), 0);
                });

            // 3 ranges by 5 rows now gives 15 plots.
            Assert.Equal("15", Item(screen, "txtTotalPlots").Text);
            MapInfo renamed = FrsDatabase.Instance.System.GetMapsAsList().Single();
            Assert.Equal("Barley", renamed.Name);
            Assert.Equal("Barley trial", renamed.Description);
            // The rename also renames the map file in the map folder: a file with the new name and
            // the map extension exists, and the old one no longer does.
            Assert.True(File.Exists(Path.Combine(_maps, "Barley" + FrsDatabase.Instance.Map.MapExtension)));
            Assert.False(File.Exists(Path.Combine(_maps, Demo + FrsDatabase.Instance.Map.MapExtension)));
            Assert.Equal(5, FrsDatabase.Instance.Map.ReadMapRecord().MapSize.RowsWide);
        }

        [Fact]
        public void GpsDiagnosticsOpenFromTheMapAndHandBackTheReceiver()
        {
            var screen = OpenLayout();
            string latitude = null;
            // Menu item 3 opens the GPS diagnostics screen.
            RunWhenShown<GpsScreen>(() => TapMenu(screen, 3), gps =>
                {
                    // Toolbar item 1 of the diagnostics screen starts its own reading. The walk
                    // lies near latitude 45, so a latitude label starting with 45 shows live data.
                    TapItem((ToolbarControl)gps.Controls.Find("toolbarGps", true)[0], 1);
                    var label = (Label)gps.Controls.Find("lblLatitude", true)[0];
                    // The result of this wait is not asserted here; the captured text is checked
                    // after the screen closes.
                    WaitFor(() => label.Text.StartsWith("45", StringComparison.Ordinal));
                    latitude = label.Text;
                    gps.Close();
                });

            Assert.StartsWith("45", latitude);
            var lat = Find<Label>(screen, l => l.Name == "lblLat");
            // The map's label is cleared so that only a new update, arriving after the diagnostics
            // screen has closed, can fill it with 45 again.
            lat.Text = string.Empty;
            Assert.True(WaitFor(() => lat.Text.StartsWith("45", StringComparison.Ordinal)));
        }

        [Fact]
        public void TheMapPaintsWhileAFixPansIt()
        {
            // Navigating zoomed in, each fix pans the map while FieldMapper holds the lock that the map's paint takes.
            var screen = OpenLaidOutLayout();
            FieldMapper mapper = Mapper(screen);
            TapButton(screen, "btnZoomIn");
            mapper.TrackCurrentPosition = true;
            var panning = new ManualResetEvent(false);
            // The added handler comes first in the combined delegate, so it runs before the
            // existing handlers. It signals that the pan has reached the invalidate, then sleeps
            // 200 ms so the pan is still in progress while the test thread paints.
            mapper.MapInvalidated = (s, e) => { panning.Set(); Thread.Sleep(200); } + mapper.MapInvalidated;
            bool stuck = false;
            // SetCurrentPosition runs on its own thread, as a receiver update would, which leaves
            // the test thread free to paint at the same time.
            var gps = new Thread(() =>
                {
                    try
                    {
                        mapper.SetCurrentPosition(Right);
                    }
                    catch (ThreadAbortException)
                    {
                        stuck = true;
                        Thread.ResetAbort();
                    }
                });
            gps.Start();
            // This waits until the pan is under way before painting.
            panning.WaitOne();
            // If the pan has not returned within 5 s, the watchdog aborts it. The catch records
            // that in stuck, and ResetAbort lets the thread end without the abort being raised
            // again.
            var watchdog = new Thread(() => { if (!gps.Join(5000)) gps.Abort(); });
            watchdog.Start();
            // Refresh paints synchronously on the test thread, going through the map's paint path
            // while the pan is still running.
            Find<Control>(screen, c => c.Name == "spatialMap").Refresh();
            // The watchdog itself waits for the pan thread or aborts it, so both threads have
            // finished before stuck is read.
            watchdog.Join();

            Assert.False(stuck);
        }

        /// <summary>Opens the layout of a new 3 x 4 Demo map (plots 2 m wide), Field Layout reading the receiver.</summary>
        private MapSpatialScreen OpenLayout()
        {
            // Connect comes first, so the layout opens with Field Layout already reading the
            // receiver.
            Connect();
            CreateMap(Demo, 3, 4);
            return Show(new MapSpatialScreen());
        }

        /// <summary>
        /// Opens the layout of a laid-out 3 x 4 Demo map, with or without the receiver. Zooming in from
        /// the extent centres the map on the receiver's position when there is one, and otherwise puts
        /// the base left at the bottom left, where the taps on plots find it.
        /// </summary>
        private MapSpatialScreen OpenLaidOutLayout(bool walking = false)
        {
            if (walking)
            {
                Connect();
            }
            CreateMap(Demo, 3, 4, true);
            return Show(new MapSpatialScreen());
        }

        private GpsCoordinate LogBasePoint(MapSpatialScreen screen)
        {
            GpsCoordinate logged = null;
            // Set Point opens the logging dialog, and the position the dialog logs is handed back
            // to the caller.
            RunWhenShown<PointLogGpsForm>(() => TapButton(screen, "btnSetPoint"), form => logged = LogAndSave(form));
            return logged;
        }

        private static GpsCoordinate LogAndSave(PointLogGpsForm form)
        {
            ((ItemCheckBox)Find<DetailView>(form).Items["cbPointAverage"]).Checked = false;
            TapItem(Find<ToolbarControl>(form), 0);
            Assert.True(WaitFor(() => form.Latitude != 0));
            // The position is read before toolbar item 2, the tap that ends the dialog, so the
            // caller gets the position the form showed.
            var logged = new GpsCoordinate(form.Latitude, form.Longitude);
            TapItem(Find<ToolbarControl>(form), 2);
            return logged;
        }

        private static FieldMapper Mapper(MapSpatialScreen screen)
        {
            // The private field is read by reflection. If it is renamed, GetField returns null and
            // this line throws NullReferenceException.
            return (FieldMapper)typeof(MapSpatialScreen).GetField("_fieldMapper", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen);
        }

        private static FeatureMarker Marker(MapSpatialScreen screen, string field)
        {
            // field names a private FeatureMarker field of FieldMapper, such as _baseLeft or
            // _baseRight, and the marker carries its current screen coordinate.
            return (FeatureMarker)typeof(FieldMapper).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Mapper(screen));
        }

        private static Item Item(MapSpatialScreen screen, string name)
        {
            // This searches every DetailView on the screen, in the order AllDetailViews gives, for
            // the first whose Items yields non-null for name. First throws if none does.
            return AllDetailViews(screen).Select(v => v.Items[name]).First(i => i != null);
        }

        /// <summary>The number an item shows, NaN while it shows none.</summary>
        private static double Number(MapSpatialScreen screen, string name)
        {
            double value;
            return double.TryParse(Item(screen, name).Text, out value) ? value : double.NaN;
        }

        private static IEnumerable<DetailView> AllDetailViews(Control parent)
        {
            // The search is depth-first: a view is yielded before any views nested inside it, and
            // it also goes into a DetailView's own children.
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
            // The marker's screen coordinate is in the map control's own coordinates, so the tap
            // goes to that control.
            Tap(Find<Control>(screen, c => c.Name == "spatialMap"), Marker(screen, field).ScreenCoordinate);
        }

        /// <summary>Taps the first plot in view and gives it.</summary>
        private static PlotPosition TapPlot(MapSpatialScreen screen)
        {
            // The plot calculator is private to FieldMapper, so its members are reached by name
            // through its runtime type.
            object calculator = typeof(FieldMapper).GetField("_calculator", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Mapper(screen));
            var plot = (PlotPosition)calculator.GetType().GetProperty("MinimumPlotVisible").GetValue(calculator, null);
            // A plot's top-left screen corner is computed from the left base marker's screen
            // position and the plot's range and row.
            var topLeft = (Point)calculator.GetType().GetMethod("GetTopLeftScreenCoordinateForPlot").Invoke(calculator,
                new object[] { Marker(screen, "_baseLeft").ScreenCoordinate, plot.Range, plot.Row });
            // Tapping 3 px right of and below the corner lands inside the plot rather than on its
            // edge.
            Tap(Find<Control>(screen, c => c.Name == "spatialMap"), topLeft + new Size(3, 3));
            return plot;
        }

        private static void TapButton(Control screen, string name)
        {
            var button = Find<ImageButton>(screen, b => b.Name == name);
            // This taps the button's centre, in the button's own coordinates.
            Tap(button, new Point(button.Width / 2, button.Height / 2));
        }

        /// <summary>Opens the menu and taps item index of the map toolbar.</summary>
        private static void TapMenu(MapSpatialScreen screen, int index)
        {
            var menu = Find<ToolbarControl>(screen, t => t.Name == "toolbarMap");
            var main = Find<ToolbarControl>(screen, t => t.Name == "toolbarMain");
            // Item 0 of the main toolbar is Menu.
            TapItem(main, 0);
            Assert.True(menu.Visible && menu.Height > 0, "one tap on Menu shows the menu");
            // The map toolbar must open directly above the main toolbar, with its bottom edge at
            // the main toolbar's top.
            Assert.Equal(main.Top, menu.Bottom);
            TapItem(menu, index);
        }

        private static void Drag(Control control, Point from, Point to)
        {
            // The protected mouse handlers are called directly: a press at the start, a single
            // move to the end point and a release there, so the pan comes from that one move.
            Invoke(control, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
            Invoke(control, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
            Invoke(control, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
            // DoEvents lets the UI thread handle the messages the drag posted before the caller
            // reads marker positions.
            Application.DoEvents();
        }

        private static void Invoke(Control control, string name, object args)
        {
            // The handler is looked up by its exact parameter type, the runtime type of args.
            // NonPublic with Instance includes protected methods inherited from the base control
            // classes.
            control.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { args.GetType() }, null).Invoke(control, new[] { args });
        }

        /// <summary>Creates a map, laid out with the base points Left and Right.</summary>
        private static void CreateMap(string name, int ranges, int rows, bool laidOut = false)
        {
            // PlotWidth 2 with 4 rows gives the 8 m base line that Left and Right span. The map is
            // written straight through MapDatabaseHelper, without going through any screen.
            var map = new Map { Name = name, Description = name + " trial", PlotDepth = 6, PlotWidth = 2, AlleyDepth = 1 };
            map.MapSize = new MapSize(ranges, rows);
            // Without laidOut, the base coordinates stay unset, like a map whose base points have
            // not yet been logged.
            if (laidOut)
            {
                map.BaseLeftLatitude = Left.LatitudeDecimal;
                map.BaseLeftLongitude = Left.LongitudeDecimal;
                map.BaseRightLatitude = Right.LatitudeDecimal;
                map.BaseRightLongitude = Right.LongitudeDecimal;
            }
            MapDatabaseHelper.CreateNewMap(map);
        }

        /// <summary>Field Layout connects to the receiver as at its start; returns once a fix is in.</summary>
        private void Connect()
        {
            // The settings are written to file and loaded back, so the connection starts from
            // saved settings just as it does when Field Layout starts. The port is the one the
            // Receiver process printed, at 4800 baud.
            SerialPortSettings.Serialize(FrsFieldLayout.SerialPortSettingsPath, new SerialPortSettings { PortName = _receiver.Port, BaudRate = 4800 });
            FrsFieldLayout.LoadSerialPortSettings();
            FrsFieldLayout.ConnectToGpsReceiver();
            GpsData.Instance.DisableNmeaParsing = false;
            // A timeout fails the test here, rather than in the later steps that rely on having a
            // position.
            Assert.True(WaitFor(() => GpsData.Instance.FixAvailable && GpsData.Instance.CurrentPosition != null));
        }

        /// <summary>
        /// The GPS receiver stand-in, started once for the class, walking round the field in
        /// field-walk.txt again and again (it walks on while a test reads it).
        /// </summary>
        public class Receiver : IDisposable
        {
            /// <summary>
            /// A temp file that holds the repeated walk; Dispose deletes it.
            /// </summary>
            private readonly string _track = Path.GetTempFileName();
            private readonly Process _process;

            public Receiver()
            {
                // CodeBase gives the assembly's original location even when it runs from a shadow
                // copy, so field-walk.txt and GpsReceiver.exe are looked up beside the test build.
                string folder = Path.GetDirectoryName(new Uri(typeof(Receiver).Assembly.CodeBase).LocalPath);
                // field-walk.txt is repeated 100 times end to end, so the replay keeps walking
                // round the field for the whole class.
                File.WriteAllLines(_track, Enumerable.Repeat(File.ReadAllLines(Path.Combine(folder, "field-walk.txt")), 100).SelectMany(l => l));
                // The receiver program runs under mono with the track file and a 250 ms interval.
                // Its standard output is redirected so that its first line can be read.
                var startInfo = new ProcessStartInfo("mono", "\"" + Path.Combine(folder, "GpsReceiver.exe") + "\" \"" + _track + "\" --interval 250")
                                    {
                                        UseShellExecute = false,
                                        RedirectStandardOutput = true
                                    };
                // LD_PRELOAD is removed only from the child's environment, so a preloaded library
                // set for the test run is not passed on to the receiver.
                startInfo.EnvironmentVariables.Remove("LD_PRELOAD");
                _process = Process.Start(startInfo);
                // The first line the process prints is taken as the serial port name, and reading
                // it blocks until that line arrives.
                Port = _process.StandardOutput.ReadLine();
            }

            public string Port { get; private set; }

            public void Dispose()
            {
                // The process is killed and then waited for, so it has ended before it is disposed
                // and its track file is deleted.
                _process.Kill();
                _process.WaitForExit();
                _process.Dispose();
                File.Delete(_track);
            }
        }
    }
}
