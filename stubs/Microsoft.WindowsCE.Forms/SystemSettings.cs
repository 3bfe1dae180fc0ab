// Stand-in for Microsoft.WindowsCE.Forms.SystemSettings (.NET Compact Framework): the screen's orientation.
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
    /// <summary>
    /// Settings of the device the program runs on.
    /// </summary>
    public static class SystemSettings
    {
        /// <summary>
        /// Gets the orientation of the screen here: <see cref="Microsoft.WindowsCE.Forms.ScreenOrientation.Angle0"/>
        /// when it is portrait (taller than wide), <see cref="Microsoft.WindowsCE.Forms.ScreenOrientation.Angle90"/>
        /// when it is landscape.
        /// </summary>
        public static ScreenOrientation ScreenOrientation
        {
            get
            {
                Rectangle bounds = Screen.PrimaryScreen.Bounds;
                return bounds.Height >= bounds.Width ? ScreenOrientation.Angle0 : ScreenOrientation.Angle90;
            }
        }
    }
}
