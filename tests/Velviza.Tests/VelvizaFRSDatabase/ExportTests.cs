/*
 * Round-trips data through CSV files written in a German culture, using that culture's list
 * separator. The first test imports the trial map from ImportTests, exports the rows that hold
 * trait data, and checks what happens on repeated exports. The second exports master traits from
 * one system database, imports them into another, then checks that a malformed row is refused and
 * adds no traits.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Velviza.FRS.Database.Export;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.DataImport;
using Velviza.Frs.Database.Exceptions;
using Xunit;

namespace Velviza.Tests.Database
{
    [Collection("Database")]
    public class ExportTests
    {
        [Fact]
        public void MapWithTraitDataIsExportedOnce()
        {
            var german = new CultureInfo("de-DE");
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The German culture is set only for the import and is restored in the finally block
            // even if the import throws.
            Thread.CurrentThread.CurrentCulture = german;
            string folder = ImportTests.NewFolder();
            string path;
            try
            {
                path = ImportTests.ImportTrialMap(folder, german.TextInfo.ListSeparator);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            var map = new MapDatabase();
            map.Connect(path);

            var exporter = new MapDataExporter(map, folder, "export", german);
            exporter.ExportMap();
            string separator = german.TextInfo.ListSeparator;
            // Only plots with a Height value are exported, so the Bora plot with an empty Height
            // is left out. The Entry column was not imported and does not appear. Ranges and rows
            // keep the values they had in the file.
            Assert.Equal(new[]
                             {
                                 string.Join(separator, "Rng", "Rw", "Variety", "Height"),
                                 string.Join(separator, "10", "2", "Alba", "15"),
                                 string.Join(separator, "12", "2", "Cima", "17")
                             }, File.ReadAllLines(exporter.FullOutputPath));
            // A second export to the same file name throws FileExistsException.
            Assert.Throws<FileExistsException>(() => exporter.ExportMap());

            var again = new MapDataExporter(map, folder, "export", german) {OutputFileName = "export(2)"};
            // Under a new file name, the rows already exported are not offered again, so
            // NoDataException is thrown. Including previously exported data writes the header and
            // both rows again: three lines.
            Assert.Throws<NoDataException>(() => again.ExportMap());
            again.IncludePreviouslyExportedData = true;
            again.ExportMap();
            Assert.Equal(3, File.ReadAllLines(again.FullOutputPath).Length);
            map.Disconnect();
        }

        [Fact]
        public void MasterTraitsTravelThroughACsvFile()
        {
            string folder = ImportTests.NewFolder();
            var culture = new CultureInfo("de-DE");
            var source = new SystemDatabase();
            source.Connect(Path.Combine(folder, "source", "master.sdf"));
            // The description holds a semicolon and spaces, which must survive the CSV round trip
            // unchanged.
            source.AddTraitRecord(new Trait {Name = "Height", Description = "cm; to the tip", Type = Trait.TraitType.Float, Length = 5, Precision = 1});
            source.AddTraitRecord(new Trait {Name = "Notes", Type = Trait.TraitType.Text, Length = 40, Repetitive = true, DataSource = Trait.TraitDataSource.GPS});
            new TraitExporter(source, "Traits", Path.Combine(folder, "exports"), culture).ExportTraits();
            source.Disconnect();

            var target = new SystemDatabase();
            target.Connect(Path.Combine(folder, "target", "master.sdf"));
            new TraitImporter(Path.Combine(folder, "exports", "Traits.csv"), culture).Import(target);
            var imported = target.GetMasterTraitRecordsAsList().OrderBy(t => t.Name).ToList();
            Assert.Equal(new[] {"Height", "Notes"}, imported.Select(t => t.Name));
            Assert.Equal("cm; to the tip", imported[0].Description);
            Assert.Equal(Trait.TraitType.Float, imported[0].Type);
            Assert.Equal(1, imported[0].Precision);
            Assert.True(imported[1].Repetitive);
            Assert.Equal(Trait.TraitDataSource.GPS, imported[1].DataSource);

            string bad = Path.Combine(folder, "bad.csv");
            // The bad file reuses the exported header and adds one row for a trait named Width.
            File.WriteAllLines(bad, new[] {File.ReadAllLines(Path.Combine(folder, "exports", "Traits.csv"))[0], string.Join(culture.TextInfo.ListSeparator, "Width", "", "Number", "5", "1", "", "Keyboard", "False")});
            Assert.Throws<TraitImportException>(() => new TraitImporter(bad, culture).Import(target));
            // The count is still 2 after the refused import, so nothing from the bad file was
            // added.
            Assert.Equal(2, target.GetMasterTraitRecordsAsList().Count);
            target.Disconnect();
        }
    }
}
