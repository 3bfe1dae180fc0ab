/*
 * Shows a settings menu as a list of header rows and option rows, and opens a dialog when an
 * option row is chosen. The constructor fills the list through LoadSetupOptions, which records
 * each header's position in _headerRowIndexes, and then selects the first option.
 * OnActiveRowChanged moves the selection off header rows. OnRowEntered and the key and click
 * handlers pass the selected index to OpenSelectedSetupScreen, which maps positions 1 to 3 to
 * dialogs. Setup_Resize loads layout templates on the first resize and on each orientation change,
 * then resets the header label.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Velviza.Activation;
using Velviza.Frs.Database.Data;
using Microsoft.WindowsCE.Forms;
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;
using Resco.Controls.ScrollBar;

namespace Velviza.FRS.Mobile.Forms {
    public partial class SetupScreen : Form {
        #region Fields

        /// <summary>
        /// Positions of header rows in advancedList.DataRows; OnActiveRowChanged,
        /// AdvancedListCellClick and OnRowEntered check it so a header never opens a screen.
        /// </summary>
        private readonly List<int> _headerRowIndexes;
        /// <summary>
        /// Orientation the templates were last loaded for, compared in Setup_Resize to detect
        /// rotation.
        /// </summary>
        private ScreenOrientation _currentScreenOrientation;
        /// <summary>
        /// Stays false until the first Setup_Resize has loaded the templates; that first pass skips
        /// LoadSetupOptions because the constructor already filled the list.
        /// </summary>
        private bool _uiLoaded;

        #endregion

        #region Constructor

        public SetupScreen() {
            InitializeComponent();

            // Must be created before LoadSetupOptions, because the header loaders append to it.
            _headerRowIndexes = new List<int>();
            LoadSetupOptions();
            advancedList.Focus();
            // Row 1 is the preferences option, the first row after the System header at 0, so the
            // initial selection is never a header.
            advancedList.SelectedRow = advancedList.DataRows[1];
        }

        #endregion

        #region Methods

        #region Loading

        /// <summary>
        /// Called from Setup_Resize after setupHeader's template is loaded, so the label text is
        /// set again after each reload.
        /// </summary>
        private void LoadLabels() {
            setupHeader.Items[0].Text = FrsMobile.GetResourceString("SetupLabel");
        }

        #endregion

        private void AdvancedListKeyUp(object sender, KeyEventArgs e) {
            // Index 0, the System header, is skipped here; the Devices header at 4 still reaches
            // OpenSelectedSetupScreen but matches no case, so nothing opens.
            if (e.KeyCode == Keys.Enter && advancedList.SelectedRow.Index > 0) {
                //open setup screen
                OpenSelectedSetupScreen(advancedList.SelectedRow.Index);
            }
        }

        /// <summary>
        /// The index is a row position fixed by the Add order in LoadNoteTakingOptions: 1 is
        /// preferences, 2 is export maps and 3 is export traits. Any other value does nothing.
        /// </summary>
        private void OpenSelectedSetupScreen(int index) {
            switch (index) {
                case 1:
                    //show preferences setup
                    Cursor.Current = Cursors.WaitCursor;
                    // The wait cursor shows while the dialog is constructed and is reset before
                    // ShowDialog blocks; the using block disposes the dialog once it closes.
                    using (PreferencesScreen preferencesScreen = new PreferencesScreen {Owner = this}) {
                        Cursor.Current = Cursors.Default;
                        preferencesScreen.ShowDialog();
                    }
                    break;
                case 2:
                    //show the export maps screen
                    SystemData sysData = SystemData.Instance;
                    // Map export needs activation, checked against the stored registration number
                    // and code; without it only a message box is shown.
                    if (ProductActivation.IsFrsMobileActivated(sysData.NoteTakingRegistrationNumber, sysData.NoteTakingActivationCode)) {
                        Cursor.Current = Cursors.WaitCursor;
                        using (ExportSelectMapsScreen exportSelectMapsScreen = new ExportSelectMapsScreen()) {
                            Cursor.Current = Cursors.Default;
                            exportSelectMapsScreen.ShowDialog();
                        }
                    }
                    else {
                        MessageBox.Show(FrsMobile.GetResourceString("NoActivationNoExport"),
                                        FrsMobile.GetResourceString("FRSMobile"));
                    }
                    break;
                case 3:
                    Cursor.Current = Cursors.WaitCursor;
                    using (ExportTraitsScreen exportTraitsScreen = new ExportTraitsScreen()) {
                        Cursor.Current = Cursors.Default;
                        exportTraitsScreen.ShowDialog();
                    }
                    break;
            }
        }

        private void AdvancedListCellClick(object sender, CellEventArgs e) {
            //check if header
            if (advancedList.SelectedRow.Index > 0 && !_headerRowIndexes.Contains(advancedList.SelectedRow.Index)) {
                //open setup screen
                OpenSelectedSetupScreen(advancedList.SelectedRow.Index);
            }
        }

        /// <summary>
        /// The call order decides the row indexes: System header 0, options 1 to 3, Devices header
        /// 4, assuming the list starts empty.
        /// </summary>
        private void LoadSetupOptions() {
            LoadSystemHeader();

            LoadNoteTakingOptions();

            LoadDevicesHeader();
        }

        private void LoadDevicesHeader() {
            Row dataRow = new Row(0, 0, 2);
            dataRow[0] = FrsMobile.GetResourceString("DevicesLabel");
            dataRow[1] = FrsMobile.GetResourceString("DevicesSetupDescription");
            // Add returns the new row's index, which is recorded so header checks use the actual
            // position.
            int index = advancedList.DataRows.Add(dataRow);
            _headerRowIndexes.Add(index);
        }

        /// <summary>
        /// Reordering these three Add calls would change the indexes that OpenSelectedSetupScreen
        /// switches on, so its cases must change with them.
        /// </summary>
        private void LoadNoteTakingOptions() {
            //add notetaking preferences
            Row preferencesRow = new Row(1, 2, 2);
            preferencesRow[0] = FrsMobile.GetResourceString("PreferencesLabel");
            preferencesRow[1] = FrsMobile.GetResourceString("PreferencesDescription");
            advancedList.DataRows.Add(preferencesRow);

            //add export notetaking maps
            Row exportRow = new Row(1, 2, 2);
            exportRow[0] = FrsMobile.GetResourceString("ExportLabel");
            exportRow[1] = FrsMobile.GetResourceString("ExportDescription");
            advancedList.DataRows.Add(exportRow);

            //add export traits option
            Row traitRow = new Row(1, 2, 2);
            traitRow[0] = FrsMobile.GetResourceString("ExportTraitsLabel");
            traitRow[1] = FrsMobile.GetResourceString("ExportTraitsDescription");
            advancedList.DataRows.Add(traitRow);
        }

        private void LoadSystemHeader() {
            Row dataRow = new Row(0, 0, 2);
            dataRow[0] = FrsMobile.GetResourceString("SystemLabel");
            dataRow[1] = FrsMobile.GetResourceString("SystemSettingsDescription");
            // Added first, so this header sits at index 0, which the index > 0 checks rely on.
            int index = advancedList.DataRows.Add(dataRow);
            _headerRowIndexes.Add(index);
        }

        private void bottomToolbar_Click(object sender, EventArgs e) {
            // Only toolbar item 0 closes the form; any other item is ignored.
            if (toolbar.SelectedIndex == 0) {
                Close();
            }
        }

        private void Setup_Resize(object sender, EventArgs e) {
            // Runs on the first resize, then again only when the device orientation differs from
            // the stored one.
            if (!_uiLoaded || _currentScreenOrientation != SystemSettings.ScreenOrientation) {
                _currentScreenOrientation = SystemSettings.ScreenOrientation;
                string templateDirectory = FrsMobile.TemplatesDirectory;
                RescoTemplateOrientation orientation = FrsMobile.IsInPortraitMode ? RescoTemplateOrientation.Portrait : RescoTemplateOrientation.Landscape;

                RescoTemplateFetcher.LoadTemplate(toolbar, templateDirectory, RescoTemplate.ToolbarWithCloseButton, orientation);
                RescoTemplateFetcher.LoadTemplate(advancedList, templateDirectory, RescoTemplate.SetupList, orientation);
                RescoTemplateFetcher.LoadTemplate(setupHeader, templateDirectory, RescoTemplate.HeaderBarWithLabel, orientation);

                LoadLabels();
                // On a later orientation change the option rows are loaded again after the
                // templates; on the first pass only the flag is set.
                if (_uiLoaded) {
                    LoadSetupOptions();
                }
                else {
                    _uiLoaded = true;
                }
            }
        }

        private void OnActiveRowChanged(object sender, EventArgs e) {
            //check if selected row and if selected row is a header
            if (advancedList.SelectedRow != null) {
                int newIndex = advancedList.SelectedRow.Index;
                if (_headerRowIndexes.Contains(newIndex)) {
                    // For example, selecting header 0 moves the selection to row 1, while the
                    // Devices header at 4 is the last of five rows, so the selection moves up to
                    // 3.
                    if (newIndex < advancedList.DataRows.Count - 1) { //move down
                        newIndex++;
                    }
                    else { //move up
                        newIndex--;
                    }
                    advancedList.SelectedRow = advancedList.DataRows[newIndex];
                }
            }
        }

        private void OnRowEntered(object sender, RowEnteredEventArgs e) {
            //check if header
            if (_headerRowIndexes.Contains(e.RowIndex)) {
                return;
            }

            // Redraws the list before the modal dialog blocks this form.
            advancedList.Refresh();

            //open setup screen
            OpenSelectedSetupScreen(advancedList.SelectedRow.Index);
        }

        #endregion
    }
}
