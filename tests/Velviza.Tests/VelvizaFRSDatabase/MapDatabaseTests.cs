/*
 * Exercises MapDatabase against real map files, each created in a fresh temp folder. It covers the
 * map record and the sizes derived from it, plot records, identifiers and identifier searches,
 * navigation data, sub-maps and trait data. It also copies a master template from the system
 * database into a map. Most tests get a connected database from NewMap and call Disconnect at the
 * end so the file is released. Some rows are inserted with raw SQL through Store.Execute, because
 * the methods these tests call do not write them. The template copy test goes through the
 * FrsDatabase and SystemData singletons, so it resets settings first and disposes both afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.Exceptions;
using Velviza.Frs.Database.Search;
using Xunit;

namespace Velviza.Tests.Database
{
    /// <summary>
    /// Sharing the "Database" collection with SystemDatabaseTests stops xUnit from running these
    /// classes in parallel. Some tests replace process-wide singletons and the XDG_CONFIG_HOME
    /// variable, so parallel runs would interfere with each other.
    /// </summary>
    [Collection("Database")]
    public class MapDatabaseTests
    {
        /// <summary>
        /// Each call makes a new folder, so no two tests share a map file. The returned database is
        /// still connected to the file at path, and its record carries activation and registration
        /// values that the first test reads back.
        /// </summary>
        private static MapDatabase NewMap(out string path)
        {
            path = Path.Combine(SystemDatabaseTests.NewFolder(), "Trial.sdf");
            var map = new MapDatabase();
            map.CreateDatabase(path, new Map { Name = "Trial", MapSize = new MapSize(6, 4), ActivationCode = "A1", RegistrationNumber = "R1" });
            return map;
        }

        [Fact]
        public void MapRecordChangesAreReadBackAfterReconnecting()
        {
            string path;
            MapDatabase database = NewMap(out path);
            // IsOlderDatabase stays false for a file just created, and it is still false after a
            // disconnect and reconnect. Disconnect also clears DatabasePath.
            Assert.False(database.IsOlderDatabase);
            database.Disconnect();
            Assert.Null(database.DatabasePath);
            Assert.False(database.IsOlderDatabase);
            database.Connect(path);
            Assert.False(database.IsOlderDatabase);

            Map map = database.ReadMapRecord();
            Assert.Equal("Trial", map.Name);
            // A new map leaves plot width null and has no base point until coordinates are set.
            Assert.True(map.PlotWidth.IsNull);
            Assert.False(map.HasLeftBasePoint);
            map.Name = "Trial 2";
            map.Description = "north field";
            map.MapSize = new MapSize(8, 5);
            map.PlotWidth = 1.5;
            map.PlotDepth = 4;
            map.AlleyDepth = 1;
            // Only the left base point gets coordinates, so afterwards HasLeftBasePoint should be
            // true and HasRightBasePoint false.
            map.BaseLeftLatitude = 52.1;
            map.BaseLeftLongitude = -1.25;
            database.UpdateMap(map);
            database.Disconnect();

            database.Connect(path);
            Map read = database.ReadMapRecord();
            Assert.Equal("Trial 2", read.Name);
            Assert.Equal("north field", read.Description);
            // The expected sizes follow from the update. MapSize(8, 5) gives 8 × 5 = 40 plots. The
            // width is 5 rows × 1.5 plot width = 7.5. The depth is 8 ranges × 4 plus 7 alleys × 1
            // = 39.
            Assert.Equal(40, read.TotalPlots);
            Assert.Equal(7.5, read.FieldWidth);
            Assert.Equal(39, read.FieldDepth);
            Assert.True(read.HasLeftBasePoint);
            Assert.False(read.HasRightBasePoint);
            Assert.Equal(-1.25, read.BaseLeftLongitude.Value);
            Assert.True(read.BaseRightLatitude.IsNull);
            string activation, registration;
            database.GetActivationAndRegistration(out activation, out registration);
            Assert.Equal("A1", activation);
            Assert.Equal("R1", registration);
            // A new map starts with exactly two identifiers, Range and Row, before any are added.
            Assert.Equal(new[] { "Range", "Row" }, database.GetIdentifersAsList(false).Select(i => i.Name));

            // Rewriting the stored version to 0 makes the next Connect to the same file report an
            // older database.
            database.Store.Execute("UPDATE DatabaseVersion SET Version = 0");
            database.Connect(path);
            Assert.True(database.IsOlderDatabase);
            database.Disconnect();
        }

        [Fact]
        public void PlotsAreReadByPositionAndIdAndDeleted()
        {
            string path;
            MapDatabase database = NewMap(out path);
            // The display position (101, 1) differs from the grid position (1, 2), so the reads
            // below can tell which of the two a lookup is keyed on.
            var normal = new Plot(new PlotPosition(1, 2), new PlotPosition(101, 1)) { PlotStatus = Plot.Status.Default, Latitude = 52.5 };
            int normalId = database.AddPlotRecord(normal);
            database.AddPlotRecord(new Plot(new PlotPosition(2, 1), new PlotPosition(2, 1)) { PlotStatus = Plot.Status.FillerPlot });
            database.AddPlotRecord(new Plot(new PlotPosition(1, 1), new PlotPosition(1, 1)) { PlotStatus = Plot.Status.FillerPlot });
            // A second plot at grid position (1, 2) is refused even though its display position
            // differs, so plots are unique by grid position.
            Assert.Throws<DuplicateRecordException>(() => database.AddPlotRecord(new Plot(new PlotPosition(1, 2), new PlotPosition(1, 2))));

            Plot byPosition = database.ReadPlotRecord(1, 2);
            Assert.Equal(normalId, byPosition.PlotId);
            Assert.Equal(new PlotPosition(101, 1), byPosition.DisplayPlotPosition);
            // A plot written with status Default reads back as New.
            Assert.Equal(Plot.Status.New, byPosition.PlotStatus);
            Assert.Equal(52.5, byPosition.Latitude);
            Assert.Equal(new PlotPosition(1, 2), database.ReadPlotRecord(normalId).PlotPosition);
            // Both lookups return null rather than throwing when no plot matches.
            Assert.Null(database.ReadPlotRecord(5, 5));
            Assert.Null(database.ReadPlotRecord(999));

            // The fillers were added as (2, 1) and then (1, 1), but they come back ordered by
            // position.
            Assert.Equal(new[] { new PlotPosition(1, 1), new PlotPosition(2, 1) }, database.GetFillerPlotPositions());
            Assert.Equal(3, database.GetPositionsOfPlotRecords().Count);

            // Changing a filler's status and saving it takes the plot off the filler list.
            Plot filler = database.ReadPlotRecord(2, 1);
            filler.PlotStatus = Plot.Status.Default;
            database.UpdatePlot(filler);
            Assert.Equal(new[] { new PlotPosition(1, 1) }, database.GetFillerPlotPositions());

            database.DeletePlot(byPosition);
            Assert.Null(database.ReadPlotRecord(1, 2));
            Assert.Equal(2, database.GetPositionsOfPlotRecords().Count);
            // Reading a missing plot returns null, but deleting a plot that is already gone
            // throws.
            Assert.Throws<RecordNotFoundException>(() => database.DeletePlot(byPosition));
            database.Disconnect();
        }

        [Fact]
        public void CopiedMasterTemplateIsReadAndReorderedAsTheCollectionDoes()
        {
            // Settings and singletons are reset so the FrsDatabase used here starts from a fresh
            // configuration folder.
            SystemDatabaseTests.FreshSettings();
            string folder = SystemDatabaseTests.NewFolder();
            FrsDatabase frs = FrsDatabase.Instance;
            frs.System.Connect(Path.Combine(folder, "master.sdf"));
            var yield = new Trait { Name = "Yield", Type = Trait.TraitType.Float };
            // Note is repetitive and Yield is not. In the rows read below, only Note's row has a
            // non-null value in column 11.
            var note = new Trait { Name = "Note", Type = Trait.TraitType.Text, Repetitive = true };
            frs.System.AddTraitRecord(yield);
            frs.System.AddTraitRecord(note);
            frs.System.AddMasterTemplatesRecord(new MasterTemplates { Name = "Harvest" });
            MasterTemplates harvest = frs.System.ReadMasterTemplateByName("Harvest");
            // The sort orders put Note before Yield in the master template.
            frs.System.AddTemplateDetailsRecord(new TemplateDetails { TemplateId = harvest.TemplateId, TraitId = note.TraitId, SortOrder = 1 });
            frs.System.AddTemplateDetailsRecord(new TemplateDetails { TemplateId = harvest.TemplateId, TraitId = yield.TraitId, SortOrder = 2 });
            // The map is created through FrsDatabase, so frs.Map is the database the template copy
            // writes to.
            frs.CreateNewMap(Path.Combine(folder, "Trial.sdf"), new Map { Name = "Trial", MapSize = new MapSize(3, 3) }, true);

            // The copy gives the map a template with the master's name, plus a navigation record
            // that the template points at.
            Assert.False(frs.CopyMasterTemplateToMapDatabase(harvest.TemplateId));
            Template template = frs.Map.ReadTemplateRecord("Harvest");
            Assert.NotNull(frs.Map.ReadNavigationDataRecord(template.CurrentNavigationId));
            // A template id that has no template yields a null result set rather than an empty
            // one.
            Assert.Null(frs.Map.ReadTraitsInTemplate(template.TemplateId + 100));

            var rows = new List<Tuple<string, int, SqlDateTime>>();
            SqlCeResultSet traits = frs.Map.ReadTraitsInTemplate(template.TemplateId);
            // ReadFirst moves to the first row and the do-while loop walks the rest. Each row
            // holds the template id in column 10. Column 0 holds the integer later passed to
            // UpdateTraitTemplateSortOrder, and column 11 the value later compared with RepId.
            if (traits.ReadFirst())
            {
                do
                {
                    Assert.Equal(template.TemplateId, traits.GetInt32(10));
                    rows.Add(Tuple.Create(traits.ToMapTraitTemplateInfoRecord().Name, traits.GetInt32(0), traits.GetSqlDateTime(11)));
                } while (traits.Read());
            }
            traits.Dispose();
            Assert.Equal(new[] { "Note", "Yield" }, rows.Select(r => r.Item1));
            Assert.False(rows[0].Item3.IsNull);
            Assert.True(rows[1].Item3.IsNull);

            // The sort orders 1 and 2 are swapped to reverse the list. Each update finds its row
            // by template id, the column 0 value and the column 11 value.
            frs.Map.UpdateTraitTemplateSortOrder(template.TemplateId, rows[0].Item2, rows[0].Item3, 2);
            frs.Map.UpdateTraitTemplateSortOrder(template.TemplateId, rows[1].Item2, rows[1].Item3, 1);
            List<MapTraitTemplateInfo> reordered = frs.Map.GetAllTraitsInTemplateAsList(template.TemplateId);
            Assert.Equal(new[] { "Yield", "Note" }, reordered.Select(t => t.Name));
            // The moved Note row keeps the same RepId value it had before the reorder.
            Assert.Equal(0, reordered[1].RepId.CompareTo(rows[0].Item3));
            // Both traits copied from the master are present in the map's trait list.
            Assert.Equal(2, frs.Map.GetAllTraitsAsList(-1).Count);

            // Copying the same template a second time leaves its trait count at 2.
            Assert.False(frs.CopyMasterTemplateToMapDatabase(harvest.TemplateId));
            Assert.Equal(2, frs.Map.GetAllTraitsInTemplateAsList(template.TemplateId).Count);
            // Both singletons are disposed so later tests do not see this test's connections.
            FrsDatabase.DisposeInstance();
            SystemData.DisposeInstance();
        }

        [Fact]
        public void PlotsAreFoundByAnIdentifierValue()
        {
            string path;
            MapDatabase database = NewMap(out path);
            var entry = new Identifier { Name = "Entry", DisplayName = "Entry", SortOrder = 3, Type = Identifier.IdentifierType.Integer };
            var variety = new Identifier { Name = "Variety", SortOrder = 4, Type = Identifier.IdentifierType.Text };
            database.AddIdentifierRecord(entry);
            database.AddIdentifierRecord(variety);
            // SubRange has type SubPlot. That is why the list without sub-plot identifiers has
            // four names and the full list has five.
            database.AddIdentifierRecord(new Identifier { Name = "SubRange", SortOrder = 5, Type = Identifier.IdentifierType.SubPlot });
            variety.DisplayName = "Variety name";
            database.UpdateIdentifier(variety);
            // The list reports the DisplayName changed through UpdateIdentifier. The added entries
            // follow Range and Row in their SortOrder order, 3 then 4.
            Assert.Equal(new[] { "Range", "Row", "Entry", "Variety name" }, database.GetIdentifersAsList(false).Select(i => i.DisplayName));
            Assert.Equal(5, database.GetIdentifersAsList(true).Count);

            int first = database.AddPlotRecord(new Plot(new PlotPosition(1, 1), new PlotPosition(1, 1)));
            int second = database.AddPlotRecord(new Plot(new PlotPosition(2, 3), new PlotPosition(2, 3)));
            // Identifier values are written straight into IdentifierData as text, with sub-plot 0.
            database.Store.Execute("INSERT INTO IdentifierData (PlotId, SubPlotId, IdentifierId, Value) VALUES (@p0, 0, @p1, @p2)", first, entry.DatabaseId, "7");
            database.Store.Execute("INSERT INTO IdentifierData (PlotId, SubPlotId, IdentifierId, Value) VALUES (@p0, 0, @p1, @p2)", second, entry.DatabaseId, "12");
            database.Store.Execute("INSERT INTO IdentifierData (PlotId, SubPlotId, IdentifierId, Value) VALUES (@p0, 0, @p1, @p2)", second, variety.DatabaseId, "Apex");

            // An integer search for 12.0 matches the stored text "12" on plot (2, 3) only. The
            // search for 8.0 below matches nothing.
            Assert.Equal(new[] { new PlotPosition(2, 3) }, database.FindPlotsByIdentifier(new SearchParameters(entry.DatabaseId, 12.0, typeof(int))));
            // The text search for "apex" matches the stored "Apex", so text comparison ignores
            // case.
            Assert.Equal(new[] { new PlotPosition(2, 3) }, database.FindPlotsByIdentifier(new SearchParameters(variety.DatabaseId, "apex", typeof(string))));
            Assert.Empty(database.FindPlotsByIdentifier(new SearchParameters(entry.DatabaseId, 8.0, typeof(int))));
            Assert.Equal("7", database.ReadIdentifierDataRecord(first, 0, entry.DatabaseId).Value);
            // A plot with no value for an identifier gives null rather than an exception.
            Assert.Null(database.ReadIdentifierDataRecord(first, 0, variety.DatabaseId));
            database.Disconnect();
        }

        [Fact]
        public void NavigationDataSubMapsAndTraitDataAreKept()
        {
            string path;
            MapDatabase database = NewMap(out path);
            var navigation = new NavigationData { Type = NavigationPattern.SerpentineByRow, NumberOfObservors = 2, StartingPrimaryDirection = Direction.North };
            int navigationId = database.AddNavigationDataRecord(navigation);
            navigation.CurrentPlotId = 9;
            navigation.IsActive = true;
            navigation.CurrentSecondaryDirection = Direction.West;
            database.UpdateNavigationData(navigation);
            NavigationData readNavigation = database.ReadNavigationDataRecord(navigationId);
            // The read-back values are compared with Serpentine, Up and Left rather than the
            // SerpentineByRow, North and West that were written. The round trip has to produce
            // exactly these asserted values.
            Assert.Equal(NavigationPattern.Serpentine, readNavigation.Type);
            Assert.Equal(Direction.Up, readNavigation.StartingPrimaryDirection);
            Assert.Equal(Direction.Left, readNavigation.CurrentSecondaryDirection);
            Assert.Equal(9, readNavigation.CurrentPlotId);
            Assert.True(readNavigation.IsActive);

            var east = new SubMap(new PlotPosition(1, 1), new PlotPosition(3, 2)) { Name = "East", CurrentNavigationId = navigationId };
            int eastId = database.AddSubMapRecord(east);
            // A second sub-map named East is refused even with different corners, so sub-maps are
            // unique by name.
            Assert.Throws<DuplicateRecordException>(() => database.AddSubMapRecord(new SubMap(new PlotPosition(1, 1), new PlotPosition(1, 1)) { Name = "East" }));
            east.EndPlotPosition = new PlotPosition(4, 4);
            // Setting the end position marks the sub-map dirty, and UpdateSubMap clears the flag.
            Assert.True(east.IsDirty);
            database.UpdateSubMap(east);
            Assert.False(east.IsDirty);
            Assert.Equal(new PlotPosition(4, 4), database.ReadSubMapRecord(eastId).EndPlotPosition);
            Assert.Equal(new[] { "East" }, database.GetListOfSubMaps().Select(s => s.Name));
            database.DeleteSubMap(east);
            // Reading a deleted sub-map throws, unlike a plot read, which returns null.
            Assert.Throws<RecordNotFoundException>(() => database.ReadSubMapRecord(eastId));

            var trait = new Trait { Name = "Yield" };
            database.AddTraitRecord(trait);
            for (int i = 0; i < 3; i++)
            {
                // Plots 1 and 2 get values for the trait and plot 3 gets one for TraitId + 1. So
                // the overall count is 3 and the count for this trait is 2.
                database.Store.Execute("INSERT INTO TraitData (PlotId, SubPlotId, TraitId, FloatValue) VALUES (@p0, 0, @p1, 1.5)", i + 1, i < 2 ? trait.TraitId : trait.TraitId + 1);
            }
            Assert.Equal(3, database.GetRecordCountForTraitData());
            Assert.Equal(2, database.GetRecordCountForTraitData(trait.TraitId));
            // DeleteAllTraitDataRecords clears every row, whatever trait it belongs to.
            database.DeleteAllTraitDataRecords();
            Assert.Equal(0, database.GetRecordCountForTraitData());
            database.Disconnect();
        }
    }
}
