// Stand-in for OpenNETCF.Desktop.Communication: RAPI, ActiveSync and RAPIException, i.e. the Windows CE
// handheld reached through ActiveSync. A folder on this machine is the handheld's file system: the
// RAPI_DEVICE_FOLDER environment variable names it, by default ~/Handheld. The device is cradled while that
// folder exists; creating or removing it connects or disconnects the device and raises the events.
// Device paths such as \My Documents\My FRS Maps\a.sdf lie under that folder (matched without regard to
// case, as on the device). Invoke answers the JsRapiEx.dll entry points as the handheld would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace OpenNETCF.Desktop.Communication
{
    /// <summary>Raised when the RAPI connection comes up or goes down.</summary>
    public delegate void RAPIConnectedHandler();

    /// <summary>Raised when the device leaves the cradle.</summary>
    public delegate void DisconnectHandler();

    /// <summary>Remote API connection to the handheld.</summary>
    public class RAPI : IDisposable
    {
        private const int ErrorFileNotFound = 2;
        private const int ErrorPathNotFound = 3;
        private const int ErrorSharingViolation = 32;
        private const int ErrorFileExists = 80;
        private const int ErrorAlreadyExists = 183;
        private const int ErrorDeviceNotConnected = 1167;

        private readonly string _root;
        private readonly ActiveSync _activeSync;
        private volatile bool _connected;

        /// <summary>The connection the registry calls go through (the last one to connect).</summary>
        internal static RAPI Current { get; private set; }

        public RAPI()
        {
            _root = Path.GetFullPath(Environment.GetEnvironmentVariable("RAPI_DEVICE_FOLDER")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Handheld"));
            _activeSync = new ActiveSync(this);
        }

        public enum RAPIFileAttributes
        {
            ReadOnly = 0x1,
            Hidden = 0x2,
            System = 0x4,
            Directory = 0x10,
            Archive = 0x20,
            Normal = 0x80,
            Temporary = 0x100
        }

        public event RAPIConnectedHandler RAPIConnected;

        public event RAPIConnectedHandler RAPIDisconnected;

        public ActiveSync ActiveSync
        {
            get { return _activeSync; }
        }

        public bool Connected
        {
            get { return _connected; }
        }

        /// <summary>True while a device is cradled, i.e. while the device folder exists.</summary>
        public bool DevicePresent
        {
            get { return Directory.Exists(_root); }
        }

        internal string Root
        {
            get { return _root; }
        }

        /// <summary>
        /// Connects to a cradled device and raises RAPIConnected. Without a device, waitForInit false
        /// returns at once (the connection comes up when a device is cradled); waitForInit true waits up
        /// to timeoutSeconds (-1: no limit) and then throws.
        /// </summary>
        public void Connect(bool waitForInit, int timeoutSeconds)
        {
            if (waitForInit)
            {
                DateTime end = DateTime.UtcNow.AddSeconds(timeoutSeconds);
                while (!DevicePresent && (timeoutSeconds < 0 || DateTime.UtcNow < end))
                {
                    Thread.Sleep(100);
                }

                if (!DevicePresent)
                {
                    throw new RAPIException("Timeout waiting for device connection");
                }
            }

            if (DevicePresent)
            {
                OnCradled();
            }
        }

        public void Disconnect()
        {
            if (!_connected)
            {
                return;
            }

            _connected = false;
            if (RAPIDisconnected != null)
            {
                RAPIDisconnected();
            }
        }

        public void Dispose()
        {
            _activeSync.Stop();
            _connected = false;
            if (Current == this)
            {
                Current = null;
            }
        }

        public void CopyFileToDevice(string localFileName, string remoteFileName, bool overwrite)
        {
            const string Failure = "Could not create remote file ";
            string target = DevicePath(remoteFileName, Failure);
            if (!Directory.Exists(Path.GetDirectoryName(target)))
            {
                throw new RAPIException(Failure, ErrorPathNotFound);
            }

            if (!overwrite && File.Exists(target))
            {
                throw new RAPIException(Failure, ErrorFileExists);
            }

            using (var source = new FileStream(localFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                FileStream destination;
                try
                {
                    destination = new FileStream(target, FileMode.Create, FileAccess.Write, FileShare.None);
                }
                catch (IOException)
                {
                    throw new RAPIException(Failure, ErrorSharingViolation);
                }

                using (destination)
                {
                    try
                    {
                        source.CopyTo(destination);
                    }
                    catch (IOException)
                    {
                        throw new RAPIException("Could not write to remote file ", 0);
                    }
                }
            }
        }

        public void CopyFileFromDevice(string localFileName, string remoteFileName, bool overwrite)
        {
            const string Failure = "Could not open remote file ";
            string source = DevicePath(remoteFileName, Failure);
            if (!File.Exists(source))
            {
                throw new RAPIException(Failure, ErrorFileNotFound);
            }

            FileStream input;
            try
            {
                input = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            catch (IOException)
            {
                throw new RAPIException(Failure, ErrorSharingViolation);
            }

            using (input)
            using (var output = new FileStream(localFileName, overwrite ? FileMode.Create : FileMode.CreateNew))
            {
                input.CopyTo(output);
            }
        }

        /// <summary>Creates one folder; its parent must exist.</summary>
        public void CreateDeviceDirectory(string path)
        {
            const string Failure = "Could not create directory ";
            string target = DevicePath(path, Failure);
            if (File.Exists(target) || Directory.Exists(target))
            {
                throw new RAPIException(Failure, ErrorAlreadyExists);
            }

            if (!Directory.Exists(Path.GetDirectoryName(target)))
            {
                throw new RAPIException(Failure, ErrorFileNotFound);
            }

            Directory.CreateDirectory(target);
        }

        public void DeleteDeviceFile(string fileName)
        {
            const string Failure = "Could not delete file ";
            string target = DevicePath(fileName, Failure);
            if (!File.Exists(target))
            {
                throw new RAPIException(Failure, ErrorFileNotFound);
            }

            try
            {
                // An open handle without delete sharing (the file in use) refuses the delete.
                using (new FileStream(target, FileMode.Open, FileAccess.ReadWrite, FileShare.Delete))
                {
                }

                File.Delete(target);
            }
            catch (IOException)
            {
                throw new RAPIException(Failure, ErrorSharingViolation);
            }
        }

        /// <summary>True for an existing file or folder.</summary>
        public bool DeviceFileExists(string remoteFileName)
        {
            if (!_connected)
            {
                return false;
            }

            string target = Map(remoteFileName);
            return File.Exists(target) || Directory.Exists(target);
        }

        public RAPIFileAttributes GetDeviceFileAttributes(string remoteFileName)
        {
            const string Failure = "Could not get file attributes ";
            string target = DevicePath(remoteFileName, Failure);
            if (!File.Exists(target) && !Directory.Exists(target))
            {
                throw new RAPIException(Failure, ErrorFileNotFound);
            }

            return (RAPIFileAttributes)(int)File.GetAttributes(target);
        }

        /// <summary>Lists the files and folders that match a pattern such as \Temp\*.sdf (names only).</summary>
        public FileList EnumFiles(string fileName)
        {
            string path = DevicePath(fileName, "Could not enumerate files ");
            string folder = Path.GetDirectoryName(path);
            var pattern = new Regex("^" + Regex.Escape(Path.GetFileName(path)).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
            var list = new FileList();
            if (Directory.Exists(folder))
            {
                foreach (string entry in Directory.GetFileSystemEntries(folder).Select(Path.GetFileName).Where(n => pattern.IsMatch(n)))
                {
                    list.Add(new FileInformation { FileName = entry });
                }
            }

            return list;
        }

        /// <summary>
        /// Answers a configuration document. Only parm-query in the SecurityPolicy characteristic is
        /// served, from HKLM\Security\Policies\Policies (value names are the policy ids as 8 hex digits;
        /// the RAPI policy 4097 defaults to 1, allowed). A restricted device (4097 = 2) refuses the query.
        /// </summary>
        public int DeviceProcessConfigXml(string configXml, out string resultXml)
        {
            resultXml = null;
            DevicePath(@"\", "Could not process the configuration ");
            XDocument document = XDocument.Parse(configXml);
            var policies = DeviceRegistry.Load(_root).Values(@"HKEY_LOCAL_MACHINE\Security\Policies\Policies") ?? new Dictionary<string, object>();
            object rapiPolicy;
            if (policies.TryGetValue("00001001", out rapiPolicy) && Convert.ToInt32(rapiPolicy) == 2)
            {
                return unchecked((int)0x80070005);
            }

            foreach (XElement query in document.Descendants("parm-query").ToList())
            {
                int id = int.Parse(query.Attribute("name").Value);
                object value;
                string answer = policies.TryGetValue(id.ToString("x8"), out value) ? Convert.ToString(value) : (id == 4097 ? "1" : null);
                if (answer == null)
                {
                    return unchecked((int)0x80070002);
                }

                query.ReplaceWith(new XElement("parm", new XAttribute("name", id), new XAttribute("value", answer)));
            }

            resultXml = document.ToString();
            return 0;
        }

        /// <summary>
        /// Calls an entry point of a DLL on the device. The JsRapiEx.dll entry points are answered as the
        /// handheld does: GetUniqueId (input: application data of at least 8 bytes; output: the 20-byte
        /// id of this device for that data) and InstallCab (input: "[options] \"cab path\""; installs the
        /// cab as wceload does; 2 when the cab is missing).
        /// </summary>
        public int Invoke(string dllPath, string functionName, byte[] inputData, out byte[] outputData)
        {
            outputData = new byte[0];
            if (!File.Exists(DevicePath(dllPath, "Could not invoke ")))
            {
                throw new FileNotFoundException("The DLL was not found on the device.", dllPath);
            }

            switch (functionName)
            {
                case "GetUniqueId":
                    if (inputData == null || inputData.Length < 8)
                    {
                        throw new COMException("The parameter is incorrect.", unchecked((int)0x80070057));
                    }

                    using (var sha = SHA1.Create())
                    {
                        outputData = sha.ComputeHash(Encoding.UTF8.GetBytes(_root).Concat(inputData).ToArray());
                    }

                    return 0;
                case "InstallCab":
                    return InstallCab(inputData);
                default:
                    throw new COMException("The specified procedure could not be found.", unchecked((int)0x8007007F));
            }
        }

        /// <summary>Maps a device path (\ or / separated) onto the device folder.</summary>
        internal string Map(string devicePath)
        {
            string path = _root;
            foreach (string part in devicePath.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string next = Path.Combine(path, part);
                if (!File.Exists(next) && !Directory.Exists(next) && Directory.Exists(path))
                {
                    next = Directory.GetFileSystemEntries(path)
                        .FirstOrDefault(e => string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase)) ?? next;
                }

                path = next;
            }

            return path;
        }

        internal void OnCradled()
        {
            if (_connected)
            {
                return;
            }

            _connected = true;
            Current = this;
            if (RAPIConnected != null)
            {
                RAPIConnected();
            }
        }

        internal void OnUncradled()
        {
            _connected = false;
        }

        private string DevicePath(string devicePath, string failure)
        {
            if (!_connected)
            {
                throw new RAPIException(failure, ErrorDeviceNotConnected);
            }

            return Map(devicePath);
        }

        /// <summary>
        /// A stand-in cab is an XML file: &lt;cab&gt; with &lt;key path="HKEY_LOCAL_MACHINE\..."&gt;&lt;value
        /// name=".." type="string|dword"&gt;..&lt;/value&gt;&lt;/key&gt; for the registry settings and
        /// &lt;file path="\device\path"&gt;content&lt;/file&gt; for the files it puts on the device.
        /// </summary>
        private int InstallCab(byte[] inputData)
        {
            bool unicode = inputData.Length > 1 && inputData[1] == 0;
            string command = (unicode ? Encoding.Unicode : Encoding.UTF8).GetString(inputData).Split('\0')[0];
            int quote = command.IndexOf('"');
            string cabPath = Map(command.Substring(quote + 1).TrimEnd('"'));
            if (!File.Exists(cabPath))
            {
                return ErrorFileNotFound;
            }

            XDocument cab = XDocument.Load(cabPath);
            DeviceRegistry registry = DeviceRegistry.Load(_root);
            foreach (XElement key in cab.Root.Elements("key"))
            {
                registry.Merge(key);
            }

            registry.Save();
            foreach (XElement file in cab.Root.Elements("file"))
            {
                string target = Map(file.Attribute("path").Value);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.WriteAllText(target, file.Value.Trim());
            }

            if (!command.Substring(0, quote).Contains("/nodelete"))
            {
                File.Delete(cabPath);
            }

            return 0;
        }
    }

    /// <summary>The ActiveSync link: watches the cradle (the device folder) and reports a removed device.</summary>
    public class ActiveSync
    {
        private readonly RAPI _rapi;
        private readonly ManualResetEvent _stop = new ManualResetEvent(false);
        private readonly object _padlock = new object();
        private bool _present;

        internal ActiveSync(RAPI rapi)
        {
            _rapi = rapi;
            _present = rapi.DevicePresent;
            // Its own thread, as the ActiveSync service is: the watch goes on however busy the pool is.
            new Thread(() => { while (!_stop.WaitOne(200)) Poll(null); }) { IsBackground = true, Name = "ActiveSync" }.Start();
        }

        public event DisconnectHandler Disconnect;

        internal void Stop()
        {
            _stop.Set();
        }

        private void Poll(object state)
        {
            if (!Monitor.TryEnter(_padlock))
            {
                return;
            }

            try
            {
                bool present = _rapi.DevicePresent;
                if (present == _present)
                {
                    return;
                }

                _present = present;
                if (present)
                {
                    _rapi.OnCradled();
                }
                else
                {
                    _rapi.OnUncradled();
                    if (Disconnect != null)
                    {
                        Disconnect();
                    }
                }
            }
            finally
            {
                Monitor.Exit(_padlock);
            }
        }
    }

    /// <summary>A failed RAPI call. The message is the call's text followed by the Win32 error text.</summary>
    public class RAPIException : Exception
    {
        private static readonly Dictionary<int, string> Win32Messages = new Dictionary<int, string>
        {
            { 0, string.Empty },
            { 2, "The system cannot find the file specified.\r\n" },
            { 3, "The system cannot find the path specified.\r\n" },
            { 32, "The process cannot access the file because it is being used by another process.\r\n" },
            { 80, "The file exists.\r\n" },
            { 183, "Cannot create a file when that file already exists.\r\n" },
            { 1167, "The device is not connected.\r\n" }
        };

        public RAPIException(string message)
            : base(message)
        {
        }

        public RAPIException(string message, int win32Error)
            : base(message + Win32Messages[win32Error])
        {
            Win32Error = win32Error;
        }

        public int Win32Error { get; private set; }
    }

    /// <summary>The result of EnumFiles.</summary>
    public class FileList : List<FileInformation>
    {
    }

    /// <summary>One entry found by EnumFiles.</summary>
    public class FileInformation
    {
        public string FileName { get; set; }
    }
}
