/*
 * Runs a two-page dialog for exporting chosen maps to CSV files. Page 0 shows the bound map list,
 * where each row's button toggles a tick by swapping row templates. Page 1 shows the export path
 * and the include-previously-exported checkbox. The bottom toolbar moves between pages, closes, or
 * starts the export. ExportAndClose saves the path, ensures the directory, collects ticked rows
 * with CreateAListOfMapInfos, then runs ExportSelectedMaps over that shared list and sets the
 * dialog result. Page-change events show or hide toolbar buttons by widening or narrowing spacer
 * items, and Resize reloads control templates when the screen orientation changes.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.Exceptions;
using Velviza.FRS.Database.Export;
using Velviza.FRS.Base.GuiLogic;
using Velviza.FRS.Logger;
using Microsoft.WindowsCE.Forms;
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;
using Resco.Controls.DetailView;

#endregion

namespace Velviza.FRS.Mobile.Forms
{
    /// <summary>
    /// The dialog result is OK only after an export in which no ticked map produced a message. The
    /// close button and any export with problems both give Cancel.
    /// </summary>
    public class ExportSelectMapsScreen : Form
    {
        /// <summary>
        /// Supplies the maps bound to the list, receives the ticked list, and resolves replacement
        /// file names through GetUniqueFileName and UniqueFileName.
        /// </summary>
        private readonly ExportSelectedMapsLogic _exportSelectedMapsLogic;
        /// <summary>
        /// The orientation the templates were last loaded for. The Resize handler compares it with
        /// the current orientation to decide whether to reload.
        /// </summary>
        private ScreenOrientation _currentScreenOrientation;
        /// <summary>
        /// Holds the ticked maps and stays null until CreateAListOfMapInfos first runs. The same
        /// instance is handed to the logic object, and its MapInfo names can be changed during
        /// export.
        /// </summary>
        private List<MapInfo> _mapInfoList;
        /// <summary>
        /// Holds the SystemData singleton. The export directory is read from it at startup and
        /// written back to it when exporting.
        /// </summary>
        private SystemData _systemData;
        /// <summary>
        /// Stays false until the first Resize has loaded the templates. Later Resize calls use it
        /// to tell a reload from the first load.
        /// </summary>
        private bool _uiLoaded;

        private IContainer components;
        private Resco.Controls.CommonControls.ToolbarControl topToolBar;
        private Resco.Controls.AdvancedList.AdvancedList advancedList_ExportMaps;
        private Resco.Controls.DetailView.DetailView detailView_ExportInfo;
        private Resco.Controls.DetailView.ItemPageBreak itemPage2;
        private Resco.Controls.DetailView.ItemPageBreak itemPage1;
        private Resco.Controls.DetailView.ItemLink itemLinkExportPath;
        private Resco.Controls.DetailView.ItemCheckBox cbExportAll;
        private Resco.Controls.DetailView.Item item1;
        /// <summary>
        /// The Hide and Show methods resize items 1 and 3 by the image widths of items 0, 2 and 4,
        /// and ToolbarItemEntered switches on positions, so the item order must not change.
        /// </summary>
        private Resco.Controls.CommonControls.ToolbarControl _toolbar;
        private Resco.Controls.CommonControls.ToolbarItem HeaderTitle;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem1;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem2;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem3;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem4;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem5;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem6;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem7;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem8;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem9;
        private Resco.Controls.ScrollBar.ScrollBarThumb scrollBarThumb1;
        private Resco.Controls.ScrollBar.ScrollBarTrack scrollBarTrack1;
        private Resco.Controls.ScrollBar.VScrollBar vScrollBar1;
        /// <summary>
        /// All four row templates hold a button cell first and a text cell bound to data column 0.
        /// Only their looks differ, so switching a row's template changes its tick image and
        /// highlight without changing its data.
        /// </summary>
        private Resco.Controls.AdvancedList.RowTemplate selected;
        private Resco.Controls.AdvancedList.ButtonCell buttonCell1;
        private Resco.Controls.AdvancedList.TextCell textCell1;
        private Resco.Controls.AdvancedList.RowTemplate unselected;
        private Resco.Controls.AdvancedList.ButtonCell buttonCell2;
        private Resco.Controls.AdvancedList.TextCell textCell2;
        private Resco.Controls.AdvancedList.RowTemplate activeSelected;
        private Resco.Controls.AdvancedList.ButtonCell buttonCell3;
        private Resco.Controls.AdvancedList.TextCell textCell3;
        private Resco.Controls.AdvancedList.RowTemplate activeUnselected;
        private Resco.Controls.AdvancedList.ButtonCell buttonCell4;
        private Resco.Controls.AdvancedList.TextCell textCell4;

        /// <summary>
        /// InitializeComponent must run first, because the hide steps below read item images and
        /// sizes that it sets up.
        /// </summary>
        public ExportSelectMapsScreen()
        {
            InitializeComponent();
            // Focus starts on the list because page 0 is the one showing it.
            advancedList_ExportMaps.Focus();
            detailView_ExportInfo.CurrentPageIndex = 0;
            // The screen opens on page 0, where only next and close should be usable.
            HideToolbarPreviousButton();
            HideExportButton();
            LoadLabelStrings();

            _systemData = SystemData.Instance;
            // The saved directory replaces the designer's default text, so the last path used is
            // offered again.
            itemLinkExportPath.Text = _systemData.ExportDirectory;
            _exportSelectedMapsLogic = new ExportSelectedMapsLogic();
            // Rows are cleared before binding so that only maps from GetMaps are listed.
            advancedList_ExportMaps.DataRows.Clear();
            // CreateAListOfMapInfos later casts each row to BoundRow and reads its Data as
            // MapInfo, so the items returned here are expected to be MapInfo objects.
            advancedList_ExportMaps.DataSource = _exportSelectedMapsLogic.GetMaps();
        }

        /// <summary>
        /// Only moves pages, exports or closes. Which buttons are visible on each page is set in
        /// the PageChanging handler, not here.
        /// </summary>
        private void ToolbarItemEntered(object sender, EventArgs e)
        {
            // The indexes are toolbar positions: 0 is previous, 2 is next, 4 is export and 8 is
            // the last item. Positions 1 and 3 are spacer labels that take up the width of hidden
            // buttons.
            switch (_toolbar.SelectedIndex)
            {
                case 0:
                    detailView_ExportInfo.CurrentPageIndex = 0;
                    detailView_ExportInfo.PreviousPage();
                    break;
                case 2:
                    detailView_ExportInfo.CurrentPageIndex = 1;
                    detailView_ExportInfo.NextPage();
                    break;
                case 4:
                    ExportAndClose();
                    break;
                case 8:
                    // Closing here exports nothing and leaves the saved export directory
                    // unchanged.
                    DialogResult = DialogResult.Cancel;
                    Close();
                    break;
            }
        }

        /// <summary>
        /// Replaces the designer's fixed texts with localized resource strings. Item 4 of the
        /// bottom toolbar is the export button, and item 0 of the top toolbar is the header label.
        /// </summary>
        private void LoadLabelStrings()
        {
            _toolbar.Items[4].Text = FrsMobile.GetResourceString("Export");
            topToolBar.Items[0].Text = FrsMobile.GetResourceString("ExportLabel");
            itemLinkExportPath.Label = FrsMobile.GetResourceString("ExportPath");
            cbExportAll.Text = FrsMobile.GetResourceString("IncludeExportedData");
        }

        /// <summary>
        /// Runs in this order: save the path, ensure the directory exists, collect the ticked maps,
        /// then export. Any step that fails leaves the dialog open, except a finished export, which
        /// always closes it.
        /// </summary>
        private void ExportAndClose()
        {
            // The singleton is fetched again rather than relying on the value set in the
            // constructor.
            _systemData = SystemData.Instance;
            // The chosen path is saved to SystemData before it is checked. ExportSelectedMaps
            // reads the directory from there, not from the control.
            _systemData.ExportDirectory = itemLinkExportPath.Text;

            // Create and check the directory exists.
            if (Directory.Exists(itemLinkExportPath.Text) == false)
            {
                try
                {
                    // Only an IOException is handled here. It is logged and the user is told the
                    // path is not usable.
                    Directory.CreateDirectory(itemLinkExportPath.Text);
                }
                catch (IOException ex)
                {
                    ErrorLogger.WriteErrorToLog("GeneralException-Not able to create directory", ex.Message,
                                                ex.StackTrace);
                    MessageBox.Show(FrsMobile.GetResourceString("FilePathInvalid"),
                                    FrsMobile.GetResourceString("FRSMobile"));
                }
            }

            // This check runs again after the create attempt, so a failed creation leaves the
            // screen open and the user can pick another path.
            if (Directory.Exists(itemLinkExportPath.Text) == false) return;

            // With nothing ticked, the screen stays open and asks the user to mark maps.
            if (CreateAListOfMapInfos().Count > 0)
            {
                // The checkbox state becomes includePrevious. The designer starts it checked, so
                // previously exported data is included unless the user clears it.
                if (ExportSelectedMaps(cbExportAll.Checked))
                {
                    MessageBox.Show(FrsMobile.GetResourceString("ExportSuccessful"),
                                    FrsMobile.GetResourceString("FRSMobile"));
                    // OK is set only when ExportSelectedMaps returned true, meaning no map
                    // produced a message.
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    // If any map was skipped, had no data or failed, the dialog closes with
                    // Cancel. It still closes either way.
                    DialogResult = DialogResult.Cancel;
                }

                Close();
                return;
            }

            MessageBox.Show(FrsMobile.GetResourceString("PleaseMarkMaps"),
                            FrsMobile.GetResourceString("FRSMobile"));
        }

        /// <summary>
        /// Exports each map in _mapInfoList and gathers one message per map that was declined, had
        /// no data or threw. All messages are logged and shown together at the end.
        /// </summary>
        private bool ExportSelectedMaps(bool includePrevious)
        {
            var returnValue = false;
            try
            {
                // Collects the user-facing text for each problem map, in loop order.
                var exportedList = new List<string>();
                // The directory, database and culture are read once before the loop, so every map
                // in the pass uses the same values.
                var exportDirectory = SystemData.Instance.ExportDirectory;
                var mapDatabase = FrsDatabase.Instance.Map;
                var languageCulture = SystemData.Instance.CurrentLanguageCulture;
                if (_mapInfoList.Count > 0)
                {
                    // Despite the name, true means this map is skipped in this pass. It is reset
                    // at the end of each iteration.
                    var fileNameValid = false;
                    for (var i = 0; i < _mapInfoList.Count; i++)
                    {
                        // For example, directory "\Exports" and map "Field" give
                        // "\Exports\Field.csv". Only this exact name is checked for an existing
                        // file.
                        var fileName = Path.Combine(exportDirectory, _mapInfoList[i].Name + ".csv");
                        if (File.Exists(fileName))
                        {
                            string message;
                            message = string.Format(FrsMobile.GetResourceString("FileExistsIncrementFile"),
                                                    _mapInfoList[i].Name);
                            // Button2 (No) is the default, so accepting the default declines the
                            // new name and skips the map.
                            var messageBox = MessageBox.Show(message, FrsMobile.GetResourceString("FRSMobile"),
                                                             MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                                             MessageBoxDefaultButton.Button2);
                            if (messageBox == DialogResult.Yes)
                            {
                                // GetUniqueFileName reports its result through UniqueFileName. A
                                // null result skips the map without adding any message.
                                _exportSelectedMapsLogic.GetUniqueFileName(_mapInfoList[i].Name,
                                                                           SystemData.Instance.ExportDirectory);
                                // The logic object keeps its result in a property, so this check
                                // must follow the GetUniqueFileName call for the same map.
                                if (_exportSelectedMapsLogic.UniqueFileName != null)
                                {
                                    // This renames the MapInfo itself. The new name becomes the
                                    // file's base name when MapDataExporter is created below.
                                    _mapInfoList[i].Name = _exportSelectedMapsLogic.UniqueFileName;
                                }
                                else
                                {
                                    fileNameValid = true;
                                }
                            }
                            else
                            {
                                // The message uses the map's original name, because no rename
                                // happened on this path.
                                var exportMessage = string.Format(FrsMobile.GetResourceString("FileNotExported"),
                                                                  _mapInfoList[i].Name);
                                // Declining a new name counts as a problem. It adds a message and
                                // makes the method return false.
                                exportedList.Add(exportMessage);
                                returnValue = true;

                                fileNameValid = true;
                            }
                        }
                        // The exporter runs for maps with no existing file and for maps that
                        // received a unique name.
                        if (fileNameValid == false)
                        {
                            try
                            {
                                // The wait cursor stays on through the remaining maps and is reset
                                // only in the finally block.
                                Cursor.Current = Cursors.WaitCursor;
                                // The single shared map database is reconnected to each map's path
                                // in turn before its exporter is built.
                                mapDatabase.Connect(_mapInfoList[i].Path);
                                var mapDataExporter = new MapDataExporter(mapDatabase, exportDirectory,
                                                                          _mapInfoList[i].Name, languageCulture)
                                {
                                    IncludePreviouslyExportedData = includePrevious
                                };
                                // Each map has its own try, so a failure here records a message
                                // and the loop goes on to the next map.
                                mapDataExporter.ExportMap();
                            }
                            catch (NoDataException)
                            {
                                // NoDataException is caught before the general handler, so a map
                                // with nothing to export gets its own message rather than the
                                // error text.
                                var noDataMessage = string.Format(FrsMobile.GetResourceString("NoDataToExport"),
                                                                  _mapInfoList[i].Name);
                                exportedList.Add(noDataMessage);
                                returnValue = true;
                            }
                            catch (Exception ex)
                            {
                                // Other errors report both the map name and the exception message.
                                var message = string.Format(FrsMobile.GetResourceString("ExportError2Parms"),
                                                             _mapInfoList[i].Name, ex.Message);
                                exportedList.Add(message);
                                returnValue = true;
                            }
                        }
                        fileNameValid = false;
                    }
                    // When every map succeeded, nothing is logged or shown here; ExportAndClose
                    // shows the success box instead.
                    if (returnValue)
                    {
                        var messageToDisplay = "";
                        for (var i = 0; i < exportedList.Count; i++)
                        {
                            // This builds one line per collected message. For two problems the
                            // text is "a\nb\n". It is logged and then shown in one box.
                            messageToDisplay = messageToDisplay + exportedList[i] + "\n";
                        }

                        ErrorLogger.WriteErrorToLog("Unable to export maps.", messageToDisplay);
                        MessageBox.Show(messageToDisplay, FrsMobile.GetResourceString("FRSMobile"));
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors outside the per-map try, such as in the overwrite prompt or the summary,
                // end the whole pass here. Later maps are not processed, and the method returns
                // false, so the dialog closes with Cancel.
                ErrorLogger.WriteErrorToLog("Unable to export selected maps.");
                ErrorLogger.WriteErrorToLog("GeneralException", ex.Message, ex.StackTrace);
                var messageToDisplay = string.Format(FrsMobile.GetResourceString("ExportError1Parm"), ex.Message);
                MessageBox.Show(messageToDisplay);
                return false;
            }
            finally
            {
                // The wait cursor is set inside the loop. It is reset here on every exit path.
                Cursor.Current = Cursors.Default;
            }
            // This returns true only when no map added a message, including when none were
            // processed.
            return !returnValue;
        }

        /// <summary>
        /// Reads tick state from each row's template index rather than from any stored flag, so the
        /// list always matches what the user sees.
        /// </summary>
        public List<MapInfo> CreateAListOfMapInfos()
        {
            // This rebuilds _mapInfoList on every call. ExportSelectedMaps reads that field, so
            // this method must run before it.
            _mapInfoList = new List<MapInfo>();
            for (var i = 0; i < advancedList_ExportMaps.DataRows.Count; i++)
            {
                // A row counts as ticked only when it uses Selected or ActiveSelected. Every other
                // template index is skipped.
                if (advancedList_ExportMaps.DataRows[i].TemplateIndex != (int)AdvListTemplates.Selected &&
                    advancedList_ExportMaps.DataRows[i].TemplateIndex != (int)AdvListTemplates.ActiveSelected) continue;
                // The row's bound data object itself is added, not a copy, which is why renames
                // during export show up in the logic object too.
                var mapInfo = ((BoundRow)advancedList_ExportMaps.DataRows[i]).Data as MapInfo;
                _mapInfoList.Add(mapInfo);
            }

            // The logic object gets the same list instance, so renames made during export also
            // show up there.
            _exportSelectedMapsLogic.SelectedMaps = _mapInfoList;
            // Returns the same instance it stored, so callers and the logic object all see one
            // list.
            return _mapInfoList;
        }

        /// <summary>
        /// For example, if spacer item 1 is 10 wide and the next image is 30 wide, the spacer
        /// becomes 40. ShowToolbarNextButton brings it back to 10.
        /// </summary>
        private void HideToolbarNextButton()
        {
            _toolbar.SuspendLayout();
            // Hiding a button adds its image width to the spacer before it, so the remaining items
            // keep their positions. Each Hide must be paired with the matching Show, or the spacer
            // width drifts.
            _toolbar.Items[1].CustomSize = new Size(_toolbar.Items[1].CustomSize.Width + _toolbar.Items[2].ImageDefault.Size.Width,
                                                    _toolbar.Height);
            _toolbar.Items[2].Visible = false;
            _toolbar.ResumeLayout();
        }

        /// <summary>
        /// Shares spacer item 1 with the next button. When both are hidden, the spacer has grown by
        /// both image widths.
        /// </summary>
        private void HideToolbarPreviousButton()
        {
            _toolbar.SuspendLayout();
            _toolbar.Items[1].CustomSize = new Size(_toolbar.Items[1].CustomSize.Width + _toolbar.Items[0].ImageDefault.Size.Width,
                                                    _toolbar.Height);
            _toolbar.Items[0].Visible = false;
            _toolbar.ResumeLayout();
        }

        /// <summary>
        /// Uses spacer item 3, which sits before the export button, so the close item keeps its
        /// place when export is hidden.
        /// </summary>
        private void HideExportButton()
        {
            _toolbar.SuspendLayout();
            _toolbar.Items[3].CustomSize = new Size(_toolbar.Items[3].CustomSize.Width + _toolbar.Items[4].ImageDefault.Size.Width,
                                                    _toolbar.Height);
            _toolbar.Items[4].Visible = false;
            _toolbar.ResumeLayout();
        }

        /// <summary>
        /// Calling this without an earlier HideToolbarNextButton would shrink spacer 1 below its
        /// starting width.
        /// </summary>
        private void ShowToolbarNextButton()
        {
            _toolbar.SuspendLayout();
            // This is the reverse of the hide step. It takes back exactly the width that was added
            // to the spacer.
            _toolbar.Items[1].CustomSize = new Size(_toolbar.Items[1].CustomSize.Width - _toolbar.Items[2].ImageDefault.Size.Width,
                                                    _toolbar.Height);
            _toolbar.Items[2].Visible = true;
            _toolbar.ResumeLayout();
        }

        /// <summary>
        /// Undoes HideToolbarPreviousButton by taking item 0's image width back off spacer 1.
        /// </summary>
        private void ShowToolbarPreviousButton()
        {
            _toolbar.SuspendLayout();
            _toolbar.Items[1].CustomSize = new Size(_toolbar.Items[1].CustomSize.Width - _toolbar.Items[0].ImageDefault.Size.Width,
                                                    _toolbar.Height);
            _toolbar.Items[0].Visible = true;
            _toolbar.ResumeLayout();
        }

        /// <summary>
        /// Undoes HideExportButton by taking item 4's image width back off spacer 3.
        /// </summary>
        private void ShowExportButton()
        {
            _toolbar.SuspendLayout();
            _toolbar.Items[3].CustomSize = new Size(_toolbar.Items[3].CustomSize.Width - _toolbar.Items[4].ImageDefault.Size.Width,
                                                    _toolbar.Height);
            _toolbar.Items[4].Visible = true;
            _toolbar.ResumeLayout();
        }

        /// <summary>
        ///   Row selected highlighted.
        /// </summary>
        private void AdvancedListRowSelect(object sender, RowEventArgs e)
        {
            // Template 0 (Selected) is highlighted as 2 (ActiveSelected), and 1 (Unselected) as 3
            // (ActiveUnselected). This keeps the tick visible while the row is highlighted.
            if (e.DataRow.TemplateIndex == 0)
            {
                e.DataRow.SelectedTemplateIndex = 2;
            }
            else if (e.DataRow.TemplateIndex == 1)
            {
                e.DataRow.SelectedTemplateIndex = 3;
            }
        }

        /// <summary>
        /// Runs before the page actually changes, so the toolbar is already in the new page's state
        /// when it appears.
        /// </summary>
        private void detailView_ExportInfo_PageChanging(object sender, PageChangeEventArgs e)
        {
            // The error highlight on item 0 is cleared whenever the page changes.
            detailView_ExportInfo.Items[0].ErrorBackground = ErrorBackground.Default;
            // Comparing the new and old indexes tells whether this is a forward or backward move,
            // so the matching button set is shown.
            if (e.NewPageIndex > e.OldPageIndex)
            {
                // Only a forward move to page 1 needs its own setup, because page 0 is the first
                // page.
                MoveNextPage(e.NewPageIndex);
            }
            else
            {
                MovePreviousPage(e.NewPageIndex);
            }
        }

        /// <summary>
        /// Runs after the move, once the new page's controls are in place.
        /// </summary>
        private void detailView_ExportInfo_PageChanged(object sender, EventArgs e)
        {
            if (detailView_ExportInfo.CurrentPageIndex > 0)
            {
                // Focus follows the visible part. The list is only visible on page 0.
                detailView_ExportInfo.Focus();
            }
            else
            {
                advancedList_ExportMaps.Focus();
            }
        }

        /// <summary>
        /// On page 1 the list, docked at the top, is hidden, so the detail view, docked to fill,
        /// takes its space. The previous and export buttons appear, and next is hidden.
        /// </summary>
        private void MoveNextPage(int newPageIndex)
        {
            switch (newPageIndex)
            {
                case 0:
                    advancedList_ExportMaps.Visible = true;
                    ShowToolbarNextButton();
                    break;
                case 1:
                    advancedList_ExportMaps.Visible = false;
                    ShowToolbarPreviousButton();
                    HideToolbarNextButton();
                    ShowExportButton();
                    break;
            }
        }

        /// <summary>
        /// Returning to page 0 reverses what MoveNextPage did for page 1. Each Hide here pairs with
        /// the Show made on the way forward, so the spacer widths return to their starting values.
        /// </summary>
        private void MovePreviousPage(int newPageIndex)
        {
            switch (newPageIndex)
            {
                case 0:
                    advancedList_ExportMaps.Visible = true;
                    HideExportButton();
                    HideToolbarPreviousButton();
                    ShowToolbarNextButton();
                    break;
                case 1:
                    break;
            }
        }

        /// <summary>
        /// Item indexes follow the order in which InitializeComponent adds items: 0 is the first
        /// page break, 1 the path link, 2 a blank item, 3 the checkbox.
        /// </summary>
        private void detailView_ExportInfo_Click(object sender, ItemEventArgs e)
        {
            switch (e.Index)
            {
                // Index 1 is itemLinkExportPath, by the order of the items added to the detail
                // view. Cancelling the folder dialog keeps the current path.
                case 1:
                    var openDialog = new OpenFolderDialog();
                    // The chosen folder is not checked here. ExportAndClose checks it and may
                    // create it.
                    if (DialogResult.OK == openDialog.ShowDialog())
                    {
                        itemLinkExportPath.Text = openDialog.SelectedDirectoryPath;
                    }
                    // A new dialog is created and disposed on each click.
                    openDialog.Dispose();
                    break;
                case 2:
                case 3:
                    break;
            }
        }

        /// <summary>
        /// Toggles the tick on the row whose button was pressed, keeping that row's active or plain
        /// look.
        /// </summary>
        private void advancedList_ExportMaps_ButtonClick(object sender, CellEventArgs e)
        {
            // Both indexes are toggled so the tick state is the same whether or not the row is
            // highlighted.
            e.DataRow.TemplateIndex = SwitchTemplate(e.DataRow.TemplateIndex);
            e.DataRow.SelectedTemplateIndex = SwitchTemplate(e.DataRow.SelectedTemplateIndex);

            // The pressed row is made the selected row, so it gets the highlighted template as
            // well.
            advancedList_ExportMaps.SelectedRow = advancedList_ExportMaps.DataRows[e.RowIndex];
            advancedList_ExportMaps.Update();
        }

        /// <summary>
        /// Also runs when the form is first sized, which is when the templates are first loaded.
        /// </summary>
        private void ExportSelectMapsScreenResize(object sender, EventArgs e)
        {
            // Templates are loaded only once, and again only when the orientation changes.
            if (_uiLoaded == false || _currentScreenOrientation != SystemSettings.ScreenOrientation)
            {
                _currentScreenOrientation = SystemSettings.ScreenOrientation;

                string templateDirectory = FrsMobile.TemplatesDirectory;
                // Portrait maps to orientation 1 and landscape to 0.
                var orientation = (RescoTemplateOrientation)(FrsMobile.IsInPortraitMode ? 1 : 0);

                // Each of the three controls gets the template that matches the current
                // orientation, from the shared templates directory.
                RescoTemplateFetcher.LoadTemplate(_toolbar, templateDirectory,
                                                  RescoTemplate.
                                                      ToolbarWithLeftRightMediumKeyboardAndCloseButtons,
                                                  orientation);

                RescoTemplateFetcher.LoadTemplate(topToolBar, templateDirectory, RescoTemplate.HeaderBarWithLabel, orientation);
                RescoTemplateFetcher.LoadTemplate(advancedList_ExportMaps, templateDirectory,
                                                  RescoTemplate.
                                                      ExportMapsList, orientation);

                // On a later orientation change the templates are reloaded and the previous button
                // is hidden again. On the first Resize this only marks the UI as loaded, because
                // the constructor has already hidden the button.
                if (_uiLoaded)
                {
                    HideToolbarPreviousButton();
                }
                else
                {
                    _uiLoaded = true;
                }
            }
        }

        /// <summary>
        /// This flips the ticked state and keeps the active or plain look. For example,
        /// ActiveUnselected (3) becomes ActiveSelected (2). Any index outside the enum falls back
        /// to Unselected.
        /// </summary>
        private static int SwitchTemplate(int currentTemplateIndex)
        {
            // The starting value covers any index that matches none of the four cases below.
            var returnValue = (int) AdvListTemplates.Unselected;

            if (currentTemplateIndex == (int) AdvListTemplates.Selected)
            {
                returnValue = (int) AdvListTemplates.Unselected;
            }
            else if (currentTemplateIndex == (int) AdvListTemplates.Unselected)
            {
                returnValue = (int) AdvListTemplates.Selected;
            }
            else if (currentTemplateIndex == (int) AdvListTemplates.ActiveUnselected)
            {
                returnValue = (int) AdvListTemplates.ActiveSelected;
            }
            else if (currentTemplateIndex == (int) AdvListTemplates.ActiveSelected)
            {
                returnValue = (int) AdvListTemplates.ActiveUnselected;
            }
            return returnValue;
        }

        /// <summary>
        /// Disposes the components container when disposing is true, then lets the base form
        /// dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The four row templates are added in AdvListTemplates order, and the toolbar items in the
        /// positions ToolbarItemEntered switches on.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ExportSelectMapsScreen));
            topToolBar = new Resco.Controls.CommonControls.ToolbarControl();
            HeaderTitle = new Resco.Controls.CommonControls.ToolbarItem();
            advancedList_ExportMaps = new Resco.Controls.AdvancedList.AdvancedList();
            vScrollBar1 = new Resco.Controls.ScrollBar.VScrollBar();
            scrollBarTrack1 = new Resco.Controls.ScrollBar.ScrollBarTrack();
            scrollBarThumb1 = new Resco.Controls.ScrollBar.ScrollBarThumb();
            detailView_ExportInfo = new Resco.Controls.DetailView.DetailView();
            itemPage1 = new Resco.Controls.DetailView.ItemPageBreak();
            itemLinkExportPath = new Resco.Controls.DetailView.ItemLink();
            item1 = new Resco.Controls.DetailView.Item();
            cbExportAll = new Resco.Controls.DetailView.ItemCheckBox();
            itemPage2 = new Resco.Controls.DetailView.ItemPageBreak();
            _toolbar = new Resco.Controls.CommonControls.ToolbarControl();
            toolbarItem1 = new Resco.Controls.CommonControls.ToolbarItem();
            toolbarItem2 = new Resco.Controls.CommonControls.ToolbarItem();
            toolbarItem3 = new Resco.Controls.CommonControls.ToolbarItem();
            toolbarItem4 = new Resco.Controls.CommonControls.ToolbarItem();
            toolbarItem5 = new Resco.Controls.CommonControls.ToolbarItem();
            toolbarItem6 = new Resco.Controls.CommonControls.ToolbarItem();
            toolbarItem7 = new Resco.Controls.CommonControls.ToolbarItem();
            toolbarItem8 = new Resco.Controls.CommonControls.ToolbarItem();
            toolbarItem9 = new Resco.Controls.CommonControls.ToolbarItem();
            buttonCell1 = new Resco.Controls.AdvancedList.ButtonCell();
            textCell1 = new Resco.Controls.AdvancedList.TextCell();
            selected = new Resco.Controls.AdvancedList.RowTemplate();
            buttonCell2 = new Resco.Controls.AdvancedList.ButtonCell();
            textCell2 = new Resco.Controls.AdvancedList.TextCell();
            unselected = new Resco.Controls.AdvancedList.RowTemplate();
            buttonCell3 = new Resco.Controls.AdvancedList.ButtonCell();
            textCell3 = new Resco.Controls.AdvancedList.TextCell();
            activeSelected = new Resco.Controls.AdvancedList.RowTemplate();
            buttonCell4 = new Resco.Controls.AdvancedList.ButtonCell();
            textCell4 = new Resco.Controls.AdvancedList.TextCell();
            activeUnselected = new Resco.Controls.AdvancedList.RowTemplate();
            advancedList_ExportMaps.SuspendLayout();
            SuspendLayout();
            //
            // topToolBar
            //
            topToolBar.BackgroundImage = (Bitmap)resources.GetObject("topToolBar.BackgroundImage");
            topToolBar.Dock = DockStyle.Top;
            topToolBar.Items.Add(HeaderTitle);
            topToolBar.Location = new Point(0, 0);
            topToolBar.Name = "topToolBar";
            topToolBar.SelectedIndex = -1;
            topToolBar.Size = new Size(337, 29);
            topToolBar.TabIndex = 7;
            topToolBar.TouchSensitivity = 15;
            //
            // HeaderTitle
            //
            HeaderTitle.BackColor = Color.Transparent;
            HeaderTitle.CustomSize = new Size(320, 29);
            HeaderTitle.FocusedColor = Color.White;
            HeaderTitle.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            HeaderTitle.ForeColor = Color.White;
            HeaderTitle.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByCustomSize;
            HeaderTitle.Name = "HeaderTitle";
            HeaderTitle.StretchImage = true;
            HeaderTitle.Text = "Export";
            HeaderTitle.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Label;
            //
            // advancedList_ExportMaps
            //
            advancedList_ExportMaps.BackColor = Color.DimGray;
            advancedList_ExportMaps.Controls.Add(vScrollBar1);
            advancedList_ExportMaps.DataRows.Clear();
            advancedList_ExportMaps.Dock = DockStyle.Top;
            advancedList_ExportMaps.KeyNavigation = true;
            advancedList_ExportMaps.Location = new Point(0, 29);
            advancedList_ExportMaps.Name = "advancedList_ExportMaps";
            advancedList_ExportMaps.ScrollBar = vScrollBar1;
            advancedList_ExportMaps.ScrollbarOverlap = false;
            advancedList_ExportMaps.ScrollbarWidth = 7;
            advancedList_ExportMaps.SelectedTemplateIndex = 3;
            advancedList_ExportMaps.Size = new Size(337, 138);
            advancedList_ExportMaps.TabIndex = 8;
            advancedList_ExportMaps.TemplateIndex = 1;
            advancedList_ExportMaps.Templates.Add(selected);
            advancedList_ExportMaps.Templates.Add(unselected);
            advancedList_ExportMaps.Templates.Add(activeSelected);
            advancedList_ExportMaps.Templates.Add(activeUnselected);
            advancedList_ExportMaps.TouchScrolling = true;
            advancedList_ExportMaps.ButtonClick += advancedList_ExportMaps_ButtonClick;
            advancedList_ExportMaps.RowSelect += AdvancedListRowSelect;
            //
            // vScrollBar1
            //
            vScrollBar1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            vScrollBar1.ArrowButtonsLayout = Resco.Controls.ScrollBar.ScrollBarArrowButtonsLayout.Hidden;
            vScrollBar1.BackColor = Color.DimGray;
            vScrollBar1.ExtensionWidth = 7;
            vScrollBar1.ForeColor = Color.FromArgb(0, 0, 0);
            vScrollBar1.HighTrack = scrollBarTrack1;
            vScrollBar1.LargeChange = 1;
            vScrollBar1.Location = new Point(330, 0);
            vScrollBar1.LowTrack = scrollBarTrack1;
            vScrollBar1.Maximum = 0;
            vScrollBar1.Name = "vScrollBar1";
            vScrollBar1.Size = new Size(7, 138);
            vScrollBar1.TabIndex = 10;
            vScrollBar1.TabStop = false;
            vScrollBar1.Thumb = scrollBarThumb1;
            //
            // scrollBarTrack1
            //
            scrollBarTrack1.BorderColor = Color.Gray;
            scrollBarTrack1.BorderStyle = Resco.Controls.ScrollBar.ScrollBarBorderStyle.None;
            scrollBarTrack1.Color = Color.Transparent;
            scrollBarTrack1.GradientColor = new Resco.Controls.ScrollBar.GradientColor(Color.Gray, Color.Transparent,
                                                                                       Color.Transparent, Color.LightGray,
                                                                                       50, 50,
                                                                                       Resco.Controls.ScrollBar.FillDirection.Vertical);
            //
            // scrollBarThumb1
            //
            scrollBarThumb1.BorderColor = Color.Silver;
            scrollBarThumb1.BorderStyle = Resco.Controls.ScrollBar.ScrollBarBorderStyle.Solid;
            scrollBarThumb1.Color = Color.FromArgb(83, 159, 31);
            scrollBarThumb1.GradientColor = new Resco.Controls.ScrollBar.GradientColor(Color.Transparent, Color.Transparent,
                                                                                       Color.Transparent, Color.Transparent,
                                                                                       50, 50,
                                                                                       Resco.Controls.ScrollBar.FillDirection.Vertical);
            scrollBarThumb1.GripColor = Color.FromArgb(83, 159, 31);
            scrollBarThumb1.GripStyle = Resco.Controls.ScrollBar.ScrollBarThumb.ScrollBarThumbGripStyle.None;
            //
            // detailView_ExportInfo
            //
            detailView_ExportInfo.BackColor = SystemColors.Window;
            detailView_ExportInfo.Dock = DockStyle.Fill;
            detailView_ExportInfo.Items.Add(itemPage1);
            detailView_ExportInfo.Items.Add(itemLinkExportPath);
            detailView_ExportInfo.Items.Add(item1);
            detailView_ExportInfo.Items.Add(cbExportAll);
            detailView_ExportInfo.Items.Add(itemPage2);
            detailView_ExportInfo.Location = new Point(0, 167);
            detailView_ExportInfo.Name = "detailView_ExportInfo";
            detailView_ExportInfo.PagingStyle = Resco.Controls.DetailView.RescoPageStyle.Hidden;
            detailView_ExportInfo.SeparatorWidth = 0;
            detailView_ExportInfo.Size = new Size(337, 18);
            detailView_ExportInfo.TabIndex = 9;
            detailView_ExportInfo.TabStop = false;
            detailView_ExportInfo.PageChanged += detailView_ExportInfo_PageChanged;
            detailView_ExportInfo.ItemClick += detailView_ExportInfo_Click;
            detailView_ExportInfo.PageChanging += detailView_ExportInfo_PageChanging;
            //
            // itemPage1
            //
            itemPage1.Name = "itemPage1";
            //
            // itemLinkExportPath
            //
            itemLinkExportPath.AutoHeight = true;
            itemLinkExportPath.Height = 27;
            itemLinkExportPath.Label = "Export Path:";
            itemLinkExportPath.LabelAlignment = HorizontalAlignment.Left;
            itemLinkExportPath.LabelFont = new Font("Tahoma", 12F, FontStyle.Bold);
            itemLinkExportPath.Name = "itemLinkExportPath";
            itemLinkExportPath.Style = Resco.Controls.DetailView.RescoItemStyle.LabelTop;
            itemLinkExportPath.Text = "c:\\temp";
            itemLinkExportPath.TextFont = new Font("Tahoma", 12F, FontStyle.Bold);
            //
            // item1
            //
            item1.ItemBorder = Resco.Controls.DetailView.ItemBorder.None;
            item1.Name = "item1";
            //
            // cbExportAll
            //
            cbExportAll.AutoHeight = true;
            cbExportAll.Checked = true;
            cbExportAll.Height = 25;
            cbExportAll.ItemBorder = Resco.Controls.DetailView.ItemBorder.Underline;
            cbExportAll.LabelAlignment = HorizontalAlignment.Left;
            cbExportAll.LabelFont = new Font("Calibri", 10F, FontStyle.Regular);
            cbExportAll.LabelWidth = 0;
            cbExportAll.Name = "cbExportAll";
            cbExportAll.QuickChange = true;
            cbExportAll.Text = "Include previously exported data";
            cbExportAll.TextFont = new Font("Tahoma", 12F, FontStyle.Bold);
            cbExportAll.ThreeState = false;
            //
            // itemPage2
            //
            itemPage2.Name = "itemPage2";
            //
            // _toolbar
            //
            _toolbar.BackgroundImage = (Bitmap)resources.GetObject("_toolbar.BackgroundImage");
            _toolbar.BackgroundImageVGA = (Bitmap)resources.GetObject("_toolbar.BackgroundImageVGA");
            _toolbar.Dock = DockStyle.Bottom;
            _toolbar.EnableArrowsTransparency = false;
            _toolbar.EnableTouchScrolling = false;
            _toolbar.Items.Add(toolbarItem1);
            _toolbar.Items.Add(toolbarItem2);
            _toolbar.Items.Add(toolbarItem3);
            _toolbar.Items.Add(toolbarItem4);
            _toolbar.Items.Add(toolbarItem5);
            _toolbar.Items.Add(toolbarItem6);
            _toolbar.Items.Add(toolbarItem7);
            _toolbar.Items.Add(toolbarItem8);
            _toolbar.Items.Add(toolbarItem9);
            _toolbar.ItemsAlignment = Resco.Controls.CommonControls.Alignment.MiddleRight;
            _toolbar.Location = new Point(0, 185);
            _toolbar.Name = "_toolbar";
            _toolbar.SelectBeforeScrolling = false;
            _toolbar.SelectedIndex = -1;
            _toolbar.Size = new Size(337, 29);
            _toolbar.TabIndex = 4;
            _toolbar.TouchSensitivity = 15;
            _toolbar.ItemEntered += ToolbarItemEntered;
            //
            // toolbarItem1
            //
            toolbarItem1.BackColor = Color.Transparent;
            toolbarItem1.CustomSize = new Size(30, 29);
            toolbarItem1.ForeColor = Color.Transparent;
            toolbarItem1.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopLeft;
            toolbarItem1.ImageDefault = (Bitmap)resources.GetObject("toolbarItem1.ImageDefault");
            toolbarItem1.ImageDefaultVGA = (Bitmap)resources.GetObject("toolbarItem1.ImageDefaultVGA");
            toolbarItem1.ImagePressed = (Bitmap)resources.GetObject("toolbarItem1.ImagePressed");
            toolbarItem1.ImagePressedVGA = (Bitmap)resources.GetObject("toolbarItem1.ImagePressedVGA");
            toolbarItem1.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByImageWithoutText;
            toolbarItem1.Name = "toolbarItem1";
            toolbarItem1.StretchImage = true;
            toolbarItem1.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Button;
            //
            // toolbarItem2
            //
            toolbarItem2.BackColor = Color.Transparent;
            toolbarItem2.CustomSize = new Size(10, 29);
            toolbarItem2.FocusedColor = Color.Transparent;
            toolbarItem2.ForeColor = Color.White;
            toolbarItem2.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopLeft;
            toolbarItem2.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByCustomSize;
            toolbarItem2.Name = "toolbarItem2";
            toolbarItem2.StretchImage = true;
            toolbarItem2.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Label;
            //
            // toolbarItem3
            //
            toolbarItem3.AutoTransparent = true;
            toolbarItem3.BackColor = Color.Transparent;
            toolbarItem3.CustomSize = new Size(30, 29);
            toolbarItem3.ForeColor = Color.Transparent;
            toolbarItem3.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopLeft;
            toolbarItem3.ImageDefault = (Bitmap)resources.GetObject("toolbarItem3.ImageDefault");
            toolbarItem3.ImageDefaultVGA = (Bitmap)resources.GetObject("toolbarItem3.ImageDefaultVGA");
            toolbarItem3.ImagePressed = (Bitmap)resources.GetObject("toolbarItem3.ImagePressed");
            toolbarItem3.ImagePressedVGA = (Bitmap)resources.GetObject("toolbarItem3.ImagePressedVGA");
            toolbarItem3.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByImageWithoutText;
            toolbarItem3.Name = "toolbarItem3";
            toolbarItem3.StretchImage = true;
            toolbarItem3.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Button;
            //
            // toolbarItem4
            //
            toolbarItem4.BackColor = Color.Transparent;
            toolbarItem4.CustomSize = new Size(50, 29);
            toolbarItem4.FocusedColor = Color.Transparent;
            toolbarItem4.ForeColor = Color.White;
            toolbarItem4.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByCustomSize;
            toolbarItem4.Name = "toolbarItem4";
            toolbarItem4.StretchImage = true;
            toolbarItem4.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Label;
            //
            // toolbarItem5
            //
            toolbarItem5.BackColor = Color.Transparent;
            toolbarItem5.CustomSize = new Size(71, 29);
            toolbarItem5.Font = new Font("Tahoma", 8F, FontStyle.Bold);
            toolbarItem5.ForeColor = Color.White;
            toolbarItem5.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopLeft;
            toolbarItem5.ImageDefault = (Bitmap)resources.GetObject("toolbarItem5.ImageDefault");
            toolbarItem5.ImageDefaultVGA = (Bitmap)resources.GetObject("toolbarItem5.ImageDefaultVGA");
            toolbarItem5.ImagePressed = (Bitmap)resources.GetObject("toolbarItem5.ImagePressed");
            toolbarItem5.ImagePressedVGA = (Bitmap)resources.GetObject("toolbarItem5.ImagePressedVGA");
            toolbarItem5.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByImageWithoutText;
            toolbarItem5.Name = "toolbarItem5";
            toolbarItem5.StretchImage = true;
            toolbarItem5.Text = "Save";
            toolbarItem5.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Button;
            //
            // toolbarItem6
            //
            toolbarItem6.BackColor = Color.Transparent;
            toolbarItem6.CustomSize = new Size(5, 29);
            toolbarItem6.FocusedColor = Color.Transparent;
            toolbarItem6.ForeColor = Color.White;
            toolbarItem6.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopLeft;
            toolbarItem6.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByCustomSize;
            toolbarItem6.Name = "toolbarItem6";
            toolbarItem6.StretchImage = true;
            toolbarItem6.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Label;
            //
            // toolbarItem7
            //
            toolbarItem7.CustomSize = new Size(0, 0);
            toolbarItem7.ImageDefault = (Bitmap)resources.GetObject("toolbarItem7.ImageDefault");
            toolbarItem7.ImageDefaultVGA = (Bitmap)resources.GetObject("toolbarItem7.ImageDefaultVGA");
            toolbarItem7.ImagePressed = (Bitmap)resources.GetObject("toolbarItem7.ImagePressed");
            toolbarItem7.ImagePressedVGA = (Bitmap)resources.GetObject("toolbarItem7.ImagePressedVGA");
            toolbarItem7.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByImageWithoutText;
            toolbarItem7.Name = "toolbarItem7";
            //
            // toolbarItem8
            //
            toolbarItem8.BackColor = Color.Transparent;
            toolbarItem8.CustomSize = new Size(5, 29);
            toolbarItem8.FocusedColor = Color.Transparent;
            toolbarItem8.ForeColor = Color.White;
            toolbarItem8.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByCustomSize;
            toolbarItem8.Name = "toolbarItem8";
            toolbarItem8.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Label;
            //
            // toolbarItem9
            //
            toolbarItem9.AutoTransparent = true;
            toolbarItem9.BackColor = Color.Transparent;
            toolbarItem9.CustomSize = new Size(30, 29);
            toolbarItem9.ForeColor = Color.Transparent;
            toolbarItem9.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopLeft;
            toolbarItem9.ImageDefault = (Bitmap)resources.GetObject("toolbarItem9.ImageDefault");
            toolbarItem9.ImageDefaultVGA = (Bitmap)resources.GetObject("toolbarItem9.ImageDefaultVGA");
            toolbarItem9.ImagePressed = (Bitmap)resources.GetObject("toolbarItem9.ImagePressed");
            toolbarItem9.ImagePressedVGA = (Bitmap)resources.GetObject("toolbarItem9.ImagePressedVGA");
            toolbarItem9.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByImageWithoutText;
            toolbarItem9.Name = "toolbarItem9";
            toolbarItem9.StretchImage = true;
            toolbarItem9.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Button;
            //
            // buttonCell1
            //
            buttonCell1.BorderColor = Color.Transparent;
            buttonCell1.ImageDefault = (Image)resources.GetObject("buttonCell1.ImageDefault");
            buttonCell1.ImageDefaultVGA = (Image)resources.GetObject("buttonCell1.ImageDefaultVGA");
            buttonCell1.ImagePressed = (Image)resources.GetObject("buttonCell1.ImagePressed");
            buttonCell1.ImagePressedVGA = (Image)resources.GetObject("buttonCell1.ImagePressedVGA");
            buttonCell1.Location = new Point(0, 0);
            buttonCell1.Name = "CheckButton";
            buttonCell1.PressedBackColor = Color.Transparent;
            buttonCell1.PressedBorderColor = Color.Transparent;
            buttonCell1.Selectable = true;
            buttonCell1.Size = new Size(30, 30);
            buttonCell1.TransparentColor = Color.White;
            //
            // textCell1
            //
            textCell1.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleLeft;
            textCell1.CellSource.ColumnIndex = 0;
            textCell1.Location = new Point(32, 0);
            textCell1.Name = "Name";
            textCell1.Size = new Size(-1, 30);
            textCell1.TextFont = new Font("Tahoma", 12F, FontStyle.Bold);
            //
            // selected
            //
            selected.BackColor = Color.White;
            selected.CellTemplates.Add(buttonCell1);
            selected.CellTemplates.Add(textCell1);
            selected.ForeColor = Color.Black;
            selected.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(Color.Gainsboro, Color.Transparent,
                                                                                       Color.Transparent, SystemColors.GrayText,
                                                                                       Resco.Controls.AdvancedList.FillDirection.Vertical);
            selected.Height = 30;
            selected.Name = "selected";
            //
            // buttonCell2
            //
            buttonCell2.BorderColor = Color.Transparent;
            buttonCell2.ImageDefault = (Image)resources.GetObject("buttonCell2.ImageDefault");
            buttonCell2.ImageDefaultVGA = (Image)resources.GetObject("buttonCell2.ImageDefaultVGA");
            buttonCell2.ImagePressed = (Image)resources.GetObject("buttonCell2.ImagePressed");
            buttonCell2.ImagePressedVGA = (Image)resources.GetObject("buttonCell2.ImagePressedVGA");
            buttonCell2.Location = new Point(0, 0);
            buttonCell2.Name = "CheckButton";
            buttonCell2.PressedBackColor = Color.Transparent;
            buttonCell2.PressedBorderColor = Color.Transparent;
            buttonCell2.Selectable = true;
            buttonCell2.Size = new Size(30, 30);
            buttonCell2.TransparentColor = Color.White;
            //
            // textCell2
            //
            textCell2.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleLeft;
            textCell2.CellSource.ColumnIndex = 0;
            textCell2.Location = new Point(32, 0);
            textCell2.Name = "Name";
            textCell2.Size = new Size(-1, 30);
            textCell2.TextFont = new Font("Tahoma", 12F, FontStyle.Bold);
            //
            // unselected
            //
            unselected.BackColor = Color.White;
            unselected.CellTemplates.Add(buttonCell2);
            unselected.CellTemplates.Add(textCell2);
            unselected.ForeColor = Color.Black;
            unselected.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(Color.Gainsboro, Color.Transparent,
                                                                                         Color.Transparent, SystemColors.GrayText,
                                                                                         Resco.Controls.AdvancedList.FillDirection.Vertical);
            unselected.Height = 30;
            unselected.Name = "unselected";
            //
            // buttonCell3
            //
            buttonCell3.BorderColor = Color.Transparent;
            buttonCell3.ImageDefault = (Image)resources.GetObject("buttonCell3.ImageDefault");
            buttonCell3.ImageDefaultVGA = (Image)resources.GetObject("buttonCell3.ImageDefaultVGA");
            buttonCell3.ImagePressed = (Image)resources.GetObject("buttonCell3.ImagePressed");
            buttonCell3.ImagePressedVGA = (Image)resources.GetObject("buttonCell3.ImagePressedVGA");
            buttonCell3.Location = new Point(0, 0);
            buttonCell3.Name = "CheckButton";
            buttonCell3.PressedBackColor = Color.Transparent;
            buttonCell3.PressedBorderColor = Color.Transparent;
            buttonCell3.PressedForeColor = Color.Transparent;
            buttonCell3.Selectable = true;
            buttonCell3.Size = new Size(30, 30);
            //
            // textCell3
            //
            textCell3.CellSource.ColumnIndex = 0;
            textCell3.Location = new Point(32, 0);
            textCell3.Name = "Name";
            textCell3.Size = new Size(-1, 30);
            textCell3.TextFont = new Font("Tahoma", 12F, FontStyle.Bold);
            //
            // activeSelected
            //
            activeSelected.CellTemplates.Add(buttonCell3);
            activeSelected.CellTemplates.Add(textCell3);
            activeSelected.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(Color.Gold, Color.Transparent,
                                                                                             Color.Transparent, Color.DarkOrange,
                                                                                             Resco.Controls.AdvancedList.FillDirection.Vertical);
            activeSelected.Height = 30;
            activeSelected.Name = "activeSelected";
            //
            // buttonCell4
            //
            buttonCell4.BorderColor = Color.Transparent;
            buttonCell4.ImageDefault = (Image)resources.GetObject("buttonCell4.ImageDefault");
            buttonCell4.ImageDefaultVGA = (Image)resources.GetObject("buttonCell4.ImageDefaultVGA");
            buttonCell4.ImagePressed = (Image)resources.GetObject("buttonCell4.ImagePressed");
            buttonCell4.ImagePressedVGA = (Image)resources.GetObject("buttonCell4.ImagePressedVGA");
            buttonCell4.Location = new Point(0, 0);
            buttonCell4.Name = "CheckButton";
            buttonCell4.PressedBackColor = Color.Transparent;
            buttonCell4.PressedBorderColor = Color.Transparent;
            buttonCell4.PressedForeColor = Color.Transparent;
            buttonCell4.Selectable = true;
            buttonCell4.Size = new Size(30, 30);
            //
            // textCell4
            //
            textCell4.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleLeft;
            textCell4.CellSource.ColumnIndex = 0;
            textCell4.Location = new Point(32, 0);
            textCell4.Name = "Name";
            textCell4.Size = new Size(-1, 30);
            textCell4.TextFont = new Font("Tahoma", 12F, FontStyle.Bold);
            //
            // activeUnselected
            //
            activeUnselected.CellTemplates.Add(buttonCell4);
            activeUnselected.CellTemplates.Add(textCell4);
            activeUnselected.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(Color.Gold, Color.Transparent,
                                                                                               Color.Transparent, Color.DarkOrange,
                                                                                               Resco.Controls.AdvancedList.FillDirection.Vertical);
            activeUnselected.Height = 30;
            activeUnselected.Name = "activeUnselected";
            //
            // ExportSelectMapsScreen
            //
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScroll = true;
            ClientSize = new Size(337, 214);
            ControlBox = false;
            Controls.Add(detailView_ExportInfo);
            Controls.Add(advancedList_ExportMaps);
            Controls.Add(topToolBar);
            Controls.Add(_toolbar);
            MinimizeBox = false;
            Name = "ExportSelectMapsScreen";
            Text = "FRS Mobile";
            Resize += ExportSelectMapsScreenResize;
            advancedList_ExportMaps.ResumeLayout(false);
            ResumeLayout(false);
        }

        #region Nested type: AdvListTemplates

        /// <summary>
        /// Each value is the index of a row template in the list's Templates collection.
        /// InitializeComponent adds the templates in this same order, so reordering either one
        /// changes what a row's template index means.
        /// </summary>
        private enum AdvListTemplates
        {
            /// <summary>
            /// Values start at 0, so Selected is 0 and ActiveUnselected is 3. These are the literal
            /// indexes AdvancedListRowSelect compares and sets.
            /// </summary>
            Selected,
            Unselected,
            /// <summary>
            /// The two Active values are the highlighted variants, drawn with the gold gradient in
            /// InitializeComponent, and they keep the tick state of their plain partners.
            /// </summary>
            ActiveSelected,
            ActiveUnselected
        }

        #endregion
    }
}
