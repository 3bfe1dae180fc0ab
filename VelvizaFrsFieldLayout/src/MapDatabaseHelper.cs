using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.Exceptions;
using Velviza.FRS.Logger;
using Velviza.Gps;

namespace Velviza.Frs.FieldLayout
{
    /// <summary>
    /// The sole responsibility of this class is to interact with the database to return data based on the map the user has open.
    /// </summary>
    public class MapDatabaseHelper
    {
        /// <summary>
        /// Cached filler positions. They may go stale if the map database changes elsewhere;
        /// RefreshFillerPlots re-reads them. The getters below guard against null because the
        /// database result is stored unchecked.
        /// </summary>
        private List<PlotPosition> _fillerPlots;

        private readonly Map _map;

        /// <summary>
        /// Initializes a new instance of the <see cref="MapDatabaseHelper"/> class using a map class.
        /// </summary>
        /// <param name="map">
        /// The map class used to populate objects to display.
        /// </param>
        public MapDatabaseHelper(Map map)
        {
            // Does not touch the database: MapCreated stays false and the filler list starts
            // empty.
            _map = map;
            _fillerPlots = new List<PlotPosition>();
            MapCreated = false;
        }

        /// <summary>
        /// This constructor assumes the Map database (not the system database) is currently connected so that the Map is created
        /// from that database.
        /// </summary>
        public MapDatabaseHelper()
        {
            // Requires a connected map; otherwise InvalidOperationException is thrown and no state
            // is set.
            if (FrsDatabase.Instance.Map.IsConnected)
            {
                _map = FrsDatabase.Instance.Map.ReadMapRecord();
                _fillerPlots = FrsDatabase.Instance.Map.GetFillerPlotPositions();
                MapCreated = true;
            }
            else
            {
                throw new InvalidOperationException("There is currently no open map. Please connect to a map.");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the map has been created.
        /// </summary>
        public bool MapCreated { get; private set; }

        /// <summary>
        /// Gets the map class used to populate objects to display.
        /// </summary>
        public Map Map
        {
            get
            {
                return _map;
            }
        }

        /// <summary>
        /// Gets the total number of plots in the map including usable plots and filler plots.
        /// </summary>
        public int TotalPlots
        {
            get
            {
                if (_map.MapSize != null)
                {
                    // Example: 10 ranges deep by 4 rows wide gives 40 plots. A map without a size
                    // counts as 0.
                    return _map.MapSize.RangesDeep * _map.MapSize.RowsWide;
                }

                return 0;
            }
        }

        /// <summary>
        /// Gets the number of plots that are filler plots.  This is eqaul to the number of filler plot positions.
        /// </summary>
        public int FillerPlots
        {
            get
            {
                if (_fillerPlots != null)
                {
                    return _fillerPlots.Count;
                }

                return 0;
            }
        }

        /// <summary>
        /// Gets the number of plots are are usable (not filler plots.)
        /// </summary>
        public int UsablePlots
        {
            get
            {
                if (_fillerPlots != null)
                {
                    // Example: 40 total plots with 3 filler positions gives 37 usable.
                    return TotalPlots - _fillerPlots.Count;
                }

                return TotalPlots;
            }
        }

        /// <summary>
        /// This method rereads the filler plot positions from the database and updates the internal field to reflect any changes.
        /// </summary>
        public void RefreshFillerPlots()
        {
            _fillerPlots = FrsDatabase.Instance.Map.GetFillerPlotPositions();
        }

        /// <summary>
        /// Gets the filler plot positions.
        /// </summary>
        public ReadOnlyCollection<PlotPosition> FillerPlotPositions
        {
            get
            {
                if (_fillerPlots != null)
                {
                    // The wrapper is a live view of the current list, so later Set/Remove calls
                    // show through it. After RefreshFillerPlots replaces the list, an older view
                    // still shows the old list.
                    return new ReadOnlyCollection<PlotPosition>(_fillerPlots);
                }

                return new ReadOnlyCollection<PlotPosition>(new List<PlotPosition>());
            }
        }

        /// <summary>
        /// Gets a value indicating whether the Map has data.
        /// </summary>
        public static bool MapHasData
        {
            get
            {
                // Only trait data records count; plot records alone do not make the map "have
                // data".
                return FrsDatabase.Instance.Map.GetRecordCountForTraitData() > 0;
            }
        }

        /// <summary>
        /// Gets a read-only collection of names of maps in the system database.
        /// </summary>
        public static ReadOnlyCollection<string> SystemDatabaseMapNames
        {
            get
            {
                List<MapInfo> maps = FrsDatabase.Instance.System.GetMapsAsList();
                List<string> names = new List<string>();
                foreach (MapInfo map in maps)
                {
                    names.Add(map.Name);
                }

                return new ReadOnlyCollection<string>(names);
            }
        }

        /// <summary>
        /// Gets a read-only collection of paths to maps in the map directory.  The list contains files
        /// with the specified map extension (.frs is default).
        /// </summary>
        public static ReadOnlyCollection<string> MapDirectoryMapsList
        {
            get
            {
                FrsDatabase frs = FrsDatabase.Instance;
                SystemData sys = SystemData.Instance;
                List<string> mapPaths = new List<string>();
                // A missing map directory yields an empty list rather than an exception.
                if (Directory.Exists(sys.MapDirectory))
                {
                    // Pattern is "*" plus the map extension, e.g. "*.frs".
                    string searchPattern = string.Format(CultureInfo.InvariantCulture, "*{0}", frs.Map.MapExtension);
                    mapPaths.AddRange(Directory.GetFiles(sys.MapDirectory, searchPattern));
                }

                return new ReadOnlyCollection<string>(mapPaths);
            }
        }

        /// <summary>
        /// This method looks at all Plots in the database and deletes the plot record from the database if the row or the 
        /// range is greater than the dimensions specified by the map size parameter.
        /// </summary>
        /// <param name="size">
        /// The size of the map to remove filler plots with.
        /// </param>
        public void RemovePlotsOutsideBounds(MapSize size)
        {
            // Rows and ranges equal to the size are kept, so the last valid position equals the
            // dimension. With a 10 x 4 size, range 11 or row 5 is deleted while range 10, row 4
            // stays. Every plot record outside is deleted, not just filler ones. The cached filler
            // list is not updated; call RefreshFillerPlots afterwards if it must match.
            List<PlotPosition> allPlots = FrsDatabase.Instance.Map.GetPositionsOfPlotRecords();
            foreach (PlotPosition plot in allPlots)
            {
                if (plot.Range > size.RangesDeep || plot.Row > size.RowsWide)
                {
                    // delete plot here.  Plot must exist because it was retrieved from the database.
                    Plot plotToDelete = FrsDatabase.Instance.Map.ReadPlotRecord(plot.Range, plot.Row);
                    if (plotToDelete != null)
                    {
                        FrsDatabase.Instance.Map.DeletePlot(plotToDelete);
                    }
                }
            }
        }

        /// <summary>
        /// This method removes all filler plots from the map.
        /// </summary>
        public void RemoveAllFillerPlots()
        {
            // Filler records are reset to Default rather than deleted. Cached positions with no
            // record are skipped, and the cache is cleared either way.
            foreach (PlotPosition plotPosition in _fillerPlots)
            {
                Plot plot = FrsDatabase.Instance.Map.ReadPlotRecord(plotPosition.Range, plotPosition.Row);
                if (plot != null)
                {
                    plot.PlotStatus = Plot.Status.Default;
                    FrsDatabase.Instance.Map.UpdatePlot(plot);
                }
            }

            _fillerPlots.Clear();
        }

        /// <summary>
        /// This method creates a new map database in the map directory.
        /// </summary>
        /// <param name="map">
        /// The table of values that will be written to the map database upon creation.
        /// </param>
        public static void CreateNewMap(Map map)
        {
            // Any open map is closed first. The file is named after the map, e.g. "Trial" becomes
            // "Trial.frs" in the map directory.
            if (FrsDatabase.Instance.Map.IsConnected)
            {
                FrsDatabase.Instance.Map.Disconnect();
            }

            // write the new map to the map directory.
            string newPath = Path.Combine(
                SystemData.Instance.MapDirectory,
                string.Format(CultureInfo.InvariantCulture, "{0}{1}", map.Name, FrsDatabase.Instance.Map.MapExtension));
            FrsDatabase.Instance.CreateNewMap(newPath, map, true);
        }

        /// <summary>
        /// Performs renaming of the a Database which resides at Map Level
        /// </summary>
        /// <param name="oldMapName">Old Map Name to Rename from</param>
        /// <param name="newMapName">New Map Name to Rename to</param>
        public static void RenameMap(
            string oldMapName,
            string newMapName,
            SystemDatabase systemDatabase,
            Velviza.Frs.Database.MapDatabase mapDatabase)
        {
            #region null argument checking

            // if the old name is null or empty, throw exception
            if (string.IsNullOrEmpty(oldMapName))
            {
                // Every failure is wrapped in MapRenameException so callers catch a single type.
                ArgumentNullException ex = new ArgumentNullException("oldMapName", "The old name of the map cannot be empty.");
                // this is a mapName not found exception
                throw new MapRenameException(ex.Message, ex);
            }

            // if the new name is null or empty, throw exception
            if (string.IsNullOrEmpty(newMapName))
            {
                ArgumentNullException ex = new ArgumentNullException("newMapName", "The new name of the map cannot be empty.");
                // this is a mapName not found exception
                throw new MapRenameException(ex.Message, ex);
            }
            #endregion

            // read the record with the old name out
            MapInfo mapInfo;
            try
            {
                mapInfo = systemDatabase.ReadMapInfoRecord(oldMapName);
            }
            catch (Database.Exceptions.DatabaseException ex)
            {
                // some intermediate database level exception thrown
                throw new MapRenameException(ex.Message, ex);
            }

            // if the map info wasn't found, throw exception
            if (mapInfo == null)
            {
                throw new MapRenameException("There was not map in the system database with the specified name.");
            }

            #region given what we got from the system database, lets validate it

            // if the old map's path is null, throw exception - it should have already existed, it was in the system database
            if (string.IsNullOrEmpty(mapInfo.Path))
            {
                InvalidOperationException ex = new InvalidOperationException("The map path cannot be empty.");
                throw new MapRenameException(ex.Message, ex);
            }
            #endregion

            #region paths for all the files involved
            string oldPath = mapInfo.Path;
            string pathOfAndBackup = Path.Combine(
                SystemData.Instance.MapDirectory,
                string.Format(CultureInfo.InvariantCulture, "{0}{1}.bak", oldMapName, FrsDatabase.Instance.Map.MapExtension));
            string newPath = Path.Combine(
                SystemData.Instance.MapDirectory,
                string.Format(CultureInfo.InvariantCulture, "{0}{1}", newMapName, FrsDatabase.Instance.Map.MapExtension));
            string oldPathLog = Path.Combine(
                Path.GetDirectoryName(oldPath),
                string.Format(CultureInfo.InvariantCulture, "{0}{1}", Path.GetFileNameWithoutExtension(oldPath), ".log"));
            #endregion

            #region rename the file (and log file) in an atomic way

            // if the map record doesn't already exist
            if (!File.Exists(oldPath))
            {
                throw new MapRenameException("The map doesn't exist at the specified map path.", new FileNotFoundException());
            }

            bool systemDatabaseChanged = false;
            bool mapDatabaseChanged = false;

            try
            {
                // check if the mapDatabase is connected to the file we are renaming, if so disconnect
                if (mapDatabase.IsConnected)
                {
                    mapDatabase.Disconnect();
                }

                // move the file and the log
                File.Copy(oldPath, pathOfAndBackup, true); 
                // File.Move throws when the destination exists, so an unchanged name skips the
                // move. The backup copy made just before still lets a failure restore the
                // original.
                if (oldPath != newPath)
                {
                    File.Move(oldPath, newPath);   
                }

                // The log beside the old file is deleted, not carried over to the new name.
                if (File.Exists(oldPathLog))
                {
                    File.Delete(oldPathLog);
                }

                // change the name of the map info, and then change the path
                mapInfo.Name = newMapName;
                mapInfo.Path = newPath;
                // write the updated map info value out
                systemDatabase.UpdateMapInfoRecord(oldMapName, mapInfo);
                // Both flags become true only after their step completes. The finally block treats
                // anything short of both as a failed rename.
                systemDatabaseChanged = true;

                // reconnect to the new database, and update the map object
                mapDatabase.Connect(mapInfo.Path);
                Map map = mapDatabase.ReadMapRecord();
                map.Name = newMapName;
                mapDatabase.UpdateMap(map);
                mapDatabaseChanged = true;
            }
            catch (DatabaseException ex)
            {
                // Only these four exception types are wrapped. Others propagate unchanged, but the
                // finally block still rolls back.
                throw new MapRenameException("An error occurred while renaming the map.", ex);
            }
            catch (IOException ex)
            {
                throw new MapRenameException("An error occurred while renaming the map.", ex);
            }
            catch (NotSupportedException ex)
            {
                throw new MapRenameException("An error occurred while renaming the map.", ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                throw new MapRenameException("An error occurred while renaming the map.", ex);
            }
            finally 
            {
                // if anything was changed and it wasn't committed, undo the rename
                if (!systemDatabaseChanged || !mapDatabaseChanged)
                {
                    // if the mapDatabase isn't disconnected, this check isn't needed.  It is just here in case
                    // someone changes the code later.
                    if (mapDatabase.IsConnected)
                    {
                        mapDatabase.Disconnect();
                    }

                    // move it back (but don't delete the back up)
                    if (File.Exists(pathOfAndBackup))
                    {
                        // Overwrites the old path from the backup, restoring the original contents
                        // even if the move already happened.
                        File.Copy(pathOfAndBackup, oldPath, true);
                    }

                    // fix the system database
                    if (systemDatabaseChanged)
                    {
                        mapInfo.Name = oldMapName;
                        mapInfo.Path = oldPath;
                        systemDatabase.UpdateMapInfoRecord(newMapName, mapInfo);
                    }
                }

                // delete the backup in all cases (no matter what)
                if (File.Exists(pathOfAndBackup))
                {
                    try
                    {
                        // A failed backup delete is only logged, so it cannot replace the rename's
                        // own outcome or exception.
                        File.Delete(pathOfAndBackup);
                    }
                    catch (IOException ex)
                    {
                        ErrorLogger.WriteErrorToLog("IOException", ex.Message, ex.StackTrace);
                    }
                }

                // if the databasehelper isn't already connected, make sure it is pointing to the right thing.
                if (!mapDatabase.IsConnected)
                {
                    // On success mapInfo.Path is the new path; after a rolled-back system update
                    // it is the old path again.
                    mapDatabase.Connect(mapInfo.Path);
                }
            } 
            #endregion
        }

        /// <summary>
        /// Updates the description of a map in the system database and in the map database
        /// </summary>
        /// <param name="map">Map Object, must have connected to the database</param>
        /// <param name="oldDescription">Old Description to update from</param>
        /// <param name="newDescription">New Description to update to</param>
        public static void UpdateMapDescription(Map map, string oldDescription, string newDescription, SystemDatabase systemDatabase, Velviza.Frs.Database.MapDatabase mapDatabase)
        {
            // Order: the system record first, then the map database. Nothing is caught, so
            // exceptions still reach the caller after the finally block runs.
            bool systemDatabaseChanged = false;
            bool mapDatabaseChanged = false;
            MapInfo mapInfo = null;
            try
            {
                // Read out the MapInfo Record we are going to update
                mapInfo = systemDatabase.ReadMapInfoRecord(map.Name);
                mapInfo.Description = newDescription;

                // Updating the system database
                systemDatabase.UpdateMapInfoRecord(mapInfo.Name, mapInfo);
                systemDatabaseChanged = true;

                // Updating the database
                map.Description = newDescription;
                mapDatabase.UpdateMap(map);
                mapDatabaseChanged = true;
            }
            finally
            {
                if (!mapDatabaseChanged)
                {
                    if (systemDatabaseChanged)
                    {
                        // The caller's oldDescription is what gets written back; it is not re-read
                        // from either database.
                        mapInfo.Description = oldDescription;
                        systemDatabase.UpdateMapInfoRecord(mapInfo.Name, mapInfo);
                        map.Description = oldDescription;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes a Map from the Database, including any log file
        /// Note this routine assumes it is used from the List Maps screen where you can only delete maps that are in closed state
        /// </summary>
        /// <param name="map">MapInfo containing map record to delete</param>
        public static void DeleteMap(MapInfo map)
        {
            // Order matters: the catalogue entry and current-map name go first, then any
            // connection is closed so the file can be deleted.
            SystemData sys = SystemData.Instance;

            // check to see if this map is the selected one first
            if (sys.CurrentMapName == map.Name)
            {
                // clear the current map name
                sys.CurrentMapName = string.Empty;
            }

            // removing the MapInfoRecord from the System Database
            FrsDatabase.Instance.System.DeleteMapInfoRecord(map.Name);

            // check if the map is connected first, and if so disconnect for the mapDatabase
            if (FrsDatabase.Instance.Map.IsConnected)
            {
                // Closes whatever map is connected, not only the one being deleted.
                FrsDatabase.Instance.Map.Disconnect();
            }

            // remove the actual database
            string path = map.Path;
            File.Delete(path);

            // calculate the path for the associated log file and remove it
            string pathLog = path.Replace(FrsDatabase.Instance.Map.MapExtension, ".log");
            // Replace swaps every occurrence of the extension in the path, e.g. "\Maps\A.frs"
            // becomes "\Maps\A.log". File.Delete does not throw for a missing file, so a map
            // without a log is fine.
            File.Delete(pathLog);
        }

        /// <summary>
        /// This method sets the plot at the specified plot position to a filler plot.
        /// </summary>
        /// <param name="plotPosition">
        /// The plot position to set as a filler plot.
        /// </param>
        public void SetPlotAsFillerPlot(PlotPosition plotPosition)
        {
            // Does nothing without a connected map.
            if (FrsDatabase.Instance.Map.IsConnected)
            {
                // determine if the Position is in the local list
                int index = _fillerPlots.FindIndex((PlotPosition p) =>
                    {
                        return p.Range == plotPosition.Range && p.Row == plotPosition.Row;
                    });

                // The cache, not the database, decides membership. Positions already cached are
                // ignored, so repeated calls add no duplicates.
                if (index == -1)
                {
                    // determine if the Plot in the map table
                    Plot plot = FrsDatabase.Instance.Map.ReadPlotRecord(plotPosition.Range, plotPosition.Row);
                    // A position with no plot record gets a new record created already marked as
                    // filler.
                    if (plot == null)
                    {
                        // add an empty plot record
                        plot = new Plot(plotPosition, plotPosition)
                                          {
                                              PlotStatus = Plot.Status.FillerPlot
                                          };
                        FrsDatabase.Instance.Map.AddPlotRecord(plot);
                    }
                    else
                    {
                        plot.PlotStatus = Plot.Status.FillerPlot;
                        FrsDatabase.Instance.Map.UpdatePlot(plot);
                    }

                    // update the local collection
                    _fillerPlots.Add(new PlotPosition(plotPosition.Range, plotPosition.Row));
                }
            }
        }

        /// <summary>
        /// This method sets the plot at the specified plot position to a default (usable) plot.
        /// </summary>
        /// <param name="plotPosition">
        /// The plot position to set as a default plot.
        /// </param>
        public void SetPlotAsDefaultPlot(PlotPosition plotPosition)
        {
            if (FrsDatabase.Instance.Map.IsConnected)
            {
                // determine if the Position is in the local list
                int index = _fillerPlots.FindIndex((PlotPosition p) =>
                    {
                        return p.Range == plotPosition.Range && p.Row == plotPosition.Row;
                    });

                // Only cached filler positions are changed; a position missing from the cache is
                // left as is, even if its record says filler.
                if (index != -1)
                {
                    // determine if the plot is in the map table
                    Plot plot = FrsDatabase.Instance.Map.ReadPlotRecord(plotPosition.Range, plotPosition.Row);
                    if (plot == null)
                    {
                        // add an empty plot record
                        plot = new Plot(plotPosition, plotPosition)
                        {
                            PlotStatus = Plot.Status.Default
                        };
                        FrsDatabase.Instance.Map.AddPlotRecord(plot);
                    }
                    else
                    {
                        plot.PlotStatus = Plot.Status.Default;
                        FrsDatabase.Instance.Map.UpdatePlot(plot);
                    }

                    // update the local collection
                    _fillerPlots.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// This method updates the Map object and the Map database with the base corner GPS coordinates
        /// specified in the parameters.
        /// </summary>
        /// <param name="bottomLeft">This GPS coordinate will be used as the bottom left base corner.</param>
        /// <param name="bottomRight">This GPS coordinate will be used as the bottom right base corner.</param>
        public void UpdateMapCornerGpsCoordinates(GpsCoordinate bottomLeft, GpsCoordinate bottomRight)
        {
            // Without a connected map, neither the in-memory map nor the database is changed.
            if (FrsDatabase.Instance.Map.IsConnected)
            {
                _map.BaseLeftLatitude = bottomLeft.LatitudeDecimal;
                _map.BaseLeftLongitude = bottomLeft.LongitudeDecimal;
                _map.BaseRightLatitude = bottomRight.LatitudeDecimal;
                _map.BaseRightLongitude = bottomRight.LongitudeDecimal;
                // The whole map record is written, including any other unsaved changes on _map.
                FrsDatabase.Instance.Map.UpdateMap(_map);
            }
        }

        /// <summary>
        /// This method returns the description of the map located at the specified path.
        /// </summary>
        /// <param name="path">
        /// The path to look up the description.
        /// </param>
        /// <returns>
        /// The description of the map, or empty string if the the map or description doesn't exist at the specified path.
        /// </returns>
        public static string GetDescriptionOfMap(string path)
        {
            FrsDatabase frsDatabase = FrsDatabase.Instance;
            string description = string.Empty;

            try
            {
                // open the database
                frsDatabase.Map.Connect(path);

                // if the connection suceeds, read the record
                Map map = frsDatabase.Map.ReadMapRecord();

                // get the description
                description = map.Description;

                // close the map
                frsDatabase.Map.Disconnect();
            }
            catch (InvalidDatabasePathException ex)
            {
                // Only an invalid path is handled. The user is told, the error is logged, and an
                // empty description is returned.
                FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("MapScreenGetDescriptionErrorMessage"));
                string message = string.Format(CultureInfo.InvariantCulture, "Invalid database path: {0}", path);
                ErrorLogger.WriteErrorToLog(ex.ExceptionName, message, ex.StackTrace);
            }

            return description;
        }

        /// <summary>
        /// Synchronize the map directory maps to the system database
        /// </summary>
        public static void SyncMapsDirectoryToSystemDatabase(ReadOnlyCollection<MapInfo> mapsInDatabase, IEnumerable<string> mapsInDirList)
        {
            // first lets add any new maps
            List<MapInfo> maps = new List<MapInfo>(mapsInDatabase);
            
            FrsDatabase frs = FrsDatabase.Instance;
            foreach (string mapPath in mapsInDirList)
            {
                // Maps are matched by file name without extension, using exact, case-sensitive
                // comparison.
                string mapName = Path.GetFileNameWithoutExtension(mapPath);
                // see if the map is already in the database
                int index = maps.FindIndex((MapInfo m) => { return m.Name == mapName; });
                // Only adds missing maps. Catalogue entries whose file has gone are never removed
                // here.
                if (index == -1)
                {
                    MapInfo mapInfo = new MapInfo() { Name = mapName, Path = mapPath, CreationDate = File.GetCreationTime(mapPath), Description = GetDescriptionOfMap(mapPath) };
                    // Checked only after GetDescriptionOfMap has connected to and disconnected
                    // from this file.
                    if (!FrsDatabase.Instance.Map.IsOlderDatabase)
                    {
                        frs.System.AddMapInfoRecord(mapInfo);
                    }
                }
            }
        }
    }
}
