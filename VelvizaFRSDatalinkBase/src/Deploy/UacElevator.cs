namespace Velviza.FRS.Datalink.Base.Deploy
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Security.Principal;
    using System.Windows.Forms;

    /// <summary>
    /// Class for Elevating Windows 7 UAC security
    /// </summary>
    public static class UacElevator
    {
        /// <summary>
        /// The BCM_SETSHIELD button message. It only changes how the button looks, not the rights
        /// it runs with.
        /// </summary>
        private const int BCM_SETSHIELD = 0x160C;

        [DllImport("user32", EntryPoint = "SendMessage")]
        private static extern uint SendMessage(
            IntPtr hWnd, uint msg, uint wParam, uint lParam);

        /// <summary>
        /// Gets a value indicating whether [running as admin].
        /// </summary>
        /// <value>
        /// <c>true</c> if [running as admin]; otherwise, <c>false</c>.
        /// </value>
        public static bool RunningAsAdmin
        {
            get
            {
                var windowsIdentity = WindowsIdentity.GetCurrent();
                if (windowsIdentity != null)
                {
                    var principal = new WindowsPrincipal(windowsIdentity);
                    return principal.IsInRole(WindowsBuiltInRole.Administrator);
                }
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [needs admin rights].
        /// </summary>
        /// <value>
        /// <c>true</c> if [needs admin rights]; otherwise, <c>false</c>.
        /// </value>
        public static bool NeedsAdminRights
        {
            get
            {
                // Version 6.0 and later have UAC, so this returns true there even when the process
                // is already elevated; check RunningAsAdmin as well.
                return Environment.OSVersion.Version >= new Version(6, 0);
            }
        }

        /// <summary>
        /// This just sets a shield icon inside the button but doesn't affect the button's behaviour.
        /// http://stackoverflow.com/a/10445099
        /// </summary>
        /// <param name="button"></param>
        public static void AddShieldToButton(Button button)
        {
            // The system flat style is needed, because the shield message has no effect on
            // owner-drawn button styles.
            button.FlatStyle = FlatStyle.System;
            SendMessage(button.Handle, BCM_SETSHIELD, 0, 0xFFFFFFFF);
        }

        /// <summary>
        /// For protected operations which require Admin access! This will launch a new app with admin rights in a new process
        /// so make sure it's the last thing you need to do!
        /// http://stackoverflow.com/a/10528995
        /// </summary>
        /// <param name="process"></param>
        public static void RunAsAdmin(Process process)
        {
            // If the user declines the elevation prompt, Start throws Win32Exception, which is
            // swallowed, so the caller cannot tell that the process never ran.
            try
            {
                // Start the process...
                process.StartInfo.Verb = "runas";
                // The runas verb only works through the shell, so UseShellExecute must be true.
                process.StartInfo.UseShellExecute = true;
                process.Start();
                // Wait for the elevated process to close
                process.WaitForExit();
            }
            catch (Win32Exception)
            {
            }
        }
    }
}
