/*
 * Shows the system traits from SelectSystemTraitsLogic in a Resco advanced list and lets the user
 * check, expand, add, edit and delete them. Each row's checked and expanded state lives in its
 * template indexes, while _logic.RowSelected holds the checked flag for each row index.
 * ValidateData sets the starting templates as rows are bound, and clicks or the Enter key toggle
 * them through SwitchTemplate. Add, edit and delete rebuild the list by calling ClearLists,
 * clearing DataRows and binding AllSystemTraits again. The resize handler loads the orientation's
 * templates, and the Save toolbar item calls _logic.Save and ends the dialog with OK.
 */
using System;
using System.Windows.Forms;
using Velviza.FRS.Base.GuiLogic;
using Resco.Controls.AdvancedList;
using Cursor = System.Windows.Forms.Cursor;
using Cursors = System.Windows.Forms.Cursors;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Velviza.FRS.Mobile.Forms
{
    public partial class SelectSystemTraits : Form
    {
        /// <summary>
        /// Templates within the RowTemplates.Xml file that are for this screen.
        /// </summary>
        ///<remarks>
        /// If you change these constant you must change there respective templates within the RowTemplates.Xml
        ///</remarks>
        internal enum AdvListTemplates
        {
            /// <summary>
            /// Each value is a template position used as a row's TemplateIndex or
            /// SelectedTemplateIndex. The Active variants are the ones shown for the selected row.
            /// </summary>
            Header = 0,
            CheckedCollapsed = 1,
            UnCheckedCollapsed = 2,
            ActiveCheckedExpanded = 3,
            ActiveUnCheckedExpanded = 4,
            ActiveCheckedCollapsed = 5,
            ActiveUnCheckedCollapsed = 6
        }

        /// <summary>
        /// _logic must exist before DataSource is set, because advancedList1_ValidateData reads
        /// _logic.RowSelected for each bound row.
        /// </summary>
        public SelectSystemTraits()
        {
            InitializeComponent();

            _logic = new SelectSystemTraitsLogic();

            advancedList1.DataSource = _logic.AllSystemTraits;
            advancedList1.Focus(); //set focus to the advanced list
        }

        /// <summary>
        /// DataRows is cleared before binding again so that old rows are not left in the list;
        /// ValidateData then sets each new row's templates from RowSelected.
        /// </summary>
        public void LoadTraits()
        {
            _logic.ClearLists();
            advancedList1.DataRows.Clear();
            advancedList1.DataSource = _logic.AllSystemTraits;
        }

        private void advancedList1_ButtonClick(object sender, CellEventArgs e)
        {
            // CellIndex is the cell's position in the loaded row template; cells 2 and 4 are not
            // handled, so clicking them does nothing.
            switch (e.CellIndex)
            {
                case 0:
                    SwapRowTemplateCheckedUnchecked(e.DataRow);
                    break;
                case 1: //add a trait
                    Cursor.Current = Cursors.WaitCursor;
                    // The wait cursor only covers building the dialog and is reset before
                    // ShowDialog blocks.
                    var newTraitScreen = new AddEditTraitScreen(_logic.AllSystemTraits);
                    Cursor.Current = Cursors.Default;
                    var result = newTraitScreen.ShowDialog();
                    // The list is rebuilt only when the dialog returns OK.
                    if (result == DialogResult.OK)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        advancedList1.SuspendRedraw();
                        _logic.ClearLists();
                        advancedList1.DataRows.Clear();
                        // ResizeRowSelected runs before binding again because ValidateData indexes
                        // RowSelected by each row's insert index.
                        _logic.ResizeRowSelected();
                        advancedList1.DataSource = _logic.AllSystemTraits;

                        //select the newly added trait
                        var newTraitIndex = _logic.AllSystemTraits.FindIndex(trait => trait.Name.CompareTo(newTraitScreen.NewTraitName) == 0);
                        // FindIndex returns -1 when no name compares equal to NewTraitName, and
                        // then the selection is left unchanged. Otherwise the index can be used on
                        // DataRows because the rows were just bound from AllSystemTraits in the
                        // same order.
                        if (newTraitIndex >= 0)
                        {
                            advancedList1.SelectedRow = advancedList1.DataRows[newTraitIndex];
                        }
                        advancedList1.ResumeRedraw();
                        Cursor.Current = Cursors.Default;
                    }
                    // The dialog is disposed whether or not it returned OK.
                    newTraitScreen.Dispose();
                    break;
                case 3: //expand or collapse a trait
                    // The clicked row is selected first, so the new SelectedTemplateIndex applies
                    // to the row that is shown as selected.
                    advancedList1.SelectedRow = advancedList1.DataRows[e.RowIndex];
                    // Only the selected-row template changes here. For example, 6 (active
                    // unchecked collapsed) becomes 4 (expanded), and a second click turns 4 back
                    // into 6.
                    e.DataRow.SelectedTemplateIndex = SwitchTemplate(e.DataRow.SelectedTemplateIndex, true);
                    break;
                case 5: //edit a trait
                    Cursor.Current = Cursors.WaitCursor;
                    // The dialog's result is ignored, and the list is always reloaded afterwards.
                    var editTraitScreen = new AddEditTraitScreen(_logic.AllSystemTraits[e.RowIndex], _logic.AllSystemTraits, false);
                    Cursor.Current = Cursors.Default;
                    editTraitScreen.ShowDialog();
                    editTraitScreen.Dispose();
                    Cursor.Current = Cursors.WaitCursor;
                    advancedList1.SuspendRedraw();
                    LoadTraits();
                    advancedList1.ResumeRedraw();
                    Cursor.Current = Cursors.Default;
                    break;
                case 6: //delete a trait
                    if (DialogResult.Yes == FrsMobile.DisplayYesNoConfirmationFromResource("DeleteTraitConfirmationPrompt"))
                    {
                        // The row to delete is taken from SelectedRow rather than from e.RowIndex.
                        var row = advancedList1.SelectedRow.Index;
                        // When DeleteTrait returns false, an error message is shown and the list
                        // is left as it was.
                        if (_logic.DeleteTrait(row) == false) //delete trait in database
                        {
                            FrsMobile.DisplayMessageFromResource("DeleteTraitErrorMessage");
                        }
                        else
                        {
                            advancedList1.SuspendRedraw();
                            _logic.ClearLists();
                            advancedList1.DataRows.Clear();
                            _logic.ResizeRowSelected();
                            advancedList1.DataSource = _logic.AllSystemTraits;

                            advancedList1.ResumeRedraw();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Enter toggles the selected row's checked state the same way that cell 0 does, and Escape
        /// closes the form.
        /// </summary>
        private void advancedList1_KeyUp(object sender, KeyEventArgs e)
        {
            //check for key entered event to swap the value of the selected row
            if (e.KeyCode == Keys.Enter && advancedList1.SelectedRow != null)
            {
                SwapRowTemplateCheckedUnchecked(advancedList1.SelectedRow);
            }

            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        private void advancedList1_RowSelect(object sender, RowEventArgs e)
        {
            // The row's unselected template decides which active template it shows. The list-wide
            // SelectedTemplateIndex is set as well. Rows with any other TemplateIndex keep their
            // current templates.
            if (e.DataRow.TemplateIndex == (int)AdvListTemplates.CheckedCollapsed)
            {
                e.DataRow.SelectedTemplateIndex = (int)AdvListTemplates.ActiveCheckedCollapsed;
                advancedList1.SelectedTemplateIndex = (int)AdvListTemplates.ActiveCheckedCollapsed;
            }
            else if (e.DataRow.TemplateIndex == (int)AdvListTemplates.UnCheckedCollapsed)
            {
                e.DataRow.SelectedTemplateIndex = (int)AdvListTemplates.ActiveUnCheckedCollapsed;
                advancedList1.SelectedTemplateIndex = (int)AdvListTemplates.ActiveUnCheckedCollapsed;
            }
        }

        private void advancedList1_ValidateData(object sender, ValidateDataArgs e)
        {
            // Every row starts collapsed, and its checked state comes from RowSelected at its
            // insert index, so RowSelected must have an entry for each bound row.
            if (_logic.RowSelected[e.InsertIndex])
            {
                e.DataRow.TemplateIndex = (int)AdvListTemplates.CheckedCollapsed;
                e.DataRow.SelectedTemplateIndex = (int)AdvListTemplates.ActiveCheckedCollapsed;
            }
            else
            {
                e.DataRow.TemplateIndex = (int)AdvListTemplates.UnCheckedCollapsed;
                e.DataRow.SelectedTemplateIndex = (int)AdvListTemplates.ActiveUnCheckedCollapsed;
            }
        }

        /// <summary>
        /// Determines if the template is checked by its template index.
        /// </summary>
        /// <param name="index">Index of the template.</param>
        /// <returns>True if the template index is the checked template</returns>
        private static bool IsCheckedTemplate(int index)
        {
            // Only the checked variants return true. The Header and all unchecked indexes return
            // false.
            return (index == (int)AdvListTemplates.ActiveCheckedExpanded || 
                index == (int)AdvListTemplates.CheckedCollapsed || 
                index == (int)AdvListTemplates.ActiveCheckedCollapsed);
        }

        private void LoadLabels()
        {
            // The header text and the first toolbar item's text come from resources. This runs
            // after each template load in the resize handler, and the toolbar template must supply
            // item 0.
            advancedList1.HeaderRow.StringData = new[] {FrsMobile.GetResourceString("AllTraitsLabel")};
            toolbarControl1.Items[0].Text = FrsMobile.GetResourceString("SaveLabel");
        }

        private void SelectSystemTraits_Resize(object sender, EventArgs e)
        {
            // The handler acts on the first resize and on any later orientation change; other
            // resizes do nothing.
            if (!_uiLoaded || _currentScreenOrientation != Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation)
            {
                _currentScreenOrientation = Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation;

                var templatesDirectory = FrsMobile.TemplatesDirectory;
                var orientation = FrsMobile.IsInPortraitMode
                    ? RescoTemplateOrientation.Portrait
                    : RescoTemplateOrientation.Landscape;

                RescoTemplateFetcher.LoadTemplate(toolbarControl1, templatesDirectory, RescoTemplate.ToolbarWithMediumAndCloseButtons, orientation);
                RescoTemplateFetcher.LoadTemplate(advancedList1, templatesDirectory, RescoTemplate.TraitsListExpandable, orientation);

                LoadLabels();

                // After an orientation change the list is bound again so its rows pick up the new
                // templates; on the first pass the constructor's binding stays in place.
                if (_uiLoaded)
                {
                    advancedList1.DataSource = _logic.AllSystemTraits;
                }
                else
                {
                    _uiLoaded = true;
                }
            }
        }

        /// <summary>
        /// Change the template of the current row and maintain its original checked or unchecked status.
        /// </summary>
        /// <param name="row">
        /// Row to switch the template of.
        /// </param>
        private void SwapRowTemplateCheckedUnchecked(Row row)
        {
            //swap the selected template when clicked but maintain the checked status
            if (IsCheckedTemplate(row.TemplateIndex))
            {
                // RowSelected is set to the opposite of the current state. This happens before the
                // templates are swapped, so IsCheckedTemplate still sees the old template.
                _logic.RowSelected[row.Index] = false;
            }
            else
            {
                _logic.RowSelected[row.Index] = true;
            }

            // Both indexes go through the checked/unchecked swap table. For example, TemplateIndex
            // 2 with SelectedTemplateIndex 6 becomes 1 with 5, and expansion is kept.
            row.TemplateIndex = SwitchTemplate(row.TemplateIndex, false);
            row.SelectedTemplateIndex = SwitchTemplate(row.SelectedTemplateIndex, false);

            //user should remain on the row selected when switching templates
            advancedList1.SelectedRow = advancedList1.DataRows[row.Index];
            // Update repaints the list so the swapped templates show at once.
            advancedList1.Update();
        }

        /// <summary>
        /// Change the current template based on whether it was the expand button clicked or the selection of the row that triggered the switch.
        /// </summary>
        ///<remarks>
        /// If you change these values you must change the values within the RowTemplates.Xml file
        ///</remarks>
        /// <param name="currentTemplateIndex">
        /// The index of the current template.
        /// </param>
        /// <param name="expandButtonClicked">
        /// The method was fired by the expand button click event. 
        /// </param>
        private static int SwitchTemplate(int currentTemplateIndex, bool expandButtonClicked)
        {
            // Any index not matched below, such as Header, returns UnCheckedCollapsed. For
            // example, CheckedCollapsed with expandButtonClicked true gives 2.
            var newTemplate = (int)AdvListTemplates.UnCheckedCollapsed;

            // The expand branch switches between expanded and collapsed and keeps the checked
            // state. An unselected UnCheckedCollapsed row goes straight to the active expanded
            // template.
            if (expandButtonClicked)
            {
                //when the button is clicked then turn expansion on
                if (currentTemplateIndex == (int)AdvListTemplates.UnCheckedCollapsed)
                {
                    newTemplate = (int)AdvListTemplates.ActiveUnCheckedExpanded;
                }
                else if (currentTemplateIndex == (int)AdvListTemplates.ActiveUnCheckedCollapsed)
                {
                    newTemplate = (int)AdvListTemplates.ActiveUnCheckedExpanded;
                }
                else if (currentTemplateIndex == (int)AdvListTemplates.ActiveUnCheckedExpanded)
                {
                    newTemplate = (int)AdvListTemplates.ActiveUnCheckedCollapsed;
                }
                else if (currentTemplateIndex == (int)AdvListTemplates.ActiveCheckedExpanded)
                {
                    newTemplate = (int)AdvListTemplates.ActiveCheckedCollapsed;
                }
                else if (currentTemplateIndex == (int)AdvListTemplates.ActiveCheckedCollapsed)
                {
                    newTemplate = (int)AdvListTemplates.ActiveCheckedExpanded;
                }
            }
            else //this case is from when swaping the trait checked and unchecked status
            {
                // The swap branch switches between checked and unchecked and keeps the expansion
                // and active state, for example 3 to 4 and 5 to 6.
                if (currentTemplateIndex == (int)AdvListTemplates.UnCheckedCollapsed)
                {
                    newTemplate = (int)AdvListTemplates.CheckedCollapsed;
                }
                else if (currentTemplateIndex == (int)AdvListTemplates.ActiveUnCheckedExpanded)
                {
                    newTemplate = (int)AdvListTemplates.ActiveCheckedExpanded;
                }
                else if (currentTemplateIndex == (int)AdvListTemplates.ActiveUnCheckedCollapsed)
                {
                    newTemplate = (int)AdvListTemplates.ActiveCheckedCollapsed;
                }
                else if (currentTemplateIndex == (int)AdvListTemplates.CheckedCollapsed)
                {
                    newTemplate = (int)AdvListTemplates.UnCheckedCollapsed;
                }
                else if (currentTemplateIndex == (int)AdvListTemplates.ActiveCheckedExpanded)
                {
                    newTemplate = (int)AdvListTemplates.ActiveUnCheckedExpanded;
                }
                else if (currentTemplateIndex == (int)AdvListTemplates.ActiveCheckedCollapsed)
                {
                    newTemplate = (int)AdvListTemplates.ActiveUnCheckedCollapsed;
                }
            }

            return newTemplate;
        }

        private void toolbarControl1_ItemEntered(object sender, EventArgs e)
        {
            // The item indexes come from the loaded toolbar template; index 1 falls to the default
            // case.
            switch (toolbarControl1.SelectedIndex)
            {
                case 0: //Save
                    // Setting DialogResult to OK closes a form shown with ShowDialog, so no
                    // explicit Close is needed here.
                    _logic.Save();
                    DialogResult = DialogResult.OK;
                    break;
                case 2: //Close
                    DialogResult = DialogResult.Cancel;
                    Close();
                    break;
                default:
                    // Any unmapped toolbar index shows its number in a message box.
                    MessageBox.Show("Unhandeld item Index Clicked: Index:" + toolbarControl1.SelectedIndex);
                    break;
            }
        }
    }
}
