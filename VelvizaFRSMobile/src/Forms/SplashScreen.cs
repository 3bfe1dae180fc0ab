using System;
using System.Drawing;
using System.Windows.Forms;
using Velviza.FRS.Base;
using Velviza.FRS.Logger;

namespace Velviza.FRS.Mobile.Forms
{
    /// <summary>
    /// Splash form whose picture fills it, zoomed, and is chosen by orientation and VGA resolution.
    /// </summary>
    public class SplashScreen : Form
    {
        private System.ComponentModel.IContainer components;
        private PictureBox picSplash;

        private bool _uiLoaded;

        #region Dispose

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary> 
        private void InitializeComponent()
        {
            this.picSplash = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();

            // 
            // picSplash
            // 
            this.picSplash.Dock = DockStyle.Fill;
            this.picSplash.Location = new System.Drawing.Point(0, 0);
            this.picSplash.Name = "picSplash";
            this.picSplash.Size = new System.Drawing.Size(320, 214);
            this.picSplash.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // SplashScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(320, 214);
            this.ControlBox = false;
            this.Controls.Add(this.picSplash);
            this.Name = "SplashScreen";
            this.Text = "FRS Mobile";
            this.Resize += SplashScreen_Resize;

            this.ResumeLayout(false);

        }
        #endregion

        public SplashScreen()
        {
            InitializeComponent();
            Application.Idle += FillScreen;
        }

        /// <summary>
        /// Windows CE shows every form full screen, and the Resize that this raises is where each
        /// form loads its layout templates. X without a window manager leaves a form at its designed
        /// size, so each FRS Mobile form is given the screen here once it is shown.
        /// </summary>
        private static void FillScreen(object sender, EventArgs e)
        {
            foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
            {
                if (form.Visible && form.GetType().Assembly == typeof(SplashScreen).Assembly
                    && form.Bounds != Screen.PrimaryScreen.WorkingArea)
                {
                    form.Bounds = Screen.PrimaryScreen.WorkingArea;
                }
            }
        }
        
        /// <summary>
        /// The picture is picked on Resize, where orientation and scale can be read. A rotation
        /// raises Resize again while _uiLoaded is false.
        /// </summary>
        private void SplashScreen_Resize(object sender, EventArgs e)
        {
            if (!_uiLoaded)
            {                
                if (FrsMobile.IsInPortraitMode)
                {
                    if (FrsMobile.IsInVgaMode(CurrentAutoScaleDimensions))
                    {
                        picSplash.Image = FrsMobile.GetResourceImage("SplashPortraitVga");
                    }
                    else
                    {
                        picSplash.Image = FrsMobile.GetResourceImage("SplashPortrait");
                    }
                }
                else 
                {
                    if (FrsMobile.IsInVgaMode(CurrentAutoScaleDimensions))
                    {
                        picSplash.Image = FrsMobile.GetResourceImage("SplashLandscapeVga");
                    }
                    else
                    {
                        picSplash.Image = FrsMobile.GetResourceImage("SplashLandscape");
                    }
                }
            }
            else
            {
                // _uiLoaded is set only in this branch.
                _uiLoaded = true;
            }
        }
    }
}
