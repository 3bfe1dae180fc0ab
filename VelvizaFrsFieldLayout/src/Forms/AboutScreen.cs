/*
 * Runs the About screen on a Windows CE device: a paged detail view with application, registration
 * and contact details, a title bar on top and a five-item navigation bar at the bottom. The first
 * resize, and each one after a screen orientation change, loads portrait or landscape templates
 * for the detail view and the bottom bar. It then overwrites the designer texts with resource
 * strings, registration values from SystemData and the assembly version. Page changes show or hide
 * the previous and next buttons, and a spacer item next to each one grows or shrinks to make up
 * for the hidden button.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Velviza.Frs.Database.Data;

namespace Velviza.Frs.FieldLayout.Forms
{
	public class AboutScreen : Form
	{
		private IContainer components;

		public AboutScreen()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutScreen));
			this.detailViewAbout = new Resco.Controls.DetailView.DetailView();
			this.bottomBar = new Resco.Controls.CommonControls.ToolbarControl();
			this.toolbarItem2 = new Resco.Controls.CommonControls.ToolbarItem();
			this.toolbarItem3 = new Resco.Controls.CommonControls.ToolbarItem();
			this.toolbarItem4 = new Resco.Controls.CommonControls.ToolbarItem();
			this.toolbarItem5 = new Resco.Controls.CommonControls.ToolbarItem();
			this.toolbarItem6 = new Resco.Controls.CommonControls.ToolbarItem();
			this.topToolbar = new Resco.Controls.CommonControls.ToolbarControl();
			this.toolbarItem1 = new Resco.Controls.CommonControls.ToolbarItem();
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
			this.SuspendLayout();
			// 
			// detailViewAbout
			// 
			this.detailViewAbout.BackColor = System.Drawing.SystemColors.Window;
			this.detailViewAbout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.detailViewAbout.Items.Add(this.ApplicationName);
			this.detailViewAbout.Items.Add(this.CompanyName);
			this.detailViewAbout.Items.Add(this.Copyright);
			this.detailViewAbout.Items.Add(this.Separator);
			this.detailViewAbout.Items.Add(this.Version);
			this.detailViewAbout.Items.Add(this.AppInfo);
			this.detailViewAbout.Items.Add(this.RegistrationInformation);
			this.detailViewAbout.Items.Add(this.SerialNumber);
			this.detailViewAbout.Items.Add(this.RegistrationNumber);
			this.detailViewAbout.Items.Add(this.UnlockCode);
			this.detailViewAbout.Items.Add(this.RegistrationInfo);
			this.detailViewAbout.Items.Add(this.ContactUs);
			this.detailViewAbout.Items.Add(this.ServiceNumber);
			this.detailViewAbout.Items.Add(this.AfterHoursNumber);
			this.detailViewAbout.Items.Add(this.Website);
			this.detailViewAbout.Items.Add(this.Email);
			this.detailViewAbout.Items.Add(this.Service);
			this.detailViewAbout.Location = new System.Drawing.Point(0, 29);
			this.detailViewAbout.Name = "detailViewAbout";
			this.detailViewAbout.PagerHeight = 21;
			this.detailViewAbout.PagingStyle = Resco.Controls.DetailView.RescoPageStyle.OneButton;
			this.detailViewAbout.SeparatorWidth = 12;
			this.detailViewAbout.Size = new System.Drawing.Size(320, 156);
			this.detailViewAbout.SplitArrows = true;
			this.detailViewAbout.TabIndex = 2;
			this.detailViewAbout.TabStop = false;
			this.detailViewAbout.PageChanging += new Resco.Controls.DetailView.PageChangingEventHandler(this.OnDetailViewPageChanging);
			// 
			// bottomBar
			// 
			this.bottomBar.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("bottomBar.BackgroundImage")));
			this.bottomBar.BackgroundImageVGA = ((System.Drawing.Bitmap)(resources.GetObject("bottomBar.BackgroundImageVGA")));
			this.bottomBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bottomBar.EnableArrowsTransparency = false;
			this.bottomBar.EnableTouchScrolling = false;
			this.bottomBar.Items.Add(this.toolbarItem2);
			this.bottomBar.Items.Add(this.toolbarItem3);
			this.bottomBar.Items.Add(this.toolbarItem4);
			this.bottomBar.Items.Add(this.toolbarItem5);
			this.bottomBar.Items.Add(this.toolbarItem6);
			this.bottomBar.ItemsAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
			this.bottomBar.Location = new System.Drawing.Point(0, 185);
			this.bottomBar.Name = "bottomBar";
			this.bottomBar.SelectedIndex = -1;
			this.bottomBar.Size = new System.Drawing.Size(320, 29);
			this.bottomBar.TabIndex = 1;
			this.bottomBar.TouchSensitivity = 15;
			this.bottomBar.ItemEntered += new System.EventHandler(this.toolbarControl1_Click);
			// 
			// toolbarItem2
			// 
			this.toolbarItem2.BackColor = System.Drawing.Color.Transparent;
			this.toolbarItem2.CustomSize = new System.Drawing.Size(45, 29);
			this.toolbarItem2.FocusedColor = System.Drawing.Color.White;
			this.toolbarItem2.ForeColor = System.Drawing.Color.White;
			this.toolbarItem2.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem2.ImageDefault")));
			this.toolbarItem2.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem2.ImageDefaultVGA")));
			this.toolbarItem2.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem2.ImagePressed")));
			this.toolbarItem2.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem2.ImagePressedVGA")));
			this.toolbarItem2.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Fixed;
			this.toolbarItem2.Name = "toolbarItem2";
			this.toolbarItem2.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
			this.toolbarItem2.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.ImageChange;
			// 
			// toolbarItem3
			// 
			this.toolbarItem3.BackColor = System.Drawing.Color.Transparent;
			this.toolbarItem3.CustomSize = new System.Drawing.Size(10, 29);
			this.toolbarItem3.FocusedColor = System.Drawing.Color.Transparent;
			this.toolbarItem3.ForeColor = System.Drawing.Color.Transparent;
			this.toolbarItem3.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Fill;
			this.toolbarItem3.Name = "toolbarItem3";
			this.toolbarItem3.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.None;
			// 
			// toolbarItem4
			// 
			this.toolbarItem4.BackColor = System.Drawing.Color.Transparent;
			this.toolbarItem4.CustomSize = new System.Drawing.Size(30, 29);
			this.toolbarItem4.FocusedColor = System.Drawing.Color.White;
			this.toolbarItem4.ForeColor = System.Drawing.Color.White;
			this.toolbarItem4.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem4.ImageDefault")));
			this.toolbarItem4.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem4.ImageDefaultVGA")));
			this.toolbarItem4.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem4.ImagePressed")));
			this.toolbarItem4.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem4.ImagePressedVGA")));
			this.toolbarItem4.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Fixed;
			this.toolbarItem4.Name = "toolbarItem4";
			this.toolbarItem4.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.ImageChange;
			// 
			// toolbarItem5
			// 
			this.toolbarItem5.BackColor = System.Drawing.Color.Transparent;
			this.toolbarItem5.CustomSize = new System.Drawing.Size(190, 29);
			this.toolbarItem5.FocusedColor = System.Drawing.Color.Transparent;
			this.toolbarItem5.ForeColor = System.Drawing.Color.Transparent;
			this.toolbarItem5.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Fill;
			this.toolbarItem5.Name = "toolbarItem5";
			this.toolbarItem5.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.None;
			// 
			// toolbarItem6
			// 
			this.toolbarItem6.BackColor = System.Drawing.Color.Transparent;
			this.toolbarItem6.CustomSize = new System.Drawing.Size(30, 29);
			this.toolbarItem6.ForeColor = System.Drawing.Color.White;
            this.toolbarItem6.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem6.ImageDefault")));
			this.toolbarItem6.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem6.ImageDefaultVGA")));
			this.toolbarItem6.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem6.ImagePressed")));
			this.toolbarItem6.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem6.ImagePressedVGA")));
			this.toolbarItem6.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Fixed;
			this.toolbarItem6.Name = "toolbarItem6";
			this.toolbarItem6.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.ImageChange;
			// 
			// topToolbar
			// 
			this.topToolbar.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
			this.topToolbar.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("topToolbar.BackgroundImage")));
			this.topToolbar.Dock = System.Windows.Forms.DockStyle.Top;
			this.topToolbar.Items.Add(this.toolbarItem1);
			this.topToolbar.ItemsAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
			this.topToolbar.Location = new System.Drawing.Point(0, 0);
			this.topToolbar.Name = "topToolbar";
			this.topToolbar.SelectedIndex = -1;
			this.topToolbar.Size = new System.Drawing.Size(320, 29);
			this.topToolbar.TabIndex = 4;
			this.topToolbar.TouchSensitivity = 15;
			// 
			// toolbarItem1
			// 
			this.toolbarItem1.BackColor = System.Drawing.Color.Transparent;
			this.toolbarItem1.CustomSize = new System.Drawing.Size(240, 29);
			this.toolbarItem1.FocusedColor = System.Drawing.Color.White;
			this.toolbarItem1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.toolbarItem1.ForeColor = System.Drawing.Color.White;
			this.toolbarItem1.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Fill;
			this.toolbarItem1.Name = "toolbarItem1";
			this.toolbarItem1.Text = "About";
			this.toolbarItem1.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.None;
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
			this.ApplicationName.Text = "FRS Field Layout";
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
			this.CompanyName.Text = "By Fieldworks Instruments";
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
			this.SerialNumber.AutoHeight = true;
			this.SerialNumber.Height = 20;
			this.SerialNumber.Label = "Serial Number:";
			this.SerialNumber.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.SerialNumber.LabelAutoHeight = true;
			this.SerialNumber.LineAlign = Resco.Controls.DetailView.VerticalAlignment.Middle;
			this.SerialNumber.Name = "SerialNumber";
			this.SerialNumber.ReadOnly = true;
			this.SerialNumber.Style = Resco.Controls.DetailView.RescoItemStyle.Label;
			this.SerialNumber.Text = "12345";
			this.SerialNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// RegistrationNumber
			// 
			this.RegistrationNumber.AutoHeight = true;
			this.RegistrationNumber.Height = 20;
			this.RegistrationNumber.Label = "Registration Number:";
			this.RegistrationNumber.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.RegistrationNumber.LabelAutoHeight = true;
			this.RegistrationNumber.LineAlign = Resco.Controls.DetailView.VerticalAlignment.Middle;
			this.RegistrationNumber.Name = "RegistrationNumber";
			this.RegistrationNumber.ReadOnly = true;
			this.RegistrationNumber.Style = Resco.Controls.DetailView.RescoItemStyle.Label;
			this.RegistrationNumber.Text = "FR30-IFJ3-JI1J-J3J2-3212";
			this.RegistrationNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.RegistrationNumber.TextBackColor = System.Drawing.Color.White;
			// 
			// UnlockCode
			// 
			this.UnlockCode.AutoHeight = true;
			this.UnlockCode.Height = 20;
			this.UnlockCode.Label = "Unlock Code:";
			this.UnlockCode.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.UnlockCode.LabelAutoHeight = true;
			this.UnlockCode.LineAlign = Resco.Controls.DetailView.VerticalAlignment.Middle;
			this.UnlockCode.Name = "UnlockCode";
			this.UnlockCode.ReadOnly = true;
			this.UnlockCode.Style = Resco.Controls.DetailView.RescoItemStyle.Label;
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
			this.ServiceNumber.AutoHeight = true;
			this.ServiceNumber.Height = 20;
			this.ServiceNumber.Label = "Service Number:";
			this.ServiceNumber.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.ServiceNumber.LabelHeight = 14;
			this.ServiceNumber.LineAlign = Resco.Controls.DetailView.VerticalAlignment.Middle;
			this.ServiceNumber.Name = "ServiceNumber";
			this.ServiceNumber.ReadOnly = true;
			this.ServiceNumber.Style = Resco.Controls.DetailView.RescoItemStyle.Label;
			this.ServiceNumber.Text = "1-555-010-0100";
			this.ServiceNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// AfterHoursNumber
			// 
			this.AfterHoursNumber.AutoHeight = true;
			this.AfterHoursNumber.Height = 20;
			this.AfterHoursNumber.Label = "After Hours Number:";
			this.AfterHoursNumber.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.AfterHoursNumber.LabelHeight = 14;
			this.AfterHoursNumber.LineAlign = Resco.Controls.DetailView.VerticalAlignment.Middle;
			this.AfterHoursNumber.Name = "AfterHoursNumber";
			this.AfterHoursNumber.ReadOnly = true;
			this.AfterHoursNumber.Style = Resco.Controls.DetailView.RescoItemStyle.Label;
			this.AfterHoursNumber.Text = "1-555-010-0199";
			this.AfterHoursNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// Website
			// 
			this.Website.AutoHeight = true;
			this.Website.Height = 20;
			this.Website.Label = "WebSite:";
			this.Website.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.Website.LabelHeight = 14;
			this.Website.LineAlign = Resco.Controls.DetailView.VerticalAlignment.Middle;
			this.Website.Name = "Website";
			this.Website.Style = Resco.Controls.DetailView.RescoItemStyle.Label;
			this.Website.Text = "http://fieldworks.example";
			this.Website.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// Email
			// 
			this.Email.AutoHeight = true;
			this.Email.Height = 20;
			this.Email.Label = "Email:";
			this.Email.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.Email.LabelHeight = 14;
			this.Email.LineAlign = Resco.Controls.DetailView.VerticalAlignment.Middle;
			this.Email.Name = "Email";
			this.Email.Style = Resco.Controls.DetailView.RescoItemStyle.Label;
			this.Email.Text = "support@fieldworks.example";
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
			this.Controls.Add(this.detailViewAbout);
            this.Controls.Add(this.topToolbar);
            this.Controls.Add(this.bottomBar);
			this.Name = "AboutScreen";
			this.Text = "FRS Field Layout";
			this.Resize += new System.EventHandler(this.OnScreenResize);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Items are looked up by their Name strings, so these keys must match the names of the
		/// items in the detail view. Most labels get ":" appended, so a resource value "Email"
		/// shows as "Email:". ContactUs gets no colon, and its Label is set although the designer
		/// only gives it Text.
		/// </summary>
		private void LoadLabels()
		{
			detailViewAbout.Items["ApplicationName"].Text = FrsFieldLayout.GetResourceString("ApplicationName");
			detailViewAbout.Items["CompanyName"].Text = "By " + FrsFieldLayout.GetResourceString("CompanyName");
			detailViewAbout.Items["Copyright"].Text = FrsFieldLayout.GetResourceString("Copyright");
			detailViewAbout.Items["RegistrationInformation"].Text = FrsFieldLayout.GetResourceString("RegistrationInformationLabel");
			detailViewAbout.Items["RegistrationNumber"].Label = FrsFieldLayout.GetResourceString("RegistrationNumberLabel") + ":";
			detailViewAbout.Items["SerialNumber"].Label = FrsFieldLayout.GetResourceString("SerialNumberLabel") + ":";
			detailViewAbout.Items["UnlockCode"].Label = FrsFieldLayout.GetResourceString("UnlockCodeLabel") + ":";
			detailViewAbout.Items["ContactUs"].Label = FrsFieldLayout.GetResourceString("ContactUsLabel");
			detailViewAbout.Items["ServiceNumber"].Label = FrsFieldLayout.GetResourceString("ServiceNumberLabel") + ":";
			detailViewAbout.Items["ServiceNumber"].Text = FrsFieldLayout.GetResourceString("ServiceNumber");
			detailViewAbout.Items["AfterHoursNumber"].Label = FrsFieldLayout.GetResourceString("AfterHoursNumberLabel") + ":";
			detailViewAbout.Items["AfterHoursNumber"].Text = FrsFieldLayout.GetResourceString("AfterHoursNumber");
			detailViewAbout.Items["Website"].Label = FrsFieldLayout.GetResourceString("WebsiteLabel") + ":";
			detailViewAbout.Items["Website"].Text = FrsFieldLayout.GetResourceString("Website");
			detailViewAbout.Items["Email"].Label = FrsFieldLayout.GetResourceString("EmailLabel") + ":";
			detailViewAbout.Items["Email"].Text = FrsFieldLayout.GetResourceString("Email");
		}

		/// <summary>
		/// Replaces the placeholder serial, registration and unlock texts from the designer with
		/// the values held by the SystemData singleton.
		/// </summary>
		private void LoadRegistrationInfo()
		{
			var data = SystemData.Instance;
			detailViewAbout.Items["SerialNumber"].Text = data.FieldLayoutSerialNumber;
			detailViewAbout.Items["RegistrationNumber"].Text = data.FieldLayoutRegistrationNumber;
			detailViewAbout.Items["UnlockCode"].Text = data.FieldLayoutActivationCode;
		}

		private void LoadAppVersion()
		{
		    detailViewAbout.Items["Version"].Text = "Version: " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
		}

		/// <summary>
		/// Item 0 is the previous button and item 1 the spacer after it. The spacer grows by the
		/// width of the button's default image before the button is hidden, so the items after it
		/// stay in place. For example, a spacer 10 wide and an image 30 wide give a spacer of 40.
		/// The Visible check stops a second call from widening the spacer again.
		/// </summary>
		private void HideToolbarPreviousButton()
		{
			if (bottomBar.Items[0].Visible)
			{
				bottomBar.SuspendLayout();
				bottomBar.Items[1].CustomSize = new System.Drawing.Size(
					bottomBar.Items[1].CustomSize.Width + bottomBar.Items[0].ImageDefault.Size.Width, bottomBar.Height);
				bottomBar.Items[0].Visible = false;
				bottomBar.ResumeLayout();
			}
		}

		/// <summary>
		/// Undoes the hide step by taking the same image width off spacer 1. With the example
		/// above, the spacer goes back from 40 to 10. Hide and show only work as a pair while the
		/// image size stays the same.
		/// </summary>
		private void ShowToolbarPreviousButton()
		{
			if (!bottomBar.Items[0].Visible)
			{
				bottomBar.SuspendLayout();
				bottomBar.Items[1].CustomSize = new System.Drawing.Size(
					bottomBar.Items[1].CustomSize.Width - bottomBar.Items[0].ImageDefault.Size.Width, bottomBar.Height);
				bottomBar.Items[0].Visible = true;
				bottomBar.ResumeLayout();
			}
		}

		/// <summary>
		/// Works like the previous-button pair, but for the next button (item 2) and its spacer
		/// (item 3).
		/// </summary>
		private void HideToolbarNextButton()
		{
			if (bottomBar.Items[2].Visible)
			{
				bottomBar.SuspendLayout();
				bottomBar.Items[3].CustomSize = new System.Drawing.Size(
					bottomBar.Items[3].CustomSize.Width + bottomBar.Items[2].ImageDefault.Size.Width, bottomBar.Height);
				bottomBar.Items[2].Visible = false;
				bottomBar.ResumeLayout();
			}
		}

		private void ShowToolbarNextButton()
		{
			if (!bottomBar.Items[2].Visible)
			{
				bottomBar.SuspendLayout();
				bottomBar.Items[3].CustomSize = new System.Drawing.Size(
					bottomBar.Items[3].CustomSize.Width - bottomBar.Items[2].ImageDefault.Size.Width, bottomBar.Height);
				bottomBar.Items[2].Visible = true;
				bottomBar.ResumeLayout();
			}
		}

		/// <summary>
		/// Runs when the view is about to change page, so the buttons match the target page index.
		/// </summary>
		private void OnDetailViewPageChanging(object sender, Resco.Controls.DetailView.PageChangeEventArgs e)
		{
			SetNavigationButtonState(e.NewPageIndex);
		}

		private void SetNavigationButtonState(int newPageIndex)
		{
			// Page 0 has no previous button and page 2 has no next button. Any other index leaves
			// the buttons as they are.
			switch (newPageIndex)
			{
				case 0:
					HideToolbarPreviousButton();
					ShowToolbarNextButton();
					break;
				case 1:
					ShowToolbarPreviousButton();
					ShowToolbarNextButton();
					break;
				case 2:
					ShowToolbarPreviousButton();
					HideToolbarNextButton();
					break;
			}
		}

		private void toolbarControl1_Click(object sender, EventArgs e)
		{
			// SelectedIndex is the position in bottomBar: 0 is previous, 2 is next and 4 closes
			// the form. Clicks on spacers 1 and 3 do nothing.
			switch (bottomBar.SelectedIndex)
			{
				case 0:
					detailViewAbout.PreviousPage();
					break;
				case 2:
					detailViewAbout.NextPage();
					break;
				case 4:
					Close();
					break;
			}
		}

		/// <summary>
		/// These two fields let OnScreenResize skip reloading unless this is the first load or the
		/// orientation has changed since the last one.
		/// </summary>
		private bool _uiLoaded;
		private Microsoft.WindowsCE.Forms.ScreenOrientation _currentScreenOrientation;
		private Resco.Controls.DetailView.DetailView detailViewAbout;
		private Resco.Controls.CommonControls.ToolbarControl bottomBar;
		private Resco.Controls.CommonControls.ToolbarControl topToolbar;
		private Resco.Controls.CommonControls.ToolbarItem toolbarItem1;
		private Resco.Controls.CommonControls.ToolbarItem toolbarItem2;
		private Resco.Controls.CommonControls.ToolbarItem toolbarItem3;
		private Resco.Controls.CommonControls.ToolbarItem toolbarItem4;
		private Resco.Controls.CommonControls.ToolbarItem toolbarItem5;
		private Resco.Controls.CommonControls.ToolbarItem toolbarItem6;
		private Resco.Controls.DetailView.ItemTextBox ApplicationName;
		private Resco.Controls.DetailView.ItemTextBox CompanyName;
		private Resco.Controls.DetailView.ItemTextBox Copyright;
		private Resco.Controls.DetailView.Item Separator;
		private Resco.Controls.DetailView.ItemTextBox Version;
		private Resco.Controls.DetailView.ItemPageBreak AppInfo;
		private Resco.Controls.DetailView.ItemTextBox RegistrationInformation;
		private Resco.Controls.DetailView.ItemTextBox SerialNumber;
		private Resco.Controls.DetailView.ItemTextBox RegistrationNumber;
		private Resco.Controls.DetailView.ItemTextBox UnlockCode;
		private Resco.Controls.DetailView.ItemPageBreak RegistrationInfo;
		private Resco.Controls.DetailView.ItemTextBox ContactUs;
		private Resco.Controls.DetailView.ItemTextBox ServiceNumber;
		private Resco.Controls.DetailView.ItemTextBox AfterHoursNumber;
		private Resco.Controls.DetailView.ItemTextBox Website;
		private Resco.Controls.DetailView.ItemTextBox Email;
		private Resco.Controls.DetailView.ItemPageBreak Service;

		private void OnScreenResize(object sender, EventArgs e)
		{
			if (!_uiLoaded || _currentScreenOrientation != Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation)
			{
				if (FrsFieldLayout.IsInPortraitMode)
				{
					detailViewAbout.LoadXml(System.IO.Path.Combine(FrsFieldLayout.TemplatesDirectory, "AboutDetailView240x320.xml"));
					bottomBar.LoadXml(System.IO.Path.Combine(FrsFieldLayout.TemplatesDirectory, "AboutToolbar240x320.xml"));
				}
				else
				{
					detailViewAbout.LoadXml(System.IO.Path.Combine(FrsFieldLayout.TemplatesDirectory, "AboutDetailView320x240.xml"));
					bottomBar.LoadXml(System.IO.Path.Combine(FrsFieldLayout.TemplatesDirectory, "AboutToolbar320x240.xml"));
				}
				// These calls come after LoadXml, so the resource, registration and version texts
				// are written last.
				LoadLabels();
				LoadRegistrationInfo();
				LoadAppVersion();
				// Sets the bar to its page-0 state, with no previous button.
				HideToolbarPreviousButton();
				_uiLoaded = true;
				_currentScreenOrientation = Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation;
			}
			// Runs on every resize, even without a reload, and stretches the title item to the
			// full form width.
			topToolbar.Items[0].CustomSize = new System.Drawing.Size(Width, topToolbar.Height);
		}
	}
}
