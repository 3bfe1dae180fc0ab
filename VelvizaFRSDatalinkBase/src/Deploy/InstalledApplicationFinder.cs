/*
 * Builds the list of installed applications from XML files. FindInstalledApplications asks the
 * file utilities for the XML files under a fixed path, copies them into a new temporary folder and
 * deserializes each one into an InstalledApplication. Each call clears and rebuilds the shared
 * list. InstalledApplications stays empty until that method has been run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Velviza.FRS.Datalink.Base.Logic;
using Velviza.FRS.Datalink.Base.Types;

namespace Velviza.FRS.Datalink.Base.Deploy
{
    #region PC Apps Installed Finder

    /// <summary>
    /// Finds the installed applications
    /// </summary>
    public class InstalledApplicationFinder
    {
        private const string InstalledAppsPath = "\\Application Data\\Velviza Systems\\Installed Apps";
        private readonly FileUtilities _fileUtilities;
        private readonly List<InstalledApplication> _installedApps;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="fileUtilities">The file utility object</param>
        public InstalledApplicationFinder(FileUtilities fileUtilities)
        {
            if (fileUtilities == null)
                throw new ArgumentNullException("fileUtilities",
                    "The file utility object cannot be null.");

            _fileUtilities = fileUtilities;
            _installedApps = new List<InstalledApplication>();
        }

        /// <summary>
        /// The collection of installed applications
        /// </summary>
        public ReadOnlyCollection<InstalledApplication> InstalledApplications
        {
            // The ReadOnlyCollection wraps the live list rather than copying it, so a view taken
            // earlier still reflects later calls to FindInstalledApplications.
            get { return new ReadOnlyCollection<InstalledApplication>(_installedApps); }
        }

        /// <summary>
        /// Finds a list of all the installed applications
        /// </summary>
        public void FindInstalledApplications()
        {
            // Clearing first means that finding no files leaves an empty list rather than results
            // from an earlier call.
            _installedApps.Clear();

            var files = _fileUtilities.GetRemoteFiles(InstalledAppsPath, "xml");
            if (files.Count <= 0)
                return;

            string tempPath = Path.GetTempPath();
            // A random subfolder gives each call its own folder, so copies from earlier runs are
            // not mixed in.
            tempPath = Path.Combine(tempPath, Path.GetRandomFileName());

            if (!Directory.Exists(tempPath))
                Directory.CreateDirectory(tempPath);

            _fileUtilities.CopyRemoteFilesToLocal(files, tempPath, true);

            // Errors are caught per file, so one unreadable or malformed file is skipped without
            // losing the rest.
            foreach (DataFileInfo info in files)
            {
                try
                {
                    // The local path is the entry's Name with .xml appended, so a Name of App1 is
                    // read from App1.xml in the temporary folder.
                    var fullPath = Path.Combine(tempPath, info.Name + ".xml");
                    var iApp = InstalledApplication.Deserialize(fullPath);
                    _installedApps.Add(iApp);
                }
                catch (IOException)
                {
                    // exception while deserializing,
                    // just ignore and continue
                }
                catch (System.Xml.XmlException)
                {
                    // exception while deserializing,
                    // just ignore and continue
                }
                catch (InvalidOperationException)
                {
                    // exception while deserializing,
                    // just ignore and continue
                }
            }
        }
    }

    #endregion
}
