/*
 * Drives a collection session on maps built through Machine. The tests save a trait value and read
 * it back on the plot that navigation reaches, store trait and identifier order along with the
 * backup header it rewrites, walk sub-plots inside each plot, and refuse the sub-plot level on a
 * map without sub-plots. Each test starts from a fresh machine through StartCollecting or WithMap.
 * Dispose ends any session left open, so the next test in the shared Database collection does not
 * find one bound to databases closed by then.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Velviza.FRS.Base.CollectData;
using Velviza.FRS.Database.Cache;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Xunit;

namespace Velviza.Tests.Base
{
    [Collection("Database")]
    public class CollectionSessionTests : IDisposable
    {
        public void Dispose()
        {
            Machine.End();
        }

        /// <summary>
        /// Height is an integer trait of length 3 and Weight a float of length 5 with two decimals.
        /// Both are shared by every test and added again as master traits to each fresh database.
        /// </summary>
        private static readonly Trait Height = new Trait {Name = "Height", Type = Trait.TraitType.Integer, Length = 3};
        private static readonly Trait Weight = new Trait {Name = "Weight", Type = Trait.TraitType.Float, Length = 5, Precision = 2};

        /// <summary>
        /// Each call builds a new manager over the map database's trait, identifier and plot-record
        /// controllers. The value saved through one manager is then read through a separate one.
        /// </summary>
        private static PlotDataManager NewPlotDataManager(CommonCollectionData ccd)
        {
            MapDatabase map = FrsDatabase.Instance.Map;
            return new PlotDataManager(DataControllerFactory.GetTraitDataControllerFromMap(map),
                                       DataControllerFactory.GetIdentiferDataControllerFromMap(map),
                                       DataControllerFactory.GetPlotRecordCreatorFromMap(map), ccd.PlotPositionCalculator, 1000);
        }

        /// <summary>
        /// The header written last: each change of order writes a new one.
        /// </summary>
        private static string BackupHeader()
        {
            // The whole backup file is read and the last line starting with Date is taken, so
            // after several reorders only the newest header is compared; Last throws if there is
            // none, failing the test.
            return File.ReadAllLines(Path.Combine(SystemData.Instance.BackupDirectory, "Field_backup.csv")).Last(l => l.StartsWith("Date"));
        }

        [Fact]
        public void TraitValuesAreSavedAndReadOnThePlotReached()
        {
            CommonCollectionData ccd = Machine.StartCollecting(Machine.NewMap("Field", 3, 3), Height, Weight);
            Assert.Equal(new[] {"Height", "Weight"}, ccd.CurrentTemplateTraitList.Select(t => t.Name));
            // Columns are date and time, then the identifiers Range and Row, then the traits in
            // template order.
            Assert.Equal("Date,Time,Range,Row,Height,Weight", BackupHeader());
            // Serpentine with one observer, starting at plot 1,1 heading Up then Right; one step
            // forward reaches 2,1, as asserted below.
            Machine.ApplyNavigation(ccd, NavigationPattern.Serpentine, 1, new PlotPosition(1, 1), Direction.Up, Direction.Right);
            Assert.True(ccd.MovePlotNavigatorNext());

            MapTraitTemplateInfo height = ccd.CurrentTemplateTraitList[0];
            var query = new TraitQuery(ccd.CurrentPlotPosition, ccd.CurrentSubPlotPosition, height);
            // The sequence number comes from the session and is the first one handed out, so the
            // template record's next number is 2 afterwards.
            NewPlotDataManager(ccd).SaveTraitData(query, new TraitSaveData(42, height) {SequenceNumber = ccd.GetNextSequenceNumber()},
                                                  ccd.IdentifierList, ccd.CurrentTemplateTraitList);

            Assert.Equal(new PlotPosition(2, 1), ccd.CurrentPlotPosition);
            Assert.Equal("42", NewPlotDataManager(ccd).GetTraitText(query));
            Assert.Equal(2, ccd.Database.Map.ReadTemplateRecord("Plot traits").NextSequenceNumber);
        }

        [Fact]
        public void TraitAndIdentifierOrderIsStoredAndReordersTheBackupColumns()
        {
            CommonCollectionData ccd = Machine.StartCollecting(Machine.NewMap("Field", 3, 3), Height, Weight);
            List<MapTraitTemplateInfo> traits = ccd.CurrentTemplateTraitList;
            // Weight is given order 1 and Height order 2; each order is written to the map before
            // the in-memory list is sorted.
            traits[0].SortOrder = 2;
            traits[1].SortOrder = 1;
            ccd.UpdateTraitSortOrder(traits[0]);
            ccd.UpdateTraitSortOrder(traits[1]);
            ccd.SortTraitList();
            Identifier range = ccd.IdentifierList[0];
            // Range gets order 3, after Row, so both the identifiers and the backup columns read
            // Row, Range.
            range.SortOrder = 3;
            ccd.UpdateIndentifierSortOrder(range);
            ccd.SortIdentifierList();

            Assert.Equal("Date,Time,Row,Range,Weight,Height", BackupHeader());
            // Clearing the lists makes the session fill them again, so the order asserted is the
            // one stored in the map rather than the one sorted in memory.
            ccd.ClearTemplateTraitList();
            ccd.ClearIdentifierList();
            Assert.Equal(new[] {"Weight", "Height"}, ccd.CurrentTemplateTraitList.Select(t => t.Name));
            Assert.Equal(new[] {"Row", "Range"}, ccd.IdentifierList.Select(i => i.Name));
        }

        [Fact]
        public void SubPlotsAreWalkedPlotByPlot()
        {
            // A 2 by 1 map with sub-plot info of 2 by 1 per plot gives two plots of two sub-plots
            // each, four stops in all.
            FrsDatabase db = Machine.WithMap(Machine.NewMap("Field", 2, 1));
            db.Map.AddIdentifierRecord(new Identifier {Name = "SubRange", DisplayName = "Sub", SortOrder = 3, Type = Identifier.IdentifierType.SubPlot});
            db.Map.AddSubPlotInfoRecord(new SubPlotInfo {MapSize = new MapSize(2, 1), StartPlotPosition = new PlotPosition(1, 1), RangeIncrement = 1, RowIncrement = 1});
            MasterTemplates template = Machine.AddTemplate("Sub traits", Height);

            // As the collect settings screen starts a sub-plot collection.
            CommonCollectionData ccd = CommonCollectionData.Instance;
            ccd.CurrentSelectedMapInfo = db.System.ReadMapInfoRecord("Field");
            ccd.CurrentSelectedCollectionLevel = SystemData.CollectionLevels.SubPlot;
            // The plot level gets a template holding only a name, and the traits come from the
            // sub-plot template.
            ccd.ApplyMasterPlotLevelTemplate(new MasterTemplates {Name = "PlotTemplateForSubPlotting"});
            ccd.ApplyMasterSubPlotLevelTemplate(template);
            ccd.InitializeCurrentPlotPosition();
            ccd.InitializeCurrentSubPlotPosition();

            // The first position is recorded before the loop, which runs until the navigator
            // reports no further sub-plot.
            var walk = new List<string> {ccd.CurrentPlotPosition + "/" + ccd.CurrentSubPlotPosition};
            while (ccd.MoveSubPlotNavigatorNext())
            {
                walk.Add(ccd.CurrentPlotPosition + "/" + ccd.CurrentSubPlotPosition);
            }
            Assert.Equal(new[] {"1,1/1,1", "1,1/2,1", "2,1/1,1", "2,1/2,1"}, walk);
            // Two steps back from 2,1/2,1 cross the plot boundary: first 2,1/1,1, then 1,1/2,1.
            ccd.MoveSubPlotNavigatorPrevoius();
            ccd.MoveSubPlotNavigatorPrevoius();
            Assert.Equal("1,1/2,1", ccd.CurrentPlotPosition + "/" + ccd.CurrentSubPlotPosition);
            Assert.Equal(new[] {"Height"}, ccd.CurrentTemplateTraitList.Select(t => t.Name));
            Assert.Contains(ccd.IdentifierList, i => i.Name == "SubRange");
        }

        [Fact]
        public void TheSubPlotLevelIsRefusedOnAMapWithoutSubPlots()
        {
            CommonCollectionData ccd = Machine.StartCollecting(Machine.NewMap("Field", 2, 2), Height);
            // The map has no sub-plot info record, so setting the level throws and the level stays
            // at Plot.
            Assert.Throws<Velviza.Frs.Database.Exceptions.RecordNotFoundException>(
                () => ccd.CurrentSelectedCollectionLevel = SystemData.CollectionLevels.SubPlot);
            Assert.Equal(SystemData.CollectionLevels.Plot, ccd.CurrentSelectedCollectionLevel);
        }
    }
}
