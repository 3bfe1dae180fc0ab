/*
 * Tests the database-side cache pieces against a map database created in a fresh temporary folder.
 * PlotDataManager saves and reads trait and identifier values. PlotPositionCalculator converts
 * between physical positions, display positions and standard plot ids. MapDataCollection keeps a
 * sorted, selectable list in step with the map's SubMap records. NewManager builds each manager
 * from controllers on the same database, and values are read back through a second manager built
 * that way.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using Velviza.FRS.Database.Cache;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.DataCollections;
using Xunit;

namespace Velviza.Tests.Database
{
    [Collection("Database")]
    public class CacheTests
    {
        /// <summary>
        /// Overwrites the given map's Name and MapSize (Trial, 5 by 5) before creating the
        /// database. The GUID folder keeps each call's files apart.
        /// </summary>
        private static MapDatabase NewMap(Map map)
        {
            string folder = Path.Combine(Path.GetTempPath(), "velviza-cache-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            map.Name = "Trial";
            map.MapSize = new MapSize(5, 5);
            var database = new MapDatabase();
            database.CreateDatabase(Path.Combine(folder, "Trial.sdf"), map);
            return database;
        }

        private static PlotDataManager NewManager(MapDatabase database)
        {
            return new PlotDataManager(DataControllerFactory.GetTraitDataControllerFromMap(database),
                                       DataControllerFactory.GetIdentiferDataControllerFromMap(database),
                                       DataControllerFactory.GetPlotRecordCreatorFromMap(database),
                                       new PlotPositionCalculator(database.ReadMapRecord(), null), 1000);
        }

        [Fact]
        public void TraitValuesPersistThroughPlotDataManager()
        {
            // The start position (3,1) shifts the displayed position: physical plot (2,3) is
            // asserted to show as "4:3", and its Range identifier reads 4.
            MapDatabase database = NewMap(new Map {StartPlotPosition = new PlotPosition(3, 1), PlotsPerRep = 1});
            var infos = new List<MapTraitTemplateInfo>();
            // One trait of each type is created, each with Precision 2. The template info objects
            // list them in the same order as the values saved below.
            foreach (var type in new[] {Trait.TraitType.Integer, Trait.TraitType.Float, Trait.TraitType.Date, Trait.TraitType.Text})
            {
                var trait = new Trait {Name = type.ToString(), Type = type, Precision = 2};
                database.AddTraitRecord(trait);
                infos.Add(new MapTraitTemplateInfo(new TraitTemplates {TraitId = trait.TraitId}, trait));
            }
            var identifiers = database.GetIdentifersAsList(false);
            var plot = new PlotPosition(2, 3);
            var manager = NewManager(database);
            var values = new[]
                             {
                                 new TraitSaveData(7, infos[0]), new TraitSaveData(2.5, infos[1]),
                                 new TraitSaveData(new DateTime(2026, 5, 17), infos[2]), new TraitSaveData("tall", infos[3])
                             };
            // SaveTraitData returns the text of each saved value, which is compared with the text
            // read back through the fresh manager.
            var saved = values.Select((v, i) => manager.SaveTraitData(new TraitQuery(plot, PlotPosition.Empty, infos[i]), v, identifiers, infos)).ToList();

            var fresh = NewManager(database);
            var texts = infos.Select(t => fresh.GetTraitText(new TraitQuery(plot, PlotPosition.Empty, t))).ToList();
            Assert.Equal(saved, texts);
            Assert.Equal("7", texts[0]);
            Assert.Equal("tall", texts[3]);
            // The date is checked only for its day, 17, because the rest of its text depends on
            // the date format.
            Assert.Contains("17", texts[2]);
            Assert.True(fresh.PlotHasData(plot, false));
            Assert.Equal(Plot.Status.Data, fresh.GetPlotStatus(plot, PlotPosition.Empty));
            Assert.Equal("4:3", fresh.GetPlotPositionString(plot));
            var range = identifiers.Single(i => i.Name == "Range");
            Assert.Equal("4", fresh.GetIdentifierText(new IdentifierQuery(plot, PlotPosition.Empty, range.DatabaseId, range.Type)));

            // RemoveTraitData returns true. Afterwards another new manager reads an empty string
            // for that trait, while plot 1,1 never held data.
            Assert.True(fresh.RemoveTraitData(new TraitQuery(plot, PlotPosition.Empty, infos[3]), identifiers, infos));
            Assert.Equal(string.Empty, NewManager(database).GetTraitText(new TraitQuery(plot, PlotPosition.Empty, infos[3])));
            Assert.False(NewManager(database).PlotHasData(new PlotPosition(1, 1), false));
            database.Disconnect();
        }

        [Fact]
        public void CalculatorConvertsPositionsAndStandardPlotIds()
        {
            // Display positions are start plus (physical - 1) times increment: range 10 + (3-1)*2
            // = 14 and row 5 + (2-1)*3 = 8.
            var map = new Map
                          {
                              MapSize = new MapSize(4, 6), StartPlotPosition = new PlotPosition(10, 5), RangeIncrement = 2, RowIncrement = 3,
                              StartingPlotIdentifier = 101, PlotsPerRep = 12, RepIncrement = 100, PlotIncrement = 1,
                              MapLayoutPattern = Map.LayoutPattern.Serpentine
                          };
            var calculator = new PlotPositionCalculator(map, null);

            Assert.Equal(new PlotPosition(14, 8), calculator.GetPlotDisplayPosition(new PlotPosition(3, 2)));
            Assert.Equal(new PlotPosition(3, 2), calculator.GetPlotPhysicalPosition(new PlotPosition(14, 8)));
            // Twelve plots per rep on 6-row ranges make each rep two ranges. Under the serpentine
            // layout, range 1 runs 101 to 106, and range 2 runs back from 107 at row 6 to 112 at
            // row 1. Range 3 starts the next rep at 101 + 100 = 201.
            Assert.Equal(101, calculator.GetStandardPlotId(new PlotPosition(1, 1)));
            Assert.Equal(107, calculator.GetStandardPlotId(new PlotPosition(2, 6)));
            Assert.Equal(112, calculator.GetStandardPlotId(new PlotPosition(2, 1)));
            Assert.Equal(201, calculator.GetStandardPlotId(new PlotPosition(3, 1)));
            Assert.Equal(new PlotPosition(2, 1), calculator.GetPlotPhysicalPosition(112));
            Assert.Equal(new PlotPosition(4, 1), calculator.GetPlotPhysicalPosition(212));
            // Id 150 lies beyond the twelfth plot of rep 1 and matches no plot, so Empty is
            // returned.
            Assert.Equal(PlotPosition.Empty, calculator.GetPlotPhysicalPosition(150));
        }

        [Fact]
        public void SubMapCollectionKeepsItsListInTheMap()
        {
            MapDatabase database = NewMap(new Map {PlotsPerRep = 1});
            // The controller routes the collection's adds, deletes, updates and reloads to the
            // database's SubMap methods.
            var controller = new MapDataController<SubMap>(database.AddSubMapRecord, database.DeleteSubMap, database.UpdateSubMap, database.GetListOfSubMaps);
            var subMaps = new MapDataCollection<SubMap>();
            var events = new List<string>();
            subMaps.MapDataCollectionChanged += (s, e) => events.Add("changed");
            subMaps.SelectedItemChanged += (s, e) => events.Add("selected");
            subMaps.SortOrderChanged += (s, e) => events.Add("sorted");

            var north = new SubMap(new PlotPosition(1, 1), new PlotPosition(2, 5)) {Name = "North"};
            var east = new SubMap(new PlotPosition(3, 1), new PlotPosition(5, 5)) {Name = "East"};
            // The third argument selects the added item: North becomes selected, East is only
            // added.
            subMaps.Add(north, controller, true);
            subMaps.Add(east, controller, false);
            subMaps.Sort(new SortableColumn("Name", SortType.Ascending));
            Assert.Equal(new[] {"East", "North"}, subMaps.Select(m => m.Name));
            Assert.Same(north, subMaps.CurrentSelectedItem);
            // After sorting by name, North sits at index 1 and is still the selected item, so the
            // selection follows the item rather than the index.
            Assert.Equal(1, subMaps.CurrentSelectedItemIndex);

            north.Name = "Alpha";
            subMaps.Update(north, controller);
            // Renamed to Alpha, North moves back to index 0, so Update keeps the sort order.
            Assert.Equal(0, subMaps.IndexOf(north));
            Assert.Same(north, subMaps.CurrentSelectedItem);
            subMaps.Remove(east, controller);
            // Events in order: adding North fires changed and selected; adding East fires changed;
            // sorting fires sorted and selected. Updating fires changed and selected, and removing
            // East fires changed.
            Assert.Equal(new[] {"changed", "selected", "changed", "sorted", "selected", "changed", "selected", "changed"}, events);

            var reloaded = new MapDataCollection<SubMap>();
            // A new collection loads the records through the controller and starts with no
            // selection.
            reloaded.RefreshData(controller);
            Assert.Equal(new[] {"Alpha"}, reloaded.Select(m => m.Name));
            Assert.Null(reloaded.CurrentSelectedItem);
            database.Disconnect();
        }
    }
}
