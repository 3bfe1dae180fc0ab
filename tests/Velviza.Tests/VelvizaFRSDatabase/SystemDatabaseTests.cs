/*
 * Tests SystemDatabase, the master database that holds the catalogue of maps, master traits and
 * master templates with their ordered trait lists. Each test works on a fresh master.sdf in its
 * own temp folder. NewFolder supplies the unique folders, which MapDatabaseTests also uses.
 * FreshSettings points the settings location at a new folder and drops the SystemData and
 * FrsDatabase singletons before the tests that rely on them. The last two tests use those
 * singletons and dispose them at the end so the next test starts clean.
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
using Xunit;

namespace Velviza.Tests.Database
{
    /// <summary>
    /// Tests in the "Database" collection run one at a time, because they share the environment
    /// variable and singletons that FreshSettings resets.
    /// </summary>
    [Collection("Database")]
    public class SystemDatabaseTests
    {
        internal static string NewFolder()
        {
            // A GUID in "N" format (32 hex digits, no hyphens) makes each folder name unique, so
            // tests never see each other's files.
            string folder = Path.Combine(Path.GetTempPath(), "velviza-db-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Points ApplicationData (XDG_CONFIG_HOME on Mono) at a fresh folder and drops the singletons.
        /// </summary>
        internal static string FreshSettings()
        {
            string folder = NewFolder();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            // Dropping both singletons makes their next use start again under the new settings
            // folder.
            SystemData.DisposeInstance();
            FrsDatabase.DisposeInstance();
            return folder;
        }

        private static SystemDatabase NewSystem()
        {
            var system = new SystemDatabase();
            // Connect is given a path that does not exist yet, and the master database is usable
            // straight away afterwards.
            system.Connect(Path.Combine(NewFolder(), "master.sdf"));
            return system;
        }

        [Fact]
        public void MapCatalogueAddsReadsRenamesListsAndDeletes()
        {
            SystemDatabase system = NewSystem();
            Assert.True(system.IsConnected);
            Assert.False(system.IsOlderDatabase);

            system.AddMapInfoRecord(new MapInfo { Name = "Wheat", Path = "/maps/Wheat.sdf", Description = "first" });
            // The explicit creation date reads back as a DateTime for the same day.
            system.AddMapInfoRecord(new MapInfo { Name = "Barley", Path = "/maps/Barley.sdf", CreationDate = new SqlDateTime(2020, 5, 1) });
            Assert.Equal("first", system.ReadMapInfoRecord("Wheat").Description);
            // WHEAT clashes with Wheat, so map names are unique regardless of case.
            Assert.Throws<DuplicateRecordException>(() => system.AddMapInfoRecord(new MapInfo { Name = "WHEAT", Path = "/maps/WHEAT.sdf" }));
            Assert.Equal(new DateTime(2020, 5, 1), system.ReadMapInfoRecord("Barley").CreationDate.Value);

            MapInfo renamed = system.ReadMapInfoRecord("Wheat");
            renamed.Name = "Oats";
            renamed.Path = "/maps/Oats.sdf";
            // The record is found by its old name, and afterwards only the new name resolves.
            system.UpdateMapInfoRecord("Wheat", renamed);
            // Wheat was added before Barley, but the list comes back alphabetical, with the
            // renamed Oats after Barley.
            Assert.Equal(new[] { "Barley", "Oats" }, system.GetMapsAsList().Select(m => m.Name));
            Assert.Null(system.ReadMapInfoRecord("Wheat"));

            system.DeleteMapInfoRecord("Oats");
            // Deleting a name that is already gone does not throw, unlike the trait and template
            // deletes below.
            system.DeleteMapInfoRecord("Oats");
            Assert.Equal(new[] { "Barley" }, system.GetMapsAsList().Select(m => m.Name));
            system.Disconnect();
            Assert.False(system.IsConnected);
        }

        [Fact]
        public void MasterTraitsAddUpdateListAndDelete()
        {
            SystemDatabase system = NewSystem();
            var height = new Trait { Name = "Height", Type = Trait.TraitType.Integer, Length = 4 };
            system.AddTraitRecord(height);
            system.AddTraitRecord(new Trait { Name = "Color", Type = Trait.TraitType.Text, Repetitive = true });
            // HEIGHT clashes with Height, so trait names are unique regardless of case.
            Assert.Throws<DuplicateRecordException>(() => system.AddTraitRecord(new Trait { Name = "HEIGHT" }));

            height.Description = "plant height";
            height.Type = Trait.TraitType.Float;
            // The update keeps the TraitId, and a type written as Float reads back as DECIMAL.
            system.UpdateMasterTraitRecord(height);
            Trait read = system.GetMasterTraitRecordsAsList().Single(t => t.Name == "Height");
            Assert.Equal(height.TraitId, read.TraitId);
            Assert.Equal("plant height", read.Description);
            Assert.Equal(Trait.TraitType.DECIMAL, read.Type);

            var names = new List<string>();
            SqlCeResultSet rs = system.ReadMasterTraits();
            // Height was added before Color, but the result set returns Color first. ReadFirst
            // reads only the first row and the while loop takes the rest. The extension call and
            // the static ConvertObject call build the same record.
            if (rs.ReadFirst())
            {
                names.Add(rs.ToTraitRecord().Name);
            }
            while (rs.Read())
            {
                names.Add(ConvertObject.ToTraitRecord(rs).Name);
            }
            rs.Dispose();
            Assert.Equal(new[] { "Color", "Height" }, names);

            // After the delete, a second delete and an update of the same trait both throw
            // RecordNotFoundException.
            system.DeleteMasterTraitsRecord(height.TraitId);
            Assert.Equal(new[] { "Color" }, system.GetMasterTraitRecordsAsList().Select(t => t.Name));
            Assert.Throws<RecordNotFoundException>(() => system.DeleteMasterTraitsRecord(height.TraitId));
            Assert.Throws<RecordNotFoundException>(() => system.UpdateMasterTraitRecord(height));
        }

        [Fact]
        public void MasterTemplatesAndTheirTraitListsKeepTheirOrder()
        {
            SystemDatabase system = NewSystem();
            var a = new Trait { Name = "A" };
            var b = new Trait { Name = "B" };
            system.AddTraitRecord(a);
            system.AddTraitRecord(b);

            system.AddMasterTemplatesRecord(new MasterTemplates { Name = "Spring", Description = "d" });
            Assert.Throws<DuplicateRecordException>(() => system.AddMasterTemplatesRecord(new MasterTemplates { Name = "SPRING" }));
            MasterTemplates spring = system.ReadMasterTemplateByName("Spring");
            Assert.Throws<RecordNotFoundException>(() => system.ReadMasterTemplateByName("Autumn"));

            // B has the lower sort order, so it is listed first even though A was added first.
            system.AddTemplateDetailsRecord(new TemplateDetails { TemplateId = spring.TemplateId, TraitId = a.TraitId, SortOrder = 2 });
            system.AddTemplateDetailsRecord(new TemplateDetails { TemplateId = spring.TemplateId, TraitId = b.TraitId, SortOrder = 1 });
            // Adding B again is refused even with a new sort order, so a trait appears only once
            // per template.
            Assert.Throws<DuplicateRecordException>(() =>
                system.AddTemplateDetailsRecord(new TemplateDetails { TemplateId = spring.TemplateId, TraitId = b.TraitId, SortOrder = 5 }));
            Assert.Equal(new[] { "B", "A" }, system.GetAllTraitsInTemplateAsList(spring.TemplateId).Select(t => t.Name));

            // UpdateTemplateDetailRecord finds the row by template and trait. Giving B order 3
            // puts it after A, which has order 2.
            system.UpdateTemplateDetailRecord(new TemplateDetails { TemplateId = spring.TemplateId, TraitId = b.TraitId, SortOrder = 3 });
            List<SystemTraitTemplateInfo> inTemplate = system.GetAllTraitsInTemplateAsList(spring.TemplateId);
            Assert.Equal(new[] { "A", "B" }, inTemplate.Select(t => t.Name));
            // Every trait returned for the template is flagged InTemplate.
            Assert.True(inTemplate.All(t => t.InTemplate));

            system.DeleteTemplatesDetailRecord(spring.TemplateId, a.TraitId);
            Assert.Throws<RecordNotFoundException>(() => system.DeleteTemplatesDetailRecord(spring.TemplateId, a.TraitId));
            Assert.Equal(new[] { "B" }, system.GetAllTraitsInTemplateAsList(spring.TemplateId).Select(t => t.Name));

            spring.Name = "Summer";
            system.UpdateMasterTemplateRecord(spring);
            SqlCeResultSet rs = system.ReadMasterTemplates();
            // Only one template exists, so the first row is the renamed one and there is no second
            // row.
            Assert.True(rs.ReadFirst());
            Assert.Equal("Summer", rs.ToMasterTemplateRecord().Name);
            Assert.False(rs.Read());
            rs.Dispose();

            // Once the template is deleted, its trait list comes back empty and a second delete
            // throws.
            system.DeleteMasterTemplatesRecord(spring.TemplateId);
            Assert.Empty(system.GetAllTraitsInTemplateAsList(spring.TemplateId));
            Assert.Throws<RecordNotFoundException>(() => system.DeleteMasterTemplatesRecord(spring.TemplateId));
        }

        [Fact]
        public void SettingsWithoutAFileStartWithTheDefaultMapFolder()
        {
            FreshSettings();
            // With no settings file, the map folder defaults to one named My FRS Maps, and numbers
            // use '.' as the decimal separator.
            Assert.Equal("My FRS Maps", Path.GetFileName(SystemData.Instance.MapDirectory));
            Assert.Equal(".", SystemData.Instance.CurrentLanguageCulture.NumberFormat.NumberDecimalSeparator);
            SystemData.DisposeInstance();
        }

        [Fact]
        public void CreateNewMapConnectsItAndDeleteMapRemovesFileAndEntry()
        {
            string settings = FreshSettings();
            // Maps go in a subfolder of the settings folder, so everything this test writes stays
            // in one temp tree.
            string maps = Path.Combine(settings, "maps");
            SystemData.Instance.MapDirectory = maps;
            FrsDatabase frs = FrsDatabase.Instance;
            // The master file sits under the settings folder, following the Velviza Systems/FRS
            // layout.
            frs.System.Connect(Path.Combine(settings, "Velviza Systems", "FRS", "master.sdf"));

            string path = Path.Combine(maps, "Wheat" + frs.Map.MapExtension);
            // Connecting a map to a path that does not exist throws. The master database, by
            // contrast, accepts a new path.
            Assert.Throws<DatabaseFileNotFoundException>(() => frs.Map.Connect(path));
            // This one call produces everything asserted next: the file, the open connection, the
            // map record and the catalogue entry with the same path.
            frs.CreateNewMap(path, new Map { Name = "Wheat", MapSize = new MapSize(4, 3) }, true);
            Assert.True(File.Exists(path));
            Assert.True(frs.Map.IsConnected);
            Assert.Equal(path, frs.Map.DatabasePath);
            // MapSize(4, 3) reads back with 3 as RowsWide.
            Assert.Equal(3, frs.Map.ReadMapRecord().MapSize.RowsWide);
            Assert.Equal(path, frs.System.ReadMapInfoRecord("Wheat").Path);
            // A second create at the same path is refused.
            Assert.Throws<DatabaseFileAlreadyExistsException>(() => frs.CreateNewMap(path, new Map { Name = "Wheat" }, true));

            var other = new MapDatabase();
            // A failed connect leaves the database disconnected.
            Assert.Throws<DatabaseFileNotFoundException>(() => other.Connect(Path.Combine(maps, "Missing.sdf")));
            Assert.False(other.IsConnected);

            // DeleteMap takes the catalogue name, removes both the file and the catalogue entry,
            // and disconnects the open map.
            frs.DeleteMap("Wheat");
            Assert.False(File.Exists(path));
            Assert.False(frs.Map.IsConnected);
            Assert.Empty(frs.System.GetMapsAsList());
            FrsDatabase.DisposeInstance();
            // After DisposeInstance, no FrsDatabase instance is active.
            Assert.False(FrsDatabase.IsInstanceActive);
            SystemData.DisposeInstance();
        }
    }
}
