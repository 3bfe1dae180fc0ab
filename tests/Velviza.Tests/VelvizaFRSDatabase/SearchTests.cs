using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.Search;
using Xunit;

namespace Velviza.Tests.Database
{
    [Collection("Database")]
    public class SearchTests
    {
        /// <summary>
        /// Runs a search whose finder waits at a gate, stopping it first when asked.
        /// </summary>
        private static PlotSearchCompletedEventArgs RunSearch(MapDatabase map, SearchParameters parameters, bool stop)
        {
            var gate = new ManualResetEvent(false);
            var searcher = new ThreadedSearcher();
            PlotSearchCompletedEventArgs result = null;
            var done = new ManualResetEvent(false);
            searcher.SearchCompleted += (s, e) =>
                                        {
                                            result = e;
                                            done.Set();
                                        };
            searcher.Start(new IdentifierSearch(p =>
                                                {
                                                    gate.WaitOne();
                                                    return map.FindPlotsByIdentifier(p);
                                                }), parameters);
            Assert.True(searcher.SearchInProgress);
            if (stop)
            {
                searcher.Stop();
                Assert.False(searcher.SearchInProgress);
            }
            gate.Set();
            Assert.True(done.WaitOne(10000));
            Assert.False(searcher.SearchInProgress);
            return result;
        }

        [Fact]
        public void PlotsAreFoundByIdentifierOnTheWorkerThread()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            string path;
            try
            {
                path = ImportTests.ImportTrialMap(ImportTests.NewFolder(), ",");
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            var map = new MapDatabase();
            map.Connect(path);
            Identifier variety = map.GetIdentifersAsList(false).Single(i => i.Name == "Variety");

            PlotSearchCompletedEventArgs found = RunSearch(map, new SearchParameters(variety.DatabaseId, "Cima", variety.DataType), false);
            Assert.False(found.SearchCanceled);
            Assert.Equal(new[] {new PlotPosition(2, 1)}, found.PlotPositions.ToArray());

            PlotSearchCompletedEventArgs stopped = RunSearch(map, new SearchParameters(variety.DatabaseId, "Cima", variety.DataType), true);
            Assert.True(stopped.SearchCanceled);
            Assert.Empty(stopped.PlotPositions);
            map.Disconnect();
        }
    }
}
