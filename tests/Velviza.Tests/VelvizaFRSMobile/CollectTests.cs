/*
 * Drives the Collect screens through the real forms, using helpers inherited from MobileScreens
 * (Show, Find, Tap, TapItem, TapCell, RunWhenShown) together with local Type, Press and Collect
 * helpers. Each test seeds templates with AddTemplate, goes from MainMenuScreen through
 * CollectDataSettingsScreen into CollectDataScreen, and checks the shared CommonCollectionData
 * session, the controls' cells and the backup CSV that appears in _exports. Key input is sent by
 * invoking the controls' protected OnKeyPress and OnKeyDown and then pumping the message loop, so
 * handlers have run before the next assert. Message texts that are shown are read from _messages,
 * and replies to questions are queued in _answers before the step that asks.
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
using Resco.Controls.Keyboard;
using Resco.Controls.OutlookControls;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.FRS.Base;
using Velviza.FRS.Mobile;
using Velviza.FRS.Mobile.Forms;
using Xunit;
using static Velviza.Tests.Screens;
using static Velviza.Tests.Mobile.MobileTests;

namespace Velviza.Tests.Mobile
{
    /// <summary>
    /// FRS Mobile's Collect path, driven from the main menu's Collect button through the real
    /// screens as a user taps them; message boxes are answered as they appear. Each test starts
    /// FRS Mobile afresh in its own settings and maps folders, with a 4 x 3 map and a template.
    /// </summary>
    [Collection("Database")]
    public class CollectTests : MobileScreens
    {
        [Fact]
        public void TheLevelMapAndTemplateAreChosenAndMissingTemplatesAreSaid()
        {
            // No template has been added yet, so tapping Collect shows NoTemplatesMessage instead
            // of opening the settings screen.
            var menu = Show(new MainMenuScreen());
            Tap(Find<ImageButton>(menu, b => b.Name == "imageButtonCollect"));
            Assert.Equal(FrsMobile.GetResourceString("NoTemplatesMessage"), _messages.Single());

            AddTemplate("Autumn", "Count");
            AddTemplate("Spring", "Weight");
            // RunWhenShown performs the tap and then runs the body against the
            // CollectDataSettingsScreen it opens.
            RunWhenShown<CollectDataSettingsScreen>(() => Tap(Find<ImageButton>(menu, b => b.Name == "imageButtonCollect")), settings =>
                {
                    var list = Find<AdvancedList>(settings, l => l.Name == "_settingsList");
                    var choices = Find<AdvancedList>(settings, l => l.Name == "_selectionList");
                    // The settings rows are level, map and template; before any choice the
                    // template row holds the first template added.
                    Assert.Equal(new[] { "Plot", "Test", "Autumn" }, Values(list, 1));
                    // Tapping the template row swaps the settings list for the choices list;
                    // tapping choice 1 picks "Spring" and swaps back.
                    TapCell(list, 2, 0);
                    Assert.True(choices.Visible);
                    Assert.Equal(new[] { "Autumn", "Spring" }, Values(choices, 1));
                    TapCell(choices, 1, 0);
                    Assert.True(list.Visible);
                    Assert.Equal(new[] { "Plot", "Test", "Spring" }, Values(list, 1));
                    TapItem(Find<ToolbarControl>(settings, t => t.Name == "toolbar"), 2);
                });
            // Still only the first message: nothing in the settings steps showed another one.
            Assert.Single(_messages);
        }

        [Fact]
        public void CollectingStartsOnTheChosenMapAndTemplateWithTheBackupHeader()
        {
            // AddTemplate gives these traits the types integer, decimal, date and text, in that
            // order.
            AddTemplate("Spring", "Count", "Weight", "Day", "Note");
            Collect(screen =>
                {
                    var session = Velviza.FRS.Base.CollectData.CommonCollectionData.Instance;
                    Assert.Equal("Test", session.CurrentSelectedMap.Name);
                    Assert.Equal(new[] { "Count", "Weight", "Day", "Note" }, session.CurrentTemplateTraitList.Select(t => t.Name));
                    // Starting collection has already written the backup header; exactly one CSV
                    // is expected in _exports.
                    string header = File.ReadAllLines(Directory.GetFiles(_exports, "*.csv").Single())[0];
                    Assert.EndsWith("Count,Weight,Day,Note", header);
                    // Bottom toolbar item 6 leaves the data screen; IsActive then being false
                    // shows the session ended along with it.
                    TapItem(Find<ToolbarControl>(screen, t => t.Name == "bottomToolbar"), 6);
                    Assert.False(screen.Visible);
                });
            Assert.False(Velviza.FRS.Base.CollectData.CommonCollectionData.IsActive);
            Assert.Empty(_messages);
        }

        [Fact]
        public void ValuesAreRecordedPlotByPlotCheckedAndDeleted()
        {
            AddTemplate("Spring", "Count", "Weight", "Day", "Note");
            Collect(screen =>
                {
                    var session = Velviza.FRS.Base.CollectData.CommonCollectionData.Instance;
                    var tabs = Find<Resco.Controls.CommonControls.TabControl>(screen);
                    // The screen turns the first tab change into tab 3, as the next assert shows;
                    // setting tab 1 again reaches the form.
                    tabs.SelectedIndex = 1;
                    Assert.Equal(3, tabs.SelectedIndex);
                    tabs.SelectedIndex = 1;
                    var form = Find<Velviza.FRS.Mobile.Controls.FormView>(screen);
                    var traits = Find<AdvancedList>(form, l => l.Name == "_traitList");
                    var box = Find<TextBox>(form, t => t.Name == "_txtData");
                    var date = Find<DateTimePicker>(form);
                    // The box refuses 'x' for the integer trait, so Count records 12; each '\r'
                    // records the value and moves to the next trait, and after Note the plot moves
                    // on from 1,1 to 2,1, whose values are still empty.
                    Type(box, "x12\r2.5\r");
                    date.Value = new DateTime(2026, 5, 4);
                    Type(date, "\r");
                    Type(box, "tall\r");
                    Assert.Equal("2,1", session.CurrentPlotPosition.ToString());
                    Assert.Equal(new[] { "", "", "", "" }, Values(traits, 1));
                    // Left returns to plot 1,1, where the four recorded values show, with the date
                    // in the picker's CustomFormat.
                    Press(screen, Keys.Left);
                    Assert.Equal("1,1", session.CurrentPlotPosition.ToString());
                    Assert.Equal(new[] { "12", "2.5", new DateTime(2026, 5, 4).ToString(date.CustomFormat), "tall" }, Values(traits, 1));
                    // What the rows draw: the selected first row and the one below it show the trait and its value.
                    Func<int, IEnumerable<string>> shown = i => traits.DataRows[i].Template.CellTemplates.OfType<TextCell>().Select(c => (string)typeof(TextCell).GetMethod("GetText", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { traits.DataRows[i] }));
                    Assert.Equal(new[] { "Count", "12  ", "Weight", "2.5  " }, shown(0).Concat(shown(1)));

                    // Emptying the box and pressing Enter on the first trait asks
                    // DeleteDataQuestion; the queued Yes clears Count.
                    traits.SelectedRow = traits.DataRows[0];
                    box.Text = string.Empty;
                    _answers.Enqueue(DialogResult.Yes);
                    Type(box, "\r");
                    Assert.Equal(FrsMobile.GetResourceString("DeleteDataQuestion"), _messages.Single());
                    Assert.Equal("", Values(traits, 1)[0]);
                    TapItem(Find<ToolbarControl>(screen, t => t.Name == "bottomToolbar"), 6);
                });
            // The backup holds the header plus five lines written during this session.
            Assert.Equal(6, File.ReadAllLines(Directory.GetFiles(_exports, "*.csv").Single()).Length);
        }

        [Fact]
        public void KeyboardKeysAreTypedIntoAFormValueAsTypedKeys()
        {
            AddTemplate("Spring", "Count");
            Collect(screen =>
                {
                    var tabs = Find<Resco.Controls.CommonControls.TabControl>(screen);
                    // Tab 3 first and then tab 1 reaches the form without the redirect seen on a
                    // first change.
                    tabs.SelectedIndex = 3;
                    tabs.SelectedIndex = 1;
                    var form = Find<Velviza.FRS.Mobile.Controls.FormView>(screen);
                    var box = Find<TextBox>(form, t => t.Name == "_txtData");
                    // Bottom toolbar item 4 brings up the on-screen CustomKeyboard inside the
                    // form.
                    TapItem(Find<ToolbarControl>(screen, t => t.Name == "bottomToolbar"), 4);
                    var keyboard = Find<CustomKeyboard>(form);
                    // Rows and Bounds are non-public, so each pass reads them through reflection
                    // and taps the centre of the key whose Text matches; Rows is read again on
                    // every pass because "toNum" changes ActiveLayoutIndex. The "h" key does not
                    // reach the integer box, so only "42" remains.
                    foreach (string text in new[] { "h", "toNum", "4", "2" })
                    {
                        var rows = (List<List<Key>>)typeof(KeyboardLayout).GetProperty("Rows", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(keyboard.KeyboardLayouts[keyboard.ActiveLayoutIndex], null);
                        var r = (Rectangle)typeof(Key).GetProperty("Bounds", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(rows.SelectMany(row => row).First(k => k.Text == text), null);
                        Tap(keyboard, new Point(r.X + r.Width / 2, r.Y + r.Height / 2));
                    }

                    Assert.Equal("42", box.Text);
                    // The keyboard's Top is relative to its parent, so the parent's Top is added
                    // before checking that the box stays above it.
                    Assert.True(box.Bottom <= keyboard.Parent.Top + keyboard.Top);
                    TapItem(Find<ToolbarControl>(screen, t => t.Name == "bottomToolbar"), 6);
                });
        }

        [Fact]
        public void ValuesAreRecordedSubPlotBySubPlotOnAMapMadeWithSubPlots()
        {
            AddTemplate("Spring", "Count");
            var maps = Show(new MapsScreen());
            // Tapping cell 3 of row -1 in the maps list opens AddEditMapScreen for a new map,
            // which gets 2 ranges, 1 row and 2 subplots per plot.
            RunWhenShown<AddEditMapScreen>(() => TapCell(Find<AdvancedList>(maps), -1, 3), edit =>
                {
                    var page = Find<DetailView>(edit);
                    page.Items["MapName"].Text = "Plots";
                    ((ItemNumeric)page.Items["RangesDeep"]).NumericValue = 2;
                    ((ItemNumeric)page.Items["RowsWide"]).NumericValue = 1;
                    Assert.Equal(false, page.Items["ContainsSubPlots"].Value);
                    page.Items["ContainsSubPlots"].Value = true;
                    ((ItemNumeric)page.Items["SubPlotsPerPlot"]).NumericValue = 2;
                    var toolbar = Find<ToolbarControl>(edit, t => t.Name == "toolbar");
                    TapItem(toolbar, 2);
                    TapItem(toolbar, 2);
                    TapItem(toolbar, 4);
                });
            maps.Close();
            var menu = Show(new MainMenuScreen());
            RunWhenShown<CollectDataSettingsScreen>(() => Tap(Find<ImageButton>(menu, b => b.Name == "imageButtonCollect")), settings =>
                {
                    var list = Find<AdvancedList>(settings, l => l.Name == "_settingsList");
                    var choices = Find<AdvancedList>(settings, l => l.Name == "_selectionList");
                    // Level row 0 gets choice 1, "Subplot", and the map is picked by the position
                    // of "Plots" in the choices' first column.
                    TapCell(list, 0, 0);
                    TapCell(choices, 1, 0);
                    TapCell(list, 1, 0);
                    TapCell(choices, Values(choices, 0).IndexOf("Plots"), 0);
                    Assert.Equal(new[] { "Subplot", "Plots", "Spring" }, Values(list, 1));
                    // Settings toolbar item 0 starts collecting on the chosen level, map and
                    // template.
                    RunWhenShown<CollectDataScreen>(() => TapItem(Find<ToolbarControl>(settings, t => t.Name == "toolbar"), 0), screen =>
                        {
                            var session = Velviza.FRS.Base.CollectData.CommonCollectionData.Instance;
                            var tabs = Find<Resco.Controls.CommonControls.TabControl>(screen);
                            tabs.SelectedIndex = 1;
                            tabs.SelectedIndex = 1;
                            var form = Find<Velviza.FRS.Mobile.Controls.FormView>(screen);
                            var box = Find<TextBox>(form, t => t.Name == "_txtData");
                            // At plot 1,1 the value 4 is recorded for subplot 1 and the cursor
                            // moves to subplot 2,1; the next value moves to plot 2,1 at subplot
                            // 1,1.
                            Type(box, "4\r");
                            Assert.Equal("1,1/2,1", session.CurrentPlotPosition + "/" + session.CurrentSubPlotPosition);
                            Type(box, "6\r");
                            Assert.Equal("2,1/1,1", session.CurrentPlotPosition + "/" + session.CurrentSubPlotPosition);
                            Press(screen, Keys.Left);
                            Assert.Equal("1,1/2,1", session.CurrentPlotPosition + "/" + session.CurrentSubPlotPosition);
                            // Back at subplot 2,1 the form shows 6, the value recorded there.
                            Assert.Equal("6", Values(Find<AdvancedList>(form, l => l.Name == "_traitList"), 1).Single());
                            TapItem(Find<ToolbarControl>(screen, t => t.Name == "bottomToolbar"), 6);
                        });
                    settings.Close();
                });
            // The backup is named after the map plus "_backup.csv"; its header adds "Sub ID",
            // written as "2:1", and it holds the header and one line for each of the two values.
            string[] backup = File.ReadAllLines(Path.Combine(_exports, "Plots_backup.csv"));
            Assert.EndsWith("Range,Row,Sub ID,Count", backup[0]);
            Assert.EndsWith(",1,1,2:1,6", backup.Last());
            Assert.Equal(3, backup.Length);
        }

        [Fact]
        public void PlotsFoundByRangeAreListedAndASearchIsStopped()
        {
            AddTemplate("Spring", "Count");
            Collect(screen =>
                {
                    var session = Velviza.FRS.Base.CollectData.CommonCollectionData.Instance;
                    var tabs = Find<Resco.Controls.CommonControls.TabControl>(screen);
                    // Tab 5 holds the identifier search bar, which starts on the Range identifier.
                    tabs.SelectedIndex = 3;
                    tabs.SelectedIndex = 5;
                    var search = Find<DetailView>(Find<Velviza.FRS.Mobile.Controls.IdentifierSearchBar>(screen));
                    var toolbar = Find<ToolbarControl>(screen, t => t.Name == "bottomToolbar");
                    Assert.Equal("Range", search.Items["SearchIdentifier"].Text);
                    search.Items["SearchKey"].Text = "2";
                    // Toolbar item 2 searches; matches switch to the list tab, which can happen
                    // later, so the test waits up to 30 seconds.
                    TapItem(toolbar, 2);
                    Assert.True(WaitFor(() => tabs.SelectedIndex == 2, 30000));
                    var grid = Find<Resco.Controls.SmartGrid.SmartGrid>(screen);
                    // Each grid row lists range and row, and all ten rows of range 2 are expected;
                    // the current plot moves to the first match, 2,1.
                    Assert.Equal(Enumerable.Range(1, 10).Select(row => "2," + row), Enumerable.Range(0, grid.Rows.Count).Select(r => grid.Cells[r, 0].Data + "," + grid.Cells[r, 1].Data));
                    Assert.Equal("2,1", session.CurrentPlotPosition.ToString());

                    tabs.SelectedIndex = 5;
                    search.Items["SearchKey"].Text = "3";
                    // A second connection runs "BEGIN EXCLUSIVE" on the map's database, so the
                    // next search cannot finish. Its button reads StopLabel while it runs, and a
                    // second tap stops it and sets the label back to SearchLabel. ROLLBACK then
                    // releases the map.
                    using (var other = new System.Data.SqlServerCe.SqlCeConnection("Data Source=" + FrsDatabase.Instance.Map.DatabasePath))
                    {
                        // The search waits on the map while another connection holds it.
                        other.Open();
                        new System.Data.SqlServerCe.SqlCeCommand("BEGIN EXCLUSIVE", other).ExecuteNonQuery();
                        TapItem(toolbar, 2);
                        Assert.Equal(FrsMobile.GetResourceString("StopLabel"), toolbar.Items[2].Text);
                        TapItem(toolbar, 2);
                        Assert.Equal(FrsMobile.GetResourceString("SearchLabel"), toolbar.Items[2].Text);
                        new System.Data.SqlServerCe.SqlCeCommand("ROLLBACK", other).ExecuteNonQuery();
                    }
                    // The stopped search reports NoMatchesFoundMessage, stays on tab 5 and leaves
                    // the current plot where it was.
                    Assert.True(WaitFor(() => search.Items["Status"].Text == FrsMobile.GetResourceString("NoMatchesFoundMessage"), 30000));
                    Assert.Equal(5, tabs.SelectedIndex);
                    Assert.Equal("2,1", session.CurrentPlotPosition.ToString());
                    TapItem(toolbar, 6);
                });
            Assert.Empty(_messages);
        }

        [Fact]
        public void ApplyingANavigationPathMovesTheCurrentPlot()
        {
            AddTemplate("Spring", "Count");
            Collect(screen =>
                {
                    var session = Velviza.FRS.Base.CollectData.CommonCollectionData.Instance;
                    var tabs = Find<Resco.Controls.CommonControls.TabControl>(screen);
                    tabs.SelectedIndex = 3;
                    var selector = Find<Velviza.FRS.Mobile.Controls.PlotNavigationSelector>(screen);
                    var details = Find<DetailView>(selector);
                    // The navigation-type button opens the pattern choice and btnSequential picks
                    // Sequential before the start plot and observer count are set.
                    Tap(Find<ImageButton>(selector, b => b.Name == "btnNavigationType"));
                    Tap(Find<ImageButton>(selector, b => b.Name == "btnSequential"));
                    ((ItemNumeric)details.Items["Range"]).NumericValue = 3;
                    ((ItemNumeric)details.Items["Row"]).NumericValue = 2;
                    ((ItemNumeric)details.Items["Observers"]).NumericValue = 1;
                    var toolbar = Find<ToolbarControl>(screen, t => t.Name == "bottomToolbar");
                    Assert.True(toolbar.Items[2].Visible);
                    // Item 2 applies the path: the plot moves to its start, 3,2, and Right then
                    // steps along it to 4,2.
                    TapItem(toolbar, 2);

                    Assert.Equal("3,2", session.CurrentPlotPosition.ToString());
                    Assert.Equal(NavigationPattern.Sequential, session.CurrentPlotNavigationData.Type);
                    tabs.SelectedIndex = 1;
                    Press(screen, Keys.Right);
                    Assert.Equal("4,2", session.CurrentPlotPosition.ToString());
                    TapItem(toolbar, 6);
                });
            Assert.Empty(_messages);
        }

        [Fact]
        public void TheTraitOrderOfTheFormIsChangedAndKept()
        {
            AddTemplate("Spring", "Count", "Weight");
            Collect(screen =>
                {
                    var session = Velviza.FRS.Base.CollectData.CommonCollectionData.Instance;
                    var tabs = Find<Resco.Controls.CommonControls.TabControl>(screen);
                    tabs.SelectedIndex = 3;
                    tabs.SelectedIndex = 1;
                    var traits = Find<AdvancedList>(Find<Velviza.FRS.Mobile.Controls.FormView>(screen), l => l.Name == "_traitList");
                    Row row = traits.DataRows[0];
                    // The down arrow's column is found by cell name in row 0's template, and its
                    // centre is tapped to move Count below Weight.
                    int arrow = row.Template.CellTemplates.Cast<Cell>().ToList().FindIndex(c => c.Name == "DownArrow");
                    Rectangle r = traits.GetCellBounds(row, arrow);
                    Tap(traits, new Point(r.X + r.Width / 2, r.Y + r.Height / 2));

                    Assert.Equal(new[] { "Weight", "Count" }, Values(traits, 0));
                    // The new order is stored in the template itself, read back by the template id
                    // of the session's first trait.
                    Assert.Equal(new[] { "Weight", "Count" }, FrsDatabase.Instance.Map.GetAllTraitsInTemplateAsList(session.CurrentTemplateTraitList[0].TemplateId).Select(t => t.Name));
                    TapItem(Find<ToolbarControl>(screen, t => t.Name == "bottomToolbar"), 6);
                });
        }

        [Fact]
        public void SubMapsAreAddedWithoutDuplicatesAndSelected()
        {
            AddTemplate("Spring", "Count");
            Collect(screen =>
                {
                    var tabs = Find<Resco.Controls.CommonControls.TabControl>(screen);
                    tabs.SelectedIndex = 3;
                    var details = Find<DetailView>(Find<Velviza.FRS.Mobile.Controls.PlotNavigationSelector>(screen));
                    // Clicking the SubMap item's control opens SubMapListScreen; the name list
                    // below adds "North" twice.
                    RunWhenShown<SubMapListScreen>(() => Click(details.Items["SubMap"].Control), subMaps =>
                        {
                            var list = Find<AdvancedList>(subMaps);
                            foreach (string name in new[] { "South", "North", "North" })
                            {
                                RunWhenShown<SubMapEditScreen>(() => TapCell(list, -1, 3), edit =>
                                    {
                                        var page = Find<DetailView>(edit);
                                        // A new sub-map starts with the NewSubMapName text as its
                                        // name.
                                        Assert.Equal(FrsMobile.GetResourceString("NewSubMapName"), page.Items["SubMapName"].Text);
                                        page.Items["SubMapName"].Text = name;
                                        ((ItemNumeric)page.Items["EndRange"]).NumericValue = 2;
                                        ((ItemNumeric)page.Items["EndRow"]).NumericValue = 3;
                                        var toolbar = Find<ToolbarControl>(edit, t => t.Name == "toolbar");
                                        // Item 0 saves. The second "North" is refused with
                                        // SubMapDuplicateMessage and leaves the edit screen open,
                                        // so item 4 closes it.
                                        TapItem(toolbar, 0);
                                        if (edit.Visible)
                                        {
                                            TapItem(toolbar, 4);
                                        }
                                    });
                            }
                            Assert.Equal(new[] { FrsMobile.GetResourceString("SubMapDuplicateMessage") }, _messages);
                            // The list is sorted A to Z, so "North" comes before "South" although
                            // "South" was added first; the drawn text and the header's sort label
                            // agree.
                            Assert.Equal(new[] { "North", "South" }, Names(list));
                            Assert.Equal(new[] { "North", "South" }, list.DataRows.Cast<Row>().Select(r => (string)typeof(TextCell).GetMethod("GetText", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(r.Template.CellTemplates[0], new object[] { r })));
                            Assert.Equal(FrsMobile.GetResourceString("SortTextAToZ"), list.Templates[list.HeaderRow.TemplateIndex].CellTemplates["CurrentSortText"].CellSource.ConstantData);
                            // Row 0, "North", is selected and toolbar item 0 takes it back to the
                            // selector's SubMap item.
                            TapCell(list, 0, 0);
                            TapItem(Find<ToolbarControl>(subMaps, t => t.Name == "toolbar"), 0);
                        });
                    Assert.Equal("North", details.Items["SubMap"].Text);
                    TapItem(Find<ToolbarControl>(screen, t => t.Name == "bottomToolbar"), 6);
                });
        }

        [Fact]
        public void ValuesAreEditedInTheListAndOverwritingAsksFirst()
        {
            AddTemplate("Spring", "Count", "Weight");
            Collect(screen =>
                {
                    var tabs = Find<Resco.Controls.CommonControls.TabControl>(screen);
                    tabs.SelectedIndex = 3;
                    // Tab 2 is the list grid, whose active row is the current plot.
                    tabs.SelectedIndex = 2;
                    var grid = Find<Resco.Controls.SmartGrid.SmartGrid>(screen);
                    int plot = grid.ActiveRowIndex;
                    // Enter commits 73 to column 2, the Count column, and moves the active column
                    // to 3; the commit can land later, hence WaitFor.
                    Type(grid.EditingTextBox, "73");
                    TabHelper.PressEnterKey();
                    Assert.True(WaitFor(() => "73".Equals(grid.Cells[plot, 2].Data)));
                    Assert.Equal(3, grid.ActiveColumnIndex);

                    grid.ActiveColumnIndex = 2;
                    Assert.Null(grid.Cells[plot, 3].Style);
                    // The columns rebuilt, as the List tab rebuilds them after a new trait order.
                    var session = Velviza.FRS.Base.CollectData.CommonCollectionData.Instance;
                    // Rebuilds the columns the way the List tab does after a change in trait
                    // order, so the overwrite below runs on freshly built columns.
                    Find<Velviza.FRS.Mobile.Controls.ListView>(screen).LoadListViewColumns(session.CurrentTemplateTraitList, session.IdentifierList, false);
                    // Typing over the stored 73 asks OverwriteDataQuestion from the base
                    // resources; the queued Yes lets 5 replace it.
                    _answers.Enqueue(DialogResult.Yes);
                    Type(grid, "5");
                    Assert.Equal(FrsBase.GetResourceString("OverwriteDataQuestion"), _messages.Single());
                    TabHelper.PressEnterKey();
                    Assert.True(WaitFor(() => grid.ActiveColumnIndex == 3));
                    Assert.Equal("5", grid.Cells[plot, 2].Data);
                    TapItem(Find<ToolbarControl>(screen, t => t.Name == "bottomToolbar"), 6);
                });
            string[] backup = File.ReadAllLines(Directory.GetFiles(_exports, "*.csv").Single());
            // Each commit adds a backup line, and their last fields are 73 and then 5.
            Assert.Equal(new[] { ",73", ",5" }, backup.Skip(1).Select(line => line.Substring(line.LastIndexOf(','))));
        }

        internal static void Type(Control box, string text)
        {
            // OnKeyPress only runs the handlers, so a printable key that is not marked Handled is
            // inserted as SelectedText, the way typed text would be; control keys such as '\r'
            // reach only the handler. A printable key that goes through needs a TextBox, so a
            // DateTimePicker is only sent "\r".
            foreach (char c in text)
            {
                var args = new KeyPressEventArgs(c);
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { args });
                if (!args.Handled && c >= ' ')
                {
                    ((TextBox)box).SelectedText = c.ToString();
                }
                // Pumping after every key lets work the handlers have posted run before the next
                // key arrives.
                Application.DoEvents();
            }
        }

        internal static void Press(Control control, Keys key)
        {
            // Raises the key through the protected OnKeyDown with no modifiers, then pumps
            // messages so the move is done before the caller asserts.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new KeyEventArgs(key) });
            Application.DoEvents();
        }

        /// <summary>Goes from the main menu's Collect through the settings screen's Collect and drives the data screen.</summary>
        internal static void Collect(Action<CollectDataScreen> drive)
        {
            // Main menu Collect opens the settings screen, whose toolbar item 0 opens the data
            // screen handed to drive; settings are closed once drive returns.
            var menu = Show(new MainMenuScreen());
            RunWhenShown<CollectDataSettingsScreen>(() => Tap(Find<ImageButton>(menu, b => b.Name == "imageButtonCollect")), settings =>
                {
                    RunWhenShown(() => TapItem(Find<ToolbarControl>(settings, t => t.Name == "toolbar"), 0), drive);
                    settings.Close();
                });
        }

        internal static List<string> Values(AdvancedList list, int column)
        {
            // One string per data row from the given column; Convert.ToString turns a null cell
            // into "", which the asserts on empty values rely on.
            return list.DataRows.Cast<Row>().Select(r => Convert.ToString(r[column])).ToList();
        }

        internal static void Shot(Control control, string name)
        {
            // Refreshes and pumps so the control is painted before the import command captures the
            // root window to a PNG named after name; the wait holds the test until the capture is
            // done.
            control.Refresh();
            Application.DoEvents();
            Process.Start("import", "-window root /tmp/shots/" + name + ".png").WaitForExit();
        }

        /// <summary>A template of traits of type integer, decimal, date and text, in that order, is made the current one.</summary>
        internal static void AddTemplate(string name, params string[] traits)
        {
            // The template is read back by name to get its id. Trait i takes types[i], so a
            // template can have at most four traits, and the trait id is looked up by name with
            // Single, so trait names must be unique. SortOrder counts from 1 and sets the form
            // order.
            var system = FrsDatabase.Instance.System;
            system.AddMasterTemplatesRecord(new MasterTemplates { Name = name, Description = name });
            MasterTemplates template = system.ReadMasterTemplateByName(name);
            var types = new[] { Trait.TraitType.Integer, Trait.TraitType.Float, Trait.TraitType.Date, Trait.TraitType.Text };
            for (int i = 0; i < traits.Length; i++)
            {
                system.AddTraitRecord(new Trait { Name = traits[i], Type = types[i], Length = 5, Precision = 1, DataSource = Trait.TraitDataSource.Keyboard });
                int id = system.GetMasterTraitRecordsAsList().Single(t => t.Name == traits[i]).TraitId;
                system.AddTemplateDetailsRecord(new TemplateDetails { TemplateId = template.TemplateId, TraitId = id, SortOrder = i + 1 });
            }
        }
    }
}
