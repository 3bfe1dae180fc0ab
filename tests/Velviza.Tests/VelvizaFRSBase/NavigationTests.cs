/*
 * Checks plot navigation during collection. Each test builds a map and a trait through Machine,
 * applies a navigation pattern, then steps the navigator and compares the visited plots with an
 * expected path. The path is written as space-separated "range,row" pairs. Walk records the start
 * plot and every plot reached until the move function returns false, so the forward and backward
 * walks can both be compared as strings. Reversed turns the expected forward path into the
 * expected backward one. Dispose runs Machine.End after every test, and the Database collection
 * stops these tests from running in parallel with the other database tests.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Velviza.FRS.Base.CollectData;
using Velviza.FRS.Base.GuiLogic;
using Velviza.FRS.Base.Navigation;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.DataImport;
using Velviza.Frs.Database.Search;
using Xunit;

namespace Velviza.Tests.Base
{
    [Collection("Database")]
    public class NavigationTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test and disposes it afterwards, so Machine.End
        /// runs once at the end of every test method.
        /// </summary>
        public void Dispose()
        {
            Machine.End();
        }

        /// <summary>
        /// Returns the start plot followed by each plot reached by a successful move. The final
        /// move returns false and adds nothing, so a full forward walk over a 4x3 map gives 12
        /// entries. The expected strings assume that PlotPosition prints as "range,row".
        /// </summary>
        private static string Walk(CommonCollectionData ccd, Func<bool> move)
        {
            var positions = new List<PlotPosition> {ccd.CurrentPlotPosition};
            // A path running off the map stops here rather than walking on for ever.
            while (positions.Count < 100 && move())
            {
                positions.Add(ccd.CurrentPlotPosition);
            }
            return string.Join(" ", positions);
        }

        /// <summary>
        /// Splits on single spaces and reverses the order, so "1,1 2,1" becomes "2,1 1,1".
        /// </summary>
        private static string Reversed(string path)
        {
            return string.Join(" ", Enumerable.Reverse(path.Split(' ')));
        }

        /// <summary>
        /// Each row gives the pattern, observer count, start range, start row, primary and
        /// secondary direction, and the expected forward path over 4 ranges by 3 rows. For example,
        /// one-observer Serpentine climbs ranges 1 to 4 in row 1 and comes back in row 2. With two
        /// observers it covers rows 1 and 2 as a pair before returning along row 3. Circular visits
        /// rows 1 and 3 before row 2.
        /// </summary>
        [Theory]
        [InlineData("Serpentine", 1, 1, 1, "Up", "Right", "1,1 2,1 3,1 4,1 4,2 3,2 2,2 1,2 1,3 2,3 3,3 4,3")]
        [InlineData("Serpentine", 2, 1, 1, "Up", "Right", "1,1 1,2 2,1 2,2 3,1 3,2 4,1 4,2 4,3 3,3 2,3 1,3")]
        [InlineData("Sequential", 1, 1, 1, "Up", "Right", "1,1 2,1 3,1 4,1 1,2 2,2 3,2 4,2 1,3 2,3 3,3 4,3")]
        [InlineData("Circular", 1, 1, 1, "Up", "Right", "1,1 2,1 3,1 4,1 4,3 3,3 2,3 1,3 1,2 2,2 3,2 4,2")]
        [InlineData("Circular", 1, 1, 3, "Up", "Left", "1,3 2,3 3,3 4,3 4,1 3,1 2,1 1,1 1,2 2,2 3,2 4,2")]
        [InlineData("Circular", 1, 4, 1, "Down", "Right", "4,1 3,1 2,1 1,1 1,3 2,3 3,3 4,3 4,2 3,2 2,2 1,2")]
        [InlineData("Circular", 2, 4, 3, "Down", "Left", "4,3 4,2 3,3 3,2 2,3 2,2 1,3 1,2 1,1 2,1 3,1 4,1")]
        public void EachPatternIsWalkedToItsEndAndBack(string pattern, int observers, int startRange, int startRow,
                                                       string primary, string secondary, string path)
        {
            CommonCollectionData ccd = Machine.StartCollecting(Machine.NewMap("Field", 4, 3),
                                                               new Trait {Name = "Height", Type = Trait.TraitType.Integer, Length = 3});
            // Enum.Parse turns the InlineData strings into enum values; a misspelt name would
            // throw ArgumentException.
            Machine.ApplyNavigation(ccd, (NavigationPattern)Enum.Parse(typeof(NavigationPattern), pattern), observers,
                                    new PlotPosition(startRange, startRow),
                                    (Direction)Enum.Parse(typeof(Direction), primary), (Direction)Enum.Parse(typeof(Direction), secondary));

            // The walk ends with a move past the end, which the collect screen reports as "navigation complete".
            Assert.Equal(path, Walk(ccd, ccd.MovePlotNavigatorNext));
            // This passes only if the failed move past the end left the walk on the last plot, so
            // the backward walk starts there and ends on the start plot.
            Assert.Equal(Reversed(path), Walk(ccd, ccd.MovePlotNavigatorPrevious));

            // The navigation record read back from the map database must hold the plot now
            // selected for editing, so the navigator's position has to be stored as it moves.
            NavigationData stored = ccd.Database.Map.ReadNavigationDataRecord(ccd.CurrentPlotNavigationData.NavigationId);
            Assert.Equal(ccd.CurrentSelectedPlotForEdit.PlotId, stored.CurrentPlotId);
        }

        [Fact]
        public void LookAheadListsOfTheListViewLeaveTheWalkInPlace()
        {
            CommonCollectionData ccd = Machine.StartCollecting(Machine.NewMap("Field", 4, 3),
                                                               new Trait {Name = "Height", Type = Trait.TraitType.Integer, Length = 3});
            // On the Circular path from 1,1, five moves go 2,1 3,1 4,1 4,3 3,3, which is why the
            // walk stands on 3,3.
            Machine.ApplyNavigation(ccd, NavigationPattern.Circular, 1, new PlotPosition(1, 1), Direction.Up, Direction.Right);
            for (int i = 0; i < 5; i++)
            {
                ccd.MovePlotNavigatorNext();
            }
            var here = new NavPosition(ccd.CurrentPlotPosition, PlotPosition.Empty);
            Assert.Equal(new PlotPosition(3, 3), here.Plot);

            // The forward list holds the next three plots on the path. The backward list holds the
            // three plots before 3,3, but in path order rather than nearest first.
            Assert.Equal("2,3 1,3 1,2", string.Join(" ", ccd.GetNavigationList(here, 3, NavigationSequenceDirection.Forward).Select(p => p.Plot)));
            Assert.Equal("3,1 4,1 4,3", string.Join(" ", ccd.GetNavigationList(here, 3, NavigationSequenceDirection.Backward).Select(p => p.Plot)));
            // After both look-ahead lists, the next move still goes to 2,3, so listing did not
            // move the navigator.
            Assert.True(ccd.MovePlotNavigatorNext());
            Assert.Equal(new PlotPosition(2, 3), ccd.CurrentPlotPosition);
        }

        [Fact]
        public void PatternsWithoutAPathOfTheirOwnWalkTheSerpentine()
        {
            CommonCollectionData ccd = Machine.StartCollecting(Machine.NewMap("Field", 2, 2),
                                                               new Trait {Name = "Height", Type = Trait.TraitType.Integer, Length = 3});
            // Random keeps its pattern type on the navigator, but on a 2x2 map it walks the same
            // path as a one-observer Serpentine.
            Machine.ApplyNavigation(ccd, NavigationPattern.Random, 1, new PlotPosition(1, 1), Direction.Up, Direction.Right);
            Assert.Equal(NavigationPattern.Random, ((Navigator)ccd.NavigatorForPlotLevel).PatternType);
            Assert.Equal("1,1 2,1 2,2 1,2", Walk(ccd, ccd.MovePlotNavigatorNext));
        }

        [Fact]
        public void SearchResultsBecomeThePath()
        {
            // The CSV holds four plots on 2 ranges by 2 rows; the two Alba plots sit at range 1
            // and range 2, both in row 1.
            string maps = Path.Combine(Machine.Fresh(), "maps");
            Velviza.FRS.Base.FrsBase.Initialize();
            string csv = Path.Combine(maps, "trial.csv");
            File.WriteAllLines(csv, new[] {"Entry,Rng,Rw,Variety", "1,1,1,Alba", "2,1,2,Bora", "3,2,1,Alba", "4,2,2,Cima"});
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The CSV is comma-separated, so the import runs under the invariant culture. The
            // finally block puts the old culture back even if the import throws.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var import = new Import {Type = Import.ImportType.RangeRowCsv, ImportFile = csv, MapDatabaseFilePath = Path.Combine(maps, "Trial.sdf")};
                import.GetImportFileInfo();
                import.SelectedRange = "Rng";
                import.SelectedRow = "Rw";
                import.RecalculateMapInfo();
                import.ImportRangeRow(new List<Trait>(),
                                      new List<Identifier> {new Identifier {Name = "Range"}, new Identifier {Name = "Row"}, new Identifier {Name = "Variety"}});
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            File.Delete(csv);
            // The maps are reloaded from the system database before Machine.Collect opens the new
            // Trial map by name.
            new MapsLogic().LoadMapsFromSystemDb();
            Machine.AddTemplate("Plot traits", new Trait {Name = "Height", Type = Trait.TraitType.Integer, Length = 3});
            CommonCollectionData ccd = Machine.Collect("Trial", "Plot traits");

            // The search runs asynchronously and reports back through PlotSearchCompleted. WaitOne
            // gives up after ten seconds and returns false, which fails the assertion instead of
            // hanging the test.
            var done = new ManualResetEvent(false);
            ccd.PlotSearchCompleted += (s, e) => done.Set();
            // The search text is lower case while the data holds "Alba", so the expected two-plot
            // result requires the match to ignore case.
            ccd.StartIdentifierSearch(new SearchParameters(ccd.IdentifierList.Single(i => i.Name == "Variety").DatabaseId, "alba", typeof(string)));
            Assert.True(done.WaitOne(10000));
            Assert.False(ccd.SearchInProgress);

            // Once the search completes, a SearchNavigator replaces the pattern navigator, and the
            // walk covers only the matching plots.
            Assert.IsType<SearchNavigator>(ccd.NavigatorForPlotLevel);
            Assert.Equal("1,1 2,1", Walk(ccd, ccd.MovePlotNavigatorNext));
            Assert.Equal("2,1 1,1", Walk(ccd, ccd.MovePlotNavigatorPrevious));
            // After the backward walk has run past its start, the navigation record is no longer
            // active.
            Assert.False(ccd.CurrentPlotNavigationData.IsActive);
        }
    }
}
