/*
 * Drives FRS Mobile's screens the way a user taps them and checks what ends up in the settings,
 * the map files, the system database and the export folders. Each test gets a fresh setup from the
 * MobileScreens constructor: a new config folder, a settings file that points the maps, exports
 * and backup folders at new temp folders, and a freshly initialized FrsBase. A Windows Forms timer
 * answers each message box as it appears and records its text. Tests that expect a box to be
 * answered other than OK queue that answer before the tap that raises it. A test either shows a
 * screen with Show or, when another screen opens from a tap, drives it inside RunWhenShown. The
 * assertions after that block run once the call has returned.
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
using AdvancedTree = Resco.Controls.AdvancedTree.AdvancedTree;
using Resco.Controls.CommonControls;
using Resco.Controls.DetailView;
using Resco.Controls.OutlookControls;
using Velviza.Activation;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Mobile.Forms;
using Velviza.FRS.Base;
using Velviza.FRS.Mobile;
using Velviza.FRS.Mobile.Forms;
using Xunit;
using static Velviza.Tests.Screens;

namespace Velviza.Tests.Mobile
{
    /// <summary>
    /// FRS Mobile started afresh (FrsBase.Initialize) for each test in its own settings, maps and exports
    /// folders, as SystemData, FrsDatabase and the log are process-wide; its message boxes are answered as
    /// they appear (with the queued answers, else OK) and their texts kept.
    /// </summary>
    public abstract class MobileScreens : IDisposable
    {
        /// <summary>
        /// Holds the text of every message box the timer has answered, in the order they appeared.
        /// Tests check it with Single, Last or a full sequence, so any extra box shows up as a
        /// failure.
        /// </summary>
        internal readonly List<string> _messages = new List<string>();
        /// <summary>
        /// A Windows Forms timer raises Tick through the message loop of the thread that created
        /// it. A modal message box runs such a loop, so the timer can still answer the box while
        /// the code that opened it is blocked.
        /// </summary>
        private readonly System.Windows.Forms.Timer _answerer = new System.Windows.Forms.Timer { Interval = 50 };
        /// <summary>
        /// Each answered box takes one queued answer, and OK is used once the queue is empty. For
        /// example, enqueuing No and then Yes answers the first two prompts in that order.
        /// </summary>
        internal readonly Queue<DialogResult> _answers = new Queue<DialogResult>();
        protected readonly string _maps;
        protected readonly string _exports;

        /// <summary>
        /// Each test runs this constructor, so every test starts with empty folders, a Test map
        /// created by Initialize and no leftover messages.
        /// </summary>
        protected MobileScreens()
        {
            // XDG_CONFIG_HOME is set before FrsBase starts again so that the settings are read
            // from, and saved to, this new folder.
            string config = MobileTests.NewFolder();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            // Exit closes the databases and settings of whatever ran before. Without it,
            // Initialize would find the previous test's instances still open.
            FrsBase.Exit();
            _maps = MobileTests.NewFolder();
            _exports = MobileTests.NewFolder();
            // The settings file goes under config/Velviza Systems/FRS and must exist before
            // Initialize reads it. Backups share the exports folder, and
            // TraitsExportedToAnotherFolderLeaveTheBackupFolder relies on that.
            string frs = Path.Combine(Path.Combine(config, "Velviza Systems"), "FRS");
            Directory.CreateDirectory(frs);
            File.WriteAllText(Path.Combine(frs, "systemdata.xml"),
                "<SystemData><MapDirectory>" + _maps + "</MapDirectory><ExportDirectory>" + _exports +
                "</ExportDirectory><BackupDirectory>" + _exports + "</BackupDirectory></SystemData>");
            // Initialize connects the system database and creates or opens Test.sdf in the maps
            // folder. StartOpensTheLogsAndTheDefaultTestMap checks both.
            FrsBase.Initialize();
            // AnswerMessageBoxes comes from Screens. It gets the list to record texts in and a
            // function that gives the answer for each box, taking the queued answer first and OK
            // otherwise.
            _answerer.Tick += (s, e) => AnswerMessageBoxes(_messages, () => _answers.Count > 0 ? _answers.Dequeue() : DialogResult.OK);
            _answerer.Start();
        }

        public void Dispose()
        {
            // The timer stops first so that no tick tries to answer boxes while the forms are
            // being torn down.
            _answerer.Stop();
            // ToList takes a copy first, because disposing a form removes it from
            // Application.OpenForms while the loop would still be reading it. Only forms whose
            // type comes from FrsMobile's assembly are disposed.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Assembly == typeof(FrsMobile).Assembly).ToList())
            {
                form.Dispose();
            }
            // Exit closes the databases and the settings instance so the next test's constructor
            // starts from nothing open.
            FrsBase.Exit();
        }

    }

    /// <summary>
    /// FRS Mobile's jobs, each driven through its real screen: the screen is shown full screen as on
    /// Windows CE (its Resize loads the layout templates) and tapped; message boxes are answered as
    /// they appear. SystemData, FrsDatabase and the log are process-wide, so every test starts FRS
    /// Mobile afresh (MobileScreens).
    /// </summary>
    [Collection("Database")]
    public class MobileTests : MobileScreens
    {
        [Fact]
        public void StartOpensTheLogsAndTheDefaultTestMap()
        {
            // The splash screen must load its picture. The other checks cover what Initialize
            // already set up: the default map file, both database connections and a non-empty
            // registration code.
            var splash = Show(new SplashScreen());

            Assert.NotNull(Find<PictureBox>(splash).Image);
            Assert.True(File.Exists(Path.Combine(_maps, "Test.sdf")));
            Assert.True(FrsDatabase.Instance.System.IsConnected);
            Assert.True(FrsDatabase.Instance.Map.IsConnected);
            Assert.True(ProductActivation.GetRegistrationCodeForFrsMobile().Length > 0);
        }

        [Fact]
        public void DemoLeadsOnWithoutActivating()
        {
            // A registration number is stored first so the test can see that choosing demo clears
            // it to an empty string.
            SystemData.Instance.NoteTakingRegistrationNumber = "FMB0-0000-0000-0000";
            var screen = Show(new ActivationScreen());
            // The registration field must show the code that ProductActivation computes for this
            // installation.
            Assert.Equal(ProductActivation.GetRegistrationCodeForFrsMobile(), Find<DetailView>(screen).Items["txtRegistrationNumber"].Text);
            // Toolbar item 2 chooses demo. It must show exactly one message, close the screen with
            // OK and leave the product not activated.
            TapItem(Find<ToolbarControl>(screen), 2);

            Assert.Equal(FrsMobile.GetResourceString("EnteringDemoModeMessage"), _messages.Single());
            Assert.Equal(DialogResult.OK, screen.DialogResult);
            Assert.Equal(string.Empty, SystemData.Instance.NoteTakingRegistrationNumber);
            Assert.False(ProductActivation.IsFrsMobileActivated(ProductActivation.GetRegistrationCodeForFrsMobile(), SystemData.Instance.NoteTakingActivationCode));
        }

        [Fact]
        public void ExitClosesTheMainMenuAndTheDatabases()
        {
            var menu = Show(new MainMenuScreen());
            // The Exit button only hides the menu. FrsBase.Exit is called here to check that
            // exiting leaves neither the database nor the settings instance active.
            Tap(Find<ImageButton>(menu, b => b.Name == "imageButtonExit"));
            Assert.False(menu.Visible);

            FrsBase.Exit();
            Assert.False(FrsDatabase.IsInstanceActive);
            Assert.False(SystemData.IsInstanceActive);
        }

        [Fact]
        public void AWrongUnlockCodeIsRefused()
        {
            var screen = Show(new ActivationScreen());
            var details = Find<DetailView>(screen);
            // A numeric serial number with an unlock code that does not match it is refused with
            // one message. The screen stays open and no activation code is saved.
            details.Items["txtSerialNumber"].Text = "12345";
            details.Items["txtUnlockCode"].Text = "ABCD-EFGH";
            TapItem(Find<ToolbarControl>(screen), 0);

            Assert.Equal(FrsMobile.GetResourceString("UnlockCodeInvalidMessage"), _messages.Single());
            Assert.True(screen.Visible);
            Assert.Equal(string.Empty, SystemData.Instance.NoteTakingActivationCode);

            // A serial number that is not a number gets its own message. Last is used because the
            // first refusal is still in the list.
            details.Items["txtSerialNumber"].Text = "no number";
            TapItem(Find<ToolbarControl>(screen), 0);
            Assert.Equal(FrsMobile.GetResourceString("InvalidSerialNumber"), _messages.Last());
        }

        [Fact]
        public void MapsAreListedFromTheMapsFolderAndSortedFourWays()
        {
            // A copy of the default map gives a second map, so the list has two names and its
            // order can be seen.
            File.Copy(Path.Combine(_maps, "Test.sdf"), Path.Combine(_maps, "Alpha.sdf"));
            var screen = Show(new MapsScreen());
            var list = Find<AdvancedList>(screen);
            // The first check sorts the names itself, so it passes whichever sort order the screen
            // starts in.
            Assert.Equal(new[] { "Alpha", "Test" }, Names(list).OrderBy(n => n));

            var orders = new List<string>();
            // Four taps on header cell 1 step the sort through four orders. Only the A to Z and Z
            // to A orders have their row order checked: Alpha, Test and then Test, Alpha.
            for (int i = 0; i < 4; i++)
            {
                orders.Add(SortText(list));
                if (orders.Last() == FrsBase.GetResourceString("AToZSort"))
                {
                    Assert.Equal(new[] { "Alpha", "Test" }, Names(list));
                }
                if (orders.Last() == FrsBase.GetResourceString("ZToASort"))
                {
                    Assert.Equal(new[] { "Test", "Alpha" }, Names(list));
                }
                TapCell(list, -1, 1);
            }
            // Four distinct labels, with the label after the fourth tap equal to the first one,
            // show the sort cycles back after four taps.
            Assert.Equal(4, orders.Distinct().Count());
            Assert.Equal(orders[0], SortText(list));
        }

        [Fact]
        public void AMapIsDeletedOnlyOnceConfirmed()
        {
            File.Copy(Path.Combine(_maps, "Test.sdf"), Path.Combine(_maps, "Alpha.sdf"));
            var screen = Show(new MapsScreen());
            var list = Find<AdvancedList>(screen);
            int row = Names(list).IndexOf("Alpha");
            // Tapping cell 0 opens the row, which the delete cell in column 6 then acts on.
            TapCell(list, row, 0);

            // A No answer to the confirmation must leave the file in place. The Yes answer queued
            // next lets the second tap delete it, and both prompts are recorded.
            _answers.Enqueue(DialogResult.No);
            TapCell(list, row, 6);
            Assert.True(File.Exists(Path.Combine(_maps, "Alpha.sdf")));

            _answers.Enqueue(DialogResult.Yes);
            TapCell(list, row, 6);
            Assert.Equal(new[] { FrsMobile.GetResourceString("DeleteMapConfirmationPrompt"), FrsMobile.GetResourceString("DeleteMapConfirmationPrompt") }, _messages);
            Assert.False(File.Exists(Path.Combine(_maps, "Alpha.sdf")));
            Assert.Equal(new[] { "Test" }, Names(list));
        }

        [Fact]
        public void TraitsAndTemplatesAreListedAndSorted()
        {
            // Traits are added straight to the system database, so the screen must list them from
            // the database when it loads.
            AddTrait("Yield");
            AddTrait("Height");
            FrsDatabase.Instance.System.AddMasterTemplatesRecord(new MasterTemplates { Name = "Spring", Description = "spring notes" });
            var screen = Show(new TraitsAndTemplatesScreen());
            var traits = Find<AdvancedList>(screen, l => l.Name == "_traitsList");
            var header = Find<ToolbarControl>(screen, t => t.Name == "listHeader");
            // The traits list starts sorted A to Z, so Height comes before Yield even though Yield
            // was added first.
            Assert.Equal(new[] { "Height", "Yield" }, Names(traits));

            // Header item 0 flips the order to Z to A, and header item 1 then shows the label for
            // that order.
            TapItem(header, 0);
            Assert.Equal(new[] { "Yield", "Height" }, Names(traits));
            Assert.Equal(FrsBase.GetResourceString("ZToASort"), header.Items[1].Text);

            // Toolbar item 0 switches to templates. The list and header item 2 change to match.
            TapItem(Find<ToolbarControl>(screen, t => t.Name == "toolbar"), 0);
            Assert.Equal(new[] { "Spring" }, Names(Find<AdvancedList>(screen, l => l.Name == "_templatesList")));
            Assert.Equal(FrsMobile.GetResourceString("TemplatesLabel"), header.Items[2].Text);
        }

        [Fact]
        public void ATraitIsAddedAndADuplicateNameRefused()
        {
            AddTrait("Yield");
            var screen = Show(new TraitsAndTemplatesScreen());
            var header = Find<ToolbarControl>(screen, t => t.Name == "listHeader");
            // Header item 3 opens the add-trait screen. The checks inside the block run while that
            // screen is still open.
            RunWhenShown<AddEditTraitScreen>(() => TapItem(header, 3), trait =>
                {
                    var details = Find<DetailView>(trait);
                    // A name that already exists is refused with one message and the screen stays
                    // open. Only then is a new name tried.
                    details.Items["_txtTraitName"].Text = "Yield";
                    TapItem(Find<ToolbarControl>(trait), 0);
                    Assert.Equal(FrsMobile.GetResourceString("AddEditTraitDuplicateTraitName"), _messages.Single());
                    Assert.True(trait.Visible);

                    details.Items["_txtTraitName"].Text = "Height";
                    details.Items["_txtDescription"].Text = "plant height";
                    TapItem(Find<ToolbarControl>(trait), 0);
                });

            // Single requires exactly one Height trait, so a failed first save that still wrote a
            // record would fail here.
            Trait added = FrsDatabase.Instance.System.GetMasterTraitRecordsAsList().Single(t => t.Name == "Height");
            Assert.Equal("plant height", added.Description);
            Assert.Contains("Height", Names(Find<AdvancedList>(screen, l => l.Name == "_traitsList")));
        }

        [Fact]
        public void ATraitIsEdited()
        {
            AddTrait("Yield");
            var screen = Show(new TraitsAndTemplatesScreen());
            var traits = Find<AdvancedList>(screen, l => l.Name == "_traitsList");
            // The row is opened with cell 0 before cell 3 opens the editor for it.
            TapCell(traits, 0, 0);
            RunWhenShown<AddEditTraitScreen>(() => TapCell(traits, 0, 3), trait =>
                {
                    Assert.Equal("Yield", Find<DetailView>(trait).Items["_txtTraitName"].Text);
                    Find<DetailView>(trait).Items["_txtDescription"].Text = "grain weight";
                    TapItem(Find<ToolbarControl>(trait), 0);
                });

            // Only one trait exists, so Single confirms that the edit changed it instead of adding
            // a second record.
            Assert.Equal("grain weight", FrsDatabase.Instance.System.GetMasterTraitRecordsAsList().Single().Description);
        }

        [Fact]
        public void ATraitIsDeletedOnceConfirmed()
        {
            AddTrait("Yield");
            AddTrait("Height");
            var screen = Show(new TraitsAndTemplatesScreen());
            var traits = Find<AdvancedList>(screen, l => l.Name == "_traitsList");
            // The list is sorted A to Z, so row 0 is Height. Deleting it must leave only Yield,
            // both in the database and on screen.
            TapCell(traits, 0, 0);
            _answers.Enqueue(DialogResult.Yes);
            TapCell(traits, 0, 4);

            Assert.Equal(FrsMobile.GetResourceString("DeleteTraitConfirmationPrompt"), _messages.Single());
            Assert.Equal(new[] { "Yield" }, FrsDatabase.Instance.System.GetMasterTraitRecordsAsList().Select(t => t.Name));
            Assert.Equal(new[] { "Yield" }, Names(traits));
        }

        [Fact]
        public void AMapIsCreatedWithItsDimensionsAndAnEmptyNameRefused()
        {
            var screen = Show(new MapsScreen());
            var list = Find<AdvancedList>(screen);
            // Header cell 3 opens a blank map screen. Toolbar item 2 moves to the next page and
            // item 4 saves.
            RunWhenShown<AddEditMapScreen>(() => TapCell(list, -1, 3), edit =>
                {
                    var page = Find<DetailView>(edit);
                    var toolbar = Find<ToolbarControl>(edit, t => t.Name == "toolbar");
                    // With an empty name, moving to the next page is refused with one message and
                    // the page stays at 0.
                    TapItem(toolbar, 2);
                    Assert.Equal(FrsMobile.GetResourceString("NameNotEmpty"), _messages.Single());
                    Assert.Equal(0, page.CurrentPageIndex);

                    // TEST is refused as already existing while Test.sdf is present, so the name
                    // check ignores case, and no TEST.sdf is written.
                    page.Items["MapName"].Text = "TEST";
                    page.Items["Description"].Text = "wheat 2026";
                    ((ItemNumeric)page.Items["RangesDeep"]).NumericValue = 4;
                    ((ItemNumeric)page.Items["RowsWide"]).NumericValue = 3;
                    ((ItemNumeric)page.Items["RangeIncrement"]).NumericValue = 2;
                    ((ItemNumeric)page.Items["StartingRow"]).NumericValue = 5;
                    TapItem(toolbar, 2);
                    TapItem(toolbar, 2);
                    TapItem(toolbar, 4);
                    Assert.Equal(FrsMobile.GetResourceString("MapNameAlreadyExistsErrorMessage"), _messages.Last());
                    Assert.False(File.Exists(Path.Combine(_maps, "TEST.sdf")));

                    // The name field drops the colon, so Tri:al becomes Trial, which is then saved
                    // as Trial.sdf.
                    page.Items["MapName"].Text = "Tri:al";
                    Assert.Equal("Trial", page.Items["MapName"].Text);
                    TapItem(toolbar, 2);
                    TapItem(toolbar, 2);
                    TapItem(toolbar, 4);
                    Assert.False(edit.Visible);
                });

            // The values typed on the pages must be stored as given: 4 ranges, 3 rows, range
            // increment 2 and starting row 5.
            Map map = ReadMap(Path.Combine(_maps, "Trial.sdf"));
            Assert.Equal("wheat 2026", map.Description);
            Assert.Equal(4, map.MapSize.RangesDeep);
            Assert.Equal(3, map.MapSize.RowsWide);
            Assert.Equal(2, map.RangeIncrement);
            Assert.Equal(5, map.StartPlotPosition.Row);
            Assert.Contains("Trial", Names(list));
        }

        [Fact]
        public void AGridMapIsSavedFromItsPlotIdPage()
        {
            var screen = Show(new MapsScreen());
            RunWhenShown<AddEditMapScreen>(() => TapCell(Find<AdvancedList>(screen), -1, 3), edit =>
                {
                    var page = Find<DetailView>(edit);
                    var toolbar = Find<ToolbarControl>(edit, t => t.Name == "toolbar");
                    page.Items["MapName"].Text = "Plots";
                    ((ItemComboBox)page.Items["MapType"]).SelectedIndex = 1;
                    TapItem(toolbar, 2);
                    ((ItemNumeric)page.Items["StdRangesDeep"]).NumericValue = 5;
                    ((ItemNumeric)page.Items["StdRowsWide"]).NumericValue = 4;
                    // The Grid rows note covers the next field: a tap that hides it leaves the focus in the field.
                    Click(page.Items["StdRowsWide"].Control);
                    // StartingPlotId has the focus before the note is tapped, so the check after
                    // the tap shows the focus stayed there.
                    page.Items["StartingPlotId"].SetFocus();
                    var note = Find<Resco.Controls.OutlookControls.ToolTip>(edit);
                    // WndProc is protected, so reflection delivers 0x201 and 0x202 straight to the
                    // note's window, with wParam 1 marking the left button as held.
                    foreach (int message in new[] { 0x201, 0x202 })
                    {
                        // The tap as the window gets it: left button down, then up.
                        typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(note, new object[] { Message.Create(note.Handle, message, (IntPtr)1, IntPtr.Zero) });
                    }
                    // The tap must hide the note and leave StartingPlotId focused, so typing goes
                    // on in that field.
                    Assert.False(note.Visible);
                    Assert.True(page.Items["StartingPlotId"].Control.ContainsFocus);
                    ((ItemNumeric)page.Items["StartingPlotId"]).NumericValue = 101;
                    TapItem(toolbar, 4);
                    Assert.False(edit.Visible);
                });

            Map map = ReadMap(Path.Combine(_maps, "Plots.sdf"));
            Assert.Equal(Map.MapType.Grid, map.Type);
            // The 4 entered in StdRowsWide is stored as 8 rows for the grid map, while the 5
            // ranges are kept as entered.
            Assert.Equal("5x8", map.MapSize.RangesDeep + "x" + map.MapSize.RowsWide);
            Assert.Equal(101, map.StartingPlotIdentifier);

            // Saved again from its edit screen, it keeps the rows it has.
            var list = Find<AdvancedList>(screen);
            int row = Names(list).IndexOf("Plots");
            TapCell(list, row, 0);
            // Cell 4 of the opened row edits the map. Saving again without changes must keep 8
            // rows rather than recompute them from the stored value.
            RunWhenShown<AddEditMapScreen>(() => TapCell(list, row, 4), edit =>
                {
                    var toolbar = Find<ToolbarControl>(edit, t => t.Name == "toolbar");
                    TapItem(toolbar, 2);
                    TapItem(toolbar, 2);
                    TapItem(toolbar, 4);
                    Assert.False(edit.Visible);
                });
            Assert.Equal(8, ReadMap(Path.Combine(_maps, "Plots.sdf")).MapSize.RowsWide);
        }

        [Fact]
        public void AMapIsRenamedAndItsSizeLockedOnceItHasData()
        {
            // CreateTrialMap leaves the map database disconnected, so the file is opened here with
            // a plain SQL Server CE connection.
            string trial = CreateTrialMap();
            using (var connection = new System.Data.SqlServerCe.SqlCeConnection("Data Source=" + trial))
            {
                connection.Open();
                // One trait value (plot 1, sub-plot 0, trait 1, value 7) is enough for the map to
                // count as having data.
                var insert = new System.Data.SqlServerCe.SqlCeCommand("INSERT INTO TraitData (PlotId, SubPlotId, TraitId, IntValue) VALUES (@plot, 0, 1, @value)", connection);
                insert.Parameters.AddWithValue("@plot", 1);
                insert.Parameters.AddWithValue("@value", 7);
                insert.ExecuteNonQuery();
            }
            int row;
            AdvancedList list = ShowMapsAndOpenRow("Trial", out row);
            RunWhenShown<AddEditMapScreen>(() => TapCell(list, row, 4), edit =>
                {
                    var page = Find<DetailView>(edit);
                    Assert.Equal("Trial", page.Items["MapName"].Text);
                    // Once a map has data, its size fields are disabled. Only the name can still
                    // change.
                    Assert.False(page.Items["RangesDeep"].Enabled);
                    Assert.False(page.Items["RowsWide"].Enabled);
                    page.Items["MapName"].Text = "Renamed";
                    var toolbar = Find<ToolbarControl>(edit, t => t.Name == "toolbar");
                    TapItem(toolbar, 2);
                    TapItem(toolbar, 2);
                    TapItem(toolbar, 4);
                    Assert.False(edit.Visible);
                });

            Assert.Empty(_messages);
            // Renaming moves the file: Trial.sdf is gone and Renamed.sdf holds the new name, with
            // no message shown.
            Assert.False(File.Exists(trial));
            Assert.Equal("Renamed", ReadMap(Path.Combine(_maps, "Renamed.sdf")).Name);
            Assert.Equal(new[] { "Renamed", "Test" }, Names(list).OrderBy(n => n));
        }

        [Fact]
        public void AMapWhoseFileIsGoneIsNotOpenedForEdit()
        {
            string trial = CreateTrialMap();
            int row;
            AdvancedList list = ShowMapsAndOpenRow("Trial", out row);
            // The file is deleted after its row is opened, so the edit tap finds the listed map
            // without its file.
            File.Delete(trial);

            TapCell(list, row, 4);

            // Instead of opening the editor, one not-found message appears and the maps screen
            // stays visible.
            Assert.Equal(FrsMobile.GetResourceString("DatabaseFileNotFoundErrorMessage"), _messages.Single());
            Assert.True(list.FindForm().Visible);
        }

        [Fact]
        public void AMapIsNotRenamedOntoAnotherMapsFile()
        {
            string trial = CreateTrialMap();
            int row;
            AdvancedList list = ShowMapsAndOpenRow("Trial", out row);
            RunWhenShown<AddEditMapScreen>(() => TapCell(list, row, 4), edit =>
                {
                    // Renaming to the default map's name must be refused with one message. The
                    // test closes the editor itself.
                    Find<DetailView>(edit).Items["MapName"].Text = "Test";
                    var toolbar = Find<ToolbarControl>(edit, t => t.Name == "toolbar");
                    TapItem(toolbar, 2);
                    TapItem(toolbar, 2);
                    TapItem(toolbar, 4);
                    Assert.Equal(FrsMobile.GetResourceString("MapNameAlreadyExistsErrorMessage"), _messages.Single());
                    Assert.True(edit.Visible);
                    edit.Close();
                });

            // Both maps keep their names and files after the refused rename.
            Assert.Equal("Trial", ReadMap(trial).Name);
            Assert.Equal("Test", ReadMap(Path.Combine(_maps, "Test.sdf")).Name);
        }

        [Fact]
        public void ATemplateIsMadeOfTickedTraitsInTheirOrderWithATraitAddedInline()
        {
            AddTrait("Yield");
            AddTrait("Height");
            var screen = Show(new TraitsAndTemplatesScreen());
            TapItem(Find<ToolbarControl>(screen, t => t.Name == "toolbar"), 0);
            // Toolbar item 0 switches to templates first, so header item 3 opens the add-template
            // screen.
            RunWhenShown<AddEditTemplateScreen>(() => TapItem(Find<ToolbarControl>(screen, t => t.Name == "listHeader"), 3), edit =>
                {
                    var toolbar = Find<ToolbarControl>(edit, t => t.Name == "toolbar");
                    var traits = Find<AdvancedList>(edit);
                    Find<DetailView>(edit).Items["_txtTemplateName"].Text = "Spring";
                    TapItem(toolbar, 2);
                    // Header cell 3 of the trait list adds a trait from inside the template
                    // screen. Protein then appears in alphabetical order among the existing
                    // traits.
                    RunWhenShown<AddEditTraitScreen>(() => TapCell(traits, -1, 3), trait =>
                        {
                            Find<DetailView>(trait).Items["_txtTraitName"].Text = "Protein";
                            TapItem(Find<ToolbarControl>(trait), 0);
                        });
                    Assert.Equal(new[] { "Height", "Protein", "Yield" }, Names(traits));
                    // Rows 0 and 2 are Height and Yield. Only these ticked traits carry over to
                    // the next page, still in list order.
                    TapCell(traits, 0, 0);
                    TapCell(traits, 2, 0);
                    TapItem(toolbar, 2);
                    Assert.Equal(new[] { "Height", "Yield" }, Names(traits));
                    // Tapping cell 1 of row 0 changes the order to Yield, Height, and that order
                    // is what gets saved.
                    TapCell(traits, 0, 1);
                    Assert.Equal(new[] { "Yield", "Height" }, Names(traits));
                    TapItem(toolbar, 4);
                });

            MasterTemplates spring = FrsDatabase.Instance.System.ReadMasterTemplateByName("Spring");
            // The template's traits come back in the order that was saved, not sorted by name.
            Assert.Equal(new[] { "Yield", "Height" }, FrsDatabase.Instance.System.GetAllTraitsInTemplateAsList(spring.TemplateId).Select(t => t.Name));
            // The trait added inline is saved as a master trait, even though it was not ticked for
            // the template.
            Assert.Contains("Protein", FrsDatabase.Instance.System.GetMasterTraitRecordsAsList().Select(t => t.Name));
            Assert.Equal(new[] { "Spring" }, Names(Find<AdvancedList>(screen, l => l.Name == "_templatesList")));
        }

        [Fact]
        public void ATemplateIsEditedAndADuplicateNameRefused()
        {
            AddTrait("Yield");
            // The template is read back by name after it is added, because the detail row needs
            // its TemplateId.
            var spring = new MasterTemplates { Name = "Spring", Description = "spring notes" };
            FrsDatabase.Instance.System.AddMasterTemplatesRecord(spring);
            spring = FrsDatabase.Instance.System.ReadMasterTemplateByName("Spring");
            FrsDatabase.Instance.System.AddTemplateDetailsRecord(new TemplateDetails { TemplateId = spring.TemplateId, TraitId = FrsDatabase.Instance.System.GetMasterTraitRecordsAsList().Single().TraitId, SortOrder = 1 });
            var screen = Show(new TraitsAndTemplatesScreen());
            TapItem(Find<ToolbarControl>(screen, t => t.Name == "toolbar"), 0);
            var templates = Find<AdvancedList>(screen, l => l.Name == "_templatesList");
            TapCell(templates, 0, 0);
            RunWhenShown<AddEditTemplateScreen>(() => TapCell(templates, 0, 2), edit =>
                {
                    Find<DetailView>(edit).Items["_txtDescription"].Text = "late spring";
                    var toolbar = Find<ToolbarControl>(edit, t => t.Name == "toolbar");
                    // The two page taps move through the editor to the save button at item 4. Only
                    // the description changes.
                    TapItem(toolbar, 2);
                    TapItem(toolbar, 2);
                    TapItem(toolbar, 4);
                });
            Assert.Equal("late spring", FrsDatabase.Instance.System.ReadMasterTemplateByName("Spring").Description);

            RunWhenShown<AddEditTemplateScreen>(() => TapItem(Find<ToolbarControl>(screen, t => t.Name == "listHeader"), 3), edit =>
                {
                    var toolbar = Find<ToolbarControl>(edit, t => t.Name == "toolbar");
                    Find<DetailView>(edit).Items["_txtTemplateName"].Text = "Spring";
                    // A new template named Spring, with a trait ticked so it can be saved, must be
                    // refused as a duplicate.
                    TapItem(toolbar, 2);
                    TapCell(Find<AdvancedList>(edit), 0, 0);
                    TapItem(toolbar, 2);
                    TapItem(toolbar, 4);
                    // Single works here because the edit above raised no message.
                    Assert.Equal(FrsMobile.GetResourceString("DuplicateTemplateExists"), _messages.Single());
                    Assert.True(edit.Visible);
                    // Toolbar item 8 leaves the editor, and only the first Spring remains.
                    TapItem(toolbar, 8);
                });
            Assert.Equal(new[] { "Spring" }, FrsBase.GetMasterTemplatesAsList().Select(t => t.Name));
        }

        [Fact]
        public void ATemplateIsDeletedOnceConfirmed()
        {
            FrsDatabase.Instance.System.AddMasterTemplatesRecord(new MasterTemplates { Name = "Spring", Description = "spring notes" });
            var screen = Show(new TraitsAndTemplatesScreen());
            TapItem(Find<ToolbarControl>(screen, t => t.Name == "toolbar"), 0);
            var templates = Find<AdvancedList>(screen, l => l.Name == "_templatesList");
            TapCell(templates, 0, 0);
            // Yes is queued for the confirmation. The template must be gone from both the database
            // and the list rows.
            _answers.Enqueue(DialogResult.Yes);
            TapCell(templates, 0, 3);

            Assert.Equal(FrsMobile.GetResourceString("DeleteTemplateConfirmationPrompt"), _messages.Single());
            Assert.Empty(FrsBase.GetMasterTemplatesAsList());
            Assert.Empty(templates.DataRows);
        }

        [Fact]
        public void PreferencesAreSaved()
        {
            var screen = Show(new PreferencesScreen());
            var details = Find<DetailView>(screen);
            ((ItemComboBox)details.Items["Units"]).SelectedIndex = 1;
            ((ItemComboBox)details.Items["DateFormat"]).SelectedIndex = 1;
            Assert.Equal(FrsMobile.GetResourceString("EnglishLanguageName"), details.Items["Languages"].Text);
            // Clicking the BackupLog field opens the folder dialog. Choosing a folder there fills
            // in the field.
            RunWhenShown<OpenFolderDialog>(() => Click(details.Items["BackupLog"].Control), dialog =>
                {
                    Find<AdvancedTree>(dialog).SelectedNode = OpenFolder(Find<AdvancedTree>(dialog), _maps);
                    TapItem(Find<ToolbarControl>(dialog, t => t.Name == "toolbar"), 0);
                });
            Assert.Equal(_maps, details.Items["BackupLog"].Text);
            TapItem(Find<ToolbarControl>(screen, t => t.Name == "toolbar"), 0);

            Assert.False(screen.Visible);
            // Disposing the settings makes Instance load again, so these checks read what was
            // saved rather than what is held in memory.
            SystemData.DisposeInstance();
            // Index 1 of each list corresponds to meters and month-day-year.
            Assert.Equal(SystemData.Unit.Meter, SystemData.Instance.CurrentUnits);
            Assert.Equal(SystemData.DateFormat.MonthDayYear, SystemData.Instance.CurrentDateFormat);
            Assert.Equal(_maps, SystemData.Instance.BackupDirectory);
        }

        [Fact]
        public void AFolderIsBrowsedToAndCreated()
        {
            var dialog = Show(new OpenFolderDialog());
            var tree = Find<AdvancedTree>(dialog);
            tree.SelectedNode = OpenFolder(tree, _exports);
            // Header item 2 shows a name box. Enter in it creates the folder under the selected
            // node.
            TapItem(Find<ToolbarControl>(dialog, t => t.Name == "treeHeader"), 2);
            var name = Find<TextBox>(dialog, t => t.Visible);
            name.Text = "Backups";
            // OnKeyPress is protected, so reflection delivers the Enter key to the text box.
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(name, new object[] { new KeyPressEventArgs('\r') });
            Assert.True(Directory.Exists(Path.Combine(_exports, "Backups")));

            TapItem(Find<ToolbarControl>(dialog, t => t.Name == "toolbar"), 0);
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            // The newly created folder becomes the dialog's selection, and no message appears.
            Assert.Equal(Path.Combine(_exports, "Backups"), dialog.SelectedDirectoryPath);
            Assert.Empty(_messages);
        }

        /// <summary>Opens the tree down to a folder, as a user taps each folder's plus, and gives its node.</summary>
        private static Resco.Controls.AdvancedTree.Node OpenFolder(AdvancedTree tree, string folder)
        {
            // An empty path leaves the loop without running and returns null.
            Resco.Controls.AdvancedTree.Node node = null;
            // Paths are split on forward slashes. For example, /tmp/a/b opens tmp, then a, then b,
            // each found among the children of the node opened before it.
            foreach (string part in folder.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var level = node == null ? tree.Nodes : node.Nodes;
                // Each node's column 1 holds a path, and the last part of that path is compared
                // with the folder name. Single throws if no node or more than one node matches.
                node = level.Cast<Resco.Controls.AdvancedTree.Node>().Single(n => Path.GetFileName(Convert.ToString(n[1]).Replace('\\', '/')) == part);
                if (!node.Expanded)
                {
                    // Toggle is not public. It expands the node so that its child folders can be
                    // searched on the next pass.
                    typeof(AdvancedTree).GetMethod("Toggle", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { node });
                }
            }
            return node;
        }

        [Fact]
        public void ExportingMapsIsRefusedInDemoAndExportsTheTickedMapsBehindTheCheck()
        {
            var setup = Show(new SetupScreen());
            var options = Find<AdvancedList>(setup);
            // Without activation, row 2 of the setup list shows one refusal and never opens the
            // map export screen.
            TapCell(options, 2, 0);
            Assert.Equal(FrsMobile.GetResourceString("NoActivationNoExport"), _messages.Single());
            Assert.False(Application.OpenForms.OfType<ExportSelectMapsScreen>().Any());

            // ImportTests.ImportTrialMap puts a map named trial in the maps folder. The export
            // screen is then shown directly, because setup refuses it in demo.
            Velviza.Tests.Database.ImportTests.ImportTrialMap(_maps, ",");
            var screen = Show(new ExportSelectMapsScreen());
            var list = Find<AdvancedList>(screen);
            int row = Names(list).IndexOf("trial");
            // Tapping cell 0 ticks the trial map. Toolbar items 2 and 4 move on and then export.
            TapCell(list, row, 0);
            var toolbar = Find<ToolbarControl>(screen, t => t.Name == "_toolbar");
            TapItem(toolbar, 2);
            TapItem(toolbar, 4);

            Assert.Equal(FrsMobile.GetResourceString("ExportSuccessful"), _messages.Last());
            Assert.Equal(3, File.ReadAllLines(Path.Combine(_exports, "trial.csv")).Length);
        }

        [Fact]
        public void TraitsAreExportedToCsvAndAnExistingFileGetsANumber()
        {
            AddTrait("Yield");
            var screen = Show(new ExportTraitsScreen());
            // The folder field starts at the exports folder from the settings.
            Assert.Equal(_exports, Find<DetailView>(screen).Items[0].Text);
            TapItem(Find<ToolbarControl>(screen, t => t.Name == "_toolbar"), 0);
            string[] exported = Directory.GetFiles(_exports, "*.csv");
            Assert.Contains("Yield", File.ReadAllText(exported.Single()));

            // The Yes is queued before the second export. The first box then is the file-exists
            // prompt, and the success message after it gets OK.
            _answers.Enqueue(DialogResult.Yes);
            screen = Show(new ExportTraitsScreen());
            TapItem(Find<ToolbarControl>(screen, t => t.Name == "_toolbar"), 0);
            Assert.Equal(new[] { FrsMobile.GetResourceString("ExportSuccessful"), string.Format(FrsMobile.GetResourceString("FileExistsMessage"), Path.GetFileName(exported[0])), FrsMobile.GetResourceString("ExportSuccessful") }, _messages);
            // With Yes, the second export writes a numbered copy, name(1).csv, next to the first
            // file.
            Assert.True(File.Exists(Path.Combine(_exports, Path.GetFileNameWithoutExtension(exported[0]) + "(1).csv")));
        }

        [Fact]
        public void TraitsExportedToAnotherFolderLeaveTheBackupFolder()
        {
            AddTrait("Yield");
            var screen = Show(new ExportTraitsScreen());
            // Clicking the folder field opens the folder dialog, where the maps folder is picked.
            RunWhenShown<OpenFolderDialog>(() => Click(Find<DetailView>(screen).Items[0].Control), dialog =>
                {
                    Find<AdvancedTree>(dialog).SelectedNode = OpenFolder(Find<AdvancedTree>(dialog), _maps);
                    TapItem(Find<ToolbarControl>(dialog, t => t.Name == "toolbar"), 0);
                });
            TapItem(Find<ToolbarControl>(screen, t => t.Name == "_toolbar"), 0);

            Assert.Single(Directory.GetFiles(_maps, "*.csv"));
            // The chosen folder becomes the export folder in the settings, while the backup folder
            // stays where it was.
            Assert.Equal(_maps, SystemData.Instance.ExportDirectory);
            Assert.Equal(_exports, SystemData.Instance.BackupDirectory);
        }

        [Fact]
        public void AboutShowsTheProductRegistrationAndContacts()
        {
            SystemData.Instance.NoteTakingSerialNumber = "12345";
            var screen = Show(new AboutScreen());
            var details = Find<DetailView>(screen);
            Assert.Equal(FrsMobile.GetResourceString("ApplicationName"), details.Items["ApplicationName"].Text);
            Assert.Equal("12345", details.Items["SerialNumber"].Text);
            Assert.Equal(FrsMobile.GetResourceString("Email"), details.Items["Email"].Text);

            var toolbar = Find<ToolbarControl>(screen, t => t.Name == "toolbar");
            // Toolbar item 2 moves to the second page (index 1), and item 4 closes the screen.
            TapItem(toolbar, 2);
            Assert.Equal(1, details.CurrentPageIndex);
            TapItem(toolbar, 4);
            Assert.False(screen.Visible);
        }

        /// <summary>The 4x3 Tree map "Trial" in the maps folder, its database closed again.</summary>
        private string CreateTrialMap()
        {
            string trial = Path.Combine(_maps, "Trial.sdf");
            // The shared map database is disconnected first, so creating Trial does not happen
            // while Test is connected.
            FrsDatabase.Instance.Map.Disconnect();
            FrsDatabase.Instance.CreateNewMap(trial, new Map { Name = "Trial", Type = Map.MapType.Tree, MapSize = new MapSize(4, 3) }, true);
            // Disconnecting again leaves no map open, so the file can be reached directly and
            // ReadMap connects only when needed.
            FrsDatabase.Instance.Map.Disconnect();
            return trial;
        }

        /// <summary>The maps screen shown with the named map's row opened, as a tap on it opens it.</summary>
        private static AdvancedList ShowMapsAndOpenRow(string name, out int row)
        {
            AdvancedList list = Find<AdvancedList>(Show(new MapsScreen()));
            row = Names(list).IndexOf(name);
            TapCell(list, row, 0);
            return list;
        }

        private static Map ReadMap(string path)
        {
            // FrsDatabase holds a single map database, so any map that is already connected is
            // closed before the file at path is connected. That map stays connected afterwards.
            var map = FrsDatabase.Instance.Map;
            if (map.IsConnected)
            {
                map.Disconnect();
            }
            map.Connect(path);
            return map.ReadMapRecord();
        }

        private static void AddTrait(string name)
        {
            // Each trait made here is an integer of length 3 from the keyboard, so tests differ
            // only in the trait's name.
            FrsDatabase.Instance.System.AddTraitRecord(new Trait { Name = name, Type = Trait.TraitType.Integer, Length = 3, DataSource = Trait.TraitDataSource.Keyboard });
        }

        internal static List<string> Names(AdvancedList list)
        {
            // Names come from the list's data rows in the order the list holds them, which is what
            // the sort checks rely on.
            return list.DataRows.Cast<Row>().Select(r => Convert.ToString(r["Name"])).ToList();
        }

        private static string SortText(AdvancedList list)
        {
            // The header's CurrentSortText cell holds the label of the current sort as constant
            // data.
            return Convert.ToString(list.HeaderRow.Template.CellTemplates["CurrentSortText"].CellSource.ConstantData);
        }

        internal static string NewFolder()
        {
            // The GUID in each name keeps folders from different tests from clashing in the shared
            // temp folder.
            string folder = Path.Combine(Path.GetTempPath(), "velviza-mobile-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        internal static void FillScreen(Form screen)
        {
            // The screen takes the whole working area, the way a Windows CE screen fills the
            // display.
            screen.Bounds = Screen.PrimaryScreen.WorkingArea;
            // DoEvents handles the resize right away, so the screen has loaded its layout before
            // the test searches its controls.
            Application.DoEvents();
        }

        internal static T Show<T>(T screen) where T : Form
        {
            // The screen is shown first and sized afterwards, so the resize happens on a visible
            // form.
            screen.Show();
            FillScreen(screen);
            return screen;
        }

        /// <summary>Runs the call and, once a screen of type T opens from it, gives it the screen and drives it.</summary>
        internal static void RunWhenShown<T>(Action call, Action<T> drive) where T : Form
        {
            // FillScreen is passed so that a screen opened from the call is sized the same way
            // Show sizes its screens.
            Screens.RunWhenShown(call, drive, FillScreen);
        }
    }
}
