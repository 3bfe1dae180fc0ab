/*
 * Shows an About screen on Windows CE with the application name, version, registration details and
 * contact details, split across pages of a Resco DetailView. The constructor only builds the
 * controls. The Resize handler loads orientation-specific templates, then fills the items from
 * resource strings, the SystemData singleton and the assembly version. The footer toolbar pages
 * through the view or closes the form, and the arrow keys also page. Before each page change the
 * handler shows or hides the previous and next buttons, widening or narrowing the spacer beside
 * each button so the remaining buttons keep their positions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Reflection;
using Resco.Controls.CommonControls;
using Resco.Controls.DetailView;

namespace Velviza.FRS.Mobile.Forms
{
    /// <summary>
    /// About screen.  This screen shows the version of FRSMobile.
    /// </summary>
    public class AboutScreen : Form
    {
        #region Constructors (1) 

        /// <summary>Default constructor.</summary>
        public AboutScreen()
        {
            // Content is not filled in here: text set in InitializeComponent is design-time only,
            // and the real values are loaded by OnFormResize.
            InitializeComponent();
        } 
        #endregion Constructors 

        #region Methods (15) 

        /// <summary>Sets the value of he labels.</summary>
        private void LoadLabels()
        {
            // Items are looked up by name, so each string key here must match a Name given to an
            // item in InitializeComponent.
            headerToolbar.Items[0].Text = FrsMobile.GetResourceString("AboutLabel");
            detailView.Items["ApplicationName"].Text = FrsMobile.GetResourceString("ApplicationName");
            // Prefixes "By " in code, so the CompanyName resource should hold only the name
            // itself.
            detailView.Items["CompanyName"].Text = "By " + FrsMobile.GetResourceString("CompanyName");
            detailView.Items["Copyright"].Text = FrsMobile.GetResourceString("Copyright");
            detailView.Items["RegistrationInformation"].Text = FrsMobile.GetResourceString("RegistrationInformationLabel");
            // A colon is appended to each label resource, so those resources should not end with
            // one.
            detailView.Items["Version"].Label = FrsMobile.GetResourceString("VersionLabel") + ":";
            detailView.Items["RegistrationNumber"].Label = FrsMobile.GetResourceString("RegistrationNumberLabel") + ":";
            detailView.Items["SerialNumber"].Label = FrsMobile.GetResourceString("SerialNumberLabel") + ":";
            detailView.Items["UnlockCode"].Label = FrsMobile.GetResourceString("UnlockCodeLabel") + ":";
            detailView.Items["ContactUs"].Label = FrsMobile.GetResourceString("ContactUsLabel");
            detailView.Items["ServiceNumber"].Label = FrsMobile.GetResourceString("ServiceNumberLabel") + ":";
            detailView.Items["ServiceNumber"].Text = FrsMobile.GetResourceString("ServiceNumber");
            detailView.Items["AfterHoursNumber"].Label = FrsMobile.GetResourceString("AfterHoursNumberLabel") + ":";
            detailView.Items["AfterHoursNumber"].Text = FrsMobile.GetResourceString("AfterHoursNumber");
            detailView.Items["Website"].Label = FrsMobile.GetResourceString("WebsiteLabel") + ":";
            detailView.Items["Website"].Text = FrsMobile.GetResourceString("Website");
            detailView.Items["Email"].Label = FrsMobile.GetResourceString("EmailLabel") + ":";
            detailView.Items["Email"].Text = FrsMobile.GetResourceString("Email");
        }

        /// <summary>Sets the value of the registration and activation information.</summary>
        private void LoadRegistrationInfo()
        {
            // Serial, registration and unlock values come from the shared SystemData instance, not
            // from resources.
            Velviza.Frs.Database.Data.SystemData systemData = Velviza.Frs.Database.Data.SystemData.Instance;
            detailView.Items["SerialNumber"].Text = systemData.NoteTakingSerialNumber;
            detailView.Items["RegistrationNumber"].Text = systemData.NoteTakingRegistrationNumber;
            detailView.Items["UnlockCode"].Text = systemData.NoteTakingActivationCode;
        }

        /// <summary>Sets the value of the application version.</summary>
        private void LoadAppVersion()
        {
            detailView.Items["Version"].Text = "Version: " + Assembly.GetExecutingAssembly().GetName().Version;
        }

        /// <summary>When a toolbar button is tapped, this method handles the event passed in.</summary>
        /// <param name="sender">The control that initiated the event (toolbar).</param>
        /// <param name="e">The arguments for the event.</param>
        private void toolbarControl1_Click(object sender, EventArgs e)
        {
            // Items 0, 2 and 4 are the previous, next and close buttons; items 1 and 3 are spacers
            // with no behavior, so selecting them does nothing.
            switch (toolbar.SelectedIndex)
            {
                case 0:
                    detailView.PreviousPage();  // Left Arrow
                    break;
                case 2:
                    detailView.NextPage();  // Right Arrow
                    break;
                case 4: this.Close();
                    break;
            }
        }

        /// <summary>Hides the previous button in the footer toolbar</summary>
        private void HideToolbarPreviousButton()
        {
            // The visibility guard keeps repeated calls from widening the spacer twice, so pairing
            // Hide and Show restores the spacer's original width.
            if (toolbar.Items[0].Visible)
            {
                this.toolbar.SuspendLayout();
                // The spacer after the hidden button grows by the button image width to fill its
                // gap. With a 10-pixel spacer and a 45-pixel image, the spacer becomes 55.
                toolbar.Items[1].CustomSize = new Size(toolbar.Items[1].CustomSize.Width + toolbar.Items[0].ImageDefault.Size.Width, toolbar.Height);
                toolbar.Items[0].Visible = false;
                this.toolbar.ResumeLayout();
            }
        }

        /// <summary>Shows the previous button in the footer toolbar</summary>
        private void ShowToolbarPreviousButton()
        {
            if (!toolbar.Items[0].Visible)
            {
                this.toolbar.SuspendLayout();
                // Reverses the widening done in HideToolbarPreviousButton before the button
                // reappears.
                toolbar.Items[1].CustomSize = new Size(toolbar.Items[1].CustomSize.Width - toolbar.Items[0].ImageDefault.Size.Width, toolbar.Height);
                toolbar.Items[0].Visible = true;
                this.toolbar.ResumeLayout();
            }
        }

        /// <summary>Hides the next button in the footer toolbar</summary>
        private void HideToolbarNextButton()
        {
            if (toolbar.Items[2].Visible)
            {
                this.toolbar.SuspendLayout();
                // Same compensation as for the previous button, using spacer item 3 for next
                // button item 2.
                toolbar.Items[3].CustomSize = new Size(toolbar.Items[3].CustomSize.Width + toolbar.Items[2].ImageDefault.Size.Width, toolbar.Height);
                toolbar.Items[2].Visible = false;
                this.toolbar.ResumeLayout();
            }
        }

        /// <summary>Shows the next button in the footer toolbar</summary>
        private void ShowToolbarNextButton()
        {
            if (!toolbar.Items[2].Visible)
            {
                this.toolbar.SuspendLayout();
                // Reverses the widening done in HideToolbarNextButton.
                toolbar.Items[3].CustomSize = new Size(toolbar.Items[3].CustomSize.Width - toolbar.Items[2].ImageDefault.Size.Width, toolbar.Height);
                toolbar.Items[2].Visible = true;
                this.toolbar.ResumeLayout();
            }
        }

        /// <summary>Called when detail view page is changing.</summary>
        /// <param name="sender">The control triggering this event.</param>
        /// <param name="e">The event arguments.</param>
        private void OnDetailViewPageChanging(object sender, PageChangeEventArgs e)
        {
            // PageChanging supplies the index being moved to, so the buttons are already correct
            // when the new page shows.
            SetNavigationButtonState(e.NewPageIndex);
        }

        /// <summary>Determines if we need to show or hide navigation buttons based on the
        /// next page index.</summary>
        /// <param name="newPageIndex">The next page index.</param>
        private void SetNavigationButtonState(int newPageIndex)
        {
            // Only page indexes 0 to 2 are handled: the first page has no previous button and the
            // last has no next button. Any other index leaves the buttons unchanged.
            switch (newPageIndex)
            {
                case 0:
                    HideToolbarPreviousButton();
                    ShowToolbarNextButton();
                    break;
                case 1:
                    ShowToolbarNextButton();
                    ShowToolbarPreviousButton();
                    break;
                case 2:
                    ShowToolbarPreviousButton();
                    HideToolbarNextButton();
                    break;
                default:
                    break;
            }
        }

        /// <summary>Monitors key down events.</summary>
        /// <param name="sender">The control triggering this event.</param>
        /// <param name="e">The event arguments.</param>
        private void About_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set on the form, so this handler sees arrow keys before the child
            // controls do. Setting Handled stops further processing of the key.
            if (e.KeyCode == Keys.Right)
            {
                this.detailView.NextPage();
                e.Handled = true;
            }
            if (e.KeyCode == Keys.Left)
            {
                this.detailView.PreviousPage();
                e.Handled = true;
            }
        }

        /// <summary>Called on form resize.</summary>
        /// <param name="sender">The control triggering this event.</param>
        /// <param name="e">The event arguments.</param>
        private void OnFormResize(object sender, EventArgs e)
        {
            // Templates are reloaded only on the first resize or after the screen orientation
            // changes; other resizes are ignored.
            if (!_uiLoaded || _currentScreenOrientation != SystemSettings.ScreenOrientation)
            {
                _currentScreenOrientation = SystemSettings.ScreenOrientation;
                string templateDirectory = FrsMobile.TemplatesDirectory;

                // The portrait flag chooses which template variant is applied to all three
                // controls.
                if (FrsMobile.IsInPortraitMode)
                {
                    RescoTemplateFetcher.LoadTemplate(detailView, templateDirectory, RescoTemplate.AboutDetailView, RescoTemplateOrientation.Portrait);
                    RescoTemplateFetcher.LoadTemplate(toolbar, templateDirectory, RescoTemplate.ToolbarWithLeftRightAndCloseButtons, RescoTemplateOrientation.Portrait);
                    RescoTemplateFetcher.LoadTemplate(headerToolbar, templateDirectory, RescoTemplate.HeaderBarWithLabel, RescoTemplateOrientation.Portrait);
                }
                else
                {
                    RescoTemplateFetcher.LoadTemplate(detailView, templateDirectory, RescoTemplate.AboutDetailView, RescoTemplateOrientation.Landscape);
                    RescoTemplateFetcher.LoadTemplate(toolbar, templateDirectory, RescoTemplate.ToolbarWithLeftRightAndCloseButtons, RescoTemplateOrientation.Landscape);
                    RescoTemplateFetcher.LoadTemplate(headerToolbar, templateDirectory, RescoTemplate.HeaderBarWithLabel, RescoTemplateOrientation.Landscape);
                }

                // Labels and values are set after the templates are applied, in the same pass.
                LoadLabels();
                LoadRegistrationInfo();
                LoadAppVersion();
                // The previous button is hidden to match page 0.
                HideToolbarPreviousButton();
                // Setting this flag last means the next resize skips the reload unless the
                // orientation has changed.
                _uiLoaded = true;
            }
        }

        /// <summary>Clean up any resources being used.</summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when called through Dispose, not from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the header bar, the five-item footer toolbar and the detail view, in which three
        /// page breaks divide the items into application, registration and contact groups. It also
        /// wires the Resize, KeyDown, ItemEntered and PageChanging handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutScreen));
            this.headerToolbar = new Resco.Controls.CommonControls.ToolbarControl();
            this.toolbar = new Resco.Controls.CommonControls.ToolbarControl();
            this.toolbarItem1 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem2 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem3 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem4 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem5 = new Resco.Controls.CommonControls.ToolbarItem();
            this.detailView = new Resco.Controls.DetailView.DetailView();
            this.ApplicationName = new Resco.Controls.DetailView.ItemTextBox();
            this.CompanyName = new Resco.Controls.DetailView.ItemTextBox();
            this.Copyright = new Resco.Controls.DetailView.ItemTextBox();
            this.Separator = new Resco.Controls.DetailView.Item();
            this.Version = new Resco.Controls.DetailView.ItemTextBox();
            this.AppInfo = new Resco.Controls.DetailView.ItemPageBreak();
            this.RegistrationInformation = new Resco.Controls.DetailView.ItemTextBox();
            this.SerialNumber = new Resco.Controls.DetailView.ItemTextBox();
            this.RegistrationNumber = new Resco.Controls.DetailView.ItemTextBox();
            this.UnlockCode = new Resco.Controls.DetailView.ItemTextBox();
            this.RegistrationInfo = new Resco.Controls.DetailView.ItemPageBreak();
            this.ContactUs = new Resco.Controls.DetailView.ItemTextBox();
            this.ServiceNumber = new Resco.Controls.DetailView.ItemTextBox();
            this.AfterHoursNumber = new Resco.Controls.DetailView.ItemTextBox();
            this.Website = new Resco.Controls.DetailView.ItemTextBox();
            this.Email = new Resco.Controls.DetailView.ItemTextBox();
            this.Service = new Resco.Controls.DetailView.ItemPageBreak();
            Resco.Controls.CommonControls.ToolbarItem headerToolbarItem = new Resco.Controls.CommonControls.ToolbarItem();
            this.SuspendLayout();
            // 
            // headerToolbarItem
            // 
            headerToolbarItem.BackColor = System.Drawing.Color.Transparent;
            headerToolbarItem.CustomSize = new System.Drawing.Size(225, 29);
            headerToolbarItem.FocusedColor = System.Drawing.Color.White;
            headerToolbarItem.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            headerToolbarItem.ForeColor = System.Drawing.Color.White;
            headerToolbarItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            headerToolbarItem.Name = "toolbarItem6";
            headerToolbarItem.Text = "About";
            headerToolbarItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.None;

            // 
            // headerToolbar
            // 
            this.headerToolbar.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.headerToolbar.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("headerToolbar.BackgroundImage")));
            this.headerToolbar.BackgroundImageVGA = ((System.Drawing.Bitmap)(resources.GetObject("headerToolbar.BackgroundImageVGA")));
            this.headerToolbar.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerToolbar.Items.Add(headerToolbarItem);
            this.headerToolbar.Location = new System.Drawing.Point(0, 0);
            this.headerToolbar.Name = "headerToolbar";
            this.headerToolbar.SelectedIndex = -1;
            this.headerToolbar.Size = new System.Drawing.Size(320, 29);
            this.headerToolbar.TabIndex = 11;
            this.headerToolbar.TouchSensitivity = 15;
            // 
            // toolbar
            // 
            this.toolbar.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("toolbar.BackgroundImage")));
            this.toolbar.BackgroundImageVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbar.BackgroundImageVGA")));
            this.toolbar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolbar.EnableArrowsTransparency = false;
            this.toolbar.Items.Add(this.toolbarItem1);
            this.toolbar.Items.Add(this.toolbarItem2);
            this.toolbar.Items.Add(this.toolbarItem3);
            this.toolbar.Items.Add(this.toolbarItem4);
            this.toolbar.Items.Add(this.toolbarItem5);
            this.toolbar.ItemsAlignment = Resco.Controls.CommonControls.Alignment.TopLeft;
            this.toolbar.Location = new System.Drawing.Point(0, 185);
            this.toolbar.Name = "toolbar";
            this.toolbar.SelectedIndex = -1;
            this.toolbar.Size = new System.Drawing.Size(320, 29);
            this.toolbar.TabIndex = 1;
            this.toolbar.TouchSensitivity = 15;
            this.toolbar.ItemEntered += new System.EventHandler(this.toolbarControl1_Click);
            // 
            // toolbarItem1
            // 
            this.toolbarItem1.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem1.CustomSize = new System.Drawing.Size(45, 29);
            this.toolbarItem1.FocusedColor = System.Drawing.Color.White;
            this.toolbarItem1.ForeColor = System.Drawing.Color.White;
            this.toolbarItem1.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImageDefault")));
            this.toolbarItem1.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImageDefaultVGA")));
            this.toolbarItem1.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImagePressed")));
            this.toolbarItem1.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImagePressedVGA")));
            this.toolbarItem1.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Image;
            this.toolbarItem1.Name = "toolbarItem1";
            this.toolbarItem1.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleRight;
            this.toolbarItem1.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.HoldDown;
            // 
            // toolbarItem2
            // 
            this.toolbarItem2.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem2.CustomSize = new System.Drawing.Size(10, 29);
            this.toolbarItem2.FocusedColor = System.Drawing.Color.Transparent;
            this.toolbarItem2.ForeColor = System.Drawing.Color.Transparent;
            this.toolbarItem2.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.toolbarItem2.Name = "toolbarItem2";
            this.toolbarItem2.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.None;
            // 
            // toolbarItem3
            // 
            this.toolbarItem3.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem3.CustomSize = new System.Drawing.Size(30, 29);
            this.toolbarItem3.FocusedColor = System.Drawing.Color.White;
            this.toolbarItem3.ForeColor = System.Drawing.Color.White;
            this.toolbarItem3.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImageDefault")));
            this.toolbarItem3.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImageDefaultVGA")));
            this.toolbarItem3.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImagePressed")));
            this.toolbarItem3.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImagePressedVGA")));
            this.toolbarItem3.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Image;
            this.toolbarItem3.Name = "toolbarItem3";
            this.toolbarItem3.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.HoldDown;
            // 
            // toolbarItem4
            // 
            this.toolbarItem4.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem4.CustomSize = new System.Drawing.Size(190, 29);
            this.toolbarItem4.FocusedColor = System.Drawing.Color.Transparent;
            this.toolbarItem4.ForeColor = System.Drawing.Color.Transparent;
            this.toolbarItem4.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.toolbarItem4.Name = "toolbarItem4";
            this.toolbarItem4.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.None;
            // 
            // toolbarItem5
            // 
            this.toolbarItem5.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem5.CustomSize = new System.Drawing.Size(30, 29);
            this.toolbarItem5.ForeColor = System.Drawing.Color.White;
            this.toolbarItem5.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem5.ImageDefault")));
            this.toolbarItem5.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem5.ImageDefaultVGA")));
            this.toolbarItem5.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem5.ImagePressed")));
            this.toolbarItem5.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem5.ImagePressedVGA")));
            this.toolbarItem5.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Image;
            this.toolbarItem5.Name = "toolbarItem5";
            this.toolbarItem5.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.HoldDown;
            // 
            // detailView
            // 
            this.detailView.BackColor = System.Drawing.SystemColors.Window;
            this.detailView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.detailView.Items.Add(this.ApplicationName);
            this.detailView.Items.Add(this.CompanyName);
            this.detailView.Items.Add(this.Copyright);
            this.detailView.Items.Add(this.Separator);
            this.detailView.Items.Add(this.Version);
            this.detailView.Items.Add(this.AppInfo);
            this.detailView.Items.Add(this.RegistrationInformation);
            this.detailView.Items.Add(this.SerialNumber);
            this.detailView.Items.Add(this.RegistrationNumber);
            this.detailView.Items.Add(this.UnlockCode);
            this.detailView.Items.Add(this.RegistrationInfo);
            this.detailView.Items.Add(this.ContactUs);
            this.detailView.Items.Add(this.ServiceNumber);
            this.detailView.Items.Add(this.AfterHoursNumber);
            this.detailView.Items.Add(this.Website);
            this.detailView.Items.Add(this.Email);
            this.detailView.Items.Add(this.Service);
            this.detailView.Location = new System.Drawing.Point(0, 29);
            this.detailView.Name = "detailView";
            this.detailView.PagerHeight = 21;
            this.detailView.PagingStyle = Resco.Controls.DetailView.RescoPageStyle.BottomNavigation;
            this.detailView.SeparatorWidth = 12;
            this.detailView.Size = new System.Drawing.Size(320, 156);
            this.detailView.SplitArrows = true;
            this.detailView.TabIndex = 2;
            this.detailView.TabStop = false;
            this.detailView.TouchScrolling = true;
            this.detailView.TouchSensitivity = 21;
            this.detailView.PageChanging += new Resco.Controls.DetailView.PageChangingEventHandler(this.OnDetailViewPageChanging);
            // 
            // ApplicationName
            // 
            this.ApplicationName.AutoHeight = true;
            this.ApplicationName.Height = 20;
            this.ApplicationName.ItemBorder = Resco.Controls.DetailView.ItemBorder.None;
            this.ApplicationName.LabelWidth = 0;
            this.ApplicationName.MultiLine = true;
            this.ApplicationName.Name = "ApplicationName";
            this.ApplicationName.ReadOnly = true;
            this.ApplicationName.Text = "FRS Mobile";
            this.ApplicationName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.ApplicationName.WordWrap = true;
            // 
            // CompanyName
            // 
            this.CompanyName.AutoHeight = true;
            this.CompanyName.Height = 20;
            this.CompanyName.ItemBorder = Resco.Controls.DetailView.ItemBorder.None;
            this.CompanyName.LabelWidth = 0;
            this.CompanyName.Name = "CompanyName";
            this.CompanyName.ReadOnly = true;
            this.CompanyName.Text = "By Sample Vendor";
            this.CompanyName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            // 
            // Copyright
            // 
            this.Copyright.AutoHeight = true;
            this.Copyright.Height = 20;
            this.Copyright.ItemBorder = Resco.Controls.DetailView.ItemBorder.None;
            this.Copyright.LabelWidth = 0;
            this.Copyright.Name = "Copyright";
            this.Copyright.ReadOnly = true;
            this.Copyright.Text = "Copyright 2010 All Rights Reserved.";
            this.Copyright.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            // 
            // Separator
            // 
            this.Separator.ItemBorder = Resco.Controls.DetailView.ItemBorder.None;
            this.Separator.Name = "Separator";
            // 
            // Version
            // 
            this.Version.AutoHeight = true;
            this.Version.Height = 20;
            this.Version.ItemBorder = Resco.Controls.DetailView.ItemBorder.None;
            this.Version.LabelWidth = 0;
            this.Version.Name = "Version";
            this.Version.ReadOnly = true;
            this.Version.Text = "Version: 2.9.3.25";
            this.Version.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            // 
            // AppInfo
            // 
            this.AppInfo.Name = "AppInfo";
            this.AppInfo.Text = "Application Information";
            // 
            // RegistrationInformation
            // 
            this.RegistrationInformation.Height = 20;
            this.RegistrationInformation.ItemBorder = Resco.Controls.DetailView.ItemBorder.None;
            this.RegistrationInformation.LabelWidth = 0;
            this.RegistrationInformation.Name = "RegistrationInformation";
            this.RegistrationInformation.ReadOnly = true;
            this.RegistrationInformation.Text = "Registration Information";
            this.RegistrationInformation.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            // 
            // SerialNumber
            // 
            this.SerialNumber.Label = "Serial Number:";
            this.SerialNumber.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.SerialNumber.LabelHeight = 12;
            this.SerialNumber.LineAlign = Resco.Controls.DetailView.VerticalAlignment.Bottom;
            this.SerialNumber.Name = "SerialNumber";
            this.SerialNumber.ReadOnly = true;
            this.SerialNumber.Style = Resco.Controls.DetailView.RescoItemStyle.Inactive;
            this.SerialNumber.Text = "12345";
            this.SerialNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            // 
            // RegistrationNumber
            // 
            this.RegistrationNumber.Label = "Registration Number:";
            this.RegistrationNumber.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.RegistrationNumber.LabelHeight = 12;
            this.RegistrationNumber.LineAlign = Resco.Controls.DetailView.VerticalAlignment.Bottom;
            this.RegistrationNumber.Name = "RegistrationNumber";
            this.RegistrationNumber.ReadOnly = true;
            this.RegistrationNumber.Style = Resco.Controls.DetailView.RescoItemStyle.Inactive;
            this.RegistrationNumber.Text = "FR30-IFJ3-JI1J-J3J2-3212";
            this.RegistrationNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.RegistrationNumber.TextBackColor = System.Drawing.Color.White;

            // 
            // UnlockCode
            // 
            this.UnlockCode.Label = "Unlock Code:";
            this.UnlockCode.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.UnlockCode.LabelHeight = 12;
            this.UnlockCode.LineAlign = Resco.Controls.DetailView.VerticalAlignment.Bottom;
            this.UnlockCode.Name = "UnlockCode";
            this.UnlockCode.ReadOnly = true;
            this.UnlockCode.Style = Resco.Controls.DetailView.RescoItemStyle.Inactive;
            this.UnlockCode.Text = "2F3F2-F322";
            this.UnlockCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.UnlockCode.TextBackColor = System.Drawing.Color.White;

            // 
            // RegistrationInfo
            // 
            this.RegistrationInfo.Name = "RegistrationInfo";
            this.RegistrationInfo.Text = "Registration Information";
            // 
            // ContactUs
            // 
            this.ContactUs.AutoHeight = true;
            this.ContactUs.Height = 20;
            this.ContactUs.ItemBorder = Resco.Controls.DetailView.ItemBorder.None;
            this.ContactUs.LabelWidth = 0;
            this.ContactUs.Name = "ContactUs";
            this.ContactUs.ReadOnly = true;
            this.ContactUs.Text = "Contact Us";
            this.ContactUs.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            // 
            // ServiceNumber
            // 
            this.ServiceNumber.Label = "Service Number:";
            this.ServiceNumber.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.ServiceNumber.LabelHeight = 12;
            this.ServiceNumber.LineAlign = Resco.Controls.DetailView.VerticalAlignment.Bottom;
            this.ServiceNumber.Name = "ServiceNumber";
            this.ServiceNumber.ReadOnly = true;
            this.ServiceNumber.Style = Resco.Controls.DetailView.RescoItemStyle.Inactive;
            this.ServiceNumber.Text = "1-555-010-0100";
            this.ServiceNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            // 
            // AfterHoursNumber
            // 
            this.AfterHoursNumber.Label = "After Hours Number:";
            this.AfterHoursNumber.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.AfterHoursNumber.LabelHeight = 12;
            this.AfterHoursNumber.LineAlign = Resco.Controls.DetailView.VerticalAlignment.Bottom;
            this.AfterHoursNumber.Name = "AfterHoursNumber";
            this.AfterHoursNumber.ReadOnly = true;
            this.AfterHoursNumber.Style = Resco.Controls.DetailView.RescoItemStyle.Inactive;
            this.AfterHoursNumber.Text = "1-555-010-0199";
            this.AfterHoursNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            // 
            // Website
            // 
            this.Website.Label = "WebSite:";
            this.Website.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.Website.LabelHeight = 12;
            this.Website.LineAlign = Resco.Controls.DetailView.VerticalAlignment.Bottom;
            this.Website.Name = "Website";
            this.Website.ReadOnly = true;
            this.Website.Style = Resco.Controls.DetailView.RescoItemStyle.Inactive;
            this.Website.Text = "http://vendor.example";
            this.Website.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            // 
            // Email
            // 
            this.Email.Label = "Email:";
            this.Email.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.Email.LabelHeight = 12;
            this.Email.LineAlign = Resco.Controls.DetailView.VerticalAlignment.Bottom;
            this.Email.Name = "Email";
            this.Email.ReadOnly = true;
            this.Email.Style = Resco.Controls.DetailView.RescoItemStyle.Inactive;
            this.Email.Text = "techsupport@vendor.example";
            this.Email.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            // 
            // Service
            // 
            this.Service.Name = "Service";
            this.Service.Text = "Contact us";
            // 
            // AboutScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(320, 214);
            this.ControlBox = false;
            this.Controls.Add(this.detailView);
            this.Controls.Add(this.toolbar);
            this.Controls.Add(this.headerToolbar);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "AboutScreen";
            this.Text = "FRS Mobile";
            this.Resize += new System.EventHandler(this.OnFormResize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.About_KeyDown);
            this.ResumeLayout(false);

        }
        #endregion Methods 

        #region Fields (28) 

        private Resco.Controls.DetailView.ItemTextBox AfterHoursNumber;
        /// <summary>
        /// Page break that closes the application information group.
        /// </summary>
        private Resco.Controls.DetailView.ItemPageBreak AppInfo;
        private Resco.Controls.DetailView.ItemTextBox ApplicationName;
        private Resco.Controls.DetailView.ItemTextBox CompanyName;
        private Resco.Controls.DetailView.ItemTextBox ContactUs;
        private Resco.Controls.DetailView.ItemTextBox Copyright;
        private Resco.Controls.DetailView.ItemTextBox Email;
        private Resco.Controls.DetailView.DetailView detailView;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Orientation recorded at the last template load, compared on each resize.
        /// </summary>
        private Microsoft.WindowsCE.Forms.ScreenOrientation _currentScreenOrientation;
        private Resco.Controls.DetailView.Item Separator;
        /// <summary>
        /// Page break that closes the contact group.
        /// </summary>
        private Resco.Controls.DetailView.ItemPageBreak Service;
        private Resco.Controls.DetailView.ItemTextBox ServiceNumber;
        private Resco.Controls.DetailView.ItemTextBox RegistrationInformation;
        /// <summary>
        /// Page break that closes the registration group.
        /// </summary>
        private Resco.Controls.DetailView.ItemPageBreak RegistrationInfo;
        private Resco.Controls.DetailView.ItemTextBox RegistrationNumber;
        private Resco.Controls.DetailView.ItemTextBox SerialNumber;
        private Resco.Controls.DetailView.ItemTextBox UnlockCode;
        private Resco.Controls.DetailView.ItemTextBox Version;
        private Resco.Controls.DetailView.ItemTextBox Website;
        private Resco.Controls.CommonControls.ToolbarControl headerToolbar;
        private Resco.Controls.CommonControls.ToolbarControl toolbar;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem1;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem2;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem3;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem4;
        private Resco.Controls.CommonControls.ToolbarItem toolbarItem5;
        /// <summary>
        /// False until OnFormResize has loaded templates and content for the first time.
        /// </summary>
        private bool _uiLoaded; 
        #endregion Fields 
    }
}
