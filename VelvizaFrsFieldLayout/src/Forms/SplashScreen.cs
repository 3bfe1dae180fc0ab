using System;
using System.Collections;
using System.Windows.Forms;

namespace Velviza.Frs.FieldLayout.Forms
{
    /// <summary>
    /// The form shown while Field Layout starts; it owns the dialogs and the main menu that follow.
    /// </summary>
    public class SplashScreen : Form
    {
        public SplashScreen()
        {
            Text = FrsFieldLayout.ApplicationName;
            ControlBox = false;
            Application.Idle += FillScreen;
        }

        /// <summary>
        /// Windows CE shows every form full screen, and the Resize that this raises is where each
        /// form loads its layout templates. X without a window manager leaves a form at its designed
        /// size, so each Field Layout form is given the screen here once it is shown.
        /// </summary>
        private static void FillScreen(object sender, EventArgs e)
        {
            foreach (Form form in new ArrayList(Application.OpenForms))
            {
                if (form.Visible && form.GetType().Assembly == typeof(SplashScreen).Assembly
                    && form.Bounds != Screen.PrimaryScreen.WorkingArea)
                {
                    form.Bounds = Screen.PrimaryScreen.WorkingArea;
                }
            }
        }
    }
}
