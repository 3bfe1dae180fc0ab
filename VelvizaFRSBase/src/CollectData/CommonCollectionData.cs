using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.FRS.Database.Cache;
using Velviza.Frs.Database.Exceptions;
using Velviza.Frs.Database.Search;
using Velviza.FRS.Base.Navigation;
using Velviza.FRS.Base.Exceptions;
using Velviza.FRS.Logger;

namespace Velviza.FRS.Base.CollectData
{
    public class CommonCollectionData : IDisposable
    {
        private static CommonCollectionData _collectionData;
        private readonly FrsDatabase _database;
        private readonly SystemData _systemData;
        private Navigation.INavigator _plotLevelNavigator;
        private Navigation.INavigator _subPlotLevelNavigator;
        private NavigationData _currentPlotNavigationData;
        private SystemData.CollectionLevels _currentSelectedCollectionLevel;
        private Map _currentSelectedMap;
        private MapInfo _currentSelectedMapInfo;
        private Plot _currentSelectedPlotForEdit;
        private Template _currentSelectedPlotTemplate;
        private SubPlot _currentSelectedSubPlotForEdit;
        private Template _currentSelectedSubPlotTemplate;
        private MapTraitTemplateInfo _currentSelectedTraitForEdit;
        private SubPlotInfo _currentSubPlotInfo;
        private NavigationData _currentSubPlotNavigationData;
        private List<MapTraitTemplateInfo> _currentTemplateTraitList;
        private IdentifierData _identifierData;
        private List<Identifier> _identifierList;
        private SubMap _subMapRecord;
        private ThreadedSearcher _threadedSearcher;
        private PlotPositionCalculator _plotPositionCalculator;

        /// <summary>
        /// Defaults for a new navigation record: serpentine by row, one observer, starting and
        /// current at plot 1 facing north, secondary direction west.
        /// </summary>
        public static readonly NavigationData DefaultNavigationData = new NavigationData
                                                                          {
                                                                              Type = NavigationPattern.SerpentineByRow,
                                                                              NumberOfObservors = 1,
                                                                              CurrentPlotId = 1,
                                                                              CurrentPrimaryObserverPlotId = 1,
                                                                              CurrentPrimaryDirection = Direction.North,
                                                                              CurrentSecondaryDirection = Direction.West,
                                                                              StartingPlotId = 1,
                                                                              StartingPrimaryDirection = Direction.North,
                                                                              StartingSecondaryDirection = Direction.West
                                                                          };

        private CommonCollectionData()
        {
            if (_database == null)
            {
                _database = FrsDatabase.Instance;
            }
            if (_systemData == null)
            {
                _systemData = SystemData.Instance;
            }
            // The map database is opened only when the current map file exists. Otherwise the map
            // connection is left as it is.
            string mapFile = FrsBase.GetCurrentMapPath();
            if (File.Exists(mapFile))
            {
                if (!_database.System.IsConnected)
                {
                    FrsBase.Initialize();
                }
                // The map connection is reopened only when it points at a different file.
                if (_database.Map.DatabasePath != mapFile)
                {
                    if (_database.Map.IsConnected)
                    {
                        _database.Map.Disconnect();
                    }
                    _database.Map.Connect(mapFile);
                }
            }
        }

        public PlotPositionCalculator PlotPositionCalculator
        {
            get
            {
                // The calculator is built lazily from the current map and subplot info. The map
                // and subplot info setters replace it.
                if (_plotPositionCalculator == null)
                {
                    _plotPositionCalculator =
                        new PlotPositionCalculator(CurrentSelectedMap, CurrentSubPlotInfo);
                }
                return _plotPositionCalculator;
            }
        }

        /// <summary>
        /// Get All MapTraits
        /// </summary>
        public List<MapTraitTemplateInfo> AllMapTraitList
        {
            get { return _database.Map.GetAllTraitsAsList(-1); }
        }

        /// <summary>
        /// Get All Traits in the current plot and subplots templates.
        /// </summary>
        public List<MapTraitTemplateInfo> AllMapTraitsInTemplate
        {
            get
            {
                if (InSubPlotMode == true)
                {
                    return _database.Map.GetAllTraitsAsList(CurrentSelectedSubPlotTemplate.TemplateId);
                }
                return _database.Map.GetAllTraitsAsList(CurrentSelectedPlotLevelTemplate.TemplateId);
            }
        }

        /// <summary>
        /// Gets the CurrentPlotNavigationData
        /// </summary>
        public NavigationData CurrentPlotNavigationData
        {
            get
            {
                if (_currentPlotNavigationData == null)
                {
                    _currentPlotNavigationData =
                        _database.Map.ReadNavigationDataRecord(CurrentSelectedPlotLevelTemplate.CurrentNavigationId);
                }
                return _currentPlotNavigationData;
            }
            set
            {
                // Assigning new navigation data rebuilds the navigator and reselects the current
                // plot before handlers are told.
                _currentPlotNavigationData = value;
                InitializeCurrentPlotPosition();
                if (OnPlotLevelNavigationDataChanged != null)
                {
                    OnPlotLevelNavigationDataChanged(this, new IdChangeEventArgs(_currentPlotNavigationData.NavigationId));
                }
            }
        }

        /// <summary>
        /// Get or Set the Current Selected CollectionLevel
        /// </summary>
        public SystemData.CollectionLevels CurrentSelectedCollectionLevel
        {
            get
            {
                // This is read from system data each time, so a change saved elsewhere is seen
                // here.
                _currentSelectedCollectionLevel = _systemData.CollectionLevel;
                return _currentSelectedCollectionLevel;
            }
            set
            {
                // For the subplot level, the map must have subplot info. The validation throws
                // before InSubPlotMode is set or the level is saved.
                if (value == SystemData.CollectionLevels.SubPlot)
                {
                        ValidateMapHasSubPlotInfo();
                        InSubPlotMode = true;
                }
                _systemData.CollectionLevel = _currentSelectedCollectionLevel = value;
                _systemData.Save();
            }
        }

        /// <summary>
        /// Get or Set the Current Selected Map Record.
        /// </summary>
        public Map CurrentSelectedMap
        {
            get
            {
                if (_currentSelectedMap == null && _database.Map.IsConnected)
                {
                    _currentSelectedMap = _database.Map.ReadMapRecord();
                }
                return _currentSelectedMap;
            }
            set
            {
                // The database is switched only when the map name changes. If no map info record
                // has that name, the map database is left disconnected.
                if (_currentSelectedMap == null || (_currentSelectedMap.Name != value.Name))
                {
                    if (_database.Map.IsConnected)
                    {
                        _database.Map.Disconnect();
                    }
                    MapInfo selectedMapInfo = _database.System.ReadMapInfoRecord(value.Name);
                    if (selectedMapInfo != null)
                    {
                        _database.Map.Connect(selectedMapInfo.Path);
                        _currentSelectedMap = _database.Map.ReadMapRecord();
                    }
                }
                // The calculator is rebuilt even when the map did not change.
                _plotPositionCalculator = new PlotPositionCalculator(CurrentSelectedMap, CurrentSubPlotInfo);
            }
        }

        /// <summary>
        /// Get or set the Current Selected MapInfo object.
        /// </summary>
        public MapInfo CurrentSelectedMapInfo
        {
            get
            {
                if (_currentSelectedMapInfo == null)
                {
                    string currentMapName = _systemData.CurrentMapName;
                    _currentSelectedMapInfo = _database.System.ReadMapInfoRecord(currentMapName);
                }
                return _currentSelectedMapInfo;
            }
            set
            {
                //Change Database if needed.
                if (_database.Map.DatabasePath != value.Path)
                {
                    if (_database.Map.IsConnected)
                    {
                        _database.Map.Disconnect();
                    }
                    _database.Map.Connect(value.Path);
                }
                _currentSelectedMap = _database.Map.ReadMapRecord();
                _currentSelectedMapInfo = value;
            }
        }

        /// <summary>
        /// Gets the CurrentSelectedPlotForEdit
        /// </summary>
        public Plot CurrentSelectedPlotForEdit
        {
            get
            {
                if (_currentSelectedPlotForEdit == null)
                {
                    // The default is the plot at (1,1). It can be null when that plot has no
                    // record, and CurrentPlotPosition then returns Empty.
                    _currentSelectedPlotForEdit = GetPlotRecord(new PlotPosition(1, 1));
                }
                return _currentSelectedPlotForEdit;
            }
            set
            {
                UpdateCurrentSelectedPlotForEdit(value);
                if (OnCurrentPlotChanged != null)
                {
                    OnCurrentPlotChanged(this, new IdChangeEventArgs(_currentSelectedPlotForEdit.PlotId));
                }
            }
        }

        /// <summary>
        /// Get's the CurrentPlotPosition
        /// </summary>
        public PlotPosition CurrentPlotPosition
        {
            get
            {
                if (CurrentSelectedPlotForEdit == null)
                {
                    return PlotPosition.Empty;
                }
                return CurrentSelectedPlotForEdit.PlotPosition;
            }
        }

        /// <summary>
        /// Gets or sets the Current Selected SubPlot for edit.
        /// </summary>
        public SubPlot CurrentSelectedSubPlotForEdit
        {
            get
            {
                if (_currentSelectedSubPlotForEdit == null)
                {
                    _currentSelectedSubPlotForEdit = GetSubPlotRecord(CurrentSelectedPlotForEdit.PlotId,
                        new PlotPosition(1, 1));
                }
                return _currentSelectedSubPlotForEdit;
            }
            set
            {
                UpdateCurrentSelectedSubPlotForEdit(value);
                UpdateSubPlotNavigationData(value.PlotId, value.SubPlotId);
                if (OnCurrentSubPlotChanged != null)
                {
                    OnCurrentSubPlotChanged(this, new IdChangeEventArgs(_currentSelectedSubPlotForEdit.SubPlotId));
                }
            }
        }


        /// <summary>
        /// Get's the CurrentSubPlotPosition.
        /// </summary>
        public PlotPosition CurrentSubPlotPosition
        {
            get
            {
                // Outside subplot mode there is no subplot position, even when a subplot is
                // cached.
                if (!InSubPlotMode || CurrentSelectedSubPlotForEdit == null)
                {
                    return PlotPosition.Empty;
                }
                return CurrentSelectedSubPlotForEdit.SubPlotPosition;
            }
        }

        /// <summary>
        /// Gets or Sets the Currently Selected Plot Level Template
        /// </summary>
        public Template CurrentSelectedPlotLevelTemplate
        {
            get
            {
                if (_currentSelectedPlotTemplate == null)
                {
                    _currentSelectedPlotTemplate = _database.Map.ReadTemplateRecord(_systemData.CurrentPlotLevelTemplateName);
                }
                return _currentSelectedPlotTemplate;
            }
            set
            {
                _currentSelectedPlotTemplate = value;
                // The name is saved so the next session and GetTraitsInCurrentTemplateAsList load
                // this template by name.
                _systemData.CurrentPlotLevelTemplateName = value.Name;
                _systemData.Save();
                if (OnPlotLevelTemplateChanged != null)
                {
                    OnPlotLevelTemplateChanged(this, new IdChangeEventArgs(_currentSelectedPlotTemplate.TemplateId));
                }
            }
        }

        /// <summary>
        /// Gets or Sets the Currently Selected Sub Plot Level Template
        /// </summary>
        public Template CurrentSelectedSubPlotTemplate
        {
            get
            {
                if (_currentSelectedSubPlotTemplate == null)
                {
                    // The getter loads the template from the subplot info's template id. The
                    // setter saves the template name, which GetTraitsInCurrentTemplateAsList uses.
                    _currentSelectedSubPlotTemplate = _database.Map.ReadTemplateRecord(CurrentSubPlotInfo.CurrentTemplateId);
                }
                return _currentSelectedSubPlotTemplate;
            }
            set
            {
                _currentSelectedSubPlotTemplate = value;
                _systemData.CurrentSubPlotTemplateName = value.Name;
                _systemData.Save();
                if (OnSubPlotTemplateChanged != null)
                {
                    OnSubPlotTemplateChanged(this, new IdChangeEventArgs(_currentSelectedSubPlotTemplate.TemplateId));
                }
            }
        }

        /// <summary>
        /// Gets or Sets the Currently Selected Trait for Edit.
        /// </summary>
        public MapTraitTemplateInfo CurrentSelectedTraitForEdit
        {
            get
            {
                if (_currentSelectedTraitForEdit == null)
                {
                    // This falls back to the first template trait. It throws when the template has
                    // no traits.
                    _currentSelectedTraitForEdit = CurrentTemplateTraitList[0];
                }
                return _currentSelectedTraitForEdit;
            }
            set
            {
                _currentSelectedTraitForEdit = value;

                if (OnCurrentTraitChanged != null)
                {
                    OnCurrentTraitChanged(this, new IdChangeEventArgs(_currentSelectedTraitForEdit.TraitId));
                }
            }
        }

        /// <summary>
        /// Gets or Sets the Currently selected SubPlotInfo
        /// </summary>
        public SubPlotInfo CurrentSubPlotInfo
        {
            get
            {
                if (_currentSubPlotInfo == null)
                {
                    // Subplot info is read as record 1, the same record ValidateMapHasSubPlotInfo
                    // and CreateSubPlotRecord check.
                    _currentSubPlotInfo = _database.Map.ReadSubPlotInfoRecord(1);
                }
                return _currentSubPlotInfo;
            }
            set
            {
                _currentSubPlotInfo = value;
                // Handlers run before the calculator is rebuilt, so during the event
                // PlotPositionCalculator still reflects the old subplot info.
                if (OnSubPlotInfoChanged != null)
                {
                    OnSubPlotInfoChanged(this, new IdChangeEventArgs(_currentSubPlotInfo.SubPlotInfoId));
                }
                _plotPositionCalculator = new PlotPositionCalculator(CurrentSelectedMap, CurrentSubPlotInfo);
            }
        }

        /// <summary>
        /// Gets the CurrentSubPlotNavigationData
        /// </summary>
        public NavigationData CurrentSubPlotNavigationData
        {
            get
            {
                if (_currentSubPlotNavigationData == null)
                {
                    _currentSubPlotNavigationData =
                        _database.Map.ReadNavigationDataRecord(CurrentSelectedPlotLevelTemplate.SubPlotNavId);
                }
                return _currentSubPlotNavigationData;
            }
            set
            {
                _currentSubPlotNavigationData = value;
                if (OnSubPlotLevelNavigationDataChanged != null)
                {
                    OnSubPlotLevelNavigationDataChanged(this, new IdChangeEventArgs(_currentSubPlotNavigationData.NavigationId));
                }
            }
        }

        /// <summary>
        /// Gets the CurrentTemplateTraitList
        /// </summary>
        public List<MapTraitTemplateInfo> CurrentTemplateTraitList
        {
            get
            {
                // An empty list is treated as not loaded, so a cleared list is reloaded here on
                // the next read.
                if (_currentTemplateTraitList == null || _currentTemplateTraitList.Count == 0)
                {
                    _currentTemplateTraitList = GetTraitsInCurrentTemplateAsList();
                }
                // A template with no traits is an error rather than an empty result. Callers that
                // index the list rely on it having at least one entry.
                if (_currentTemplateTraitList.Count == 0)
                {
                    throw new CommonCollectionDataException(
                        FrsBase.GetResourceString("NoTraitsInTraitListError"));
                }
                return _currentTemplateTraitList;
            }
        }

        /// <summary>
        /// Get the Database
        /// </summary>
        public FrsDatabase Database
        {
            get { return _database; }
        }

        /// <summary>
        /// Gets the IdentifierList
        /// </summary>
        public List<Identifier> IdentifierList
        {
            get
            {
                // As with the trait list, an empty list triggers a reload, which is how
                // ClearIdentifierList takes effect.
                if (_identifierList == null || _identifierList.Count == 0)
                {
                    _identifierList = GetIdentifersAsList();

                    //Subrange is not an identifier for Plot level collections
                    if (InSubPlotMode == false)
                    {
                        _identifierList.RemoveAll(i => i.Name == "subrange");
                    }
                }
                // Having no identifiers is an error, so the backup header always has at least one
                // identifier column.
                if (_identifierList.Count == 0)
                {
                    throw new CommonCollectionDataException(
                        FrsBase.GetResourceString("NoIdentifiersInIdentifierListError"));
                }
                return _identifierList;
            }
        }

        public static CommonCollectionData Instance
        {
            get
            {
                // The instance is created on first use and stays until DisposeInstance clears it.
                if (_collectionData == null)
                {
                    _collectionData = new CommonCollectionData();
                }
                return _collectionData;
            }
        }

        /// <summary>
        /// Gets or sets the InSubPlotMode
        /// </summary>
        public bool InSubPlotMode { get; set; }

        /// <summary>
        /// Gets or sets the InSubMapMode
        /// </summary>
        public bool InSubMapMode { get; set; }

        /// <summary>
        /// Gets the IsActive
        /// </summary>
        public static bool IsActive
        {
            // True from the first Instance read until DisposeInstance.
            get { return _collectionData != null; }
        }

        /// <summary>
        /// Gets or sets the NavigationSet
        /// </summary>
        public bool NavigationSet { get; set; }

        /// <summary>
        /// Gets or sets the Navigator for the Plot level template.
        /// </summary>
        public INavigator NavigatorForPlotLevel
        {
            get { return _plotLevelNavigator; }
            set { _plotLevelNavigator = value; }
        }

        /// <summary>
        /// Gets or sets the Navigator for the Sub Plot level template.
        /// </summary>
        public INavigator NavigatorForSubPlotLevel
        {
            get { return _subPlotLevelNavigator; }
            set { _subPlotLevelNavigator = value; }
        }

        /// <summary>
        /// Gets or sets the SpatialPlotPosition
        /// </summary>
        public PlotPosition SpatialPlotPosition { get; set; }

        /// <summary>
        /// Gets or sets the SpatialPlotStandardId
        /// </summary>
        public int SpatialPlotStandardId { get; set; }

        /// <summary>
        /// Gets or sets the SpatialSubPlotPosition
        /// </summary>
        public PlotPosition SpatialSubPlotPosition { get; set; }

        /// <summary>
        /// Gets the SystemData
        /// </summary>
        public SystemData SystemDataObject
        {
            get { return _systemData; }
        }

        /// <summary>
        /// Gets the search in progress.
        /// </summary>
        public bool SearchInProgress
        {
            get { return _threadedSearcher != null && _threadedSearcher.SearchInProgress; }
        }

        /// <summary>
        /// Everytime the map record has subplotting turned on then a subplot info record should be found at the same time.
        /// </summary>
        private void ValidateMapHasSubPlotInfo()
        {
            SubPlotInfo subPlotInfoRecord = _database.Map.ReadSubPlotInfoRecord(1);
            if (subPlotInfoRecord == null)
            {
                string errorMessage = FrsBase.GetResourceString("NoSubplotInfoError");
                throw new Velviza.Frs.Database.Exceptions.RecordNotFoundException(errorMessage);
            }
        }

        public void UpdateCurrentSelectedPlotForEdit(Plot newPlot)
        {
            _currentSelectedPlotForEdit = newPlot;
            UpdatePlotNavigationData(newPlot.PlotId);
        }

        private void UpdatePlotNavigationData(int currentPlotId)
        {
            if (_currentPlotNavigationData != null)
            {
                //Update the curernt plot id for the navigation data record.
                _currentPlotNavigationData.CurrentPlotId = currentPlotId;

                //Update the current primary observer plot Id by read for the position.
                Plot primaryObserverPlot = GetPlotRecord(NavigatorForPlotLevel.CurrentPrimaryObserverPlot) ??
                                           CreatePlotRecord(NavigatorForPlotLevel.CurrentPrimaryObserverPlot);
                _currentPlotNavigationData.CurrentPrimaryObserverPlotId = primaryObserverPlot.PlotId;

                // Navigation progress is written on every plot change, so the current and primary
                // observer plot ids persist between sessions.
                _database.Map.UpdateNavigationData(_currentPlotNavigationData);

            }
            else
            {
                // With no navigation data loaded, the plot change is kept in memory but nothing is
                // saved.
                ErrorLogger.WriteErrorToLog("Current Plot Navigation is Null.");
            }
        }

        private void UpdateCurrentSelectedSubPlotForEdit(SubPlot newSubPlot)
        {
            _currentSelectedSubPlotForEdit = newSubPlot;
            UpdateSubPlotNavigationData(_currentSelectedPlotForEdit.PlotId,
                newSubPlot.PlotId);
        }

        private void UpdateSubPlotNavigationData(int currentPlotId, int currentSubPlotId)
        {
            if (_currentSubPlotNavigationData == null)
            {
                // Loaded from the subplot template's navigation id when nothing has been cached
                // yet.
                _currentSubPlotNavigationData =
                    _database.Map.ReadNavigationDataRecord(CurrentSelectedSubPlotTemplate.CurrentNavigationId);
            }
            if (_currentSubPlotNavigationData != null)
            {
                _currentSubPlotNavigationData.CurrentPlotId = currentSubPlotId;

                //Update the current primary observer plot Id by read for the position.
                SubPlot primaryObserverPlot = GetSubPlotRecord(currentPlotId,
                    NavigatorForSubPlotLevel.CurrentPrimaryObserverPlot)
                                              ?? CreateSubPlotRecord(
                                                     NavigatorForSubPlotLevel.CurrentPrimaryObserverPlot);

                _currentSubPlotNavigationData.CurrentPrimaryObserverPlotId = primaryObserverPlot.SubPlotId;

                _database.Map.UpdateNavigationData(_currentSubPlotNavigationData);
            }
            else
            {
                ErrorLogger.WriteErrorToLog("Current Sub-Plot Navigation is Null.");
            }
        }

        /// <summary>
        /// Use Dispose() to free up resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Fired whenever the CurrentSelectedPlotForEdit property is changed.
        /// </summary>
        public event EventHandler<IdChangeEventArgs> OnCurrentPlotChanged;

        /// <summary>
        /// Fired whenever the CurrentSubPlotSelectedForEdit property is changed.
        /// </summary>
        public event EventHandler<IdChangeEventArgs> OnCurrentSubPlotChanged;

        /// <summary>
        /// Fired whenver the SelectedTraitForEdit property is changed.
        /// </summary>
        public event EventHandler<IdChangeEventArgs> OnCurrentTraitChanged;

        /// <summary>
        /// Fired whenever the CurrentPlotNavigationData property is changed.
        /// </summary>
        public event EventHandler<IdChangeEventArgs> OnPlotLevelNavigationDataChanged;

        /// <summary>
        /// Fired whenever the CurrentSelectedPlotTemplate is changed.
        /// </summary>
        public event EventHandler<IdChangeEventArgs> OnPlotLevelTemplateChanged;

        /// <summary>
        /// Fired whenever the CurrentSubPlotInfo property is changed.
        /// </summary>
        public event EventHandler<IdChangeEventArgs> OnSubPlotInfoChanged;

        /// <summary>
        /// Fired whenever the CurrentSubPlotNavigationData property is changed.
        /// </summary>
        public event EventHandler<IdChangeEventArgs> OnSubPlotLevelNavigationDataChanged;

        /// <summary>
        /// Fired whenever the CurrentSelectedSubPlotTemplate is changed.
        /// </summary>
        public event EventHandler<IdChangeEventArgs> OnSubPlotTemplateChanged;

        /// <summary>
        /// Fired whenever the Threaded search is completed.
        /// </summary>
        public event EventHandler<PlotSearchCompletedEventArgs> PlotSearchCompleted;

        /// <summary>
        /// Occurs when The ChangeMenuButtonEnabledState event is handled by a listener
        /// </summary>
        public event EventHandler<ChangeEnabledStateEventArgs> ChangeMenuButtonEnabledState;

        #region Methods

        /// <summary>
        /// Returns a list of all of the traits in the system.
        /// </summary>
        /// <returns></returns>
        public List<Trait> GetAllSystemTraitsAsList()
        {
            return _database.System.GetMasterTraitRecordsAsList();
        }

        /// <summary>
        /// Adds the given trait to the template.
        /// </summary>
        /// <param name="trait">Trait to add</param>
        /// <param name="sortOrder">Place in the "Sort Order"</param>
        public void AddMapTraitToTemplate(MapTraitTemplateInfo trait, int sortOrder)
        {
            // The trait is added visible at the given sort order.
            trait.Visible = true;
            trait.SortOrder = sortOrder;
            _database.Map.AddTraitTemplateRecord(trait.MapTraitTemplate);
        }

        /// <summary>
        /// Copies the specified master template to the map database. Will also set the CurrentSelectedPlotLeveltemplate
        /// property to the template.
        /// </summary>
        /// <param name="template"></param>
        public void ApplyMasterPlotLevelTemplate(MasterTemplates template)
        {
            if (template == null)
            {
                throw new ArgumentNullException("template", "Must select a template.");
            }
            // The name "PlotTemplateForSubPlotting" is reserved for the internal template. It is
            // built in the map database rather than copied from the master.
            if (template.Name.Equals("PlotTemplateForSubPlotting") == false)
            {
                NavigationSet = _database.CopyMasterTemplateToMapDatabase(template.TemplateId);
                Template currentPlotLevelTemplate = _database.Map.ReadTemplateRecord(template.Name);
                // The setter saves the template name to system data. SetUpBackUpLogger reads the
                // trait list by that saved name, so it must run after this.
                CurrentSelectedPlotLevelTemplate = currentPlotLevelTemplate;
                InSubMapMode = CurrentSelectedPlotLevelTemplate.CurrentSubMapId > 0;
                SetUpBackUpLogger();
            }
            else
            {
                // The internal template branch does not set up the backup logger or change
                // NavigationSet.
                CurrentSelectedPlotLevelTemplate = GetInternalPlotLevelTemplate();
            }
        }

        private Template GetInternalPlotLevelTemplate()
        {
            // Built once per map database and found by name after that.
            Template template = _database.Map.ReadTemplateRecord("PlotTemplateForSubPlotting");
            if(template == null)
            {
                // Two separate navigation records are created from the same defaults, one for the
                // plot level and one for the subplot level.
                int navIdForTemplate = _database.Map.AddNavigationDataRecord(DefaultNavigationData);
                int navIdForSubPlot = _database.Map.AddNavigationDataRecord(DefaultNavigationData);
                var newTemplate = new Template
                {
                    CurrentNavigationId = navIdForTemplate,
                    Description = "Internal template",
                    Name = "PlotTemplateForSubPlotting",
                    NextSequenceNumber = 1,
                    SubPlotNavId = navIdForSubPlot
                };

                int templateId;
                try
                {
                    templateId = _database.Map.AddTemplateRecord(newTemplate);
                    newTemplate.TemplateId = templateId;
                }
                catch(Frs.Database.Exceptions.DatabaseException)
                {
                    ErrorLogger.WriteErrorToLog("Error adding template Record to database.");
                    // The failure is logged and then rethrown, so the caller still sees the
                    // database exception.
                    throw;
                }
                template = newTemplate;
            }
            InSubMapMode = template.CurrentSubMapId > 0;

            return template;
        }

        private void SetUpBackUpLogger()
        {
            // A trailing backslash is added so the logger can append a file name to the backup
            // directory.
            BackupLogger.LogPath = SystemData.Instance.BackupDirectory + @"\";
            BackupLogger.MapName = CurrentSelectedMap.Name;
            UpdateBackupHeader();
        }

        private void UpdateBackupHeader()
        {
            // The header lists identifiers first and then traits, in the current list order.
            // Reordering either list changes the backup column order, which is why the sort
            // methods rewrite the header.
            List<Identifier> identifierList = IdentifierList;
            List<MapTraitTemplateInfo> traitList = CurrentTemplateTraitList;
            var identifierArray = new BackUpData[identifierList.Count];
            var traitArray = new BackUpData[traitList.Count];
            var specialDataArray = new BackUpData[0];
            int z = 0;
            foreach (Identifier identifier in identifierList)
            {
                identifierArray[z] = new BackUpData {Name = identifier.DisplayName};
                z++;
            }
            z = 0;
            foreach (MapTraitTemplateInfo trait in traitList)
            {
                traitArray[z] = new BackUpData {Name = trait.Name};
                z++;
            }

            // The list separator comes from the current language culture, so it can be a comma or
            // a semicolon depending on that culture.
            BackupLogger.WriteBackUpHeader(identifierArray, traitArray, specialDataArray,
                SystemData.Instance.CurrentLanguageCulture.TextInfo.ListSeparator);
        }

        /// <summary>
        /// Copies the specified master template to the map database. Will also set the CurrentSelectedSubPlotTemplate
        /// property to the template.
        /// </summary>
        /// <param name="template"></param>
        public void ApplyMasterSubPlotLevelTemplate(MasterTemplates template)
        {
            if (template == null)
            {
                throw new ArgumentNullException("template", "Must select a template.");
            }
            NavigationSet = _database.CopyMasterTemplateToMapDatabase(template.TemplateId);
            Template currentSubPlotTemplate =
                _database.Map.ReadTemplateRecord(template.Name);
            CurrentSelectedSubPlotTemplate = currentSubPlotTemplate;
            SetUpBackUpLogger();
        }

        /// <summary>
        /// Calculated the display location of a sub plot from it's physical position.
        /// </summary>
        /// <param name="physicalPosition"></param>
        /// <returns></returns>
        public PlotPosition CalculateSubPlotDisplayPosition(PlotPosition physicalPosition)
        {
            // Display position = start + (physical - 1) * increment, for range and row separately.
            // For example, start range 10, increment 2 and physical range 3 give 10 + 2 * 2 = 14.
            // Physical (1,1) always maps to StartPlotPosition.
            int displayRange = CurrentSubPlotInfo.StartPlotPosition.Range +
                               ((physicalPosition.Range - 1)*CurrentSubPlotInfo.RangeIncrement);
            int displayRow = CurrentSubPlotInfo.StartPlotPosition.Row +
                             ((physicalPosition.Row - 1)*CurrentSubPlotInfo.RowIncrement);
            return new PlotPosition(displayRange, displayRow);
        }

        /// <summary>
        /// Create's a new PlotRecord at the given position.
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public Plot CreatePlotRecord(PlotPosition position)
        {
            var newRecord = new Plot
            {
                PlotPosition = position,
                DisplayPlotPosition = PlotPositionCalculator.GetPlotDisplayPosition(position),
                PlotStatus = Plot.Status.New,
                SubPlotInfoId = _currentSubPlotInfo != null ? _currentSubPlotInfo.SubPlotInfoId : 0
            };
            // The record is inserted immediately and takes its id from the database.
            int plotId = _database.Map.AddPlotRecord(newRecord);
            newRecord.PlotId = plotId;
            return newRecord;
        }

        /// <summary>
        /// Create's a new SubPlotRecord at the given position if the system is in the subplot collection level.
        /// Returns null if in plot collection level.
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public SubPlot CreateSubPlotRecord(PlotPosition position)
        {
            //If we are not collecting sub plot data, return null.
            if (InSubPlotMode == false)
            {
                return null;
            }

            SubPlotInfo subPlotInfo = _database.Map.ReadSubPlotInfoRecord(1);
            if (subPlotInfo == null)
            {
                return null;
            }

            var newRecord = new SubPlot
            {
                SubPlotPosition = position,
                DisplayPlotPosition = CalculateSubPlotDisplayPosition(position),
                PlotStatus = Plot.Status.New,
                PlotId = CurrentSelectedPlotForEdit.PlotId
            };
            int subPlotId = _database.Map.AddSubPlotRecord(newRecord);
            newRecord.SubPlotId = subPlotId;
            return newRecord;
        }

        /// <summary>
        /// Dispose of this instance.
        /// </summary>
        public void DisposeInstance()
        {
            #region Update Navigation Data

            try
            {
                // Subplot navigation is saved only when the collection level is SubPlot. Plot
                // navigation is saved whenever it was loaded.
                if (_currentSubPlotNavigationData != null &&
                    CurrentSelectedCollectionLevel == SystemData.CollectionLevels.SubPlot)
                {
                    _database.Map.UpdateNavigationData(_currentSubPlotNavigationData);
                }
                if (_currentPlotNavigationData != null)
                {
                    _database.Map.UpdateNavigationData(_currentPlotNavigationData);
                }
            }
            catch (DatabaseFileNotFoundException) { }

            #endregion

            // The next Instance read builds a new object, which reconnects to the current map and
            // reloads everything lazily.
            _collectionData = null;
        }

        /// <summary>
        /// This method always does a database look up.
        /// If the submap record can no longer be found, submap mode is turned off.
        /// </summary>
        /// <returns></returns>
        public SubMap GetCurrentSubMap()
        {
            if (InSubMapMode == true)
            {
                try
                {
                    // The submap is read again on every call, so a submap deleted elsewhere is
                    // noticed here.
                    _subMapRecord = _database.Map.ReadSubMapRecord(CurrentSelectedPlotLevelTemplate.CurrentSubMapId);
                }
                catch (RecordNotFoundException)
                {
                    // The submap id is cleared only on the in-memory template object, and nothing
                    // here writes it back.
                    CurrentSelectedPlotLevelTemplate.CurrentSubMapId = 0;
                    InSubMapMode = false;
                    _subMapRecord = null;
                }
            }
            else
            {
                _subMapRecord = null;
            }
            return _subMapRecord;
        }

        /// <summary>
        /// Gets the currently selected plot's associated SubPlotInfo record.
        /// </summary>
        /// <returns></returns>
        public SubPlotInfo GetCurrentSubPlotInfo()
        {
            // This uses the selected plot's own subplot info id, not record 1.
            return _database.Map.ReadSubPlotInfoRecord(CurrentSelectedPlotForEdit.SubPlotInfoId);
        }

        public List<Identifier> GetIdentifersAsList()
        {
            return _database.Map.GetIdentifersAsList(InSubPlotMode);
        }

        public IdentifierData GetIdentifierDataRecord(int plotId, int subPlotId, int identifierId)
        {
            // The last record read is cached and read again only when the plot, subplot or
            // identifier id differs. Repeated calls return the same object.
            if (_identifierData != null)
            {
                if (_identifierData.PlotId != plotId ||
                    _identifierData.SubPlotId != subPlotId ||
                    _identifierData.IdentifierId != identifierId)
                {
                    _identifierData = _database.Map.ReadIdentifierDataRecord(plotId, subPlotId, identifierId);
                }
            }
            else
            {
                _identifierData = _database.Map.ReadIdentifierDataRecord(plotId, subPlotId, identifierId);
            }
            return _identifierData;
        }

        /// <summary>
        /// Returns the list of map traits for the current level (plot or subplot), marking which are in the template.
        /// </summary>
        public List<MapTraitTemplateInfo> GetMapTraitInfoAsList()
        {
            SqlCeResultSet result;
            //get all the traits in the template...
            if (InSubPlotMode)
            {
                if (CurrentSelectedSubPlotTemplate == null)
                {
                    throw new NoNullAllowedException("No Selected Subplot Template.");
                }
                result = _database.Map.ReadTraitsInTemplate(CurrentSelectedSubPlotTemplate.TemplateId);

                if (result == null)
                {
                    string logMessage = string.Format("ResultSet for ReadTraitsInTemplate returned Null. TemplateId:{0}",
                                                      CurrentSelectedSubPlotTemplate.TemplateId);
                    ErrorLogger.WriteErrorToLog("ResultSetNull", logMessage, String.Empty);

                    string exceptionMessage = string.Format("Current Selected Subplot template is invalid.");
                    throw new RecordNotFoundException(exceptionMessage);
                }
            }
            else
            {
                if (CurrentSelectedPlotLevelTemplate == null)
                {
                    throw new NoNullAllowedException("No Selected Plot Template.");
                }
                result = _database.Map.ReadTraitsInTemplate(CurrentSelectedPlotLevelTemplate.TemplateId);

                if (result == null)
                {
                    string logMessage = string.Format("ResultSet for ReadTraitsInTemplate returned Null. TemplateId:{0}",
                                                      CurrentSelectedPlotLevelTemplate.TemplateId);
                    ErrorLogger.WriteErrorToLog("ResultSetNull", logMessage, String.Empty);

                    string exceptionMessage = string.Format("Current Selected plot template is invalid.");
                    throw new RecordNotFoundException(exceptionMessage);
                }
            }

            SqlCeResultSet traitList = _database.Map.ReadTraits();
            if (traitList == null)
            {
                result.Dispose();
                string logMessage = string.Format("ResultSet for ReadTraits returned Null.");
                ErrorLogger.WriteErrorToLog("ResultSetNull", logMessage, String.Empty);

                string exceptionMessage = string.Format("No traits are assigned to the map.");
                throw new RecordNotFoundException(exceptionMessage);
            }

            var traitsInTemplate = new List<MapTraitTemplateInfo>();
            //Fill the traitsInTemplate list with traitsInTemplate that are in any template.
            if (result.ReadFirst())
            {
                MapTraitTemplateInfo firstTemplateTraitRec = result.ToMapTraitTemplateInfoRecord();
                firstTemplateTraitRec.InTemplate = true;
                traitsInTemplate.Add(firstTemplateTraitRec);
            }
            while (result.Read())
            {
                MapTraitTemplateInfo templateTraitRec = result.ToMapTraitTemplateInfoRecord();
                templateTraitRec.InTemplate = true;
                traitsInTemplate.Add(templateTraitRec);
            }

            //Add any traitsInTemplate that are not in any templates.
            if (traitList.ReadFirst())
            {
                Trait traitInCatalog = traitList.ToTraitRecord();
                if (!MapTraitTemplateInfoListContainsValue(traitsInTemplate, traitInCatalog.Name))
                {
                    // Outside subplot mode, CurrentSelectedSubPlotTemplate is never read here, so
                    // a map without subplot info still works.
                    var mttRecord = new MapTraitTemplateInfo(new TraitTemplates
                    {
                        TemplateId = InSubPlotMode
                            ? CurrentSelectedSubPlotTemplate.TemplateId
                            : CurrentSelectedPlotLevelTemplate.TemplateId,
                        TraitId = traitInCatalog.TraitId,
                        SortOrder = 0,
                        Editable = true,
                        Visible = false
                    },
                                                             traitInCatalog)
                                            {
                                                InTemplate = false
                                            };
                    traitsInTemplate.Add(mttRecord);
                }
                while (traitList.Read())
                {
                    traitInCatalog = traitList.ToTraitRecord();
                    if (MapTraitTemplateInfoListContainsValue(traitsInTemplate, traitInCatalog.Name))
                    {
                        continue;
                    }
                    var mttRecord = new MapTraitTemplateInfo(new TraitTemplates
                    {
                        TemplateId = InSubPlotMode
                            ? CurrentSelectedSubPlotTemplate.TemplateId
                            : CurrentSelectedPlotLevelTemplate.TemplateId,
                        TraitId = traitInCatalog.TraitId,
                        SortOrder = 0,
                        Editable = true,
                        Visible = false
                    },
                                                             traitInCatalog)
                                            {
                                                InTemplate = false
                                            };
                    traitsInTemplate.Add(mttRecord);
                }
            }
            result.Dispose();
            traitList.Dispose();
            return traitsInTemplate;
        }

        public Plot GetPlotRecord(PlotPosition position)
        {
            return _database.Map.ReadPlotRecord(position.Range, position.Row);
        }

        /// <summary>
        /// Retrieve the Plot Record for the given plotId, or null if the Id is out of range.
        /// </summary>
        /// <param name="plotId"></param>
        /// <returns></returns>
        public Plot GetPlotRecord(int plotId)
        {
            return _database.Map.ReadPlotRecord(plotId);
        }


        /// <summary>
        /// Queries the database to retrieve the Subplot Record at the given Subplot position.
        /// </summary>
        /// <param name="plotId"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        public SubPlot GetSubPlotRecord(int plotId, PlotPosition position)
        {
            return _database.Map.ReadSubPlotRecord(plotId, position.Range, position.Row);
        }

        /// <summary>
        /// Retrieves the sub plot record for the given subPlotId.
        /// </summary>
        /// <param name="subPlotId"></param>
        /// <returns></returns>
        public SubPlot GetSubPlotRecord(int subPlotId)
        {
            return _database.Map.ReadSubPlotRecord(subPlotId);
        }

        /// <summary>
        /// Returns the list of traits that are in the current level's (plot or subplot) template.
        /// </summary>
        public List<MapTraitTemplateInfo> GetTraitsInCurrentTemplateAsList()
        {
            //get all traits in the template...
            Template t;
            if (InSubPlotMode == true)
            {
                // The template is found by the name saved in system data, not by the cached
                // template objects.
                t = _database.Map.ReadTemplateRecord(_systemData.CurrentSubPlotTemplateName);
            }
            else
            {
                t = _database.Map.ReadTemplateRecord(_systemData.CurrentPlotLevelTemplateName);
            }
            // A missing template is logged and raised as RecordNotFoundException.
            if (t == null)
            {
                if (InSubPlotMode == true)
                {
                    ErrorLogger.WriteErrorToLog("Unable to find Template{0}", _systemData.CurrentSubPlotTemplateName);
                }
                else
                {
                    ErrorLogger.WriteErrorToLog("Unable to find Template{0}", _systemData.CurrentPlotLevelTemplateName);
                }
                string message_1 = string.Format("Unable to find template.");
                throw new RecordNotFoundException(message_1);
            }
            List<MapTraitTemplateInfo> traits = _database.Map.GetAllTraitsInTemplateAsList(t.TemplateId);
            return traits;
        }

        /// <summary>
        /// Initializes the currentPlotPosition
        /// </summary>
        public void InitializeCurrentPlotPosition()
        {
            //Get starting plot for data collection.
            Plot startingPlot = GetPlotRecord(CurrentPlotNavigationData.StartingPlotId) ??
                                CreatePlotRecord(new PlotPosition(1, 1));
            Plot currentPlot = GetPlotRecord(CurrentPlotNavigationData.CurrentPlotId) ?? startingPlot;
            Plot currentPrimaryObserverPlot =
                GetPlotRecord(CurrentPlotNavigationData.CurrentPrimaryObserverPlotId) ?? currentPlot;

            // The navigator walks the whole map unless submap mode finds a submap record, which
            // narrows the walk to that submap's start and end positions.
            var dimensions = new MapDimensions(new PlotPosition(CurrentSelectedMap.MapSize.RangesDeep,
                                                                CurrentSelectedMap.MapSize.RowsWide));
            if (InSubMapMode == true)
            {
                // GetCurrentSubMap may turn submap mode off when the record is gone. The navigator
                // below is still built with the full map dimensions in that case.
                GetCurrentSubMap();
                if (_subMapRecord != null) //if the map is NOT smaller than map.
                {
                    dimensions = new MapDimensions(_subMapRecord.StartPlotPosition, _subMapRecord.EndPlotPosition);
                }

                NavigatorForPlotLevel = new Navigator(
                    CurrentSelectedMap.MapSize,
                    dimensions,
                    CurrentPlotNavigationData.Type,
                    CurrentPlotNavigationData.NumberOfObservors,
                    Navigation.Navigator.Order.NoteTaking,
                    startingPlot.PlotPosition,
                    currentPlot.PlotPosition,
                    currentPrimaryObserverPlot.PlotPosition,
                    CurrentPlotNavigationData.StartingPrimaryDirection,
                    CurrentPlotNavigationData.StartingSecondaryDirection,
                    CurrentPlotNavigationData.CurrentPrimaryDirection,
                    CurrentPlotNavigationData.CurrentSecondaryDirection
                    );
            }
            else
            {
                NavigatorForPlotLevel = new Navigator(
                    CurrentSelectedMap.MapSize,
                    CurrentPlotNavigationData.Type,
                    CurrentPlotNavigationData.NumberOfObservors,
                    Navigation.Navigator.Order.NoteTaking,
                    startingPlot.PlotPosition,
                    currentPlot.PlotPosition,
                    currentPrimaryObserverPlot.PlotPosition,
                    CurrentPlotNavigationData.StartingPrimaryDirection,
                    CurrentPlotNavigationData.StartingSecondaryDirection,
                    CurrentPlotNavigationData.CurrentPrimaryDirection,
                    CurrentPlotNavigationData.CurrentSecondaryDirection
                    );
            }

            // This must come after the navigator is built. The setter calls
            // UpdatePlotNavigationData, which reads NavigatorForPlotLevel to find the primary
            // observer plot and then writes the navigation record.
            CurrentSelectedPlotForEdit = currentPlot;
            // IsActive is set to false when a search result replaces the navigator.
            CurrentPlotNavigationData.IsActive = true;
        }

        /// <summary>
        /// Initializes the current sub-plot position.
        /// </summary>
        public void InitializeCurrentSubPlotPosition()
        {
            //Get starting plot for data collection.
            SubPlot startingPlot = GetSubPlotRecord(CurrentSubPlotNavigationData.StartingPlotId) ??
                                   CreateSubPlotRecord(new PlotPosition(1, 1));
            // Subplot records are found by subplot id here. The primary observer position is set
            // to the current subplot.
            SubPlot currentPlot = GetSubPlotRecord(CurrentSubPlotNavigationData.CurrentPlotId) ?? startingPlot;

            NavigatorForSubPlotLevel = new Navigator(
                CurrentSubPlotInfo.MapSize,
                CurrentSubPlotNavigationData.Type,
                CurrentSubPlotNavigationData.NumberOfObservors,
                Navigation.Navigator.Order.NoteTaking,
                startingPlot.SubPlotPosition,
                currentPlot.SubPlotPosition,
                currentPlot.SubPlotPosition,
                CurrentSubPlotNavigationData.StartingPrimaryDirection,
                CurrentSubPlotNavigationData.StartingSecondaryDirection,
                CurrentSubPlotNavigationData.CurrentPrimaryDirection,
                CurrentSubPlotNavigationData.CurrentSecondaryDirection
                );

            // The setter saves the subplot navigation state for the selected subplot.
            CurrentSelectedSubPlotForEdit = currentPlot;
        }

        public bool MovePlotNavigatorNext()
        {
            if (NavigatorForPlotLevel.MoveToNextLocation())
            {
                // A plot with no record yet is created at the navigator's position, so moving
                // through the grid adds plot records as it goes.
                Plot plot = GetPlotRecord(NavigatorForPlotLevel.CurrentObserverPlot);

                //If no plot was found, create a new plot... 
                CurrentSelectedPlotForEdit = plot ?? CreatePlotRecord(NavigatorForPlotLevel.CurrentObserverPlot);
                // Only a Navigator carries a primary direction to store. With other INavigator
                // types, such as the one installed by a search, the stored direction stays as it
                // was.
                if(NavigatorForPlotLevel is Navigator)
                {
                    CurrentPlotNavigationData.CurrentPrimaryDirection = ((Navigator)NavigatorForPlotLevel).
                        CurrentPrimaryDirection;
                }
                return true;
            }
            return false;
        }

        public bool MovePlotNavigatorPrevious()
        {
            if (NavigatorForPlotLevel.MoveToPreviousLocation())
            {
                Plot plot = GetPlotRecord(NavigatorForPlotLevel.CurrentObserverPlot);

                CurrentSelectedPlotForEdit = plot ?? CreatePlotRecord(NavigatorForPlotLevel.CurrentObserverPlot);
                if (NavigatorForPlotLevel is Navigator)
                {
                    CurrentPlotNavigationData.CurrentPrimaryDirection = ((Navigator)NavigatorForPlotLevel).
                        CurrentPrimaryDirection;
                }
                return true;
            }
            return false;
        }

        public void MovePlotNavigatorToAnyPosition(PlotPosition plotPosition)
        {
            NavigatorForPlotLevel.MoveToAnyLocation(plotPosition);
            Plot plot = GetPlotRecord(NavigatorForPlotLevel.CurrentObserverPlot);

            // This has the same lookup-or-create rule as the Next and Previous moves. The target
            // is whatever position the navigator settles on.
            CurrentSelectedPlotForEdit = plot ?? CreatePlotRecord(NavigatorForPlotLevel.CurrentObserverPlot);

            if (NavigatorForPlotLevel is Navigator)
            {
                CurrentPlotNavigationData.CurrentPrimaryDirection = ((Navigator)NavigatorForPlotLevel).
                    CurrentPrimaryDirection;
            }
        }
        /// <summary>
        /// Moves the Sub-plot navigator to the next location. Checks to see if the sub-plot needs to 
        /// move to a new plot. Changes the current selected plot and sub-plot if a move to the new plot is
        /// needed.
        /// </summary>
        /// <returns></returns>
        public bool MoveSubPlotNavigatorNext()
        {
            if (NavigatorForSubPlotLevel.MoveToNextLocation())
            {
                SubPlot subPlot = GetSubPlotRecord(CurrentSelectedPlotForEdit.PlotId,
                                                   NavigatorForSubPlotLevel.CurrentObserverPlot);
                // The cast requires the subplot navigator to be a Navigator. Search results
                // replace only the plot-level navigator.
                CurrentSubPlotNavigationData.CurrentPrimaryDirection = ((Navigator)NavigatorForSubPlotLevel).CurrentPrimaryDirection;
                CurrentSelectedSubPlotForEdit = subPlot ??
                                                CreateSubPlotRecord(NavigatorForSubPlotLevel.CurrentObserverPlot);

                return true;
            }
            //Sub-plot level has finished collection at the current plot.
            if (NavigatorForPlotLevel.MoveToNextLocation())
            {
                Plot plot = GetPlotRecord(NavigatorForPlotLevel.CurrentObserverPlot);

                Plot newPlot = plot ?? CreatePlotRecord(NavigatorForPlotLevel.CurrentObserverPlot);
                // UpdateCurrentSelectedPlotForEdit is called instead of the property setter, so
                // OnCurrentPlotChanged is not raised when the walk crosses into the next plot.
                // Only the subplot change event fires.
                UpdateCurrentSelectedPlotForEdit(newPlot);
                // The plot must be switched before any subplot is looked up or created, because
                // CreateSubPlotRecord attaches the new subplot to CurrentSelectedPlotForEdit.
                ResetSubPlotNavigatorToBegining();
                CurrentSubPlotNavigationData.CurrentPrimaryDirection = ((Navigator)NavigatorForSubPlotLevel).CurrentPrimaryDirection;
                SubPlot subPlot = GetSubPlotRecord(newPlot.PlotId,
                                                   NavigatorForSubPlotLevel.CurrentObserverPlot);
                CurrentSelectedSubPlotForEdit = subPlot ??
                                                CreateSubPlotRecord(NavigatorForSubPlotLevel.CurrentObserverPlot);
                return true;
            }

            return false;
        }

        public void MoveSubPlotNavigatorPrevoius()
        {
            if (NavigatorForSubPlotLevel.MoveToPreviousLocation())
            {
                SubPlot subPlot = GetSubPlotRecord(CurrentSelectedPlotForEdit.PlotId,
                                                   NavigatorForSubPlotLevel.CurrentObserverPlot);
                CurrentSubPlotNavigationData.CurrentPrimaryDirection = ((Navigator) NavigatorForSubPlotLevel).CurrentPrimaryDirection;
                CurrentSelectedSubPlotForEdit = subPlot ??
                                                CreateSubPlotRecord(
                                                    NavigatorForSubPlotLevel.CurrentObserverPlot);
            }
            else
            {
                if (NavigatorForPlotLevel.MoveToPreviousLocation())
                {
                    Plot plot = GetPlotRecord(NavigatorForPlotLevel.CurrentObserverPlot);

                    Plot newPlot = plot ??
                                   CreatePlotRecord(NavigatorForPlotLevel.CurrentObserverPlot);
                    UpdateCurrentSelectedPlotForEdit(newPlot);
                    // Moving back into an earlier plot starts at that plot's last subplot,
                    // mirroring the forward case that starts at the first.
                    ResetSubPlotNavigatorToEnd();
                    SubPlot subPlot = GetSubPlotRecord(newPlot.PlotId,
                        NavigatorForSubPlotLevel.CurrentObserverPlot);
                    CurrentSelectedSubPlotForEdit = subPlot ??
                        CreateSubPlotRecord(NavigatorForSubPlotLevel.CurrentObserverPlot);

                }
            }
        }

        public void MoveSubPlotNavigatorToAnyPosition(PlotPosition plotPosition)
        {
            NavigatorForSubPlotLevel.MoveToAnyLocation(plotPosition);
            SubPlot subPlot = GetSubPlotRecord(CurrentSelectedPlotForEdit.PlotId,
                                               NavigatorForSubPlotLevel.CurrentObserverPlot);

            CurrentSubPlotNavigationData.CurrentPrimaryDirection = ((Navigator)NavigatorForSubPlotLevel).CurrentPrimaryDirection;
            CurrentSelectedSubPlotForEdit = subPlot ??
                                            CreateSubPlotRecord(NavigatorForSubPlotLevel.CurrentObserverPlot);
        }

        public void ResetSubPlotNavigatorToBegining()
        {
            ((Navigator)NavigatorForSubPlotLevel).ResetToStartingPlot();
        }

        public void ResetSubPlotNavigatorToEnd()
        {
            ((Navigator)NavigatorForSubPlotLevel).MoveToEnd();
        }

        /// <summary>
        /// Ensures that the currently selected plot level template remains valid.
        /// Call this method to ensure that the CurrentTemplateIdList gets cleared
        /// and the Current selected trait property is still valid for the Current selected 
        /// plot level template. - If a trait was deleted, or changed this method 
        /// checks those conditions to preserve the validity of the CurrentSelectedPlotLevelTemplate.
        /// </summary>
        public void NotifyPlotLevelTemplateChanged()
        {
            //Reset the current template list
            CurrentTemplateTraitList.Clear();

            //Invoke the Event for Plot Level Template to allow the gui to respond to
            //the changes.
            if (OnPlotLevelTemplateChanged != null)
            {
                OnPlotLevelTemplateChanged(this, new IdChangeEventArgs(CurrentSelectedPlotLevelTemplate.TemplateId));
            }
            //Update the Backup Logger to the new template.
            UpdateBackupHeader();

            //Attempt to find the selected trait in the template after potential changes to the template.
            int traitIndex = CurrentTemplateTraitList.FindIndex(t => (t.TraitId == CurrentSelectedTraitForEdit.TraitId)
                                                                     && (t.Visible == true));
            //If the trait is not found then use the first trait in the template. (Traits visible should be always true).
            if (traitIndex == -1)
            {
                traitIndex = CurrentTemplateTraitList.FindIndex(t => t.Visible == true);
            }
            CurrentSelectedTraitForEdit = (traitIndex == -1) ? CurrentTemplateTraitList[0] : CurrentTemplateTraitList[traitIndex];
        }

        /// <summary>
        /// Ensures that the currently selected subplot level template remains valid.
        /// Call this method to ensure that the CurrentTemplateTraitList gets cleared
        /// and the Current selected trait property is still valid for the Current selected 
        /// subplot level template. - If a trait was deleted, or changed this method 
        /// checks those conditions to preserve the validity of the CurrentSelectedSubPlotLevelTemplate.
        /// </summary>
        public void NotifySubPlotLevelTemplateChanged()
        {
            //Reset the current trait list
            CurrentTemplateTraitList.Clear();

            //Invoke the Event for SubPlot Level Template to allow the gui to respond to
            //the changes.
            if (OnSubPlotTemplateChanged != null)
            {
                OnSubPlotTemplateChanged(this, new IdChangeEventArgs(CurrentSelectedSubPlotTemplate.TemplateId));
            }
            //Update the Backup Logger to the new template.
            UpdateBackupHeader();

            //Attempt to find the selected trait in the template after potential changes to the template.
            int traitIndex = CurrentTemplateTraitList.FindIndex(t => (t.TraitId == CurrentSelectedTraitForEdit.TraitId)
                                                                     && (t.Visible == true));
            //If the trait is not found then use the first trait in the template. (Traits visible should be always true).
            if (traitIndex == -1)
            {
                traitIndex = CurrentTemplateTraitList.FindIndex(t => t.Visible == true);
            }
            CurrentSelectedTraitForEdit = (traitIndex == -1) ? CurrentTemplateTraitList[0] : CurrentTemplateTraitList[traitIndex];
        }

        /// <summary>
        /// Takes a plot position and determines if the position is outside of a submap.
        /// Returns true if InSubMapMode is true, and the position is outside the submap.
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public bool PlotOutOfSubMap(PlotPosition position)
        {
            // Bounds are inclusive. For a submap from (2,3) to (5,8), position (5,8) is inside and
            // (6,4) is outside. The result is false outside submap mode, or while no submap record
            // has been loaded by GetCurrentSubMap.
            bool result = false;
            if (InSubMapMode == true && _subMapRecord != null)
            {
                if (position.Range < _subMapRecord.StartPlotPosition.Range)
                {
                    result = true;
                }
                else if (position.Row < _subMapRecord.StartPlotPosition.Row)
                {
                    result = true;
                }
                else if (position.Range > _subMapRecord.EndPlotPosition.Range)
                {
                    result = true;
                }
                else if (position.Row > _subMapRecord.EndPlotPosition.Row)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Removes the given trait from the template.
        /// </summary>
        public void RemoveMapTraitFromTemplate(MapTraitTemplateInfo trait)
        {
            trait.Visible = false;

            // A template link that is already gone is ignored, so the remaining traits are still
            // renumbered.
            try
            {
                _database.Map.DeleteTraitTemplate(trait.MapTraitTemplate);
            }
            catch (RecordNotFoundException) { }
            
            SortTraitsInTemplate(trait.MapTraitTemplate.TemplateId);
        }

        /// <summary>
        /// Determines if there are any records in the map table with this traitId's physical column
        /// not null.
        /// </summary>
        /// <param name="traitId"></param>
        /// <returns></returns>
        public bool TraitContainsData(int traitId)
        {
            // The result is true when at least one record has data for this trait.
            int count = _database.Map.GetRecordCountForTraitData(traitId);

            //If any records are found then return true, other wise return false.
            if (count > 0)
            {
                return true;
            }
            return false;
        }

        public void UpdateIndentifierSortOrder(Identifier identifier)
        {
            _database.Map.UpdateIdentifier(identifier);
        }

        public void ClearIdentifierList()
        {
            // Clearing, rather than nulling, still makes the next IdentifierList read reload the
            // list.
            if (_identifierList != null && _identifierList.Count > 0)
            {
                _identifierList.Clear();
            }
        }

        public void UpdateTraitSortOrder(MapTraitTemplateInfo trait)
        {
            _database.Map.UpdateTraitTemplateSortOrder(trait.TemplateId, trait.TraitId,
                                                      trait.RepId, trait.SortOrder);
        }

        public void ClearTemplateTraitList()
        {
            if (_collectionData.CurrentTemplateTraitList != null &&
                _collectionData.CurrentTemplateTraitList.Count > 0)
            {
                _currentTemplateTraitList.Clear();
            }
        }

        /// <summary>
        /// To sort the Identifiers by SortOrder
        /// </summary>
        public void SortIdentifierList()
        {
            // This sorts the cached list directly, so IdentifierList must have been read before
            // this is called.
            _identifierList.Sort((a, b) => a.SortOrder.CompareTo(b.SortOrder));
            UpdateBackupHeader();
        }

        /// <summary>
        /// This Sorts the templates traits by template list.
        /// </summary>
        public void SortTraitList()
        {
            // This sorts the cached list directly, so CurrentTemplateTraitList must have been read
            // before this is called.
            _currentTemplateTraitList.Sort((a, b) => a.SortOrder.CompareTo(b.SortOrder));
            UpdateBackupHeader();
        }

        /// <summary>
        /// Method for disposing of instance of class. 
        /// </summary>
        /// <remarks><para>This method provides insures that the CommonCollectionData class is disposed and updated to the database at the end of each session.</para></remarks>
        /// <param name="disposing">Only dispose of instance if this is true.</param>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeInstance(); // dispose of class
            }
        }

        /// <summary>
        /// This will get the next sequence number and update the next sequence number.
        /// No next number is used more than once.
        /// </summary>
        public int GetNextSequenceNumber()
        {
            // The value is returned before the increment, and the incremented template is written
            // back straight away. For example, a template holding 7 returns 7 and stores 8, and a
            // new internal template returns 1 on its first call.
            int rtn;
            if (InSubPlotMode)
            {
                rtn = CurrentSelectedSubPlotTemplate.NextSequenceNumber;
                CurrentSelectedSubPlotTemplate.NextSequenceNumber++;
                _database.Map.UpdateTemplate(CurrentSelectedSubPlotTemplate);
            }
            else
            {
                rtn = CurrentSelectedPlotLevelTemplate.NextSequenceNumber;
                CurrentSelectedPlotLevelTemplate.NextSequenceNumber++;
                _database.Map.UpdateTemplate(CurrentSelectedPlotLevelTemplate);
            }
            return rtn;
        }

        /// <summary>
        /// Updates all of the MapTraits in the template to ensure that they are consecutive.
        /// </summary>
        /// <param name="templateId">the template id to update</param>
        private void SortTraitsInTemplate(int templateId)
        {
            SqlCeResultSet traits = _database.Map.ReadTraitsInTemplate(templateId);
            if (traits == null)
            {
                throw new NullReferenceException(FrsBase.GetResourceString("UnhandledErrorInDatabase"));
            }

            // Sort orders are rewritten from 1 with no gaps in the order the result set returns
            // the rows. For example, removing the second of four traits leaves 1, 2 and 3.
            int sortOrder = 1;
            if (traits.ReadFirst())
            {
                do
                {
                    // The column ordinals depend on the column order of the result set from
                    // ReadTraitsInTemplate. Columns 10, 0 and 11 fill the template id, trait id
                    // and rep id arguments, in the order UpdateTraitTemplateSortOrder takes them
                    // in UpdateTraitSortOrder.
                    _database.Map.UpdateTraitTemplateSortOrder(traits.GetInt32(10), traits.GetInt32(0), traits.GetSqlDateTime(11),
                                                               sortOrder);
                    sortOrder++;
                } while (traits.Read());
                traits.Dispose();

            }
        }

        /// <summary>
        /// This method indicates if list contains the any item with the given name.
        /// </summary>
        /// <param name="list">This list of MapTraitTemplateINfo objects.</param>
        /// <param name="name">The name of the trait in the template.</param>
        /// <returns>
        /// 	<c>true</c> if the specified list contains the name; otherwise, <c>false</c>.
        /// </returns>
        private static bool MapTraitTemplateInfoListContainsValue(IEnumerable<MapTraitTemplateInfo> list, string name)
        {
            foreach (MapTraitTemplateInfo info in list)
            {
                if (info.Name == name)
                {
                    return true;
                }
            }
            return false;
        }

        #region Searchers

        public void StartIdentifierSearch(SearchParameters searchParameters)
        {
            IdentifierSearch searcher = new IdentifierSearch(_database.Map.FindPlotsByIdentifier);
            _threadedSearcher = new ThreadedSearcher();
            // Each search creates a new searcher and subscribes to it.
            _threadedSearcher.SearchCompleted += OnPlotSearchCompleted;
            _threadedSearcher.Start(searcher, searchParameters);
            if (ChangeMenuButtonEnabledState != null)
            {
                // Menu buttons stay disabled until the search completes or StopCurrentSearch runs,
                // and both of those enable them again.
                ChangeMenuButtonEnabledState(this,new ChangeEnabledStateEventArgs(false));
            }
        }

        /// <summary>
        /// Stops any current search that is running. Will update event handlers who 
        /// are handling the ChangeEnabledState event.
        /// </summary>
        public void StopCurrentSearch()
        {
            if (_threadedSearcher != null && _threadedSearcher.SearchInProgress == true)
            {
                _threadedSearcher.Stop();
                _threadedSearcher = null;
            }
            // Buttons are enabled again even when no search was running.
            if (ChangeMenuButtonEnabledState != null)
            {
                ChangeMenuButtonEnabledState(this, new ChangeEnabledStateEventArgs(true));
            }
        }

        /// <summary>
        /// Handler for the PlotSearchCompelete event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPlotSearchCompleted(object sender, PlotSearchCompletedEventArgs e)
        {
            // A cancelled search or one with no matches leaves the current navigator and plot
            // untouched.
            if(!e.SearchCanceled && e.PlotPositions.Count > 0)
            {
                // The plot navigator is replaced by one that steps only through the matched
                // positions.
                SearchNavigator nav = new SearchNavigator(e.PlotPositions);
                NavigatorForPlotLevel = nav;
                // The plot is built from the matched position alone, not read from the database.
                // The position is passed twice to the constructor.
                CurrentSelectedPlotForEdit = new Plot(nav.CurrentObserverPlot, nav.CurrentObserverPlot);
                if(OnPlotLevelNavigationDataChanged != null)
                {
                    // Id 0 tells handlers the navigation changed without pointing at a navigation
                    // record.
                    OnPlotLevelNavigationDataChanged(this, new IdChangeEventArgs(0));
                }
                // This marks the stored plot navigation as not in use while search results drive
                // navigation.
                CurrentPlotNavigationData.IsActive = false;
            }
            if (PlotSearchCompleted != null)
            {
                PlotSearchCompleted(this,e);
            }
            if (ChangeMenuButtonEnabledState != null)
            {
                ChangeMenuButtonEnabledState(this, new ChangeEnabledStateEventArgs(true));
            }
            // Clearing the searcher makes SearchInProgress report false once the search has
            // finished.
            if(_threadedSearcher != null)
            {
                _threadedSearcher = null;
            }
        }

        #endregion

        public void UpdateRegistrationInformation()
        {
            // The registration values are copied from system data onto the map record and saved.
            CurrentSelectedMap.ActivationCode = SystemData.Instance.NoteTakingActivationCode;
            CurrentSelectedMap.RegistrationNumber = SystemData.Instance.NoteTakingRegistrationNumber;
            _database.Map.UpdateMap(CurrentSelectedMap);
        }

        /// <summary>
        /// Returns a List of Navigation Positions going in the given direction starting at 
        /// the given position.
        /// </summary>
        /// <returns></returns>
        public IList<NavPosition> GetNavigationList(NavPosition startPosition, int numberOfPositions,
                                                    NavigationSequenceDirection direction)
        {
            var rtnList = new List<NavPosition>();

            //Handle moving forward
            if (direction == NavigationSequenceDirection.Forward)
            {
                if (InSubPlotMode)
                {
                    #region Moving forward, navigators in subplot mode

                    IList<PlotPosition> plots = _plotLevelNavigator.GetNextList(startPosition.Plot,
                                                                                numberOfPositions);
                    IList<PlotPosition> subPlots =
                        _subPlotLevelNavigator.GetNextList(startPosition.SubPlot, numberOfPositions);
                    foreach (PlotPosition position in subPlots)
                    {
                        rtnList.Add(new NavPosition(startPosition.Plot, position));
                    }
                    // After the subplots left in the start plot, each later plot is walked from
                    // its first subplot (1,1). The start position is inserted at the head because
                    // it is the first subplot of that plot. For example, with 5 positions asked
                    // for and 2 subplots left in the start plot, the list holds those 2 and then
                    // the first 3 subplots of the next plot.
                    var startPos = new PlotPosition(1, 1);
                    // Both loops stop as soon as the list holds numberOfPositions entries, so a
                    // later plot may be only partly listed.
                    for (int i = 0; i < plots.Count && rtnList.Count < numberOfPositions; i++)
                    {
                        subPlots = _subPlotLevelNavigator.GetNextList(startPos, numberOfPositions);
                        subPlots.Insert(0, startPos);
                        for (int k = 0; k < subPlots.Count && rtnList.Count < numberOfPositions; k++)
                        {
                            rtnList.Add(new NavPosition(plots[i], subPlots[k]));
                        }
                    }

                    #endregion
                }
                else
                {
                    #region Moving forward, navigators in plot mode

                    IList<PlotPosition> plots = _plotLevelNavigator.GetNextList(startPosition.Plot,
                                                                                numberOfPositions);
                    foreach (PlotPosition position in plots)
                    {
                        // In plot mode each entry has an empty subplot part.
                        rtnList.Add(new NavPosition(position, PlotPosition.Empty));
                    }

                    #endregion
                }
            }
            else
            {
                if (InSubPlotMode)
                {
                    #region Moving backwards, navigators in subplot mode

                    //Go to the Earliest Plot.
                    IList<PlotPosition> plots = _plotLevelNavigator.GetPreviousList(startPosition.Plot,
                                                                                    numberOfPositions);
                    IList<PlotPosition> subPlots =
                        _subPlotLevelNavigator.GetPreviousList(startPosition.SubPlot, numberOfPositions);

                    foreach (PlotPosition position in subPlots)
                    {
                        rtnList.Add(new NavPosition(startPosition.Plot, position));
                    }
                    //Go to the plots behind the plot.
                    var startPos = new PlotPosition(CurrentSubPlotInfo.MapSize.RangesDeep, 1);
                    for (int i = 0; i < plots.Count && rtnList.Count < numberOfPositions; i++)
                    {
                        subPlots = _subPlotLevelNavigator.GetPreviousList(startPos, numberOfPositions);
                        subPlots.Insert(0, startPos);
                        for (int k = 0; k < subPlots.Count && rtnList.Count < numberOfPositions; k++)
                        {
                            rtnList.Add(new NavPosition(plots[i], subPlots[k]));
                        }
                    }

                    // The list is built moving away from the start position. Reversing it puts the
                    // positions farthest back first, so both directions come out in forward order.
                    rtnList.Reverse();

                    #endregion
                }
                else
                {
                    IList<PlotPosition> plots = _plotLevelNavigator.GetPreviousList(startPosition.Plot,
                                                                                    numberOfPositions);
                    foreach (PlotPosition position in plots)
                    {
                        rtnList.Add(new NavPosition(position, PlotPosition.Empty));
                    }
                    // Same reversal as the subplot branch, so callers get the earlier plots in
                    // forward order.
                    rtnList.Reverse();
                }
            }

            return rtnList;
        }

        #endregion
    }
}
