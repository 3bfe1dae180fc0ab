/*
 * Checks the device registry for SQL Server Compact 3.5 and its replication component, and hands
 * their setup ini files to an installer. The two static checks read version values under fixed
 * registry keys and return false on any failure. Each instance holds the two ini paths, built once
 * in the constructor from a prerequisites folder. Nothing in the class links a check to its Deploy
 * call; the caller decides.
 */
using System;
using System.IO;
using OpenNETCF.Desktop.Communication;

namespace Velviza.FRS.Datalink.Base.Deploy
{
    public sealed class SqlCeDeployer
    {
        #region Constants

        /// <summary>
        /// These are minimum version parts; each one is compared on its own against the matching
        /// installed part, not as one combined version number.
        /// </summary>
        private const int RequiredBuildVersion = 5692;
        private const int RequiredMajorVersion = 3;
        private const int RequiredMinorVersion = 5;
        private const int RequiredServicePackLevel = 1;

        private const string SqlCeDirectory = "SqlCe";

        private const string SqlCeIniFileName = "sqlce.wce5.armv4i.ini";

        private const string SqlCeReplIniFileName = "sqlce.repl.wce5.armv4i.ini";

        private const string SqlRegKeyPath = @"\SOFTWARE\Microsoft\Microsoft SQL Server Compact Edition\v3.5";

        private const string SqlReplRegKeyPath = @"\Software\Microsoft\Microsoft SQL server Compact Edition v3.5 Replication";

        #endregion

        #region Members

        private readonly string _sqlCeIniPath;

        private readonly string _sqlCeReplIniPath;

        #endregion

        #region Constructors

        public SqlCeDeployer(string prerequisitesDirectory)
        {
            // The paths point into a SqlCe subfolder, so "D:\Prereq" gives
            // "D:\Prereq\SqlCe\sqlce.wce5.armv4i.ini", with the replication ini beside it. Neither
            // file is checked for existence here.
            prerequisitesDirectory = Path.Combine(prerequisitesDirectory, SqlCeDirectory);
            _sqlCeIniPath = Path.Combine(prerequisitesDirectory, SqlCeIniFileName);
            _sqlCeReplIniPath = Path.Combine(prerequisitesDirectory, SqlCeReplIniFileName);
        }

        #endregion
        #region Methods

        public static bool IsSqlCeInstalled()
        {
            try
            {
                using (CERegistryKey key = CERegistry.LocalMachine.OpenSubKey(SqlRegKeyPath))
                {
                    if (key != null)
                    {
                        // A missing ServicePackLevel value converts to 0, which fails the check
                        // below.
                        int servicePackLevel = Convert.ToInt32(key.GetValue("ServicePackLevel"));
                        string version = (string)key.GetValue("Version");

                        if (!string.IsNullOrEmpty(version))
                        {
                            // Version needs at least three dot-separated numeric parts; fewer
                            // parts or non-numeric text throw, and the catch returns false.
                            string[] parsedVersion = version.Split('.');
                            int majorVersion = int.Parse(parsedVersion[0]);
                            int minorVersion = int.Parse(parsedVersion[1]);
                            int buildVersion = int.Parse(parsedVersion[2]);

                            // Every part must meet its own minimum, so "3.5.5692" with service
                            // pack 1 passes and "3.5.5386" fails on the build part.
                            if (majorVersion >= RequiredMajorVersion &&
                                minorVersion >= RequiredMinorVersion &&
                                buildVersion >= RequiredBuildVersion &&
                                servicePackLevel >= RequiredServicePackLevel)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any exception from the registry access or the parsing counts as not installed.
                return false;
            }
            return false;
        }

        public static bool IsSqlCeReplInstalled()
        {
            try
            {
                using (CERegistryKey key = CERegistry.LocalMachine.OpenSubKey(SqlReplRegKeyPath))
                {
                    if (key != null)
                    {
                        // Missing values convert to 0 and fail. Only major and minor are checked,
                        // so 3 and 5 pass with no build or service pack test.
                        int majorVersion = Convert.ToInt32(key.GetValue("MajorVersion"));
                        int minorVersion = Convert.ToInt32(key.GetValue("MinorVersion"));
                        if (majorVersion >= RequiredMajorVersion && minorVersion >= RequiredMinorVersion)
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            {
                return false;
            }
            return false;
        }

        public void DeploySqlCe(ActiveSyncInstaller installer)
        {
            // Uses the path built in the constructor; what is done with the ini file is up to the
            // installer.
            installer.InstallCab(_sqlCeIniPath);
        }

        public void DeploySqlCeRepl(ActiveSyncInstaller installer)
        {
            installer.InstallCab(_sqlCeReplIniPath);
        }

        #endregion
    }
}
