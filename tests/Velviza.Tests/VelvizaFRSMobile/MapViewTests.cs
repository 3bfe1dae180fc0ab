/*
 * Drives FRS Mobile's collect screen and Maps screen by setting tab indices, typing, tapping list
 * cells and toolbar items and pressing keys. It then checks the map by rendering it to a bitmap
 * and measuring the bounds of pixels of one colour with Bounds. The grid's label shows a plot
 * position as two numbers joined by a colon, and moves are checked by how those numbers change.
 * Every Collect callback here ends by tapping item 6 of the bottom toolbar. _messages holds the
 * texts of message boxes met during a test, so asserting it empty means none appeared.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;
using Resco.Controls.DetailView;
using Resco.Controls.OutlookControls;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.FRS.Base.CollectData;
using Velviza.FRS.Mobile;
using Velviza.FRS.Mobile.Controls;
using Velviza.FRS.Mobile.Forms;
using Xunit;
using static Velviza.Tests.Screens;
using static Velviza.Tests.Mobile.CollectTests;
using static Velviza.Tests.Mobile.MobileTests;

namespace Velviza.Tests.Mobile
{
    /// <summary>
    /// FRS Mobile's field map (Collect › Spatial, Maps › View) and Traits tab, driven through the
    /// real screens in a fresh FRS Mobile (MobileScreens). The map is looked at
    /// through what it paints: the selected plot green, plots with data orange.
    /// </summary>
    [Collection("Database")]
    public class MapViewTests : MobileScreens
    {
        [Fact]
        public void TheFieldIsSeenAsAMapWhileCollectingAndAPlotIsPickedZoomedAndMoved()
        {
            // The template Spring has the one trait Count, which is what the grid's combo box is
            // then expected to show.
            AddTemplate("Spring", "Count");
            Collect(screen =>
                {
                    var tabs = Find<Resco.Controls.CommonControls.TabControl>(screen);
                    tabs.SelectedIndex = 3;
                    tabs.SelectedIndex = 1;
                    // The carriage return ends the entry, so the plot being collected gets a Count
                    // of 7, and the map later paints that plot orange.
                    Type(Find<TextBox>(screen, t => t.Name == "_txtData"), "7\r");
                    tabs.SelectedIndex = 0;
                    var grid = Find<SpatialGrid>(screen);
                    var map = Find<DoubleBufferedPanel>(grid);
                    var position = Find<Label>(grid);
                    Assert.Equal("Count", Find<ComboBox>(grid).Text);
                    // Before any map input the label reads 2:1, the plot the data was just entered
                    // on.
                    Assert.Equal("2:1", position.Text);
                    Rectangle data = Bounds(map, Color.Orange);
                    // Shrinking the orange cell by two pixels on every side keeps its border out
                    // of the search, so the black found lies inside the cell, not on its edge.
                    Assert.NotEqual(Rectangle.Empty, Bounds(map, Color.Black, Rectangle.Inflate(data, -2, -2)));

                    Rectangle selected = Bounds(map, Color.Green);
                    // For cells of equal width, half a width past the green cell's right edge, at
                    // its vertical middle, is the centre of the next cell along: green at X 40
                    // with width 20 puts the tap at 70, inside the cell spanning 60 to 80.
                    Tap(map, new Point(selected.Right + selected.Width / 2, selected.Y + selected.Height / 2));
                    Assert.Equal("2:2", position.Text);
                    Press(screen, Keys.Up);
                    // Up raises the first number, 2:2 to 3:2, while the tap to the right raised
                    // the second.
                    Assert.Equal("3:2", position.Text);
                    int width = Bounds(map, Color.Green).Width;
                    Tap(Find<ImageButton>(grid, b => b.Name == "btnZoomIn"));
                    Assert.True(Bounds(map, Color.Green).Width > width);
                    // Picking, moving and zooming changed only the map's selection: the
                    // collection's current plot is still the one where the data went.
                    Assert.Equal("2,1", CommonCollectionData.Instance.CurrentPlotPosition.ToString());
                    TapItem(Find<ToolbarControl>(screen, t => t.Name == "bottomToolbar"), 6);
                });
            Assert.Empty(_messages);
        }

        [Fact]
        public void MapsViewShowsTheMapReadOnlyAsAFieldMap()
        {
            var maps = Show(new MapsScreen());
            var list = Find<AdvancedList>(maps);
            // Column 0 of row 0 selects the first map, and column 5 of the same row opens it in a
            // MapViewScreen.
            TapCell(list, 0, 0);
            RunWhenShown<MapViewScreen>(() => TapCell(list, 0, 5), view =>
                {
                    var grid = Find<SpatialGrid>(view);
                    var map = Find<DoubleBufferedPanel>(grid);
                    // The combo box must list exactly the map's identifiers, by display name and
                    // in the order GetIdentifersAsList(false) returns them.
                    Assert.Equal(FrsDatabase.Instance.Map.GetIdentifersAsList(false).Select(i => i.DisplayName), Find<ComboBox>(grid).Items.Cast<string>());
                    Assert.Equal("1:1", Find<Label>(grid).Text);
                    Rectangle first = Bounds(map, Color.Green);
                    Press(map, Keys.Up);
                    Press(map, Keys.Right);
                    Assert.Equal("2:2", Find<Label>(grid).Text);
                    Rectangle moved = Bounds(map, Color.Green);
                    // One step up and one right must move the green cell right and up on screen,
                    // where going up makes Y smaller.
                    Assert.True(moved.X > first.X && moved.Y < first.Y);
                    TapItem(Find<ToolbarControl>(view), 0);
                    Assert.False(view.Visible);
                });
        }

        [Fact]
        public void TheTemplatesTraitsAreTickedOrderedAndAddedFromTheMasterTraits()
        {
            AddTemplate("Spring", "Count", "Weight");
            // Height goes only into the master traits and not the template, so it is the one trait
            // the selection screen offers.
            FrsDatabase.Instance.System.AddTraitRecord(new Trait { Name = "Height", Type = Trait.TraitType.Integer, Length = 5, DataSource = Trait.TraitDataSource.Keyboard });
            Collect(screen =>
                {
                    var tabs = Find<Resco.Controls.CommonControls.TabControl>(screen);
                    tabs.SelectedIndex = 3;
                    tabs.SelectedIndex = 1;
                    tabs.SelectedIndex = 4;
                    var list = Find<AdvancedList>(Find<MapTraits>(screen));
                    // The header cell, row -1, of column 1 opens the master-trait selection, and
                    // ticking its first row then toolbar item 0 adds Height to the template's
                    // list.
                    RunWhenShown<SelectSystemTraits>(() => TapCell(list, -1, 1), select =>
                        {
                            var masters = Find<AdvancedList>(select);
                            Assert.Equal(new[] { "Height" }, masters.DataRows.Cast<Row>().Select(r => r["Name"]));
                            TapCell(masters, 0, 0);
                            TapItem(Find<ToolbarControl>(select), 0);
                        });
                    Assert.Equal(new[] { "Count", "Weight", "Height" }, list.DataRows.Cast<Row>().Select(r => r["Name"]));
                    TapCell(list, 2, 0);
                    // One tap on a tick cell unticks a trait, as the next test shows, so two taps
                    // turn Count off and back on; the expected order afterwards has Count last.
                    TapCell(list, 0, 0);
                    TapCell(list, 0, 0);
                    TapItem(Find<ToolbarControl>(screen, t => t.Name == "bottomToolbar"), 2);

                    // Only traits with Visible set are kept, giving the ticked traits in the order
                    // the template now holds.
                    var traits = CommonCollectionData.Instance.CurrentTemplateTraitList.Where(t => t.Visible).Select(t => t.Name);
                    Assert.Equal(new[] { "Weight", "Height", "Count" }, traits);
                    Assert.Equal(1, tabs.SelectedIndex);
                    TapItem(Find<ToolbarControl>(screen, t => t.Name == "bottomToolbar"), 6);
                });
            Assert.Empty(_messages);
        }

        [Fact]
        public void ATemplateWithNoTraitTickedIsNotApplied()
        {
            AddTemplate("Spring", "Count");
            Collect(screen =>
                {
                    var tabs = Find<Resco.Controls.CommonControls.TabControl>(screen);
                    tabs.SelectedIndex = 3;
                    tabs.SelectedIndex = 4;
                    // With Count the template's only trait, one tap on its tick cell leaves no
                    // trait ticked.
                    TapCell(Find<AdvancedList>(Find<MapTraits>(screen)), 0, 0);
                    TapItem(Find<ToolbarControl>(screen, t => t.Name == "bottomToolbar"), 2);

                    Assert.Equal(new[] { FrsMobile.GetResourceString("NoTraitsEnabledMessage") }, _messages);
                    // The refusal keeps the screen on tab 4 and stores nothing: the database still
                    // has the single trait visible.
                    Assert.Equal(4, tabs.SelectedIndex);
                    Assert.True(FrsDatabase.Instance.Map.GetAllTraitsInTemplateAsList(CommonCollectionData.Instance.CurrentSelectedPlotLevelTemplate.TemplateId).Single().Visible);
                    TapItem(Find<ToolbarControl>(screen, t => t.Name == "bottomToolbar"), 6);
                });
        }

        [Fact]
        public void ASubMapsStartingPlotIsPickedOnTheGrid()
        {
            AddTemplate("Spring", "Count");
            Collect(screen =>
                {
                    Find<Resco.Controls.CommonControls.TabControl>(screen).SelectedIndex = 3;
                    var details = Find<DetailView>(Find<PlotNavigationSelector>(screen));
                    // Clicking the control of the SubMap detail item opens the sub-map list, and
                    // its header cell in column 3 opens the edit screen.
                    RunWhenShown<SubMapListScreen>(() => Click(details.Items["SubMap"].Control), subMaps =>
                        {
                            RunWhenShown<SubMapEditScreen>(() => TapCell(Find<AdvancedList>(subMaps), -1, 3), edit =>
                                {
                                    var grid = Find<Resco.Controls.SmartGrid.SmartGrid>(Find<SubMapSpatialGrid>(edit));
                                    Press(grid, Keys.Up);
                                    Press(grid, Keys.Right);
                                    var page = Find<DetailView>(edit);
                                    // One step up and one right on the grid leave both the
                                    // starting range and the starting row at 2.
                                    Assert.Equal(2, ((ItemNumeric)page.Items["StartRange"]).NumericValue);
                                    Assert.Equal(2, ((ItemNumeric)page.Items["StartRow"]).NumericValue);
                                    TapItem(Find<ToolbarControl>(edit, t => t.Name == "toolbar"), 4);
                                });
                            subMaps.Close();
                        });
                    TapItem(Find<ToolbarControl>(screen, t => t.Name == "bottomToolbar"), 6);
                });
        }

        /// <summary>The bounds of the pixels of a colour the control paints (within an area), or Empty.</summary>
        private static Rectangle Bounds(Control control, Color color, Rectangle? within = null)
        {
            // The control renders itself into a bitmap of its own size, so the search sees only
            // what the control paints.
            using (var bitmap = new Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
                // Without an area the whole control is searched; an area reaching outside the
                // bitmap makes GetPixel throw.
                Rectangle area = within ?? new Rectangle(Point.Empty, control.Size);
                // Pixels are compared through ToArgb, which matches by colour value alone, since
                // Color equality also weighs whether a colour is named.
                var points = (from x in Enumerable.Range(area.X, area.Width)
                              from y in Enumerable.Range(area.Y, area.Height)
                              where bitmap.GetPixel(x, y).ToArgb() == color.ToArgb()
                              select new Point(x, y)).ToList();
                // The result spans from the least matching X and Y to one past the greatest:
                // pixels at X 10 to 29 and Y 5 to 14 give left 10, top 5, width 20 and height 10.
                return points.Count == 0 ? Rectangle.Empty
                    : Rectangle.FromLTRB(points.Min(p => p.X), points.Min(p => p.Y), points.Max(p => p.X) + 1, points.Max(p => p.Y) + 1);
            }
        }
    }
}
