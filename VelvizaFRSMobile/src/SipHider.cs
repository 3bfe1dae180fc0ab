using System;
using System.Runtime.InteropServices; 

namespace Velviza.FRS.Mobile
{
    // Container class to provide access to the SIP button.
    internal static class SipHider
    {
        [DllImport("coredll.dll", EntryPoint = "FindWindow")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("coredll.dll", EntryPoint = "GetWindow")]
        private static extern IntPtr GetWindow(IntPtr hWnd, uint uCmd);

        [DllImport("coredll.dll", EntryPoint = "ShowWindow")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        public static void HideSipButton()
        {
            SetSipButton(false);
        }

        public static void ShowSipButton()
        {
            SetSipButton(true); 
        }

        /// <summary>
        /// Shows or hides the child window of the SIP button, not the SIP button window itself.
        /// </summary>
        private static void SetSipButton(bool show)
        {
            // If no window has this class and title, nothing happens and no error is raised.
            IntPtr sipBtnWnd = FindWindow("MS_SIPBUTTON", "MS_SIPBUTTON");

            if (sipBtnWnd != (IntPtr)0)
            {
                IntPtr startMenuWnd = SipHider.GetWindow(sipBtnWnd, 5); // GW_CHILD retreives the child of the SIP button

                if (startMenuWnd != (IntPtr)0)
                {
                    // Found the child window of the SIP button
                    SipHider.ShowWindow(startMenuWnd, show ? 1 : 0); // Hide it if they choose not to use it.
                }
            }
        }
    }
}
