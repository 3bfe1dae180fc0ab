/*
 * Exports data from local map databases on a background thread. The Maps property lists the map
 * files in the preferences' map directory once and caches them. A caller picks a map through
 * SelectedMapIndex, which scopes Identifiers, the move methods and IncludePreviouslyExportedData
 * to that map. Identifier lists and database connections are loaded per map on first need and kept
 * in dictionaries that the UI-facing members and the export thread share. StartExporting launches
 * ExportAllMaps, which checks activation codes, writes one file per checked map through
 * MapDataExporter and reports through ProgressChanged. StopExporting or Dispose ends the thread,
 * and Dispose also closes the open connections.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Velviza.Activation;
using Velviza.Frs.Database.Data;
using Velviza.FRS.Database.DataCollections;
using Velviza.Frs.Database.Exceptions;
using Velviza.Frs.Database;
using Velviza.FRS.Database.Export;
using Velviza.FRS.Datalink.Base.Types;
using Velviza.FRS.Logger;

#endregion

namespace Velviza.FRS.Datalink.Base.Logic
{
    public class MapDataExportController : IDisposable
    {
        #region Private Member Fields

        /// <summary>
        /// Holds one open MapDatabase per map. FillIdentifiers or CheckMapsForActivationCode opens
        /// it on first need, the export reuses it, and only Dispose disconnects it.
        /// </summary>
        private readonly Dictionary<MapInfo, MapDatabase> _databaseConnections;

        private readonly FileUtilities _fileExplorer;
        /// <summary>
        /// Cached identifier list for each map whose identifiers have been loaded, kept ordered so
        /// that each item's SortOrder equals its index in the list.
        /// </summary>
        private readonly Dictionary<MapInfo, List<Identifier>> _identifiers;
        /// <summary>
        /// Per-map include-previous-data flag. Maps seeds every listed map with false, so
        /// IncludePreviouslyExportedData and ExportAllMaps can index it without a key check.
        /// </summary>
        private readonly Dictionary<MapInfo, bool> _includePreviousData;
        private readonly Preferences _preferences;
        private Thread _exportThread;
        private List<MapInfo> _maps;
        private string _outputDirectory;
        /// <summary>
        /// True means idle. StartExporting clears it, and it is set again by StopExporting or when
        /// the export thread ends. It serves both as the cancel signal that ExportAllMaps polls and
        /// as the inverse of IsExporting.
        /// </summary>
        private bool _stopExporting = true;

        #endregion

        #region Constructors

        public MapDataExportController(Preferences preferences, FileUtilities fileExplorer)
        {
            _preferences = preferences;
            _fileExplorer = fileExplorer;
            _databaseConnections = new Dictionary<MapInfo, MapDatabase>();
            _identifiers = new Dictionary<MapInfo, List<Identifier>>();
            _includePreviousData = new Dictionary<MapInfo, bool>();

            // -1 means no map is selected; while it is negative, the members that depend on the
            // selection return a default or do nothing.
            SelectedMapIndex = -1;
        }

        #endregion

        #region Public Members

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the index of the selected map.
        /// </summary>
        /// <value>The index of the selected map.</value>
        public int SelectedMapIndex { get; set; }

        /// <summary>
        /// Gets the maps in the current db directory.
        /// </summary>
        /// <value>The maps.</value>
        public List<IListable> Maps
        {
            get
            {
                // The map list is built only on the first read; later reads return the cached list
                // even if files on disk have changed.
                if (_maps == null)
                {
                    _maps = new List<MapInfo>();

                    // Every dot is removed from the configured extension before the lookup, so
                    // ".ext" is passed as "ext".
                    List<DataFileInfo> mapFilenames = _fileExplorer.GetLocalFiles(_preferences.MapDirectory,
                                                                                  _preferences.MapExtension.Replace(".", String.Empty));

                    foreach (DataFileInfo mapFilename in mapFilenames)
                    {
                        var item = new MapInfo
                                       {
                                           Path = mapFilename.FullPath,
                                           Name = mapFilename.Name
                                       };

                        _maps.Add(item);
                        // Seeding the flag here is what lets the include-previous-data lookups
                        // find an entry for every listed map.
                        _includePreviousData.Add(item, false);
                    }
                }
                // A new list is returned on each read, so callers cannot reorder _maps. The
                // MapInfo objects inside are the same instances whose IsChecked the export reads.
                return new List<IListable>(_maps.ToArray());
            }
        }

        /// <summary>
        /// Gets the identifiers for the current selected map.
        /// </summary>
        /// <value>The identifiers.</value>
        public List<IListable> Identifiers
        {
            get
            {
                // Returns null rather than an empty list when nothing is selected.
                if (SelectedMapIndex < 0)
                {
                    return null;
                }
                // Relies on Maps having been read, so that _maps holds the list the index refers
                // to.
                MapInfo mapInfo = _maps[SelectedMapIndex];
                // The first read for a map opens its database and loads its identifiers, all
                // checked. Later reads reuse the cached list, so the checks and order set by the
                // user persist.
                FillIdentifiers(mapInfo);
                // A copy of the list is returned, but the Identifier objects are shared, so
                // toggling IsChecked on them changes what ExportAllMaps exports.
                return new List<IListable>(_identifiers[mapInfo].ToArray());
            }
        }

        /// <summary>
        /// Moves the identifier up 1 position.
        /// </summary>
        /// <param name="identifierIndex">Index of the identifier.</param>
        public void MoveIdentifierUp(int identifierIndex)
        {
            // Expects Identifiers to have been read for the selected map, because the dictionary
            // lookup below has no key check.
            if (SelectedMapIndex > -1)
            {
                MapInfo mapInfo = _maps[SelectedMapIndex];
                List<Identifier> identifiers = _identifiers[mapInfo];

                // FillIdentifiers numbers items 0..n-1 by position, so decrementing the item and
                // incrementing its predecessor swaps their SortOrder values. For example, orders
                // [0,1,2] with index 2 become [0,2,1], and the sort moves the item to position 1.
                // Index 0 is left alone.
                if (identifiers.Count > 1 && identifierIndex > 0)
                {
                    --identifiers[identifierIndex].SortOrder;
                    ++identifiers[identifierIndex - 1].SortOrder;
                    // The orders stay distinct after the swap, so the sort has only one possible
                    // result.
                    identifiers.Sort(
                        (m1, m2) => m1.SortOrder.CompareTo(m2.SortOrder));
                }
            }
        }

        /// <summary>
        /// Moves the identifier down 1 position.
        /// </summary>
        /// <param name="identifierIndex">Index of the identifier.</param>
        public void MoveIdentifierDown(int identifierIndex)
        {
            if (SelectedMapIndex > -1)
            {
                MapInfo mapInfo = _maps[SelectedMapIndex];
                List<Identifier> identifiers = _identifiers[mapInfo];

                // Negative indexes and the last item (index Count - 1) are left alone. Otherwise
                // the item and its successor swap SortOrder values; for example, orders [0,1,2]
                // with index 0 become [1,0,2] before the sort.
                if (identifierIndex > -1 && identifierIndex < identifiers.Count - 1)
                {
                    ++identifiers[identifierIndex].SortOrder;
                    --identifiers[identifierIndex + 1].SortOrder;
                    identifiers.Sort(
                        (m1, m2) => m1.SortOrder.CompareTo(m2.SortOrder));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to include previously exported data for the current selected map.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if should include previously exported data; otherwise, <c>false</c>.
        /// </value>
        public bool IncludePreviouslyExportedData
        {
            get
            {
                // With no selection, the getter reports false and the setter discards the value.
                if (SelectedMapIndex < 0)
                {
                    return false;
                }
                MapInfo mapInfo = _maps[SelectedMapIndex];
                return _includePreviousData[mapInfo];
            }
            set
            {
                if (SelectedMapIndex < 0)
                {
                    return;
                }
                MapInfo mapInfo = _maps[SelectedMapIndex];
                _includePreviousData[mapInfo] = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the controller is currently exporting map data.
        /// </summary>
        /// <value><c>true</c> if exporting; otherwise, <c>false</c>.</value>
        public bool IsExporting
        {
            // Reads the idle flag, so this is true as soon as StartExporting returns and false
            // once the thread finishes or is stopped.
            get { return !_stopExporting; }
        }

        /// <summary>
        /// Gets/Sets the export directory path
        /// </summary>
        public string ExportPath
        {
            get { return _preferences.ExportDirectory; }
            // Writes straight into the shared Preferences object; this setter does not save it.
            set { _preferences.ExportDirectory = value; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised from the export thread, not the UI thread, with the same ProgressChangedEventArgs
        /// instance changed between raises; handlers that update controls therefore run off the UI
        /// thread.
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Starts the export process.
        /// </summary>
        /// <param name="outputDirectory">The output directory (assumes the directory exists already).</param>
        public void StartExporting(string outputDirectory)
        {
            // The directory and the flag are set before the thread starts, so ExportAllMaps sees
            // them and IsExporting is already true on return. ExportAllMaps creates the directory
            // if it is missing.
            _outputDirectory = outputDirectory;
            _stopExporting = false;
            // Each call creates a new thread and replaces the reference to any earlier one.
            _exportThread = new Thread(ExportAllMaps)
                                {
                                    Name = "Map Export Thread"
                                };
            _exportThread.Start();
        }

        /// <summary>
        /// Stops the export process.
        /// </summary>
        public void StopExporting()
        {
            // ExportAllMaps polls the flag before each map and while filtering identifiers, so it
            // stops at its next check. An ExportMap call already running is not interrupted by the
            // flag.
            _stopExporting = true;
            // Waits up to 5 seconds for the thread to finish before aborting it.
            if (!_exportThread.Join(5000))
            {
                try
                {
                    // On the export thread, the abort lands in the general catch of ExportAllMaps,
                    // which logs it and skips the error dialog because _stopExporting is already
                    // true; its finally block still runs CleanUpThread.
                    _exportThread.Abort();
                }
                catch (ThreadAbortException) //Ignored
                {
                }
            }
        }

        #endregion

        #endregion

        #region Private Members

        #region Methods

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only a running export is stopped; once the thread has ended, CleanUpThread has
                // already reset both fields.
                if (_exportThread != null && !_stopExporting)
                {
                    StopExporting();
                }

                // Closes the connections opened while loading identifiers, checking activation or
                // exporting; the MapDatabase objects stay in the dictionary.
                if (_databaseConnections != null)
                {
                    foreach (var kvp in _databaseConnections)
                    {
                        if (kvp.Value.IsConnected)
                        {
                            kvp.Value.Disconnect();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads a map's identifiers at most once. It opens and caches the database connection if
        /// needed, sorts by the stored SortOrder, renumbers the items by position and marks each
        /// one checked. Both the Identifiers getter and the export thread call it.
        /// </summary>
        private void FillIdentifiers(MapInfo mapInfo)
        {
            if (!_identifiers.ContainsKey(mapInfo))
            {
                if (!_databaseConnections.ContainsKey(mapInfo))
                {
                    var mapDatabase = new MapDatabase();
                    mapDatabase.Connect(mapInfo.Path);
                    _databaseConnections.Add(mapInfo, mapDatabase);
                }
                _identifiers.Add(mapInfo, _databaseConnections[mapInfo].GetIdentifersAsList(false));
                _identifiers[mapInfo].Sort((m1, m2) => m1.SortOrder.CompareTo(m2.SortOrder));
                // Renumbering makes positions and orders match for the move methods; for example,
                // stored orders 3, 5, 9 become 0, 1, 2.
                for (int i = 0; i < _identifiers[mapInfo].Count; i++)
                {
                    _identifiers[mapInfo][i].SortOrder = i;
                }
                foreach (Identifier identifier in _identifiers[mapInfo])
                {
                    identifier.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Runs before the maps are counted, so a map that fails validation is unchecked and drops
        /// out of both the progress total and the export. For each checked map it opens a
        /// connection if none exists yet, then reads the activation and registration codes.
        /// </summary>
        private void CheckMapsForActivationCode()
        {
            try
            {
                MapDatabase mapDatabase;
                foreach (MapInfo mapInfo in _maps)
                {
                    if (mapInfo.IsChecked)
                    {
                        if (!_databaseConnections.ContainsKey(mapInfo))
                        {
                            mapDatabase = new MapDatabase();
                            mapDatabase.Connect(mapInfo.Path);
                            _databaseConnections.Add(mapInfo, mapDatabase);
                        }
                        else
                        {
                            mapDatabase = _databaseConnections[mapInfo];
                        }
                        if (mapDatabase != null)
                        {
                            string activationCode;
                            string registrationId;
                            mapDatabase.GetActivationAndRegistration(out activationCode, out registrationId);
                            // Dashes are stripped from both values before validation, so "AB-CD"
                            // is checked as "ABCD".
                            activationCode = activationCode.Replace("-", string.Empty);
                            registrationId = registrationId.Replace("-", string.Empty);
                            if (!ProductActivation.IsActivationCodeValid(registrationId, activationCode))
                            {
                                // Clearing IsChecked is what excludes the map from ExportAllMaps,
                                // and the change stays on the shared MapInfo after the export.
                                mapInfo.IsChecked = false;
                                ErrorLogger.WriteErrorToLog("Map - {0} - no valid activation code", mapInfo.Name);
                                MessageBox.Show(
                                    string.Format("Map - {0} - does not have a valid activation code and will not be exported.", mapInfo.Name));
                            }
                        }
                    }
                }
            }
            catch (KeyNotFoundException ex)
            {
                // Errors are logged and shown but not rethrown, so ExportAllMaps carries on with
                // the checked state as it stands.
                ErrorLogger.WriteErrorToLog("KeyNotFoundException. {0} {1}", ex.Message, ex.StackTrace);
                MessageBox.Show(string.Format("Exception - {0}.", ex.Message));
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteErrorToLog("General Exception: {0} {1}", ex.Message, ex.StackTrace);
                MessageBox.Show(string.Format("Exception - {0}.", ex.Message));
            }
        }

        /// <summary>
        /// Body of the export thread. It makes sure the output directory exists, validates
        /// activation, sets MaximumValue to the number of checked maps, then exports each checked
        /// map in list order until _stopExporting is set. Export errors for a single map are shown
        /// and the loop goes on; any other exception ends the run as failed. The finally block
        /// reports completion only when no stop was requested, and it always calls CleanUpThread.
        /// </summary>
        private void ExportAllMaps()
        {
            var progEvent = new ProgressChangedEventArgs
                                {
                                    Text = "Starting Export..."
                                };

            int exportedMapsCount = 0;
            bool exportFailed = false;
            try
            {
                // The culture is captured once and passed to every MapDataExporter.
                CultureInfo culture = CultureInfo.CurrentUICulture;

                if (!Directory.Exists(_outputDirectory))
                {
                    Directory.CreateDirectory(_outputDirectory);
                }

                CheckMapsForActivationCode();

                // count checked maps
                foreach (MapInfo mapInfo in _maps)
                {
                    if (mapInfo.IsChecked)
                    {
                        // The total is taken after the activation check, so 4 checked maps with
                        // one invalid code give a total of 3.
                        ++progEvent.MaximumValue;
                    }
                }

                #region Export checked maps

                // The first report carries the total before any map is processed.
                if (ProgressChanged != null)
                    ProgressChanged(this, progEvent);

                // The stop flag is checked before each map, so a stop request takes effect between
                // maps.
                for (int mapIndex = 0; mapIndex < _maps.Count && !_stopExporting; mapIndex++)
                {
                    MapInfo mapInfo = _maps[mapIndex];
                    if (mapInfo.IsChecked)
                    {
                        if (ProgressChanged != null)
                        {
                            progEvent.Text = "Exporting " + mapInfo.Name;
                            ProgressChanged(this, progEvent);
                        }
                        // Loads identifiers for maps never opened in the UI; such maps export
                        // every identifier, because FillIdentifiers marks each one checked.
                        FillIdentifiers(mapInfo);

                        List<Identifier> identifiers = _identifiers[mapInfo];
                        // A map with no identifiers, or none checked, produces no file but still
                        // advances CurrentValue at the end of the iteration.
                        if (identifiers.Count > 0)
                        {
                            // filter the unchecked identifiers
                            var checkedIdentifiers = new List<Identifier>();
                            for (int i = 0; i < identifiers.Count && !_stopExporting; i++)
                            {
                                if (identifiers[i].IsChecked)
                                    checkedIdentifiers.Add(identifiers[i]);
                            }

                            // export the supplied identifiers
                            if (checkedIdentifiers.Count > 0 && !_stopExporting)
                            {
                                MapDatabase mapDatabase = _databaseConnections[mapInfo];
                                // IncludePreviouslyExportedData comes from the per-map flag seeded
                                // by Maps.
                                var export = new MapDataExporter(mapDatabase, _outputDirectory, mapInfo.Name, culture)
                                                 {
                                                     IncludePreviouslyExportedData = _includePreviousData[mapInfo],
                                                     IdentifiersToExport =
                                                         new ReadOnlyCollection<Identifier>(checkedIdentifiers)
                                                 };

                                bool continueExport = true;
                                // An existing output file triggers a Yes/No/Cancel prompt.
                                // GetUniqueFilePath runs first so the prompt can name the
                                // alternative file.
                                if (File.Exists(export.FullOutputPath))
                                {
                                    string newFilePath = GetUniqueFilePath(export.FullOutputPath);
                                    var message = new StringBuilder();
                                    message.AppendFormat("A file with the name {0} already exists.", Path.GetFileName(export.FullOutputPath));
                                    message.Append(" Would you like to overwrite it?");
                                    message.AppendLine();
                                    message.AppendLine();
                                    message.AppendFormat("If No is selected, the file will be saved as {0}.", Path.GetFileName(newFilePath));
                                    // Button2 (No) is the default, so accepting the dialog without
                                    // choosing keeps the existing file and saves under the
                                    // numbered name.
                                    DialogResult overwriteResult = MessageBox.Show(message.ToString(),
                                                                                   "File Exists",
                                                                                   MessageBoxButtons.YesNoCancel,
                                                                                   MessageBoxIcon.Question,
                                                                                   MessageBoxDefaultButton.Button2);
                                    switch (overwriteResult)
                                    {
                                        case DialogResult.Cancel:
                                            // Cancel skips only this map; the loop moves to the
                                            // next map and progress still advances.
                                            continueExport = false;
                                            break;
                                        case DialogResult.Yes:
                                            // The old file is removed before the export, so the
                                            // exporter writes a fresh one.
                                            File.Delete(export.FullOutputPath);
                                            break;
                                        case DialogResult.No:
                                            // Only the bare name, such as "Farm(2)", is set, with
                                            // no directory or extension.
                                            export.OutputFileName = Path.GetFileNameWithoutExtension(newFilePath);
                                            break;
                                    }
                                }
                                if (continueExport)
                                {
                                    try
                                    {
                                        export.ExportMap();
                                        // Counts only maps whose ExportMap returned normally; this
                                        // count decides whether the success message appears.
                                        exportedMapsCount++;
                                    }
                                    catch (NoDataException)
                                    {
                                        MessageBox.Show(string.Format("The map {0} had no exportable data.", mapInfo.Name));
                                        // A map with no data is taken out of the total and does not advance the progress.
                                        --progEvent.MaximumValue;
                                        // Together with the increment at the end of the iteration,
                                        // CurrentValue ends unchanged. For example, with 3 checked
                                        // maps and the second one empty, the values after it are 1
                                        // of 2.
                                        --progEvent.CurrentValue;
                                    }
                                    catch (DatabaseException ex)
                                    {
                                        // These per-map failures are shown and the loop continues;
                                        // they do not mark the run as failed.
                                        ErrorLogger.WriteErrorToLog("DatabaseException", ex.Message, ex.StackTrace);
                                        MessageBox.Show("An error occurred while attempting to export the data.");
                                    }
                                    catch (InvalidOperationException ex)
                                    {
                                        ErrorLogger.WriteErrorToLog("InvalidOperationException", ex.Message, ex.StackTrace);
                                        MessageBox.Show("An error occurred while attempting to export the data.");
                                    }
                                    catch (FileExistsException ex)
                                    {
                                        ErrorLogger.WriteErrorToLog("Map already exists Exception", ex.Message, ex.StackTrace);
                                        MessageBox.Show("The output file for the map already exists.");
                                    }
                                }
                            }
                        }
                        // Advances once for every checked map, whatever happened to it, unless the
                        // no-data catch offset it.
                        progEvent.CurrentValue++;
                    }
                }
            }
            catch (Exception ex)
            {
                // Reaching this catch ends the whole run, for example when the output directory
                // cannot be created. The dialog is skipped when a stop was requested.
                exportFailed = true;
                ErrorLogger.WriteErrorToLog("General Exception: {0} {1}", ex.Message, ex.StackTrace);
                if (!_stopExporting)
                {
                    MessageBox.Show("An error occurred while attempting to export the data.");
                }
            }
            finally
            {
                #endregion

                // A stopped run gets no final progress event and no message.
                if (!_stopExporting && ProgressChanged != null)
                {
                    progEvent.Text = exportFailed ? "Export Failed" : "Export Complete!";
                    progEvent.IsComplete = true;
                    ProgressChanged(this, progEvent);
                    // The success box needs at least one exported map and no run-level failure;
                    // per-map errors handled inside the loop do not block it.
                    if (exportedMapsCount > 0 && !exportFailed)
                    {
                        MessageBox.Show("Export Successful!", "FRS Datalink");
                    }
                }
                // Runs on every exit path, so IsExporting turns false even after a failure.
                CleanUpThread();
            }
        }

        /// <summary>
        /// Returns the first free sibling path by inserting a counter, starting at 2, before the
        /// extension. For example, dir\Farm.csv gives dir\Farm(2).csv, or dir\Farm(3).csv if that
        /// one exists. It only checks existence and does not create the file.
        /// </summary>
        private static string GetUniqueFilePath(string oldFilePath)
        {
            string directory = Path.GetDirectoryName(oldFilePath);
            string filename = Path.GetFileNameWithoutExtension(oldFilePath);
            string extension = Path.GetExtension(oldFilePath);

            int count = 2;

            string newFilePath = Path.Combine(directory, filename + "(" + count + ")" + extension);

            while (File.Exists(newFilePath))
            {
                count++;
                newFilePath = Path.Combine(directory, filename + "(" + count + ")" + extension);
            }

            return newFilePath;
        }

        /// <summary>
        /// Called from the finally block of the export thread. Resetting _stopExporting to true
        /// returns the controller to idle and makes a later Dispose skip StopExporting.
        /// </summary>
        private void CleanUpThread()
        {
            if (_exportThread != null)
            {
                _exportThread = null;
            }
            _stopExporting = true;
        }

        #endregion

        #endregion
    }
}
