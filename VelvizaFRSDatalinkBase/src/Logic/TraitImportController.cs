/*
 * Imports a trait file into the handheld's system database in a round trip. The marshaler pulls
 * the database into its local copy, a TraitImporter writes the file's traits into that copy
 * through a SystemDatabase connection, and the marshaler pushes the copy back. Every listed
 * failure surfaces as TraitImportException, so callers handle one exception type. The controller
 * disposes the marshaler it was given, which deletes the local copy.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using Velviza.Frs.Database;
using Velviza.Frs.Database.DataImport;
using Velviza.Frs.Database.Exceptions;
using Velviza.FRS.Datalink.Base.Exceptions;
using Velviza.FRS.Logger;

namespace Velviza.FRS.Datalink.Base.Logic
{
    public class TraitImportController : IDisposable
    {
        private readonly Preferences _preferences;
        private readonly SystemDatabaseMarshaler _systemDatabaseMarshaler;

        public TraitImportController(SystemDatabaseMarshaler databaseMarshaler, Preferences preferences)
        {
            _systemDatabaseMarshaler = databaseMarshaler;
            _preferences = preferences;
        }

        #region Public Interface

        #region Properties
        public string ImportDirectory
        {
            get { return _preferences.ImportDirectory; }
            set
            {
                // Saves the preferences at once, so the new directory persists.
                _preferences.ImportDirectory = value;
                _preferences.Save();
            }
        }
        #endregion

        public void Import(string inputFilePath)
        {
            #region Import trait file

            // get the system db from the device
            try
            {
                // Marshaler failures are rethrown with the same user-facing message and the
                // original as the inner exception.
                _systemDatabaseMarshaler.RetrieveDatabaseFromHandheld();
            }
            catch (SystemDatabaseMarshalerException ex)
            {
                throw new TraitImportException(ex.Message, ex);
            }

            var systemDatabase = new SystemDatabase();
            
            // The import works on the local copy. If any step throws, the method leaves before
            // sending, so the handheld keeps its database unchanged.
            try
            {
                // connect to the system database
                systemDatabase.Connect(_systemDatabaseMarshaler.LocalPath);

                // get a trait import
                var traitImporter = new TraitImporter(inputFilePath, CultureInfo.CurrentUICulture);

                // do import
                traitImporter.Import(systemDatabase);
            }
            catch (DatabaseException ex)
            {
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
                throw new TraitImportException("An error occurred while importing the traits to the system database.",
                                               ex);
            }
            catch (BadFileTypeException ex)
            {
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
                throw new TraitImportException(ex.Message, ex);
            }
            catch (InvalidOperationException ex)
            {
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
                throw new TraitImportException("An error occurred while attempting to import the traits list.", ex);
            }
            catch (System.IO.IOException ex)
            {
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
                // The IOException is logged, and its message is placed before the retry hint; it
                // is not attached as an inner exception.
                throw new TraitImportException(String.Format("{0} Please close the file and try again.", ex.Message));
            }
            catch (UnauthorizedAccessException ex)
            {
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
                throw new TraitImportException("An error occurred while attempting to read the traits list, as there was a permissions problem.");
            }
            finally
            {
                // Disconnecting in finally releases the local file before it is copied back or its
                // folder is deleted.
                if (systemDatabase.IsConnected)
                {
                    systemDatabase.Disconnect();
                }
            }
            #endregion

            // put file on device
            try
            {
                // Reached only when the import succeeded; SendDatabaseToHandheld depends on the
                // retrieval done above.
                _systemDatabaseMarshaler.SendDatabaseToHandheld();
            }
            catch (SystemDatabaseMarshalerException ex)
            {
                throw new TraitImportException(ex.Message, ex);
            }
        }

        #endregion

        #region IDisposable interface

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposing the marshaler deletes its temporary folder, so the marshaler cannot be
                // used for another import after this controller is disposed.
                _systemDatabaseMarshaler.Dispose();
            }
        }

        #endregion
    }
}
