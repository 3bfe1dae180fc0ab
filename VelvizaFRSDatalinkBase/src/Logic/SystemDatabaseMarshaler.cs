/*
 * Moves the handheld's system database to a private temporary folder on the PC and back again
 * through FileUtilities. The constructor creates a randomly named folder under the temp directory
 * and fixes LocalPath inside it. RetrieveDatabaseFromHandheld copies the remote file there and
 * records success. SendDatabaseToHandheld copies the local file back and refuses to run before a
 * successful retrieval. Each copy failure is logged and rethrown as
 * SystemDatabaseMarshalerException, with a user-facing message and the original as the inner
 * exception. Dispose deletes the temporary folder and the copy in it.
 */
using System;
using System.IO;
using OpenNETCF.Desktop.Communication;
using Velviza.FRS.Datalink.Base.Exceptions;
using Velviza.FRS.Logger;

namespace Velviza.FRS.Datalink.Base.Logic
{
    public class SystemDatabaseMarshaler : IDisposable
    {
        /// <summary>
        /// Fixed location of the database on the handheld; its directory part is the target folder
        /// when sending.
        /// </summary>
        private const string HandheldSystemDatabasePath = "\\Application Data\\Velviza Systems\\FRS\\master.sdf";
        private readonly FileUtilities _fileUtilities;

        public SystemDatabaseMarshaler(FileUtilities fileUtilities)
        {
            _fileUtilities = fileUtilities;

            // set up the local path
            String tempPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }
            // The local name matches the remote file name; retrieval passes only this folder as
            // the destination.
            LocalPath = Path.Combine(tempPath, "master.sdf");
        }

        /// <summary>
        /// Set only after a retrieval copy returns without an exception, and never reset.
        /// </summary>
        public bool HasDatabaseBeenRetrieved { get; private set; }

        public string RemotePath
        {
            get { return HandheldSystemDatabasePath; }
        }

        public String LocalPath { get; private set; }

        public void RetrieveDatabaseFromHandheld()
        {
            try
            {
                // Only the folder of LocalPath is given as the destination.
                _fileUtilities.CopyRemoteFileToLocal(RemotePath, Path.GetDirectoryName(LocalPath), true);
                HasDatabaseBeenRetrieved = true;
            }
            #region catch FileInUseException
            catch (FileInUseException ex)
            {
                // The original exception is logged first, then wrapped with a message asking the
                // user to close the handheld application.
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
                throw new SystemDatabaseMarshalerException(
                    "Error while trying to copy remote file, make sure to close \nFRS Mobile on the connected handheld.", ex);
            }
            #endregion
            #region catch NoDevicePresentException
            catch (NoDevicePresentException ex)
            {
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
                throw new SystemDatabaseMarshalerException("Device not present!\nPlease ensure the device is connected and try again", ex);
            }
            #endregion
            #region catch RAPI Expcetion
            catch (RAPIException ex)
            {
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
                throw new SystemDatabaseMarshalerException("An error occurred while retrieving the system database from the handheld.", ex);
            }
                #endregion
            #region catch IOException
            catch (System.IO.IOException ex)
            {
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
                throw new SystemDatabaseMarshalerException("An error occured while retrieving the system database from the handheld.", ex);
            }
            #endregion
            #region catch UnauthorizedAccessException
            catch (UnauthorizedAccessException ex)
            {
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
                throw new SystemDatabaseMarshalerException("An error occurred while retrieving the system database from the handheld.", ex);

            }
            #endregion
            #region catch (InvalidOperationException)
            catch (InvalidOperationException ex)
            {
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
                throw new SystemDatabaseMarshalerException("An error occurred while retrieving the system database from the handheld.", ex);
            }
            #endregion
            #region catch OverflowException
            catch (OverflowException ex)
            {
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
                throw new SystemDatabaseMarshalerException("An error occurred while retrieving the system database from the handheld.", ex);
            }
            #endregion
            #region catch FilePathNotValidException
            catch (FilePathNotValidException ex)
            {
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
                // The remote path is logged as well, so the log shows which handheld file was
                // missing.
                ErrorLogger.WriteErrorToLog(@"Handheld File or Path not valid: ",RemotePath,"");
                throw new SystemDatabaseMarshalerException(string.Format("An error occurred while retrieving the system database from the handheld. Missing file: {0}",RemotePath), ex);
            }
            #endregion
        }

        public void SendDatabaseToHandheld()
        {
            // Stops a send when LocalPath may not hold a copy taken from the handheld.
            if (!HasDatabaseBeenRetrieved)
            {
                throw new InvalidOperationException(
                    "The database cannot be copied to the handheld as it has not been retrieved from the handheld.");
            }

            try
            {
                // Copies into the remote folder \Application Data\Velviza Systems\FRS, taken from
                // RemotePath.
                _fileUtilities.CopyLocalFileToRemote(LocalPath, Path.GetDirectoryName(RemotePath), true);
            }
            #region catch FileInUseException
            catch (FileInUseException ex)
            {
                // Each listed type is logged and wrapped the same way as in retrieval; exception
                // types not listed here pass through unwrapped.
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
                throw new SystemDatabaseMarshalerException(
                    "Error while trying to copy remote file, make sure to close \nFRS Mobile on the connected handheld.", ex);
            }
            #endregion
            #region catch RAPIException
            catch (RAPIException ex)
            {
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
                throw new SystemDatabaseMarshalerException("An error occurred while sending the system database to the handheld.", ex);
            }
            #endregion
            #region catch IOException
            catch (System.IO.IOException ex)
            {
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
                throw new SystemDatabaseMarshalerException("An error occurred while sending the system database to the handheld.", ex);
            }
            #endregion
            #region catch UnauthorizedAccessException
            catch (UnauthorizedAccessException ex)
            {
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
                throw new SystemDatabaseMarshalerException("An error occurred while sending the system database to the handheld.", ex);
            }
            #endregion
            #region catch InvalidOperationExceptiont
            catch (InvalidOperationException ex)
            {
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
                throw new SystemDatabaseMarshalerException("An error occurred while sending the system database to the handheld.", ex);
            }
            #endregion
            #region catch OverflowException
            catch (OverflowException ex)
            {
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
                throw new SystemDatabaseMarshalerException("An error occurred while sending the system database to the handheld.", ex);
            }
            #endregion
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removes the whole random folder recursively, so LocalPath no longer exists after
                // disposal. Checking for the folder first makes a repeated Dispose do nothing.
                if (Directory.Exists(Path.GetDirectoryName(LocalPath)))
                {
                    Directory.Delete(Path.GetDirectoryName(LocalPath), true);
                }
            }
        }
    }
}
