/*
 * Presents a form where the user picks an export folder and writes the system's traits to a file
 * through TraitExporter. The constructor and the Resize handler fill the detail view with the
 * export directory from SystemData, and the Resize handler also reloads the Resco templates on the
 * first resize and on each orientation change. Tapping the path item opens a folder picker that
 * saves the choice back to SystemData. The bottom toolbar's first item runs the export and its
 * third closes with Cancel. On a name clash the export asks the user, then appends or increments a
 * "(n)" suffix.
 */
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.FRS.Database.Export;
using Velviza.FRS.Logger;
using Microsoft.WindowsCE.Forms;
using Resco.Controls.CommonControls;
using Resco.Controls.DetailView;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Velviza.FRS.Mobile.Forms
{
    public class ExportTraitsScreen : Form
    {
        #region Class Private Variables

        private SystemData _systemData = null;
        /// <summary>
        /// Together with _uiLoaded, lets OnFormResize load templates on the first resize and
        /// afterwards only when the orientation differs from the one stored here.
        /// </summary>
        private ScreenOrientation _currentScreenOrientation;
        private bool _uiLoaded;
        private System.ComponentModel.IContainer components;
        private ToolbarControl topToolBar;
        private ToolbarItem Title;
        private ToolbarControl _toolbar;
        private ToolbarItem Seperator;
        private ToolbarItem SaveToolbar;
        private ToolbarItem CloseItem;
        private DetailView detailView_ExportTraits;
        private ItemLink itemLinkExportPath;
        private ToolbarItem ToolbarItem1;

        #endregion Class Private Variables

        #region Constructor

        public ExportTraitsScreen()
        {
            _systemData = SystemData.Instance;
            InitializeComponent();
            // Set before any template is loaded; OnFormResize later re-reads this field from the
            // detail view, and LoadLabels writes the directory into it again.
            itemLinkExportPath.Text = _systemData.ExportDirectory;
        }

        #endregion Constructor

        #region UI Events

        /// <summary>
        /// Loads the labels.
        /// </summary>
        private void LoadLabels()
        {
            _toolbar.Items[0].Text = FrsMobile.GetResourceString("Export");
            this.topToolBar.Items[0].Text = FrsMobile.GetResourceString("ExportTraitsLabel");
            this.itemLinkExportPath.Text = _systemData.ExportDirectory;
        }

        private void ToolbarItemEntered(object sender, EventArgs e)
        {
            // In the designer layout, index 0 is the Export button, 1 is the stretching spacer
            // (ignored) and 2 is the close button.
            switch (this._toolbar.SelectedIndex)
            {
                case 0:
                    ExportAndClose();
                    break;

                case 1:
                    break;

                case 2:
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                    break;

                default:
                    return;
            }
        }

        private void ExportAndClose()
        {
            _systemData = SystemData.Instance;
            // The shown path is saved to SystemData before the exporter is built, so it persists
            // even if the export fails.
            _systemData.ExportDirectory = this.itemLinkExportPath.Text;
            try
            {
                TraitExporter traitExporter = new TraitExporter(
                    FrsDatabase.Instance.System,
                    _systemData.DefaultTraitsFileName,
                    _systemData.ExportDirectory,
                    _systemData.CurrentLanguageCulture);
                // If the target already exists, Yes picks a free numbered name and No (the default
                // button) cancels without exporting.
                if (System.IO.File.Exists(traitExporter.FullOutputPath) == true)
                {
                    string fileExistsMsg = string.Format(FrsMobile.GetResourceString("FileExistsMessage"), (traitExporter.OutputFileName + ".csv"));
                    DialogResult tryAgainResult = MessageBox.Show(fileExistsMsg, "FRS Mobile", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (tryAgainResult == DialogResult.Yes)
                    {
                        // FullOutputPath is checked again after each rename, so the loop ends at
                        // the first name with no existing file.
                        while (System.IO.File.Exists(traitExporter.FullOutputPath) == true)
                        {
                            const char lp = '(';
                            const char rp = ')';
                            int lpIndex = traitExporter.OutputFileName.IndexOf(lp);
                            int rpIndex = traitExporter.OutputFileName.IndexOf(rp);
                            int num = 0;
                            // Example: "Traits" has no parentheses and becomes "Traits(1)"; on the
                            // next pass the indexes find "(1)", strNum is "1", num becomes 2, and
                            // the name becomes "Traits(2)".
                            if ((lpIndex != -1) || (rpIndex != -1))
                            {
                                string strNum = traitExporter.OutputFileName.Substring(lpIndex + 1, rpIndex - (lpIndex + 1));
                                num = int.Parse(strNum);
                                num++;
                                // The old suffix is rebuilt from num - 1, the value just parsed,
                                // so exactly that number is swapped for the next one.
                                traitExporter.OutputFileName = traitExporter.OutputFileName.Replace("(" + (num - 1) + ")", "(" + num + ")");
                            }
                            else
                            {
                                num = 1;
                                traitExporter.OutputFileName += "(" + num + ")";
                            }
                        }
                    }
                    else
                    {
                        // Returning here skips the export, the success message and the final Close
                        // below.
                        this.DialogResult = DialogResult.Cancel;
                        this.Close();
                        return;
                    }
                }
                // Reached when no file existed, or after the loop found an unused name.
                traitExporter.ExportTraits();
                MessageBox.Show(FrsMobile.GetResourceString("ExportSuccessful"), FrsMobile.GetResourceString("FRSMobile"));
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception exc)
            {
                // Any exception from building the exporter, parsing the suffix or exporting is
                // logged as a summary line, then as message and stack trace, and is shown to the
                // user with Cancel as the result.
                ErrorLogger.WriteErrorToLog("Unable to export traits.");
                ErrorLogger.WriteErrorToLog("GeneralException", exc.Message, exc.StackTrace);
                string msg = string.Format(FrsMobile.GetResourceString("ExportError2Parms"), FrsMobile.GetResourceString("TraitsLabel"), exc.Message);
                MessageBox.Show(msg);
                this.DialogResult = DialogResult.Cancel;
            }
            // Runs after both success and failure; only the declined overwrite returns earlier.
            this.Close();
        }

        private void detailView_ExportInfo_Click(object sender, Resco.Controls.DetailView.ItemEventArgs e)
        {
            OpenFolderDialog dialog;
            // Only item 0, the export path link, reacts to a click.
            switch (e.Index)
            {
                case 0:
                    dialog = new OpenFolderDialog();
                    // An OK choice is shown and saved to SystemData at once, so it persists even
                    // if the form is closed without exporting; the dialog is disposed either way.
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        this.itemLinkExportPath.Text = dialog.SelectedDirectoryPath;
                        _systemData = SystemData.Instance;
                        _systemData.ExportDirectory = this.itemLinkExportPath.Text;
                    }
                    dialog.Dispose();
                    break;
            }
        }

        private void OnFormResize(object sender, EventArgs e)
        {
            if ((!this._uiLoaded) || (this._currentScreenOrientation != SystemSettings.ScreenOrientation))
            {
                this._currentScreenOrientation = SystemSettings.ScreenOrientation;
                string templatesDirectory = FrsMobile.TemplatesDirectory;
                RescoTemplateOrientation orientation = FrsMobile.IsInPortraitMode ? RescoTemplateOrientation.Portrait : RescoTemplateOrientation.Landscape;

                RescoTemplateFetcher.LoadTemplate(this.detailView_ExportTraits, templatesDirectory,
                    RescoTemplate.ExportTraitsDetailView, orientation);

                // The path item is re-read from index 0 after the template loads, so later reads
                // of its text in ExportAndClose use the item that is on screen.
                this.itemLinkExportPath = ((object)this.detailView_ExportTraits.Items[0]) as ItemLink;

                RescoTemplateFetcher.LoadTemplate(this._toolbar, templatesDirectory, RescoTemplate.ToolbarWithMediumAndCloseButtons, orientation);
                RescoTemplateFetcher.LoadTemplate(topToolBar, templatesDirectory, RescoTemplate.HeaderBarWithLabel, orientation);

                // Runs after all three templates load because it writes into item 0 of both
                // toolbars and into the re-read path item.
                this.LoadLabels();
                this._uiLoaded = true;
            }
        }

        #endregion UI Events

        #region Form Initialization

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout; OnFormResize later loads Resco templates into the detail
        /// view and both toolbars.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportTraitsScreen));
            this.topToolBar = new Resco.Controls.CommonControls.ToolbarControl();
            this.ToolbarItem1 = new Resco.Controls.CommonControls.ToolbarItem();
            this._toolbar = new Resco.Controls.CommonControls.ToolbarControl();
            this.detailView_ExportTraits = new Resco.Controls.DetailView.DetailView();
            this.itemLinkExportPath = new Resco.Controls.DetailView.ItemLink();
            Resco.Controls.CommonControls.ToolbarItem toolbarItem2 = new Resco.Controls.CommonControls.ToolbarItem();
            Resco.Controls.CommonControls.ToolbarItem toolbarItem3 = new Resco.Controls.CommonControls.ToolbarItem();
            Resco.Controls.CommonControls.ToolbarItem toolbarItem4 = new Resco.Controls.CommonControls.ToolbarItem();
            this.SuspendLayout();
            // topToolBar
            this.topToolBar.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("topToolBar.BackgroundImage")));
            this.topToolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.topToolBar.Items.Add(this.ToolbarItem1);
            this.topToolBar.Location = new System.Drawing.Point(0, 0);
            this.topToolBar.Name = "topToolBar";
            this.topToolBar.SelectedIndex = -1;
            this.topToolBar.Size = new System.Drawing.Size(320, 29);
            this.topToolBar.TabIndex = 8;
            this.topToolBar.TouchSensitivity = 15;
            // ToolbarItem1
            this.ToolbarItem1.BackColor = System.Drawing.Color.Transparent;
            this.ToolbarItem1.CustomSize = new System.Drawing.Size(320, 29);
            this.ToolbarItem1.FocusedColor = System.Drawing.Color.White;
            this.ToolbarItem1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.ToolbarItem1.ForeColor = System.Drawing.Color.White;
            this.ToolbarItem1.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Stretch;
            this.ToolbarItem1.Name = "ToolbarItem1";
            this.ToolbarItem1.StretchImage = true;
            this.ToolbarItem1.Text = "Export Traits";
            this.ToolbarItem1.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.None;
            // _toolbar
            this._toolbar.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("_toolbar.BackgroundImage")));
            this._toolbar.BackgroundImageVGA = ((System.Drawing.Bitmap)(resources.GetObject("_toolbar.BackgroundImageVGA")));
            this._toolbar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._toolbar.EnableArrowsTransparency = false;
            this._toolbar.EnableTouchScrolling = false;
            this._toolbar.Items.Add(toolbarItem2);
            this._toolbar.Items.Add(toolbarItem3);
            this._toolbar.Items.Add(toolbarItem4);
            this._toolbar.ItemsAlignment = Resco.Controls.CommonControls.Alignment.BottomRight;
            this._toolbar.Location = new System.Drawing.Point(0, 185);
            this._toolbar.Name = "_toolbar";
            this._toolbar.SelectBeforeScrolling = false;
            this._toolbar.SelectedIndex = -1;
            this._toolbar.Size = new System.Drawing.Size(320, 29);
            this._toolbar.TabIndex = 3;
            this._toolbar.TouchSensitivity = 15;
            this._toolbar.ItemEntered += new System.EventHandler(this.ToolbarItemEntered);
            // detailView_ExportTraits
            this.detailView_ExportTraits.BackColor = System.Drawing.SystemColors.Window;
            this.detailView_ExportTraits.Dock = System.Windows.Forms.DockStyle.Fill;
            this.detailView_ExportTraits.Items.Add(this.itemLinkExportPath);
            this.detailView_ExportTraits.Location = new System.Drawing.Point(0, 29);
            this.detailView_ExportTraits.Name = "detailView_ExportTraits";
            this.detailView_ExportTraits.PagingStyle = Resco.Controls.DetailView.RescoPageStyle.TouchScrolling;
            this.detailView_ExportTraits.SeparatorWidth = 0;
            this.detailView_ExportTraits.Size = new System.Drawing.Size(320, 156);
            this.detailView_ExportTraits.TabIndex = 10;
            this.detailView_ExportTraits.TabStop = false;
            this.detailView_ExportTraits.ItemClick += new Resco.Controls.DetailView.ItemEventHandler(this.detailView_ExportInfo_Click);
            // itemLinkExportPath
            this.itemLinkExportPath.AutoHeight = true;
            this.itemLinkExportPath.Height = 27;
            this.itemLinkExportPath.Label = "Export Path:";
            this.itemLinkExportPath.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.itemLinkExportPath.LabelFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.itemLinkExportPath.Name = "itemLinkExportPath";
            this.itemLinkExportPath.Style = Resco.Controls.DetailView.RescoItemStyle.LabelAndText;
            this.itemLinkExportPath.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            // toolbarItem2
            toolbarItem2.BackColor = System.Drawing.Color.Transparent;
            toolbarItem2.CustomSize = new System.Drawing.Size(70, 29);
            toolbarItem2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            toolbarItem2.ForeColor = System.Drawing.Color.White;
            toolbarItem2.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem2.ImageDefault")));
            toolbarItem2.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem2.ImageDefaultVGA")));
            toolbarItem2.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem2.ImagePressed")));
            toolbarItem2.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem2.ImagePressedVGA")));
            toolbarItem2.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Fixed;
            toolbarItem2.Name = "toolbarItem2";
            toolbarItem2.Text = "Export";
            toolbarItem2.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Button;
            // toolbarItem3
            toolbarItem3.BackColor = System.Drawing.Color.Transparent;
            toolbarItem3.CustomSize = new System.Drawing.Size(75, 29);
            toolbarItem3.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Stretch;
            toolbarItem3.Name = "toolbarItem3";
            toolbarItem3.StretchImage = true;
            toolbarItem3.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.None;
            // toolbarItem4
            toolbarItem4.BackColor = System.Drawing.Color.Transparent;
            toolbarItem4.CustomSize = new System.Drawing.Size(30, 29);
            toolbarItem4.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem4.ImageDefault")));
            toolbarItem4.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem4.ImageDefaultVGA")));
            toolbarItem4.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem4.ImagePressed")));
            toolbarItem4.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem4.ImagePressedVGA")));
            toolbarItem4.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Fixed;
            toolbarItem4.Name = "toolbarItem4";
            toolbarItem4.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Button;
            // ExportTraitsScreen
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(320, 214);
            this.ControlBox = false;
            this.Controls.Add(this.detailView_ExportTraits);
            this.Controls.Add(this._toolbar);
            this.Controls.Add(this.topToolBar);
            this.MinimizeBox = false;
            this.Name = "ExportTraitsScreen";
            this.Text = "FRS Mobile";
            this.Resize += new System.EventHandler(this.OnFormResize);
            this.ResumeLayout(false);
        }

        #endregion Form Initialization
    }
}
