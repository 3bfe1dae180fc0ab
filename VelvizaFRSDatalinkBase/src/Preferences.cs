namespace Velviza.FRS.Datalink.Base
{
    using System;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Contains Suite Manager Preferences Information
    /// </summary>
    [XmlRoot(Namespace = "urn:velviza:datalink:preferences", IsNullable = false, ElementName = "Preferences")]
    [Serializable]
    public class Preferences
    {
        /// <summary>
        /// Shared by all users of the machine: the preferences file lives here, and the constructor
        /// creates this folder when it is missing.
        /// </summary>
        public static readonly string AppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"AllaLix\Suite Manager\");
        /// <summary>
        /// Parent of the default local map, backup, import and export folders that SetDefault
        /// builds.
        /// </summary>
        public static readonly string UserDataPath = Path.Combine(Velviza.FRS.Datalink.Base.Logic.UserEnvironment.CommonDocuments, @"Suite Manager");

        private const string DefaultBackupDirectory = "My FRS Backups";
        private const string DefaultBackupLogExtension = "csv";
        private const string DefaultExportDirectory = "My FRS Exports";
        private const string DefaultImportDirectory = "My FRS Imports";
        private const string DefaultMapDirectory = "My FRS Maps";
        private const string DefaultMapsExtension = "sdf";
        /// <summary>
        /// Device-side path, so it is never passed through ValidatePath and is kept as written.
        /// </summary>
        private const string DefaultRemoteBackupLogsDirectory = @"\My Documents\My FRS Backups";
        private const string DefaultRemoteMapsDirectory = @"\My Documents\My FRS Maps";
        private const string PreferencesDataFileName = "Preferences.xml";

        /// <summary>
        /// Object to help thread-safe the instance in this class
        /// </summary>
        private readonly object _padlock;

        /// <summary>
        /// Directory of the current backup
        /// </summary>
        private string _backupDirectory;

        /// <summary>
        /// Backup Log File extention
        /// </summary>
        private string _backupLogExtension;

        /// <summary>
        /// The directory that datalink is installed to
        /// </summary>
        private string _datalinkInstallDirectory;

        /// <summary>
        /// Directory of the current export
        /// </summary>
        private string _exportDirectory;

        /// <summary>
        /// Represents the File Path For The Preferences Data File
        /// </summary>
        private string _filePath;

        /// <summary>
        /// Directory of the current Import
        /// </summary>
        private string _importDirectory;

        /// <summary>
        /// Directory of the current map
        /// </summary>
        private string _mapDirectory;

        /// <summary>
        /// The map file extention
        /// </summary>
        private string _mapExtension;

        /// <summary>
        /// The remote directory where the backup logs are stored on the device
        /// </summary>
        private string _remoteBackupLogsDirectory;

        /// <summary>
        /// The remote directory where the maps are stored on the device
        /// </summary>
        private string _remoteMapDirectory;

        /// <summary>
        /// Default Constructor
        /// </summary>
        private Preferences()
        {
            // create lock
            this._padlock = new object();

            // make file path to store data in a xml document
            this._filePath = Path.Combine(AppDataPath, PreferencesDataFileName);

            // If the directory doesn't exist
            // Create it
            if (!Directory.Exists(Path.GetDirectoryName(this._filePath)))
            {
                // Only IOException is wrapped; an access-denied failure from CreateDirectory is
                // not an IOException and escapes unwrapped.
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(this._filePath));
                }
                catch (IOException ex)
                {
                    throw new Velviza.FRS.Datalink.Base.Exceptions.DatalinkException(Velviza.FRS.Datalink.Base.Resources.ResourceFetcher.GetResourceString("CreatingPreferencesFailed"), ex);
                }
            }
        }

        /// <summary>
        /// Gets FilePath
        /// </summary>
        public string FilePath
        {
            get
            {
                return this._filePath;
            }
        }

        /// <summary>
        /// Gets or sets the MapDirectory
        /// </summary>
        public string MapDirectory
        {
            get
            {
                string directory;
                lock (this._padlock)
                {
                    directory = this._mapDirectory;
                }

                return directory;
            }

            set
            {
                // Runs before taking the lock, so an invalid value throws and the stored directory
                // keeps its previous value.
                ValidatePath(value);

                lock (this._padlock)
                {
                    this._mapDirectory = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the remote map directory
        /// </summary>
        public string RemoteMapDirectory
        {
            get
            {
                string directory;
                lock (this._padlock)
                {
                    directory = this._remoteMapDirectory;
                }

                return directory;
            }

            set
            {
                lock (this._padlock)
                {
                    this._remoteMapDirectory = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets BackupDirectory
        /// </summary>
        public string BackupDirectory
        {
            get
            {
                string directory;
                lock (this._padlock)
                {
                    directory = this._backupDirectory;
                }

                return directory;
            }

            set
            {
                ValidatePath(value);

                lock (this._padlock)
                {
                    this._backupDirectory = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the remote location where the backup logs are stored on the device
        /// </summary>
        public string RemoteBackupLogsDirectory
        {
            get
            {
                string directory;
                lock (this._padlock)
                {
                    directory = this._remoteBackupLogsDirectory;
                }

                return directory;
            }

            set
            {
                lock (this._padlock)
                {
                    this._remoteBackupLogsDirectory = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets ExportDirectory
        /// </summary>
        public string ExportDirectory
        {
            get
            {
                string directory;
                lock (this._padlock)
                {
                    directory = this._exportDirectory;
                }

                return directory;
            }

            set
            {
                ValidatePath(value);

                lock (this._padlock)
                {
                    this._exportDirectory = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets ImportDirectory
        /// </summary>
        public string ImportDirectory
        {
            get
            {
                string directory;
                lock (this._padlock)
                {
                    directory = this._importDirectory;
                }

                return directory;
            }

            set
            {
                ValidatePath(value);

                lock (this._padlock)
                {
                    this._importDirectory = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the map file extention
        /// </summary>
        public string MapExtension
        {
            get
            {
                string mapExtension;
                lock (this._padlock)
                {
                    mapExtension = this._mapExtension;
                }

                return mapExtension;
            }

            set
            {
                lock (this._padlock)
                {
                    this._mapExtension = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the datalink install directory
        /// </summary>
        public string DatalinkInstallDirectory
        {
            get
            {
                string directory;
                lock (this._padlock)
                {
                    directory = this._datalinkInstallDirectory;
                }

                return directory;
            }

            set
            {
                lock (this._padlock)
                {
                    this._datalinkInstallDirectory = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the backup log file extention
        /// </summary>
        public string BackupLogExtension
        {
            get
            {
                string backupLogExtension;
                lock (this._padlock)
                {
                    backupLogExtension = this._backupLogExtension;
                }

                return backupLogExtension;
            }

            set
            {
                lock (this._padlock)
                {
                    this._backupLogExtension = value;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether IsLoaded
        /// </summary>
        [XmlIgnore]
        public bool IsLoaded { get; private set; }

        /// <summary>
        /// Gets a value indicating whether IsInstanceActive
        /// </summary>
        [XmlIgnore]
        public static bool IsInstanceActive
        {
            get
            {
                return SingletonCreator.IsInstantiated;
            }
        }

        /// <summary>
        /// Gets Preferences Object Instance
        /// </summary>
        public static Preferences Instance
        {
            get
            {
                return SingletonCreator.Instance;
            }
        }

        /// <summary>
        /// Validates the path
        /// Throws Exception is Path is invalid
        /// </summary>
        /// <param name="path">path to validate</param>
        /// <exception cref="Velviza.FRS.Datalink.Base.Exceptions.DatalinkException">Thrown if the path is empty or invalid.</exception>
        private static void ValidatePath(string path)
        {
            // validate if path is a valid string
            if ((path != null) && string.IsNullOrEmpty(path.Trim()))
            {
                // A null path is let through here; only a non-null value that is empty or all
                // whitespace is rejected.
                throw new Velviza.FRS.Datalink.Base.Exceptions.DatalinkException(Velviza.FRS.Datalink.Base.Resources.ResourceFetcher.GetResourceString("FilePathEmpty"));
            }

            // validate directory
            try
            {
                // Only the root is checked for invalid characters; a bad character later in the
                // path is not caught here.
                string root = Path.GetPathRoot(path);
                if (root != null && root.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                {
                    throw new Velviza.FRS.Datalink.Base.Exceptions.DatalinkException(Velviza.FRS.Datalink.Base.Resources.ResourceFetcher.GetResourceString("FilePathInvalid"));
                }
            }
            catch (ArgumentException)
            {
                // GetPathRoot throws ArgumentException on invalid characters or a malformed path,
                // and that is reported as the same invalid-path error.
                throw new Velviza.FRS.Datalink.Base.Exceptions.DatalinkException(Velviza.FRS.Datalink.Base.Resources.ResourceFetcher.GetResourceString("FilePathInvalid"));
            }
        }

        /// <summary>
        /// Disposes Object instance
        /// </summary>
        public static void DisposeInstance()
        {
            // Clears the cached instance, so the next Instance access builds and loads a fresh
            // one.
            SingletonCreator.Dispose();
        }

        /// <summary>
        /// Loads the Preferences from the XML file or default if not available
        /// </summary>
        public void Load()
        {
            // Same path the constructor built, so a reload always reads from the shared
            // application data folder.
            string filePath = Path.Combine(AppDataPath, PreferencesDataFileName);

            // if file exists
            if (File.Exists(filePath))
            {
                try
                {
                    using (Stream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                    {
                        // Deserialize
                        XmlSerializer serializer = new XmlSerializer(typeof(Preferences));
                        // XmlSerializer builds this object through the private constructor, so the
                        // application data folder is created again if needed.
                        Preferences preferences = (Preferences)serializer.Deserialize(fs);
                        // Empty values fall back to the bare folder name, not the full default
                        // under UserDataPath, so a blank entry gives "My FRS Maps" relative to the
                        // working directory.
                        this.MapDirectory = string.IsNullOrEmpty(preferences.MapDirectory) ? DefaultMapDirectory : preferences.MapDirectory;
                        this.ExportDirectory = string.IsNullOrEmpty(preferences.ExportDirectory) ? DefaultExportDirectory : preferences.ExportDirectory;
                        this.ImportDirectory = string.IsNullOrEmpty(preferences.ImportDirectory) ? DefaultImportDirectory : preferences.ImportDirectory;
                        this.BackupDirectory = string.IsNullOrEmpty(preferences.BackupDirectory) ? DefaultBackupDirectory : preferences.BackupDirectory;
                        this.RemoteMapDirectory = string.IsNullOrEmpty(preferences.RemoteMapDirectory) ? DefaultRemoteMapsDirectory : preferences.RemoteMapDirectory;
                        this.RemoteBackupLogsDirectory = string.IsNullOrEmpty(preferences.RemoteBackupLogsDirectory) ? DefaultRemoteBackupLogsDirectory : preferences.RemoteBackupLogsDirectory;
                        this.MapExtension = string.IsNullOrEmpty(preferences.MapExtension) ? DefaultMapsExtension : preferences.MapExtension;
                        this.BackupLogExtension = string.IsNullOrEmpty(preferences.BackupLogExtension) ? DefaultBackupLogExtension : preferences.BackupLogExtension;
                        // Written straight to the field, so a missing install directory stays null
                        // instead of taking a default.
                        this._datalinkInstallDirectory = preferences.DatalinkInstallDirectory;
                        this._filePath = filePath;
                    }
                }

                catch (XmlException)
                {
                    // read failed so set default
                    this.SetDefault();
                }
                catch (InvalidOperationException)
                {
                    // read failed so set default
                    this.SetDefault();
                }
                catch (IOException)
                {
                    // read failed so set default
                    this.SetDefault();
                }
            }
            else
            {
                this.SetDefault();
            }

            // Set even after falling back to defaults, so Instance never calls Load again for this
            // object.
            this.IsLoaded = true;
        }

        /// <summary>
        /// Saves the Preferences to an XML file
        /// </summary>
        public void Save()
        {
            try
            {
                if (string.IsNullOrEmpty(this._filePath))
                {
                    // Used only when the path was cleared; unlike the constructor's path it drops
                    // the subfolder and writes directly into CommonApplicationData.
                    this._filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), PreferencesDataFileName);
                }

                // FileMode.Create truncates an existing file, so a failure partway through can
                // leave a partial preferences file.
                using (Stream fs = new FileStream(this._filePath, FileMode.Create))
                {
                    // remove xml namespace
                    XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                    // Maps the empty prefix to the root namespace, so elements are written without
                    // a prefix and match the XmlRoot namespace on load.
                    ns.Add(string.Empty, "urn:velviza:datalink:preferences");

                    // serialize
                    XmlSerializer serializer = new XmlSerializer(typeof(Preferences));
                    serializer.Serialize(fs, this, ns);
                }
            }
            catch (IOException ex)
            {
                // Write failures are wrapped in DatalinkException; Instance catches that type,
                // clears the cached object and rethrows.
                throw new Velviza.FRS.Datalink.Base.Exceptions.DatalinkException(Velviza.FRS.Datalink.Base.Resources.ResourceFetcher.GetResourceString("PreferencesSerializeError"), ex);
            }
            catch (XmlException ex)
            {
                throw new Velviza.FRS.Datalink.Base.Exceptions.DatalinkException(Velviza.FRS.Datalink.Base.Resources.ResourceFetcher.GetResourceString("PreferencesSerializeError"), ex);
            }
        }

        /// <summary>
        /// Sets the preferences to default
        /// </summary>
        private void SetDefault()
        {
            // Default local folders sit under UserDataPath; each one still passes through
            // ValidatePath.
            this.MapDirectory = Path.Combine(UserDataPath, DefaultMapDirectory);
            this.ExportDirectory = Path.Combine(UserDataPath, DefaultExportDirectory);
            this.ImportDirectory = Path.Combine(UserDataPath, DefaultImportDirectory);
            this.BackupDirectory = Path.Combine(UserDataPath, DefaultBackupDirectory);
            this.RemoteMapDirectory = DefaultRemoteMapsDirectory;
            this.RemoteBackupLogsDirectory = DefaultRemoteBackupLogsDirectory;
            this.BackupLogExtension = DefaultBackupLogExtension;
            this.MapExtension = DefaultMapsExtension;
            this._datalinkInstallDirectory = Resources.ResourceFetcher.GetCurrentExecutingPath();
            // Saving at once means the next Load reads these defaults from the file, but an error
            // here propagates out of Load.
            this.Save();
        }

        /// <summary>
        /// Object Instance Creator
        /// <remarks>This ensure one instance per app domain</remarks>
        /// Singleton Pattern
        /// </summary>
        private class SingletonCreator
        {
            /// <summary>
            /// Created when the class is first used, so IsInstantiated reads true before Instance
            /// is ever accessed, as long as Dispose has not run.
            /// </summary>
            private static Preferences _instance = new Preferences();

            public static bool IsInstantiated
            {
                get
                {
                    return !(_instance == null);
                }
            }

            internal static Preferences Instance
            {
                get
                {
                    // Rebuilds after Dispose or after a failed load left the field null; this
                    // check and assignment take no lock.
                    if (_instance == null)
                    {
                        _instance = new Preferences();
                    }

                    if (!_instance.IsLoaded)
                    {
                        try
                        {
                            _instance.Load();
                        }
                        catch (Velviza.FRS.Datalink.Base.Exceptions.DatalinkException)
                        {
                            // Drops the half-loaded object so the next access tries again with a
                            // new instance instead of returning one that never loaded.
                            _instance = null;
                            throw;
                        }
                    }

                    return _instance;
                }
            }

            /// <summary>
            /// Destroys object instance
            /// </summary>
            public static void Dispose()
            {
                if (_instance != null)
                {
                    _instance = null;
                }
            }
        }
    }
}
