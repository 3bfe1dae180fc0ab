/*
 * Imports range/row CSV files into new map databases and checks the result. ImportTrialMap, also
 * used by ExportTests, writes a trial file with the given separator and runs Import's steps in
 * order: read the file info, choose the range and row columns, recalculate the map info, then
 * import the chosen traits and identifiers. It returns the path of the new database. The first
 * test opens that database and checks its size, start, increment, identifiers, trait and values.
 * The second feeds a file with two rows at the same range and row, and checks that each step
 * refuses it and no database file is left.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Velviza.FRS.Database.Cache;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.DataImport;
using Velviza.Frs.Database.Exceptions;
using Xunit;

namespace Velviza.Tests.Database
{
    [Collection("Database")]
    public class ImportTests
    {
        /// <summary>
        /// Writes a range/row CSV and imports it as the Datalink does: Range and Row first, the
        /// other columns split into identifiers and traits.
        /// </summary>
        internal static string ImportTrialMap(string folder, string separator)
        {
            string csv = Path.Combine(folder, "trial.csv");
            // Ranges 10 and 12 and rows 2 and 4 make a 2x2 map starting at (10,2) with a step of
            // 2. Bora's Height is empty, and no line exists for range 12, row 4.
            File.WriteAllLines(csv, new[]
                                        {
                                            string.Join(separator, "Entry", "Rng", "Rw", "Variety", "Height"),
                                            string.Join(separator, "11", "10", "2", "Alba", "15"),
                                            string.Join(separator, "12", "10", "4", "Bora", ""),
                                            string.Join(separator, "13", "12", "2", "Cima", "17")
                                        });
            var import = new Import {Type = Import.ImportType.RangeRowCsv, ImportFile = csv, MapDatabaseFilePath = Path.Combine(folder, "trial.sdf")};
            import.GetImportFileInfo();
            import.SelectedRange = "Rng";
            import.SelectedRow = "Rw";
            import.RecalculateMapInfo();
            // Once the map info has been recalculated, the import type reads TABULAR_IMPORT rather
            // than RangeRowCsv.
            Assert.Equal(Import.ImportType.TABULAR_IMPORT, import.Type);
            // The DisplayName carries each CSV header, so the Range and Row identifiers show as
            // Rng and Rw.
            var identifiers = new List<Identifier>
                                  {
                                      new Identifier {Name = "Range", DisplayName = "Rng"},
                                      new Identifier {Name = "Row", DisplayName = "Rw"},
                                      new Identifier {Name = "Variety"}
                                  };
            // Height is taken from the trait list built while reading the file; Single throws
            // unless exactly one trait has that name.
            var traits = new List<Trait> {import.TraitList.Single(t => t.Name == "Height")};
            import.ImportRangeRow(traits, identifiers);
            return import.MapDatabaseFilePath;
        }

        internal static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "velviza-import-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void RangeRowCsvBecomesAMapWithItsValues()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The file is written with commas, so the invariant culture is used for the import and
            // the old culture is restored in finally.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                string path = ImportTrialMap(NewFolder(), ",");
                var map = new MapDatabase();
                map.Connect(path);
                Map record = map.ReadMapRecord();
                // The map name matches the lower-case file names used for the CSV and the
                // database.
                Assert.Equal("trial", record.Name);
                Assert.Equal(2, record.MapSize.RangesDeep);
                Assert.Equal(2, record.MapSize.RowsWide);
                Assert.Equal(new PlotPosition(10, 2), record.StartPlotPosition);
                Assert.Equal(2, record.RangeIncrement);

                List<Identifier> identifiers = map.GetIdentifersAsList(false);
                Assert.Equal(new[] {"Rng", "Rw", "Variety"}, identifiers.OrderBy(i => i.SortOrder).Select(i => i.DisplayName));
                var traits = new List<Trait>();
                var rs = map.ReadTraits();
                while (rs.Read())
                {
                    traits.Add(rs.ToTraitRecord());
                }
                // The reader is disposed by hand once every trait record has been read.
                rs.Dispose();
                Assert.Equal("Height", traits.Single().Name);
                Assert.Equal(Trait.TraitType.Integer, traits.Single().Type);

                var manager = new PlotDataManager(DataControllerFactory.GetTraitDataControllerFromMap(map),
                                                  DataControllerFactory.GetIdentiferDataControllerFromMap(map),
                                                  DataControllerFactory.GetPlotRecordCreatorFromMap(map),
                                                  new PlotPositionCalculator(record, null), 10);
                // A null template info is enough to read a trait's value.
                var height = new MapTraitTemplateInfo(null, traits.Single());
                var variety = identifiers.Single(i => i.Name == "Variety");
                // Physical plot (2,1) is file range 12, row 2, which holds Cima with Height 17.
                // Physical plot (1,2) is range 10, row 4, where Bora's Height is empty.
                var lastPlot = new PlotPosition(2, 1);
                Assert.Equal("17", manager.GetTraitText(new TraitQuery(lastPlot, PlotPosition.Empty, height)));
                Assert.Equal("Cima", manager.GetIdentifierText(new IdentifierQuery(lastPlot, PlotPosition.Empty, variety.DatabaseId, variety.Type)));
                Assert.Equal(string.Empty, manager.GetTraitText(new TraitQuery(new PlotPosition(1, 2), PlotPosition.Empty, height)));
                // Physical plot (2,2) had no line in the file, so it reports the New status.
                Assert.Equal(Plot.Status.New, manager.GetPlotStatus(new PlotPosition(2, 2), PlotPosition.Empty));
                map.Disconnect();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void WrongRangeOrRowColumnIsRefused()
        {
            string folder = NewFolder();
            string csv = Path.Combine(folder, "bad.csv");
            string separator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            // Both data rows sit at range 1, row 1, so the range and row columns cannot place them
            // as separate plots.
            File.WriteAllLines(csv, new[] {string.Join(separator, "Range", "Row", "Variety"), string.Join(separator, "1", "1", "Alba"), string.Join(separator, "1", "1", "Bora")});
            var import = new Import {Type = Import.ImportType.RangeRowCsv, ImportFile = csv, MapDatabaseFilePath = Path.Combine(folder, "bad.sdf")};

            // Every step refuses this file with InvalidRangeRowException: reading the file info,
            // recalculating after choosing Variety as the row column, and importing after choosing
            // Range as the row column.
            Assert.Throws<InvalidRangeRowException>(() => import.GetImportFileInfo());
            import.SelectedRow = "Variety";
            Assert.Throws<InvalidRangeRowException>(() => import.RecalculateMapInfo());
            import.SelectedRow = "Range";
            Assert.Throws<InvalidRangeRowException>(() => import.ImportRangeRow(new List<Trait>(), new List<Identifier>()));
            // None of the refused steps leaves a database file behind.
            Assert.False(File.Exists(import.MapDatabaseFilePath));
        }
    }
}
