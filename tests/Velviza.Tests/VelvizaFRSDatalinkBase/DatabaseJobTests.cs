/*
 * Tests Datalink's database jobs on files in a Handheld helper's folders. It covers importing a
 * range/row CSV into a new map, deleting collected data from maps, exporting and importing master
 * traits through the device's master.sdf, and exporting map data. PreferencesIn supplies the
 * folders the controllers work in, and ImportMap creates the map that most tests start from.
 * PutMasterTraits seeds the master database directly and MasterTraits reads it back. CSV lines are
 * written and checked with the current culture's list separator.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Velviza.FRS.Database.Export;
using Velviza.FRS.Datalink.Base;
using Velviza.FRS.Datalink.Base.Logic;
using Velviza.FRS.Datalink.Base.Types;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.DataImport;
using Velviza.Frs.Database.Exceptions;
using Xunit;

namespace Velviza.Tests.DatalinkBase
{
    /// <summary>
    /// The "ErrorLogger" collection keeps these tests from running in parallel with
    /// AppsManagerTests.
    /// </summary>
    [Collection("ErrorLogger")]
    public class DatabaseJobTests
    {
        /// <summary>
        /// Device path of the master database. The trait controllers work on this file, and the
        /// tests seed it and read it directly.
        /// </summary>
        private const string MasterOnDevice = @"\Application Data\Velviza Systems\FRS\master.sdf";

        /// <summary>
        /// Read once from the current culture. Every CSV line this class writes or checks is joined
        /// with it.
        /// </summary>
        private static readonly string Separator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;

        /// <summary>Preferences as Preferences.xml holds them, pointing into the handheld's temp folder.</summary>
        private static Preferences PreferencesIn(Handheld handheld)
        {
            // The format string uses {1} twice, so the export folder fills both ExportDirectory
            // and ImportDirectory.
            string xml = string.Format(
                "<Preferences xmlns=\"urn:velviza:datalink:preferences\"><MapDirectory>{0}</MapDirectory><ExportDirectory>{1}</ExportDirectory>" +
                "<ImportDirectory>{1}</ImportDirectory><MapExtension>sdf</MapExtension></Preferences>",
                handheld.Folder("maps"), handheld.Folder("exports"));
            return (Preferences)new XmlSerializer(typeof(Preferences)).Deserialize(new StringReader(xml));
        }

        /// <summary>Imports a range/row CSV into a new map in the maps folder, as Datalink's ImportCreateMaps does.</summary>
        private static ImportMapAttributes ImportMap(Handheld handheld, string name)
        {
            string csv = Path.Combine(handheld.Folder("imports"), name + ".csv");
            // Three data rows over ranges 1 and 2, each with one Variety value and one Height
            // value.
            File.WriteAllLines(csv, new[]
                                        {
                                            string.Join(Separator, "Rng", "Rw", "Variety", "Height"),
                                            string.Join(Separator, "1", "1", "Alba", "15"),
                                            string.Join(Separator, "1", "2", "Bora", "16"),
                                            string.Join(Separator, "2", "1", "Cima", "17")
                                        });
            var attributes = new ImportMapAttributes { MapType = Import.ImportType.RangeRowCsv, MyMapsFolder = handheld.Folder("maps"), MapName = name, MapImportFile = csv };
            // The headers are read from the file first, so that columns can then be chosen by
            // name.
            attributes.UpdateMapAttributesFromFile();
            // The range and row columns are chosen before RecalculateMapInfo, so the recalculation
            // sees them.
            attributes.MapSelectedRange = "Rng";
            attributes.MapSelectedRow = "Rw";
            attributes.MapImporter.RecalculateMapInfo();
            // The lists are cleared and refilled so that only Variety becomes an identifier and
            // only Height becomes a trait.
            attributes.IdentifierNameList.Clear();
            attributes.IdentifierNameList.Add("Variety");
            attributes.TraitNameList.Clear();
            attributes.TraitNameList.Add("Height");
            attributes.CreateIdentifiersAndTraitsListForImport(attributes);
            // The test fails here on any return value other than 0.
            Assert.Equal(0, attributes.CreateMapFromMapAttributes(attributes));
            return attributes;
        }

        private static void PutMasterTraits(Handheld handheld, params string[] names)
        {
            var system = new SystemDatabase();
            // The master file may not exist on the device yet. As NewSystem in the system tests
            // shows, connecting to a new path is enough.
            system.Connect(handheld.OnDevice(MasterOnDevice));
            foreach (string name in names)
            {
                system.AddTraitRecord(new Trait { Name = name, Type = Trait.TraitType.Integer, Length = 4 });
            }

            system.Disconnect();
        }

        private static List<string> MasterTraits(Handheld handheld)
        {
            var system = new SystemDatabase();
            system.Connect(handheld.OnDevice(MasterOnDevice));
            // Names are sorted so comparisons do not depend on the order the database returns
            // them.
            List<string> names = system.GetMasterTraitRecordsAsList().Select(t => t.Name).OrderBy(n => n).ToList();
            system.Disconnect();
            return names;
        }

        [Fact]
        public void MapLayoutIsImportedIntoANewMap()
        {
            using (var handheld = new Handheld())
            {
                ImportMapAttributes attributes = ImportMap(handheld, "Trial");
                var map = new MapDatabase();
                map.Connect(Path.Combine(handheld.Root, "maps", "Trial.sdf"));

                // The rows use ranges 1 and 2, so the map is 2 ranges deep.
                Assert.Equal(2, map.ReadMapRecord().MapSize.RangesDeep);
                Assert.Contains("Variety", map.GetIdentifersAsList(false).Select(i => i.Name));
                // Three trait data records, one for each imported row's Height value.
                Assert.Equal(3, map.GetRecordCountForTraitData());
                map.Disconnect();
            }
        }

        [Fact]
        public void CollectedDataIsDeletedFromMaps()
        {
            using (var handheld = new Handheld())
            {
                ImportMap(handheld, "Trial");
                // This lists the local .sdf files in the maps folder, where only the just-imported
                // map exists.
                List<DataFileInfo> maps = new FileUtilities().GetLocalFiles(Path.Combine(handheld.Root, "maps"), "sdf");

                // Collected data goes but the layout stays. Afterwards there is no trait data, and
                // Range, Row and Variety remain as identifiers.
                new DeleteMapData().RemoveDataFromMaps(maps);

                var map = new MapDatabase();
                map.Connect(maps.Single().FullPath);
                Assert.Equal(0, map.GetRecordCountForTraitData());
                Assert.Equal(3, map.GetIdentifersAsList(false).Count);
                map.Disconnect();
            }
        }

        [Fact]
        public void MasterTraitsAreExportedFromTheHandheld()
        {
            using (var handheld = new Handheld())
            {
                PutMasterTraits(handheld, "Height", "Yield");
                string csv = Path.Combine(handheld.Folder("exports"), "MasterTraits.csv");
                // The controller reaches the device's master database through a
                // SystemDatabaseMarshaler. The using block disposes the controller before the CSV
                // is read.
                using (var controller = new TraitExportController(new SystemDatabaseMarshaler(new FileUtilities(handheld.Manager)), PreferencesIn(handheld)))
                {
                    controller.ExportTraits(csv);
                }

                string[] lines = File.ReadAllLines(csv);
                // Two traits give three lines, so the file holds one line beyond the trait rows.
                Assert.Equal(3, lines.Length);
                // A trait line starts with the trait's name followed by the list separator.
                Assert.Contains(lines, l => l.StartsWith("Height" + Separator));
            }
        }

        [Fact]
        public void ATraitCsvIsImportedIntoTheHandheld()
        {
            using (var handheld = new Handheld())
            {
                PutMasterTraits(handheld, "Height");
                var source = new SystemDatabase();
                // A second master database in its own folder is the source of the trait CSV.
                source.Connect(Path.Combine(handheld.Folder("source"), "master.sdf"));
                source.AddTraitRecord(new Trait { Name = "Yield", Type = Trait.TraitType.Float, Length = 6, Precision = 2 });
                // The exporter is given the name Traits and writes Traits.csv in the handheld
                // root, which is the path imported below.
                new TraitExporter(source, "Traits", handheld.Root, CultureInfo.CurrentUICulture).ExportTraits();
                source.Disconnect();

                using (var controller = new TraitImportController(new SystemDatabaseMarshaler(new FileUtilities(handheld.Manager)), PreferencesIn(handheld)))
                {
                    controller.Import(Path.Combine(handheld.Root, "Traits.csv"));
                }

                // Height stays and Yield is added alongside it.
                Assert.Equal(new[] { "Height", "Yield" }, MasterTraits(handheld));
            }
        }

        [Fact]
        public void ABadTraitCsvLeavesTheHandheldUntouched()
        {
            using (var handheld = new Handheld())
            {
                PutMasterTraits(handheld, "Height");
                string bad = Path.Combine(handheld.Root, "bad.csv");
                File.WriteAllLines(bad, new[] { "not a trait file" });

                using (var controller = new TraitImportController(new SystemDatabaseMarshaler(new FileUtilities(handheld.Manager)), PreferencesIn(handheld)))
                {
                    // The file is refused with TraitImportException, and the check below confirms
                    // the master traits are unchanged.
                    Assert.Throws<TraitImportException>(() => controller.Import(bad));
                }

                Assert.Equal(new[] { "Height" }, MasterTraits(handheld));
            }
        }

        [Fact]
        public void WithoutMasterSdfOnTheHandheldTraitExportFails()
        {
            using (var handheld = new Handheld())
            {
                using (var controller = new TraitExportController(new SystemDatabaseMarshaler(new FileUtilities(handheld.Manager)), PreferencesIn(handheld)))
                {
                    // No master.sdf was placed on the device, so the export throws with a message
                    // that names that device path.
                    var error = Assert.Throws<Velviza.FRS.Datalink.Base.Exceptions.TraitExportException>(() => controller.ExportTraits(Path.Combine(handheld.Root, "t.csv")));
                    Assert.Contains(MasterOnDevice, error.Message);
                }
            }
        }

        [Fact]
        public void AMapWithoutAValidActivationCodeIsNotExported()
        {
            using (var handheld = new Handheld())
            {
                // The imported map has no valid activation code, and the export has to detect
                // that.
                ImportMap(handheld, "Trial");
                string exports = handheld.Folder("exports");
                using (var controller = new MapDataExportController(PreferencesIn(handheld), new FileUtilities(handheld.Manager)))
                {
                    ((MapInfo)controller.Maps.Single()).IsChecked = true;
                    // The cast lets the test check the only map so StartExporting includes it.
                    controller.StartExporting(exports);

                    // The test expects CloseMessageBoxes to report one message box before the
                    // export stops.
                    Assert.Equal(1, Handheld.CloseMessageBoxes(() => !controller.IsExporting));
                }

                Assert.Empty(Directory.GetFiles(exports));
                // The refusal is recorded in the error log with the map's name, and no file is
                // written.
                Assert.Contains("Map - Trial - no valid activation code", handheld.ErrorLog);
            }
        }

        [Fact]
        public void AnExportFolderThatCannotBeMadeEndsTheExportWithAnError()
        {
            using (var handheld = new Handheld())
            {
                string notAFolder = Path.Combine(handheld.Root, "out");
                // A file sitting at the export path means the folder cannot be created.
                File.WriteAllText(notAFolder, "a file");
                using (var controller = new MapDataExportController(PreferencesIn(handheld), new FileUtilities(handheld.Manager)))
                {
                    string last = null;
                    controller.ProgressChanged += (s, e) => last = e.Text;
                    controller.StartExporting(notAFolder);
                    Assert.Equal(1, Handheld.CloseMessageBoxes(() => !controller.IsExporting));
                    Assert.Equal("Export Failed", last);
                }
            }
        }

        [Fact]
        public void MapDataIsExportedWithTheChosenIdentifiers()
        {
            using (var handheld = new Handheld())
            {
                ImportMap(handheld, "Trial");
                string exports = handheld.Folder("exports");
                using (var controller = new MapDataExportController(PreferencesIn(handheld), new FileUtilities(handheld.Manager)))
                {
                    var mapInfo = (MapInfo)controller.Maps.Single();
                    // The identifiers are read after SelectedMapIndex is set, so they belong to
                    // this map.
                    controller.SelectedMapIndex = 0;
                    List<Identifier> identifiers = controller.Identifiers.Cast<Identifier>().ToList();
                    identifiers.Single(i => i.Name == "Variety").IsChecked = false;

                    // Behind the activation check: the export the controller runs for a map that passes it.
                    var map = new MapDatabase();
                    map.Connect(mapInfo.Path);
                    // Only checked identifiers are passed to the exporter, which leaves Variety
                    // out of the output.
                    var export = new MapDataExporter(map, exports, mapInfo.Name, CultureInfo.CurrentUICulture)
                                     {
                                         IdentifiersToExport = identifiers.Where(i => i.IsChecked).ToList().AsReadOnly()
                                     };
                    export.ExportMap();
                    map.Disconnect();

                    string[] lines = File.ReadAllLines(export.FullOutputPath);
                    // The header has the Rng and Rw columns and the Height trait, with no Variety
                    // column.
                    Assert.Equal(string.Join(Separator, "Rng", "Rw", "Height"), lines[0]);
                    // The file has the header plus one line for each of the three imported plots.
                    Assert.Equal(4, lines.Length);
                }
            }
        }

        [Fact]
        public void AnEmptyExportFolderIsRefusedWithItsMessage()
        {
            // This controller uses FileUtilities without a device manager, because only the path
            // check runs.
            using (var handheld = new Handheld())
            using (var controller = new MapDataExportController(PreferencesIn(handheld), new FileUtilities()))
            {
                // A path made of a single space counts as empty.
                var error = Assert.Throws<Velviza.FRS.Datalink.Base.Exceptions.DatalinkException>(() => controller.ExportPath = " ");
                Assert.Equal("File path is empty.", error.Message);
            }
        }
    }
}
