using System;
using System.Windows.Forms;
using Velviza.FRS.Base.GuiLogic;
using Velviza.FRS.Mobile.Forms;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.Exceptions;
using Resco.Controls.AdvancedList;
// The row templates of TraitsListExpandable, which SelectSystemTraits shares.
using AdvListTemplates = Velviza.FRS.Mobile.Forms.SelectSystemTraits.AdvListTemplates;

namespace Velviza.FRS.Mobile.Controls
{
    /// <summary>
    /// The Traits tab of CollectDataScreen: the map's traits, ticked when the current template
    /// shows them (Velviza.FRS.Base's MapTraitsLogic). A trait ticked is added at the end of the template's
    /// order; the header's Add puts master traits on the map (SelectSystemTraits); an expanded
    /// row edits or deletes the map trait. Nothing is written until ApplySettings.
    /// </summary>
    public partial class MapTraits : UserControl
    {
        private readonly MapTraitsLogic _logic;

        public MapTraits()
        {
            InitializeComponent();
            _logic = new MapTraitsLogic();
        }

        public bool Dirty
        {
            get { return _logic.Dirty; }
        }

        /// <summary>
        /// How many traits the template will show once applied.
        /// </summary>
        public int SelectedTraitCount
        {
            get { return _logic.AllTraitsInTemplateAndMap.FindAll(t => t.InTemplate && t.Visible).Count; }
        }

        /// <summary>
        /// Reloads the traits from the map, dropping changes not applied.
        /// </summary>
        public void LoadTraits()
        {
            _logic.ClearLists();
            advancedList.DataRows.Clear();
            advancedList.DataSource = _logic.AllTraitsInTemplateAndMap;
        }

        public void LoadUserInterface(RescoTemplateOrientation orientation)
        {
            RescoTemplateFetcher.LoadTemplate(advancedList, FrsMobile.TemplatesDirectory, RescoTemplate.TraitsListExpandable, orientation);
            advancedList.HeaderRow.StringData = new[] { FrsMobile.GetResourceString("TraitsLabel") };
        }

        /// <summary>
        /// Writes the ticks and their order to the template.
        /// </summary>
        public void ApplySettings()
        {
            _logic.ApplyChanges();
            _logic.ClearLists();
        }

        public void MapTraits_KeyDown(object sender, KeyEventArgs e)
        {
            int index = advancedList.SelectedRow != null ? advancedList.SelectedRow.Index : -1;
            if (e.KeyCode == Keys.Down && index < advancedList.DataRows.Count - 1)
            {
                advancedList.SelectedRow = advancedList.DataRows[index + 1];
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Up && index > 0)
            {
                advancedList.SelectedRow = advancedList.DataRows[index - 1];
                e.Handled = true;
            }
        }

        public void MapTraits_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter ticks or unticks the selected trait.
            if (e.KeyCode == Keys.Enter && advancedList.SelectedRow != null)
            {
                SwapChecked(advancedList.SelectedRow);
            }
        }

        private void AdvancedListButtonClick(object sender, CellEventArgs e)
        {
            switch (e.CellIndex)
            {
                case 0: // tick or untick
                    SwapChecked(e.DataRow);
                    break;
                case 1: // header: add master traits to the map
                    using (var selectSystemTraits = new SelectSystemTraits())
                    {
                        if (selectSystemTraits.ShowDialog() == DialogResult.OK)
                        {
                            LoadTraits();
                        }
                    }
                    break;
                case 3: // expand or collapse
                    advancedList.SelectedRow = advancedList.DataRows[e.RowIndex];
                    SetTemplates(e.DataRow, IsChecked(e.DataRow), !IsExpanded(e.DataRow));
                    break;
                case 5: // edit the map trait
                    using (var editTraitScreen = new AddEditTraitScreen(_logic.AllTraitsInTemplateAndMap[e.RowIndex].MapTrait, _logic.ExistingSystemTraits, true))
                    {
                        editTraitScreen.ShowDialog();
                    }
                    LoadTraits();
                    break;
                case 6: // delete the trait from the map
                    if (DialogResult.Yes == FrsMobile.DisplayYesNoConfirmationFromResource("DeleteTraitConfirmationPrompt"))
                    {
                        try
                        {
                            _logic.DeleteTraitFromMap(_logic.AllTraitsInTemplateAndMap[e.RowIndex]);
                        }
                        catch (DatabaseException)
                        {
                            FrsMobile.DisplayMessageFromResource("DeleteTraitErrorMessage");
                        }
                        advancedList.DataRows.Clear();
                        advancedList.DataSource = _logic.AllTraitsInTemplateAndMap;
                    }
                    break;
            }
        }

        private void AdvancedListValidateData(object sender, ValidateDataArgs e)
        {
            MapTraitTemplateInfo trait = _logic.AllTraitsInTemplateAndMap[e.InsertIndex];
            SetTemplates(e.DataRow, trait.InTemplate && trait.Visible, false);
        }

        private void SwapChecked(Row row)
        {
            if (IsChecked(row))
            {
                _logic.RemoveTraitFromTemplate(row.Index);
            }
            else
            {
                _logic.AddTraitToTemplate(row.Index);
            }

            SetTemplates(row, !IsChecked(row), IsExpanded(row));
            advancedList.SelectedRow = row;
            advancedList.Update();
        }

        private static bool IsChecked(Row row)
        {
            return row.TemplateIndex == (int)AdvListTemplates.CheckedCollapsed;
        }

        private static bool IsExpanded(Row row)
        {
            return row.SelectedTemplateIndex == (int)AdvListTemplates.ActiveCheckedExpanded ||
                   row.SelectedTemplateIndex == (int)AdvListTemplates.ActiveUnCheckedExpanded;
        }

        private static void SetTemplates(Row row, bool isChecked, bool expanded)
        {
            row.TemplateIndex = (int)(isChecked ? AdvListTemplates.CheckedCollapsed : AdvListTemplates.UnCheckedCollapsed);
            if (expanded)
            {
                row.SelectedTemplateIndex = (int)(isChecked ? AdvListTemplates.ActiveCheckedExpanded : AdvListTemplates.ActiveUnCheckedExpanded);
            }
            else
            {
                row.SelectedTemplateIndex = (int)(isChecked ? AdvListTemplates.ActiveCheckedCollapsed : AdvListTemplates.ActiveUnCheckedCollapsed);
            }
        }
    }
}
