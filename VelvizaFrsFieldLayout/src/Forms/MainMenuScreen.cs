/*
 * Shows the main menu as four image buttons in a two-by-two grid, with captions taken from
 * FrsFieldLayout.GetResourceString instead of the designer text. Three buttons each open another
 * screen modally, with this form as owner, then wait for it to close and dispose it. The fourth
 * button closes this form. Captions are applied once after the designer code creates the controls,
 * and again after the settings screen closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.OutlookControls;
using Microsoft.WindowsCE.Forms;
using Velviza.FRS.FieldLayout;

namespace Velviza.Frs.FieldLayout.Forms
{
    /// <summary>
    /// Main menu of the application.
    /// </summary>
    public class MainMenuScreen : Form
    {
        #region Private attributes

        /// <summary>
        /// Grid positions are set in InitializeComponent, each button 91x80 in a 320x214 client
        /// area: maps at (59,20), settings at (170,20), about at (59,114) and exit at (170,114).
        /// </summary>
        private ImageButton btnAbout;
        private ImageButton btnSettings;
        private ImageButton btnExit;
        private ImageButton btnFieldMaps;
        #endregion

        #region Constructor and Initialization
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="MainMenuScreen"/> class.
        /// </summary>
        public MainMenuScreen()
        {
            // This must run first because it creates the buttons that SetLabelsFromResource writes
            // to; in the reverse order those fields would still be null.
            InitializeComponent();

            SetLabelsFromResource();
        }

        private void SetLabelsFromResource()
        {
            btnAbout.TextDefault = FrsFieldLayout.GetResourceString("AboutLabel");
            btnExit.TextDefault = FrsFieldLayout.GetResourceString("ExitLabel");
            btnSettings.TextDefault = FrsFieldLayout.GetResourceString("SettingsLabel");
            // The designer gives this button no TextDefault, so its caption comes only from this
            // line.
            btnFieldMaps.TextDefault = FrsFieldLayout.GetResourceString("MapsListLabel");
            // Invalidate forces a repaint so the new captions appear straight away, not at the
            // next paint.
            Invalidate();
        }

        #endregion
        #region Click Events 

        /// <summary>
        /// Maps the clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MapsClick(object sender, EventArgs e)
        {
            //Cursor.Current, Open the MapsScreen form                
            Cursor.Current = Cursors.WaitCursor;
            // The wait cursor covers only building the screen, which can be slow; it is reset
            // before ShowDialog because ShowDialog blocks until the screen closes.
            MapsScreen screen = new MapsScreen();
            //Set the owner to the current form
            screen.Owner = this;

            Cursor.Current = Cursors.Default;

            screen.ShowDialog();
            // A form shown with ShowDialog is hidden, not disposed, when it closes, so its
            // resources are released here.
            screen.Dispose();
        }

        /// <summary>
        /// Abouts the click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void AboutClick(object sender, EventArgs e)
        {
            AboutScreen screen = new AboutScreen();
            screen.Owner = this;
            screen.ShowDialog();
            screen.Dispose();
        }

        /// <summary>
        /// Settingses the click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void SettingsClick(object sender, EventArgs e)
        {
            //Cursor.Current:Open the settings form.
            Cursor.Current = Cursors.WaitCursor;
            SettingsScreen screen = new SettingsScreen();
            //Set the owner to the current form
            screen.Owner = this;

            Cursor.Current = Cursors.Default;

            screen.ShowDialog();
            screen.Dispose();

            // The labels are read again after the dialog closes, so the buttons show whatever
            // GetResourceString returns now.
            SetLabelsFromResource();
        }

        /// <summary>
        /// Exits the click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ExitClick(object sender, EventArgs e)
        {
            Close();
        }
        #endregion
        #region Protected method - Override
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                // InitializeComponent never assigns components, so the field stays null unless it
                // is set elsewhere, and this check skips it.
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #endregion
        #region Private methods

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainMenuScreen));
            btnAbout = new Resco.Controls.OutlookControls.ImageButton();
            btnSettings = new Resco.Controls.OutlookControls.ImageButton();
            btnExit = new Resco.Controls.OutlookControls.ImageButton();
            btnFieldMaps = new Resco.Controls.OutlookControls.ImageButton();
            ((System.ComponentModel.ISupportInitialize)(btnAbout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(btnSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(btnExit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(btnFieldMaps)).BeginInit();
            this.SuspendLayout();

            // 
            // btnAbout
            // 
            btnAbout.Anchor = AnchorStyles.None;
            btnAbout.BackColor = System.Drawing.Color.Transparent;
            btnAbout.BorderEnabled = true;
            btnAbout.ButtonStyle = Resco.Controls.OutlookControls.ImageButton.ButtonType.NormalButton;
            btnAbout.Checked = false;
            btnAbout.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Black, Resco.Controls.OutlookControls.FillDirection.Vertical);
            btnAbout.GradientColorsPressed = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.LightGray, Resco.Controls.OutlookControls.FillDirection.Vertical);
            btnAbout.ImageAlignment = Resco.Controls.OutlookControls.Alignment.TopCenter;
            btnAbout.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btnAbout.ImageDefault")));
            btnAbout.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnAbout.ImagePressed")));
            btnAbout.Location = new System.Drawing.Point(59, 114);
            btnAbout.MaxStretchImageSize = new System.Drawing.Size(-1, -1);
            btnAbout.Name = "btnAbout";
            btnAbout.Size = new System.Drawing.Size(91, 80);
            btnAbout.TabIndex = 7;
            btnAbout.TextAlignment = Resco.Controls.OutlookControls.Alignment.BottomCenter;
            btnAbout.TextDefault = "About";
            btnAbout.TextLocation = new System.Drawing.Point(-1, -1);
            btnAbout.VistaButtonInflate = new System.Drawing.Size(-4, -4);
            btnAbout.Click += new System.EventHandler(AboutClick);
            // 
            // btnSettings
            // 
            btnSettings.Anchor = AnchorStyles.None;
            btnSettings.BackColor = System.Drawing.Color.Transparent;
            btnSettings.BorderEnabled = true;
            btnSettings.ButtonStyle = Resco.Controls.OutlookControls.ImageButton.ButtonType.NormalButton;
            btnSettings.Checked = false;
            btnSettings.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Black, Resco.Controls.OutlookControls.FillDirection.Vertical);
            btnSettings.GradientColorsPressed = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.LightGray, Resco.Controls.OutlookControls.FillDirection.Vertical);
            btnSettings.ImageAlignment = Resco.Controls.OutlookControls.Alignment.TopCenter;
            btnSettings.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btnSettings.ImageDefault")));
            btnSettings.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnSettings.ImagePressed")));
            btnSettings.Location = new System.Drawing.Point(170, 20);
            btnSettings.MaxStretchImageSize = new System.Drawing.Size(-1, -1);
            btnSettings.Name = "btnSettings";
            btnSettings.Size = new System.Drawing.Size(91, 80);
            btnSettings.TabIndex = 6;
            btnSettings.TextAlignment = Resco.Controls.OutlookControls.Alignment.BottomCenter;
            btnSettings.TextDefault = "Settings";
            btnSettings.TextLocation = new System.Drawing.Point(-1, -1);
            btnSettings.VistaButtonInflate = new System.Drawing.Size(-4, -4);
            btnSettings.Click += new System.EventHandler(SettingsClick);
            // 
            // btnExit
            // 
            btnExit.Anchor = AnchorStyles.None;
            btnExit.BackColor = System.Drawing.Color.Transparent;
            btnExit.BorderEnabled = true;
            btnExit.ButtonStyle = Resco.Controls.OutlookControls.ImageButton.ButtonType.NormalButton;
            btnExit.Checked = false;
            btnExit.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Black, Resco.Controls.OutlookControls.FillDirection.Vertical);
            btnExit.GradientColorsPressed = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.LightGray, Resco.Controls.OutlookControls.FillDirection.Vertical);
            btnExit.ImageAlignment = Resco.Controls.OutlookControls.Alignment.TopCenter;
            btnExit.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btnExit.ImageDefault")));
            btnExit.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnExit.ImagePressed")));
            btnExit.Location = new System.Drawing.Point(170, 114);
            btnExit.MaxStretchImageSize = new System.Drawing.Size(-1, -1);
            btnExit.Name = "btnExit";
            btnExit.Size = new System.Drawing.Size(91, 80);
            btnExit.TabIndex = 8;
            btnExit.TextAlignment = Resco.Controls.OutlookControls.Alignment.BottomCenter;
            btnExit.TextDefault = "Exit";
            btnExit.TextLocation = new System.Drawing.Point(-1, -1);
            btnExit.VistaButtonInflate = new System.Drawing.Size(-4, -4);
            btnExit.Click += new System.EventHandler(ExitClick);
            // 
            // btnFieldMaps
            // 
            btnFieldMaps.Anchor = AnchorStyles.None;
            btnFieldMaps.BackColor = System.Drawing.Color.Transparent;
            btnFieldMaps.BorderEnabled = true;
            btnFieldMaps.ButtonStyle = Resco.Controls.OutlookControls.ImageButton.ButtonType.NormalButton;
            btnFieldMaps.Checked = false;
            btnFieldMaps.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Black, Resco.Controls.OutlookControls.FillDirection.Vertical);
            btnFieldMaps.GradientColorsPressed = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.LightGray, Resco.Controls.OutlookControls.FillDirection.Vertical);
            btnFieldMaps.ImageAlignment = Resco.Controls.OutlookControls.Alignment.TopCenter;
            btnFieldMaps.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btnFieldMaps.ImageDefault")));
            btnFieldMaps.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnFieldMaps.ImagePressed")));
            btnFieldMaps.Location = new System.Drawing.Point(59, 20);
            btnFieldMaps.MaxStretchImageSize = new System.Drawing.Size(-1, -1);
            btnFieldMaps.Name = "btnFieldMaps";
            btnFieldMaps.Size = new System.Drawing.Size(91, 80);
            btnFieldMaps.TabIndex = 2;
            btnFieldMaps.TextAlignment = Resco.Controls.OutlookControls.Alignment.BottomCenter;
            btnFieldMaps.TextLocation = new System.Drawing.Point(-1, -1);
            btnFieldMaps.VistaButtonInflate = new System.Drawing.Size(-4, -4);
            btnFieldMaps.Click += new System.EventHandler(MapsClick);
            // 
            // MainMenuScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(320, 214);
            this.ControlBox = false;
            this.Controls.Add(btnAbout);
            this.Controls.Add(btnSettings);
            this.Controls.Add(btnExit);
            this.Controls.Add(btnFieldMaps);
            this.Name = "MainMenuScreen";
            ((System.ComponentModel.ISupportInitialize)(btnAbout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(btnSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(btnExit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(btnFieldMaps)).EndInit();
            this.ResumeLayout(false);

		}
        #endregion
    }
}
