/*
 * Keeps the list of maps known to the system database in step with the map files in the map
 * directory and presents it sorted. Maps and MapsInDirList load lazily and stay cached;
 * LoadMapsFromSystemDb compares their counts and, when they differ, deletes every system map
 * record and re-adds one for each file, reading each file's description and correcting its stored
 * name. Sort order cycles through four modes whose labels SortText returns, and DeleteMap removes
 * a map from the database, the cached list and the current-map setting.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.Exceptions;
using Velviza.FRS.Logger;

namespace Velviza.FRS.Base.GuiLogic
{
    public class MapsLogic
    {

        #region Fields (6)

        private FrsDatabase _database;
        /// <summary>
        /// Index into the four sort modes: 0 A to Z, 1 Z to A, 2 newest first and 3 oldest first.
        /// Starting at 1 means the first load of Maps sorts Z to A.
        /// </summary>
        private int _sortIndex = 1;
        private List<MapInfo> _maps;
        private List<string> _mapsInDirList;
        private string[] _sortText;

        #endregion Fields

        #region Properties (6)

        public string SortText
        {
            get
            {
                if (_sortText == null)
                {
                    // Labels are in the same order as the cases of SortMapsList, so the label at
                    // _sortIndex names the sort now applied.
                    _sortText = new string[] { FrsBase.GetResourceString("AToZSort"),  FrsBase.GetResourceString("ZToASort"),
                                               FrsBase.GetResourceString("NewestSort"), FrsBase.GetResourceString("OldestSort")};
                }

                return _sortText[_sortIndex];
            }
        }

        /// <summary>
        /// Gets the database interface for the system database.
        /// </summary>
        public FrsDatabase Database
        {
            get
            {
                if (_database == null)
                {
                    _database = FrsDatabase.Instance;
                }
                return _database;
            }
        }

        /// <summary>
        /// Last SQLCE exception error sting.
        /// </summary>
        public string LastErrorMessage { get; set; }

        public List<MapInfo> Maps
        {
            get
            {
                if (_maps == null)
                {
                    _maps = Database.System.GetMapsAsList();
                    // Sorts with the current mode without moving on to the next one.
                    SortMapsList(false);
                }
                return _maps;
            }
        }

        public List<string> MapsInDirList
        {
            get
            {
                if (_mapsInDirList == null)
                {
                    _mapsInDirList = GetListOfMapsInDir();
                }
                return _mapsInDirList;
            }
        }

        /// <summary>
        /// Determines if the number of maps in the maps directory, and the database do not match.
        /// </summary>
        public bool NeedToSyncMapsFolderAndDatabase
        {
            get
            {
                // Only counts are compared, so a file renamed on disk, with the same number of
                // maps on each side, reports no need to sync.
                return !(MapsInDirList.Count == Maps.Count);
            }
            
        }

        #endregion Properties

        #region Methods (12)

        // Public Methods (6) 

        /// <summary>
        /// Searches the data directory and finds all of the map files. It compares the names found,
        /// to the names in the system map list table. If not found, pull out the reference data, and create
        /// a system map record in the database.
        /// </summary>
        /// <param name="mapsInDb"></param>
        /// <param name="mapsInDirList"></param>
        public void AddMapsInDirToSystemDatabase(IList<MapInfo> mapsInDb, IEnumerable<string> mapsInDirList)
        {
            foreach (var path in mapsInDirList)
            {
                string mapName = Path.GetFileNameWithoutExtension(path);
                if (mapsInDb.Count > 0)
                {
                    int count = 0;
                    // Scans mapsInDb by name until a match or the end; a match means the file
                    // already has a record and is skipped, and an empty list means every file gets
                    // one.
                    while ((count < mapsInDb.Count) && (mapName != mapsInDb[count].Name))
                    {
                        count++;
                    }
                    if ((count < mapsInDb.Count) && (mapName == mapsInDb[count].Name))
                    {
                        continue;
                    }
                }
                // CreationDate comes from the file's creation time, and reading the description
                // opens the map file, which may also rewrite the name stored in it.
                var map = new MapInfo
                              {
                                  Name = mapName,
                                  Path = path,
                                  CreationDate = (SqlDateTime)File.GetCreationTime(path),
                                  Description = GetMapDescriptionAndUpdateMapName(path)
                              };

                Database.System.AddMapInfoRecord(map);
            }
        }
        /// <summary>
        /// Deletes a map from the system. This includes deleting the file from the disk.
        /// </summary>
        /// <param name="mapName"></param>
        /// <returns></returns>
        public bool DeleteMap(string mapName)
        {
            if (string.IsNullOrEmpty(mapName))
                throw new ArgumentNullException(mapName);

            SystemData sysData = SystemData.Instance;

            // The current map name is cleared before the delete is tried, so a failed delete below
            // still leaves no current map.
            if (sysData.CurrentMapName == mapName)
            {
                sysData.CurrentMapName = string.Empty;
            }

            FrsDatabase db = FrsDatabase.Instance;

            // Each caught failure records its message in LastErrorMessage, logs, and returns false
            // before the cached Maps list is touched.
            try
            {                
                db.DeleteMap(mapName);

            }
            catch (DatabaseException de)
            {
                LastErrorMessage = de.Message;
                ErrorLogger.WriteErrorToLog("unable to delete map:{0}",mapName);
                return false;
            }
            catch (ArgumentNullException anEx)
            {
                LastErrorMessage = anEx.Message;
                ErrorLogger.WriteErrorToLog("Map name can not be null.");
                return false;
            }
            catch (ArgumentException argEx)
            {
                LastErrorMessage = argEx.Message;
                ErrorLogger.WriteErrorToLog("Is something wrong with this map name:'{0}'", mapName);
                return false;
            }
            catch (IOException ioEx)
            {
                LastErrorMessage = ioEx.Message;
                ErrorLogger.WriteErrorToLog("IO exception? What? Who left it? map name:'{0}'", mapName);
                return false;
            }
            catch (NotSupportedException ns)
            {
                LastErrorMessage = ns.Message;
                ErrorLogger.WriteErrorToLog("Damn it Jim. I'm a Doctor not a function!:'{0}'", mapName);
                return false;
            }            

            int mapIndex = -1;
            try
            {
                // If _maps is null, this reads the list fresh from the database, where the map is
                // already gone, so the index is -1 and nothing is removed; the method still
                // returns true.
                mapIndex = Maps.FindIndex((MapInfo map) => map.Name == mapName);
            }
            catch (ArgumentNullException argEx)
            {
                ErrorLogger.WriteErrorToLog("Can not find map name: {0} Exception:{1}", mapName, argEx.Message);
                return false;
            }
            
            if (mapIndex != -1)
            {
                try
                {
                    Maps.RemoveAt(mapIndex);
                }
                catch (ArgumentOutOfRangeException argOut)
                {
                    ErrorLogger.WriteErrorToLog("Can not remove map info at index: {0} exception:{1}", mapIndex, argOut.Message);
                }                
            }

            return true;
        }
        public List<string> GetListOfMapsInDir()
        {
            SystemData sysData = SystemData.Instance;
            var returnList = new List<string>();
            
            // A missing directory gives an empty list rather than an exception.
            if (Directory.Exists(sysData.MapDirectory))
            {
                // The search pattern is an asterisk followed by the map database's extension, and
                // Directory.GetFiles returns paths that include the map directory.
                string searchPattern = string.Format("*{0}", Database.Map.MapExtension);

                string[] files = Directory.GetFiles(sysData.MapDirectory, searchPattern);

                foreach (var f in files)
                {
                    returnList.Add(f);
                }
            }
            return returnList;
        }
        /// <summary>
        /// This function connects to the map database. It reads the map description and refreshes the file
        /// if the file name changed. This is important because a user might change a map name via windows.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public string GetMapDescriptionAndUpdateMapName(string path)
        {
            string mapDescription = string.Empty;

            // Any failure other than InvalidDatabasePathException reaches the caller; that one is
            // logged and the description comes back empty.
            try
            {
                Database.Map.Connect(path);


                Map mapFileInfo = Database.Map.ReadMapRecord();
                mapDescription = mapFileInfo.Description;
                string currentFileName = Path.GetFileNameWithoutExtension(path);
                // Example: a file renamed on disk to North keeps its old name in its own map
                // record until this step writes North into it.
                if (mapFileInfo.Name != currentFileName)
                {
                    mapFileInfo.Name = currentFileName;
                    Database.Map.UpdateMap(mapFileInfo);
                }

                Database.Map.Disconnect();
            }
            catch (InvalidDatabasePathException ipEx)
            {
                string userData = string.Format("Invalid database path.:{0}",path);
                ErrorLogger.WriteErrorToLog(ipEx.ExceptionName, userData, ipEx.StackTrace);
            }
           
            return mapDescription;
        }
        /// <summary>
        /// Loads maps from the system database.
        /// </summary>
        public void LoadMapsFromSystemDb()
        {
            // When the counts differ, every system record is deleted and Maps is emptied first, so
            // AddMapsInDirToSystemDatabase finds no matches and adds a record for each file;
            // clearing _maps then makes the next read load the new records.
            if (NeedToSyncMapsFolderAndDatabase)
            {
                RemoveMapsFromSystemMapInfo();
                AddMapsInDirToSystemDatabase(Maps, MapsInDirList);
                _maps = null;
            }
            // With no argument the sort index advances, so each load also moves the list on to the
            // next sort mode.
            SortMapsList();
        }

        /// <summary>
        /// Reloads the maps from the database.
        /// </summary>
        public void ReloadMaps()
        {
            // Only the database list is dropped; MapsInDirList keeps its cached file paths.
            _maps = null;
        }

        /// <summary>
        /// Sorts the map list.
        /// </summary>
        public void SortMapsList()
        {
            SortMapsList(true);
        }

       
        public void SortMapsList(bool incrementSortIndex)
        {
            // The index wraps from 3 back to 0, so repeated calls cycle through A to Z, Z to A,
            // newest, oldest and back.
            if (incrementSortIndex)
            {
                if (_sortIndex == 3)
                {
                    _sortIndex = 0;
                }
                else
                {
                    _sortIndex++;
                }
            }

            switch (_sortIndex)
            {
                case 0: //A - Z
                    Maps.Sort((m1, m2) => m1.Name.CompareTo(m2.Name));
                    break;
                case 1: //Z - A
                    // Swapping the lambda's parameter names reverses the comparison, giving
                    // descending name order here and newest-first below.
                    Maps.Sort((m2, m1) => m1.Name.CompareTo(m2.Name));
                    break;
                case 2: //Newest first
                    Maps.Sort((m2, m1) => m1.CreationDate.CompareTo(m2.CreationDate));
                    break;
                case 3: //Oldest first
                    Maps.Sort((m1, m2) => m1.CreationDate.CompareTo(m2.CreationDate));
                    break;
                default:
                    Maps.Sort((m1, m2) => m1.Name.CompareTo(m2.Name));
                    break;
            }
        }

        // Private Methods (1) 

        /// <summary>
        /// Removes all maps from the system map info table. This does not remove the actual map files however.
        /// </summary>
        private void RemoveMapsFromSystemMapInfo()
        {
            // Reading Maps here loads it from the database if it is not cached yet, so every
            // stored record is deleted before the cached list is emptied.
            foreach (var map in Maps)
            {
                Database.System.DeleteMapInfoRecord(map.Name);
            }
            Maps.Clear();
        } 

        #endregion Methods

    }
}
