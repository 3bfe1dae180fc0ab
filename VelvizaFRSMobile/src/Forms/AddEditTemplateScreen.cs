/*
 * Runs a three-page wizard form for creating or editing a trait template: page 0 edits the
 * template's name and description in a DetailView, page 1 lists every trait so the user can tick
 * traits into the template, and page 2 lists only the chosen traits so the user can reorder them
 * before saving. All template state lives in one AddEditTemplateData object. The form rebinds one
 * shared AdvancedList to its AllTraits or TemplateTraits list on each page change, and the list's
 * ValidateData handler picks each row's look from the current page. Every page change passes
 * through PageChanging, which blocks the move while the name is empty. Bottom toolbar buttons are
 * shown or hidden per page by resizing the spacer items next to them. Layout templates are
 * reloaded from files when the screen orientation changes, and the shared soft keyboard is
 * attached to the DetailView only while it is in use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Velviza.FRS.Base;
using Velviza.FRS.Base.CollectData;
using Velviza.FRS.Base.GuiLogic;
using Velviza.FRS.Logger;
using Velviza.Frs.Database.Data;

namespace Velviza.FRS.Mobile.Forms {
    /// <summary>
    /// Form hosting the template wizard. It closes with DialogResult.OK after a successful save and
    /// with DialogResult.Cancel from the cancel button; the page 0 close path calls Close without
    /// setting a result.
    /// </summary>
    public class AddEditTemplateScreen : Form {
        #region Members
        /// <summary>
        /// Holds the template being edited, the full trait list and the template's own ordered
        /// trait list. Every page reads and writes through it, and both closing paths that discard
        /// changes call its Reset.
        /// </summary>
        private readonly AddEditTemplateData _addEditTemplateData;
        /// <summary>
        /// Orientation the layout templates were last loaded for; Resize compares against it so
        /// layouts reload only when the orientation actually differs.
        /// </summary>
        private ScreenOrientation _currentScreenOrientation;
        /// <summary>
        /// Name returned by the add-trait dialog; AddNewTrait uses it to find and select the new
        /// row after the list is rebuilt.
        /// </summary>
        private string _newTraitName;
        /// <summary>
        /// True on the selection page and false on the sort page. AdvancedList_ValidateData reads
        /// it to choose row templates and to decide whether to skip traits that are not in the
        /// template.
        /// </summary>
        private bool _showAllTraits;
        /// <summary>
        /// Stays false until the first Resize pass has run. That pass loads layouts without
        /// touching the template data, which the constructor has not created yet at that point.
        /// </summary>
        private bool _uiLoaded;

        /// <summary>
        /// Set to true whenever a trait is added to or removed from the template, and cleared again
        /// by LoadAllTraits.
        /// </summary>
        public bool SelectionChanged;
        /// <summary>
        /// Null whenever the keyboard is detached. ShowKeyboard fetches the shared instance, and
        /// HideKeyboard releases it again.
        /// </summary>
        private Keyboard.SoftKeyboard _softKeyboard;
        #endregion

        #region Designer Members
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Bottom toolbar whose buttons sit at even indexes and spacers at odd ones: 0 previous
        /// (closes the form on page 0), 2 next, 4 save, 6 keyboard, 8 cancel. ToolbarItemEntered
        /// and the show and hide helpers rely on these positions.
        /// </summary>
        private Resco.Controls.CommonControls.ToolbarControl toolbar;
        /// <summary>
        /// Holds the name and description items followed by three page breaks; the code switches on
        /// page indexes 0, 1 and 2.
        /// </summary>
        private Resco.Controls.DetailView.DetailView detailView;
        /// <summary>
        /// One list control reused on pages 1 and 2. Its Templates collection is filled in the same
        /// order as AdvListTemplates, so casting an enum value to int gives the matching row
        /// template index.
        /// </summary>
        private Resco.Controls.AdvancedList.AdvancedList _advancedList;
        private Resco.Controls.DetailView.ItemTextBox _txtTemplateName;
        private Resco.Controls.DetailView.ItemTextBox _txtDescription;
        private Resco.Controls.DetailView.ItemPageBreak TemplateName;
        private Resco.Controls.DetailView.ItemPageBreak Traits;
        private Resco.Controls.DetailView.ItemPageBreak Sort;
        private Resco.Controls.CommonControls.ToolbarControl topToolBar;
        private Resco.Controls.CommonControls.ToolbarItem Title;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem1;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem2;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem3;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem4;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem5;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem6;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem7;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem8;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem9;
        private Resco.Controls.ScrollBar.ScrollBarTrack scrollBarTrack1;
        private Resco.Controls.ScrollBar.ScrollBarThumb scrollBarThumb1;
        private Resco.Controls.ScrollBar.VScrollBar vScrollBar1;
        private Resco.Controls.AdvancedList.RowTemplate HeaderRow;
        private Resco.Controls.AdvancedList.TextCell textCell1;
        private Resco.Controls.AdvancedList.ButtonCell buttonCell1;
        private Resco.Controls.AdvancedList.TextCell textCell2;
        private Resco.Controls.AdvancedList.ButtonCell buttonCell2;
        private Resco.Controls.AdvancedList.RowTemplate HeaderRowNoAdd;
        private Resco.Controls.AdvancedList.TextCell textCell3;
        private Resco.Controls.AdvancedList.RowTemplate selectedCollapsed;
        private Resco.Controls.AdvancedList.ButtonCell buttonCell3;
        private Resco.Controls.AdvancedList.TextCell textCell4;
        private Resco.Controls.AdvancedList.TextCell textCell5;
        private Resco.Controls.AdvancedList.TextCell textCell6;
        private Resco.Controls.AdvancedList.RowTemplate collapsed;
        private Resco.Controls.AdvancedList.ButtonCell buttonCell4;
        private Resco.Controls.AdvancedList.TextCell textCell7;
        private Resco.Controls.AdvancedList.TextCell textCell8;
        private Resco.Controls.AdvancedList.TextCell textCell9;
        private Resco.Controls.AdvancedList.RowTemplate ActiveSelectedCollaped;
        private Resco.Controls.AdvancedList.ButtonCell buttonCell5;
        private Resco.Controls.AdvancedList.TextCell textCell10;
        private Resco.Controls.AdvancedList.TextCell textCell11;
        private Resco.Controls.AdvancedList.TextCell textCell12;
        private Resco.Controls.AdvancedList.RowTemplate ActiveCollapsed;
        private Resco.Controls.AdvancedList.ButtonCell buttonCell6;
        private Resco.Controls.AdvancedList.TextCell textCell13;
        private Resco.Controls.AdvancedList.TextCell textCell14;
        private Resco.Controls.AdvancedList.TextCell textCell15;
        private Resco.Controls.AdvancedList.RowTemplate sortOrderActive;
        private Resco.Controls.AdvancedList.TextCell textCell16;
        private Resco.Controls.AdvancedList.ButtonCell buttonCell7;
        private Resco.Controls.AdvancedList.ButtonCell buttonCell8;
        private Resco.Controls.AdvancedList.RowTemplate sortOrder;
        private Resco.Controls.AdvancedList.TextCell textCell17;
        private Resco.Controls.AdvancedList.ButtonCell buttonCell9;
        private Resco.Controls.AdvancedList.ButtonCell buttonCell10;
        private Resco.Controls.AdvancedList.RowTemplate sortOrderActiveTop;
        private Resco.Controls.AdvancedList.TextCell textCell18;
        private Resco.Controls.AdvancedList.ButtonCell buttonCell11;
        private Resco.Controls.AdvancedList.RowTemplate sortOrderTop;
        private Resco.Controls.AdvancedList.TextCell textCell19;
        private Resco.Controls.AdvancedList.ButtonCell buttonCell12;
        private Resco.Controls.AdvancedList.RowTemplate sortOrderBottomActive;
        private Resco.Controls.AdvancedList.TextCell textCell20;
        private Resco.Controls.AdvancedList.ButtonCell buttonCell13;
        private Resco.Controls.AdvancedList.RowTemplate sortOrderBottom;
        private Resco.Controls.AdvancedList.TextCell textCell21;
        private Resco.Controls.AdvancedList.ButtonCell buttonCell14;
        #endregion

        /// <summary>
        /// Creates an Instance of the AddEditTemplateScreen that is used for editing a template.
        /// </summary>
        /// <param name="masterTemplate">The template is to be edited.</param>
        public AddEditTemplateScreen(MasterTemplates masterTemplate) {
            // Must run first, because every later step uses the controls it creates.
            InitializeComponent();
            // The items set and hidden below are the layout templates', so they are loaded first.
            AddEditTemplateScreen_Resize(this, EventArgs.Empty);
            // A null template starts a new, empty template; any other value is loaded for editing.
            _addEditTemplateData = masterTemplate != null ? new AddEditTemplateData(masterTemplate) : new AddEditTemplateData();
            _showAllTraits = true;
            // Binding the current template lets the name and description items read and write its
            // Name and Description members through their DataMember settings.
            detailView.DataSource = _addEditTemplateData.CurrentTemplate;
            detailView.Items[0].SetFocus();
            // The list is filled now while it is still hidden, so page 1 is ready when shown.
            // _showAllTraits is set just above, so ValidateData styles each row for selection.
            LoadAllTraits();
            // Page 0 shows neither previous nor save; MoveNextPage reveals them when the user
            // advances.
            HideToolbarPreviousButton();
            HideToolbarSaveButton();
            // Header text for page 1 is set ahead of time, because the list only becomes visible
            // from page 1 on.
            LoadHeaderBarText(1);
            // Attached after the initial SetFocus call, so that call reaches neither focus
            // handler.
            detailView.ItemGotFocus += DetailViewItemGotFocus;
            detailView.ItemLostFocus += DetailViewItemLostFocus;
        }

        #region DetailView Event Handlers
        /// <summary>
        /// Handles the event when a detailview item get focus. This method will associate the softkeyboard
        /// when an item gains focus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DetailViewItemGotFocus(object sender, Resco.Controls.DetailView.ItemEventArgs e) {
            // Only when the keyboard is already open on page 0 is it retargeted to the newly
            // focused item's control and label; this handler never opens the keyboard itself.
            if ((_softKeyboard != null) && (_softKeyboard.KeyboardShowing) && (detailView.CurrentPageIndex == 0)) {
                 _softKeyboard.ShowKeyboard(detailView.SelectedItem.Control, detailView.SelectedItem.Label);
            }
        }
        /// <summary>
        /// Handles the event when a detailview item loses focus. This method will hide the keyboard when entering
        /// the last editable item.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DetailViewItemLostFocus(object sender, Resco.Controls.DetailView.ItemEventArgs e) {

            // Index of the last item on the current page. For example, a page starting at item 0
            // with 2 items gives 0 + (2 - 1) = 1.
            int lastEditableItemIndex = detailView.CurrentPage.FirstIndex + (detailView.CurrentPage.Count - 1);
            // Leaving that last item while the keyboard is showing hides the keyboard but keeps it
            // attached to the DetailView.
            if ((e.Index == lastEditableItemIndex) && (_softKeyboard != null) && (_softKeyboard.KeyboardShowing)) {
                _softKeyboard.HideKeyboard();
            }
        } 
        #endregion  

        #region Keyboard Methods
        /// <summary>
        /// This method will subscribe the soft keyboard to the datails view and instantiate the instance of the soft keyboard.
        /// </summary>
        private void SubscribeKeyboard() {
            // Instance is shared; its panel is added to the DetailView's controls so the keyboard
            // draws inside this form.
            _softKeyboard = Keyboard.SoftKeyboard.Instance;
            detailView.Controls.Add(_softKeyboard.KeyboardPanel);
        }
        /// <summary>
        /// This method will unsubscribe the soft keyboard from the details view and destroy the instance.
        /// </summary>
        private void UnsubscribeKeyboard() {
            // The null check makes repeated calls harmless, since HideKeyboard and several toolbar
            // cases all end up here.
            if (_softKeyboard != null) {
                _softKeyboard.HideKeyboard();
                detailView.Controls.Remove(_softKeyboard.KeyboardPanel);
                // Clearing the field marks the keyboard as detached, and ShowKeyboard
                // re-subscribes when it sees null.
                _softKeyboard = null;
            }
        }
        #endregion

        /// <summary>
        /// Gets the new template name.
        /// </summary>
        public string NewTemplateName {
            get {
                // Returns the Name held on the bound template object, so it reflects whatever the
                // DetailView has written back to it.
                return _addEditTemplateData.CurrentTemplate.Name;
            }
        }

        /// <summary>
        /// Loads the form's text labels.
        /// </summary>
        private void LoadLabels() {
            // Items[4] is the save button. It gets its text here, after Resize has loaded the
            // layout templates onto the toolbar.
            toolbar.Items[4].Text = FrsMobile.GetResourceString("SaveLabel");
            topToolBar.Items[0].Text = FrsMobile.GetResourceString("TemplateLabel");
            // Items are looked up by name here, so these strings must match the Name values set in
            // InitializeComponent.
            detailView.Items["_txtTemplateName"].Label = FrsMobile.GetResourceString("NameLabel") + ":";
            detailView.Items["_txtDescription"].Label = FrsMobile.GetResourceString("DescriptionLabel") + ":";
        }

        /// <summary>
        /// Load the header bar text based on the index of which page has been 
        /// moved to.
        /// </summary>
        /// <param name="pageIndex">Index of the page just moved to.</param>
        private void LoadHeaderBarText(int pageIndex) {
            // Only pages 1 and 2 have list header text; any other index leaves the header as it
            // was.
            switch (pageIndex) {
                case 1:
                    _advancedList.HeaderRow.SetData(new[] { FrsMobile.GetResourceString("SelectTraits") });
                    break;
                case 2:
                    _advancedList.HeaderRow.SetData(new[] { FrsMobile.GetResourceString("OrderTraits") });
                    break;
            }
        }

        /// <summary>
        /// Loads the all traits list.
        /// </summary>
        private void LoadAllTraits() {
            // Rebinding the full list starts a fresh selection state, so the change flag is
            // cleared.
            if (SelectionChanged) {
                SelectionChanged = false;
            }
            // Rows are cleared before rebinding so that ValidateData runs again for every trait
            // and re-picks its row template.
            _advancedList.DataRows.Clear();
            _advancedList.DataSource = _addEditTemplateData.AllTraits;
        }

        /// <summary>
        /// Hides the toolbar next button.
        /// </summary>
        private void HideToolbarNextButton() {
            // Guarding on visibility keeps the width change from being applied twice. Otherwise
            // each extra call would widen the spacer again.
            if (toolbar.Items[2].Visible) {
                // Layout is suspended so the resize and the visibility change take effect in one
                // pass.
                toolbar.SuspendLayout();
                // The spacer at index 1 grows by the hidden button's image width, so the remaining
                // right-aligned items keep their places. For example, a 10-pixel spacer next to a
                // 30-pixel image becomes 40 pixels wide.
                toolbar.Items[1].CustomSize = new Size(toolbar.Items[1].CustomSize.Width + toolbar.Items[2].ImageDefault.Size.Width, toolbar.Height);
                toolbar.Items[2].Visible = false;
                toolbar.ResumeLayout();
            }
        }

        /// <summary>
        /// Hides the toolbar previous button.
        /// </summary>
        private void HideToolbarPreviousButton() {
            // Uses the same pattern as HideToolbarNextButton: the previous button at index 0 is
            // hidden, and its image width is added to the spacer at index 1.
            if (toolbar.Items[0].Visible) {
                toolbar.SuspendLayout();
                toolbar.Items[1].CustomSize = new Size(toolbar.Items[1].CustomSize.Width + toolbar.Items[0].ImageDefault.Size.Width, toolbar.Height);
                toolbar.Items[0].Visible = false;
                toolbar.ResumeLayout();
            }
        }

        /// <summary>
        /// Hides the toolbar save button.
        /// </summary>
        private void HideToolbarSaveButton() {
            // The save button at index 4 hands its image width to the spacer at index 3.
            if (toolbar.Items[4].Visible) {
                toolbar.SuspendLayout();
                toolbar.Items[3].CustomSize = new Size(toolbar.Items[3].CustomSize.Width + toolbar.Items[4].ImageDefault.Size.Width, toolbar.Height);
                toolbar.Items[4].Visible = false;
                toolbar.ResumeLayout();
            }
        }

        /// <summary>
        /// Shows the toolbar next button.
        /// </summary>
        private void ShowToolbarNextButton() {
            // Reverses HideToolbarNextButton by shrinking the spacer by the same image width, for
            // example from 40 back to 10. The visibility guards keep each hide paired with exactly
            // one show.
            if (!toolbar.Items[2].Visible) {
                toolbar.SuspendLayout();
                toolbar.Items[1].CustomSize = new Size(toolbar.Items[1].CustomSize.Width - toolbar.Items[2].ImageDefault.Size.Width, toolbar.Height);
                toolbar.Items[2].Visible = true;
                toolbar.ResumeLayout();
            }
        }

        /// <summary>
        /// Shows the toolbar previous button.
        /// </summary>
        private void ShowToolbarPreviousButton() {
            // Reverses HideToolbarPreviousButton, shrinking the spacer at index 1 by the previous
            // button's image width.
            if (!toolbar.Items[0].Visible) {
                toolbar.SuspendLayout();
                toolbar.Items[1].CustomSize = new Size(toolbar.Items[1].CustomSize.Width - toolbar.Items[0].ImageDefault.Size.Width, toolbar.Height);
                toolbar.Items[0].Visible = true;
                toolbar.ResumeLayout();
            }
        }

        /// <summary>
        /// Shows the toolbar save icon.
        /// </summary>
        private void ShowToolbarSaveIcon() {
            // Reverses HideToolbarSaveButton, shrinking the spacer at index 3 by the save image
            // width.
            if (!toolbar.Items[4].Visible) {
                toolbar.SuspendLayout();
                toolbar.Items[3].CustomSize = new Size(toolbar.Items[3].CustomSize.Width - toolbar.Items[4].ImageDefault.Size.Width, toolbar.Height);
                toolbar.Items[4].Visible = true;
                toolbar.ResumeLayout();
            }
        }

        /// <summary>
        /// Hides the header add button.
        /// </summary>
        private void HideHeaderAddButton() {
            // Switches the header to the template that has only a text cell, dropping the sort and
            // add buttons used on page 1.
            _advancedList.HeaderRow.TemplateIndex = (int) AdvListTemplates.HeaderNoAdd;
        }

        /// <summary>
        /// Shows the header add button.
        /// </summary>
        private void ShowHeaderAddButton() {
            // Restores the full header template, whose cells are the header text, the sort button,
            // the current sort text and the add button.
            _advancedList.HeaderRow.TemplateIndex = (int) AdvListTemplates.HeaderRow;
        }

        /// <summary>
        /// The toolbar item_ entered.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void ToolbarItemEntered(object sender, EventArgs e) {
            // Even indexes are buttons and odd ones are spacers, so only these five cases act on a
            // press.
            switch (toolbar.SelectedIndex) {
                case 0: //close
                    HideKeyboard();
                    // On page 0 this button discards all changes and closes the form without
                    // setting DialogResult. On later pages it steps back one page, which still
                    // passes through PageChanging.
                    if (detailView.CurrentPageIndex == 0) {
                        UnsubscribeKeyboard();
                        _addEditTemplateData.Reset();
                        Close();
                    }
                    else {
                        detailView.PreviousPage();
                    }
                    break;
                case 2: //next
                    // The keyboard is detached before moving on, so it is not left over the list
                    // page.
                    HideKeyboard();
                    detailView.NextPage();
                    break;
                case 4: //save
                    // The keyboard is detached before saving. If the save fails, the form stays
                    // open with the keyboard closed.
                    UnsubscribeKeyboard();
                    SaveAndClose();
                    break;
                case 6: //keyboard
                    HandleKeyboard();
                    break;
                case 8: //cancel
                    // DialogResult is set before Close so that the caller sees Cancel.
                    DialogResult = DialogResult.Cancel;
                    UnsubscribeKeyboard();
                    _addEditTemplateData.Reset();
                    Close();
                    break;
            }
        }
        /// <summary>
        /// This methods will handle whether to show or hide the keyboard based on toolbar button click.
        /// </summary>
        private void HandleKeyboard() {
            // Acts as a toggle: an attached, visible keyboard is hidden, and in every other state
            // the code tries to show it.
            if ((_softKeyboard != null) && (_softKeyboard.KeyboardShowing)) {
                HideKeyboard();
            }
            else {
                ShowKeyboard();
            }
        }
        /// <summary>
        /// This method handles the showing of the soft keyboard.
        /// </summary>
        private void ShowKeyboard() {
            // After HideKeyboard the field is null, so each show first re-attaches the shared
            // instance.
            if (_softKeyboard == null) {
                SubscribeKeyboard();
            }
            // The keyboard is only shown for the text items on page 0. On the list pages it is
            // attached but stays hidden.
            if ((_softKeyboard != null) && (detailView.CurrentPageIndex == 0) && (detailView.SelectedItem != null)) {
                _softKeyboard.ShowKeyboard(detailView.SelectedItem.Control, detailView.SelectedItem.Label);
            }
        }
        /// <summary>
        /// This method handles the hiding of the soft keyboard.
        /// </summary>
        private void HideKeyboard() {
            if (_softKeyboard != null) {
                // Hiding also detaches, so the panel is removed from the DetailView until the next
                // show.
                _softKeyboard.HideKeyboard();
                UnsubscribeKeyboard();
            }
        }

        #region DetailView Event Handlers
        /// <summary>
        /// Handles the item changed event for the detail view.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void detailView1_ItemChanged(object sender, Resco.Controls.DetailView.ItemEventArgs e) {
            // Only the Name item is checked when an item changes; Description has no check.
            switch (e.item.DataMember) {
                case "Name":
                    //validate the template name
                    if (!ValidateTemplateName()) {
                        //set focus to that control to give the end user a visual cue
                        detailView.Items[0].SetFocus();
                    }
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Validate the template name.
        /// </summary>
        /// <returns>
        /// True if the name is populated, false otherwise.
        /// </returns>
        private bool ValidateTemplateName() {
            // Items[0] is the template name text box, the first item added in InitializeComponent.
            // Null and empty text both fail, while whitespace passes.
            if (string.IsNullOrEmpty(detailView.Items[0].Text)) {
                // A failure marks the field red, stores the message on the item and also shows it
                // in a message box, each time the check runs.
                detailView.Items[0].ErrorBackground = Resco.Controls.DetailView.ErrorBackground.Red;
                string rsc = FrsMobile.GetResourceString("NameNotEmpty");
                detailView.Items[0].ErrorMessage = rsc;
                MessageBox.Show(rsc);
                return false;
            }
            // Success clears any earlier error marking on the name field.
            detailView.Items[0].ErrorBackground = Resco.Controls.DetailView.ErrorBackground.None;
            detailView.Items[0].ErrorMessage = string.Empty;
            return true;
        }

        /// <summary>
        /// Saves the and close.
        /// </summary>
        private void SaveAndClose() {
            // The form closes with OK only when Save returns true. On any failure it stays open so
            // the user can correct the input.
            if (Save()) {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Validates that the form is properly filled out and ready to save.  If it is, it will save
        /// the template.
        /// </summary>
        /// <returns>True if successfully saved, false otherwise.</returns>
        private bool Save() {
            // A template with no traits is refused before anything is written.
            if(_addEditTemplateData.TemplateTraits.Count < 1) {
                MessageBox.Show(FrsMobile.GetResourceString("NoTraitsSelectedForTemplateMessage"));
                return false;
            }
            try {
                _addEditTemplateData.SaveCurrentTemplate();
            }
            catch(Frs.Database.Exceptions.DuplicateRecordException) {
                // A duplicate name sends the user back to page 0 with the name field marked, so
                // they can rename it and save again.
                detailView.Items["_txtTemplateName"].ErrorBackground = Resco.Controls.DetailView.ErrorBackground.Red;
                string duplicateTemplateMessage = FrsMobile.GetResourceString("DuplicateTemplateExists");
                detailView.Items["_txtTemplateName"].ErrorMessage = duplicateTemplateMessage;
                detailView.CurrentPage = detailView.Pages[0];
                MessageBox.Show(duplicateTemplateMessage);
                return false;
            }
            catch(Exception ex) {
                // Any other failure is logged with its message and stack trace, shown to the user,
                // and reported as not saved.
                ErrorLogger.WriteErrorToLog("Unable to save template.");
                ErrorLogger.WriteErrorToLog("GeneralException", ex.Message, ex.StackTrace);
                string errorMessage = string.Format("An error occured saving tempalte.{0}", ex.Message);
                MessageBox.Show(errorMessage);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Moves the next page.
        /// </summary>
        /// <param name="newPageIndex">New index of the page.</param>
        private void MoveNextPage(int newPageIndex) {
            // PageChanging calls this with the target index for every page change, including moves
            // back. Each case therefore sets the full toolbar, header and list state for its page.
            switch (newPageIndex) {
                case 0: //name
                    HideToolbarPreviousButton();
                    ShowToolbarNextButton();
                    HideToolbarSaveButton();
                    topToolBar.Visible = true;
                    _advancedList.Visible = false;
                    break;
                case 1: //traits
                    // Page 1 hides the top title bar and shows the list with the sort-and-add
                    // header and the full trait list.
                    topToolBar.Visible = false;
                    ShowToolbarPreviousButton();
                    _advancedList.Visible = true;
                    ShowToolbarNextButton();
                    HideToolbarSaveButton();
                    // Set before rebinding so that ValidateData applies the selection templates to
                    // each row.
                    _showAllTraits = true;
                    ShowHeaderAddButton();
                    LoadHeaderBarText(newPageIndex);
                    _advancedList.DataRows.Clear();
                    _advancedList.DataSource = _addEditTemplateData.AllTraits;
                    break;
                case 2: //sort
                    topToolBar.Visible = false;
                    _advancedList.Visible = true;
                    // Cleared before rebinding so that ValidateData applies the sort templates and
                    // skips traits outside the template.
                    _showAllTraits = false;
                    HideToolbarNextButton();
                    ShowToolbarSaveIcon();
                    ShowToolbarPreviousButton();
                    HideHeaderAddButton();
                    LoadHeaderBarText(newPageIndex);
                    // Default highlight template for a selected row on the sort page.
                    _advancedList.SelectedTemplateIndex = (int) AdvListTemplates.SortOrderActive;
                    _advancedList.DataRows.Clear();
                    // The sort page binds only the template's traits, in their current order.
                    _advancedList.DataSource = _addEditTemplateData.TemplateTraits;
                    break;
            }
        }

        /// <summary>
        /// Moves the previous page.
        /// </summary>
        /// <param name="newPageIndex">New index of the page.</param>
        private void MovePreviousPage(int newPageIndex) {
            // Restores page 0 or page 1 state for a backward move; any other index changes
            // nothing.
            switch (newPageIndex) {
                case 0: //name
                    HideToolbarPreviousButton();
                    topToolBar.Visible = true;
                    _advancedList.Visible = false;
                    break;
                case 1: //traits
                    // Page 1 returns to the full trait list with selection styling, the add header
                    // and the next button, and without save.
                    _showAllTraits = true;
                    HideToolbarSaveButton();
                    ShowHeaderAddButton();
                    LoadHeaderBarText(newPageIndex);
                    ShowToolbarNextButton();
                    _advancedList.DataRows.Clear();
                    _advancedList.DataSource = _addEditTemplateData.AllTraits;
                    break;
            }
        }

        /// <summary>
        /// Handles the page changing event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void detailView1_PageChanging(object sender, Resco.Controls.DetailView.PageChangeEventArgs e) {
            // Every page change, forward or back, needs a non-empty name. Passing the check clears
            // the red marking and applies the target page's state before the DetailView switches.
            if (ValidateTemplateName()) {
                detailView.Items[0].ErrorBackground = Resco.Controls.DetailView.ErrorBackground.None;
                MoveNextPage(e.NewPageIndex);
            }
            else {
                // Cancelling keeps the current page and returns focus to the name field.
                detailView.Items[0].SetFocus();
                e.Cancel = true;
            }
        }


        /// <summary>
        /// Handles the page changed event of the details view.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void detailView1_PageChanged(object sender, EventArgs e) {
            // Focus follows the visible control, so key navigation works on the list for pages 1
            // and 2 and on the fields for page 0.
            if (detailView.CurrentPageIndex > 0) {
                _advancedList.Focus();
            }
            else {
                detailView.Focus();
            }
        }

        /// <summary>
        /// OnValidateData event of the AdvancedList that handles the initialization
        /// of the advanced list control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AdvancedList_ValidateData(object sender, Resco.Controls.AdvancedList.ValidateDataArgs e) {
            try {
                // On the selection page every trait is kept and styled by whether it is already in
                // the template.
                if (_showAllTraits) {
                    // The InTemplate column is read as a bool. A trait already in the template
                    // gets the selected pair of row templates.
                    if((bool)e.DataRow["InTemplate"]) {    //active
                        e.DataRow.TemplateIndex = (int) AdvListTemplates.SelectedCollapsed;
                        e.DataRow.SelectedTemplateIndex = (int) AdvListTemplates.ActiveSelectedCollapsed;
                    }
                    else {
                        e.DataRow.TemplateIndex = (int) AdvListTemplates.Collapsed;
                        e.DataRow.SelectedTemplateIndex = (int) AdvListTemplates.ActiveCollapsed;
                    }
                }
                else {
                    // On the sort page only traits in the template are kept; every other row is
                    // skipped.
                    if((bool)e.DataRow["InTemplate"]) {    //active
                        // Rows get positional templates as they are inserted. For three traits:
                        // insert 0 gets the top template; insert 1 gets the bottom template and
                        // leaves row 0 as top, because index 0 is not above 0; insert 2 gets the
                        // bottom template and turns row 1 into a middle row. A single trait stays
                        // top only.
                        switch(e.InsertIndex) {
                            case 0:
                                e.DataRow.TemplateIndex = (int) AdvListTemplates.SortOrderTop;
                                e.DataRow.SelectedTemplateIndex = (int) AdvListTemplates.SortOrderTopActive;
                                break;
                            default:
                                // The row inserted just before this one was the bottom row until
                                // now. It becomes a middle row with both move buttons.
                                int index = e.InsertIndex - 1;
                                if (index > 0) {
                                    _advancedList.DataRows[index].TemplateIndex = (int) AdvListTemplates.SortOrder;
                                    _advancedList.DataRows[index].SelectedTemplateIndex = (int) AdvListTemplates.SortOrderActive;
                                }

                                e.DataRow.TemplateIndex = (int) AdvListTemplates.SortOrderBottom;
                                e.DataRow.SelectedTemplateIndex = (int) AdvListTemplates.SortOrderBottomActive;
                                break;
                        }
                    }
                    else {
                        e.Skip = true;
                    }
                }
            }
            catch(ArgumentOutOfRangeException) {
                e.Skip = true;
            }
        }


        /// <summary>
        /// Handles the row select event for the AdvancedList.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AdvancedList_RowSelect(object sender, Resco.Controls.AdvancedList.RowEventArgs e) {
            // When a row is selected, its highlighted template is set from its current template
            // and also made the list's default. Rows using top or bottom sort templates keep the
            // highlighted templates ValidateData gave them.
            if (e.DataRow.TemplateIndex == (int) AdvListTemplates.SelectedCollapsed) {
                e.DataRow.SelectedTemplateIndex = (int)AdvListTemplates.ActiveSelectedCollapsed;
                _advancedList.SelectedTemplateIndex = (int)AdvListTemplates.ActiveSelectedCollapsed;
            }
            else if(e.DataRow.TemplateIndex == (int) AdvListTemplates.Collapsed) {
                e.DataRow.SelectedTemplateIndex = (int)AdvListTemplates.ActiveCollapsed;
                _advancedList.SelectedTemplateIndex = (int)AdvListTemplates.ActiveCollapsed;
            }
            else if (e.DataRow.TemplateIndex == (int) AdvListTemplates.SortOrder) {
                e.DataRow.SelectedTemplateIndex = (int)AdvListTemplates.SortOrderActive;
                _advancedList.SelectedTemplateIndex = (int)AdvListTemplates.SortOrderActive;
            }
        }

        /// <summary>
        /// Determines which template should be used to add traits.
        /// </summary>
        /// <param name="currentTemplateIndex"></param>
        /// <returns></returns>
        private static int SwitchTemplate(int currentTemplateIndex) {
            //default to Collapsed
            int newTemplateId = (int) AdvListTemplates.Collapsed;

            //swap each template with its counterpart.
            if (currentTemplateIndex == (int) AdvListTemplates.Collapsed) {
                // Each pair swaps both ways. For example, Collapsed (3) becomes SelectedCollapsed
                // (2) and then back to 3, so two calls return the starting template.
                newTemplateId = (int)AdvListTemplates.SelectedCollapsed;
            }
            else if (currentTemplateIndex == (int) AdvListTemplates.SelectedCollapsed) {
                newTemplateId = (int)AdvListTemplates.Collapsed;
            }
            else if (currentTemplateIndex == (int) AdvListTemplates.SortOrder) {
                newTemplateId = (int)AdvListTemplates.SortOrderActive;
            }
            else if (currentTemplateIndex == (int) AdvListTemplates.SortOrderActive) {
                newTemplateId = (int)AdvListTemplates.SortOrder;
            }
            else if (currentTemplateIndex == (int) AdvListTemplates.ActiveCollapsed) {
                newTemplateId = (int)AdvListTemplates.ActiveSelectedCollapsed;
            }
            else if (currentTemplateIndex == (int)AdvListTemplates.ActiveSelectedCollapsed) {
                newTemplateId = (int)AdvListTemplates.ActiveCollapsed;
            }

            // Any other index, such as a header or a top or bottom sort template, falls back to
            // Collapsed.
            return newTemplateId;
        }

        /// <summary>
        /// Handles the Button Click for the Trait Template AdvancedList Control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AdvancedList_ButtonClick(object sender, Resco.Controls.AdvancedList.CellEventArgs e) {
            // On the last row, any button other than cell 0 is treated as cell 2. On the sort page
            // the last row uses the bottom template, whose only button is cell 1, so pressing it
            // becomes a move up.
            if ((e.RowIndex == _advancedList.DataRows.Count - 1) && (e.CellIndex != 0))
                e.CellIndex = 2;
            // Cell numbers follow each row template's cell order. On sort rows, cell 1 is move
            // down and cell 2 is move up; in the full header, cell 1 is the sort button and cell 3
            // is the add button.
            switch (e.CellIndex) {
                case 0://select
                    SelectTraitInList(e);
                    break;
                case 1://sort
                    // The same cell number means move down on page 2 but sort the list on any
                    // other page.
                    if (detailView.CurrentPageIndex == 2) {
                        MoveTraitDownInTemplate(e.RowIndex);
                    }
                    else {
                        SortList();
                    }
                    break;
                case 2://up
                    // Cell 2 means move up on page 2 but add a new trait on any other page.
                    if (detailView.CurrentPageIndex == 2) {
                        MoveTraitUpInTemplate(e.RowIndex);
                    }
                    else {
                        AddNewTrait();
                    }
                    break;
                case 3://add new
                    AddNewTrait();
                    break;
            }
        }

        /// <summary>
        /// Sorts the traits in the list.
        /// </summary>
        private void SortList() {
            // The selected trait's name is remembered so the selection can be restored after
            // sorting reorders the rows.
            string selectedTraitName = string.Empty;
            if(_advancedList.SelectedRow != null) {
                // Only a non-negative row index is looked up in AllTraits.
                if (_advancedList.SelectedRow.Index >= 0) {
                    selectedTraitName = _addEditTemplateData.AllTraits[_advancedList.SelectedRow.Index].Name;
                }
            }

            //sort all the traits
            _addEditTemplateData.SortAllTraits();

            // Redraw stays suspended across the header text change and the rebinding, and resumes
            // at the end, so the list repaints once.
            _advancedList.SuspendRedraw();

            //update the current sort text
            _advancedList.HeaderRow.Template.CellTemplates["CurrentSortText"].CellSource.ConstantData = _addEditTemplateData.SortText;

            //update the datasource of the advancedlist control
            _advancedList.DataSource = _addEditTemplateData.AllTraits;
            // Selection is restored by name. If the name is no longer found, FindIndex gives -1
            // and nothing is selected.
            if(!string.IsNullOrEmpty(selectedTraitName)) {
                int newIndexLocation = _addEditTemplateData.AllTraits.FindIndex(t => t.Name == selectedTraitName);
                if(newIndexLocation != -1) {
                    _advancedList.SelectedRow = _advancedList.DataRows[newIndexLocation];
                }
            }
            _advancedList.ResumeRedraw();
        }

        /// <summary>
        /// Moves the trait down the list when the template is shown and sorted.
        /// </summary>
        /// <param name="traitIndex">Index of the trait selected</param>
        private void MoveTraitDownInTemplate(int traitIndex) {
            // Selection moves with the trait. For example, a trait moved down from row 2 is
            // selected again at row 3. Nothing changes when MoveTraitDown returns false.
            if(_addEditTemplateData.MoveTraitDown(_addEditTemplateData.TemplateTraits[traitIndex])) {
                _advancedList.DataSource = _addEditTemplateData.TemplateTraits;
                _advancedList.SelectedRow = _advancedList.DataRows[traitIndex + 1];
            }
        }
        /// <summary>
        /// Moves the trait up the list when the template is shown and sorted.
        /// </summary>
        /// <param name="traitIndex">Index of the trait selected</param>
        private void MoveTraitUpInTemplate(int traitIndex) {
            // Mirrors the move down: a trait moved up from row 2 is selected at row 1, and a false
            // result changes nothing.
            if(_addEditTemplateData.MoveTraitUp(_addEditTemplateData.TemplateTraits[traitIndex])) {
                _advancedList.DataSource = _addEditTemplateData.TemplateTraits;
                _advancedList.SelectedRow = _advancedList.DataRows[traitIndex - 1];
            }
        }

        /// <summary>
        /// Adds a new trait.
        /// </summary>
        private void AddNewTrait() {
            // The list is rebuilt only when the add-trait dialog reports OK.
            if (ShowAddTraitScreen()) {
                _advancedList.DataRows.Clear();
                // The trait list is reloaded from the data object so the new trait appears, then
                // sorted and rebound.
                _addEditTemplateData.ReloadAllTraits();
                _addEditTemplateData.SortAllTraits(false);
                _advancedList.DataSource = _addEditTemplateData.AllTraits;
                //get new index
                int newRow = _addEditTemplateData.AllTraits.FindIndex(i=> i.Name == _newTraitName);
                _advancedList.SelectedRow = _advancedList.DataRows[newRow];
                _advancedList.EnsureVisible(_advancedList.SelectedRow);
            }
        }

        /// <summary>
        /// Selects the/deselects a trait from the list.
        /// </summary>
        /// <param name="e">Reference to RowEventArgs</param>
        private void SelectTraitInList(Resco.Controls.AdvancedList.RowEventArgs e) {
            //remove the trait.
            if (_addEditTemplateData.AllTraits[e.RowIndex].InTemplate) {
                // Removal path: both the normal and the highlighted template flip to their
                // counterparts, and the row is reselected and repainted. Only then is the trait
                // removed from the template.
                e.DataRow.TemplateIndex = SwitchTemplate(e.DataRow.TemplateIndex);
                e.DataRow.SelectedTemplateIndex = SwitchTemplate(e.DataRow.SelectedTemplateIndex);
                _advancedList.SelectedRow = _advancedList.DataRows[e.RowIndex];
                _advancedList.Update();
                _addEditTemplateData.RemoveTraitFromTemplate(_addEditTemplateData.AllTraits[e.RowIndex]);
                SelectionChanged = true;
            }
                //add the trait.
            else {
                // Adding uses the same flip. If the add raises a duplicate record error, a message
                // is shown and SelectionChanged is left as it was.
                e.DataRow.TemplateIndex = SwitchTemplate(e.DataRow.TemplateIndex);
                e.DataRow.SelectedTemplateIndex = SwitchTemplate(e.DataRow.SelectedTemplateIndex);
                _advancedList.SelectedRow = _advancedList.DataRows[e.RowIndex];
                _advancedList.Update();
                try {
                    _addEditTemplateData.AddTraitToTemplate(_addEditTemplateData.AllTraits[e.RowIndex]);
                    SelectionChanged = true;
                }
                catch(Frs.Database.Exceptions.DuplicateRecordException) {
                    FrsMobile.DisplayMessageFromResource("DuplicateRecord");
                }
            }
        }

        /// <summary>
        /// Shows the add trait screen.
        /// </summary>
        /// <returns>
        /// The show add trait screen.
        /// </returns>
        private bool ShowAddTraitScreen() {
            bool showAddTraitAgain = false;
            //Instantiate the add edit trait screen
            Cursor.Current = Cursors.WaitCursor;
            var addEditTraitScreen = new AddEditTraitScreen(_addEditTemplateData.AllTraitsOnly);
            Cursor.Current = Cursors.Default;
            //Show the add edit trait screen
            if (DialogResult.OK == addEditTraitScreen.ShowDialog()) {
                _newTraitName = addEditTraitScreen.NewTraitName;
                showAddTraitAgain = true;
            }
            // The dialog is disposed on both paths, before the method returns.
            addEditTraitScreen.Dispose();

            // Afterwards, any active shared collection data instance is disposed.
            if(CommonCollectionData.IsActive) {
                CommonCollectionData.Instance.DisposeInstance();
            }

            return showAddTraitAgain;
        }

        /// <summary>
        /// Handles the KeyDown event of the AddEditTemplateScreen control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        private void AddEditTemplateScreen_KeyDown(object sender, KeyEventArgs e) {
            // KeyPreview is set on the form, so these keys arrive here before the focused control.
            // Tab and Enter are both consumed and turned into focus moves.
            if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Enter) {
                e.Handled = true;
                // Shift with Tab or Enter moves focus up instead of down.
                if(e.Modifiers == Keys.Shift) {
                    TabHelper.PressUpKey();
                }
                else {
                    // On page 1 with the list showing, Enter toggles the selected trait instead of
                    // moving focus.
                    if (_advancedList.Visible
                        && e.KeyCode == Keys.Enter
                        && detailView.CurrentPageIndex != 2) {
                        // With no selection, row 0 is made active, and the next check sees whether
                        // that produced a selected row.
                        if(_advancedList.SelectedRow == null) {
                            _advancedList.ActiveRowIndex = 0;
                        }
                        if(_advancedList.SelectedRow != null) {
                            // A cell event for column 0 is built so the toggle follows the same
                            // path as pressing a row's check button.
                            Resco.Controls.AdvancedList.CellEventArgs cellEventArgs =
                                new Resco.Controls.AdvancedList.CellEventArgs(_advancedList.SelectedRow, _advancedList.SelectedCell,
                                                                              _advancedList.SelectedRow.Index, 0, 0);
                            SelectTraitInList(cellEventArgs);
                        }
                    }
                    else {
                        TabHelper.PressDownKey();
                    }
                }
            }
            // Left and Right change pages, and each move still passes the name check in
            // PageChanging.
            if(e.KeyCode == Keys.Left) {
                detailView.PreviousPage();
            }
            if(e.KeyCode == Keys.Right) {
                detailView.NextPage();
            }
        }

        /// <summary>
        /// Handles the Resize event of the AddEditTemplateScreen control.
        /// This event will load the correct template based on the orienation
        /// and device display
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void AddEditTemplateScreen_Resize(object sender, EventArgs e) {
            //If ScreenOrientation has changes load appropriate template and have it reposition buttons
            if (!_uiLoaded || _currentScreenOrientation != SystemSettings.ScreenOrientation) {
                // Layouts are reloaded on the first call and whenever the orientation differs from
                // the one last loaded.
                _currentScreenOrientation = SystemSettings.ScreenOrientation;

                //Determine what type of Rsco Template to load
                string templateDirectory = FrsMobile.TemplatesDirectory;
                // The layout orientation comes from FrsMobile.IsInPortraitMode, not from the
                // stored ScreenOrientation value.
                RescoTemplateOrientation templateOrientation = FrsMobile.IsInPortraitMode ? RescoTemplateOrientation.Portrait : RescoTemplateOrientation.Landscape;

                if (templateOrientation == RescoTemplateOrientation.Portrait) {
                    // Each of the four controls gets its layout for the chosen orientation from
                    // the templates directory.
                    RescoTemplateFetcher.LoadTemplate(toolbar, FrsMobile.TemplatesDirectory, RescoTemplate.ToolbarWithLeftRightMediumKeyboardAndCloseButtons, RescoTemplateOrientation.Portrait);
                    RescoTemplateFetcher.LoadTemplate(topToolBar, FrsMobile.TemplatesDirectory, RescoTemplate.HeaderBarWithLabel, RescoTemplateOrientation.Portrait);
                    RescoTemplateFetcher.LoadTemplate(_advancedList, FrsMobile.TemplatesDirectory, RescoTemplate.AddEditTemplateList, RescoTemplateOrientation.Portrait);
                    RescoTemplateFetcher.LoadTemplate(detailView, FrsMobile.TemplatesDirectory, RescoTemplate.AddEditTemplateDetailView, RescoTemplateOrientation.Portrait);
                }
                else {
                    RescoTemplateFetcher.LoadTemplate(toolbar, FrsMobile.TemplatesDirectory, RescoTemplate.ToolbarWithLeftRightMediumKeyboardAndCloseButtons, RescoTemplateOrientation.Landscape);
                    RescoTemplateFetcher.LoadTemplate(topToolBar, FrsMobile.TemplatesDirectory, RescoTemplate.HeaderBarWithLabel, RescoTemplateOrientation.Landscape);
                    RescoTemplateFetcher.LoadTemplate(_advancedList, FrsMobile.TemplatesDirectory, RescoTemplate.AddEditTemplateList, RescoTemplateOrientation.Landscape);
                    RescoTemplateFetcher.LoadTemplate(detailView, FrsMobile.TemplatesDirectory, RescoTemplate.AddEditTemplateDetailView, RescoTemplateOrientation.Landscape);
                }
                // The same four layouts are then loaded again using the orientation held in
                // templateOrientation.
                RescoTemplateFetcher.LoadTemplate(toolbar,       templateDirectory, RescoTemplate.ToolbarWithLeftRightMediumKeyboardAndCloseButtons, templateOrientation);
                RescoTemplateFetcher.LoadTemplate(topToolBar, templateDirectory, RescoTemplate.HeaderBarWithLabel, templateOrientation);
                RescoTemplateFetcher.LoadTemplate(_advancedList, templateDirectory, RescoTemplate.AddEditTemplateList, templateOrientation);
                RescoTemplateFetcher.LoadTemplate(detailView, templateDirectory, RescoTemplate.AddEditTemplateDetailView, templateOrientation);

                // Labels are set after the layouts load.
                LoadLabels();

                // On later reloads, the data binding, trait list, toolbar state and header text
                // are applied again to the new layouts. The header text uses the current page's
                // index.
                if (_uiLoaded) {
                    detailView.DataSource = _addEditTemplateData.CurrentTemplate;
                    LoadAllTraits();
                    HideToolbarPreviousButton();
                    HideToolbarSaveButton();
                    LoadHeaderBarText(detailView.CurrentPage.PageIndex);
                }
                else {
                    // The first pass only marks the UI as loaded, because the constructor applies
                    // the data itself right after this call.
                    _uiLoaded = true;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            // base.Dispose also disposes the form's child controls.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddEditTemplateScreen));
            this.toolbar = new Resco.Controls.CommonControls.ToolbarControl();
            this.toolbarItem1 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem2 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem3 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem4 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem5 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem6 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem7 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem8 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem9 = new Resco.Controls.CommonControls.ToolbarItem();
            this.detailView = new Resco.Controls.DetailView.DetailView();
            this._txtTemplateName = new Resco.Controls.DetailView.ItemTextBox();
            this._txtDescription = new Resco.Controls.DetailView.ItemTextBox();
            this.TemplateName = new Resco.Controls.DetailView.ItemPageBreak();
            this.Traits = new Resco.Controls.DetailView.ItemPageBreak();
            this.Sort = new Resco.Controls.DetailView.ItemPageBreak();
            this._advancedList = new Resco.Controls.AdvancedList.AdvancedList();
            this.vScrollBar1 = new Resco.Controls.ScrollBar.VScrollBar();
            this.scrollBarTrack1 = new Resco.Controls.ScrollBar.ScrollBarTrack();
            this.scrollBarThumb1 = new Resco.Controls.ScrollBar.ScrollBarThumb();
            this.topToolBar = new Resco.Controls.CommonControls.ToolbarControl();
            this.Title = new Resco.Controls.CommonControls.ToolbarItem();
            this.textCell1 = new Resco.Controls.AdvancedList.TextCell();
            this.buttonCell1 = new Resco.Controls.AdvancedList.ButtonCell();
            this.textCell2 = new Resco.Controls.AdvancedList.TextCell();
            this.buttonCell2 = new Resco.Controls.AdvancedList.ButtonCell();
            this.HeaderRow = new Resco.Controls.AdvancedList.RowTemplate();
            this.textCell3 = new Resco.Controls.AdvancedList.TextCell();
            this.HeaderRowNoAdd = new Resco.Controls.AdvancedList.RowTemplate();
            this.buttonCell3 = new Resco.Controls.AdvancedList.ButtonCell();
            this.textCell4 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell5 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell6 = new Resco.Controls.AdvancedList.TextCell();
            this.selectedCollapsed = new Resco.Controls.AdvancedList.RowTemplate();
            this.buttonCell4 = new Resco.Controls.AdvancedList.ButtonCell();
            this.textCell7 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell8 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell9 = new Resco.Controls.AdvancedList.TextCell();
            this.collapsed = new Resco.Controls.AdvancedList.RowTemplate();
            this.buttonCell5 = new Resco.Controls.AdvancedList.ButtonCell();
            this.textCell10 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell11 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell12 = new Resco.Controls.AdvancedList.TextCell();
            this.ActiveSelectedCollaped = new Resco.Controls.AdvancedList.RowTemplate();
            this.buttonCell6 = new Resco.Controls.AdvancedList.ButtonCell();
            this.textCell13 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell14 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell15 = new Resco.Controls.AdvancedList.TextCell();
            this.ActiveCollapsed = new Resco.Controls.AdvancedList.RowTemplate();
            this.textCell16 = new Resco.Controls.AdvancedList.TextCell();
            this.buttonCell7 = new Resco.Controls.AdvancedList.ButtonCell();
            this.buttonCell8 = new Resco.Controls.AdvancedList.ButtonCell();
            this.sortOrderActive = new Resco.Controls.AdvancedList.RowTemplate();
            this.textCell17 = new Resco.Controls.AdvancedList.TextCell();
            this.buttonCell9 = new Resco.Controls.AdvancedList.ButtonCell();
            this.buttonCell10 = new Resco.Controls.AdvancedList.ButtonCell();
            this.sortOrder = new Resco.Controls.AdvancedList.RowTemplate();
            this.textCell18 = new Resco.Controls.AdvancedList.TextCell();
            this.buttonCell11 = new Resco.Controls.AdvancedList.ButtonCell();
            this.sortOrderActiveTop = new Resco.Controls.AdvancedList.RowTemplate();
            this.textCell19 = new Resco.Controls.AdvancedList.TextCell();
            this.buttonCell12 = new Resco.Controls.AdvancedList.ButtonCell();
            this.sortOrderTop = new Resco.Controls.AdvancedList.RowTemplate();
            this.textCell20 = new Resco.Controls.AdvancedList.TextCell();
            this.buttonCell13 = new Resco.Controls.AdvancedList.ButtonCell();
            this.sortOrderBottomActive = new Resco.Controls.AdvancedList.RowTemplate();
            this.textCell21 = new Resco.Controls.AdvancedList.TextCell();
            this.buttonCell14 = new Resco.Controls.AdvancedList.ButtonCell();
            this.sortOrderBottom = new Resco.Controls.AdvancedList.RowTemplate();
            this._advancedList.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolbar
            // 
            this.toolbar.BackgroundImage = (Bitmap)resources.GetObject("toolbar.BackgroundImage");
            this.toolbar.Dock = DockStyle.Bottom;
            this.toolbar.EnableArrowsTransparency = false;
            this.toolbar.EnableTouchScrolling = false;
            this.toolbar.Items.Add(this.toolbarItem1);
            this.toolbar.Items.Add(this.toolbarItem2);
            this.toolbar.Items.Add(this.toolbarItem3);
            this.toolbar.Items.Add(this.toolbarItem4);
            this.toolbar.Items.Add(this.toolbarItem5);
            this.toolbar.Items.Add(this.toolbarItem6);
            this.toolbar.Items.Add(this.toolbarItem7);
            this.toolbar.Items.Add(this.toolbarItem8);
            this.toolbar.Items.Add(this.toolbarItem9);
            this.toolbar.ItemsAlignment = Resco.Controls.CommonControls.Alignment.MiddleRight;
            this.toolbar.Location = new Point(0, 184);
            this.toolbar.Name = "toolbar";
            this.toolbar.SelectBeforeScrolling = false;
            this.toolbar.SelectedIndex = -1;
            this.toolbar.Size = new Size(320, 30);
            this.toolbar.TabIndex = 4;
            this.toolbar.TouchSensitivity = 15;
            this.toolbar.ItemEntered += ToolbarItemEntered;
            // 
            // toolbarItem1
            // 
            this.toolbarItem1.BackColor = Color.Transparent;
            this.toolbarItem1.CustomSize = new Size(30, 29);
            this.toolbarItem1.ForeColor = Color.Transparent;
            this.toolbarItem1.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopLeft;
            this.toolbarItem1.ImageDefault = (Bitmap)resources.GetObject("toolbarItem1.ImageDefault");
            this.toolbarItem1.Name = "toolbarItem1";
            this.toolbarItem1.StretchImage = true;
            this.toolbarItem1.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.HighlightWhenPressed;
            // 
            // toolbarItem2
            // 
            this.toolbarItem2.BackColor = Color.Transparent;
            this.toolbarItem2.CustomSize = new Size(10, 29);
            this.toolbarItem2.FocusedColor = Color.Transparent;
            this.toolbarItem2.ForeColor = Color.White;
            this.toolbarItem2.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopLeft;
            this.toolbarItem2.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.DefinedSize;
            this.toolbarItem2.Name = "toolbarItem2";
            this.toolbarItem2.StretchImage = true;
            this.toolbarItem2.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Normal;
            // 
            // toolbarItem3
            // 
            this.toolbarItem3.AutoTransparent = true;
            this.toolbarItem3.BackColor = Color.Transparent;
            this.toolbarItem3.CustomSize = new Size(30, 29);
            this.toolbarItem3.ForeColor = Color.Transparent;
            this.toolbarItem3.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopLeft;
            this.toolbarItem3.ImageDefault = (Bitmap)resources.GetObject("toolbarItem3.ImageDefault");
            this.toolbarItem3.Name = "toolbarItem3";
            this.toolbarItem3.StretchImage = true;
            this.toolbarItem3.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.HighlightWhenPressed;
            // 
            // toolbarItem4
            // 
            this.toolbarItem4.BackColor = Color.Transparent;
            this.toolbarItem4.CustomSize = new Size(50, 29);
            this.toolbarItem4.FocusedColor = Color.Transparent;
            this.toolbarItem4.ForeColor = Color.White;
            this.toolbarItem4.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.DefinedSize;
            this.toolbarItem4.Name = "toolbarItem4";
            this.toolbarItem4.StretchImage = true;
            this.toolbarItem4.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Normal;
            // 
            // toolbarItem5
            // 
            this.toolbarItem5.BackColor = Color.Transparent;
            this.toolbarItem5.CustomSize = new Size(71, 29);
            this.toolbarItem5.Font = new Font("Tahoma", 8F, FontStyle.Bold);
            this.toolbarItem5.ForeColor = Color.White;
            this.toolbarItem5.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopLeft;
            this.toolbarItem5.ImageDefault = (Bitmap)resources.GetObject("toolbarItem5.ImageDefault");
            this.toolbarItem5.ImagePressed = (Bitmap)resources.GetObject("toolbarItem5.ImagePressed");
            this.toolbarItem5.Name = "toolbarItem5";
            this.toolbarItem5.StretchImage = true;
            this.toolbarItem5.Text = "Save";
            this.toolbarItem5.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.HighlightWhenPressed;
            // 
            // toolbarItem6
            // 
            this.toolbarItem6.BackColor = Color.Transparent;
            this.toolbarItem6.CustomSize = new Size(5, 29);
            this.toolbarItem6.FocusedColor = Color.Transparent;
            this.toolbarItem6.ForeColor = Color.White;
            this.toolbarItem6.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopLeft;
            this.toolbarItem6.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.DefinedSize;
            this.toolbarItem6.Name = "toolbarItem6";
            this.toolbarItem6.StretchImage = true;
            this.toolbarItem6.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Normal;
            // 
            // toolbarItem7
            // 
            this.toolbarItem7.CustomSize = new Size(0, 0);
            this.toolbarItem7.ImageDefault = (Bitmap)resources.GetObject("toolbarItem7.ImageDefault");
            this.toolbarItem7.ImagePressed = (Bitmap)resources.GetObject("toolbarItem7.ImagePressed");
            this.toolbarItem7.Name = "toolbarItem7";
            // 
            // toolbarItem8
            // 
            this.toolbarItem8.BackColor = Color.Transparent;
            this.toolbarItem8.CustomSize = new Size(5, 29);
            this.toolbarItem8.FocusedColor = Color.Transparent;
            this.toolbarItem8.ForeColor = Color.White;
            this.toolbarItem8.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.DefinedSize;
            this.toolbarItem8.Name = "toolbarItem8";
            this.toolbarItem8.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Normal;
            // 
            // toolbarItem9
            // 
            this.toolbarItem9.AutoTransparent = true;
            this.toolbarItem9.BackColor = Color.Transparent;
            this.toolbarItem9.CustomSize = new Size(30, 29);
            this.toolbarItem9.ForeColor = Color.Transparent;
            this.toolbarItem9.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopLeft;
            this.toolbarItem9.ImageDefault = (Bitmap)resources.GetObject("toolbarItem9.ImageDefault");
            this.toolbarItem9.ImagePressed = (Bitmap)resources.GetObject("toolbarItem9.ImagePressed");
            this.toolbarItem9.Name = "toolbarItem9";
            this.toolbarItem9.StretchImage = true;
            this.toolbarItem9.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.HighlightWhenPressed;
            // 
            // detailView
            // 
            this.detailView.ArrowStyle = Resco.Controls.DetailView.RescoArrowStyle.Triangle;
            this.detailView.Dock = DockStyle.Fill;
            this.detailView.Items.Add(this._txtTemplateName);
            this.detailView.Items.Add(this._txtDescription);
            this.detailView.Items.Add(this.TemplateName);
            this.detailView.Items.Add(this.Traits);
            this.detailView.Items.Add(this.Sort);
            this.detailView.KeyNavigation = true;
            this.detailView.Location = new Point(0, 29);
            this.detailView.Name = "detailView";
            this.detailView.PagingStyle = Resco.Controls.DetailView.RescoPageStyle.Hidden;
            this.detailView.Size = new Size(320, 155);
            this.detailView.TabIndex = 5;
            this.detailView.TouchScrolling = true;
            this.detailView.PageChanged += detailView1_PageChanged;
            this.detailView.PageChanging += detailView1_PageChanging;
            this.detailView.ItemChanged += detailView1_ItemChanged;
            // 
            // _txtTemplateName
            // 
            this._txtTemplateName.DataMember = "Name";
            this._txtTemplateName.Height = 35;
            this._txtTemplateName.Label = "Name:";
            this._txtTemplateName.LabelAlignment = HorizontalAlignment.Left;
            this._txtTemplateName.LabelFont = new Font("Tahoma", 12F, FontStyle.Bold);
            this._txtTemplateName.LabelWidth = 75;
            this._txtTemplateName.MaxLength = 50;
            this._txtTemplateName.Name = "_txtTemplateName";
            this._txtTemplateName.TextFont = new Font("Tahoma", 12F, FontStyle.Bold);
            // 
            // _txtDescription
            // 
            this._txtDescription.DataMember = "Description";
            this._txtDescription.Height = 35;
            this._txtDescription.Label = "Description:";
            this._txtDescription.LabelAlignment = HorizontalAlignment.Left;
            this._txtDescription.LabelFont = new Font("Tahoma", 12F, FontStyle.Bold);
            this._txtDescription.LabelWidth = 125;
            this._txtDescription.MaxLength = 200;
            this._txtDescription.MultiLine = true;
            this._txtDescription.Name = "_txtDescription";
            this._txtDescription.TextFont = new Font("Tahoma", 12F, FontStyle.Bold);
            // 
            // TemplateName
            // 
            this.TemplateName.Name = "TemplateName";
            // 
            // Traits
            // 
            this.Traits.Name = "Traits";
            // 
            // Sort
            // 
            this.Sort.Name = "Sort";
            // 
            // _advancedList
            // 
            this._advancedList.AutoValidate = AutoValidate.EnableAllowFocusChange;
            this._advancedList.BackColor = Color.DimGray;
            this._advancedList.Controls.Add(this.vScrollBar1);
            this._advancedList.DataRows.Clear();
            this._advancedList.Dock = DockStyle.Fill;
            this._advancedList.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(Color.Gray, Color.Transparent, Color.Transparent, Color.LightGray, Resco.Controls.AdvancedList.FillDirection.Vertical);
            this._advancedList.HeaderRow = new Resco.Controls.AdvancedList.HeaderRow(0, new string[] { resources.GetString("_advancedList.HeaderRow") });
            this._advancedList.KeyNavigation = true;
            this._advancedList.Location = new Point(0, 29);
            this._advancedList.Name = "_advancedList";
            this._advancedList.ScrollBar = this.vScrollBar1;
            this._advancedList.ScrollbarOverlap = false;
            this._advancedList.ScrollbarWidth = 7;
            this._advancedList.SelectedTemplateIndex = 8;
            this._advancedList.ShowHeader = true;
            this._advancedList.Size = new Size(320, 155);
            this._advancedList.TabIndex = 1;
            this._advancedList.TemplateIndex = 2;
            this._advancedList.Templates.Add(this.HeaderRow);
            this._advancedList.Templates.Add(this.HeaderRowNoAdd);
            this._advancedList.Templates.Add(this.selectedCollapsed);
            this._advancedList.Templates.Add(this.collapsed);
            this._advancedList.Templates.Add(this.ActiveSelectedCollaped);
            this._advancedList.Templates.Add(this.ActiveCollapsed);
            this._advancedList.Templates.Add(this.sortOrderActive);
            this._advancedList.Templates.Add(this.sortOrder);
            this._advancedList.Templates.Add(this.sortOrderActiveTop);
            this._advancedList.Templates.Add(this.sortOrderTop);
            this._advancedList.Templates.Add(this.sortOrderBottomActive);
            this._advancedList.Templates.Add(this.sortOrderBottom);
            this._advancedList.TouchScrolling = true;
            this._advancedList.Visible = false;
            this._advancedList.ButtonClick += AdvancedList_ButtonClick;
            this._advancedList.RowSelect += AdvancedList_RowSelect;
            this._advancedList.ValidateData += AdvancedList_ValidateData;
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.vScrollBar1.ArrowButtonsLayout = Resco.Controls.ScrollBar.ScrollBarArrowButtonsLayout.Hidden;
            this.vScrollBar1.BackColor = Color.DimGray;
            this.vScrollBar1.ExtensionWidth = 7;
            this.vScrollBar1.ForeColor = Color.FromArgb(0, 0, 0);
            this.vScrollBar1.HighTrack = this.scrollBarTrack1;
            this.vScrollBar1.LargeChange = 1;
            this.vScrollBar1.Location = new Point(313, 29);
            this.vScrollBar1.LowTrack = this.scrollBarTrack1;
            this.vScrollBar1.Maximum = 0;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new Size(7, 126);
            this.vScrollBar1.TabIndex = 7;
            this.vScrollBar1.TabStop = false;
            this.vScrollBar1.Thumb = this.scrollBarThumb1;
            // 
            // scrollBarTrack1
            // 
            this.scrollBarTrack1.BorderColor = Color.Gray;
            this.scrollBarTrack1.BorderStyle = Resco.Controls.ScrollBar.ScrollBarBorderStyle.None;
            this.scrollBarTrack1.Color = Color.Transparent;
            this.scrollBarTrack1.GradientColor = new Resco.Controls.ScrollBar.GradientColor(Color.Gray, Color.Transparent, Color.Transparent, Color.LightGray, 50, 50, Resco.Controls.ScrollBar.FillDirection.Vertical);
            // 
            // scrollBarThumb1
            // 
            this.scrollBarThumb1.BorderColor = Color.Silver;
            this.scrollBarThumb1.BorderStyle = Resco.Controls.ScrollBar.ScrollBarBorderStyle.Rounded;
            this.scrollBarThumb1.Color = Color.FromArgb(83, 159, 31);
            this.scrollBarThumb1.GradientColor = new Resco.Controls.ScrollBar.GradientColor(Color.Transparent, Color.Transparent, Color.Transparent, Color.Transparent, 50, 50, Resco.Controls.ScrollBar.FillDirection.Vertical);
            this.scrollBarThumb1.GripColor = Color.FromArgb(83, 159, 31);
            this.scrollBarThumb1.GripStyle = Resco.Controls.ScrollBar.ScrollBarThumb.ScrollBarThumbGripStyle.None;
            // 
            // topToolBar
            // 
            this.topToolBar.BackgroundImage = (Bitmap)resources.GetObject("topToolBar.BackgroundImage");
            this.topToolBar.Dock = DockStyle.Top;
            this.topToolBar.Items.Add(this.Title);
            this.topToolBar.Location = new Point(0, 0);
            this.topToolBar.Name = "topToolBar";
            this.topToolBar.SelectedIndex = -1;
            this.topToolBar.Size = new Size(320, 29);
            this.topToolBar.TabIndex = 6;
            this.topToolBar.TouchSensitivity = 15;
            // 
            // Title
            // 
            this.Title.BackColor = Color.Transparent;
            this.Title.CustomSize = new Size(320, 29);
            this.Title.FocusedColor = Color.White;
            this.Title.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            this.Title.ForeColor = Color.White;
            this.Title.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.DefinedSize;
            this.Title.Name = "Title";
            this.Title.StretchImage = true;
            this.Title.Text = "Template";
            this.Title.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Normal;
            // 
            // textCell1
            // 
            this.textCell1.Alignment = Resco.Controls.AdvancedList.Alignment.BottomRight;
            this.textCell1.Location = new Point(0, 0);
            this.textCell1.Name = "HeaderText";
            this.textCell1.Size = new Size(-1, 29);
            this.textCell1.TextFont = new Font("Tahoma", 12F, FontStyle.Bold);
            // 
            // buttonCell1
            // 
            this.buttonCell1.AutoHeight = true;
            this.buttonCell1.BorderColor = Color.Transparent;
            this.buttonCell1.ImageDefault = (Image)resources.GetObject("buttonCell1.ImageDefault");
            this.buttonCell1.ImageDefaultVGA = (Image)resources.GetObject("buttonCell1.ImageDefaultVGA");
            this.buttonCell1.ImagePressed = (Image)resources.GetObject("buttonCell1.ImagePressed");
            this.buttonCell1.ImagePressedVGA = (Image)resources.GetObject("buttonCell1.ImagePressedVGA");
            this.buttonCell1.Location = new Point(10, 0);
            this.buttonCell1.Name = "SortByButton";
            this.buttonCell1.PressedBackColor = Color.Transparent;
            this.buttonCell1.PressedBorderColor = Color.Transparent;
            this.buttonCell1.PressedForeColor = Color.Transparent;
            this.buttonCell1.Selectable = true;
            this.buttonCell1.Size = new Size(37, 27);
            // 
            // textCell2
            // 
            this.textCell2.Alignment = Resco.Controls.AdvancedList.Alignment.TopRight;
            this.textCell2.CellSource.ConstantData = "A-Z";
            this.textCell2.Location = new Point(50, 0);
            this.textCell2.Name = "CurrentSortText";
            this.textCell2.Size = new Size(70, 29);
            this.textCell2.TextFont = new Font("Tahoma", 10F, FontStyle.Regular);
            // 
            // buttonCell2
            // 
            this.buttonCell2.BorderColor = Color.Transparent;
            this.buttonCell2.ImageDefault = (Image)resources.GetObject("buttonCell2.ImageDefault");
            this.buttonCell2.ImageDefaultVGA = (Image)resources.GetObject("buttonCell2.ImageDefaultVGA");
            this.buttonCell2.ImagePressed = (Image)resources.GetObject("buttonCell2.ImagePressed");
            this.buttonCell2.ImagePressedVGA = (Image)resources.GetObject("buttonCell2.ImagePressedVGA");
            this.buttonCell2.Location = new Point(275, 0);
            this.buttonCell2.Name = null;
            this.buttonCell2.PressedBackColor = Color.Transparent;
            this.buttonCell2.PressedBorderColor = Color.Transparent;
            this.buttonCell2.PressedForeColor = Color.Transparent;
            this.buttonCell2.Selectable = true;
            this.buttonCell2.Size = new Size(37, 27);
            // 
            // HeaderRow
            // 
            this.HeaderRow.BackColor = Color.White;
            this.HeaderRow.CellTemplates.Add(this.textCell1);
            this.HeaderRow.CellTemplates.Add(this.buttonCell1);
            this.HeaderRow.CellTemplates.Add(this.textCell2);
            this.HeaderRow.CellTemplates.Add(this.buttonCell2);
            this.HeaderRow.ForeColor = Color.White;
            this.HeaderRow.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(Color.FromArgb(137, 221, 100), Color.Transparent, Color.Transparent, Color.FromArgb(83, 159, 31), Resco.Controls.AdvancedList.FillDirection.Vertical);
            this.HeaderRow.Height = 29;
            this.HeaderRow.Name = "HeaderRow";
            // 
            // textCell3
            // 
            this.textCell3.Alignment = Resco.Controls.AdvancedList.Alignment.TopLeft;
            this.textCell3.Location = new Point(0, 0);
            this.textCell3.Name = null;
            this.textCell3.Size = new Size(-1, 22);
            this.textCell3.TextFont = new Font("Tahoma", 12F, FontStyle.Bold);
            // 
            // HeaderRowNoAdd
            // 
            this.HeaderRowNoAdd.BackColor = Color.White;
            this.HeaderRowNoAdd.CellTemplates.Add(this.textCell3);
            this.HeaderRowNoAdd.ForeColor = Color.White;
            this.HeaderRowNoAdd.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(Color.FromArgb(137, 221, 100), Color.Transparent, Color.Transparent, Color.FromArgb(83, 159, 31), Resco.Controls.AdvancedList.FillDirection.Vertical);
            this.HeaderRowNoAdd.Height = 29;
            this.HeaderRowNoAdd.Name = "HeaderRowNoAdd";
            // 
            // buttonCell3
            // 
            this.buttonCell3.BorderColor = Color.Transparent;
            this.buttonCell3.ImageDefault = (Image)resources.GetObject("buttonCell3.ImageDefault");
            this.buttonCell3.ImageDefaultVGA = (Image)resources.GetObject("buttonCell3.ImageDefaultVGA");
            this.buttonCell3.ImagePressed = (Image)resources.GetObject("buttonCell3.ImagePressed");
            this.buttonCell3.ImagePressedVGA = (Image)resources.GetObject("buttonCell3.ImagePressedVGA");
            this.buttonCell3.Location = new Point(2, 2);
            this.buttonCell3.Name = "CheckButton";
            this.buttonCell3.PressedBackColor = Color.Transparent;
            this.buttonCell3.PressedBorderColor = Color.Transparent;
            this.buttonCell3.Selectable = true;
            this.buttonCell3.Size = new Size(28, 28);
            // 
            // textCell4
            // 
            this.textCell4.Alignment = Resco.Controls.AdvancedList.Alignment.TopRight;
            this.textCell4.CellSource.ColumnIndex = 1;
            this.textCell4.Location = new Point(30, 3);
            this.textCell4.Name = "Name";
            this.textCell4.Size = new Size(-1, 20);
            this.textCell4.TextFont = new Font("Tahoma", 12F, FontStyle.Bold);
            // 
            // textCell5
            // 
            this.textCell5.Alignment = Resco.Controls.AdvancedList.Alignment.TopRight;
            this.textCell5.CellSource.ColumnIndex = 5;
            this.textCell5.Location = new Point(35, 22);
            this.textCell5.Name = "Type";
            this.textCell5.Size = new Size(-1, 15);
            this.textCell5.TextFont = new Font("Tahoma", 10F, FontStyle.Bold);
            // 
            // textCell6
            // 
            this.textCell6.CellSource.ColumnIndex = 0;
            this.textCell6.Location = new Point(35, 36);
            this.textCell6.Name = "Description";
            this.textCell6.Size = new Size(-1, 18);
            // 
            // selectedCollapsed
            // 
            this.selectedCollapsed.BackColor = Color.White;
            this.selectedCollapsed.CellTemplates.Add(this.buttonCell3);
            this.selectedCollapsed.CellTemplates.Add(this.textCell4);
            this.selectedCollapsed.CellTemplates.Add(this.textCell5);
            this.selectedCollapsed.CellTemplates.Add(this.textCell6);
            this.selectedCollapsed.ForeColor = Color.Black;
            this.selectedCollapsed.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(Color.Gainsboro, Color.Transparent, Color.Transparent, SystemColors.GrayText, Resco.Controls.AdvancedList.FillDirection.Vertical);
            this.selectedCollapsed.Height = 53;
            this.selectedCollapsed.Name = "selectedCollapsed";
            // 
            // buttonCell4
            // 
            this.buttonCell4.BorderColor = Color.Transparent;
            this.buttonCell4.ImageDefault = (Image)resources.GetObject("buttonCell4.ImageDefault");
            this.buttonCell4.ImageDefaultVGA = (Image)resources.GetObject("buttonCell4.ImageDefaultVGA");
            this.buttonCell4.ImagePressed = (Image)resources.GetObject("buttonCell4.ImagePressed");
            this.buttonCell4.ImagePressedVGA = (Image)resources.GetObject("buttonCell4.ImagePressedVGA");
            this.buttonCell4.Location = new Point(2, 2);
            this.buttonCell4.Name = "buttonCell";
            this.buttonCell4.PressedBackColor = Color.Transparent;
            this.buttonCell4.PressedBorderColor = Color.Transparent;
            this.buttonCell4.Selectable = true;
            this.buttonCell4.Size = new Size(28, 28);
            // 
            // textCell7
            // 
            this.textCell7.Alignment = Resco.Controls.AdvancedList.Alignment.TopRight;
            this.textCell7.CellSource.ColumnIndex = 1;
            this.textCell7.Location = new Point(30, 3);
            this.textCell7.Name = "Name";
            this.textCell7.Size = new Size(-1, 20);
            this.textCell7.TextFont = new Font("Tahoma", 12F, FontStyle.Bold);
            // 
            // textCell8
            // 
            this.textCell8.Alignment = Resco.Controls.AdvancedList.Alignment.TopRight;
            this.textCell8.CellSource.ColumnIndex = 5;
            this.textCell8.Location = new Point(35, 22);
            this.textCell8.Name = "Type";
            this.textCell8.Size = new Size(-1, 15);
            this.textCell8.TextFont = new Font("Tahoma", 10F, FontStyle.Bold);
            // 
            // textCell9
            // 
            this.textCell9.CellSource.ColumnIndex = 0;
            this.textCell9.Location = new Point(35, 36);
            this.textCell9.Name = "Description";
            this.textCell9.Size = new Size(-1, 18);
            // 
            // collapsed
            // 
            this.collapsed.BackColor = Color.White;
            this.collapsed.CellTemplates.Add(this.buttonCell4);
            this.collapsed.CellTemplates.Add(this.textCell7);
            this.collapsed.CellTemplates.Add(this.textCell8);
            this.collapsed.CellTemplates.Add(this.textCell9);
            this.collapsed.ForeColor = Color.Black;
            this.collapsed.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(Color.Gainsboro, Color.Transparent, Color.Transparent, SystemColors.GrayText, Resco.Controls.AdvancedList.FillDirection.Vertical);
            this.collapsed.Height = 53;
            this.collapsed.Name = "collapsed";
            // 
            // buttonCell5
            // 
            this.buttonCell5.BorderColor = Color.Transparent;
            this.buttonCell5.ImageDefault = (Image)resources.GetObject("buttonCell5.ImageDefault");
            this.buttonCell5.ImageDefaultVGA = (Image)resources.GetObject("buttonCell5.ImageDefaultVGA");
            this.buttonCell5.ImagePressed = (Image)resources.GetObject("buttonCell5.ImagePressed");
            this.buttonCell5.ImagePressedVGA = (Image)resources.GetObject("buttonCell5.ImagePressedVGA");
            this.buttonCell5.Location = new Point(2, 2);
            this.buttonCell5.Name = "ButtonCell13";
            this.buttonCell5.PressedBackColor = Color.Transparent;
            this.buttonCell5.PressedBorderColor = Color.Transparent;
            this.buttonCell5.PressedForeColor = Color.Transparent;
            this.buttonCell5.Selectable = true;
            this.buttonCell5.Size = new Size(28, 28);
            // 
            // textCell10
            // 
            this.textCell10.Alignment = Resco.Controls.AdvancedList.Alignment.TopRight;
            this.textCell10.CellSource.ColumnIndex = 1;
            this.textCell10.Location = new Point(30, 3);
            this.textCell10.Name = "Name";
            this.textCell10.Size = new Size(-1, 20);
            this.textCell10.TextFont = new Font("Tahoma", 12F, FontStyle.Bold);
            // 
            // textCell11
            // 
            this.textCell11.Alignment = Resco.Controls.AdvancedList.Alignment.TopRight;
            this.textCell11.CellSource.ColumnIndex = 5;
            this.textCell11.Location = new Point(35, 22);
            this.textCell11.Name = "Type";
            this.textCell11.Size = new Size(-1, 15);
            this.textCell11.TextFont = new Font("Tahoma", 10F, FontStyle.Bold);
            // 
            // textCell12
            // 
            this.textCell12.CellSource.ColumnIndex = 0;
            this.textCell12.Location = new Point(35, 36);
            this.textCell12.Name = "Description";
            this.textCell12.Size = new Size(-1, 18);
            // 
            // ActiveSelectedCollaped
            // 
            this.ActiveSelectedCollaped.CellTemplates.Add(this.buttonCell5);
            this.ActiveSelectedCollaped.CellTemplates.Add(this.textCell10);
            this.ActiveSelectedCollaped.CellTemplates.Add(this.textCell11);
            this.ActiveSelectedCollaped.CellTemplates.Add(this.textCell12);
            this.ActiveSelectedCollaped.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(Color.Gold, Color.Transparent, Color.Transparent, Color.DarkOrange, Resco.Controls.AdvancedList.FillDirection.Vertical);
            this.ActiveSelectedCollaped.Height = 53;
            this.ActiveSelectedCollaped.Name = "ActiveSelectedCollaped";
            // 
            // buttonCell6
            // 
            this.buttonCell6.BorderColor = Color.Transparent;
            this.buttonCell6.ImageDefault = (Image)resources.GetObject("buttonCell6.ImageDefault");
            this.buttonCell6.ImageDefaultVGA = (Image)resources.GetObject("buttonCell6.ImageDefaultVGA");
            this.buttonCell6.ImagePressed = (Image)resources.GetObject("buttonCell6.ImagePressed");
            this.buttonCell6.ImagePressedVGA = (Image)resources.GetObject("buttonCell6.ImagePressedVGA");
            this.buttonCell6.Location = new Point(2, 2);
            this.buttonCell6.Name = "ButtonCell14";
            this.buttonCell6.PressedBackColor = Color.Transparent;
            this.buttonCell6.PressedBorderColor = Color.Transparent;
            this.buttonCell6.Selectable = true;
            this.buttonCell6.Size = new Size(28, 28);
            // 
            // textCell13
            // 
            this.textCell13.Alignment = Resco.Controls.AdvancedList.Alignment.TopRight;
            this.textCell13.CellSource.ColumnIndex = 1;
            this.textCell13.Location = new Point(30, 3);
            this.textCell13.Name = "Name";
            this.textCell13.Size = new Size(-1, 20);
            this.textCell13.TextFont = new Font("Tahoma", 12F, FontStyle.Bold);
            // 
            // textCell14
            // 
            this.textCell14.Alignment = Resco.Controls.AdvancedList.Alignment.TopRight;
            this.textCell14.CellSource.ColumnIndex = 5;
            this.textCell14.Location = new Point(35, 22);
            this.textCell14.Name = "Type";
            this.textCell14.Size = new Size(-1, 15);
            this.textCell14.TextFont = new Font("Tahoma", 10F, FontStyle.Bold);
            // 
            // textCell15
            // 
            this.textCell15.CellSource.ColumnIndex = 0;
            this.textCell15.Location = new Point(35, 36);
            this.textCell15.Name = "Description";
            this.textCell15.Size = new Size(-1, 18);
            // 
            // ActiveCollapsed
            // 
            this.ActiveCollapsed.CellTemplates.Add(this.buttonCell6);
            this.ActiveCollapsed.CellTemplates.Add(this.textCell13);
            this.ActiveCollapsed.CellTemplates.Add(this.textCell14);
            this.ActiveCollapsed.CellTemplates.Add(this.textCell15);
            this.ActiveCollapsed.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(Color.Gold, Color.Transparent, Color.Transparent, Color.DarkOrange, Resco.Controls.AdvancedList.FillDirection.Vertical);
            this.ActiveCollapsed.Height = 53;
            this.ActiveCollapsed.Name = "ActiveCollapsed";
            // 
            // textCell16
            // 
            this.textCell16.Alignment = Resco.Controls.AdvancedList.Alignment.TopRight;
            this.textCell16.CellSource.ColumnIndex = 1;
            this.textCell16.Location = new Point(15, 0);
            this.textCell16.Name = "Name";
            this.textCell16.SelectedBackColor = Color.Transparent;
            this.textCell16.SelectedForeColor = Color.Transparent;
            this.textCell16.Size = new Size(215, 30);
            this.textCell16.TextFont = new Font("Tahoma", 12F, FontStyle.Bold);
            // 
            // buttonCell7
            // 
            this.buttonCell7.BorderColor = Color.Transparent;
            this.buttonCell7.ImageDefault = (Image)resources.GetObject("buttonCell7.ImageDefault");
            this.buttonCell7.ImageDefaultVGA = (Image)resources.GetObject("buttonCell7.ImageDefaultVGA");
            this.buttonCell7.ImagePressed = (Image)resources.GetObject("buttonCell7.ImagePressed");
            this.buttonCell7.ImagePressedVGA = (Image)resources.GetObject("buttonCell7.ImagePressedVGA");
            this.buttonCell7.Location = new Point(240, 7);
            this.buttonCell7.Name = "ButtonCell1";
            this.buttonCell7.PressedBackColor = Color.Transparent;
            this.buttonCell7.PressedBorderColor = Color.Transparent;
            this.buttonCell7.PressedForeColor = Color.Transparent;
            this.buttonCell7.Selectable = true;
            this.buttonCell7.Size = new Size(32, 17);
            // 
            // buttonCell8
            // 
            this.buttonCell8.BorderColor = Color.Transparent;
            this.buttonCell8.ImageDefault = (Image)resources.GetObject("buttonCell8.ImageDefault");
            this.buttonCell8.ImageDefaultVGA = (Image)resources.GetObject("buttonCell8.ImageDefaultVGA");
            this.buttonCell8.ImagePressed = (Image)resources.GetObject("buttonCell8.ImagePressed");
            this.buttonCell8.ImagePressedVGA = (Image)resources.GetObject("buttonCell8.ImagePressedVGA");
            this.buttonCell8.Location = new Point(275, 7);
            this.buttonCell8.Name = "ButtonCell2";
            this.buttonCell8.PressedBackColor = Color.Transparent;
            this.buttonCell8.PressedBorderColor = Color.Transparent;
            this.buttonCell8.PressedForeColor = Color.Transparent;
            this.buttonCell8.Selectable = true;
            this.buttonCell8.Size = new Size(32, 17);
            // 
            // sortOrderActive
            // 
            this.sortOrderActive.BackColor = Color.Transparent;
            this.sortOrderActive.CellTemplates.Add(this.textCell16);
            this.sortOrderActive.CellTemplates.Add(this.buttonCell7);
            this.sortOrderActive.CellTemplates.Add(this.buttonCell8);
            this.sortOrderActive.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(Color.Gold, Color.Transparent, Color.Transparent, Color.DarkOrange, Resco.Controls.AdvancedList.FillDirection.Vertical);
            this.sortOrderActive.Height = 30;
            this.sortOrderActive.Name = "sortOrderActive";
            // 
            // textCell17
            // 
            this.textCell17.Alignment = Resco.Controls.AdvancedList.Alignment.TopRight;
            this.textCell17.CellSource.ColumnIndex = 1;
            this.textCell17.Location = new Point(15, 0);
            this.textCell17.Name = "Name";
            this.textCell17.SelectedBackColor = Color.Transparent;
            this.textCell17.SelectedForeColor = Color.Transparent;
            this.textCell17.Size = new Size(215, 30);
            this.textCell17.TextFont = new Font("Tahoma", 12F, FontStyle.Bold);
            // 
            // buttonCell9
            // 
            this.buttonCell9.BorderColor = Color.Transparent;
            this.buttonCell9.ImageDefault = (Image)resources.GetObject("buttonCell9.ImageDefault");
            this.buttonCell9.ImageDefaultVGA = (Image)resources.GetObject("buttonCell9.ImageDefaultVGA");
            this.buttonCell9.ImagePressed = (Image)resources.GetObject("buttonCell9.ImagePressed");
            this.buttonCell9.ImagePressedVGA = (Image)resources.GetObject("buttonCell9.ImagePressedVGA");
            this.buttonCell9.Location = new Point(240, 7);
            this.buttonCell9.Name = "ButtonCell3";
            this.buttonCell9.PressedBackColor = Color.Transparent;
            this.buttonCell9.PressedBorderColor = Color.Transparent;
            this.buttonCell9.PressedForeColor = Color.Transparent;
            this.buttonCell9.Selectable = true;
            this.buttonCell9.Size = new Size(32, 17);
            // 
            // buttonCell10
            // 
            this.buttonCell10.BorderColor = Color.Transparent;
            this.buttonCell10.ImageDefault = (Image)resources.GetObject("buttonCell10.ImageDefault");
            this.buttonCell10.ImageDefaultVGA = (Image)resources.GetObject("buttonCell10.ImageDefaultVGA");
            this.buttonCell10.ImagePressed = (Image)resources.GetObject("buttonCell10.ImagePressed");
            this.buttonCell10.ImagePressedVGA = (Image)resources.GetObject("buttonCell10.ImagePressedVGA");
            this.buttonCell10.Location = new Point(275, 7);
            this.buttonCell10.Name = "ButtonCell4";
            this.buttonCell10.PressedBackColor = Color.Transparent;
            this.buttonCell10.PressedBorderColor = Color.Transparent;
            this.buttonCell10.PressedForeColor = Color.Transparent;
            this.buttonCell10.Selectable = true;
            this.buttonCell10.Size = new Size(32, 17);
            // 
            // sortOrder
            // 
            this.sortOrder.BackColor = Color.Transparent;
            this.sortOrder.CellTemplates.Add(this.textCell17);
            this.sortOrder.CellTemplates.Add(this.buttonCell9);
            this.sortOrder.CellTemplates.Add(this.buttonCell10);
            this.sortOrder.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(Color.Gainsboro, Color.Transparent, Color.Transparent, SystemColors.GrayText, Resco.Controls.AdvancedList.FillDirection.Vertical);
            this.sortOrder.Height = 30;
            this.sortOrder.Name = "sortOrder";
            // 
            // textCell18
            // 
            this.textCell18.Alignment = Resco.Controls.AdvancedList.Alignment.TopRight;
            this.textCell18.CellSource.ColumnIndex = 1;
            this.textCell18.Location = new Point(15, 0);
            this.textCell18.Name = "Name";
            this.textCell18.Size = new Size(215, 30);
            this.textCell18.TextFont = new Font("Tahoma", 12F, FontStyle.Bold);
            // 
            // buttonCell11
            // 
            this.buttonCell11.BorderColor = Color.Transparent;
            this.buttonCell11.ImageDefault = (Image)resources.GetObject("buttonCell11.ImageDefault");
            this.buttonCell11.ImageDefaultVGA = (Image)resources.GetObject("buttonCell11.ImageDefaultVGA");
            this.buttonCell11.ImagePressed = (Image)resources.GetObject("buttonCell11.ImagePressed");
            this.buttonCell11.ImagePressedVGA = (Image)resources.GetObject("buttonCell11.ImagePressedVGA");
            this.buttonCell11.Location = new Point(240, 7);
            this.buttonCell11.Name = "ButtonCell5";
            this.buttonCell11.PressedBackColor = Color.Transparent;
            this.buttonCell11.PressedBorderColor = Color.Transparent;
            this.buttonCell11.PressedForeColor = Color.Transparent;
            this.buttonCell11.Selectable = true;
            this.buttonCell11.Size = new Size(32, 17);
            // 
            // sortOrderActiveTop
            // 
            this.sortOrderActiveTop.CellTemplates.Add(this.textCell18);
            this.sortOrderActiveTop.CellTemplates.Add(this.buttonCell11);
            this.sortOrderActiveTop.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(Color.Gold, Color.Transparent, Color.Transparent, Color.DarkOrange, Resco.Controls.AdvancedList.FillDirection.Vertical);
            this.sortOrderActiveTop.Height = 30;
            this.sortOrderActiveTop.Name = "sortOrderActiveTop";
            // 
            // textCell19
            // 
            this.textCell19.Alignment = Resco.Controls.AdvancedList.Alignment.TopRight;
            this.textCell19.CellSource.ColumnIndex = 1;
            this.textCell19.Location = new Point(15, 0);
            this.textCell19.Name = "Name4";
            this.textCell19.Size = new Size(215, 30);
            this.textCell19.TextFont = new Font("Tahoma", 12F, FontStyle.Bold);
            // 
            // buttonCell12
            // 
            this.buttonCell12.BorderColor = Color.Transparent;
            this.buttonCell12.ImageDefault = (Image)resources.GetObject("buttonCell12.ImageDefault");
            this.buttonCell12.ImageDefaultVGA = (Image)resources.GetObject("buttonCell12.ImageDefaultVGA");
            this.buttonCell12.ImagePressed = (Image)resources.GetObject("buttonCell12.ImagePressed");
            this.buttonCell12.ImagePressedVGA = (Image)resources.GetObject("buttonCell12.ImagePressedVGA");
            this.buttonCell12.Location = new Point(240, 7);
            this.buttonCell12.Name = "ButtonCell6";
            this.buttonCell12.PressedBackColor = Color.Transparent;
            this.buttonCell12.PressedBorderColor = Color.Transparent;
            this.buttonCell12.PressedForeColor = Color.Transparent;
            this.buttonCell12.Selectable = true;
            this.buttonCell12.Size = new Size(32, 17);
            // 
            // sortOrderTop
            // 
            this.sortOrderTop.CellTemplates.Add(this.textCell19);
            this.sortOrderTop.CellTemplates.Add(this.buttonCell12);
            this.sortOrderTop.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(Color.Gainsboro, Color.Transparent, Color.Transparent, SystemColors.GrayText, Resco.Controls.AdvancedList.FillDirection.Vertical);
            this.sortOrderTop.Height = 30;
            this.sortOrderTop.Name = "sortOrderTop";
            // 
            // textCell20
            // 
            this.textCell20.Alignment = Resco.Controls.AdvancedList.Alignment.TopRight;
            this.textCell20.CellSource.ColumnIndex = 1;
            this.textCell20.Location = new Point(15, 0);
            this.textCell20.Name = "Name5";
            this.textCell20.Size = new Size(215, 30);
            this.textCell20.TextFont = new Font("Tahoma", 12F, FontStyle.Bold);
            // 
            // buttonCell13
            // 
            this.buttonCell13.BorderColor = Color.Transparent;
            this.buttonCell13.ImageDefault = (Image)resources.GetObject("buttonCell13.ImageDefault");
            this.buttonCell13.ImageDefaultVGA = (Image)resources.GetObject("buttonCell13.ImageDefaultVGA");
            this.buttonCell13.ImagePressed = (Image)resources.GetObject("buttonCell13.ImagePressed");
            this.buttonCell13.ImagePressedVGA = (Image)resources.GetObject("buttonCell13.ImagePressedVGA");
            this.buttonCell13.Location = new Point(275, 7);
            this.buttonCell13.Name = "ButtonCell7";
            this.buttonCell13.PressedBackColor = Color.Transparent;
            this.buttonCell13.PressedBorderColor = Color.Transparent;
            this.buttonCell13.PressedForeColor = Color.Transparent;
            this.buttonCell13.Selectable = true;
            this.buttonCell13.Size = new Size(32, 17);
            // 
            // sortOrderBottomActive
            // 
            this.sortOrderBottomActive.CellTemplates.Add(this.textCell20);
            this.sortOrderBottomActive.CellTemplates.Add(this.buttonCell13);
            this.sortOrderBottomActive.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(Color.Gold, Color.Transparent, Color.Transparent, Color.DarkOrange, Resco.Controls.AdvancedList.FillDirection.Vertical);
            this.sortOrderBottomActive.Height = 30;
            this.sortOrderBottomActive.Name = "sortOrderBottomActive";
            // 
            // textCell21
            // 
            this.textCell21.Alignment = Resco.Controls.AdvancedList.Alignment.TopRight;
            this.textCell21.CellSource.ColumnIndex = 1;
            this.textCell21.Location = new Point(15, 0);
            this.textCell21.Name = "Name6";
            this.textCell21.Size = new Size(215, 30);
            this.textCell21.TextFont = new Font("Tahoma", 12F, FontStyle.Bold);
            // 
            // buttonCell14
            // 
            this.buttonCell14.BorderColor = Color.Transparent;
            this.buttonCell14.ImageDefault = (Image)resources.GetObject("buttonCell14.ImageDefault");
            this.buttonCell14.ImageDefaultVGA = (Image)resources.GetObject("buttonCell14.ImageDefaultVGA");
            this.buttonCell14.ImagePressed = (Image)resources.GetObject("buttonCell14.ImagePressed");
            this.buttonCell14.ImagePressedVGA = (Image)resources.GetObject("buttonCell14.ImagePressedVGA");
            this.buttonCell14.Location = new Point(275, 7);
            this.buttonCell14.Name = "ButtonCell8";
            this.buttonCell14.PressedBackColor = Color.Transparent;
            this.buttonCell14.PressedBorderColor = Color.Transparent;
            this.buttonCell14.PressedForeColor = Color.Transparent;
            this.buttonCell14.Selectable = true;
            this.buttonCell14.Size = new Size(32, 17);
            // 
            // sortOrderBottom
            // 
            this.sortOrderBottom.CellTemplates.Add(this.textCell21);
            this.sortOrderBottom.CellTemplates.Add(this.buttonCell14);
            this.sortOrderBottom.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(Color.Gainsboro, Color.Transparent, Color.Transparent, SystemColors.GrayText, Resco.Controls.AdvancedList.FillDirection.Vertical);
            this.sortOrderBottom.Height = 30;
            this.sortOrderBottom.Name = "sortOrderBottom";
            // 
            // AddEditTemplateScreen
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(320, 214);
            this.ControlBox = false;
            this.Controls.Add(this._advancedList);
            this.Controls.Add(this.detailView);
            this.Controls.Add(this.topToolBar);
            this.Controls.Add(this.toolbar);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "AddEditTemplateScreen";
            this.Text = "FRS Mobile";
            this.Resize += AddEditTemplateScreen_Resize;
            this.KeyDown += AddEditTemplateScreen_KeyDown;
            this._advancedList.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// The _advanced list templates.
        /// </summary>
        private enum AdvListTemplates {
            /// <summary>
            /// The header row.
            /// </summary>
            HeaderRow, 

            /// <summary>
            /// The header no add.
            /// </summary>
            HeaderNoAdd, 

            /// <summary>
            /// The selected collapsed.
            /// </summary>
            SelectedCollapsed, 

            /// <summary>
            /// The collapsed.
            /// </summary>
            Collapsed,

            /// <summary>
            /// The active selected collapsed.
            /// </summary>
            ActiveSelectedCollapsed, 

            /// <summary>
            /// The active collapsed.
            /// </summary>
            ActiveCollapsed, 

            /// <summary>
            /// The sort order active.
            /// </summary>
            SortOrderActive, 

            /// <summary>
            /// The sort order.
            /// </summary>
            SortOrder, 

            /// <summary>
            /// The sort order top active.
            /// </summary>
            SortOrderTopActive, 

            /// <summary>
            /// The sort order top.
            /// </summary>
            SortOrderTop, 

            /// <summary>
            /// The sort order bottom active.
            /// </summary>
            SortOrderBottomActive, 

            /// <summary>
            /// The sort order bottom.
            /// </summary>
            SortOrderBottom
        }
    }
}
