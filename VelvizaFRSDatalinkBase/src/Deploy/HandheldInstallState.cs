/*
 * Keeps a map from installed application name to version string for a handheld device. It saves
 * and loads that map as an XML list of InstalledApplication under an "InstalledApplicationState"
 * root. Names are unique keys: adding an existing name throws. Lookup, update, removal and version
 * comparison throw InvalidOperationException for a name not in the map. InstalledApplications
 * rebuilds InstalledApplication objects from the map on every read; Serialize writes that
 * snapshot, and Deserialize refills a fresh state through AddApp.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml.Serialization;

namespace Velviza.FRS.Datalink.Base.Deploy
{
    public class HandheldInstallState
    {
        /// <summary>
        /// Key is the application name, value is its version string as stored.
        /// </summary>
        private readonly Dictionary<string, string> _installedApps;

        /// <summary>
        /// Built on the first Deserialize call and reused by every later call. Serialize does not
        /// use it and builds its own serializer each time.
        /// </summary>
        private static XmlSerializer _stateSerializer;

        public HandheldInstallState()
        {
            _installedApps = new Dictionary<string, string>();
        }

        public void ClearList()
        {
            _installedApps.Clear();
        }

        /// <summary>
        /// A name that appears twice in installedApps makes Dictionary.Add throw ArgumentException
        /// partway through the loop.
        /// </summary>
        public HandheldInstallState(IEnumerable<InstalledApplication> installedApps)
        {
            _installedApps = new Dictionary<string, string>();
            if (installedApps != null)
            {
                foreach (InstalledApplication installedApp in installedApps)
                {
                    _installedApps.Add(installedApp.Name, installedApp.Version);
                }
            }
            else
            {
                throw new ArgumentNullException("installedApps", "The list of installed apps cannot be null.");
            }
        }

        /// <summary>
        /// Each read allocates new InstalledApplication objects, so changing them does not affect
        /// the stored map.
        /// </summary>
        public ReadOnlyCollection<InstalledApplication> InstalledApplications
        {
            get
            {
                var list = new List<InstalledApplication>(_installedApps.Count);

                foreach (KeyValuePair<string, string> pair in _installedApps)
                {
                    list.Add(new InstalledApplication(pair.Key, pair.Value));
                }

                return new ReadOnlyCollection<InstalledApplication>(list);
            }
        }

        public bool IsAppInstalled(string appName)
        {
            return _installedApps.ContainsKey(appName);
        }

        public string GetAppVersion(string appName)
        {
            if (!_installedApps.ContainsKey(appName))
            {
                throw new InvalidOperationException("The application is not installed.");
            }

            return _installedApps[appName];
        }

        /// <summary>
        /// Only this method checks the version with IsValidVersionString; AddApp and the
        /// constructors store versions unchecked.
        /// </summary>
        public void UpdateAppVersion(string appName, string newVersion)
        {
            if (!_installedApps.ContainsKey(appName))
            {
                throw new InvalidOperationException("The application is not installed.");
            }

            if (!InstalledApplication.IsValidVersionString(newVersion))
            {
                throw new InvalidOperationException("The specified version string is not valid.");
            }

            _installedApps[appName] = newVersion;
        }

        /// <summary>
        /// Throws ArgumentException if the name is already present, rather than overwriting the
        /// stored version.
        /// </summary>
        public void AddApp(InstalledApplication installedApplication)
        {
            _installedApps.Add(installedApplication.Name, installedApplication.Version);
        }

        public void RemoveApp(string appName)
        {
            if (!_installedApps.ContainsKey(appName))
            {
                throw new InvalidOperationException("The application is not installed.");
            }

            _installedApps.Remove(appName);
        }

        public bool IsInstalledAppOlder(string appName, string version)
        {
            if (!_installedApps.ContainsKey(appName))
            {
                throw new InvalidOperationException("The application is not installed.");
            }

            var appToCommit = new Version(version);
            var deviceApp = new Version(_installedApps[appName]);

            return appToCommit.CompareTo(deviceApp) > 0;
        }

        public static void Serialize(HandheldInstallState state, string outputFile)
        {
            // FileMode.Create overwrites any existing file at outputFile.
            using (var fs = new FileStream(outputFile, FileMode.Create))
            {
                var list = new List<InstalledApplication>(state.InstalledApplications);
                var xs = new XmlSerializer(typeof(List<InstalledApplication>),
                                           new XmlRootAttribute("InstalledApplicationState"));
                var ns = new XmlSerializerNamespaces();
                // Only adds an "ia" namespace prefix declaration; the root element name comes from
                // the XmlRootAttribute above.
                ns.Add("ia", "urn:velviza:datalink:installedapplication");
                xs.Serialize(fs, list, ns);
            }
        }

        public static HandheldInstallState Deserialize(string inputFile)
        {
            var returnState = new HandheldInstallState();

            // FileMode.Open throws if inputFile does not exist.
            using (var fs = new FileStream(inputFile, FileMode.Open))
            {
                if (_stateSerializer == null)
                {
                    var xmlAttributes = new XmlAttributes();
                    var xmlRootAttribute = new XmlRootAttribute("InstalledApplicationState");
                    xmlAttributes.XmlRoot = xmlRootAttribute;

                    var attributeOverrides = new XmlAttributeOverrides();
                    // The override gives the list the same "InstalledApplicationState" root name
                    // that Serialize writes, so saved files read back.
                    attributeOverrides.Add(typeof(List<InstalledApplication>), xmlAttributes);

                    _stateSerializer = new XmlSerializer(typeof(List<InstalledApplication>), attributeOverrides);
                }

                var xs = _stateSerializer;

                var list = (List<InstalledApplication>)xs.Deserialize(fs);
                foreach (InstalledApplication app in list)
                {
                    // Going through AddApp means a file listing the same name twice throws, and
                    // the state is never returned.
                    returnState.AddApp(app);
                }
            }

            return returnState;
        }
    }
}
