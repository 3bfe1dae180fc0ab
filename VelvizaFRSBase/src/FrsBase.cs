using System;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.Exceptions;
using Velviza.FRS.Logger;
using System.IO;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Text.RegularExpressions;

namespace Velviza.FRS.Base
{
    /// <summary>
    /// Process-wide setup and teardown of logging, system data and the master and map databases.
    /// </summary>
    public static class FrsBase
    {
        /// <summary>
        /// A single shared instance. Its registration fields are overwritten before every default
        /// map creation.
        /// </summary>
        private static readonly Map DefaultMapInfo = new Map
            {
                Name = "Test",
                Description = "A default Test Map",
                Type = Map.MapType.Normal,
                MapSize = new MapSize(10, 10),
                RowIncrement = 1,
                RangeIncrement = 1,
                StartPlotPosition = new PlotPosition(1,1),
                PlotsPerRep = 1,
                StartingPlotIdentifier = 1,
                RepIncrement = 1,
                PlotIncrement = 1,
                MapLayoutPattern = Map.LayoutPattern.Serpentine,
                MapPatternDirection = Map.PatternDirection.SouthEast
            };

        private static readonly ResourceManager ResMan = new ResourceManager("Velviza.FRS.Base.Localization.Localization", Assembly.GetExecutingAssembly());

        /// <summary>
        /// Starts with a backslash because it is appended directly to the ApplicationData path.
        /// </summary>
        private const string FrsAppFolderPath = @"\Velviza Systems\FRS\Note Taking\";

        /// <summary>
        /// Has no leading backslash because Path.Combine treats a rooted second part as absolute
        /// and drops the ApplicationData path.
        /// </summary>
        private const string MasterDatabaseFolderPath = @"Velviza Systems\FRS\";

        /// <summary>
        /// Gets or sets the current UI culture.
        /// </summary>
        /// <value>The current UI culture.</value>
        public static CultureInfo CurrentUICulture { get; set; }

        /// <summary>
        /// Gets or sets the log path.
        /// </summary>
        /// <value>The log path.</value>
        public static string LogPath { get; set; }
        
        
        /// <summary>
        /// Gets the resource string.
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        /// <returns>Resource.</returns>
        public static string GetResourceString(string resourceName)
        {
            // When CurrentUICulture is null, ResourceManager falls back to the thread's current UI
            // culture.
            return ResMan.GetString(resourceName, CurrentUICulture);
        }

        /// <summary>
        /// Exits this instance.
        /// </summary>
        public static void Exit()
        {
            // Teardown order is system data, then both database connections, and the log last.
            // Each step is guarded, so Exit works after a partial Initialize or a second call.
            if(SystemData.IsInstanceActive)
            {
                SystemData.DisposeInstance();
            }

            if(FrsDatabase.IsInstanceActive)
            {
                FrsDatabase frsDb = FrsDatabase.Instance;
                if(frsDb.System.IsConnected)
                {
                    frsDb.System.Disconnect();
                }

                if(frsDb.Map.IsConnected)
                {
                    frsDb.Map.Disconnect();
                }
                FrsDatabase.DisposeInstance();
            }
            if (ErrorLogger.IsCreated)
            {
                ErrorLogger.CloseLog();
            }
        }

        /// <summary>
        /// Returns the directory path of the currently executing assembly.
        /// </summary>
        /// <returns></returns>
        public static string GetCurrentExecutingPath()
        {
            // CodeBase is a file URI. GetDirectoryName leaves a "file:\" prefix, which is
            // stripped, and a trailing backslash is added.
            string ret = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            ret = ret.Replace(@"file:\", string.Empty) + @"\";

            return ret;
        }

        /// <summary>
        /// Gets the current map path.
        /// </summary>
        /// <returns></returns>
        public static string GetCurrentMapPath()
        {
            SystemData systemData = SystemData.Instance;
            // Builds the same path that Initialize uses to connect the map database.
            return systemData.MapDirectory + @"\" + systemData.CurrentMapName + ".sdf";
        }

        /// <summary>
        /// Returns all masterTemplates records from the database in a list.
        /// </summary>
        /// <returns></returns>
        public static List<MasterTemplates> GetMasterTemplatesAsList()
        {
            FrsDatabase db = FrsDatabase.Instance;
            List<MasterTemplates> templateList = new List<MasterTemplates>();
            SqlCeResultSet resultSet = db.System.ReadMasterTemplates();

            if (resultSet != null)
            {
                // ReadFirst takes the first row. Read then continues from the second. An empty or
                // null result set gives an empty list.
                if (resultSet.ReadFirst())
                {
                    templateList.Add(resultSet.ToMasterTemplateRecord());
                }

                while (resultSet.Read())
                {
                    templateList.Add(resultSet.ToMasterTemplateRecord());
                }

                resultSet.Dispose();
            }

            return templateList;
        }

        /// <summary>
        /// Initializes the FRS Base. This should occur early in initilization.
        /// </summary>
        public static void Initialize()
        {
            // The log folder and log must exist before any database connects, so connection
            // failures can be written to the log.
            string appdata = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            LogPath = appdata + FrsAppFolderPath;

            // This will return the path to the directory where our master.sdf file should reside
            string masterdb = Path.Combine(appdata, MasterDatabaseFolderPath);

            // We now have the masterdb path and we need to add our filename to it
            masterdb = Path.Combine(masterdb, "master.sdf");

            // Before we connect our databases, we need to ensure that our path to the user's app data exists (if not we can't write our logs).
            if (!Directory.Exists(LogPath))
            {
                Directory.CreateDirectory(LogPath);
            }

            if(!ErrorLogger.IsCreated)
            {
                ErrorLogger.CreateLog(ErrorLogger.FileType.Text, LogPath, 5242880);
            }

            // Now we get our instances and connect to the correct databases.
            SystemData systemData = SystemData.Instance;
            FrsDatabase frs = FrsDatabase.Instance;

            // Set our log path - should be the same place we store our sdf.
            frs.LogPath = LogPath;

            // Guarded so that calling Initialize again does not reconnect the master database.
            if(!frs.System.IsConnected)
            {
                frs.System.Connect(masterdb);
            }

            // Next we connect to the map db - system data should have the map path - just need to append any sdf names
            string mapPath = Path.Combine(systemData.MapDirectory, string.Format("{0}.sdf", systemData.CurrentMapName));
            
            // Only a map named exactly "Test" is created when missing. Other missing maps just
            // clear the current map name.
            if (systemData.CurrentMapName == "Test")
            {
                // If so flag, we want to create a default test map.
                try
                {
                    // A connection to the same path is kept. A connection to a different path is
                    // closed and reopened on mapPath.
                    if (!frs.Map.IsConnected)
                    {
                        frs.Map.Connect(mapPath);
                    }
                    else if (frs.Map.DatabasePath != mapPath)
                    {
                        frs.Map.Disconnect();
                        frs.Map.Connect(mapPath);
                    }
                }
                catch (DatabaseFileNotFoundException)
                {
                    try
                    {
                        // Blank out the reg info for the default test map since this is mainly for testing w/o FRSX and activation isn't something a non-techy QA or QR person can do.
                        DefaultMapInfo.ActivationCode = string.Empty;
                        DefaultMapInfo.RegistrationNumber = string.Empty;
                        frs.CreateNewMap(mapPath, DefaultMapInfo, true); 
                    }
                    catch(InvalidDatabasePathException ex)
                    {
                        string msg = string.Format("Map directory is invalid:{0}", mapPath);
                        ErrorLogger.WriteErrorToLog(ex.ExceptionName, msg, ex.StackTrace);
                        throw;
                    }
                    catch (DiskFullForDatabaseException ex)
                    {
                        string msg = string.Format("Map Disk full.");
                        ErrorLogger.WriteErrorToLog(ex.ExceptionName, msg, ex.StackTrace);
                        throw;
                    }
                    catch (DatabaseFileAlreadyExistsException ex)
                    {
                        string msg = string.Format("a map of that name already exists. Please select a different map name." );
                        ErrorLogger.WriteErrorToLog(ex.ExceptionName, msg, ex.StackTrace);
                        throw;
                    }
                    catch (Exception ex)
                    {
                        string msg = string.Format("unhandled exception:{0}", ex.Message);
                        ErrorLogger.WriteErrorToLog("Exception", msg, ex.StackTrace);      
                        throw;
                    }
                }
                catch(DatabaseFileSharingException ex)
                {
                    string msg = string.Format("The map database is already in use.");
                    ErrorLogger.WriteErrorToLog(ex.ExceptionName, msg, ex.StackTrace);
                }
            }
            else
            {
                // If it's not for a test map, then we just want to connect to the database, no other side effects.
                try
                {
                    if (!frs.Map.IsConnected)
                    {
                        frs.Map.Connect(mapPath);
                    }
                    else if (frs.Map.DatabasePath != mapPath)
                    {
                        frs.Map.Disconnect();
                        frs.Map.Connect(mapPath);
                    }
                }
                catch (DatabaseFileNotFoundException)
                {
                    // Clear our system setting for the current map if we swtiched computers and can't find the database.
                    systemData.CurrentMapName = "";
                }
                catch (DatabaseFileSharingException ex)
                {
                    string msg = string.Format("The map database is already in use.");
                    ErrorLogger.WriteErrorToLog(ex.ExceptionName, msg, ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Determines whether [is valid folder path] [the specified path].
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns><c>true</c> if [is valid folder path] [the specified path]; otherwise, <c>false</c>.</returns>
        public static bool IsValidFolderPath(string path)
        {
            OperatingSystem osInfo = Environment.OSVersion;
            // Windows CE paths have no drive letter and must start with a backslash, as in
            // "\Storage\Maps". Desktop paths need a drive letter or a leading backslash, as in
            // "C:\Maps". Relative paths fail on both. Unix paths are rooted without a drive letter too, so
            // they are checked like Windows CE ones, with their slashes read as backslashes.
            Regex validDirectory = osInfo.Platform == PlatformID.WinCE || osInfo.Platform == PlatformID.Unix
                                       ? new Regex(
                                           @"^(\\{1}|((\\{1})[^\\]([^/:*?<>""|]*))+)$",
                                           RegexOptions.Compiled | RegexOptions.IgnoreCase)
                                       : new Regex(
                                           @"^(([a-zA-Z]\:)|(\\))(\\{1}|((\\{1})[^\\]([^/:*?<>""|]*))+)$",
                                           RegexOptions.Compiled | RegexOptions.IgnoreCase);

            return validDirectory.IsMatch(osInfo.Platform == PlatformID.Unix ? path.Replace('/', '\\') : path);
        }

        /// <summary>
        /// Determines whether [is valid file path] [the specified file path].
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns><c>true</c> if [is valid file path] [the specified file path]; otherwise, <c>false</c>.</returns>
        public static bool IsValidFilePath(string filePath)
        {
            // "C:\Maps\Test.sdf" passes and "C:\Maps" fails, because it has no extension.
            return IsValidFolderPath(filePath) && Path.HasExtension(filePath);
        }
    }
}
