/*
 * Tests the file utilities and device manager against a handheld whose files live in a temp
 * folder, which each Handheld points the device layer at through RAPI_DEVICE_FOLDER before it
 * connects. Tests write files on either side, run FileUtilities calls, and read the results back
 * through Handheld.OnDevice or the local folders under Root. Asynchronous Start... copies are
 * awaited with Handheld.RunToCompletion, which subscribes to ProgressChanged before starting the
 * job. Disposal disconnects, closes the error log and deletes the whole temp tree, so no files
 * carry over from one test to the next.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Velviza.FRS.Datalink.Base.Exceptions;
using Velviza.FRS.Datalink.Base.Logic;
using Velviza.FRS.Datalink.Base.Types;
using Xunit;

namespace Velviza.Tests.DatalinkBase
{
    /// <summary>
    /// Shares the ErrorLogger collection with LoggerTests, so xUnit runs these tests one after
    /// another with those; both open and close the same static ErrorLogger.
    /// </summary>
    [Collection("ErrorLogger")]
    public class DeviceFileTests
    {
        /// <summary>
        /// Device paths use backslashes from the device root; Handheld.OnDevice trims the leading
        /// backslash and turns the rest into slashes, so RemoteMaps + @"\North.sdf" is read at
        /// &lt;Device&gt;/My Documents/My FRS Maps/North.sdf.
        /// </summary>
        private const string RemoteMaps = @"\My Documents\My FRS Maps";

        [Fact]
        public void DeviceManagerFollowsTheCradle()
        {
            // Uncradled means no device folder is created, so the constructor's ConnectToDevice
            // returns false, which the first two asserts rely on.
            using (var handheld = new Handheld(cradled: false))
            {
                var connected = new ManualResetEventSlim();
                var disconnected = new ManualResetEventSlim();
                // The handlers are attached before the folder changes; a ManualResetEventSlim
                // stays set once signalled, so an event raised before Wait is still counted.
                handheld.Manager.DeviceConnected += (s, e) => connected.Set();
                handheld.Manager.DeviceDisconnected += (s, e) => disconnected.Set();
                Assert.False(handheld.Connected);
                Assert.False(handheld.Manager.DevicePresent);

                // The test expects creating the device folder to count as cradling the handheld;
                // Wait gives the manager up to 20 seconds to raise DeviceConnected.
                Directory.CreateDirectory(handheld.Device);
                Assert.True(connected.Wait(20000));
                Assert.True(handheld.Manager.DevicePresent);
                Assert.True(handheld.Manager.Rapi.Connected);

                // Removing the folder counts as taking the handheld out, and DeviceDisconnected
                // must follow within the same 20 seconds.
                Directory.Delete(handheld.Device);
                Assert.True(disconnected.Wait(20000));
                Assert.False(handheld.Manager.DevicePresent);
            }
        }

        [Fact]
        public void MapsAreListedCopiedBothWaysAndDeletedOnTheHandheld()
        {
            using (var handheld = new Handheld())
            {
                string pcMaps = handheld.Folder("maps");
                File.WriteAllText(Path.Combine(pcMaps, "North.sdf"), "north");
                File.WriteAllText(Path.Combine(pcMaps, "South.sdf"), "south");
                // Built on the connected manager, this FileUtilities can reach the device; the
                // parameterless form used later only works on local folders.
                var files = new FileUtilities(handheld.Manager);

                List<DataFileInfo> local = files.GetLocalFiles(pcMaps, "sdf");
                Handheld.RunToCompletion(h => files.ProgressChanged += h, () => files.StartCopyLocalFilesToRemote(local, RemoteMaps, true));
                List<DataFileInfo> remote = files.GetRemoteFiles(RemoteMaps, "sdf");
                // The listing order is not relied on, so names are sorted before comparing; Name
                // holds the file name without its .sdf extension.
                Assert.Equal(new[] { "North", "South" }, remote.Select(f => f.Name).OrderBy(n => n));
                Assert.Equal("north", File.ReadAllText(handheld.OnDevice(RemoteMaps + @"\North.sdf")));

                // Windows-style path typed by the user, reaching this machine's folder through MONO_IOMAP.
                string pcCopies = handheld.Folder("copies").Replace('/', '\\');
                Handheld.RunToCompletion(h => files.ProgressChanged += h, () => files.StartCopyRemoteFilesToLocal(remote, pcCopies, true));
                // The file is read back through Root with native separators, which shows that the
                // backslash path reached the real copies folder.
                Assert.Equal("south", File.ReadAllText(Path.Combine(handheld.Root, "copies", "South.sdf")));

                // FullPath of a listed remote entry is a device path that DeleteRemoteFile takes
                // as it is.
                files.DeleteRemoteFile(remote.Single(f => f.Name == "North").FullPath);
                Assert.Equal(new[] { "South" }, files.GetRemoteFiles(RemoteMaps, "sdf").Select(f => f.Name));
            }
        }

        [Fact]
        public void AMapInUseOnTheHandheldIsReportedAsInUse()
        {
            using (var handheld = new Handheld())
            {
                // The local map is the source for the copy attempt; only the device copy is locked
                // below.
                string map = Path.Combine(handheld.Folder("maps"), "North.sdf");
                File.WriteAllText(map, "north");
                handheld.PutOnDevice(RemoteMaps + @"\North.sdf", "open in FRS Mobile");
                var files = new FileUtilities(handheld.Manager);

                // FileShare.None holds an exclusive lock for the whole using block, and the test
                // expects both overwriting and deleting the locked device file to raise
                // FileInUseException rather than a plain IO error.
                using (new FileStream(handheld.OnDevice(RemoteMaps + @"\North.sdf"), FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    Assert.Throws<FileInUseException>(() => files.CopyLocalFileToRemote(map, RemoteMaps, true));
                    Assert.Throws<FileInUseException>(() => files.DeleteRemoteFile(RemoteMaps + @"\North.sdf"));
                }
            }
        }

        [Fact]
        public void ACopyToAMissingFolderIsReportedNotFatal()
        {
            using (var handheld = new Handheld())
            {
                handheld.PutOnDevice(RemoteMaps + @"\North.sdf", "north");
                var files = new FileUtilities(handheld.Manager);
                // The destination folder does not exist; the asynchronous copy is expected to show
                // a message box and log the failure rather than throw, so the test waits up to 30
                // seconds for a form to open.
                files.StartCopyRemoteFilesToLocal(files.GetRemoteFiles(RemoteMaps, "sdf"), Path.Combine(handheld.Root, "missing"), true);
                Assert.True(SpinWait.SpinUntil(() => System.Windows.Forms.Application.OpenForms.Count > 0, 30000));
                // CloseMessageBoxes closes the newest open form every 100 ms until none remain,
                // and exactly one box is expected.
                Assert.Equal(1, Handheld.CloseMessageBoxes(() => System.Windows.Forms.Application.OpenForms.Count == 0));
                // ErrorLog reads ErrorLog.txt under Root, where Handheld's constructor opened the
                // log.
                Assert.Contains("Local folder does not exist or is not valid.", handheld.ErrorLog);
            }
        }

        [Fact]
        public void DeviceCallsWithoutAHandheldAreRefused()
        {
            using (var handheld = new Handheld(cradled: false))
            {
                var files = new FileUtilities(handheld.Manager);
                // With no device, listing quietly returns an empty list while copying throws
                // NoDevicePresentException; a FileUtilities built without a manager throws
                // RapiNullException even when only listing.
                Assert.Empty(files.GetRemoteFiles(RemoteMaps, "sdf"));
                Assert.Throws<NoDevicePresentException>(() => files.CopyRemoteFileToLocal(RemoteMaps + @"\North.sdf", handheld.Root, true));
                Assert.Throws<RapiNullException>(() => new FileUtilities().GetRemoteFiles(RemoteMaps, "sdf"));
            }
        }

        [Fact]
        public void BackupLogsAreRetrievedFromTheHandheld()
        {
            using (var handheld = new Handheld())
            {
                // PutOnDevice creates the backups folder on the device before writing the file.
                handheld.PutOnDevice(@"\My Documents\My FRS Backups\North.csv", "1,2,3");
                var files = new FileUtilities(handheld.Manager);
                string logs = Path.Combine(handheld.Root, "logs");

                Assert.True(FileUtilities.CreateLocalDirectory(logs));
                // Each backup is copied before it is deleted, so a copy that throws leaves the
                // device file in place.
                foreach (DataFileInfo file in files.GetRemoteFiles(@"\My Documents\My FRS Backups", "csv"))
                {
                    files.CopyRemoteFileToLocal(file.FullPath, logs, true);
                    files.DeleteRemoteFile(file.FullPath);
                }

                Assert.Equal("1,2,3", File.ReadAllText(Path.Combine(logs, "North.csv")));
                Assert.False(File.Exists(handheld.OnDevice(@"\My Documents\My FRS Backups\North.csv")));
            }
        }

        [Fact]
        public void MapsAreBackedUpToAFolderAndRestoredToThePcAndTheHandheld()
        {
            using (var handheld = new Handheld())
            {
                string pcMaps = handheld.Folder("maps");
                string backups = handheld.Folder("backups");
                File.WriteAllText(Path.Combine(pcMaps, "North.sdf"), "north");
                // A FileUtilities without a manager is enough to move maps between local folders,
                // done here as a copy followed by a delete.
                var local = new FileUtilities();
                foreach (DataFileInfo map in local.GetLocalFiles(pcMaps, "sdf"))
                {
                    local.CopyLocalFileToLocalFolder(map.FullPath, backups, true);
                    local.DeleteLocalFile(map.FullPath);
                }

                Assert.False(File.Exists(Path.Combine(pcMaps, "North.sdf")));
                // The device maps folder is created before the combined copy, which writes each
                // saved map both to pcMaps and to RemoteMaps.
                Directory.CreateDirectory(handheld.OnDevice(RemoteMaps));
                var files = new FileUtilities(handheld.Manager);
                List<DataFileInfo> saved = files.GetLocalFiles(backups, "sdf");
                Handheld.RunToCompletion(h => files.ProgressChanged += h, () => files.StartCopyLocalFilesToLocalAndHandheld(saved, pcMaps, RemoteMaps, true, true));

                Assert.Equal("north", File.ReadAllText(Path.Combine(pcMaps, "North.sdf")));
                Assert.Equal("north", File.ReadAllText(handheld.OnDevice(RemoteMaps + @"\North.sdf")));
            }
        }
    }
}
