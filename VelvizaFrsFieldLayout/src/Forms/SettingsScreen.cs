/*
 * Settings form that lets the user pick measurement units and UI language, backed by the shared
 * SystemData singleton. The constructor builds the controls and copies the stored enum values into
 * the two combo boxes as selected indexes. Save writes the indexes back as enum values, persists
 * them and switches the UI culture. Closing by any route checks whether the selections differ from
 * the stored values and asks whether to save. Resize loads an orientation-specific toolbar
 * template once and again after each rotation, then reapplies localized labels.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Velviza.FRS.Base;
using Velviza.Frs.Database.Data;
using Resco.Controls.CommonControls;
using Resco.Controls.DetailView;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace Velviza.Frs.FieldLayout.Forms
{
    public class SettingsScreen : Form
    {
        /// <summary>
        /// Positions in toolBar.Items: Save is first, the item at index 1 is a fixed-size spacer
        /// with no action, and Close is third.
        /// </summary>
        private const int CloseButtonIndex = 2;
        private const int SaveButtonIndex = 0;

        // ReSharper disable InconsistentNaming
        private const string Toolbar240X320TemplateFile = "ToolbarWithMenuButton240x320.xml";
        private const string Toolbar320X240TemplateFile = "ToolbarWithMenuButton320x240.xml";

        private readonly SystemData _systemData;

        /// <summary>
        /// Orientation used for the last toolbar template load, compared on each resize to detect a
        /// rotation.
        /// </summary>
        private ScreenOrientation _previousScreenOrientation;
        /// <summary>
        /// False until the first Resize has loaded a toolbar template, which forces that first load
        /// whatever the orientation.
        /// </summary>
        private bool _templatesLoaded;
        private readonly IContainer components = null;
        private ToolbarControl toolBar;
        private ToolbarItem toolbarItem1;
        private ToolbarItem toolbarItem2;
        private ToolbarItem toolbarItem3;
        private DetailView detailView;
        private ItemComboBox cboUnits;
        private ItemComboBox cboLanguage;
        private Resco.Controls.CommonControls.ToolbarControl headerBar;
        private Resco.Controls.CommonControls.ToolbarItem lblHeader;
        private Resco.Controls.CommonControls.ToolbarItem Header;
        private Resco.Controls.OutlookControls.ImageButton btnGpsSetup;

        public SettingsScreen()
        {
            InitializeComponent();

            _systemData = SystemData.Instance;

            // Runs after InitializeComponent so the combo boxes exist before their selections are
            // set.
            LoadSettings();
        }

        /// <summary>
        /// Fired by the toolbar's ItemEntered event; the spacer at index 1 matches no case and does
        /// nothing.
        /// </summary>
        private void ToolbarClick(object sender, EventArgs e)
        {
            switch (toolBar.SelectedIndex)
            {
                case SaveButtonIndex:
                    HandleSaveButtonClicked();
                    break;
                case CloseButtonIndex:
                    HandleCloseButtonClicked();
                    break;
            }
        }

        private void LoadLabelsFromResource()
        {
            headerBar.Items[0].Text = FrsFieldLayout.GetResourceString("SettingsLabel");
            // The label text comes from resources, and the colon is appended with the invariant
            // culture so it is the same in every language.
            cboUnits.Label = string.Format(CultureInfo.InvariantCulture, "{0}:", FrsFieldLayout.GetResourceString("UnitsLabel"));
            cboLanguage.Label = string.Format(CultureInfo.InvariantCulture, "{0}:", FrsFieldLayout.GetResourceString("LanguageLabel"));
            btnGpsSetup.TextDefault = FrsFieldLayout.GetResourceString("DiagnosticsLabel");
            
            // Only the Save item gets a text here; the Close item shows its images only.
            toolBar.Items[SaveButtonIndex].Text = FrsFieldLayout.GetResourceString("SaveLabel");
        }

        private void LoadSettings()
        {
            // Combo item order must match the enum's integer values, because the enum is cast
            // straight to a selected index.
            cboUnits.SelectedIndex = (int)_systemData.CurrentUnits;
            cboLanguage.SelectedIndex = (int)_systemData.CurrentLanguage;
        }

        private void SaveSettings()
        {
            // Enum.ToObject turns the selected index back into the enum, the reverse of the cast
            // in LoadSettings.
            _systemData.CurrentUnits = (SystemData.Unit)Enum.ToObject(typeof(SystemData.Unit), cboUnits.SelectedIndex);
            _systemData.CurrentLanguage = (SystemData.Language)Enum.ToObject(typeof(SystemData.Language), cboLanguage.SelectedIndex);

            _systemData.Save();

            // The culture switch comes after Save, so the new language takes effect only once the
            // values are persisted.
            FrsFieldLayout.UICulture = _systemData.CurrentLanguageCulture;
        }

        /// <summary>
        /// Compares the on-screen choices with the stored values, so after SaveSettings it returns
        /// false.
        /// </summary>
        private bool SettingsAreDirty()
        {
            // Units
            if (cboUnits.SelectedIndex != (int)_systemData.CurrentUnits)
            {
                return true;
            }

            //Language
            if (cboLanguage.SelectedIndex != (int)_systemData.CurrentLanguage)
            {
                return true;
            }

            return false;
        }

        private void HandleSaveButtonClicked()
        {
            // Saving first means the Closing handler raised by Close() sees no changes and does
            // not prompt.
            SaveSettings();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void HandleCloseButtonClicked()
        {
            Close();
        }

        /// <summary>
        /// Yes saves and lets the form close, No closes without saving, and Cancel sets e.Cancel so
        /// the form stays open.
        /// </summary>
        private void SettingsScreen_Closing(object sender, CancelEventArgs e)
        {
            if (SettingsAreDirty())
            {
                DialogResult dialogResult = FrsFieldLayout.DisplayYesNoCancelConfirmation(FrsFieldLayout.GetResourceString("PreferencesDirtyPrompt"));

                switch (dialogResult)
                {
                    case DialogResult.Yes:
                        SaveSettings();
                        break;
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                }
            }
        }

        private void SettingsScreen_Resize(object sender, EventArgs e)
        {
            // Portrait (0° or 180°) uses the 240x320 toolbar template and landscape uses 320x240.
            if (!_templatesLoaded || _previousScreenOrientation != SystemSettings.ScreenOrientation)
            {
                // The templates only need to be loaded once and whenever the screen's rotation changes
                if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle0 || SystemSettings.ScreenOrientation == ScreenOrientation.Angle180)
                {
                    toolBar.LoadXml(System.IO.Path.Combine(FrsFieldLayout.TemplatesDirectory, Toolbar240X320TemplateFile));
                }
                else
                {
                    toolBar.LoadXml(System.IO.Path.Combine(FrsFieldLayout.TemplatesDirectory, Toolbar320X240TemplateFile));
                }

                // Labels are reapplied after every template load so the toolbar's Save item gets
                // its localized text each time the template is reloaded.
                LoadLabelsFromResource();

                _templatesLoaded = true;
                _previousScreenOrientation = SystemSettings.ScreenOrientation;
            }

            // Runs on every resize so the header item stretches to the form's current width while
            // keeping its height.
            headerBar.Items[0].CustomSize = new System.Drawing.Size(Width, headerBar.Items[0].CustomSize.Height);
        }

        private void SettingsScreen_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see these keys first; Tab or Enter moves focus down, and
            // Shift with them moves it up.
            if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                if (e.Modifiers == Keys.Shift)
                    TabHelper.PressUpKey();
                else
                    TabHelper.PressDownKey();
            }
        }

        private void OnGpsSetupClick(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            GpsScreen screen = new GpsScreen { Owner = this };

            Cursor.Current = Cursors.Default;

            screen.ShowDialog();
            screen.Dispose();
            
            // Set after the GPS dialog closes and is disposed, so NMEA parsing is switched off
            // once the user leaves that screen.
            Velviza.Gps.GpsData.Instance.DisableNmeaParsing = true;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls; the combo StringData order fixes the index-to-enum mapping used by
        /// LoadSettings and SaveSettings.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsScreen));
            this.toolBar = new Resco.Controls.CommonControls.ToolbarControl();
            this.toolbarItem1 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem2 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem3 = new Resco.Controls.CommonControls.ToolbarItem();
            this.detailView = new Resco.Controls.DetailView.DetailView();
            this.cboUnits = new Resco.Controls.DetailView.ItemComboBox();
            this.cboLanguage = new Resco.Controls.DetailView.ItemComboBox();
            this.headerBar = new Resco.Controls.CommonControls.ToolbarControl();
            this.Header = new Resco.Controls.CommonControls.ToolbarItem();
            this.btnGpsSetup = new Resco.Controls.OutlookControls.ImageButton();
            ((System.ComponentModel.ISupportInitialize)(this.btnGpsSetup)).BeginInit();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("toolBar.BackgroundImage")));
            this.toolBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolBar.EnableTouchScrolling = false;
            this.toolBar.Items.Add(this.toolbarItem1);
            this.toolBar.Items.Add(this.toolbarItem2);
            this.toolBar.Items.Add(this.toolbarItem3);
            this.toolBar.ItemsAlignment = Resco.Controls.CommonControls.Alignment.MiddleRight;
            this.toolBar.Location = new System.Drawing.Point(0, 185);
            this.toolBar.Name = "toolBar";
            this.toolBar.SelectedIndex = -1;
            this.toolBar.Size = new System.Drawing.Size(320, 29);
            this.toolBar.TabIndex = 13;
            this.toolBar.TouchSensitivity = 10;
            this.toolBar.ItemEntered += new System.EventHandler(this.ToolbarClick);
            // 
            // toolbarItem1
            // 
            this.toolbarItem1.CustomSize = new System.Drawing.Size(0, 0);
            this.toolbarItem1.FocusedColor = System.Drawing.Color.Transparent;
            this.toolbarItem1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.toolbarItem1.ForeColor = System.Drawing.Color.White;
            this.toolbarItem1.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImageDefault")));
            this.toolbarItem1.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImagePressed")));
            this.toolbarItem1.Name = "toolbarItem1";
            this.toolbarItem1.Text = "Save";
            this.toolbarItem1.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.WholeArea;
            // 
            // toolbarItem2
            // 
            this.toolbarItem2.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem2.CustomSize = new System.Drawing.Size(75, 29);
            this.toolbarItem2.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.toolbarItem2.Name = "toolbarItem2";
            this.toolbarItem2.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Normal;
            // 
            // toolbarItem3
            // 
            this.toolbarItem3.CustomSize = new System.Drawing.Size(0, 0);
            this.toolbarItem3.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImageDefault")));
            this.toolbarItem3.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImagePressed")));
            this.toolbarItem3.Name = "toolbarItem3";
            this.toolbarItem3.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.WholeArea;
            // 
            // detailView
            // 
            this.detailView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.detailView.Items.Add(this.cboUnits);
            this.detailView.Items.Add(this.cboLanguage);
            this.detailView.KeyNavigation = true;
            this.detailView.Location = new System.Drawing.Point(0, 29);
            this.detailView.Name = "detailView";
            this.detailView.Size = new System.Drawing.Size(320, 156);
            this.detailView.TabIndex = 6;
            // 
            // cboUnits
            // 
            this.cboUnits.AutoHeight = true;
            this.cboUnits.DropDownStyle = Resco.Controls.DetailView.RescoComboBoxStyle.DropDownList;
            this.cboUnits.Height = 23;
            this.cboUnits.Label = "Units:";
            this.cboUnits.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.cboUnits.LabelFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.cboUnits.LabelHeight = 15;
            this.cboUnits.Name = "cboUnits";
            this.cboUnits.SelectedIndex = 0;
            this.cboUnits.StringData = new string[] {
        "English",
        "Metric"};
            this.cboUnits.Style = Resco.Controls.DetailView.RescoItemStyle.Label;
            this.cboUnits.Text = "English";
            this.cboUnits.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.cboUnits.TextFont = new System.Drawing.Font("Tahoma", 11F);
            // 
            // cboLanguage
            // 
            this.cboLanguage.AutoHeight = true;
            this.cboLanguage.DropDownStyle = Resco.Controls.DetailView.RescoComboBoxStyle.DropDownList;
            this.cboLanguage.Height = 23;
            this.cboLanguage.Label = "Language:";
            this.cboLanguage.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.cboLanguage.LabelFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.cboLanguage.LabelHeight = 15;
            this.cboLanguage.Name = "cboLanguage";
            this.cboLanguage.SelectedIndex = 0;
            this.cboLanguage.StringData = new string[] {
        "English",
        "French",
        "German",
        "Italian",
        "Spanish"};
            this.cboLanguage.Style = Resco.Controls.DetailView.RescoItemStyle.Label;
            this.cboLanguage.Text = "English";
            this.cboLanguage.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.cboLanguage.TextFont = new System.Drawing.Font("Tahoma", 11F);
            // 
            // headerBar
            // 
            this.headerBar.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("headerBar.BackgroundImage")));
            this.headerBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerBar.Items.Add(this.Header);
            this.headerBar.Location = new System.Drawing.Point(0, 0);
            this.headerBar.Name = "headerBar";
            this.headerBar.SelectedIndex = -1;
            this.headerBar.Size = new System.Drawing.Size(320, 29);
            this.headerBar.TabIndex = 5;
            this.headerBar.TouchSensitivity = 10;
            // 
            // Header
            // 
            this.Header.BackColor = System.Drawing.Color.Transparent;
            this.Header.CustomSize = new System.Drawing.Size(320, 25);
            this.Header.FocusedColor = System.Drawing.Color.Transparent;
            this.Header.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.Header.ForeColor = System.Drawing.Color.White;
            this.Header.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.Header.Name = "Header";
            this.Header.StretchImage = true;
            this.Header.Text = "Preferences";
            this.Header.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Normal;
            // 
            // btnGpsSetup
            // 
            this.btnGpsSetup.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnGpsSetup.BackColor = System.Drawing.Color.Transparent;
            this.btnGpsSetup.BorderEnabled = true;
            this.btnGpsSetup.Checked = false;
            this.btnGpsSetup.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Black, Resco.Controls.OutlookControls.FillDirection.Vertical);
            this.btnGpsSetup.GradientColorsPressed = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.LightGray, Resco.Controls.OutlookControls.FillDirection.Vertical);
            this.btnGpsSetup.ImageAlignment = Resco.Controls.OutlookControls.Alignment.MiddleLeft;
            this.btnGpsSetup.Location = new System.Drawing.Point(113, 113);
            this.btnGpsSetup.Name = "btnGpsSetup";
            this.btnGpsSetup.Size = new System.Drawing.Size(94, 29);
            this.btnGpsSetup.TabIndex = 14;
            this.btnGpsSetup.TextDefault = "GPS Setup";
            this.btnGpsSetup.TextLocation = new System.Drawing.Point(-1, -1);
            this.btnGpsSetup.Click += new System.EventHandler(this.OnGpsSetupClick);
            // 
            // SettingsScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(320, 214);
            this.ControlBox = false;
            this.Controls.Add(this.btnGpsSetup);
            this.Controls.Add(this.detailView);
            this.Controls.Add(this.headerBar);
            this.Controls.Add(this.toolBar);
            this.KeyPreview = true;
            this.Name = "SettingsScreen";
            this.Text = "FRS Field Layout";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.SettingsScreen_Closing);
            this.Resize += new System.EventHandler(this.SettingsScreen_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SettingsScreen_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.btnGpsSetup)).EndInit();
            this.ResumeLayout(false);

        }    
    }
}
