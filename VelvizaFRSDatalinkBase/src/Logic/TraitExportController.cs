/*
 * Exports the trait list of a system database to a file. ExportTraits first has the marshaler
 * retrieve the database from the handheld and connects a SystemDatabase to the marshaler's local
 * copy. It then hands that connection to a TraitExporter, along with the output directory, the
 * file name without its extension and the current UI culture. The listed failure types are
 * rethrown as TraitExportException, and the connection is closed in every case. ExportPath reads
 * and stores the target folder through the shared Preferences, and Dispose releases the marshaler.
 */
using System;
using System.IO;
using System.Globalization;

using Velviza.FRS.Database.Export;
using Velviza.FRS.Logger;
using Velviza.FRS.Datalink.Base.Exceptions;

using Velviza.Frs.Database;
using Velviza.Frs.Database.Exceptions;

namespace Velviza.FRS.Datalink.Base.Logic
{
    public class TraitExportController : IDisposable
    {
        /// <summary>
        /// The controller disposes this marshaler in Dispose, so it stops being usable once the
        /// controller is disposed.
        /// </summary>
        private SystemDatabaseMarshaler _systemDatabaseMarshaler;
        private readonly Preferences _preferences;

        public TraitExportController(SystemDatabaseMarshaler systemDatabaseMarshaler, Preferences preferences)
        {
            _preferences = preferences;
            _systemDatabaseMarshaler = systemDatabaseMarshaler;
        }

        public string ExportPath
        {
            get
            {
                // Only the folder comes from preferences and the file name is fixed, so an
                // ExportDirectory of "C:\out" yields "C:\out\MasterTraits.csv".
                return Path.Combine(_preferences.ExportDirectory, "MasterTraits.csv");
            }
            set
            {
                // Only the folder of the given path is kept and saved. Setting "C:\out\Other.csv"
                // stores "C:\out", so the getter then returns "C:\out\MasterTraits.csv", not the
                // name that was passed in.
                var directory = Path.GetDirectoryName(value);
                _preferences.ExportDirectory = directory;
                _preferences.Save();
            }
        }

        public void ExportTraits(string outputFilePath)
        {
            var systemDBUtility = new SystemDatabase();
            
            try
            {
                // Retrieval comes first because Connect opens LocalPath, the local copy the
                // marshaler provides.
                _systemDatabaseMarshaler.RetrieveDatabaseFromHandheld();
                systemDBUtility.Connect(_systemDatabaseMarshaler.LocalPath);

                // Trim off the extension, as the exporter doesn't require it
                string directoryName = Path.GetDirectoryName(outputFilePath);
                // For "C:\out\Traits.csv" this gives "Traits", and directoryName is "C:\out".
                string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(outputFilePath);

                // Now we have the directory name and the file name, we can export the traits
                var traitsExporter = new TraitExporter(systemDBUtility, fileNameWithoutExtension, directoryName, CultureInfo.CurrentUICulture);
                traitsExporter.ExportTraits();
            }
            catch (SystemDatabaseMarshalerException ex)
            {
                // Marshaler failures keep their own message and are not written to the error log,
                // unlike the cases below.
                throw new TraitExportException(ex.Message, ex);
            }
            catch (DatabaseException ex)
            {
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
                throw new TraitExportException("An error occurred while exporting the traits from the system database.", ex);
            }
            catch (InvalidOperationException ex)
            {
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
                throw new TraitExportException("An error occurred while attempting to export the traits list.", ex);
            }
            catch (IOException ex)
            {
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
                throw new TraitExportException("An error occurred while attempting to export the traits list.");
            }
            catch (UnauthorizedAccessException ex)
            {
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
                throw new TraitExportException("An error occurred while attempting to write the traits list, as there was a permissions problem.");
            }
            finally
            {
                // The check means that when retrieval or Connect fails, Disconnect is not called
                // on a database that never opened.
                if (systemDBUtility.IsConnected)
                {
                    systemDBUtility.Disconnect();
                }
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // The marshaler is released only on the explicit Dispose path; with false, nothing is
            // disposed.
            if (disposing)
            {
                _systemDatabaseMarshaler.Dispose();
            }
        }

        #endregion
    }
}
