/*
 * Builds a read-only map grid from a MapDatabase and answers the grid's data requests. The
 * constructor fills the grid's data selector with the database's traits and identifiers, builds a
 * PlotDataManager from the map record and the data controllers, subscribes to the grid's four
 * request events, and then creates the grid. Each request handler turns the event's positions into
 * a query for the manager and writes the returned text or status back into the event args. Key
 * presses on the form or the grid go to the grid's own key handling, the first toolbar item closes
 * the form, and the toolbar template is reloaded when the screen orientation changes.
 */
using System;
using System.Windows.Forms;
using Velviza.Frs.Database;
using Velviza.FRS.Database.Cache;
using Velviza.Frs.Database.Data;
using Microsoft.WindowsCE.Forms;

namespace Velviza.FRS.Mobile.Forms
{
    public partial class MapViewScreen : Form
    {
        /// <summary>
        /// Answers every grid request after construction; it is assigned once, before the handlers
        /// that use it are subscribed.
        /// </summary>
        readonly PlotDataManager _dataManager;
        /// <summary>
        /// Orientation used for the last toolbar template load, compared on each resize to decide
        /// whether to reload.
        /// </summary>
        private ScreenOrientation _currentScreenOrientation;
        bool _uiLoaded;

        public MapViewScreen(MapDatabase mapDatabase)
        {
            InitializeComponent();

            var traits = mapDatabase.GetAllTraitsAsList(-1);
            var identifiers = mapDatabase.GetIdentifersAsList(false);
            _spatialGrid.LoadCurrentDataSelectorForViewMaps(identifiers, traits);

            var map = mapDatabase.ReadMapRecord();
            // The cast fixes which constructor overload the null argument binds to; no sub-plot
            // information is given to the calculator.
            var positionConverter = new PlotPositionCalculator(map, (SubPlotInfo)null);
            var identifierDataController = DataControllerFactory.GetIdentiferDataControllerFromMap(mapDatabase);
            var traitDataController = DataControllerFactory.GetTraitDataControllerFromMap(mapDatabase);
            var plotRecordCreator = DataControllerFactory.GetPlotRecordCreatorFromMap(mapDatabase);
            // The data manager combines the trait, identifier and plot-record controllers with the
            // position calculator, so the handlers below need only this one object.
            _dataManager = new PlotDataManager(traitDataController, identifierDataController, plotRecordCreator, positionConverter, 1000);

            // Handlers are attached before CreateGrid, so they are already in place when the grid
            // is built.
            _spatialGrid.TraitDataRequest += OnTraitDataRequest;
            _spatialGrid.IdentifierDataRequest += OnIdentiferDataRequest;
            _spatialGrid.PlotStatusRequest += OnPlotStatusRequest;
            _spatialGrid.PlotDisplayPositionRequest += OnPlotDisplayPositionRequest;

            const double dotDiameter = 10d;
            int numOfRanges = map.MapSize.RangesDeep;
            int numOfRows = map.MapSize.RowsWide;
            // MapSize takes ranges first, then rows, and each cell is 10 by 10. For a map 12 rows
            // wide and 20 ranges deep, the grid is 120 wide and 200 high.
            _spatialGrid.CreateGrid(new MapSize(numOfRanges, numOfRows), dotDiameter, dotDiameter, dotDiameter * numOfRows, dotDiameter * numOfRanges);
            _spatialGrid.Focus();
        }

        void OnPlotDisplayPositionRequest(object sender, PlotDisplayPositionRequestEventArgs e)
        {
            e.DisplayPositionString = _dataManager.GetPlotPositionString(e.PhysicalPosition);
        }

        void OnPlotStatusRequest(object sender, PlotStatusRequestEventArgs e)
        {
            e.HasData = _dataManager.PlotHasData(e.PlotPosition, false);
            // This screen reports every plot as inside the sub-map, because the position
            // calculator was built with no sub-plot info.
            e.OutOfSubMap = false;
            e.PlotStatus = _dataManager.GetPlotStatus(e.PlotPosition, PlotPosition.Empty);
        }

        void OnIdentiferDataRequest(object sender, IdentifierDataRequestEventArgs e)
        {
            // The query carries both the plot and the sub-plot position from the grid, plus the
            // identifier's database id and type.
            var idQuery = new IdentifierQuery(e.PlotPosition, e.SubPlotPosition, e.Identifier.DatabaseId,
                                              e.Identifier.Type);
            e.IdentifierDataString = _dataManager.GetIdentifierText(idQuery);
        }

        void OnTraitDataRequest(object sender, TraitDataRequestEventArgs e)
        {
            var traitQuery = new TraitQuery(e.PlotPosition, e.SubPlotPosition, e.Trait);
            e.TraitDataString = _dataManager.GetTraitText(traitQuery);
        }

        private void toolbarControl_Click(object sender, EventArgs e)
        {
            // Index 0 is the first toolbar item. The designer adds only toolbarItem2, and the
            // toolbar template is loaded into this same toolbar on resize.
            if (toolbar.SelectedIndex == 0)
            {
                Close();
            }
        }

        private void MapViewScreen_KeyDown(object sender, KeyEventArgs e)
        {
            // Forwards form-level keys to the grid's handler, so navigation works whether the form
            // or the grid has focus.
            _spatialGrid_KeyDown(this, e);
        }

        private void _spatialGrid_KeyDown(object sender, KeyEventArgs e)
        {
            _spatialGrid.SpatialMapKeyDown(this, e);
        }

        private void MapViewScreen_Resize(object sender, EventArgs e)
        {
            // The _uiLoaded variable is needed to check if the resize event is fired when the screen is opening.
            // We only want to get the template when the screen opens if we do not do the check the template
            // will load twice, once here and once when the shown event fires
            if (!_uiLoaded || _currentScreenOrientation != SystemSettings.ScreenOrientation)
            {
                // The new orientation is stored before loading, so a later resize with the same
                // orientation skips the reload.
                _currentScreenOrientation = SystemSettings.ScreenOrientation;

                string templatesDirectory = FrsMobile.TemplatesDirectory;
                var templateOrientation = (FrsMobile.IsInPortraitMode ?
                    RescoTemplateOrientation.Portrait :
                    RescoTemplateOrientation.Landscape);

                RescoTemplateFetcher.LoadTemplate(toolbar, templatesDirectory, RescoTemplate.ToolbarWithCloseButton, templateOrientation);

                _uiLoaded = true;
            }
        }
    }
}
