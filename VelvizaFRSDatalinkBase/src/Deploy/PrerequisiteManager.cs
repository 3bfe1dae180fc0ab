/*
 * Works out which support cabs an application needs. It also checks, through the OpenNETCF
 * registry access to the connected device, whether the Compact Framework, SQL Server Compact or
 * its replication component is already there. GetPrerequisitesList turns an application's three
 * Requires flags into cab descriptions, with paths built from the two root directories given to
 * the constructor. The three static checks follow one pattern: open a device registry key, compare
 * the version found with a fixed minimum, and return false when the key is missing or any step
 * throws.
 */
namespace Velviza.FRS.Datalink.Base.Deploy
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text.RegularExpressions;
    using OpenNETCF.Desktop.Communication;

    public class PrerequisiteManager
    {
        private const string NetCFCabFileName = "NetCFv35.wm.armv4i.cab";
        private const string NetCFDirectory = "CompactFramework";
        private const string NetCfDisplayName = "Microsoft® .NET Compact Framework 3.5 Service Pack 1";
        private const string NetCfMsgCabFileName = "NETCFv35.Messages.EN.wm.cab";
        private const string NetCfMsgDisplayName = "Microsoft® .NET Compact Framework Messages 3.5 Service Pack 1";
        private const string NoteTakingCabName = "NoteTaking.cab";
        private const string NoteTakingDirectory = "NoteTaking";
        private const string NoteTakingDisplayName = "AllaLix™ FRS Mobile";
        private const string SqlCeCabFileName = "sqlce.wce5.armv4i.cab";
        private const string SqlCeDirectory = "SqlCe";
        private const string SqlCeDisplayName = "Microsoft® SQL Server Compact 3.5 Service Pack 1";
        private const string SqlCeReplCabFileName = "sqlce.repl.wce5.armv4i.cab";
        private const string SqlCeReplDisplayName = "Microsoft® SQL Server Compact Replication 3.5 Service Pack 1";

        /// <summary>
        /// Prerequisite cabs resolve under prerequisiteRootDirectory, while the NoteTaking cab
        /// resolves under applicationRootDirectory.
        /// </summary>
        public PrerequisiteManager(string prerequisiteRootDirectory, string applicationRootDirectory)
        {
            PrerequisiteRootDirectory = prerequisiteRootDirectory;
            ApplicationRootDirectory = applicationRootDirectory;
        }

        public string PrerequisiteRootDirectory { get; private set; }
        public string ApplicationRootDirectory { get; private set; }

        public static bool IsNetCFInstalled()
        {
            var targetVerObj = new Version(3, 5, 7283);
            try
            {
                using (
                    var key = CERegistry.LocalMachine.OpenSubKey(@"\Software\Microsoft\.NETCompactFramework")
                    )
                {
                    if (key != null)
                    {
                        // Versions are stored as value names rather than values, so each name is
                        // tested. Example: "3.5.7283.0" is not below the 3.5.7283 minimum, but
                        // "3.5.5000.0" is. The pattern anchors only the start, so a name with text
                        // after four numbers reaches the Version constructor, which throws, and
                        // the method returns false.
                        var verPattern = new Regex(@"^\d+\.\d+\.\d+\.\d+", RegexOptions.Compiled);
                        foreach (var valueName in key.GetValueNames())
                        {
                            if (verPattern.Match(valueName).Success)
                            {
                                var cfVer = new Version(valueName);
                                // The first qualifying value name ends the search. If only lower
                                // versions are present, the loop falls through to false.
                                if (cfVer >= targetVerObj)
                                    return true;
                            }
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

        public static bool IsSqlCeInstalled()
        {
            var targetVerObj = new Version(3, 5, 5692);
            try
            {
                using (var key = CERegistry.LocalMachine.OpenSubKey(@"\SOFTWARE\Microsoft\Microsoft SQL Server Compact Edition\v3.5")
                    )
                {
                    if (key != null)
                    {
                        const int SP1Level = 1;
                        // Convert.ToInt32 turns a missing value (null) into 0, which fails the
                        // service pack test below.
                        var servicePackLevel = Convert.ToInt32(key.GetValue("ServicePackLevel"));

                        var version = (string)key.GetValue("Version");
                        if (!string.IsNullOrEmpty(version))
                        {
                            var sqlVer = new Version(version);
                            // Both conditions must hold. Example: Version "3.5.5692.0" with
                            // ServicePackLevel 1 returns true, but the same version with level 0
                            // returns false.
                            if (sqlVer >= targetVerObj && servicePackLevel >= SP1Level)
                            {
                                return true;
                            }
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

        public static bool IsSqlCeReplInstalled()
        {
            var targetVerObj = new Version(3, 5);
            try
            {
                using (var key = CERegistry.LocalMachine.OpenSubKey(@"\Software\Microsoft\Microsoft SQL server Compact Edition v3.5 Replication")
                    )
                {
                    if (key != null)
                    {
                        // Missing MajorVersion or MinorVersion values convert to 0, which builds a
                        // version below 3.5. Example: 3 and 5 build 3.5, which meets the minimum.
                        var majorVersion = Convert.ToInt32(key.GetValue("MajorVersion"));
                        var minorVersion = Convert.ToInt32(key.GetValue("MinorVersion"));
                        var syncsdkVer = new Version(majorVersion, minorVersion);
                        if (syncsdkVer >= targetVerObj)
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

        public IList<SmartDeviceCab> GetPrerequisitesList(DeployableApplication application)
        {
            // Each call builds a new list in a fixed order: Compact Framework runtime, its
            // messages cab, SQL Server Compact, its replication cab, then NoteTaking.
            // GetApplicationInstallList keeps this order ahead of the application cab.
            var prerequisitesList = new List<SmartDeviceCab>();

            if (application.RequiresNetCf)
            {
                var netcfDirectory = Path.Combine(PrerequisiteRootDirectory, NetCFDirectory);

                // Both Compact Framework cabs share the directory and the PrerequisiteName
                // "netcf".
                var netCFCab = new SmartDeviceCab(netcfDirectory, NetCfDisplayName, NetCFCabFileName, true)
                                   {
                                       PrerequisiteName = "netcf"
                                   };

                var netCFCabMsg = new SmartDeviceCab(netcfDirectory, NetCfMsgDisplayName, NetCfMsgCabFileName, true)
                                      {
                                          PrerequisiteName = "netcf"
                                      };

                prerequisitesList.Add(netCFCab);
                prerequisitesList.Add(netCFCabMsg);
            }

            if (application.RequiresSqlCe)
            {
                var sqlCeDirectory = Path.Combine(PrerequisiteRootDirectory, SqlCeDirectory);

                var sqlCeCab = new SmartDeviceCab(sqlCeDirectory, SqlCeDisplayName, SqlCeCabFileName, true)
                                   {
                                       PrerequisiteName = "sqlce"
                                   };

                // The replication cab sits in the same directory as the main SQL Server Compact
                // cab but gets its own PrerequisiteName.
                var sqlCeReplCab = new SmartDeviceCab(sqlCeDirectory, SqlCeReplDisplayName, SqlCeReplCabFileName, true)
                                       {
                                           PrerequisiteName = "sqlcerepl"
                                       };
                
                prerequisitesList.Add(sqlCeCab);
                prerequisitesList.Add(sqlCeReplCab);
            }

            if (application.RequiresNoteTaking)
            {
                // This cab is looked up under the application root, not the prerequisite root, and
                // is the only one built with false as its last constructor argument.
                var noteTakingDirectory = Path.Combine(ApplicationRootDirectory, NoteTakingDirectory);

                var noteTakingCab = new SmartDeviceCab(noteTakingDirectory, NoteTakingDisplayName, NoteTakingCabName, false)
                                        {
                                            PrerequisiteName = "notetaking"
                                        };

                prerequisitesList.Add(noteTakingCab);
            }

            return prerequisitesList;
        }
    }
}
