using System;
using System.IO;
using System.Text.RegularExpressions;
using OpenNETCF.Desktop.Communication;

namespace Velviza.FRS.Datalink.Base.Deploy
{
    /// <summary>
    /// Installs the .NET Compact Framework on the device through the application manager and checks
    /// the installed version.
    /// </summary>
    public sealed class NetCFDeployer
    {
        private const string NetCFDirectory = "CompactFramework";
        private const string NetCFIniFileName = "NetCFv35.wm.armv4i.ini";
        private const string NetCfMsgIniFileName = "NETCFv35.Messages.EN.wm.ini";
        private const string NetCfRegistryKey = "\\Software\\Microsoft\\.NETCompactFramework";
        private const int RequiredBuildVersion = 7283;
        private const int RequiredMajorVersion = 3;
        private const int RequiredMinorVersion = 3;

        private readonly string _iniMsgPath;
        private readonly string _iniPath;

        /// <summary>
        /// Constructor
        /// </summary>
        public NetCFDeployer(string prerequisitesDirectory)
        {
            // Both ini paths sit under a CompactFramework subfolder of the given prerequisites
            // directory.
            prerequisitesDirectory = Path.Combine(prerequisitesDirectory, NetCFDirectory);

            _iniPath = Path.Combine(prerequisitesDirectory, NetCFIniFileName);
            _iniMsgPath = Path.Combine(prerequisitesDirectory, NetCfMsgIniFileName);
        }

        /// <summary>
        /// Checks to see if NetCFv3.5 is installed on the device and with the correct version.  
        /// If it does not exist or the version cannot be read false will be returned.
        /// </summary>
        public static bool IsNetCFInstalled()
        {
            try
            {
                // OpenSubKey goes through RAPI, so this needs a device connection; any failure
                // falls into the catch and reports not installed.
                using (CERegistryKey registryKey = CERegistry.LocalMachine.OpenSubKey(NetCfRegistryKey))
                {
                    //If the key we are looking for does not exist return false
                    if (registryKey == null)
                        return false;

                    //This reg. experession tells us if our string value key is in the form x.x.x.x
                    //This is because, in later NetCF versions MS added an extra key Full which we need to ignore
                    var regEx = new Regex("^\\d+\\.\\d+\\.\\d+\\.\\d+", RegexOptions.Compiled);

                    //Get our array of values
                    string[] keyNamesArray = registryKey.GetValueNames();

                    //Iterate through each one, only stopping if it meets our conditions
                    foreach (string currentKeyValue in keyNamesArray)
                    {
                        //Check to see if our string key matches the regex
                        if (regEx.Match(currentKeyValue).Success)
                        {
                            //Split on the . so we can get our comparisons
                            string[] netCfArray = currentKeyValue.Split('.');
                            // The regex guarantees four numeric groups, so indexes 0 to 2 exist; a
                            // group too large for int still throws and is caught below.
                            var major = int.Parse(netCfArray[0]);
                            var minor = int.Parse(netCfArray[1]);
                            var build = int.Parse(netCfArray[2]);

                            //Compare with our needed version
                            if ((major >= RequiredMajorVersion) && (minor >= RequiredMinorVersion) && (build >= RequiredBuildVersion))
                            {
                                //Yes, we found a version that meets our requirements
                                return true;
                            }
                        }
                    }
                }
            }
                // ReSharper disable EmptyGeneralCatchClause
            catch
            {
                //We should never get an error, so lets just return failed.
                return false;
            }
                // ReSharper restore EmptyGeneralCatchClause

            //We never found an install let's return false
            return false;
        }

        /// <summary>
        /// Installs the NetCF inis.  This method will not check to see whether they are already installed.
        /// </summary>
        public void Deploy(ActiveSyncInstaller installer)
        {
            // The framework ini is installed before the messages ini; each call waits for the
            // application manager unless it runs elevated.
            installer.InstallCab(_iniPath);
            installer.InstallCab(_iniMsgPath);
        }
    }
}
