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
        }
    }
}
