/*
 * Scans a root directory and all its subdirectories for XML files and turns each one into a
 * DeployableApplication, which it keeps in a private list. Callers read that list through a
 * read-only wrapper or look up an entry by name. Set RootDirectory before calling
 * FindDeployableApplications. Each scan clears the previous results, so the list holds only the
 * latest scan. Each parsed application's cab directory is set to the folder that held its XML
 * file. When a file fails to parse, the error is logged and shown in a message box, or skipped
 * quietly for I/O errors, and the scan moves on to the next file.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Velviza.FRS.Logger;

namespace Velviza.FRS.Datalink.Base.Deploy
{
    public class DeployableApplicationFinder
    {
        private readonly List<DeployableApplication> _deployableApplications;

        public DeployableApplicationFinder(string rootDirectory)
        {
            RootDirectory = rootDirectory;
            _deployableApplications = new List<DeployableApplication>();
        }

        /// <summary>
        /// Returns the first entry whose Name equals applicationName by case-sensitive string
        /// equality. If nothing matches, including before any scan, List.Find returns the type's
        /// default value.
        /// </summary>
        public DeployableApplication GetDeployableApplicationFromList(string applicationName)
        {
            return
                _deployableApplications.Find(delegate(DeployableApplication d) { return d.Name == applicationName; });
        }

        public string RootDirectory { get; set; }

        /// <summary>
        /// The wrapper is a view over the live list, not a copy, so a later scan changes what an
        /// earlier returned collection shows.
        /// </summary>
        public ReadOnlyCollection<DeployableApplication> DeployableApplications
        {
            get { return new ReadOnlyCollection<DeployableApplication>(_deployableApplications); }
        }

        public void FindDeployableApplications()
        {
            // Null and empty paths are rejected here. A path that does not exist passes this check
            // and gives an empty list below.
            if (string.IsNullOrEmpty(RootDirectory))
            {
                throw new InvalidOperationException("The root directory name cannot be empty.");
            }

            // Clearing first keeps repeated scans from adding the same applications twice.
            _deployableApplications.Clear();
            Find(RootDirectory);
        }

        private void Find(string directory)
        {
            if (Directory.Exists(directory))
            {
                // The whole file list is taken once, up front, so files that appear while the loop
                // runs are not visited.
                string[] filePaths = Directory.GetFiles(directory, "*.xml", SearchOption.AllDirectories);
                foreach (string filePath in filePaths)
                {
                    try
                    {
                        DeployableApplication app = DeployableApplication.Deserialize(filePath);
                        // the cab directory is the actual parent folder...
                        app.Cab.DirectoryPath = Path.GetDirectoryName(filePath);
                        // The entry is added only after deserialization and the path assignment
                        // succeed, so a file that throws never lands in the list.
                        _deployableApplications.Add(app);
                    }
                    catch (InvalidOperationException invalidOpEx)
                    {
                        var errorMessage = string.Format("Error parsing file: {0} {1}", filePath, invalidOpEx.Message);
                        ErrorLogger.WriteErrorToLog(errorMessage, invalidOpEx.Message, invalidOpEx.StackTrace);
                        MessageBox.Show(string.Format("Error parsing file: {0} {1}", filePath, invalidOpEx.Message),
                            "FRS Manager");
                    }
                    catch (XmlException xmlEx)
                    {
                        var errorMessage = string.Format("Error parsing file: {0} {1}", filePath, xmlEx.Message);
                        ErrorLogger.WriteErrorToLog(errorMessage, xmlEx.Message, xmlEx.StackTrace);
                        MessageBox.Show(string.Format("Error parsing file: {0}", xmlEx.Message), "FRS Manager");
                    }
                    catch (IOException)
                    {
                        // we can get these if we are copying files while running through this loop..
                    }
                    catch (Exception ex)
                    {
                        ErrorLogger.WriteErrorToLog("Error parsing file - {0}", ex.Message, ex.StackTrace);
                        MessageBox.Show(string.Format("Error parsing file: {0}", ex.Message), "FRS Manager");
                    }
                }
            }
        }
    }
}
