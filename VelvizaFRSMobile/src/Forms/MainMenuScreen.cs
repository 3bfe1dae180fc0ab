/*
 * Main menu form with six image buttons. Five of them open another screen modally and one closes
 * the form. The constructor builds the controls and then swaps the button captions for resource
 * strings from FrsMobile. On every resize the buttons are moved into a 2x3 grid for portrait or a
 * 3x2 grid for landscape, with spacing worked out from the form size and the Collect button's
 * size. Collect and Maps show a notification while the next screen is being constructed and clear
 * it before that screen is shown; Collect also turns missing maps or templates into a message.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Velviza.FRS.Base.Exceptions;

namespace Velviza.FRS.Mobile.Forms
{
	public class MainMenuScreen : Form
	{
		#region Controls

		private System.ComponentModel.IContainer components;
		private Resco.Controls.OutlookControls.ImageButton imageButtonMaps;
		private Resco.Controls.OutlookControls.ImageButton imageButtonCollect;
		private Resco.Controls.OutlookControls.ImageButton imageButtonSetup;
		private Resco.Controls.OutlookControls.ImageButton imageButtonExit;
		private Resco.Controls.OutlookControls.ImageButton 
			imageButtonTraitsTemplates;
		private Resco.Controls.OutlookControls.ImageButton imageButtonAbout;
		/// <summary>
		/// Pop-up status notice. It is not added to Controls; it is shown and hidden through
		/// Visible. ShowMapUpdateNotification overwrites the caption and text set for it in
		/// InitializeComponent.
		/// </summary>
		private Notification notificationMapStatus;
		#endregion

		#region Construction/Destruction
		protected override void Dispose( bool disposing )
		{
			// Clean up any resources being used.
			if( disposing )
			{
				if (components != null) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}
	
		/// <summary>
		/// The designer positions put the buttons in a 3x2 grid on a 320x214 client area, matching
		/// the landscape arrangement. The tab order runs Collect, Maps, Traits/Templates, Setup,
		/// About, Exit.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = 
				new System.ComponentModel.ComponentResourceManager(
				typeof(MainMenuScreen));
			this.imageButtonAbout = new Resco.Controls.OutlookControls.ImageButton();
			this.imageButtonTraitsTemplates = 
				new Resco.Controls.OutlookControls.ImageButton();
			this.imageButtonExit = new Resco.Controls.OutlookControls.ImageButton();
			this.imageButtonSetup = new Resco.Controls.OutlookControls.ImageButton();
			this.imageButtonCollect = new Resco.Controls.OutlookControls.ImageButton();
			this.imageButtonMaps = new Resco.Controls.OutlookControls.ImageButton();
			this.notificationMapStatus = new Notification();
			((System.ComponentModel.ISupportInitialize)(this.imageButtonAbout)).
				BeginInit();
			((System.ComponentModel.ISupportInitialize)(
				this.imageButtonTraitsTemplates)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageButtonExit)).
				BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageButtonSetup)).
				BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageButtonCollect)).
				BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageButtonMaps)).
				BeginInit();
			this.SuspendLayout();
			// 
			// imageButtonAbout
			// 
			this.imageButtonAbout.BackColor = System.Drawing.Color.Transparent;
			this.imageButtonAbout.BorderEnabled = true;
			this.imageButtonAbout.Checked = false;
			this.imageButtonAbout.GradientColors = 
				new Resco.Controls.OutlookControls.GradientColor(
				System.Drawing.Color.LightGray, System.Drawing.Color.Black, 
				Resco.Controls.OutlookControls.FillDirection.ForwardDiagonal);
			this.imageButtonAbout.GradientColorsPressed = 
				new Resco.Controls.OutlookControls.GradientColor(
				System.Drawing.Color.Black, System.Drawing.Color.LightGray, 
				Resco.Controls.OutlookControls.FillDirection.ForwardDiagonal);
			this.imageButtonAbout.ImageAlignment = 
				Resco.Controls.OutlookControls.Alignment.TopCenter;
			this.imageButtonAbout.ImageDefault = 
				((System.Drawing.Image)(resources.GetObject(
				"imageButtonAbout.ImageDefault")));
			this.imageButtonAbout.ImagePressed = 
				((System.Drawing.Image)(resources.GetObject(
				"imageButtonAbout.ImagePressed")));
			this.imageButtonAbout.ImageVgaDefault = 
				((System.Drawing.Image)(resources.GetObject(
				"imageButtonAbout.ImageVgaDefault")));
			this.imageButtonAbout.ImageVgaPressed = 
				((System.Drawing.Image)(resources.GetObject(
				"imageButtonAbout.ImageVgaPressed")));
			this.imageButtonAbout.Location = new System.Drawing.Point(114, 114);
			this.imageButtonAbout.Name = "imageButtonAbout";
			this.imageButtonAbout.PressedBackColor = System.Drawing.Color.Transparent;
			this.imageButtonAbout.PressedBorderColor = System.Drawing.Color.DarkGray;
			this.imageButtonAbout.Size = new System.Drawing.Size(95, 90);
			this.imageButtonAbout.TabIndex = 4;
			this.imageButtonAbout.TextAlignment = 
				Resco.Controls.OutlookControls.Alignment.BottomCenter;
			this.imageButtonAbout.TextDefault = "About";
			this.imageButtonAbout.TextLocation = new System.Drawing.Point(-1, -1);
			this.imageButtonAbout.Click += new EventHandler(OnAboutClick);
			// 
			// imageButtonTraitsTemplates
			// 
			this.imageButtonTraitsTemplates.BackColor = System.Drawing.Color.Transparent;
			this.imageButtonTraitsTemplates.BorderEnabled = true;
			this.imageButtonTraitsTemplates.Checked = false;
			this.imageButtonTraitsTemplates.GradientColors = 
				new Resco.Controls.OutlookControls.GradientColor(
				System.Drawing.Color.LightGray, System.Drawing.Color.Black, 
				Resco.Controls.OutlookControls.FillDirection.ForwardDiagonal);
			this.imageButtonTraitsTemplates.GradientColorsPressed = 
				new Resco.Controls.OutlookControls.GradientColor(
				System.Drawing.Color.Black, System.Drawing.Color.LightGray, 
				Resco.Controls.OutlookControls.FillDirection.ForwardDiagonal);
			this.imageButtonTraitsTemplates.ImageAlignment = 
				Resco.Controls.OutlookControls.Alignment.TopCenter;
			this.imageButtonTraitsTemplates.ImageDefault = 
				((System.Drawing.Image)(resources.GetObject(
				"imageButtonTraitsTemplates.ImageDefault")));
			this.imageButtonTraitsTemplates.ImagePressed = 
				((System.Drawing.Image)(resources.GetObject(
				"imageButtonTraitsTemplates.ImagePressed")));
			this.imageButtonTraitsTemplates.ImageVgaDefault = 
				((System.Drawing.Image)(resources.GetObject(
				"imageButtonTraitsTemplates.ImageVgaDefault")));
			this.imageButtonTraitsTemplates.ImageVgaPressed = 
				((System.Drawing.Image)(resources.GetObject(
				"imageButtonTraitsTemplates.ImageVgaPressed")));
			this.imageButtonTraitsTemplates.Location = new System.Drawing.Point(219, 20);
			this.imageButtonTraitsTemplates.Name = "imageButtonTraitsTemplates";
			this.imageButtonTraitsTemplates.PressedBackColor = 
				System.Drawing.Color.Transparent;
			this.imageButtonTraitsTemplates.PressedBorderColor = 
				System.Drawing.Color.DarkGray;
			this.imageButtonTraitsTemplates.Size = new System.Drawing.Size(95, 90);
			this.imageButtonTraitsTemplates.TabIndex = 2;
			this.imageButtonTraitsTemplates.TextAlignment = 
				Resco.Controls.OutlookControls.Alignment.BottomCenter;
			this.imageButtonTraitsTemplates.TextDefault = "Traits/Templates";
			this.imageButtonTraitsTemplates.TextLocation = new System.Drawing.
				Point(-1, -1);
			this.imageButtonTraitsTemplates.Click += new EventHandler(
				OnTraitsTemplatesClick);
			// 
			// imageButtonExit
			// 
			this.imageButtonExit.BackColor = System.Drawing.Color.Transparent;
			this.imageButtonExit.BorderEnabled = true;
			this.imageButtonExit.Checked = false;
			this.imageButtonExit.GradientColors = 
				new Resco.Controls.OutlookControls.GradientColor(
				System.Drawing.Color.LightGray, System.Drawing.Color.Black, 
				Resco.Controls.OutlookControls.FillDirection.ForwardDiagonal);
			this.imageButtonExit.GradientColorsPressed = 
				new Resco.Controls.OutlookControls.GradientColor(
				System.Drawing.Color.Black, System.Drawing.Color.LightGray, 
				Resco.Controls.OutlookControls.FillDirection.ForwardDiagonal);
			this.imageButtonExit.ImageAlignment = 
				Resco.Controls.OutlookControls.Alignment.TopCenter;
			this.imageButtonExit.ImageDefault = 
				((System.Drawing.Image)(resources.GetObject(
				"imageButtonExit.ImageDefault")));
			this.imageButtonExit.ImagePressed = 
				((System.Drawing.Image)(resources.GetObject(
				"imageButtonExit.ImagePressed")));
			this.imageButtonExit.ImageVgaDefault = 
				((System.Drawing.Image)(resources.GetObject(
				"imageButtonExit.ImageVgaDefault")));
			this.imageButtonExit.ImageVgaPressed = 
				((System.Drawing.Image)(resources.GetObject(
				"imageButtonExit.ImageVgaPressed")));
			this.imageButtonExit.Location = new System.Drawing.Point(219, 114);
			this.imageButtonExit.Name = "imageButtonExit";
			this.imageButtonExit.PressedBackColor = System.Drawing.Color.Transparent;
			this.imageButtonExit.PressedBorderColor = System.Drawing.Color.DarkGray;
			this.imageButtonExit.Size = new System.Drawing.Size(95, 90);
			this.imageButtonExit.TabIndex = 5;
			this.imageButtonExit.TextAlignment = 
				Resco.Controls.OutlookControls.Alignment.BottomCenter;
			this.imageButtonExit.TextDefault = "Exit";
			this.imageButtonExit.TextLocation = new System.Drawing.Point(-1, -1);
			this.imageButtonExit.Click += new EventHandler(OnExitClick);
			// 
			// imageButtonSetup
			// 
			this.imageButtonSetup.BackColor = System.Drawing.Color.Transparent;
			this.imageButtonSetup.BorderEnabled = true;
			this.imageButtonSetup.Checked = false;
			this.imageButtonSetup.GradientColors = 
				new Resco.Controls.OutlookControls.GradientColor(
				System.Drawing.Color.LightGray, System.Drawing.Color.Black, 
				Resco.Controls.OutlookControls.FillDirection.ForwardDiagonal);
			this.imageButtonSetup.GradientColorsPressed = 
				new Resco.Controls.OutlookControls.GradientColor(
				System.Drawing.Color.Black, System.Drawing.Color.LightGray, 
				Resco.Controls.OutlookControls.FillDirection.ForwardDiagonal);
			this.imageButtonSetup.ImageAlignment = 
				Resco.Controls.OutlookControls.Alignment.TopCenter;
			this.imageButtonSetup.ImageDefault = 
				((System.Drawing.Image)(resources.GetObject(
				"imageButtonSetup.ImageDefault")));
			this.imageButtonSetup.ImagePressed = 
				((System.Drawing.Image)(resources.GetObject(
				"imageButtonSetup.ImagePressed")));
			this.imageButtonSetup.ImageVgaDefault = 
				((System.Drawing.Image)(resources.GetObject(
				"imageButtonSetup.ImageVgaDefault")));
			this.imageButtonSetup.ImageVgaPressed = 
				((System.Drawing.Image)(resources.GetObject(
				"imageButtonSetup.ImageVgaPressed")));
			this.imageButtonSetup.Location = new System.Drawing.Point(9, 114);
			this.imageButtonSetup.Name = "imageButtonSetup";
			this.imageButtonSetup.PressedBackColor = System.Drawing.Color.Transparent;
			this.imageButtonSetup.PressedBorderColor = System.Drawing.Color.DarkGray;
			this.imageButtonSetup.Size = new System.Drawing.Size(95, 90);
			this.imageButtonSetup.TabIndex = 3;
			this.imageButtonSetup.TextAlignment = 
				Resco.Controls.OutlookControls.Alignment.BottomCenter;
			this.imageButtonSetup.TextDefault = "Setup";
			this.imageButtonSetup.TextLocation = new System.Drawing.Point(-1, -1);
			this.imageButtonSetup.Click += new EventHandler(OnSetupClick);
			// 
			// imageButtonCollect
			// 
			this.imageButtonCollect.BackColor = System.Drawing.Color.Transparent;
			this.imageButtonCollect.BorderEnabled = true;
			this.imageButtonCollect.Checked = false;
			this.imageButtonCollect.ForeColorPressed = System.Drawing.Color.Black;
			this.imageButtonCollect.GradientColors =
				new Resco.Controls.OutlookControls.GradientColor(
				System.Drawing.Color.LightGray, System.Drawing.Color.Black,
				Resco.Controls.OutlookControls.FillDirection.ForwardDiagonal);
			this.imageButtonCollect.GradientColorsPressed =
				new Resco.Controls.OutlookControls.GradientColor(
				System.Drawing.Color.Black, System.Drawing.Color.LightGray,
				Resco.Controls.OutlookControls.FillDirection.ForwardDiagonal);
			this.imageButtonCollect.ImageAlignment =
				Resco.Controls.OutlookControls.Alignment.TopCenter;
			this.imageButtonCollect.ImageDefault =
				((System.Drawing.Image)(resources.GetObject(
				"imageButtonCollect.ImageDefault")));
			this.imageButtonCollect.ImagePressed =
				((System.Drawing.Image)(resources.GetObject(
				"imageButtonCollect.ImagePressed")));
			this.imageButtonCollect.ImageVgaDefault =
				((System.Drawing.Image)(resources.GetObject(
				"imageButtonCollect.ImageVgaDefault")));
			this.imageButtonCollect.ImageVgaPressed =
				((System.Drawing.Image)(resources.GetObject(
				"imageButtonCollect.ImageVgaPressed")));
			this.imageButtonCollect.Location = new System.Drawing.
				Point(9, 20);
			this.imageButtonCollect.Name = "imageButtonCollect";
			this.imageButtonCollect.PressedBackColor = System.Drawing.Color.Transparent;
			this.imageButtonCollect.PressedBorderColor =
				System.Drawing.Color.DarkGray;
			this.imageButtonCollect.Size = new System.Drawing.Size(95, 90);
			this.imageButtonCollect.TabIndex = 0;
			this.imageButtonCollect.TextAlignment =
				Resco.Controls.OutlookControls.Alignment.BottomCenter;
			this.imageButtonCollect.TextDefault = "Collect";
			this.imageButtonCollect.TextLocation = new System.Drawing.Point(-1, -1);
			this.imageButtonCollect.Click += new EventHandler(OnCollectClick);
			// 
			// imageButtonMaps
			// 
			this.imageButtonMaps.BackColor = System.Drawing.Color.Transparent;
			this.imageButtonMaps.BorderEnabled = true;
			this.imageButtonMaps.Checked = false;
			this.imageButtonMaps.GradientColors = 
				new Resco.Controls.OutlookControls.GradientColor(
				System.Drawing.Color.LightGray, System.Drawing.Color.Black, 
				Resco.Controls.OutlookControls.FillDirection.ForwardDiagonal);
			this.imageButtonMaps.GradientColorsPressed = 
				new Resco.Controls.OutlookControls.GradientColor(
				System.Drawing.Color.Black, System.Drawing.Color.LightGray, 
				Resco.Controls.OutlookControls.FillDirection.ForwardDiagonal);
			this.imageButtonMaps.ImageAlignment = 
				Resco.Controls.OutlookControls.Alignment.TopCenter;
			this.imageButtonMaps.ImageDefault = 
				((System.Drawing.Image)(resources.GetObject(
				"imageButtonMaps.ImageDefault")));
			this.imageButtonMaps.ImagePressed = 
				((System.Drawing.Image)(resources.GetObject(
				"imageButtonMaps.ImagePressed")));
			this.imageButtonMaps.ImageVgaDefault = 
				((System.Drawing.Image)(resources.GetObject(
				"imageButtonMaps.ImageVgaDefault")));
			this.imageButtonMaps.ImageVgaPressed = 
				((System.Drawing.Image)(resources.GetObject(
				"imageButtonMaps.ImageVgaPressed")));
			this.imageButtonMaps.Location = new System.Drawing.Point(114, 20);
			this.imageButtonMaps.Name = "imageButtonMaps";
			this.imageButtonMaps.PressedBackColor = System.Drawing.Color.Transparent;
			this.imageButtonMaps.PressedBorderColor = System.Drawing.Color.DarkGray;
			this.imageButtonMaps.Size = new System.Drawing.Size(95, 90);
			this.imageButtonMaps.TabIndex = 1;
			this.imageButtonMaps.TextAlignment = 
				Resco.Controls.OutlookControls.Alignment.BottomCenter;
			this.imageButtonMaps.TextDefault = "Maps";
			this.imageButtonMaps.TextLocation = new System.Drawing.Point(-1, -1);
			this.imageButtonMaps.Click += new EventHandler(OnMapsClick);
			// 
			// notificationMapStatus
			// 
			this.notificationMapStatus.Caption = "Note Taking Status";
			this.notificationMapStatus.InitialDuration = 4;
			this.notificationMapStatus.Text = "Loading Maps...";
			// 
			// MainMenuScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(320, 214);
			this.ControlBox = false;
			this.Controls.Add(this.imageButtonAbout);
			this.Controls.Add(this.imageButtonTraitsTemplates);
			this.Controls.Add(this.imageButtonExit);
			this.Controls.Add(this.imageButtonSetup);
			this.Controls.Add(this.imageButtonCollect);
			this.Controls.Add(this.imageButtonMaps);
			this.KeyPreview = true;
			this.MinimizeBox = false;
			this.Name = "MainMenuScreen";
			this.Text = "FRS Mobile";
			this.Resize += new EventHandler(MainMenuScreen_Resize);
			((System.ComponentModel.ISupportInitialize)(this.imageButtonAbout)).
				EndInit();
			((System.ComponentModel.ISupportInitialize)(
				this.imageButtonTraitsTemplates)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageButtonExit)).
				EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageButtonSetup)).
				EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageButtonCollect)).
				EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageButtonMaps)).
				EndInit();
			this.ResumeLayout(false);

		}

		public MainMenuScreen()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must run after InitializeComponent, because the buttons have to exist first; it
			// replaces the hard-coded English captions.
			LoadLabels();
		}
		#endregion

		#region Private Methods
		private void LoadLabels()
		{
			imageButtonCollect.TextDefault = 
				FrsMobile.GetResourceString("CollectLabel");
			imageButtonMaps.TextDefault = 
				FrsMobile.GetResourceString("MapsLabel");
			imageButtonTraitsTemplates.TextDefault = 
				FrsMobile.GetResourceString("TraitsTemplatesLabel");
			imageButtonSetup.TextDefault = 
				FrsMobile.GetResourceString("SetupLabel");
			imageButtonAbout.TextDefault = 
				FrsMobile.GetResourceString("AboutLabel");
			imageButtonExit.TextDefault = 
				FrsMobile.GetResourceString("ExitLabel");
		}

		/// <summary>
		/// Shows the map update notification.
		/// </summary>
		private void ShowMapUpdateNotification()
		{
			notificationMapStatus.Visible = true;
			// Three seconds here replaces the designer value of four.
			notificationMapStatus.InitialDuration = 3;
			notificationMapStatus.Text = 
				FrsMobile.GetResourceString("SyncMaps");
			notificationMapStatus.Caption = 
				FrsMobile.GetResourceString("FRSMobile");
		}

		private void ClearMapUpdateNotification()
		{
			notificationMapStatus.Visible = false;
		}

		#endregion

		#region Event Handlers

		private void OnCollectClick(object sender, EventArgs e)
		{
			try
			{
				ShowMapUpdateNotification();
				Cursor.Current = Cursors.WaitCursor;

				CollectDataSettingsScreen collectDataSettingsScreen =
					new CollectDataSettingsScreen();
				collectDataSettingsScreen.Owner = this;

				// The cursor and notification are reset before ShowDialog, because ShowDialog
				// blocks until the child closes and they would otherwise stay up for the whole
				// child session.
				Cursor.Current = Cursors.Default;
				ClearMapUpdateNotification();

				collectDataSettingsScreen.ShowDialog();
				// Runs once the modal screen has closed and ShowDialog has returned.
				collectDataSettingsScreen.Dispose();
			}
			catch (NoMapsException)
			{
				FrsMobile.DisplayMessageFromResource("NoMapsMessage");
			}
			catch (NoTemplatesException)
			{
				FrsMobile.DisplayMessageFromResource("NoTemplatesMessage");
			}
			finally
			{
				// Restores the cursor on the exception paths too, where the reset above was
				// skipped.
				Cursor.Current = Cursors.Default;
			}
		}

		private void OnExitClick(object sender, EventArgs e)
		{
			this.Close();
		}

		private void OnMapsClick(object sender, EventArgs e)
		{
			ShowMapUpdateNotification();
			Cursor.Current = Cursors.WaitCursor;

			MapsScreen mapsScreen = new MapsScreen();
			mapsScreen.Owner = this;

			Cursor.Current = Cursors.Default;
			ClearMapUpdateNotification();

			mapsScreen.ShowDialog();
			mapsScreen.Dispose();
		}

		private void OnTraitsTemplatesClick(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			TraitsAndTemplatesScreen traitsAndTemplatesScreen = 
				new TraitsAndTemplatesScreen();
			traitsAndTemplatesScreen.Owner = this;

			Cursor.Current = Cursors.Default;

			traitsAndTemplatesScreen.ShowDialog();
			traitsAndTemplatesScreen.Dispose();
		}

		private void OnAboutClick(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			AboutScreen aboutScreen = new AboutScreen();
			aboutScreen.Owner = this;

			Cursor.Current = Cursors.Default;

			aboutScreen.ShowDialog();
			aboutScreen.Dispose();
		}

		private void OnSetupClick(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			SetupScreen setupScreen = new SetupScreen();
			setupScreen.Owner = this;

			Cursor.Current = Cursors.Default;

			setupScreen.ShowDialog();
			setupScreen.Dispose();
		}

		private void MainMenuScreen_Resize(object sender, EventArgs e)
		{
			// The layout is chosen from FrsMobile's orientation flag, not by comparing this form's
			// width and height.
			if (FrsMobile.IsInPortraitMode == true)
			{
				ArrangeMenuForPortrait();
			}
			else
			{
				ArrangeMenuForLandscape();
			}
		}

		/// <summary>
		/// This method will rearrange the menu buttons for 
		/// portrait view.
		/// This view visually as a 2x3 grid.
		/// </summary>
		private void ArrangeMenuForPortrait()
		{
			// The Collect button's size stands in for all six, which the designer sets to 95x90.
			int width = this.imageButtonCollect.Width;
			int height = this.imageButtonCollect.Height;

			// The space left over after two columns and three rows. For example, a 240x320 form
			// gives (240-190)/3=16 and (320-270)/4=12, with integer division dropping any
			// remainder. If the form is smaller than the grid, the offsets go negative.
			int horzOffset = this.Width - (width * 2);
			int vertOffset = this.Height - (height * 3);

			// Divide offsets by 3 and 4 (number of columns + 1)
			// and (number of rows + 1), respectively
			// to get the amount of empty space that is required 
			// between the buttons.
			horzOffset = horzOffset / 3;
			vertOffset = vertOffset / 4;

			int x = horzOffset;
			int y = vertOffset;

			this.imageButtonCollect.Location = new Point(x, y);
			// Continuing that example, the columns sit at x 16 and 127, and the rows at y 12, 114
			// and 216.
			x += (width + horzOffset);
			this.imageButtonMaps.Location = new Point(x, y);

			x = horzOffset;
			y += height + vertOffset;
			this.imageButtonTraitsTemplates.Location = new Point(x, y);
			x += width + horzOffset;
			this.imageButtonSetup.Location = new Point(x, y);

			x = horzOffset;
			y += height + vertOffset;
			this.imageButtonAbout.Location = new Point(x, y);
			x += width + horzOffset;
			this.imageButtonExit.Location = new Point(x, y);
		}

		/// <summary>
		/// This method will rearrange the menu buttons for 
		/// landscape view.
		/// This view visually as a 3x2 grid.
		/// </summary>
		private void ArrangeMenuForLandscape()
		{
			int width = this.imageButtonCollect.Width;
			int height = this.imageButtonCollect.Height;

			// For a 320x240 form: horzOffset=(320-285)/4=8 and vertOffset=(240-180)/3=20. The
			// columns fall at x 8, 111 and 214, and the rows at y 20 and 130.
			int horzOffset = this.Width - (width * 3);
			int vertOffset = this.Height - (height * 2);

			// Divide offsets by 4 and 3 (number of columns + 1)
			// and (number of rows + 1), respectively
			// to get the amount of empty space that is required 
			// between the buttons.
			horzOffset = horzOffset / 4;
			vertOffset = vertOffset / 3;

			int x = horzOffset;
			int y = vertOffset;

			this.imageButtonCollect.Location = new Point(x, y);
			x += (width + horzOffset);
			this.imageButtonMaps.Location = new Point(x, y);
			x += (width + horzOffset);
			this.imageButtonTraitsTemplates.Location = new Point(x, y);

			// The second row holds Setup, About and Exit, while portrait pairs Traits/Templates
			// with Setup, so the button order differs between the two layouts.
			x = horzOffset;
			y += height + vertOffset;
			this.imageButtonSetup.Location = new Point(x, y);
			x += width + horzOffset;
			this.imageButtonAbout.Location = new Point(x, y);
			x += width + horzOffset;
			this.imageButtonExit.Location = new Point(x, y);
		}

		#endregion
	}
}
