/*
 * Runs the data-collection screen for a map's plots: it builds one PlotDataManager and ties the
 * spatial grid, form view, list view, navigation selector, trait settings and identifier search
 * pages to the shared CommonCollectionData state. Child views raise requests for trait text,
 * identifier text, plot status and navigation lists, and the handlers here answer them through
 * _plotDataManager or _commonCollectionData. Changes raised by CommonCollectionData, such as a new
 * current plot, trait, template or navigation data, are pushed back into every view. Until the
 * Navigation tab has been shown once, choosing Spatial, List, Form or Search sends the user to
 * Navigation. The bottom toolbar is driven by item index: 0, 2, 4 and 6 act, while 1, 3 and 5 are
 * spacers that absorb the width of hidden buttons.
 */
#region Namespace Inclusions

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Velviza.FRS.Base;
using Velviza.FRS.Base.CollectData;
using Velviza.FRS.Base.Navigation;
using Velviza.FRS.Database.Cache;
using Velviza.FRS.Mobile.Controls;
using Velviza.FRS.Mobile.Keyboard;
using Velviza.FRS.Logger;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.Exceptions;
using Velviza.Frs.Database.Search;
using Microsoft.WindowsCE.Forms;
using Resco.Controls.CommonControls;

#endregion

namespace Velviza.FRS.Mobile.Forms
{
    public partial class CollectDataScreen : Form
    {
        #region Constants and Fields

        /// <summary>
        /// Tab page indices. Each one must match the position at which InitializeComponent adds the
        /// page to tabControl (Spatial 0, Form 1, List 2, Navigation 3, Traits 4, Search 5),
        /// because every handler compares SelectedIndex against these values.
        /// </summary>
        private const int FormIndex = 1;
        private const int ListIndex = 2;
        /// <summary>
        /// Tab strip height at 96 dpi. It equals the height of the TabItem CustomSize set in the
        /// designer and is doubled in VGA mode.
        /// </summary>
        private const int DefaultMaxToolBarHeight = 67;
        private const int NavigationIndex = 3;
        private const int SearchIndex = 5;
        private const int SpatialIndex = 0;
        private const int TraitsIndex = 4;

        /// <summary>
        /// Shared collection state taken from CommonCollectionData.Instance. SubscribeEvents
        /// attaches the form's handlers to its events.
        /// </summary>
        private readonly CommonCollectionData _commonCollectionData;
        private readonly PlotDataManager _plotDataManager;
        /// <summary>
        /// Orientation in effect at the last template load. The Resize handler reloads the
        /// templates when the current orientation differs from it.
        /// </summary>
        private ScreenOrientation _currentScreenOrientation;
        /// <summary>
        /// The last of the Spatial, List or Form tabs to be fully entered. Applying trait settings,
        /// a refused Search tab and navigation-data changes all return to it.
        /// </summary>
        private int _lastTabIndex;
        /// <summary>
        /// False until the Navigation tab has been shown, unless NavigationSet was already true at
        /// construction. While it is false, Spatial, List, Form and Search redirect to Navigation.
        /// </summary>
        private bool _navigationVisited;
        /// <summary>
        /// Set when the form view reorders identifiers or traits. The next switch to the List tab
        /// reloads the list columns and clears the flag.
        /// </summary>
        private bool _needRefresh;
        /// <summary>
        /// False until the first Resize has loaded the templates, labels and tab pages.
        /// </summary>
        private bool _uiLoaded;
        /// <summary>
        /// Toolbar height in pixels, either 67 or 134 in VGA mode. It is set once in the
        /// constructor.
        /// </summary>
        private readonly int _maxToolbarHeight;
        /// <summary>
        /// While true, _tabControl_SelectedIndexChanged returns at once. It is raised only around
        /// the constructor's initial tab selection.
        /// </summary>
        private bool _suppressTabChangeEvent;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Order matters here: plot positions are initialised before any view reads them, the tab
        /// controls are filled before events are subscribed, and the first tab switch runs with the
        /// change event suppressed so the unvisited-navigation redirect cannot fire.
        /// </summary>
        public CollectDataScreen()
        {
            InitializeComponent();
            _commonCollectionData = CommonCollectionData.Instance;

            // The current plot position, and the sub-plot position in sub-plot mode, must exist
            // before CurrentPlotPosition and CurrentSubPlotPosition are read further down.
            _commonCollectionData.InitializeCurrentPlotPosition();
            if (_commonCollectionData.InSubPlotMode)
            {
                _commonCollectionData.InitializeCurrentSubPlotPosition();
            }

            // The trait controller, identifier controller and plot record creator all come from
            // the open map and are passed into the PlotDataManager.
            ITraitDataController traitDataController = DataControllerFactory.GetTraitDataControllerFromMap(FrsDatabase.Instance.Map);
            IIdentifierDataController identifierDataController = DataControllerFactory.GetIdentiferDataControllerFromMap(FrsDatabase.Instance.Map);
            IPlotRecordCreator plotRecordCreator = DataControllerFactory.GetPlotRecordCreatorFromMap(FrsDatabase.Instance.Map);
            PlotPositionCalculator plotPositionCalculator = _commonCollectionData.PlotPositionCalculator;

            _plotDataManager = new PlotDataManager(traitDataController, identifierDataController, plotRecordCreator, plotPositionCalculator, 1000);
            LoadTabControls();
            SubscribeEvents();

            // In VGA mode the toolbar height is doubled, so 67 becomes 134 and the grid resize
            // below matches the taller tab strip.
            if (FrsMobile.IsInVgaMode(CurrentAutoScaleDimensions))
            {
                _maxToolbarHeight = DefaultMaxToolBarHeight * 2;
            }
            else
            {
                _maxToolbarHeight = DefaultMaxToolBarHeight;
            }

            List<Identifier> identifiers = _commonCollectionData.IdentifierList;
            // In sub-plot mode the grid's data selector receives an empty trait list, so only
            // identifiers are offered there.
            List<MapTraitTemplateInfo> traits = _commonCollectionData.InSubPlotMode ? new List<MapTraitTemplateInfo>() : _commonCollectionData.CurrentTemplateTraitList;
            _spatialGrid.LoadCurrentDataSelectorForCollect(identifiers, traits);

            // Selects the plot currently chosen for edit and scrolls the grid so that it opens on
            // that plot.
            _spatialGrid.SelectedPlot = _commonCollectionData.CurrentSelectedPlotForEdit.PlotPosition;
            _spatialGrid.ScrollToSelectedPlot();

            // The third argument tells the form view whether its own tab is showing. At this point
            // SelectedIndex is still the designer's 4 (Traits), so the value is false.
            _formView.ChangePlotPosition(_commonCollectionData.CurrentPlotPosition, _commonCollectionData.CurrentSubPlotPosition, tabControl.SelectedIndex == FormIndex);
            _formView.ActivateTrait(_commonCollectionData.CurrentSelectedTraitForEdit);

            _listView.SetCurrentPlot(new NavPosition(_commonCollectionData.CurrentPlotPosition, _commonCollectionData.CurrentSubPlotPosition));
            _listView.SetCurrentTrait(_commonCollectionData.CurrentSelectedTraitForEdit);

            // The plot-level navigator is cast to Navigator only to read CollectOrder. The
            // explicit cast throws if the navigator is of any other type.
            _plotNavigationSelector.SetupSelectorForCurrentMap(_commonCollectionData.CurrentSelectedMap, _commonCollectionData.PlotPositionCalculator, ((Navigator)_commonCollectionData.NavigatorForPlotLevel).CollectOrder);
            // Copies the identifier list into a new list of ISearchable for the search bar.
            identifierSearchBar.LoadSearchItems(new List<Velviza.Frs.Database.Search.ISearchable>(_commonCollectionData.IdentifierList.ToArray()), true);

            // Overrides the designer's top docking so the search bar fills its whole page.
            identifierSearchBar.Dock = DockStyle.Fill;
            _commonCollectionData.UpdateRegistrationInformation();
            _mapTraits.LoadTraits();

            // If navigation was already set for this collection, the redirect to the Navigation
            // tab is skipped from the start.
            _navigationVisited = _commonCollectionData.NavigationSet;
            // Apply starts hidden. It reappears on the Traits tab, or when the navigation selector
            // or search bar raises an enabled-state change.
            HideToolbarApplyButton();


            // Calling _tabControl_SelectedIndexChanged will do needed setup for firt navigation
            // but all we should do now is setup the correct UI.  This event will be suppressed.
            // Doing it this fashion will make sure that they all get propery loaded.  
            _suppressTabChangeEvent = true;
            tabControl.SelectedIndex = NavigationIndex;
            tabControl.SelectedIndex = SpatialIndex;
            _suppressTabChangeEvent = false;

            // A positive toolbar height is passed while the tab strip is at full height.
            // ToolbarItemMenu passes the negative value when the strip collapses.
            _spatialGrid.ChangeSizeOfGrid(_maxToolbarHeight);
            _formView.DisableEdit();
            // Spatial (0) becomes the tab that later fallbacks return to.
            _lastTabIndex = tabControl.SelectedIndex;

            ScrollSpatialGridToSelectedPlot();
            _spatialGrid.FocusOnGrid();

            // Restores the default cursor once construction is finished.
            Cursor.Current = Cursors.Default;
        }

        #endregion



        /// <summary>
        /// Replaces the designer's texts with resource strings and is called from the Resize
        /// handler after each template load. Toolbar item 0 is Menu and item 2 is Apply. The Search
        /// tab keeps the text set in the designer.
        /// </summary>
        private void LoadLabels()
        {
            bottomToolbar.Items[0].Text = FrsMobile.GetResourceString("MenuLabel");
            bottomToolbar.Items[2].Text = FrsMobile.GetResourceString("ApplyLabel");
            tabControl.TabPages[SpatialIndex].TabItem.Text = FrsMobile.GetResourceString("SpatialLabel");
            tabControl.TabPages[FormIndex].TabItem.Text = FrsMobile.GetResourceString("FormLabel");
            tabControl.TabPages[ListIndex].TabItem.Text = FrsMobile.GetResourceString("ListLabel");
            tabControl.TabPages[NavigationIndex].TabItem.Text = FrsMobile.GetResourceString("NavigationLabel");
            tabControl.TabPages[TraitsIndex].TabItem.Text = FrsMobile.GetResourceString("TraitsLabel");
        }


        /// <summary>
        /// Places each child control back on its page after a template load, relying on the index
        /// constants for page order.
        /// </summary>
        private void LoadTabPages()
        {
            tabControl.TabPages[SpatialIndex].Controls.Add(_spatialGrid);
            tabControl.TabPages[FormIndex].Controls.Add(_formView);
            tabControl.TabPages[ListIndex].Controls.Add(_listView);
            tabControl.TabPages[NavigationIndex].Controls.Add(_plotNavigationSelector);
            tabControl.TabPages[TraitsIndex].Controls.Add(_mapTraits);
            tabControl.TabPages[SearchIndex].Controls.Add(identifierSearchBar);
        }

        #region Load and Setup Methods

        /// <summary>
        /// Several sources share one handler: OnTraitDataRequest and OnIdentifierDataRequest serve
        /// the grid, form and list, OnTraitDataChanged serves the form and list, and
        /// OnChangeApplyButtonEnabledState serves the navigation selector and search bar.
        /// </summary>
        private void SubscribeEvents()
        {
            _commonCollectionData.OnCurrentPlotChanged += CommonCollectionDataOnCurrentPlotChanged;

            // The sub-plot events are attached only if InSubPlotMode is true when the screen is
            // built. Nothing here attaches them later.
            if (_commonCollectionData.InSubPlotMode)
            {
                _commonCollectionData.OnCurrentSubPlotChanged += CommonCollectionDataOnCurrentSubPlotChanged;
                _commonCollectionData.OnSubPlotLevelNavigationDataChanged += HandleSubPlotLevelNavigationDataChanged;
            }

            _commonCollectionData.OnPlotLevelNavigationDataChanged += HandlePlotLevelNavigationDataChanged;
            _commonCollectionData.OnCurrentTraitChanged += HandleCurrentTraitChanged;
            _commonCollectionData.OnPlotLevelTemplateChanged += CommonCollectionDataOnPlotLevelTemplateChanged;
            _commonCollectionData.OnSubPlotTemplateChanged += CommonCollectionDataOnSubPlotTemplateChanged;
            _commonCollectionData.PlotSearchCompleted += OnPlotSearchCompleted;
            _commonCollectionData.ChangeMenuButtonEnabledState += OnChangeMenuButtonEnabledState;

            _formView.IdentifierSortOrderChanged += OnFormIdentifierSortOrderChanged;
            _formView.TraitSortOrderChanged += OnFormTraitSortOrderChanged;
            _formView.IdentifierDataRequest += OnIdentifierDataRequest;
            _formView.TraitDataRequest += OnTraitDataRequest;
            _formView.TraitDataChanged += OnTraitDataChanged;

            _spatialGrid.PlotDisplayPositionRequest += OnPlotDisplayPositionRequest;
            _spatialGrid.TraitDataRequest += OnTraitDataRequest;
            _spatialGrid.IdentifierDataRequest += OnIdentifierDataRequest;
            _spatialGrid.PlotStatusRequest += OnPlotStatusRequest;
            _spatialGrid.SelectedPlotChanged += OnCurrentPlotChanged;

            _listView.TraitDataChanged += OnTraitDataChanged;
            _listView.smartGridListView.LostFocus += SmartGridListViewLostFocus;
            _listView.TraitDataRequest += OnTraitDataRequest;
            _listView.IdentifierDataRequest += OnIdentifierDataRequest;
            _listView.NavigationListRequest += OnNavigationListRequest;
            _listView.MoveNavigatorRequest += OnMoveNavigatorRequest;
            _listView.TraitChanged += OnTraitChanged;

            _plotNavigationSelector.ChangeApplyButtonEnabledState += OnChangeApplyButtonEnabledState;
            _plotNavigationSelector.ApplyPlotNavigation += OnApplyPlotNavigation;

            identifierSearchBar.ChangeSearchButtonEnabledState += OnChangeApplyButtonEnabledState;
        }

        /// <summary>
        /// Finds the trait in the current template by matching both the trait id and the rep id. An
        /// unknown pair leaves the selected trait unchanged.
        /// </summary>
        private void OnTraitChanged(object sender, IdChangeEventArgs e)
        {
            MapTraitTemplateInfo trait = _commonCollectionData.CurrentTemplateTraitList.Find(t => t.TraitId == e.Id && t.RepId.CompareTo(e.RepId) == 0);
            if (trait != null) _commonCollectionData.CurrentSelectedTraitForEdit = trait;
        }

        /// <summary>
        /// Moves only what differs. The plot navigator moves when the requested plot differs from
        /// the current one, then the sub-plot navigator moves when a non-empty sub-plot differs. An
        /// empty sub-plot is ignored.
        /// </summary>
        private void OnMoveNavigatorRequest(object sender, NavigatorMoveRequestEventArgs e)
        {
            if (e.NavPosition.Plot != _commonCollectionData.CurrentPlotPosition)
            {
                _commonCollectionData.MovePlotNavigatorToAnyPosition(e.NavPosition.Plot);
            }

            if (PlotPosition.IsNullOrEmpty(e.NavPosition.SubPlot) == false && e.NavPosition.SubPlot != _commonCollectionData.CurrentSubPlotPosition)
            {
                _commonCollectionData.MoveSubPlotNavigatorToAnyPosition(e.NavPosition.SubPlot);
            }
        }

        private void OnNavigationListRequest(object sender, NavigationListRequestEventArgs e)
        {
            // Answers the list view's request in place by filling e.NavigationList with positions
            // from the start position, in the requested count and direction.
            e.NavigationList = _commonCollectionData.GetNavigationList(e.StartPosition, e.NumberOfPositions, e.NavigationSequenceDirection);
        }

        private void OnPlotDisplayPositionRequest(object sender, PlotDisplayPositionRequestEventArgs e)
        {
            e.DisplayPositionString = _plotDataManager.GetPlotPositionString(e.PhysicalPosition);
        }

        /// <summary>
        /// HasData takes sub-plot mode into account, while the status is computed for the plot
        /// alone with an empty sub-plot position.
        /// </summary>
        private void OnPlotStatusRequest(object sender, PlotStatusRequestEventArgs e)
        {
            e.HasData = _plotDataManager.PlotHasData(e.PlotPosition, _commonCollectionData.InSubPlotMode);
            e.OutOfSubMap = _commonCollectionData.PlotOutOfSubMap(e.PlotPosition);
            e.PlotStatus = _plotDataManager.GetPlotStatus(e.PlotPosition, PlotPosition.Empty);
        }

        private void OnTraitDataRequest(object sender, TraitDataRequestEventArgs e)
        {
            // Builds a query from the requesting view's plot, sub-plot and trait and returns the
            // manager's text for it.
            TraitQuery query = new TraitQuery(e.PlotPosition, e.SubPlotPosition, e.Trait);
            e.TraitDataString = _plotDataManager.GetTraitText(query);
        }

        private void OnIdentifierDataRequest(object sender, IdentifierDataRequestEventArgs e)
        {
            // Identifier queries use the identifier's database id and type rather than the
            // Identifier object.
            IdentifierQuery query = new IdentifierQuery(e.PlotPosition, e.SubPlotPosition, e.Identifier.DatabaseId, e.Identifier.Type);
            e.IdentifierDataString = _plotDataManager.GetIdentifierText(query);
        }


        /// <summary>
        /// Restarts navigation at the plot chosen in the selector. It gets or creates that plot's
        /// record, builds new navigation data and writes both the navigation and the template to
        /// the database. The navigation id is kept from the current data, so the update replaces
        /// that record. The start and current plot, and the start and current directions, all get
        /// the same values.
        /// </summary>
        private void OnApplyPlotNavigation(object sender, ApplyNavigationEventArgs e)
        {
            PlotPositionCalculator plotPositionCalculator = _commonCollectionData.PlotPositionCalculator;
            PlotPosition physicalPlotPosition = e.PhysicalPlotPosition;
            PlotPosition plotDisplayPosition = plotPositionCalculator.GetPlotDisplayPosition(physicalPlotPosition);
            Plot plot = _commonCollectionData.GetPlotRecord(physicalPlotPosition);

            // When no record exists, a plot is created from both the physical and the display
            // position, and its new id is the one the navigation data points to.
            if (plot == null)
            {
                plot = new Plot(physicalPlotPosition, plotDisplayPosition);
                plot.PlotId = _commonCollectionData.Database.Map.AddPlotRecord(plot);
            }

            NavigationData plotNavigationData = new NavigationData
            {
                NavigationId = _commonCollectionData.CurrentPlotNavigationData.NavigationId,
                Type = e.NavigationPattern,
                NumberOfObservors = e.NumberOfObservers,
                StartingPlotId = plot.PlotId,
                CurrentPlotId = plot.PlotId,
                CurrentPrimaryObserverPlotId = plot.PlotId,
                StartingPrimaryDirection = e.PrimaryDirection,
                StartingSecondaryDirection = e.SecondaryDirection,
                CurrentPrimaryDirection = e.PrimaryDirection,
                CurrentSecondaryDirection = e.SecondaryDirection
            };

            // The old navigation data and sub-map id are saved so that either catch block can
            // restore them.
            NavigationData oldPlotNavigationData = _commonCollectionData.CurrentPlotNavigationData;
            int oldSubMapId = _commonCollectionData.CurrentSelectedPlotLevelTemplate.CurrentSubMapId;
            try
            {
                // A chosen sub-map turns sub-map mode on and stores that sub-map's id. A null
                // sub-map sets the id to 0 and turns the mode off.
                if (e.SubMap != null)
                {
                    _commonCollectionData.CurrentSelectedPlotLevelTemplate.CurrentSubMapId = e.SubMap.DatabaseId;
                    _commonCollectionData.InSubMapMode = true;
                }
                else
                {
                    _commonCollectionData.CurrentSelectedPlotLevelTemplate.CurrentSubMapId = 0;
                    _commonCollectionData.InSubMapMode = false;
                }

                // The in-memory navigation data is replaced before the database writes, so a throw
                // from either write is undone in the catch blocks. The search is cleared only when
                // both writes succeed.
                _commonCollectionData.CurrentPlotNavigationData = plotNavigationData;
                _commonCollectionData.Database.Map.UpdateNavigationData(plotNavigationData);
                _commonCollectionData.Database.Map.UpdateTemplate(_commonCollectionData.CurrentSelectedPlotLevelTemplate);
                identifierSearchBar.ClearSearch();
            }
            catch (DatabaseException ex)
            {
                ErrorLogger.WriteErrorToLog(ex.ExceptionName, ex.Message, ex.StackTrace);
                FrsMobile.DisplayMessageFromResource("SetNewPlotNavigationErrorMessage");
                // Sub-map mode is rebuilt from the saved id: 0 means off and any other id means
                // on.
                _commonCollectionData.InSubMapMode = oldSubMapId == 0 ? false : true;
                _commonCollectionData.CurrentPlotNavigationData = oldPlotNavigationData;
            }
            catch (NavigationException ex)
            {
                ErrorLogger.WriteErrorToLog(ex.ExceptionName, ex.Message, ex.StackTrace);
                FrsMobile.DisplayMessageFromResource("SetNewPlotNavigationErrorMessage");
                _commonCollectionData.InSubMapMode = oldSubMapId == 0 ? false : true;
                _commonCollectionData.CurrentPlotNavigationData = oldPlotNavigationData;
            }
        }

        /// <summary>
        /// Shows or hides the Apply toolbar item for the navigation selector and the search bar.
        /// </summary>
        private void OnChangeApplyButtonEnabledState(object sender, ChangeEnabledStateEventArgs e)
        {
            if (e.Enabled)
            {
                ShowToolbarApplyButton();
            }
            else
            {
                HideToolbarApplyButton();
            }
        }

        private void OnChangeMenuButtonEnabledState(object sender, ChangeEnabledStateEventArgs e)
        {
            if (e.Enabled)
            {
                ShowToolbarMenuButton();
            }
            else
            {
                HideToolbarMenuButton();
            }
        }

        /// <summary>
        /// Its signature matches CommonCollectionDataOnCurrentPlotChanged, so that handler can
        /// re-invoke itself on the UI thread.
        /// </summary>
        delegate void OnCurrentPlotChangedDelegate(object sender, IdChangeEventArgs e);

        /// <summary>
        /// The tab switch and the cursor reset are marshalled through Invoke, and
        /// SetApplyButtonText invokes on its own. A canceled search, or one that finds zero
        /// positions, marks the search bar unsuccessful. Otherwise the screen moves to the List
        /// tab. In both cases the Apply item goes back to the Search label.
        /// </summary>
        private void OnPlotSearchCompleted(object sender, PlotSearchCompletedEventArgs e)
        {
            if (e.SearchCanceled || e.PlotPositions.Count == 0)
            {
                identifierSearchBar.SetUnsuccessfulSearch();
                SetApplyButtonText(FrsMobile.GetResourceString("SearchLabel"));
            }
            else
            {
                identifierSearchBar.SetSuccessfulSearch();
                SetApplyButtonText(FrsMobile.GetResourceString("SearchLabel"));
                Invoke(new Action(() =>
                {
                    tabControl.SelectedIndex = ListIndex;
                }));
            }

            Invoke(new Action(() =>
            {
                Cursor.Current = Cursors.Default;
            }));
        }

        /// <summary>
        /// Stores each changed identifier's order, then re-sorts the whole list once. The list view
        /// is reloaded only when the List tab is next selected, through _needRefresh.
        /// UpdateSuccessful is always set true.
        /// </summary>
        private void OnFormIdentifierSortOrderChanged(object sender, IdentifierSortOrderChangedEventArgs args)
        {
            for (int index = 0; index < args.ChangedIdentifiers.Count; index++)
            {
                _commonCollectionData.UpdateIndentifierSortOrder(args.ChangedIdentifiers[index]);
            }

            _commonCollectionData.SortIdentifierList();
            _needRefresh = true;
            args.UpdateSuccessful = true;
        }

        /// <summary>
        /// Mirrors the identifier case for traits: it stores each change, re-sorts once, and defers
        /// the list reload to the next List tab visit.
        /// </summary>
        private void OnFormTraitSortOrderChanged(object sender, TraitSortOrderChangedEventArgs args)
        {
            for (int index = 0; index < args.ChangedTraits.Count; index++)
            {
                _commonCollectionData.UpdateTraitSortOrder(args.ChangedTraits[index]);
            }

            // resort the data list so new trait order is reflected everywhere in program
            _commonCollectionData.SortTraitList();
            _needRefresh = true;
            args.UpdateSuccessful = true;
        }

        /// <summary>
        /// A sub-plot template change rebuilds only the form traits and list columns. The spatial
        /// grid's selector stays as it was loaded.
        /// </summary>
        private void CommonCollectionDataOnSubPlotTemplateChanged(object sender, IdChangeEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            _formView.AddTraits(_commonCollectionData.CurrentTemplateTraitList, true);
            _listView.LoadListViewColumns(_commonCollectionData.CurrentTemplateTraitList, _commonCollectionData.IdentifierList, false);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Unlike the constructor, this passes the full trait list to the grid's selector whatever
        /// the sub-plot mode.
        /// </summary>
        private void CommonCollectionDataOnPlotLevelTemplateChanged(object sender, IdChangeEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            List<Identifier> identifiers = _commonCollectionData.IdentifierList;
            List<MapTraitTemplateInfo> traits = _commonCollectionData.CurrentTemplateTraitList;
            _spatialGrid.LoadCurrentDataSelectorForCollect(identifiers, traits);

            _formView.AddTraits(_commonCollectionData.CurrentTemplateTraitList, true);
            _listView.LoadListViewColumns(_commonCollectionData.CurrentTemplateTraitList, _commonCollectionData.IdentifierList, false);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// When the list grid loses focus while the List tab is showing, focus is pulled back to
        /// it, unless the editing text box or the date picker has taken focus.
        /// </summary>
        private void SmartGridListViewLostFocus(object sender, EventArgs e)
        {
            if (tabControl.SelectedIndex == ListIndex &&
                _listView.smartGridListView.EditingTextBox.Focused == false &&
                _listView.CustomDateTimePicker.Focused == false)
            {
                _listView.smartGridListView.Focus();
            }
        }

        /// <summary>
        /// Grid selection drives the current plot only under sub-map navigation. A navigator that
        /// is not a Navigator, any other pattern, or a plot outside the sub-map is ignored. A
        /// missing plot record is created before use.
        /// </summary>
        private void OnCurrentPlotChanged(object sender, EventArgs e)
        {
            var plotNavigator = _commonCollectionData.NavigatorForPlotLevel as Navigator;
            if (plotNavigator == null || plotNavigator.PatternType != NavigationPattern.SubMap)
            {
                return;
            }

            if (_commonCollectionData.PlotOutOfSubMap(_spatialGrid.SelectedPlot))
            {
                return;
            }

            if (_spatialGrid.SelectedPlot != null)
            {
                Plot selectedPlot = _commonCollectionData.GetPlotRecord(_spatialGrid.SelectedPlot);

                if (selectedPlot == null)
                {
                    selectedPlot = _commonCollectionData.CreatePlotRecord(_spatialGrid.SelectedPlot);
                }

                // Picks the first visible trait, or the template's first trait when none is
                // visible. The trait is set before the plot.
                MapTraitTemplateInfo defaultTraitForEdit = _commonCollectionData.CurrentTemplateTraitList.Find(t => t.Visible);

                _commonCollectionData.CurrentSelectedTraitForEdit = defaultTraitForEdit ?? _commonCollectionData.CurrentTemplateTraitList[0];
                _commonCollectionData.CurrentSelectedPlotForEdit = selectedPlot;
            }
        }

        /// <summary>
        /// Pushes the newly selected trait into the form and list views, then returns focus to
        /// whichever of List, Spatial or Form is showing. Other tabs keep their focus.
        /// </summary>
        private void HandleCurrentTraitChanged(object sender, IdChangeEventArgs e)
        {
            _formView.ActivateTrait(_commonCollectionData.CurrentSelectedTraitForEdit);
            _listView.SetCurrentTrait(_commonCollectionData.CurrentSelectedTraitForEdit);

            if (tabControl.SelectedIndex == ListIndex)
            {
                _listView.smartGridListView.Focus();
            }
            else if (tabControl.SelectedIndex == SpatialIndex)
            {
                _spatialGrid.FocusOnGrid();
            }
            else if (tabControl.SelectedIndex == FormIndex)
            {
                _formView.FocusOnTraitList();
            }
        }

        private void HandlePlotLevelNavigationDataChanged(object sender, IdChangeEventArgs e)
        {
            // Each step is marshalled to the UI thread in turn: the columns reload, the trait
            // resets to the template's first, and SelectedIndex is then reassigned to the last
            // content tab.
            Invoke(new Action(ReloadListView));
            Invoke(new Action(ResetCurrentTrait));
            Invoke(new Action(() => { tabControl.SelectedIndex = _lastTabIndex; }));
        }

        private void HandleSubPlotLevelNavigationDataChanged(object sender, IdChangeEventArgs e)
        {
            Invoke(new Action(ReloadListView));
            Invoke(new Action(ResetCurrentTrait));
            Invoke(new Action(() => { tabControl.SelectedIndex = _lastTabIndex; }));
        }

        private void ReloadListView()
        {
            // Passes true as the last argument, where every other LoadListViewColumns call in this
            // class passes false.
            _listView.LoadListViewColumns(_commonCollectionData.CurrentTemplateTraitList, _commonCollectionData.IdentifierList, true);
        }

        private void ResetCurrentTrait()
        {
            // An empty template leaves the current trait as it is.
            if (_commonCollectionData.CurrentTemplateTraitList.Count > 0)
            {
                _commonCollectionData.CurrentSelectedTraitForEdit = _commonCollectionData.CurrentTemplateTraitList[0];
            }
        }

        /// <summary>
        /// Builds the list columns, the form's trait and identifier lists and the spatial grid from
        /// the current template and map. Grid rows come from RangesDeep and columns from RowsWide,
        /// with the cell arguments at 10. For example, a map 20 ranges deep and 8 rows wide gives a
        /// 20 by 8 grid with final arguments 80 and 200.
        /// </summary>
        private void LoadTabControls()
        {
            _listView.LoadListViewColumns(_commonCollectionData.CurrentTemplateTraitList, _commonCollectionData.IdentifierList, false);
            _formView.InitializeListSizes();
            _formView.AddTraits(_commonCollectionData.CurrentTemplateTraitList, true);
            _formView.AddIdentifiers(_commonCollectionData.IdentifierList, true);
            var rowsInGrid = _commonCollectionData.CurrentSelectedMap.MapSize.RangesDeep;
            var columnsInGrid = _commonCollectionData.CurrentSelectedMap.MapSize.RowsWide;
            _spatialGrid.CreateGrid(new MapSize(rowsInGrid, columnsInGrid), 10, 10, 10 * columnsInGrid, 10 * rowsInGrid);
        }

        private void CommonCollectionDataOnCurrentPlotChanged(object sender, IdChangeEventArgs e)
        {
            // When raised off the UI thread, the handler re-invokes itself through the delegate
            // and returns. On the UI thread the grid, list and form follow the new plot, and focus
            // returns to whichever content tab is showing.
            if (InvokeRequired)
            {
                Invoke(new OnCurrentPlotChangedDelegate(CommonCollectionDataOnCurrentPlotChanged), new[] { sender, e });
                return;
            }

            _spatialGrid.SelectedPlot = _commonCollectionData.CurrentSelectedPlotForEdit.PlotPosition;

            _listView.SetCurrentPlot(new NavPosition(_commonCollectionData.CurrentPlotPosition, _commonCollectionData.CurrentSubPlotPosition));

            _formView.ChangePlotPosition(_commonCollectionData.CurrentPlotPosition, _commonCollectionData.CurrentSubPlotPosition, tabControl.SelectedIndex == FormIndex);

            if (tabControl.SelectedIndex == ListIndex)
            {
                _listView.smartGridListView.Focus();
            }
            else if (tabControl.SelectedIndex == SpatialIndex)
            {
                _spatialGrid.FocusOnGrid();
            }
            else if (tabControl.SelectedIndex == FormIndex)
            {
                _formView.FocusOnTraitList();
            }
        }

        /// <summary>
        /// Gives the same updates as the plot handler for a sub-plot move. The grid still shows the
        /// plot chosen for edit.
        /// </summary>
        private void CommonCollectionDataOnCurrentSubPlotChanged(object sender, IdChangeEventArgs e)
        {
            _spatialGrid.SelectedPlot = _commonCollectionData.CurrentSelectedPlotForEdit.PlotPosition;

            _listView.SetCurrentPlot(new NavPosition(_commonCollectionData.CurrentPlotPosition, _commonCollectionData.CurrentSubPlotPosition));

            _formView.ChangePlotPosition(_commonCollectionData.CurrentPlotPosition, _commonCollectionData.CurrentSubPlotPosition, tabControl.SelectedIndex == FormIndex);

            if (tabControl.SelectedIndex == ListIndex)
            {
                _listView.smartGridListView.Focus();
            }
            else if (tabControl.SelectedIndex == SpatialIndex)
            {
                _spatialGrid.FocusOnGrid();
            }
            else if (tabControl.SelectedIndex == FormIndex)
            {
                _formView.FocusOnTraitList();
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Saves or deletes trait data for the current plot and sub-plot, then refreshes the list
        /// and form with the returned row string. On delete, rowData stays empty, so a successful
        /// removal refreshes both views with an empty string.
        /// </summary>
        private void OnTraitDataChanged(object sender, TraitDataChangedEventArgs e)
        {
            TraitQuery query = new TraitQuery(_commonCollectionData.CurrentPlotPosition, _commonCollectionData.CurrentSubPlotPosition, e.Trait);
            string rowData = string.Empty;

            if (e.Deleting)
            {
                e.UpdateSuccessful = _plotDataManager.RemoveTraitData(query, _commonCollectionData.IdentifierList, _commonCollectionData.GetTraitsInCurrentTemplateAsList());
            }
            else
            {
                TraitSaveData saveData;

                switch (e.Trait.TraitType)
                {
                    case Trait.TraitType.Int:
                        saveData = new TraitSaveData(Convert.ToInt32(e.TraitData), e.Trait);
                        break;
                    case Trait.TraitType.Float:
                        saveData = new TraitSaveData(Convert.ToDouble(e.TraitData), e.Trait);
                        break;
                    case Trait.TraitType.DateTime:
                        saveData = new TraitSaveData((DateTime)e.TraitData, e.Trait);
                        break;
                    default:
                        saveData = new TraitSaveData((string)e.TraitData, e.Trait);
                        break;
                }

                // Each save takes the next sequence number from the shared collection data before
                // it is stored.
                saveData.SequenceNumber = _commonCollectionData.GetNextSequenceNumber();
                rowData = _plotDataManager.SaveTraitData(query, saveData, _commonCollectionData.IdentifierList, _commonCollectionData.GetTraitsInCurrentTemplateAsList());
                e.UpdateSuccessful = true;
            }

            if (e.UpdateSuccessful)
            {
                _listView.UpdateListViewTrait(rowData);
                _formView.LoadTraitData(e.Trait, rowData);
            }
        }

        private void CollectDataScreen_Closing(object sender, CancelEventArgs e)
        {
            // Closing is refused while a search is running. The search has to be stopped with the
            // Apply item first.
            if (_commonCollectionData.SearchInProgress)
            {
                FrsMobile.DisplayMessageFromResource("SearchInProgressMessage");
                e.Cancel = true;
            }
        }

        /// <summary>
        /// KeyPreview is on, so this sees keys before the focused control and routes them by tab.
        /// On Form with the calendar closed, Tab and Shift+Tab move between traits, and Left and
        /// Right move the navigator. Spatial and Traits give focus to their control and forward
        /// every key to it.
        /// </summary>
        private void CollectDataScreenKeyDown(object sender, KeyEventArgs e)
        {
            if (tabControl.SelectedIndex == FormIndex && _formView.CalendarVisible == false)
            {
                if (e.KeyCode == Keys.Tab)
                {
                    if (e.Modifiers == Keys.Shift)
                    {
                        _formView.MoveToPreviousTrait();
                    }
                    else
                    {
                        _formView.MoveToNextTrait();
                    }

                    e.Handled = true;
                }

                if (_formView.CalendarVisible == false)
                {
                    if (e.KeyCode == Keys.Left)
                    {
                        e.Handled = true;

                        // Left moves the sub-plot navigator in sub-plot mode and the plot
                        // navigator otherwise. Any failure to move is not reported.
                        if (_commonCollectionData.InSubPlotMode)
                        {
                            _commonCollectionData.MoveSubPlotNavigatorPrevoius();
                        }
                        else
                        {
                            _commonCollectionData.MovePlotNavigatorPrevious();
                        }
                    }

                    if (e.KeyCode == Keys.Right)
                    {
                        e.Handled = true;
                        // Right moves the navigator the same way. A false result means there is no
                        // further position, which is shown as navigation complete.
                        bool movementSuccessful = _commonCollectionData.InSubPlotMode ? _commonCollectionData.MoveSubPlotNavigatorNext() : _commonCollectionData.MovePlotNavigatorNext();

                        if (movementSuccessful == false)
                        {
                            FrsMobile.DisplayMessageFromResource("NavigationComplete");
                        }
                    }
                }
            }
            else if (tabControl.SelectedIndex == SpatialIndex)
            {
                _spatialGrid.FocusOnGrid();
                _spatialGrid.SpatialMapKeyDown(this, e);
            }
            else if (tabControl.SelectedIndex == TraitsIndex)
            {
                _mapTraits.Focus();
                _mapTraits.MapTraits_KeyDown(this, e);
            }
            else if (tabControl.SelectedIndex == ListIndex)
            {
                if (e.KeyCode == Keys.Tab)
                {
                    if (e.Modifiers == Keys.Shift)
                    {
                        _listView.MoveToPreviousTrait();
                    }
                    else
                    {
                        _listView.MoveToNextTrait();
                    }

                    e.Handled = true;
                }

                // KeyData matches Enter only when no modifier is held, so only a bare Enter is
                // swallowed on the List tab.
                if (e.KeyData == Keys.Enter)
                {
                    e.Handled = true;
                }
            }
            else if (tabControl.SelectedIndex == NavigationIndex)
            {
                // On Navigation, Tab and Shift+Tab are turned into Down and Up key presses through
                // TabHelper.
                if (e.KeyCode == Keys.Tab)
                {
                    e.Handled = true;
                    if (e.Modifiers == Keys.Shift)
                    {
                        TabHelper.PressUpKey();
                    }
                    else
                    {
                        TabHelper.PressDownKey();
                    }
                }
            }
        }

        /// <summary>
        /// Releases the keyboard of the tab that is showing before closing. The Closing handler can
        /// still cancel during a search.
        /// </summary>
        private void ToolbarItemClose()
        {
            EnsureKeyboardClosed();
            Close();
        }

        /// <summary>
        /// Apply acts according to the tab. On Traits it applies dirty settings and notifies the
        /// plot-level or sub-plot-level template change, then returns to the last content tab even
        /// when nothing changed. On Navigation it hands over to the selector, which raises
        /// ApplyPlotNavigation. On Search it starts or stops a search.
        /// </summary>
        private void ToolbarItemApply()
        {
            if (tabControl.SelectedIndex == TraitsIndex)
            {
                if (_mapTraits.Dirty)
                {
                    // If the edited settings leave no trait selected, nothing is applied and the
                    // Traits tab stays open.
                    if (_mapTraits.SelectedTraitCount < 1)
                    {
                        FrsMobile.DisplayMessageFromResource("NoTraitsEnabledMessage");
                        return;
                    }

                    _mapTraits.ApplySettings();

                    if (_commonCollectionData.InSubPlotMode)
                    {
                        _commonCollectionData.NotifySubPlotLevelTemplateChanged();
                    }
                    else
                    {
                        _commonCollectionData.NotifyPlotLevelTemplateChanged();
                    }
                }

                tabControl.SelectedIndex = _lastTabIndex;
                return;
            }

            if (tabControl.SelectedIndex == NavigationIndex)
            {
                _plotNavigationSelector.Apply();
                return;
            }

            if (tabControl.SelectedIndex == SearchIndex)
            {
                if (_commonCollectionData.SearchInProgress == false)
                {
                    // StartIdentifierSearch may reject the parameters. The message is then shown,
                    // and the button text and cursor stay unchanged because they are set after the
                    // call. Results arrive later through OnPlotSearchCompleted.
                    try
                    {
                        EnsureKeyboardClosed();
                        SearchParameters searchParameters = identifierSearchBar.SearchParameters;
                        _commonCollectionData.StartIdentifierSearch(searchParameters);
                        SetApplyButtonText(FrsMobile.GetResourceString("StopLabel"));
                        Cursor.Current = Cursors.WaitCursor;
                    }
                    catch (InvalidSearchParameterException ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
                else
                {
                    // A second press while a search runs stops it and puts back the Search label
                    // and default cursor.
                    EnsureKeyboardClosed();
                    _commonCollectionData.StopCurrentSearch();
                    SetApplyButtonText(FrsMobile.GetResourceString("SearchLabel"));
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Only Form, List, Navigation and Search have a keyboard to release. Spatial and Traits do
        /// nothing here.
        /// </summary>
        private void EnsureKeyboardClosed()
        {
            if (tabControl.SelectedIndex == FormIndex)
            {
                _formView.UnsubscribeKeyboard();
            }
            else if (tabControl.SelectedIndex == ListIndex)
            {
                _listView.UnsubscribeKeyboard();
            }
            else if (tabControl.SelectedIndex == NavigationIndex)
            {
                _plotNavigationSelector.UnsubscribeKeyboard();
            }
            else if (tabControl.SelectedIndex == SearchIndex)
            {
                identifierSearchBar.UnsubscribeKeyboard();
            }
        }

        /// <summary>
        /// Toggles the tab strip between height 0 and _maxToolbarHeight at the form's width. On
        /// Spatial the grid shrinks by the strip height when the strip appears, and grows back and
        /// rescrolls to the selected plot when it hides, for example by 67 pixels at 96 dpi.
        /// </summary>
        private void ToolbarItemMenu()
        {
            if (SoftKeyboard.Instance.KeyboardShowing)
            {
                EnsureKeyboardClosed();
            }

            tabControl.ToolbarSize = tabControl.ToolbarSize.Height == 0 ? new Size(Width, _maxToolbarHeight) : new Size(Width, 0);

            if (tabControl.SelectedIndex == SpatialIndex && tabControl.ToolbarSize.Height == _maxToolbarHeight)
            {
                _spatialGrid.ChangeSizeOfGrid(_maxToolbarHeight);
            }
            else if (tabControl.SelectedIndex == SpatialIndex && tabControl.ToolbarSize.Height == 0)
            {
                _spatialGrid.ChangeSizeOfGrid(-_maxToolbarHeight);
                ScrollSpatialGridToSelectedPlot();
            }
        }

        private void ScrollSpatialGridToSelectedPlot()
        {
            _spatialGrid.ScrollToSelectedPlot();
        }

        /// <summary>
        /// Runs after each tab change unless suppressed. Assigning SelectedIndex inside a branch
        /// re-enters this handler for the new tab, and the code after the branches still runs when
        /// the inner call returns. Every path ends by collapsing the tab strip.
        /// </summary>
        private void _tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_suppressTabChangeEvent)
            {
                return;
            }

            if (tabControl.SelectedIndex == ListIndex)
            {
                // Deferred sort-order changes are applied before the redirect check, so the flag
                // clears even when the user is sent on to Navigation.
                if (_needRefresh)
                {
                    _formView.DisableEdit();
                    _listView.LoadListViewColumns(_commonCollectionData.CurrentTemplateTraitList,_commonCollectionData.IdentifierList,false);
                    _needRefresh = false;
                }

                HideToolbarApplyButton();

                // Change tabs if navigation tab not visited
                if (!_navigationVisited)
                {
                    tabControl.SelectedIndex = NavigationIndex;
                }
                else
                {
                    _formView.DisableEdit();
                    _lastTabIndex = tabControl.SelectedIndex;
                    _listView.smartGridListView.Focus();
                    _listView.smartGridListView.EditSelectedCell();
                }
            }
            else if (tabControl.SelectedIndex == SpatialIndex)
            {
                HideToolbarApplyButton();

                // Change tabs if navigation tab not visited
                if (!_navigationVisited)
                {
                    tabControl.SelectedIndex = NavigationIndex;
                }
                else
                {
                    _formView.DisableEdit();
                    _lastTabIndex = tabControl.SelectedIndex;
                    ScrollSpatialGridToSelectedPlot();
                    _spatialGrid.FocusOnGrid();
                }
            }
            else if (tabControl.SelectedIndex == NavigationIndex)
            {
                SetApplyButtonText(FrsMobile.GetResourceString("ApplyLabel"));
                HideToolbarApplyButton();

                // Marks navigation as visited on first entry. After that, content tabs no longer
                // redirect here.
                if (_navigationVisited == false)
                {
                    _navigationVisited = true;
                }

                _formView.DisableEdit();
                _listView.smartGridListView.EndEdit();

                // Both the grid's selection and the plot being edited are converted to display
                // positions, then passed to the selector with the current navigation data and
                // sub-map.
                PlotPositionCalculator calculator = _commonCollectionData.PlotPositionCalculator;
                PlotPosition selectedPlot = calculator.GetPlotDisplayPosition(_spatialGrid.SelectedPlot);
                PlotPosition currentPlot = calculator.GetPlotDisplayPosition(_commonCollectionData.CurrentSelectedPlotForEdit.PlotPosition);
                SubMap subMap = _commonCollectionData.GetCurrentSubMap();
                _plotNavigationSelector.LoadNavigationData(selectedPlot, currentPlot, _commonCollectionData.CurrentPlotNavigationData, subMap);
            }
            else if (tabControl.SelectedIndex == FormIndex)
            {
                HideToolbarApplyButton();

                // Change tabs if navigation tab not visited
                if (!_navigationVisited)
                {
                    tabControl.SelectedIndex = NavigationIndex;
                }
                else
                {
                    _lastTabIndex = tabControl.SelectedIndex;
                    _formView.FocusOnTraitList();
                    _listView.smartGridListView.EndEdit();
                }
            }
            else if (tabControl.SelectedIndex == TraitsIndex)
            {
                // Traits is the only tab that shows Apply on entry, and it reloads its trait
                // settings on every visit.
                _formView.DisableEdit();
                _listView.smartGridListView.EndEdit();
                SetApplyButtonText(FrsMobile.GetResourceString("ApplyLabel"));
                ShowToolbarApplyButton();
                _mapTraits.LoadTraits();
                _mapTraits.Focus();
            }
            else if (tabControl.SelectedIndex == SearchIndex)
            {
                HideToolbarApplyButton();

                // Search is offered only at plot level with searchable identifiers. Otherwise a
                // message explains why, and the last content tab is selected again.
                if (!_navigationVisited)
                {
                    tabControl.SelectedIndex = NavigationIndex;
                }
                else if (!_commonCollectionData.InSubPlotMode && identifierSearchBar.HasSearchableItems)
                {
                    _formView.DisableEdit();
                    _listView.smartGridListView.EndEdit();
                    identifierSearchBar.SetFocusOnSearchKey();
                    SetApplyButtonText(FrsMobile.GetResourceString("SearchLabel"));
                }
                else
                {
                    if (_commonCollectionData.InSubPlotMode)
                    {
                        FrsMobile.DisplayMessageFromResource("NoSearchInSubPlotMessage");
                    }
                    else
                    {
                        FrsMobile.DisplayMessageFromResource("NoIdentifiersToSearchMessage");
                    }

                    tabControl.SelectedIndex = _lastTabIndex;
                }
            }

            // See if we need to fix the spatial grid size
            tabControl.ToolbarSize = new Size(Width, 0);

            // With the strip now collapsed, a grid that reports a decreased size is grown back by
            // the toolbar height.
            if (tabControl.SelectedIndex == SpatialIndex && _spatialGrid.IsDecreasedSize)
            {
                _spatialGrid.ChangeSizeOfGrid(-_maxToolbarHeight);
            }
        }

        /// <summary>
        /// Item 2 is Apply. The update goes through Invoke so that search completion can call this
        /// from any thread.
        /// </summary>
        private void SetApplyButtonText(string text)
        {
            Invoke(new Action(() =>
                                  {
                                      bottomToolbar.Items[2].Text = text;
                                  })
                );
        }

        /// <summary>
        /// Item 2 appears by taking its image width from spacer item 3, so the total toolbar width
        /// stays the same. For example, a 50-pixel image shrinks a spacer of width W to W-50. The
        /// Visible check stops repeated calls from shrinking the spacer twice.
        /// </summary>
        private void ShowToolbarApplyButton()
        {
            if (bottomToolbar.Items[2].Visible)
            {
                return;
            }

            bottomToolbar.SuspendLayout();
            bottomToolbar.Items[3].CustomSize = new Size(bottomToolbar.Items[3].CustomSize.Width - ((Image)bottomToolbar.Items[2].ImageDefault).Size.Width, bottomToolbar.Items[3].CustomSize.Height);
            bottomToolbar.Items[2].Visible = true; ;
            bottomToolbar.ResumeLayout();
        }

        private void HideToolbarApplyButton()
        {
            // When called from another thread, the method re-invokes itself on the toolbar's
            // thread and returns.
            if (bottomToolbar.InvokeRequired)
            {
                bottomToolbar.Invoke(new Action(HideToolbarApplyButton));
                return;
            }

            if (bottomToolbar.Items[2].Visible == false)
            {
                return;
            }

            bottomToolbar.SuspendLayout();
            // This reverses ShowToolbarApplyButton by giving the image width back to spacer item
            // 3, so a show followed by a hide restores its original width.
            bottomToolbar.Items[3].CustomSize = new Size(bottomToolbar.Items[3].CustomSize.Width + ((Image)bottomToolbar.Items[2].ImageDefault).Size.Width, bottomToolbar.Items[3].CustomSize.Height);
            bottomToolbar.Items[2].Visible = false;
            bottomToolbar.ResumeLayout();
        }

        /// <summary>
        /// Hides Menu (item 0) and widens spacer item 1 by the Menu image width, the same trade
        /// used for Apply.
        /// </summary>
        private void HideToolbarMenuButton()
        {
            if (bottomToolbar.Items[0].Visible == false)
            {
                return;
            }

            bottomToolbar.SuspendLayout();
            bottomToolbar.Items[1].CustomSize = new Size(bottomToolbar.Items[1].CustomSize.Width + ((Image)bottomToolbar.Items[0].ImageDefault).Size.Width, bottomToolbar.Items[1].CustomSize.Height);
            bottomToolbar.Items[0].Visible = false;
            bottomToolbar.ResumeLayout();
        }

        /// <summary>
        /// Shows Menu again by narrowing spacer item 1, and first re-invokes itself on the
        /// toolbar's thread when needed.
        /// </summary>
        private void ShowToolbarMenuButton()
        {
            if (bottomToolbar.InvokeRequired)
            {
                bottomToolbar.Invoke(new Action(ShowToolbarMenuButton));
                return;
            }

            if (bottomToolbar.Items[0].Visible)
            {
                return;
            }

            bottomToolbar.SuspendLayout();
            bottomToolbar.Items[1].CustomSize = new Size(bottomToolbar.Items[1].CustomSize.Width - ((Image)bottomToolbar.Items[0].ImageDefault).Size.Width, bottomToolbar.Items[1].CustomSize.Height);
            bottomToolbar.Items[0].Visible = true;
            bottomToolbar.ResumeLayout();
        }

        /// <summary>
        /// Toolbar indices: 0 is Menu, 2 is Apply, 4 calls HandleKeyboard on the tab that is
        /// showing, and 6 is Close. Spacers 1, 3 and 5 do nothing. On Spatial, item 4 has no
        /// effect, and elsewhere the strip collapses only when no keyboard is showing.
        /// </summary>
        private void bottomToolbar_ItemEntered(object sender, EventArgs e)
        {
            switch (bottomToolbar.SelectedIndex)
            {
                case 0:
                    ToolbarItemMenu();
                    break;
                case 2:
                    ToolbarItemApply();
                    break;
                case 4:
                    if (tabControl.SelectedIndex != SpatialIndex)
                    {
                        if (SoftKeyboard.Instance.KeyboardShowing == false)
                        {
                            tabControl.ToolbarSize = new Size(Width, 0);
                        }

                        // Hide the keyboard
                        if (tabControl.SelectedIndex == FormIndex)
                        {
                            _formView.HandleKeyboard();
                        }
                        else if (tabControl.SelectedIndex == ListIndex)
                        {
                            _listView.HandleKeyboard();
                        }
                        else if (tabControl.SelectedIndex == NavigationIndex)
                        {
                            _plotNavigationSelector.HandleKeyboard();
                        }
                        else if (tabControl.SelectedIndex == SearchIndex)
                        {
                            identifierSearchBar.HandleKeyboard();
                        }
                    }
                    break;
                case 6:
                    ToolbarItemClose();
                    break;
            }
        }

        private void CollectDataScreen_Resize(object sender, EventArgs e)
        {
            // The tabs take the screen above the bottom toolbar, as the designer's sizes do on a 320x240 screen.
            tabControl.Height = ClientSize.Height - bottomToolbar.Height;
            // Templates load on the first resize and again on each orientation change. Labels and
            // page contents are applied again after every template load, while a resize in the
            // same orientation only sets the tab height.
            if (_uiLoaded == false || _currentScreenOrientation != SystemSettings.ScreenOrientation)
            {
                _currentScreenOrientation = SystemSettings.ScreenOrientation;
                string path = FrsMobile.TemplatesDirectory;

                if (FrsMobile.IsInPortraitMode)
                {
                    RescoTemplateFetcher.LoadTemplate(bottomToolbar, path, RescoTemplate.CollectToolbar, RescoTemplateOrientation.Portrait);
                    RescoTemplateFetcher.LoadTemplate(tabControl, path, RescoTemplate.CollectTabControl, RescoTemplateOrientation.Portrait);
                    _formView.LoadUserInterface(RescoTemplateOrientation.Portrait);
                    _mapTraits.LoadUserInterface(RescoTemplateOrientation.Portrait);
                    _plotNavigationSelector.LoadUserInterface(RescoTemplateOrientation.Portrait);
                    identifierSearchBar.LoadUserInterface(RescoTemplateOrientation.Portrait);
                }
                else
                {
                    RescoTemplateFetcher.LoadTemplate(bottomToolbar, path, RescoTemplate.CollectToolbar, RescoTemplateOrientation.Landscape);
                    RescoTemplateFetcher.LoadTemplate(tabControl, path, RescoTemplate.CollectTabControl, RescoTemplateOrientation.Landscape);
                    _formView.LoadUserInterface(RescoTemplateOrientation.Landscape);
                    _mapTraits.LoadUserInterface(RescoTemplateOrientation.Landscape);
                    _plotNavigationSelector.LoadUserInterface(RescoTemplateOrientation.Landscape);
                    identifierSearchBar.LoadUserInterface(RescoTemplateOrientation.Landscape);
                }

                LoadLabels();
                LoadTabPages();
                _uiLoaded = true;
            }
        }

        private void CollectDataScreen_KeyUp(object sender, KeyEventArgs e)
        {
            // Only the Traits tab forwards key-up events, and it gives the trait settings control
            // focus first.
            if (tabControl.SelectedIndex == TraitsIndex)
            {
                _mapTraits.Focus();
                _mapTraits.MapTraits_KeyUp(this, e);
            }
        }
        #endregion
    }
}
