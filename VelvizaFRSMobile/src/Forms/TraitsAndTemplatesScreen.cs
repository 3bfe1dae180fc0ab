/*
 * Shows a screen where the user can browse, sort, add, edit and delete traits and templates. Both
 * lists fill the same area, and only the one brought to front is visible. A
 * TraitsAndTemplatesLogic instance owns the trait and template collections; each change goes
 * through it, and the affected list is then rebound to its collection. The bottom toolbar swaps
 * between the lists or closes the form, the header bar sorts or adds to whichever list
 * _currentList points at, and each list's row buttons open the edit dialogs or delete entries. The
 * Resize handler loads orientation-specific layouts for all four controls on its first call and
 * afterwards only when the screen orientation changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velviza.FRS.Base.CollectData;
using Velviza.FRS.Base.GuiLogic;
using Velviza.Frs.Database.Data;
using Microsoft.WindowsCE.Forms;
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;
using Resco.Controls.ScrollBar;

namespace Velviza.FRS.Mobile.Forms
{
    public class TraitsAndTemplatesScreen : Form
    {
        /// <summary>
        /// The list currently in front. The header handler, AddTraitOrTemplate, SwapLists and the
        /// Resize handler compare it with _traitsList to decide which list and labels to act on. It
        /// starts as _traitsList.
        /// </summary>
        private Control _currentList;
        /// <summary>
        /// Holds the trait and template collections, their sort state and the delete and reload
        /// operations; every DataSource assignment in this form reads its Traits or Templates
        /// property.
        /// </summary>
        private readonly TraitsAndTemplatesLogic _logic;
        /// <summary>
        /// False until the first Resize run. That run loads layouts without rebinding, and later
        /// runs return early unless the orientation has changed.
        /// </summary>
        private bool _uiLoaded;
        /// <summary>
        /// Orientation for which the layout templates were last loaded; the Resize guard compares
        /// against it.
        /// </summary>
        private ScreenOrientation _currentScreenOrientation;
        
        #region Constructor
        public TraitsAndTemplatesScreen()
        {
            // Components must exist before the lists are bound and the header items are read by
            // index below.
            InitializeComponent();
            _logic = new TraitsAndTemplatesLogic();
            _traitsList.DataSource = _logic.Traits;
            _templatesList.DataSource = _logic.Templates;
            // Both lists are docked to fill the same area, so the one in front is the one shown;
            // traits start in front, matching _currentList.
            _traitsList.BringToFront();
            _currentList = _traitsList;

            // Header item 2 holds the list title and item 1 the sort text; toolbar item 0 is the
            // button that swaps to the other list.
            listHeader.Items[2].Text = FrsMobile.GetResourceString("TraitsLabel");
            listHeader.Items[1].Text = _logic.TraitSortText;
            toolbar.Items[0].Text = FrsMobile.GetResourceString("ViewTemplatesLabel");
        }
        #endregion

        #region UI Methods

        /// <summary>
        /// Sets the Edit and Delete captions on both lists' selected-row templates from resources.
        /// Cells are looked up by name, and the as-cast skips any cell that isn't a ButtonCell. The
        /// Resize handler calls this after loading layouts, so the captions land on the freshly
        /// loaded cells.
        /// </summary>
        private void LoadLabels()
        {
            var cell = _traitsList.Templates["RowSelected"].CellTemplates["Edit"] as ButtonCell;
            if (cell != null)
                cell.Text = FrsMobile.GetResourceString("EditLabel");

            cell = _traitsList.Templates["RowSelected"].CellTemplates["Delete"] as ButtonCell;
            if (cell != null)
                cell.Text = FrsMobile.GetResourceString("DeleteLabel");


            cell = _templatesList.Templates["RowSelected2"].CellTemplates["Edit"] as ButtonCell;
            if (cell != null)
                cell.Text = FrsMobile.GetResourceString("EditLabel");

            cell = _templatesList.Templates["RowSelected2"].CellTemplates["Delete"] as ButtonCell;
            if (cell != null)
                cell.Text = FrsMobile.GetResourceString("DeleteLabel");
        }

        /// <summary>
        /// Handles row buttons in the templates list. The cell index is the button's position in
        /// RowSelected2, where Edit follows the two text cells at index 2 and Delete is at 3.
        /// </summary>
        private void _templatesList_ButtonClick(object sender, CellEventArgs e)
        {
            switch (e.CellIndex)
            {
                case 2:
                    // The wait cursor covers building the dialog and is reset before the dialog is
                    // shown modally; the using block disposes the dialog after it closes.
                    Cursor.Current = Cursors.WaitCursor;
                    using (AddEditTemplateScreen screen = new AddEditTemplateScreen(_logic.Templates[_templatesList.SelectedRow.Index]))
                    {
                        Cursor.Current = Cursors.Default;
                        screen.ShowDialog();
                    }
                    break;
                case 3:
                    //Delete button
                    DialogResult result = FrsMobile.DisplayYesNoConfirmationFromResource("DeleteTemplateConfirmationPrompt");
                    if (result != DialogResult.Yes)
                        return;

                    // Keeps the deleted row's position so the row that moves into it gets
                    // selected. For example, deleting index 4 of five rows leaves four rows whose
                    // last index is 3, so the index steps back to 3. Deleting the only row gives
                    // -1, and no row is selected.
                    int nextIndex = _templatesList.SelectedRow.Index;
                    if (!_logic.DeleteTemplate(nextIndex))
                    {
                        FrsMobile.DisplayMessageFromResource("DeleteTemplateErrorMessage");
                    }
                    else
                    {
                        // Redraw is suspended so the rebinding and reselection appear as one
                        // update. No reload is called here; the list is rebound straight to
                        // _logic.Templates.
                        _templatesList.SuspendRedraw();
                        _templatesList.DataSource = _logic.Templates;
                        if (nextIndex > _templatesList.DataRows.Count - 1)
                            nextIndex--;
                        _templatesList.SelectedRow = nextIndex >= 0 ? _templatesList.DataRows[nextIndex] : null;
                        _templatesList.ResumeRedraw();
                    }
                    break;
                default:
                    // Any other button index shows a diagnostic message containing that index.
                    MessageBox.Show("Unhandled button Index Click: Index:" + e.CellIndex);
                    break;
            }
        }

        /// <summary>
        /// Bottom toolbar handler: item 0 swaps lists and item 2 closes the form. Item 1 is the
        /// textless spacer added in InitializeComponent, so selecting it reaches the default
        /// branch.
        /// </summary>
        private void _toolbar_ItemEntered(object sender, EventArgs e)
        {
            switch (toolbar.SelectedIndex)
            {
                    //View Templates
                case 0:
                    SwapLists();
                    break;
                //Close
                case 2:
                    Close();
                    break;
                default:
                    MessageBox.Show("Unhandled item Index Clicked: Index:" + toolbar.SelectedIndex);
                    break;
            }
        }

        /// <summary>
        /// Header bar handler, acting on the list in _currentList: item 0 sorts and item 3 adds.
        /// Items 1 and 2 carry the sort text and the title, and selecting them does nothing.
        /// </summary>
        private void _topToolbar_ItemEntered(object sender, EventArgs e)
        {
            switch (listHeader.SelectedIndex)
            {
                case 0:
                    //Sort Button
                    if (_currentList == _traitsList)
                    {
                        // After sorting, header item 1 shows the new sort text and the list is
                        // rebound so the new order appears; EnsureVisible then scrolls the
                        // selected row into view.
                        _logic.SortTraitsList(true);
                        listHeader.Items[1].Text = _logic.TraitSortText;

                        _traitsList.SuspendRedraw();
                        _traitsList.DataSource = _logic.Traits;
                        _traitsList.EnsureVisible(_traitsList.SelectedRow);
                        _traitsList.ResumeRedraw();
                    }
                    else
                    {
                        _logic.SortTemplatesList(true);
                        listHeader.Items[1].Text = _logic.TemplatesSortText;

                        _templatesList.SuspendRedraw();
                        _templatesList.DataSource = _logic.Templates;
                        _templatesList.EnsureVisible(_templatesList.SelectedRow);
                        _templatesList.ResumeRedraw();
                    }
                    break;
                case 3:
                    //Add Button
                    AddTraitOrTemplate();
                    break;
            }
        }

        /// <summary>
        /// Handles row buttons in the traits list. RowSelected has three text cells before its
        /// buttons, so Edit is index 3 and Delete is 4, one higher than in the templates list.
        /// </summary>
        private void _traitsList_ButtonClick(object sender, CellEventArgs e)
        {
            switch (e.CellIndex)
            {
                case 3:
                    //Edit button
                    Cursor.Current = Cursors.WaitCursor;
                    // The trait editor receives the selected trait together with the whole trait
                    // collection.
                    using (AddEditTraitScreen screen = new AddEditTraitScreen(_logic.Traits[_traitsList.SelectedRow.Index], _logic.Traits, false))
                    {
                        Cursor.Current = Cursors.Default;
                        screen.ShowDialog();
                    }

                    //Clean up traits/templates in case we cancel back to this screen.
                    if (CommonCollectionData.IsActive)
                    {
                        CommonCollectionData.Instance.DisposeInstance();
                    }

                    break;
                case 4:
                    //Delete button
                    DialogResult result = FrsMobile.DisplayYesNoConfirmationFromResource("DeleteTraitConfirmationPrompt");
                    if (result != DialogResult.Yes)
                        return;

                    // Uses the same index step as the template delete: select the row now at the
                    // old index, the previous row if the deleted one was last, or no row if the
                    // list is empty.
                    int nextIndex = _traitsList.SelectedRow.Index;
                    if (!_logic.DeleteTrait(nextIndex))
                    {
                        FrsMobile.DisplayMessageFromResource("DeleteTraitErrorMessage");
                    }
                    else
                    {
                        _traitsList.SuspendRedraw();
                        // The trait collection is reloaded before it is rebound to the list.
                        _logic.ReloadTraits();
                        _traitsList.DataSource = _logic.Traits;
                        if (nextIndex > _traitsList.DataRows.Count - 1)
                            nextIndex--;
                        _traitsList.SelectedRow = nextIndex >= 0 ? _traitsList.DataRows[nextIndex] : null;
                        _traitsList.ResumeRedraw();
                    }
                    break;
                default:
                    MessageBox.Show("Unhandled button Index Click: Index:" + e.CellIndex);
                    break;
            }
        }

        /// <summary>
        /// Adds to the list in front by opening the matching editor without an existing item. On OK
        /// the collection is reloaded and rebound, and the new entry is found by name and selected.
        /// If no name matches, FindIndex returns -1 and the selection is left unchanged.
        /// </summary>
        private void AddTraitOrTemplate()
        {
            if (_currentList == _traitsList)
            {
                Cursor.Current = Cursors.WaitCursor;
                // The trait editor receives the current trait collection; after OK, NewTraitName
                // identifies the trait that was added.
                using (AddEditTraitScreen screen = new AddEditTraitScreen(_logic.Traits))
                {
                    DialogResult retVal = screen.ShowDialog();
                    if (retVal == DialogResult.OK)
                    {
                        _logic.ReloadTraits();
                        _traitsList.DataSource = _logic.Traits;

                        // Select the new trait, so there is some feedback that scrolling down isn't required
                        int index = _logic.Traits.FindIndex(t => t.Name == screen.NewTraitName);
                        if (index != -1)
                            _traitsList.SelectedRow = _traitsList.DataRows[index];
                    }
                }

                //Clean up traits/templates in case we cancel back to this screen.
                if (CommonCollectionData.IsActive)
                {
                    CommonCollectionData.Instance.DisposeInstance();
                }
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
                // Passing null opens the template editor with no existing template, unlike the
                // edit button, which passes the selected one.
                using (AddEditTemplateScreen screen = new AddEditTemplateScreen(null))
                {
                    Cursor.Current = Cursors.Default;
                    DialogResult retVal = screen.ShowDialog();
                    if (retVal == DialogResult.OK)
                    {
                        _logic.ReloadTemplates();
                        _templatesList.DataSource = _logic.Templates;

                        // Select the new template, so there is some feedback that scrolling down isn't required
                        int index = _logic.Templates.FindIndex(t => t.Name == screen.NewTemplateName);
                        if (index != -1)
                            _templatesList.SelectedRow = _templatesList.DataRows[index];
                    }
                }
            }
        }

        /// <summary>
        /// Reselects the template row whose name matches the selected row's Name cell, read from
        /// that cell template's constant data. With no selected row or a null name nothing changes,
        /// and a name missing from _logic.Templates leaves the selection as it is.
        /// </summary>
        private void SelectCurrentTemplate()
        {
            string templateName = null;
            if (_templatesList.SelectedRow != null)
                templateName = _templatesList.SelectedRow.Template.CellTemplates["Name"].CellSource.ConstantData;

            if (templateName != null)
            {
                int index = _logic.Templates.FindIndex(t => t.Name == templateName);
                if (index != -1)
                    _templatesList.SelectedRow = _templatesList.DataRows[index];
            }
        }

        /// <summary>
        /// Trait version of SelectCurrentTemplate, with the same lookup by the Name cell and the
        /// same no-op cases.
        /// </summary>
        private void SelectCurrentTrait()
        {
            string traitName = null;
            if (_traitsList.SelectedRow != null)
                traitName = _traitsList.SelectedRow.Template.CellTemplates["Name"].CellSource.ConstantData;

            if (traitName != null)
            {
                int index = _logic.Traits.FindIndex(t => t.Name == traitName);
                if (index != -1)
                    _traitsList.SelectedRow = _traitsList.DataRows[index];
            }
        }

        /// <summary>
        /// Alternate back and forth from the Template and Trait Lists
        /// </summary>
        private void SwapLists()
        {
            // Each branch sets the header title, sort text and toolbar label for the list being
            // shown, brings that list to front, focuses it, and records it in _currentList. The
            // traits branch reproduces the constructor's starting state.
            if (_currentList == _traitsList)
            {
                listHeader.Items[2].Text = FrsMobile.GetResourceString("TemplatesLabel");
                listHeader.Items[1].Text = _logic.TemplatesSortText;
                toolbar.Items[0].Text = FrsMobile.GetResourceString("ViewTraitsLabel");
                _templatesList.BringToFront();
                _templatesList.Focus();
                _currentList = _templatesList;
            }
            else
            {
                listHeader.Items[2].Text = FrsMobile.GetResourceString("TraitsLabel");
                listHeader.Items[1].Text = _logic.TraitSortText;
                toolbar.Items[0].Text = FrsMobile.GetResourceString("ViewTemplatesLabel");
                _traitsList.BringToFront();
                _traitsList.Focus();
                _currentList = _traitsList;
            }
        }

        /// <summary>
        /// Loads orientation-specific layouts for both bars and both lists from
        /// FrsMobile.TemplatesDirectory.
        /// </summary>
        private void TraitsAndTemplatesScreen_Resize(object sender, EventArgs e)
        {
            // Returns early only when layouts are already loaded for the current orientation, so
            // the first call and any call after a rotation both run.
            if (_uiLoaded && _currentScreenOrientation == SystemSettings.ScreenOrientation) return;
            
            _currentScreenOrientation = SystemSettings.ScreenOrientation;
            string templateDir = FrsMobile.TemplatesDirectory;
            RescoTemplateOrientation orientation;
            // The layout variant comes from FrsMobile.IsInPortraitMode, while the guard above uses
            // SystemSettings.ScreenOrientation.
            if (FrsMobile.IsInPortraitMode)
                orientation = RescoTemplateOrientation.Portrait;
            else
                orientation = RescoTemplateOrientation.Landscape;
            RescoTemplateFetcher.LoadTemplate(listHeader, templateDir, RescoTemplate.TraitsTemplatesHeaderBar, orientation);
            RescoTemplateFetcher.LoadTemplate(toolbar, templateDir, RescoTemplate.ToolbarWithLargeAndCloseButtons, orientation);
            RescoTemplateFetcher.LoadTemplate(_traitsList, templateDir, RescoTemplate.TraitsList, orientation);
            RescoTemplateFetcher.LoadTemplate(_templatesList, templateDir, RescoTemplate.TemplatesList, orientation);

            // Captions are applied after the layouts load so they land on the newly loaded cells.
            LoadLabels();

            // On later runs the lists are rebound, the current list returns to front with focus,
            // and the header and toolbar texts are set again for it. The first run only marks the
            // UI as loaded.
            if (_uiLoaded)
            {
                _traitsList.DataSource = _logic.Traits;
                _templatesList.DataSource = _logic.Templates;
                _currentList.BringToFront();
                _currentList.Focus();
                if (_currentList == _templatesList)
                {
                    listHeader.Items[2].Text = FrsMobile.GetResourceString("TemplatesLabel");
                    listHeader.Items[1].Text = _logic.TemplatesSortText;
                    toolbar.Items[0].Text = FrsMobile.GetResourceString("ViewTraitsLabel");
                }
                else
                {
                    listHeader.Items[2].Text = FrsMobile.GetResourceString("TraitsLabel");
                    listHeader.Items[1].Text = _logic.TraitSortText;
                    toolbar.Items[0].Text = FrsMobile.GetResourceString("ViewTemplatesLabel");
                }
            }
            else
                _uiLoaded = true;
        }
        #endregion

        #region Autogenerated Code

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Bottom bar whose item order (swap, spacer, close) gives the indices used in
        /// _toolbar_ItemEntered.
        /// </summary>
        private Resco.Controls.CommonControls.ToolbarControl toolbar;
        private Resco.Controls.AdvancedList.AdvancedList _traitsList;
        private Resco.Controls.AdvancedList.AdvancedList _templatesList;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem5;
        /// <summary>
        /// Row and RowSelected are the traits list's templates and Row2 and RowSelected2 the
        /// templates list's; each list's SelectedTemplateIndex of 1 points at the second one.
        /// </summary>
        private Resco.Controls.AdvancedList.RowTemplate Row;
        private Resco.Controls.AdvancedList.TextCell textCell12;
        private Resco.Controls.AdvancedList.TextCell textCell13;
        private Resco.Controls.AdvancedList.RowTemplate RowSelected;
        private Resco.Controls.AdvancedList.TextCell textCell14;
        private Resco.Controls.AdvancedList.TextCell textCell15;
        private Resco.Controls.AdvancedList.TextCell textCell16;
        private Resco.Controls.AdvancedList.ButtonCell EditTrait;
        private Resco.Controls.AdvancedList.ButtonCell DeleteTrait;
        private Resco.Controls.AdvancedList.TextCell textCell18;
        private Resco.Controls.AdvancedList.TextCell textCell19;
        private Resco.Controls.AdvancedList.TextCell textCell20;
        private Resco.Controls.AdvancedList.ButtonCell Edit;
        private Resco.Controls.AdvancedList.ButtonCell Delete;
        /// <summary>
        /// Header bar whose item order (sort, sort text, title, add) gives the indices used by the
        /// constructor, SwapLists, the Resize handler and _topToolbar_ItemEntered.
        /// </summary>
        private Resco.Controls.CommonControls.ToolbarControl listHeader;
        private Resco.Controls.CommonControls.ToolbarItem SortButton;
        private Resco.Controls.ScrollBar.VScrollBar vScrollBar1;
        private Resco.Controls.ScrollBar.VScrollBar vScrollBar2;
        private Resco.Controls.ScrollBar.ScrollBarTrack scrollBarTrack1;
        private Resco.Controls.ScrollBar.ScrollBarThumb scrollBarThumb1;
        private Resco.Controls.AdvancedList.RowTemplate Row2;
        private Resco.Controls.AdvancedList.RowTemplate RowSelected2;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem6;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem8;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem1;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem2;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem3;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem4;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The designer's component container is released only on an explicit dispose; the base
            // form then releases its own resources.
            if( disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds the designer layout: two row templates per list, both lists docked to fill with
        /// their own scroll bars sharing one track and thumb style, the header docked top and the
        /// toolbar docked bottom. The lists are added to Controls before the bars.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TraitsAndTemplatesScreen));
            this.Row = new Resco.Controls.AdvancedList.RowTemplate();
            this.textCell12 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell13 = new Resco.Controls.AdvancedList.TextCell();
            this.RowSelected = new Resco.Controls.AdvancedList.RowTemplate();
            this.textCell14 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell15 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell16 = new Resco.Controls.AdvancedList.TextCell();
            this.EditTrait = new Resco.Controls.AdvancedList.ButtonCell();
            this.DeleteTrait = new Resco.Controls.AdvancedList.ButtonCell();
            this.Row2 = new Resco.Controls.AdvancedList.RowTemplate();
            this.textCell18 = new Resco.Controls.AdvancedList.TextCell();
            this.RowSelected2 = new Resco.Controls.AdvancedList.RowTemplate();
            this.textCell19 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell20 = new Resco.Controls.AdvancedList.TextCell();
            this.Edit = new Resco.Controls.AdvancedList.ButtonCell();
            this.Delete = new Resco.Controls.AdvancedList.ButtonCell();
            this.toolbar = new Resco.Controls.CommonControls.ToolbarControl();
            this._traitsList = new Resco.Controls.AdvancedList.AdvancedList();
            this.vScrollBar1 = new Resco.Controls.ScrollBar.VScrollBar();
            this.scrollBarTrack1 = new Resco.Controls.ScrollBar.ScrollBarTrack();
            this.scrollBarThumb1 = new Resco.Controls.ScrollBar.ScrollBarThumb();
            this._templatesList = new Resco.Controls.AdvancedList.AdvancedList();
            this.vScrollBar2 = new Resco.Controls.ScrollBar.VScrollBar();
            this.listHeader = new Resco.Controls.CommonControls.ToolbarControl();
            this.toolbarItem6 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem8 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem1 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem2 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem3 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem4 = new Resco.Controls.CommonControls.ToolbarItem();
            Resco.Controls.CommonControls.ToolbarItem newToolbarItem =
                new Resco.Controls.CommonControls.ToolbarItem();
            this._traitsList.SuspendLayout();
            this._templatesList.SuspendLayout();
            this.SuspendLayout();
            this.Row.BackColor = System.Drawing.Color.LightGray;
            this.Row.CellTemplates.Add(this.textCell12);
            this.Row.CellTemplates.Add(this.textCell13);
            this.Row.Height = 32;
            this.Row.Name = "Row";
            this.textCell12.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleLeft;
            this.textCell12.CellSource.ColumnName = "Name";
            this.textCell12.Location = new System.Drawing.Point(0, 0);
            this.textCell12.Name = "Name";
            this.textCell12.Size = new System.Drawing.Size(-1, 32);
            this.textCell12.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.textCell13.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleRight;
            this.textCell13.CellSource.ColumnName = "Description";
            this.textCell13.FormatString = "{0}   ";
            this.textCell13.Location = new System.Drawing.Point(80, 0);
            this.textCell13.Name = "Description";
            this.textCell13.Size = new System.Drawing.Size(-1, 32);
            this.textCell13.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.RowSelected.CellTemplates.Add(this.textCell14);
            this.RowSelected.CellTemplates.Add(this.textCell15);
            this.RowSelected.CellTemplates.Add(this.textCell16);
            this.RowSelected.CellTemplates.Add(this.EditTrait);
            this.RowSelected.CellTemplates.Add(this.DeleteTrait);
            this.RowSelected.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.Gold, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.DarkOrange, Resco.Controls.AdvancedList.FillDirection.TopToBottom);
            this.RowSelected.Height = 101;
            this.RowSelected.Name = "RowSelected";
            this.textCell14.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleLeft;
            this.textCell14.CellSource.ColumnName = "Name";
            this.textCell14.Location = new System.Drawing.Point(3, 0);
            this.textCell14.Name = "Name";
            this.textCell14.Size = new System.Drawing.Size(240, 25);
            this.textCell14.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.textCell15.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleLeft;
            this.textCell15.CellSource.ColumnName = "Description";
            this.textCell15.Location = new System.Drawing.Point(3, 26);
            this.textCell15.Name = "Description";
            this.textCell15.Size = new System.Drawing.Size(-1, 25);
            this.textCell15.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.textCell16.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleRight;
            this.textCell16.CellSource.ColumnName = "Type";
            this.textCell16.FormatString = "{0}   ";
            this.textCell16.Location = new System.Drawing.Point(240, 0);
            this.textCell16.Name = "Type";
            this.textCell16.Size = new System.Drawing.Size(-1, 25);
            this.textCell16.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.EditTrait.BorderColor = System.Drawing.Color.Transparent;
            this.EditTrait.ForeColor = System.Drawing.Color.Black;
            this.EditTrait.ImageAlignment = Resco.Controls.AdvancedList.Alignment.TopCenter;
            this.EditTrait.ImageDefault = ((System.Drawing.Image)(resources.GetObject("EditTrait.ImageDefault")));
            this.EditTrait.ImagePressed = ((System.Drawing.Image)(resources.GetObject("EditTrait.ImagePressed")));
            this.EditTrait.Location = new System.Drawing.Point(138, 52);
            this.EditTrait.Name = "Edit";
            this.EditTrait.PressedBackColor = System.Drawing.Color.Transparent;
            this.EditTrait.PressedBorderColor = System.Drawing.Color.Transparent;
            this.EditTrait.PressedForeColor = System.Drawing.Color.Black;
            this.EditTrait.Selectable = true;
            this.EditTrait.Size = new System.Drawing.Size(50, 50);
            this.EditTrait.Text = "Edit";
            this.EditTrait.TextAlignment = Resco.Controls.AdvancedList.Alignment.MiddleCenter;
            this.DeleteTrait.BorderColor = System.Drawing.Color.Transparent;
            this.DeleteTrait.ForeColor = System.Drawing.Color.Black;
            this.DeleteTrait.ImageAlignment = Resco.Controls.AdvancedList.Alignment.TopCenter;
            this.DeleteTrait.ImageDefault = ((System.Drawing.Image)(resources.GetObject("DeleteTrait.ImageDefault")));
            this.DeleteTrait.ImagePressed = ((System.Drawing.Image)(resources.GetObject("DeleteTrait.ImagePressed")));
            this.DeleteTrait.Location = new System.Drawing.Point(225, 52);
            this.DeleteTrait.Name = "Delete";
            this.DeleteTrait.PressedBackColor = System.Drawing.Color.Transparent;
            this.DeleteTrait.PressedBorderColor = System.Drawing.Color.Transparent;
            this.DeleteTrait.PressedForeColor = System.Drawing.Color.Black;
            this.DeleteTrait.Selectable = true;
            this.DeleteTrait.Size = new System.Drawing.Size(50, 50);
            this.DeleteTrait.Text = "Delete";
            this.DeleteTrait.TextAlignment = Resco.Controls.AdvancedList.Alignment.MiddleCenter;
            this.Row2.BackColor = System.Drawing.Color.LightGray;
            this.Row2.CellTemplates.Add(this.textCell18);
            this.Row2.Height = 32;
            this.Row2.Name = "Row2";
            this.textCell18.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleLeft;
            this.textCell18.CellSource.ColumnName = "Name";
            this.textCell18.Location = new System.Drawing.Point(0, 0);
            this.textCell18.Name = "Name";
            this.textCell18.Size = new System.Drawing.Size(-1, 32);
            this.textCell18.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.RowSelected2.CellTemplates.Add(this.textCell19);
            this.RowSelected2.CellTemplates.Add(this.textCell20);
            this.RowSelected2.CellTemplates.Add(this.Edit);
            this.RowSelected2.CellTemplates.Add(this.Delete);
            this.RowSelected2.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.Gold, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.DarkOrange, Resco.Controls.AdvancedList.FillDirection.TopToBottom);
            this.RowSelected2.Height = 101;
            this.RowSelected2.Name = "RowSelected2";
            this.textCell19.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleLeft;
            this.textCell19.CellSource.ColumnName = "Name";
            this.textCell19.Location = new System.Drawing.Point(3, 0);
            this.textCell19.Name = "Name";
            this.textCell19.Size = new System.Drawing.Size(-1, 25);
            this.textCell19.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.textCell20.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleLeft;
            this.textCell20.CellSource.ColumnName = "Description";
            this.textCell20.Location = new System.Drawing.Point(3, 25);
            this.textCell20.Name = "Description";
            this.textCell20.Size = new System.Drawing.Size(-1, 25);
            this.textCell20.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.Edit.BorderColor = System.Drawing.Color.Transparent;
            this.Edit.ForeColor = System.Drawing.Color.Black;
            this.Edit.ImageAlignment = Resco.Controls.AdvancedList.Alignment.TopCenter;
            this.Edit.ImageDefault = ((System.Drawing.Image)(resources.GetObject("Edit.ImageDefault")));
            this.Edit.ImagePressed = ((System.Drawing.Image)(resources.GetObject("Edit.ImagePressed")));
            this.Edit.Location = new System.Drawing.Point(138, 52);
            this.Edit.Name = "Edit";
            this.Edit.PressedBackColor = System.Drawing.Color.Transparent;
            this.Edit.PressedBorderColor = System.Drawing.Color.Transparent;
            this.Edit.PressedForeColor = System.Drawing.Color.Black;
            this.Edit.Selectable = true;
            this.Edit.Size = new System.Drawing.Size(50, 50);
            this.Edit.Text = "Edit";
            this.Edit.TextAlignment = Resco.Controls.AdvancedList.Alignment.MiddleCenter;
            this.Delete.BorderColor = System.Drawing.Color.Transparent;
            this.Delete.ForeColor = System.Drawing.Color.Black;
            this.Delete.ImageAlignment = Resco.Controls.AdvancedList.Alignment.TopCenter;
            this.Delete.ImageDefault = ((System.Drawing.Image)(resources.GetObject("Delete.ImageDefault")));
            this.Delete.ImagePressed = ((System.Drawing.Image)(resources.GetObject("Delete.ImagePressed")));
            this.Delete.Location = new System.Drawing.Point(225, 52);
            this.Delete.Name = "Delete";
            this.Delete.PressedBackColor = System.Drawing.Color.Transparent;
            this.Delete.PressedBorderColor = System.Drawing.Color.Transparent;
            this.Delete.PressedForeColor = System.Drawing.Color.Black;
            this.Delete.Selectable = true;
            this.Delete.Size = new System.Drawing.Size(50, 50);
            this.Delete.Text = "Delete";
            this.Delete.TextAlignment = Resco.Controls.AdvancedList.Alignment.MiddleCenter;
            this.toolbar.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("toolbar.BackgroundImage")));
            this.toolbar.BackgroundImageVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbar.BackgroundImageVGA")));
            this.toolbar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolbar.Items.Add(this.toolbarItem6);
            this.toolbar.Items.Add(newToolbarItem);
            this.toolbar.Items.Add(this.toolbarItem8);
            this.toolbar.ItemsAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
            this.toolbar.Location = new System.Drawing.Point(0, 184);
            this.toolbar.Name = "toolbar";
            this.toolbar.SelectedIndex = -1;
            this.toolbar.Size = new System.Drawing.Size(320, 30);
            this.toolbar.TabIndex = 2;
            this.toolbar.TouchSensitivity = 15;
            this.toolbar.ItemEntered += new System.EventHandler(this._toolbar_ItemEntered);
            this._traitsList.Controls.Add(this.vScrollBar1);
            this._traitsList.DataRows.Clear();
            this._traitsList.Dock = System.Windows.Forms.DockStyle.Fill;
            this._traitsList.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.Gray, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.LightGray, Resco.Controls.AdvancedList.FillDirection.TopToBottom);
            this._traitsList.KeyNavigation = true;
            this._traitsList.Location = new System.Drawing.Point(0, 29);
            this._traitsList.Name = "_traitsList";
            this._traitsList.ScrollBar = this.vScrollBar1;
            this._traitsList.ScrollbarOverlap = false;
            this._traitsList.ScrollbarWidth = 6;
            this._traitsList.SelectedTemplateIndex = 1;
            this._traitsList.Size = new System.Drawing.Size(320, 155);
            this._traitsList.TabIndex = 3;
            this._traitsList.Templates.Add(this.Row);
            this._traitsList.Templates.Add(this.RowSelected);
            this._traitsList.TouchScrolling = true;
            this._traitsList.ButtonClick += new Resco.Controls.AdvancedList.ButtonEventHandler(this._traitsList_ButtonClick);
            this.vScrollBar1.ArrowButtonsLayout = Resco.Controls.ScrollBar.ScrollBarArrowButtonsLayout.None;
            this.vScrollBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.vScrollBar1.ExtensionWidth = 6;
            this.vScrollBar1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vScrollBar1.HighTrack = this.scrollBarTrack1;
            this.vScrollBar1.LargeChange = 1;
            this.vScrollBar1.Location = new System.Drawing.Point(314, 0);
            this.vScrollBar1.LowTrack = this.scrollBarTrack1;
            this.vScrollBar1.Maximum = 0;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(6, 155);
            this.vScrollBar1.TabIndex = 6;
            this.vScrollBar1.Thumb = this.scrollBarThumb1;
            this.scrollBarTrack1.BorderColor = System.Drawing.Color.Silver;
            this.scrollBarTrack1.GradientColor = new Resco.Controls.ScrollBar.GradientColor(System.Drawing.Color.Silver, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Gray, 50, 50, Resco.Controls.ScrollBar.FillDirection.TopToBottom);
            this.scrollBarThumb1.BorderColor = System.Drawing.Color.Silver;
            this.scrollBarThumb1.BorderStyle = Resco.Controls.ScrollBar.ScrollBarBorderStyle.Rounded;
            this.scrollBarThumb1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(159)))), ((int)(((byte)(31)))));
            this.scrollBarThumb1.GradientColor = new Resco.Controls.ScrollBar.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Controls.ScrollBar.FillDirection.TopToBottom);
            this.scrollBarThumb1.GripColor = System.Drawing.Color.Transparent;
            this.scrollBarThumb1.GripStyle = Resco.Controls.ScrollBar.ScrollBarThumb.ScrollBarThumbGripStyle.None;
            this._templatesList.Controls.Add(this.vScrollBar2);
            this._templatesList.DataRows.Clear();
            this._templatesList.Dock = System.Windows.Forms.DockStyle.Fill;
            this._templatesList.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.Gray, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.LightGray, Resco.Controls.AdvancedList.FillDirection.TopToBottom);
            this._templatesList.KeyNavigation = true;
            this._templatesList.Location = new System.Drawing.Point(0, 29);
            this._templatesList.Name = "_templatesList";
            this._templatesList.ScrollBar = this.vScrollBar2;
            this._templatesList.ScrollbarOverlap = false;
            this._templatesList.ScrollbarWidth = 6;
            this._templatesList.SelectedTemplateIndex = 1;
            this._templatesList.Size = new System.Drawing.Size(320, 155);
            this._templatesList.TabIndex = 4;
            this._templatesList.Templates.Add(this.Row2);
            this._templatesList.Templates.Add(this.RowSelected2);
            this._templatesList.TouchScrolling = true;
            this._templatesList.ButtonClick += new Resco.Controls.AdvancedList.ButtonEventHandler(this._templatesList_ButtonClick);
            this.vScrollBar2.ArrowButtonsLayout = Resco.Controls.ScrollBar.ScrollBarArrowButtonsLayout.None;
            this.vScrollBar2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.vScrollBar2.ExtensionWidth = 6;
            this.vScrollBar2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vScrollBar2.HighTrack = this.scrollBarTrack1;
            this.vScrollBar2.LargeChange = 1;
            this.vScrollBar2.Location = new System.Drawing.Point(314, 0);
            this.vScrollBar2.LowTrack = this.scrollBarTrack1;
            this.vScrollBar2.Maximum = 0;
            this.vScrollBar2.Name = "vScrollBar2";
            this.vScrollBar2.Size = new System.Drawing.Size(6, 155);
            this.vScrollBar2.TabIndex = 6;
            this.vScrollBar2.Thumb = this.scrollBarThumb1;
            this.listHeader.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("listHeader.BackgroundImage")));
            this.listHeader.BackgroundImageVGA = ((System.Drawing.Bitmap)(resources.GetObject("listHeader.BackgroundImageVGA")));
            this.listHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.listHeader.Items.Add(this.toolbarItem1);
            this.listHeader.Items.Add(this.toolbarItem2);
            this.listHeader.Items.Add(this.toolbarItem3);
            this.listHeader.Items.Add(this.toolbarItem4);
            this.listHeader.ItemsAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
            this.listHeader.Location = new System.Drawing.Point(0, 0);
            this.listHeader.Name = "listHeader";
            this.listHeader.SelectedIndex = -1;
            this.listHeader.Size = new System.Drawing.Size(320, 29);
            this.listHeader.TabIndex = 5;
            this.listHeader.TouchSensitivity = 15;
            this.listHeader.ItemEntered += new System.EventHandler(this._topToolbar_ItemEntered);
            this.toolbarItem6.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem6.CustomSize = new System.Drawing.Size(140, 29);
            this.toolbarItem6.FocusedColor = System.Drawing.Color.White;
            this.toolbarItem6.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.toolbarItem6.ForeColor = System.Drawing.Color.White;
            this.toolbarItem6.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem6.ImageDefault")));
            this.toolbarItem6.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem6.ImageDefaultVGA")));
            this.toolbarItem6.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem6.ImagePressed")));
            this.toolbarItem6.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem6.ImagePressedVGA")));
            this.toolbarItem6.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Horizontal;
            this.toolbarItem6.Name = "toolbarItem6";
            this.toolbarItem6.Text = "View Templates";
            this.toolbarItem6.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.NonToggled;
            newToolbarItem.BackColor = System.Drawing.Color.Transparent;
            newToolbarItem.CustomSize = new System.Drawing.Size(50, 29);
            newToolbarItem.FocusedColor = System.Drawing.Color.Transparent;
            newToolbarItem.ForeColor = System.Drawing.Color.Transparent;
            newToolbarItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Default;
            newToolbarItem.Name = "toolbarItem7";
            newToolbarItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Simple;
            this.toolbarItem8.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem8.CustomSize = new System.Drawing.Size(30, 29);
            this.toolbarItem8.FocusedColor = System.Drawing.Color.White;
            this.toolbarItem8.ForeColor = System.Drawing.Color.White;
            this.toolbarItem8.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem8.ImageDefault")));
            this.toolbarItem8.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem8.ImageDefaultVGA")));
            this.toolbarItem8.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem8.ImagePressed")));
            this.toolbarItem8.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem8.ImagePressedVGA")));
            this.toolbarItem8.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Horizontal;
            this.toolbarItem8.Name = "toolbarItem8";
            this.toolbarItem8.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.NonToggled;
            this.toolbarItem1.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem1.CustomSize = new System.Drawing.Size(30, 29);
            this.toolbarItem1.FocusedColor = System.Drawing.Color.White;
            this.toolbarItem1.ForeColor = System.Drawing.Color.White;
            this.toolbarItem1.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImageDefault")));
            this.toolbarItem1.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImageDefaultVGA")));
            this.toolbarItem1.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImagePressed")));
            this.toolbarItem1.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImagePressedVGA")));
            this.toolbarItem1.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Horizontal;
            this.toolbarItem1.Name = "toolbarItem1";
            this.toolbarItem1.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.NonToggled;
            this.toolbarItem2.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem2.CustomSize = new System.Drawing.Size(90, 29);
            this.toolbarItem2.FocusedColor = System.Drawing.Color.Transparent;
            this.toolbarItem2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.toolbarItem2.ForeColor = System.Drawing.Color.White;
            this.toolbarItem2.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Default;
            this.toolbarItem2.Name = "toolbarItem2";
            this.toolbarItem2.Text = "A-Z";
            this.toolbarItem2.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleLeft;
            this.toolbarItem2.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Simple;
            this.toolbarItem3.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem3.CustomSize = new System.Drawing.Size(130, 29);
            this.toolbarItem3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.toolbarItem3.ForeColor = System.Drawing.Color.White;
            this.toolbarItem3.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Default;
            this.toolbarItem3.Name = "toolbarItem3";
            this.toolbarItem3.Text = "Traits";
            this.toolbarItem3.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleLeft;
            this.toolbarItem3.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Simple;
            this.toolbarItem4.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem4.CustomSize = new System.Drawing.Size(30, 29);
            this.toolbarItem4.FocusedColor = System.Drawing.Color.White;
            this.toolbarItem4.ForeColor = System.Drawing.Color.White;
            this.toolbarItem4.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem4.ImageDefault")));
            this.toolbarItem4.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem4.ImageDefaultVGA")));
            this.toolbarItem4.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem4.ImagePressed")));
            this.toolbarItem4.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem4.ImagePressedVGA")));
            this.toolbarItem4.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Horizontal;
            this.toolbarItem4.Name = "toolbarItem4";
            this.toolbarItem4.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.NonToggled;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(320, 214);
            this.ControlBox = false;
            this.Controls.Add(this._templatesList);
            this.Controls.Add(this._traitsList);
            this.Controls.Add(this.listHeader);
            this.Controls.Add(this.toolbar);
            this.Name = "TraitsAndTemplatesScreen";
            this.Text = "FRS Mobile";
            this.Resize += new System.EventHandler(this.TraitsAndTemplatesScreen_Resize);
            this._traitsList.ResumeLayout(false);
            this._templatesList.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
