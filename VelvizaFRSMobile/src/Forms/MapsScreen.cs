/*
 * Lists the maps known to the mobile app and lets the user sort them, add, edit, view and delete
 * them, all driven by taps on the list's button cells. The constructor fills `MapsLogic` and binds
 * its `Maps` list to the list control. Every action then changes or reloads that list through
 * `_mapsLogic` and binds it to the control again. Row indexes from the list are used directly as
 * indexes into `_mapsLogic.Maps`, so the two must stay in the same order. Each time the screen
 * orientation changes, the resize handler reloads the toolbar and list templates and puts back the
 * localized labels and data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.WindowsCE.Forms;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.Exceptions;
using Velviza.FRS.Base.GuiLogic;
using Velviza.FRS.Logger;
using Resco.Controls.AdvancedList;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using DialogResult = System.Windows.Forms.DialogResult;
using MessageBox = System.Windows.Forms.MessageBox;
using Cursor = System.Windows.Forms.Cursor;
using Cursors = System.Windows.Forms.Cursors;

namespace Velviza.FRS.Mobile.Forms
{
	public partial class MapsScreen
    {
        #region private readonly MapsLogic _mapsLogic

        /// <summary>
        /// Owns the map list and the current sort order; every handler reads `Maps` and `SortText`
        /// from it after changing it, so the view always reflects this object.
        /// </summary>
        private readonly MapsLogic _mapsLogic;

        #endregion

		public MapsScreen()
		{
			InitializeComponent();

		    _mapsLogic = new MapsLogic();

            // The wait cursor is shown only when the maps folder and the database must be synced
            // first, since that makes the load below slow.
            if (_mapsLogic.NeedToSyncMapsFolderAndDatabase)
            {
                Cursor.Current = Cursors.WaitCursor;
            }

            _mapsLogic.LoadMapsFromSystemDb();

            Cursor.Current = Cursors.Default;

            // Hook up the datasource with the advance list
            advancedListMaps.DataSource = _mapsLogic.Maps;

            // Set the sort string
            advancedListMaps.HeaderRow.Template.CellTemplates["CurrentSortText"].CellSource.ConstantData = _mapsLogic.SortText;
		}

        #region private void LoadLabels()

        /// <summary>
        /// Header and button texts live in the row templates, not in the rows, so this must run
        /// again whenever the templates are replaced, as happens in Maps_Resize.
        /// </summary>
        private void LoadLabels()
        {
            advancedListMaps.HeaderRow.Template.CellTemplates["HeaderText"].CellSource.ConstantData = FrsMobile.GetResourceString("MapsLabel");
            advancedListMaps.HeaderRow.Template.CellTemplates["CurrentSortText"].CellSource.ConstantData = _mapsLogic.SortText;

            // The Select row buttons
            Resco.Controls.AdvancedList.ButtonCell editCell = advancedListMaps.Templates["MapRowSelected"].CellTemplates["Edit"] as ButtonCell;
            // The `as` cast yields null when the loaded template has no button cell named "Edit",
            // and then that label is skipped instead of throwing.
            if(editCell != null)
            {
                editCell.Text = FrsMobile.GetResourceString("EditLabel");
            }

            Resco.Controls.AdvancedList.ButtonCell viewCell = advancedListMaps.Templates["MapRowSelected"].CellTemplates["View"] as ButtonCell;
            if (viewCell != null)
            {
                viewCell.Text = FrsMobile.GetResourceString("ViewLabel");
            }

            Resco.Controls.AdvancedList.ButtonCell deleteCell = advancedListMaps.Templates["MapRowSelected"].CellTemplates["Delete"] as ButtonCell;
            if(deleteCell != null)
            {
                deleteCell.Text = FrsMobile.GetResourceString("DeleteLabel");
            }
        }

        #endregion

        #region private void advancedListMaps_ButtonClick(object sender, CellEventArgs e)

        private void advancedListMaps_ButtonClick(object sender, CellEventArgs e)
        {
            // The cell index is the cell's position in its row template. In the designer layout, 1
            // is the sort button and 3 the add button in the header row. In the selected map row,
            // 4, 5 and 6 are Edit, View and Delete.
            switch(e.CellIndex)
            {
                // Sort Maps List By button
                case 1: 
                    {
                        // The selected map object is captured before sorting because sorting
                        // changes its row index; it is found again by name afterwards.
                        MapInfo selectedMapForOutlookStyleControl = null;

                        if (advancedListMaps.SelectedRow != null)
                        {
                            // Relies on list row N showing `Maps[N]`, which holds because the list
                            // is bound straight to that list.
                            selectedMapForOutlookStyleControl = _mapsLogic.Maps[advancedListMaps.SelectedRow.Index];
                        }

                        // Sort the Maps by next type
                        _mapsLogic.SortMapsList();

                        // Suspend the redraw
                        advancedListMaps.SuspendRedraw();

                        // The label is updated before rebinding, so the header and the new order
                        // appear together when redraw resumes.
                        advancedListMaps.HeaderRow.Template.CellTemplates["CurrentSortText"].CellSource.ConstantData = _mapsLogic.SortText;

                        // Hook up the list with the new datasource
                        advancedListMaps.DataSource = _mapsLogic.Maps;

                        // No reselection happens when nothing was selected before the sort.
                        if (selectedMapForOutlookStyleControl != null)
                        {
                            SelectMapByName(selectedMapForOutlookStyleControl.Name);
                        }

                        // Resume redraw
                        advancedListMaps.ResumeRedraw();
                    }
                    break;

                // Add new map button
                case 3:
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        // A null map opens the dialog in add mode; edit mode passes an existing
                        // `MapInfo`.
                        var addMap = new AddEditMapScreen(null) { Owner = this };

                        Cursor.Current = Cursors.Default;

                        addMap.ShowDialog();

                        // The list is reloaded after the dialog closes so a newly saved map is
                        // included before it is selected below.
                        _mapsLogic.ReloadMaps();

                        // Hook up the list with the new datasource
                        advancedListMaps.DataSource = _mapsLogic.Maps;

                        SelectMapByName(addMap.NewMapName);
                        // Disposal comes after reading `NewMapName`, which is still needed for the
                        // selection.
                        addMap.Dispose();
                    }
                    break;

                // Edit a map button
                case 4:
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        // Row buttons raise `RowEventArgs`, so the cast is needed to reach the row
                        // index of the tapped map.
                        var editMap = new AddEditMapScreen(_mapsLogic.Maps[((RowEventArgs)e).RowIndex]) { Owner = this };

                        Cursor.Current = Cursors.Default;

                        editMap.ShowDialog();
                        editMap.Dispose();

                        // Clear the data rows
                        advancedListMaps.SuspendRedraw();
                        // The old rows are cleared while redraw is suspended, so stale rows are
                        // never drawn against the reloaded list.
                        advancedListMaps.DataRows.Clear();

                        _mapsLogic.ReloadMaps();

                        // Hook up the list with the new datasource
                        advancedListMaps.DataSource = _mapsLogic.Maps;

                        // Reset the Sort Text
                        advancedListMaps.HeaderRow.Template.CellTemplates["CurrentSortText"].CellSource.ConstantData = _mapsLogic.SortText;
                        advancedListMaps.ResumeRedraw();
                    }
                    break;

                // View a map button
                case 5:
                    {
                        MapInfo myMap = _mapsLogic.Maps[((RowEventArgs) e).RowIndex];

                        // Only one map database is open at a time through the shared `FrsDatabase`
                        // instance, so any current connection is closed first.
                        if (FrsDatabase.Instance.Map.IsConnected)
                        {
                    	 	// Disconnect from any existing database connections
                            FrsDatabase.Instance.Map.Disconnect();
                        }

                        // If the connection fails, the user is told and the error is logged. The
                        // `break` inside the catch then leaves the switch, so no map view opens.
                        try
                        {
                    	 	// Open the new map
                    		FrsDatabase.Instance.Map.Connect(myMap.Path);
                        }
                        catch (DatabaseException databaseException)
                        {
                            FrsMobile.DisplayMessageFromResource("DatabaseConnectionFailedMessage");
                            ErrorLogger.WriteErrorToLog(databaseException.GetType().ToString(), databaseException.Message, databaseException.StackTrace);
                            Cursor.Current = Cursors.Default;
                            break;
                        }

                        Cursor.Current = Cursors.WaitCursor;

                        // The view gets the shared connection just opened; it stays open after the
                        // view closes until the next View tap disconnects it.
                        var viewSearch = new MapViewScreen(FrsDatabase.Instance.Map) { Owner = this };

                        Cursor.Current = Cursors.Default;

                        // Display the map view
                        viewSearch.ShowDialog();

                        // Get rid of this view
                        viewSearch.Dispose();
                    }
                    break;

                // Delete a map button
                case 6:
                    {
                        // Confirm the delete
                        DialogResult result = FrsMobile.DisplayYesNoConfirmationFromResource("DeleteMapConfirmationPrompt");

                        // Any answer other than Yes leaves the list unchanged.
                        if (result == DialogResult.Yes)
                        {
                            // The map is looked up by row index but deleted by name.
                            MapInfo myMap = _mapsLogic.Maps[((RowEventArgs)e).RowIndex];

                            // Execute the delete
                            bool returnVal = _mapsLogic.DeleteMap(myMap.Name);
                            // The list is rebound only when `DeleteMap` reports success; on
                            // failure the current rows stay as they were.
                            if (returnVal)
                            {
                                // Hook up the advance data grid with the new data source
                                advancedListMaps.DataSource = _mapsLogic.Maps;
                            }
                        }
                    }
                    break;

                // Someone doesn't know what they are doing
                default:
                    // Reached for any cell index not listed above, for example a tap on a header
                    // text cell.
                    MessageBox.Show("Unhandeld button Index Click: Index:" + e.CellIndex);
                    break;
            }
        }

        #endregion

        #region private void SelectMapByName(string name)

        /// <summary>
        /// Selects the first map whose name matches. An unmatched name, including null, selects
        /// nothing.
        /// </summary>
        private void SelectMapByName(string name)
        {
            // Find the index of the found map
            int rowIndex = _mapsLogic.Maps.FindIndex(delegate(MapInfo t) { return t.Name == name; });

            // `FindIndex` returns -1 when no map matches, and indexing `DataRows` with it would
            // fail.
            if (rowIndex != -1)
            {
                // Select the row in the list
                advancedListMaps.SelectedRow = advancedListMaps.DataRows[rowIndex];
            }
        }

        #endregion

        #region private void toolbarControl_Click(object sender, EventArgs e)

        private void toolbarControl_Click(object sender, EventArgs e)
        {        
            // Get the index of the toolbar control which was clicked on
            int toolbarIndex = toolbar.SelectedIndex;

            // The designer defines a single toolbar item, so index 0 is the close button.
            switch(toolbarIndex)
            {
                // Close Form
                case 0:
                    Close();
                    break;
                
                // Someone doesn't know what they are doing!!
                default:
                    MessageBox.Show("Unhandeld item Index Clicked: Index:" + toolbar.SelectedIndex);
                    break;
            }
        }

        #endregion


        #region private void Maps_Resize(object sender, EventArgs e)

        /// <summary>
        /// Stays false until templates and labels have been loaded once; after that, rebinding on
        /// each reload is allowed.
        /// </summary>
        private bool _uiLoaded;
        /// <summary>
        /// The last orientation templates were loaded for, so a resize that keeps the same
        /// orientation skips the costly template reload.
        /// </summary>
        private ScreenOrientation _currentScreenOrientation;

        private void Maps_Resize(object sender, EventArgs e)
        {
            // The first call always goes on, whatever the stored orientation, because `_uiLoaded`
            // is still false.
            if (_uiLoaded && _currentScreenOrientation == SystemSettings.ScreenOrientation)
                return;
            _currentScreenOrientation = SystemSettings.ScreenOrientation;

            if (FrsMobile.IsInPortraitMode)
            {
                // Load toolbar template
                RescoTemplateFetcher.LoadTemplate(toolbar, FrsMobile.TemplatesDirectory,
                                                  RescoTemplate.ToolbarWithCloseButton,
                                                  RescoTemplateOrientation.Portrait);

                // Load list template
                RescoTemplateFetcher.LoadTemplate(advancedListMaps, FrsMobile.TemplatesDirectory,
                                                  RescoTemplate.MapsList, RescoTemplateOrientation.Portrait);
            }
            else
            {
                // Load toolbar template
                RescoTemplateFetcher.LoadTemplate(toolbar, FrsMobile.TemplatesDirectory,
                                                  RescoTemplate.ToolbarWithCloseButton,
                                                  RescoTemplateOrientation.Landscape);

                // Load list template
                RescoTemplateFetcher.LoadTemplate(advancedListMaps, FrsMobile.TemplatesDirectory,
                                                  RescoTemplate.MapsList, RescoTemplateOrientation.Landscape);
            }

            // The templates just loaded replace the cell texts, so the localized labels are put
            // back here.
            LoadLabels();

            // On later passes the fresh templates are bound to the data again and given the sort
            // text. On the first pass only the flag is set, after LoadLabels has run once.
            if (_uiLoaded)
            {
                advancedListMaps.DataSource = _mapsLogic.Maps;
                // Reset the Sort Text
                advancedListMaps.HeaderRow.Template.CellTemplates["CurrentSortText"].CellSource.ConstantData = _mapsLogic.SortText;
            }
            else
                _uiLoaded = true; // do this only after LoadLabels();
        }
        #endregion
    }
}
