/*
 * Runs the ActiveSync application manager to register, deploy or install device CAB packages. The
 * manager's path is read once from the local-machine App Paths registry key when the object is
 * built. Each public method builds a Process for that executable with its own arguments. The
 * register, deploy and install calls hand the process to UacElevator when admin rights are needed
 * and missing; otherwise they start it and block until it exits. ActiveSyncInstalled reports
 * whether the registry key was present.
 */
using System.Diagnostics;
using Microsoft.Win32;

namespace Velviza.FRS.Datalink.Base.Deploy
{
    public sealed class ActiveSyncInstaller
    {
        private const string ActiveSyncInstallerKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\CEAPPMGR.EXE";

        /// <summary>
        /// Empty string when the App Paths key is missing; it is fixed for the object's lifetime.
        /// </summary>
        private readonly string _ceAppMgrPath;

        public ActiveSyncInstaller()
        {
            _ceAppMgrPath = GetCeAppManagerPath();
        }

        public bool ActiveSyncInstalled
        {
            get { return _ceAppMgrPath != string.Empty; }
        }

        public void RegisterCab(string cabIniPath)
        {
            // The ini path is wrapped in quotes so a path with spaces stays one argument, e.g.
            // /register "C:\My Cabs\app.ini".
            var process = new Process
            {
                StartInfo =
                {
                    FileName = _ceAppMgrPath,
                    Arguments = string.Format("/register \"{0}\"", cabIniPath),
                    UseShellExecute = true
                }
            };

            // When elevation is needed, the process is handed to UacElevator and this method
            // returns at once without waiting on the process itself.
            if (UacElevator.NeedsAdminRights && !UacElevator.RunningAsAdmin)
            {
                UacElevator.RunAsAdmin(process);
                return;
            }

            process.Start();
            process.WaitForExit();
        }

        public void DeployRegisteredCabs()
        {
            // With no arguments the manager just runs and processes the CABs registered earlier.
            var process = new Process
            {
                StartInfo =
                {
                    FileName = _ceAppMgrPath,
                    UseShellExecute = true
                }
            };

            if (UacElevator.NeedsAdminRights && !UacElevator.RunningAsAdmin)
            {
                UacElevator.RunAsAdmin(process);
                return;
            }

            process.Start();
            process.WaitForExit();
        }

        public void InstallCab(string cabIniPath)
        {
            // Passing only the quoted ini path, with no switch, asks the manager to install that
            // package.
            var process = new Process
            {
                StartInfo =
                {
                    FileName = _ceAppMgrPath,
                    Arguments = string.Format("\"{0}\"", cabIniPath),
                    UseShellExecute = true
                }
            };

            if (UacElevator.NeedsAdminRights && !UacElevator.RunningAsAdmin)
            {
                UacElevator.RunAsAdmin(process);
                return;
            }

            process.Start();
            process.WaitForExit();
        }

        public void UninstallCab(string cabPath)
        {
            var process = new Process
            {
                StartInfo =
                {
                    FileName = _ceAppMgrPath
                }
            };
            process.Start();
            process.WaitForExit();
        }

        private static string GetCeAppManagerPath()
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(ActiveSyncInstallerKey);
            if (key != null)
            {
                // The key's default (unnamed) value holds the executable's full path.
                var path = (string)key.GetValue(null);
                key.Close();
                return path;
            }

            // A missing key yields an empty string, which ActiveSyncInstalled reads as not
            // installed.
            return string.Empty;
        }
    }
}
