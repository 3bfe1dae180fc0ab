/*
 * Lets the user choose the collection level, map, plot template and sub-plot template, and then
 * start data collection. Two Resco lists fill the same area and only one is visible at a time. The
 * settings list shows the current values. The selection list is filled with the options for
 * whichever settings row was picked. A choice sends its index to CollectDataSettingsLogic, rebinds
 * the settings list and switches back. The Collect toolbar item pushes the chosen values into the
 * shared CommonCollectionData instance, saves the settings, shows CollectDataScreen modally and
 * then disposes that instance. Resize reloads the Resco templates whenever the orientation
 * changes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.Exceptions;
using Velviza.FRS.Base.CollectData;
using Velviza.FRS.Base.Exceptions;
using Velviza.FRS.Base.GuiLogic;
using Velviza.FRS.Logger;
using Microsoft.WindowsCE.Forms;
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;

namespace Velviza.FRS.Mobile.Forms
{
  public partial class CollectDataSettingsScreen : Form
  {

    /// <summary>
    /// Holds the current selections and provides the data sources that both lists bind to.
    /// </summary>
    private readonly CollectDataSettingsLogic _logic;
    /// <summary>
    /// Orientation at the last template load; Resize compares it with the system value to detect a
    /// rotation.
    /// </summary>
    private ScreenOrientation _currentScreenOrientation;
    /// <summary>
    /// True only while a selection list is being rebound and its ActiveRowIndex preset. This lets
    /// RowSelect ignore the row change caused by that preset instead of treating it as a user
    /// choice.
    /// </summary>
    private bool _selecting1StTime;
    /// <summary>
    /// Stays false until the first Resize. The first Resize only loads templates; later ones also
    /// restore the header text and reopen the current selection list.
    /// </summary>
    private bool _uiLoaded;
    /// <summary>
    /// Set by Up/Down in the form's KeyDown (KeyPreview is on), so RowSelect events raised while
    /// arrowing through rows do not commit. Enter commits the active row and clears the flag.
    /// </summary>
    private bool _usingKeyBoardToSelect;
    private readonly MapsLogic _mapsLogic;

    /// <summary>
    /// Tells which option set the selection list currently holds. The values 0 to 3 match the
    /// settings list row indices, and Resize casts the mode back to int to reopen the same row.
    /// </summary>
    private enum SelectionMode
    {
      CollectionLevel,
      Maps,
      PlotTemplate,
      SubPlotTemplate
    }

    #region Properties

    private SelectionMode CurrentSelectionMode { get; set; }
    #endregion

    /// <summary>
    /// Class Constructor
    /// </summary>
    public CollectDataSettingsScreen()
    {
      // Must run first, because the lines below use headerBar and _settingsList.
      InitializeComponent();

      // The wait cursor is shown only when a folder/database sync is needed; the cursor is reset
      // afterwards in every case.
      _mapsLogic = new MapsLogic();
      if (_mapsLogic.NeedToSyncMapsFolderAndDatabase)
        Cursor.Current = Cursors.WaitCursor;
      _mapsLogic.LoadMapsFromSystemDb();
      Cursor.Current = Cursors.Default;



      _logic = new CollectDataSettingsLogic();

      headerBar.Items[0].Text = FrsMobile.GetResourceString("DataCollectionSettingsLabel");
      // Rows whose IsVisible column is false are dropped by _settingsList_ValidateData when this
      // binding is drawn.
      _settingsList.DataSource = _logic.CollectSettingsItems;

      // Starts with the settings list visible and the selection list hidden.
      ShowSettingsList();

      _usingKeyBoardToSelect = false;

      
      
    }

    /// <summary>
    /// Resize calls this after reloading the toolbar template, so the first toolbar item gets the
    /// localized Collect label.
    /// </summary>
    private void LoadLabels()
    {
      toolbar.Items[0].Text = FrsMobile.GetResourceString("CollectLabel");
    }
    

    /// <summary>
    /// Function that gets fire on a selection list cell entered
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">CellEnteredMainEventArgs</param>
    private void _selectionList_CellEntered(object sender, CellEnteredMainEventArgs e)
    {
      // Tapping the row that is already active returns to the settings list without passing
      // anything to the logic, so the current setting stays unchanged.
      if (e.Row.Index == _selectionList.ActiveRowIndex)
      {
        ShowCollectSettingsText();
        ShowToolbarItems();
        ShowSettingsList();
      }
    }
    /// <summary>
    /// Fires on selection list key up
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void _selectionList_KeyUp(object sender, KeyEventArgs e)
    {
      // The keyboard flag is cleared before committing so later taps are handled by RowSelect
      // again.
      if (e.KeyCode == Keys.Enter)
      {
        _usingKeyBoardToSelect = false;
        SeletectionListSelectItem(_selectionList.ActiveRowIndex);
      }
      else if (e.KeyCode == Keys.Escape)
      {
        // Escape backs out to the settings list without changing any setting.
        ShowCollectSettingsText();
        ShowToolbarItems();
        ShowSettingsList();
      }
    }
    /// <summary>
    /// Fires on selection list row select
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void _selectionList_RowSelect(object sender, RowEventArgs e)
    {
      // Commits only a real user choice: not an arrow-key move (committed later by Enter) and not
      // the programmatic preset of ActiveRowIndex.
      if (!_usingKeyBoardToSelect)
        if (!_selecting1StTime)
          SeletectionListSelectItem(_selectionList.ActiveRowIndex);
    }
    /// <summary>
    /// Function that gets fire on a settings list cell click
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">CellEventArgs</param>
    private void _settingsList_CellClick(object sender, CellEventArgs e)
    {
      SettingsListSelectItem(e.RowIndex);
    }

    /// <summary>
    /// Fires on Settings List KeyUp
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void _settingsList_KeyUp(object sender, KeyEventArgs e)
    {
      // Enter opens the selection list for the active settings row. Escape leaves the screen,
      // disposing any active collection data first, the same way the close toolbar item does.
      if (e.KeyCode == Keys.Enter)
        SettingsListSelectItem(_settingsList.ActiveRowIndex);
      else if (e.KeyCode == Keys.Escape)
      {
        if (CommonCollectionData.IsActive)
        {
          CommonCollectionData instance = CommonCollectionData.Instance;
          instance.DisposeInstance();
        }
        Close();
      }
    }

    /// <summary>
    /// Settings List Validate Data Event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void _settingsList_ValidateData(object sender, ValidateDataArgs e)
    {
      // Settings rows marked invisible are skipped, so they are neither drawn nor selectable.
      if (!((bool)e.DataRow["IsVisible"]))
        e.Skip = true;
    }

    
    /// <summary>
    /// Function called when user starts to use the keyboard to navigate the Windows Form
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">KeyEventArgs</param>
    private void CollectDataSettingsScreen_KeyDown(object sender, KeyEventArgs e)
    {
      // Only the arrow keys set the flag; the selection list KeyUp handles Enter and Escape
      // separately.
      if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
        _usingKeyBoardToSelect = true;
    }

    /// <summary>
    /// Hides Tool Bar Items
    /// </summary>
    private void HideToolbarItems()
    {
      // While the selection list is open, the Collect item (0) and the close item (2) are hidden;
      // item 1 is left as it is.
      toolbar.Items[0].Visible = false;
      toolbar.Items[2].Visible = false;
    }


    /// <summary>
    /// Function to call all data collect functionality when the collect toolbar item is entered
    /// </summary>
    private void MenuItemCollectClick()
    {
      // Runs each step in order: get the collection data, check the map, set the map, set the
      // level, apply templates, save the settings, open the collect screen. Most failures show a
      // message and stop before the next step.
      Cursor.Current = Cursors.WaitCursor;
      CommonCollectionData commonCollectionData;
      try
      {
        // Getting the shared instance can fail with a DatabaseException when the database cannot
        // be reached.
        commonCollectionData = CommonCollectionData.Instance;
      }
      catch (DatabaseException ex)
      {
        FrsMobile.DisplayMessageFromResource("DatabaseConnectionFailedMessage");
        ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
        Cursor.Current = Cursors.Default;
        return;
      }
      // A map with a non-empty name is required before anything is applied to the collection data.
      if (_logic.CurrentMapInfo == null || String.IsNullOrEmpty(_logic.CurrentMapInfo.Name))
      {
        FrsMobile.DisplayMessageFromResource("CreateMapToCollectDataMessage");
        Cursor.Current = Cursors.Default;
        return;
      }
      try
      {
        // Assigning the map can throw DatabaseFileNotFoundException when the map's database file
        // is missing.
        commonCollectionData.CurrentSelectedMapInfo = _logic.CurrentMapInfo;
      }
      catch (DatabaseFileNotFoundException)
      {
        FrsMobile.DisplayMessageFromResource("MissingMapDatabaseFileMessage");
        Cursor.Current = Cursors.Default;
        return;
      }
      try
      {
        commonCollectionData.CurrentSelectedCollectionLevel = _logic.CurrentCollectionLevel;
      }
      catch (RecordNotFoundException e)
      {
        MessageBox.Show(e.Message);
        Cursor.Current = Cursors.Default;
        return;
      }

      try
      {
        // Plot applies the chosen plot template. SubPlot applies a plot template named
        // PlotTemplateForSubPlotting, then the chosen sub-plot template. SubSubPlot matches no
        // case, so no template is applied here.
        switch (_logic.CurrentCollectionLevel)
        {
          case SystemData.CollectionLevels.Plot:
            commonCollectionData.ApplyMasterPlotLevelTemplate(_logic.CurrentPlotTemplate);
            break;
          case SystemData.CollectionLevels.SubPlot:
            MasterTemplates templates = new MasterTemplates { Name = "PlotTemplateForSubPlotting" };
            commonCollectionData.ApplyMasterPlotLevelTemplate(templates);
            commonCollectionData.ApplyMasterSubPlotLevelTemplate(_logic.CurrentSubPlotTemplate);
            break;
        }
      }
      catch (LoggerException ex)
      {
        MessageBox.Show(ex.Message);
        ErrorLogger.WriteErrorToLog(ex.ExceptionName, ex.Message, ex.StackTrace);
      }
      catch (DirectoryNotFoundException ex)
      {
        FrsMobile.DisplayMessageFromResource("DirectoryNotFoundErrorMessage");
        ErrorLogger.WriteErrorToLog("DirectoryNotFoundException", ex.Message, ex.StackTrace);
      }
      catch (System.IO.IOException ex)
      {
        FrsMobile.DisplayMessageFromResource("BackupIOErrorMessage");
        ErrorLogger.WriteErrorToLog("IOException", ex.Message, ex.StackTrace);
      }
      catch (CommonCollectionDataException commonException)
      {
        MessageBox.Show(commonException.Message);
        Cursor.Current = Cursors.Default;
        return;
      }
      try
      {
        // Settings are saved only after they were applied to the collection data without a
        // CommonCollectionDataException.
        _logic.SaveCurrentSettings();
      }
      catch (SystemDataException ex)
      {
        MessageBox.Show(ex.Message);
        return;
      }

      #region Call Datacollection screen

      CollectDataScreen collectData;
      try
      {
        // Building the collect screen can throw RecordNotFoundException; it is owned by this form.
        collectData = new CollectDataScreen
        {
          Owner = this
        };
      }
      catch (RecordNotFoundException es)
      {
        MessageBox.Show(es.Message);
        return;
      }

      try
      {
        collectData.ShowDialog();
      }
      catch (LoggerException es)
      {
        MessageBox.Show(es.Message);
        ErrorLogger.WriteErrorToLog(es.ExceptionName, es.Message, es.StackTrace);
      }
      catch (FrsException es)
      {
        ErrorLogger.WriteErrorToLog(es.ExceptionName, es.Message, es.StackTrace);
        MessageBox.Show(es.Message);
      }
      catch (DirectoryNotFoundException ex)
      {
        FrsMobile.DisplayMessageFromResource("DirectoryNotFoundErrorMessage");
        ErrorLogger.WriteErrorToLog("DirectoryNotFoundException", ex.Message, ex.StackTrace);
      }
      catch (System.IO.IOException ex)
      {
        FrsMobile.DisplayMessageFromResource("BackupIOErrorMessage");
        ErrorLogger.WriteErrorToLog("IOException", ex.Message, ex.StackTrace);
      }
      finally
      {
        // Runs whether the collect screen closed normally or threw. The shared collection data is
        // disposed and the screen is released before a forced garbage collection.
        if (CommonCollectionData.IsActive)
        {
          CommonCollectionData instance = CommonCollectionData.Instance;
          instance.DisposeInstance();
        }
        collectData.Dispose();
        GC.Collect();
        Cursor.Current = Cursors.Default;
      }

      #endregion
    }

    /// <summary>
    /// Item in a selection list select
    /// </summary>
    /// <param name="index">Int selected item index</param>
    private void SeletectionListSelectItem(int index)
    {
      // The current mode decides which logic setter receives the chosen row index.
      switch (CurrentSelectionMode)
      {
        case SelectionMode.CollectionLevel:
          _logic.SetCurrentCollectionLevelFromIndex(index);
          break;
        case SelectionMode.Maps:
          _logic.SetCurrentMapInfoFromIndex(index);
          break;
        case SelectionMode.PlotTemplate:
          _logic.SetCurrentPlotTemplateFromIndex(index);
          break;
        case SelectionMode.SubPlotTemplate:
          _logic.SetCurrentPlotTemplateFromIndex(99999);
          _logic.SetCurrentSubPlotTemplateFromIndex(index);
          break;
      }

      // Clears and rebinds the rows so the settings list shows the values just changed.
      _settingsList.DataRows.Clear();
      _settingsList.DataSource = _logic.CollectSettingsItems;

      ShowCollectSettingsText();
      ShowToolbarItems();
      ShowSettingsList();
    }

    /// <summary>
    /// Settings for selection list data
    /// </summary>
    private void SetDataSettingsTemplateForTemplates()
    {
      // Template option rows show column 1 as the main text and column 2 as the description. Both
      // the normal (0) and selected (1) templates are changed so that the highlighted row shows
      // the same columns.
      _selectionList.Templates[0].CellTemplates[0].CellSource.ColumnIndex = 1;
      _selectionList.Templates[0].CellTemplates[1].CellSource.ColumnIndex = 2;

      _selectionList.Templates[1].CellTemplates[0].CellSource.ColumnIndex = 1;
      _selectionList.Templates[1].CellTemplates[1].CellSource.ColumnIndex = 2;
    }

    /// <summary>
    /// Settings for selection list data
    /// </summary>
    private void SetDataSettingsTemplatesForActivities()
    {
      // Collection level rows use column 0 as the main text and column 2 as the description.
      _selectionList.Templates[0].CellTemplates[0].CellSource.ColumnIndex = 0;
      _selectionList.Templates[0].CellTemplates[1].CellSource.ColumnIndex = 2;

      _selectionList.Templates[1].CellTemplates[0].CellSource.ColumnIndex = 0;
      _selectionList.Templates[1].CellTemplates[1].CellSource.ColumnIndex = 2;
    }

    /// <summary>
    /// Settings for selection list data
    /// </summary>
    private void SetDataSettingsTemplatesForMaps()
    {
      // Map rows use columns 0 and 1.
      _selectionList.Templates[0].CellTemplates[0].CellSource.ColumnIndex = 0;
      _selectionList.Templates[0].CellTemplates[1].CellSource.ColumnIndex = 1;

      _selectionList.Templates[1].CellTemplates[0].CellSource.ColumnIndex = 0;
      _selectionList.Templates[1].CellTemplates[1].CellSource.ColumnIndex = 1;
    }

    /// <summary>
    /// Item in a setting list select
    /// </summary>
    /// <param name="index">Int selected item index</param>
    private void SettingsListSelectItem(int index)
    {
      // The index is the settings row: 0 is the collection level and 1 is the map. Row 2 is the
      // plot template, or the sub-plot template at SubPlot level. Row 3 is the sub-plot template.
      switch (index)
      {
        case 0:
          CurrentSelectionMode = SelectionMode.CollectionLevel;
          headerBar.Items[0].Text = FrsMobile.GetResourceString("SelectCollectionLevelLabel");

          SetDataSettingsTemplatesForActivities();
          _selecting1StTime = true;
          _selectionList.DataSource = _logic.CollectionLevels;
          // Presets the highlighted row from the current level, with the list taken in the order
          // Plot (0), SubPlot (1), SubSubPlot (2). For example, a SubPlot level highlights row 1.
          switch (_logic.CurrentCollectionLevel)
          {
            case SystemData.CollectionLevels.Plot:
              _selectionList.ActiveRowIndex = 0;
              break;
            case SystemData.CollectionLevels.SubPlot:
              _selectionList.ActiveRowIndex = 1;
              break;
            case SystemData.CollectionLevels.SubSubPlot:
              _selectionList.ActiveRowIndex = 2;
              break;
          }
          _selecting1StTime = false;
          break;
        case 1:
          CurrentSelectionMode = SelectionMode.Maps;
          headerBar.Items[0].Text = FrsMobile.GetResourceString("SelectMapLabel");

          SetDataSettingsTemplatesForMaps();
          _selecting1StTime = true;
          _selectionList.DataSource = _logic.Maps;
          // The flag stays true across the preset so the RowSelect it raises does not reselect the
          // map.
          _selectionList.ActiveRowIndex = _logic.GetCurrentMapIndex();
          _selecting1StTime = false;
          break;
        case 2:
          // At Plot and SubSubPlot levels, row 2 selects a plot template; at SubPlot level it
          // selects the sub-plot template.
          if (_logic.CurrentCollectionLevel == SystemData.CollectionLevels.SubSubPlot ||
              _logic.CurrentCollectionLevel == SystemData.CollectionLevels.Plot)
          {
            CurrentSelectionMode = SelectionMode.PlotTemplate;
            SetDataSettingsTemplateForTemplates();
            headerBar.Items[0].Text = FrsMobile.GetResourceString("SelectPlotTemplateLabel");

            _selecting1StTime = true;
            _selectionList.DataSource = _logic.MasterTemplates;
            _selectionList.ActiveRowIndex = _logic.GetCurrentPlotTemplateIndex();
            _selecting1StTime = false;
          }
          else
          {
            CurrentSelectionMode = SelectionMode.SubPlotTemplate;
            headerBar.Items[0].Text = FrsMobile.GetResourceString("SelectSubPlotTemplateLabel");
            SetDataSettingsTemplateForTemplates();
            _selecting1StTime = true;
            _selectionList.DataSource = _logic.MasterTemplates;
            _selectionList.ActiveRowIndex = _logic.GetCurrentSubPlotTemplateIndex();
            _selecting1StTime = false;
          }
          break;
        case 3:
          CurrentSelectionMode = SelectionMode.SubPlotTemplate;
          headerBar.Items[0].Text = FrsMobile.GetResourceString("SelectSubPlotTemplateLabel");

          SetDataSettingsTemplateForTemplates();
          _selecting1StTime = true;
          _selectionList.DataSource = _logic.MasterTemplates;
          _selectionList.ActiveRowIndex = _logic.GetCurrentSubPlotTemplateIndex();
          _selecting1StTime = false;
          break;
      }

      // Runs for every index. For an index outside 0 to 3, no case matches, yet the selection list
      // is still shown with its last binding.
      HideToolbarItems();
      ShowSelectionList();
    }

    /// <summary>
    /// Show Collect Settings Form Text
    /// </summary>
    private void ShowCollectSettingsText()
    {
      headerBar.Items[0].Text = FrsMobile.GetResourceString("DataCollectionSettingsLabel");
    }

    /// <summary>
    /// Shows selection list
    /// </summary>
    private void ShowSelectionList()
    {
      _selectionList.Visible = true;
      _settingsList.Visible = false;
      _selectionList.Focus();
    }

    /// <summary>
    /// Shows settings list
    /// </summary>
    private void ShowSettingsList()
    {
      // Resets both flags on every return to the settings list, so a stale value cannot block the
      // next RowSelect.
      _selecting1StTime = false;
      _usingKeyBoardToSelect = false;
      _settingsList.Visible = true;
      _selectionList.Visible = false;

      _settingsList.Focus();
    }

    /// <summary>
    /// Shows Toolbar Items
    /// </summary>
    private void ShowToolbarItems()
    {
      toolbar.Items[0].Visible = true;
      toolbar.Items[2].Visible = true;
    }

    /// <summary>
    /// Item Entered ToolBar Event
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">EventArgs</param>
    private void toolbarControl2_ItemEntered(object sender, EventArgs e)
    {
      // Item 0 starts collection and item 2 closes the screen. Item 1 has no action here.
      switch (toolbar.SelectedIndex)
      {
        case 0:
          MenuItemCollectClick();
          break;
        case 2:
          if (CommonCollectionData.IsActive)
          {
            CommonCollectionData instance = CommonCollectionData.Instance;
            instance.DisposeInstance();
          }
          Close();
          break;
      }
    }

    private void CollectDataSettingsScreen_Resize(object sender, EventArgs e)
    {
      // Does work only on the first Resize or after a rotation; any other resize is ignored.
      if (!_uiLoaded || _currentScreenOrientation != SystemSettings.ScreenOrientation)
      {
        _currentScreenOrientation = SystemSettings.ScreenOrientation;

        string templateDir = FrsMobile.TemplatesDirectory;
        // The header text is captured before the header template is reloaded, so it can be put
        // back afterwards.
        string pageLabel = headerBar.Items[0].Text;
        RescoTemplateOrientation templateOrientation = FrsMobile.IsInPortraitMode
                                                         ? RescoTemplateOrientation.Portrait
                                                         : RescoTemplateOrientation.Landscape;
        RescoTemplateFetcher.LoadTemplate(toolbar, templateDir, RescoTemplate.ToolbarWithMediumAndCloseButtons, templateOrientation);
        RescoTemplateFetcher.LoadTemplate(_settingsList, templateDir, RescoTemplate.CollectDataSettingsSettingsList, templateOrientation);
        RescoTemplateFetcher.LoadTemplate(_selectionList, templateDir, RescoTemplate.CollectDataSettingsSelectionList, templateOrientation);
        RescoTemplateFetcher.LoadTemplate(headerBar, templateDir, RescoTemplate.HeaderBarWithLabel, templateOrientation);

        // In VGA mode the settings image cells (cell 2 of both templates) switch to the 48×48
        // image list; otherwise they use the 24×24 list.
        if (FrsMobile.IsInVgaMode(CurrentAutoScaleDimensions))
        {
          ((ImageCell)_settingsList.Templates[0].CellTemplates[2]).ImageList = imageListVga;
          ((ImageCell)_settingsList.Templates[1].CellTemplates[2]).ImageList = imageListVga;
        }
        else
        {
          ((ImageCell)_settingsList.Templates[0].CellTemplates[2]).ImageList = imageList;
          ((ImageCell)_settingsList.Templates[1].CellTemplates[2]).ImageList = imageList;
        }

        LoadLabels();

        // On a rotation after the first load, the header is restored and the current mode is
        // reopened through its row index. For example, Maps (1) reopens settings row 1 and rebinds
        // the map list.
        if (_uiLoaded)
        {
          headerBar.Items[0].Text = pageLabel;
          SettingsListSelectItem((int)CurrentSelectionMode);
        }
        else
        {
          _uiLoaded = true;
        }
      }
    }

  }

}
