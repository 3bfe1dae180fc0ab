/*
 * A Windows CE form that shows and edits the units, language, date format and backup directory
 * held in SystemData.Instance. The Resize handler builds the UI. On the first resize, or after an
 * orientation change, it loads the Resco templates for that orientation, then the labels, the
 * combo box choices and the stored values. That order matters because the stored values are set as
 * indices into the lists just filled. The bottom toolbar saves, closes or toggles the shared soft
 * keyboard, whose panel sits inside the detail view only while it is attached.
 */
using System;
using System.Windows.Forms;
using Velviza.Frs.Database.Data;
using Velviza.FRS.Base;
using Microsoft.WindowsCE.Forms;
using Resco.Controls.DetailView;
using Resco.Controls.CommonControls;
using Velviza.FRS.Mobile.Keyboard;

namespace Velviza.FRS.Mobile.Forms
{
    public class PreferencesScreen : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private Resco.Controls.CommonControls.ToolbarControl header;
        private Resco.Controls.CommonControls.ToolbarControl toolbar;
        private Resco.Controls.DetailView.DetailView detailView;
        /// <summary>
        /// Orientation the templates were last loaded for, so the Resize handler can tell whether
        /// it must reload them.
        /// </summary>
        private ScreenOrientation _currentScreenOrientation;
        /// <summary>
        /// Stays false until the first Resize handling finishes, so the first resize always builds
        /// the UI even if the orientation matches the default field value.
        /// </summary>
        private bool _uiLoaded;

        #region keyboard

            /// <summary>
            /// Null while no keyboard is attached; SubscribeKeyboard sets it from the shared
            /// SoftKeyboard.Instance and UnsubscribeKeyboard clears it.
            /// </summary>
            private SoftKeyboard _softKeyboard;

        #endregion

        #region constructor/destructor

            protected override void Dispose( bool disposing)
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }

                base.Dispose(disposing);
            }

            private void InitializeComponent()
            {
                this.header = new Resco.Controls.CommonControls.ToolbarControl();
                this.toolbar = new Resco.Controls.CommonControls.ToolbarControl();
                this.detailView = new Resco.Controls.DetailView.DetailView();
                this.SuspendLayout();
                // 
                // header
                // 
                this.header.Dock = System.Windows.Forms.DockStyle.Top;
                this.header.Location = new System.Drawing.Point(0, 0);
                this.header.Name = "header";
                this.header.SelectedIndex = -1;
                this.header.Size = new System.Drawing.Size(320, 29);
                this.header.TabIndex = 0;
                this.header.TouchSensitivity = 15;
                // 
                // toolbar
                // 
                this.toolbar.Dock = System.Windows.Forms.DockStyle.Bottom;
                this.toolbar.ItemsAlignment = Resco.Controls.CommonControls.Alignment.Center;
                this.toolbar.Location = new System.Drawing.Point(0, 185);
                this.toolbar.Name = "toolbar";
                this.toolbar.SelectedIndex = -1;
                this.toolbar.Size = new System.Drawing.Size(320, 29);
                this.toolbar.TabIndex = 3;
                this.toolbar.TouchSensitivity = 15;
                this.toolbar.ItemEntered += new EventHandler(bottomToolbar_Click);
                // 
                // detailView
                // 
                this.detailView.Dock = System.Windows.Forms.DockStyle.Fill;
                this.detailView.KeyNavigation = true;
                this.detailView.Location = new System.Drawing.Point(0, 29);
                this.detailView.Name = "detailView";
                this.detailView.Size = new System.Drawing.Size(320, 156);
                this.detailView.TabIndex = 2;
                this.detailView.ItemClick += new Resco.Controls.DetailView.ItemEventHandler(detailView_ItemClick);
                // 
                // PreferencesScreen
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
                this.AutoScroll = true;
                this.ClientSize = new System.Drawing.Size(320, 214);
                this.ControlBox = false;
                this.Controls.Add(this.detailView);
                this.Controls.Add(this.toolbar);
                this.Controls.Add(this.header);
                this.KeyPreview = true;
                this.MinimizeBox = false;
                this.Name = "PreferencesScreen";
                this.Text = "Frs Mobile";
                this.Resize += new EventHandler(Preferences_Resize);
                this.KeyDown += new KeyEventHandler(Preferences_KeyDown);
                this.ResumeLayout(false);
            }

            /// <summary>
            /// The focus handlers are hooked after InitializeComponent because detailView does not
            /// exist before it runs.
            /// </summary>
            public PreferencesScreen()
            {
                InitializeComponent();
                detailView.ItemGotFocus += new ItemEventHandler(detailView_ItemGotFocus);
                detailView.ItemLostFocus += new ItemEventHandler(detailView_ItemLostFocus);
            }

        #endregion

        #region keyboard handling

            private void detailView_ItemLostFocus(object sender, ItemEventArgs e)
            {
                // Index of the last item on the current page; with FirstIndex 4 and Count 3 it is
                // 6.
                int lastVisibleIndex = this.detailView.CurrentPage.FirstIndex + this.detailView.CurrentPage.Count - 1;
                // The keyboard is hidden only when focus leaves that last visible item, not on
                // every focus change.
                if (this._softKeyboard != null && this._softKeyboard.KeyboardShowing && lastVisibleIndex == e.Index)
                {
                    this._softKeyboard.HideKeyboard();
                }
            }

            private void detailView_ItemGotFocus(object sender, ItemEventArgs e)
            {
                // When the keyboard is already up, it moves to the newly focused item's control
                // and label instead of staying on the old one.
                if (this._softKeyboard != null && this._softKeyboard.KeyboardShowing)
                {
                    this._softKeyboard.ShowKeyboard(this.detailView.SelectedItem.Control, this.detailView.SelectedItem.Label);
                }
            }

            /// <summary>
            /// The shared keyboard's panel is added as a child of detailView, so it must be removed
            /// again before the form goes away.
            /// </summary>
            private void SubscribeKeyboard()
            {
                _softKeyboard = SoftKeyboard.Instance;
                detailView.Controls.Add(_softKeyboard.KeyboardPanel);
            }

            /// <summary>
            /// Clearing the field makes the next ShowKeyboard subscribe again and re-add the panel.
            /// </summary>
            private void UnsubscribeKeyboard()
            {
                if (_softKeyboard != null)
                {
                    _softKeyboard.HideKeyboard();
                    detailView.Controls.Remove(_softKeyboard.KeyboardPanel);
                    _softKeyboard = null;
                }
            }

            private void HandleKeyboard()
            {
                if (_softKeyboard != null && _softKeyboard.KeyboardShowing)
                {
                    HideKeyboard();
                }
                else
                {
                    ShowKeyboard();
                }
            }

            private void ShowKeyboard()
            {
                if (_softKeyboard == null)
                {
                    SubscribeKeyboard();
                }

                // With no selected item the panel is attached but the keyboard is not shown.
                if (_softKeyboard != null && detailView.SelectedItem != null)
                {
                    _softKeyboard.ShowKeyboard(detailView.SelectedItem.Control, detailView.SelectedItem.Label);
                }
            }

            private void HideKeyboard()
            {
                if (_softKeyboard != null)
                {
                    _softKeyboard.HideKeyboard();
                    // The form detaches the panel whenever it hides the keyboard, so keeping the
                    // panel needs the focus handlers rather than this method.
                    UnsubscribeKeyboard();
                }
            }

        #endregion

        #region UI

            /// <summary>
            /// Items are looked up by name, so the loaded template must define these four items,
            /// and the header and toolbar must each have at least one item.
            /// </summary>
            private void LoadLabels()
            {
                header.Items[0].Text = FrsMobile.GetResourceString("PreferencesLabel");
                toolbar.Items[0].Text = FrsMobile.GetResourceString("SaveLabel");
                detailView.Items["Units"].Label = FrsMobile.GetResourceString("UnitsLabel") + ":";
                detailView.Items["Languages"].Label = FrsMobile.GetResourceString("LanguagesLabel") + ":";
                detailView.Items["DateFormat"].Label = FrsMobile.GetResourceString("DateFormatLabel") + ":";
                detailView.Items["BackupLog"].Label = FrsMobile.GetResourceString("BackupLogPathLabel") + ":";
            }

            /// <summary>
            /// LoadSystemPreferences and Save cast each list position to the matching enum value,
            /// so the order here must follow the enums: position 0 is English units and position 1
            /// is metric.
            /// </summary>
            private void LoadComboBoxes()
            {
                // The pattern test skips the item if the template gives it a type other than
                // ItemComboBox.
                if (detailView.Items["Units"] is ItemComboBox unitsCombobox)
                {
                    unitsCombobox.StringData = new string[] { FrsMobile.GetResourceString("EnglishUnitName"), FrsMobile.GetResourceString("MetricUnitName") };
                }

                if (detailView.Items["Languages"] is ItemComboBox languagesCombobox)
                {
                    languagesCombobox.StringData = new string[] { FrsMobile.GetResourceString("EnglishLanguageName") };
                }
            }

            private void LoadSystemPreferences()
            {
                SystemData systemData = SystemData.Instance;

                if (detailView.Items["Units"] is ItemComboBox unitsCombobox)
                {
                    unitsCombobox.SelectedIndex = (int)systemData.CurrentUnits;
                }

                if (detailView.Items["Languages"] is ItemComboBox languagesCombobox)
                {
                    languagesCombobox.SelectedIndex = (int)systemData.CurrentLanguage;
                }

                if (detailView.Items["DateFormat"] is ItemComboBox dateFormatCombobox)
                {
                    dateFormatCombobox.SelectedIndex = (int)systemData.CurrentDateFormat;
                }

                detailView.Items["BackupLog"].Text = systemData.BackupDirectory;
            }
        #endregion

        #region events

            /// <summary>
            /// Only index 3 is handled: the backup directory item's position in the template.
            /// </summary>
            private void detailView_ItemClick(object sender, ItemEventArgs e)
            {
                switch (e.Index)
                {
                    case 3: // directory
                        // The wait cursor covers only building the dialog and is reset before the
                        // dialog is shown.
                        Cursor.Current = Cursors.WaitCursor;
                        OpenFolderDialog ofd = new OpenFolderDialog();
                        Cursor.Current = Cursors.Default;

                        if (DialogResult.OK == ofd.ShowDialog())
                        {
                            this.detailView.Items["BackupLog"].Text = ofd.SelectedDirectoryPath;
                        }

                        // The dialog is disposed whether the user confirmed or cancelled.
                        ofd.Dispose();
                        break;
                }
            }

            private void bottomToolbar_Click(System.Object sender, System.EventArgs e)
            {
                // Only toolbar positions 0, 2 and 4 act; any other selected index does nothing.
                switch (toolbar.SelectedIndex)
                {
                    case 0: // Save
                        // The keyboard panel is detached first because both branches close the
                        // form.
                        UnsubscribeKeyboard();
                        Save();
                        break;
                    case 4: // Close
                        UnsubscribeKeyboard();
                        this.Close();
                        break;
                    case 2: // Keyboard
                        HandleKeyboard();
                        break;
                }
            }
        #endregion

        #region save

            /// <summary>
            /// Values move back by index cast, the reverse of LoadSystemPreferences, so an empty
            /// combo with index -1 would store -1 as the enum value.
            /// </summary>
            private void Save()
            {
                SystemData systemData = SystemData.Instance;

                if (detailView.Items["Units"] is ItemComboBox unitsCombobox)
                {
                    systemData.CurrentUnits = (SystemData.Unit)unitsCombobox.SelectedIndex;
                }

                if (detailView.Items["Languages"] is ItemComboBox languagesCombobox)
                {
                    systemData.CurrentLanguage = (SystemData.Language)languagesCombobox.SelectedIndex;
                }

                if (detailView.Items["DateFormat"] is ItemComboBox dateFormatCombobox)
                {
                    systemData.CurrentDateFormat = (SystemData.DateFormat)dateFormatCombobox.SelectedIndex;
                }

                systemData.BackupDirectory = detailView.Items["BackupLog"].Text;

                // Settings are persisted before the form closes, so closing never runs ahead of
                // the write.
                systemData.Save();
                Close();
            }

        #endregion

        # region events

            /// <summary>
            /// Tab and Enter are turned into simulated arrow-key presses, moving between detail
            /// items; setting Handled stops the default handling.
            /// </summary>
            private void Preferences_KeyDown(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Tab ||
                    e.KeyCode == Keys.Enter)
                {
                    e.Handled = true;

                    // The test needs Shift alone; Ctrl+Shift+Tab does not match and moves down.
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

            private void Preferences_Resize(object sender, EventArgs e)
            {
                // Reloading on every resize would reset edited values, so it happens only on first
                // load or a real orientation change.
                if (!_uiLoaded || _currentScreenOrientation != SystemSettings.ScreenOrientation)
                {
                    _currentScreenOrientation = SystemSettings.ScreenOrientation;
                    string templateDirectory = FrsMobile.TemplatesDirectory;
                    if (FrsMobile.IsInPortraitMode)
                    {
                        RescoTemplateFetcher.LoadTemplate(this.detailView, templateDirectory, RescoTemplate.PreferencesDetailView, RescoTemplateOrientation.Portrait);
                        RescoTemplateFetcher.LoadTemplate(this.toolbar, templateDirectory, RescoTemplate.ToolbarWithMediumKeyboardAndCloseButtons, RescoTemplateOrientation.Portrait);
                        RescoTemplateFetcher.LoadTemplate(this.header, templateDirectory, RescoTemplate.HeaderBarWithLabel, RescoTemplateOrientation.Portrait);
                    }
                    else
                    {
                        RescoTemplateFetcher.LoadTemplate(this.detailView, templateDirectory, RescoTemplate.PreferencesDetailView, RescoTemplateOrientation.Landscape);
                        RescoTemplateFetcher.LoadTemplate(this.toolbar, templateDirectory, RescoTemplate.ToolbarWithMediumKeyboardAndCloseButtons, RescoTemplateOrientation.Landscape);
                        RescoTemplateFetcher.LoadTemplate(this.header, templateDirectory, RescoTemplate.HeaderBarWithLabel, RescoTemplateOrientation.Landscape);
                    }
                    LoadLabels();
                    LoadComboBoxes();
                    LoadSystemPreferences();
                    // Focus goes to the detail view so that key navigation and the Tab handling
                    // work right after the UI is loaded.
                    detailView.Focus();
                    _uiLoaded = true;
                }
            }

        #endregion

    }
}
