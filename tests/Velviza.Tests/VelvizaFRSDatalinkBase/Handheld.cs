using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Velviza.FRS.Datalink.Base.Logic;
using Velviza.FRS.Logger;

namespace Velviza.Tests.DatalinkBase
{
    /// <summary>
    /// A temp folder holding a handheld (the RAPI stand-in's device folder), the user's config folder and
    /// the error log; the handheld is cradled and connected through a DeviceManager as Datalink does at start.
    /// </summary>
    internal sealed class Handheld : IDisposable
    {
        public Handheld(bool cradled = true)
        {
            Root = Path.Combine(Path.GetTempPath(), "velviza-dl-" + Guid.NewGuid().ToString("N"));
            Device = Path.Combine(Root, "handheld");
            Directory.CreateDirectory(Root);
            if (cradled)
            {
                // A handheld comes with these folders.
                foreach (string folder in new[] { "My Documents", "Program Files", "Application Data", "Windows" })
                {
                    Directory.CreateDirectory(Path.Combine(Device, folder));
                }
            }

            Environment.SetEnvironmentVariable("RAPI_DEVICE_FOLDER", Device);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            ErrorLogger.CreateLog(ErrorLogger.FileType.Text, Root + "/", 5242880);
            Manager = new DeviceManager();
            Connected = Manager.ConnectToDevice();
        }

        public string Root { get; private set; }

        public string Device { get; private set; }

        public DeviceManager Manager { get; private set; }

        public bool Connected { get; private set; }

        public string ErrorLog
        {
            get { return File.ReadAllText(Path.Combine(Root, "ErrorLog.txt")); }
        }

        /// <summary>The file on this machine behind a device path.</summary>
        public string OnDevice(string devicePath)
        {
            return Path.Combine(Device, devicePath.TrimStart('\\').Replace('\\', '/'));
        }

        /// <summary>Puts a file on the handheld.</summary>
        public void PutOnDevice(string devicePath, string content)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(OnDevice(devicePath)));
            File.WriteAllText(OnDevice(devicePath), content);
        }

        /// <summary>A new folder on this machine.</summary>
        public string Folder(string name)
        {
            string path = Path.Combine(Root, name);
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>Runs start and waits until progress reports completion.</summary>
        public static void RunToCompletion(Action<EventHandler<ProgressChangedEventArgs>> subscribe, Action start)
        {
            var done = new ManualResetEventSlim();
            subscribe((s, e) => { if (e.IsComplete) done.Set(); });
            start();
            if (!done.Wait(30000))
            {
                throw new TimeoutException("The job did not complete.");
            }
        }

        /// <summary>Closes every message box the code under test opens (as a user would) and counts them.</summary>
        public static int CloseMessageBoxes(Func<bool> until)
        {
            int closed = 0;
            DateTime end = DateTime.UtcNow.AddSeconds(60);
            while (!until() && DateTime.UtcNow < end)
            {
                Thread.Sleep(100);
                Form open = null;
                foreach (Form form in Application.OpenForms)
                {
                    open = form;
                }

                if (open != null && open.IsHandleCreated)
                {
                    open.Invoke((Action)open.Close);
                    closed++;
                }
            }

            return closed;
        }

        public void Dispose()
        {
            Manager.DisconnectFromDevice();
            ErrorLogger.CloseLog();
            Directory.Delete(Root, true);
        }
    }
}
