/*
 * Exercises the logic classes behind FRS Mobile's screens on fresh machines from Machine. The
 * tests cover listing, sorting, syncing and deleting maps; sorting and deleting traits and
 * templates; building and editing a template; the collect settings and their errors; export file
 * naming; adding system traits to a map; and editing the current template's traits. Tests that
 * start a session leave it to Dispose, which ends it before the next test in the Database
 * collection runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Velviza.FRS.Base;
using Velviza.FRS.Base.CollectData;
using Velviza.FRS.Base.Exceptions;
using Velviza.FRS.Base.GuiLogic;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Xunit;

namespace Velviza.Tests.Base
{
    [Collection("Database")]
    public class GuiLogicTests : IDisposable
    {
        public void Dispose()
        {
            Machine.End();
        }

        /// <summary>
        /// Every test trait is a three-digit integer, so only the name differs.
        /// </summary>
        private static Trait NewTrait(string name)
        {
            return new Trait {Name = name, Type = Trait.TraitType.Integer, Length = 3};
        }

        [Fact]
        public void MapsAreListedSortedSyncedWithTheFolderAndDeleted()
        {
            FrsDatabase db = Machine.WithMap(Machine.NewMap("Barley", 2, 2));
            string maps = SystemData.Instance.MapDirectory;
            // The map is disconnected before its file is copied. Oats.sdf then sits in the folder
            // without having been listed by the system database, which is why a sync is needed.
            db.Map.Disconnect();
            File.Copy(Path.Combine(maps, "Barley.sdf"), Path.Combine(maps, "Oats.sdf"));

            var logic = new MapsLogic();
            Assert.True(logic.NeedToSyncMapsFolderAndDatabase);
            logic.LoadMapsFromSystemDb();
            // The sort text starts at Newest, two calls step it to A to Z, and the third call
            // orders the maps Test, Oats, Barley.
            Assert.Equal("Newest", logic.SortText);
            logic.SortMapsList();
            logic.SortMapsList();
            Assert.Equal("A to Z", logic.SortText);
            Assert.Equal(new[] {"Barley", "Oats", "Test"}, logic.Maps.Select(m => m.Name));
            logic.SortMapsList();
            Assert.Equal(new[] {"Test", "Oats", "Barley"}, logic.Maps.Select(m => m.Name));
            // The sync took Oats into the system database with the description read from its file,
            // which is Barley's copy. It also renamed the map record inside Oats.sdf to match the
            // file.
            Assert.Equal("Barley trial", db.System.ReadMapInfoRecord("Oats").Description);
            db.Map.Connect(Path.Combine(maps, "Oats.sdf"));
            Assert.Equal("Oats", db.Map.ReadMapRecord().Name);

            // Deleting the current map removes its file and its record, clears the current map
            // name and drops it from the logic's list.
            SystemData.Instance.CurrentMapName = "Oats";
            Assert.True(logic.DeleteMap("Oats"));
            Assert.False(File.Exists(Path.Combine(maps, "Oats.sdf")));
            Assert.Equal(string.Empty, SystemData.Instance.CurrentMapName);
            Assert.Equal(new[] {"Barley", "Test"}, db.System.GetMapsAsList().Select(m => m.Name).OrderBy(n => n));
            Assert.DoesNotContain(logic.Maps, m => m.Name == "Oats");
        }

        [Fact]
        public void TraitsAndTemplatesAreSortedAndDeleted()
        {
            Machine.Fresh();
            FrsBase.Initialize();
            Machine.AddTemplate("Spring", NewTrait("Height"), NewTrait("Awns"));
            Machine.AddTemplate("Autumn");
            var logic = new TraitsAndTemplatesLogic();
            // Both lists come back sorted A to Z.
            Assert.Equal(new[] {"Awns", "Height"}, logic.Traits.Select(t => t.Name));
            Assert.Equal(new[] {"Autumn", "Spring"}, logic.Templates.Select(t => t.Name));
            logic.SortTraitsList(true);
            Assert.Equal("Z to A", logic.TraitSortText);
            Assert.Equal(new[] {"Height", "Awns"}, logic.Traits.Select(t => t.Name));

            // Index 0 follows each list's current order: Height in the flipped traits list, Autumn
            // in the templates list.
            Assert.True(logic.DeleteTrait(0));
            Assert.True(logic.DeleteTemplate(0));
            Assert.Equal(new[] {"Awns"}, FrsDatabase.Instance.System.GetMasterTraitRecordsAsList().Select(t => t.Name));
            Assert.Equal(new[] {"Spring"}, FrsBase.GetMasterTemplatesAsList().Select(t => t.Name));
            Assert.Equal(new[] {"Awns"}, logic.Traits.Select(t => t.Name));
        }

        [Fact]
        public void ATemplateIsBuiltOrderedSavedAndEdited()
        {
            Machine.Fresh();
            FrsBase.Initialize();
            SystemDatabase system = FrsDatabase.Instance.System;
            system.AddTraitRecord(NewTrait("Height"));
            system.AddTraitRecord(NewTrait("Awns"));

            var data = new AddEditTemplateData();
            data.CurrentTemplate.Name = "Spring";
            Assert.True(data.AddTraitToTemplate(data.AllTraits.Single(t => t.Name == "Height")));
            Assert.True(data.AddTraitToTemplate(data.AllTraits.Single(t => t.Name == "Awns")));
            // Adding a trait already in the template returns false.
            Assert.False(data.AddTraitToTemplate(data.AllTraits.Single(t => t.Name == "Awns")));
            // Moving Awns up puts it first, and that order is stored with the template.
            Assert.True(data.MoveTraitUp(data.TemplateTraits[1]));
            Assert.True(data.ValidateData());
            data.SaveCurrentTemplate();

            MasterTemplates spring = system.ReadMasterTemplateByName("Spring");
            Assert.Equal(new[] {"Awns", "Height"}, system.GetAllTraitsInTemplateAsList(spring.TemplateId).OrderBy(t => t.SortOrder).Select(t => t.Name));

            var edit = new AddEditTemplateData(spring);
            // Opened on the saved template, every master trait is marked as in it, since both were
            // added.
            Assert.True(edit.AllTraits.All(t => t.InTemplate));
            // Index 0 is Awns after the move, so only Height stays.
            Assert.True(edit.RemoveTraitFromTemplate(edit.TemplateTraits[0]));
            edit.SaveCurrentTemplate();
            Assert.Equal(new[] {"Height"}, system.GetAllTraitsInTemplateAsList(spring.TemplateId).Select(t => t.Name));
        }

        [Fact]
        public void CollectSettingsNeedAMapAndATemplate()
        {
            Machine.Fresh();
            FrsBase.Initialize();
            // With the Test map's record gone, the settings logic finds no map. Loading the maps
            // from the system database syncs the folder and finds Test.sdf again, so the error
            // becomes one of missing templates.
            FrsDatabase.Instance.System.DeleteMapInfoRecord("Test");
            Assert.Throws<NoMapsException>(() => new CollectDataSettingsLogic());
            new MapsLogic().LoadMapsFromSystemDb();
            Assert.Throws<NoTemplatesException>(() => new CollectDataSettingsLogic());

            Machine.AddTemplate("Spring", NewTrait("Height"));
            var logic = new CollectDataSettingsLogic();
            // The items hold the collection level, the map, the plot template and the sub-plot
            // template; with a single template, both template items show Spring.
            Assert.Equal(new object[] {"Plot", "Test", "Spring", "Spring"}, logic.CollectSettingsItems.Select(i => i.Value));
            logic.SetCurrentCollectionLevelFromIndex((int)SystemData.CollectionLevels.SubPlot);
            // At sub-plot level the plot template item is hidden and the sub-plot template item is
            // shown.
            Assert.False(logic.CollectSettingsItems[2].IsVisible);
            Assert.True(logic.CollectSettingsItems[3].IsVisible);

            // Back at plot level the plot template is the one shown, not the sub-plot placeholder.
            Machine.AddTemplate("Summer", NewTrait("Awns"));
            logic = new CollectDataSettingsLogic();
            // Index 1 selects Summer. The sub-plot placeholder then replaces it, and the return to
            // plot level must restore Summer.
            logic.SetCurrentPlotTemplateFromIndex(1);
            logic.SetCurrentCollectionLevelFromIndex((int)SystemData.CollectionLevels.SubPlot);
            logic.SetCurrentPlotTemplateFromIndex(CollectDataSettingsLogic.PlotTemplateForSubPlotting);
            logic.SetCurrentCollectionLevelFromIndex((int)SystemData.CollectionLevels.Plot);
            Assert.Equal("Summer", logic.CurrentPlotTemplate.Name);
        }

        [Fact]
        public void AMapIsExportedUnderTheFirstFreeFileName()
        {
            Machine.WithMap(Machine.NewMap("Field", 2, 2));
            var logic = new ExportSelectedMapsLogic();
            string exports = SystemData.Instance.ExportDirectory;
            Directory.CreateDirectory(exports);
            File.WriteAllText(Path.Combine(exports, "Field.csv"), "taken");
            File.WriteAllText(Path.Combine(exports, "Field(1).csv"), "taken");
            // Field and Field(1) are taken, so the first free name is Field(2).
            logic.GetUniqueFileName("Field", exports);
            Assert.Equal("Field(2)", logic.UniqueFileName);
            // Brackets holding no number are part of the name.
            File.WriteAllText(Path.Combine(exports, "Field (north).csv"), "taken");
            logic.GetUniqueFileName("Field (north)", exports);
            // The name already ends in a bracket, but it holds no number, so the count starts at
            // (1) after it.
            Assert.Equal("Field (north)(1)", logic.UniqueFileName);
        }

        [Fact]
        public void SystemTraitsNotOnTheMapCanBeAddedToIt()
        {
            // The template holds Height, so the system traits not on the map are Awns and Color,
            // the two added afterwards.
            CommonCollectionData ccd = Machine.StartCollecting(Machine.NewMap("Field", 2, 2), NewTrait("Height"));
            FrsDatabase.Instance.System.AddTraitRecord(NewTrait("Awns"));
            FrsDatabase.Instance.System.AddTraitRecord(NewTrait("Color"));
            var logic = new SelectSystemTraitsLogic();
            Assert.Equal(new[] {"Awns", "Color"}, logic.AllSystemTraits.Select(t => t.Name));
            // Row 1 is Color, and Save adds only the selected rows to the map.
            logic.RowSelected[1] = true;
            logic.Save();
            Assert.Contains(ccd.AllMapTraitList, t => t.Name == "Color");
            Assert.DoesNotContain(ccd.AllMapTraitList, t => t.Name == "Awns");

            // Deleting row 0, Awns, removes it from the system database and shifts the selection
            // flags, so Color keeps its true.
            Assert.True(logic.DeleteTrait(0));
            Assert.Equal(new[] {"Color"}, logic.AllSystemTraits.Select(t => t.Name));
            Assert.Equal(new[] {true}, logic.RowSelected);
            Assert.Equal(new[] {"Color", "Height"}, FrsDatabase.Instance.System.GetMasterTraitRecordsAsList().Select(t => t.Name).OrderBy(n => n));
        }

        [Fact]
        public void MapTraitsAreAddedToAndRemovedFromTheTemplate()
        {
            CommonCollectionData ccd = Machine.StartCollecting(Machine.NewMap("Field", 2, 2), NewTrait("Height"), NewTrait("Weight"));
            ccd.Database.Map.AddTraitRecord(NewTrait("Awns"));
            var logic = new MapTraitsLogic();
            // Awns is on the map but not in the template, and is listed after the template's
            // traits.
            Assert.Equal(new[] {"Height", "Weight", "Awns"}, logic.AllTraitsInTemplateAndMap.Select(t => t.Name));
            // Awns at index 2 is added and Height at index 0 removed. The check filters on
            // Visible, so a removed trait shows up as hidden.
            logic.AddTraitToTemplate(2);
            logic.RemoveTraitFromTemplate(0);
            logic.ApplyChanges();
            ccd.NotifyPlotLevelTemplateChanged();
            Assert.Equal(new[] {"Weight", "Awns"}, ccd.CurrentTemplateTraitList.Where(t => t.Visible).Select(t => t.Name));
        }
    }
}
