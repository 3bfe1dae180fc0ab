/*
 * Checks FRS Base start-up and shutdown on fresh machines. Initialize creates the error log, the
 * master database and a connected 10 by 10 Test map, and Exit disconnects them and drops the
 * shared instances. A current map that is missing from disk is forgotten. Folder paths are
 * validated, and the master templates are listed.
 */
using System.IO;
using System.Linq;
using Velviza.FRS.Base;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Xunit;

namespace Velviza.Tests.Base
{
    [Collection("Database")]
    public class FrsBaseTests
    {
        [Fact]
        public void InitializeOnAFreshMachineMakesLogMasterAndTestMapAndExitClosesThem()
        {
            // Machine.Fresh points XDG_CONFIG_HOME at root/config, so the settings, log and master
            // database land under config/Velviza Systems/FRS.
            string frs = Path.Combine(Machine.Fresh(), "config", "Velviza Systems", "FRS");
            Assert.False(Directory.Exists(SystemData.Instance.MapDirectory));
            FrsBase.Initialize();

            Assert.True(File.Exists(Path.Combine(frs, "Note Taking", "ErrorLog.txt")));
            Assert.True(File.Exists(Path.Combine(frs, "master.sdf")));
            FrsDatabase db = FrsDatabase.Instance;
            Assert.True(db.System.IsConnected);
            Assert.True(File.Exists(Path.Combine(SystemData.Instance.MapDirectory, "Test.sdf")));
            Map test = db.Map.ReadMapRecord();
            Assert.Equal("Test", test.Name);
            Assert.Equal(10, test.MapSize.RangesDeep);
            Assert.Equal(10, test.MapSize.RowsWide);

            FrsBase.Exit();
            Assert.False(db.System.IsConnected);
            Assert.False(db.Map.IsConnected);
            Assert.False(FrsDatabase.IsInstanceActive);
            Assert.False(SystemData.IsInstanceActive);
        }

        [Fact]
        public void ACurrentMapMissingOnThisMachineIsForgotten()
        {
            Machine.Fresh();
            // The name is set before Initialize, which finds no Gone.sdf, clears the name, leaves
            // the map unconnected and creates no file for it.
            SystemData.Instance.CurrentMapName = "Gone";
            FrsBase.Initialize();
            Assert.Equal(string.Empty, SystemData.Instance.CurrentMapName);
            Assert.False(FrsDatabase.Instance.Map.IsConnected);
            Assert.False(File.Exists(Path.Combine(SystemData.Instance.MapDirectory, "Gone.sdf")));
        }

        [Fact]
        public void FolderPathsMustBeRootedAndFreeOfWildcards()
        {
            // Rooted paths pass with either slash; a relative path or one holding * fails.
            Assert.True(FrsBase.IsValidFolderPath("/home/user/My FRS Maps/Trial.sdf"));
            Assert.True(FrsBase.IsValidFolderPath(@"\tmp\maps"));
            Assert.False(FrsBase.IsValidFolderPath("maps/trial"));
            Assert.False(FrsBase.IsValidFolderPath("/tmp/ma*ps"));
        }

        [Fact]
        public void MasterTemplatesListHoldsEveryTemplate()
        {
            Machine.Fresh();
            FrsBase.Initialize();
            Machine.AddTemplate("Spring", new Trait {Name = "Height", Type = Trait.TraitType.Integer, Length = 3});
            Machine.AddTemplate("Autumn");
            Machine.AddTemplate("Winter");
            // The names are sorted here because the list's own order is not checked; Autumn and
            // Winter hold no traits and are still listed.
            Assert.Equal(new[] {"Autumn", "Spring", "Winter"}, FrsBase.GetMasterTemplatesAsList().Select(t => t.Name).OrderBy(n => n));
        }
    }
}
