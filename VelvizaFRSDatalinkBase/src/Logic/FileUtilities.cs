namespace Velviza.FRS.Datalink.Base.Logic
{
    #region using statements

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows.Forms;

    using Velviza.FRS.Datalink.Base.Exceptions;
    using Velviza.FRS.Datalink.Base.Resources;
    using Velviza.FRS.Datalink.Base.Types;
    using Velviza.FRS.Logger;

    using OpenNETCF.Desktop.Communication;

    #endregion

    /// <summary>
    /// File Class to help with CE/PPC file operations
    /// </summary>
    public class FileUtilities
    {
        #region Fields

        private readonly RAPI _rapi;

        /// <summary>
        /// RAPIException.Win32Error is compared with this code to turn a device-side in-use failure
        /// into FileInUseException.
        /// </summary>
        private readonly int _fileCurrentlyInUse = 32;

        private Thread _copyThread;

        private List<DataFileInfo> _fileList;

        private string _localFolderPath;

        private bool _overWrite;

        private bool _stopCopying;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FileUtilities"/> class for local files only.
        /// </summary>
        public FileUtilities() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileUtilities"/> class.
        /// </summary>
        /// <param name="deviceManager">
        /// The device Manager.
        /// </param>
        public FileUtilities(DeviceManager deviceManager)
        {
            // With no device manager, _rapi stays null. Local-only methods still work. Device
            // methods throw RapiNullException once their argument checks pass.
            if (deviceManager != null)
            {
                _rapi = deviceManager.Rapi;
            }
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Report progress to the parent form.
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        #endregion

        #region Public Methods

        /// <summary>
        /// Copies a list of Local files to the passed in Remote folder path.
        /// </summary>
        /// <param name="fileList">
        /// List of local files.
        /// </param>
        /// <param name="remoteFolderPath">
        /// Folder to copy the file to.
        /// </param>
        /// <param name="overWrite">
        /// Copy over an already existing file.
        /// </param>
        /// <exception cref="FileListNullOrEmptyException">Raises this when the list of file is null or empty.
        /// </exception>
        /// <exception cref="RemoteFolderPathNullOrEmptyException">Raises this when the remote folder path is null or empty.
        /// </exception>
        /// <exception cref="FilePathNotValidException">Raises this when local file path is not valid.
        /// </exception>
        /// <returns>
        /// True if Successful.
        /// </returns>
        public bool CopyLocalFilesToRemote(List<DataFileInfo> fileList, string remoteFolderPath, bool overWrite)
        {
            // One args instance is reused and changed for every event in this run, so a handler
            // that keeps a reference will see later values. When the copy is started through
            // StartCopyLocalFilesToRemote, these events are raised on the copy thread, not the UI
            // thread.
            var processInformation = new ProgressChangedEventArgs { Text = "Starting Copy to device..." };

            if (fileList == null || fileList.Count <= 0)
            {
                throw new FileListNullOrEmptyException("No files to copy.");
            }

            if (string.IsNullOrEmpty(remoteFolderPath))
            {
                throw new RemoteFolderPathNullOrEmptyException("Remote folder path can not be null or empty.");
            }

            // ValidateRemoteFolderPath is false both when the folder is missing and when no device
            // is present. So the folder is created once and then checked again. A second failure
            // stops the whole batch before any file is copied. CreateRemoteDirectory can also
            // throw FolderPathNotValidException here.
            if (!ValidateRemoteFolderPath(remoteFolderPath))
            {
                ErrorLogger.WriteErrorToLog("Creating remote path: {0}", remoteFolderPath);
                CreateRemoteDirectory(remoteFolderPath);
                if (!ValidateRemoteFolderPath(remoteFolderPath))
                {
                    ErrorLogger.WriteErrorToLog("Invalid remote path: {0}", remoteFolderPath);
                    throw new FilePathNotValidException("Remote folder does not exist or is not valid.");
                }
            }

            processInformation.MaximumValue = fileList.Count;
            if (ProgressChanged != null)
            {
                ProgressChanged(this, processInformation);
            }

            // Only FileInUseException is handled per file: the user is told and the loop moves on
            // to the next file. Any other exception ends the loop, so later files are not copied
            // and the completion event is not raised.
            foreach (DataFileInfo file in fileList)
            {
                if (ProgressChanged != null)
                {
                    processInformation.Text = "Copying: " + file.Name;
                    ProgressChanged(this, processInformation);
                }
                try
                {
                    CopyLocalFileToRemote(file.FullPath, remoteFolderPath, overWrite);
                }
                catch (FileInUseException)
                {
                    MessageBox.Show(
                        string.Format(
                            "Cannot copy file {0} it is currently in use.\nExit FRS Mobile on the handheld and try again.", file.Name));
                }

                // This is counted even when a file was skipped as in use, so the count reaches
                // MaximumValue when the loop ends.
                processInformation.CurrentValue++;
            }

            if (ProgressChanged != null)
            {
                processInformation.Text = "Copy Complete!";
                processInformation.IsComplete = true;
                ProgressChanged(this, processInformation);
            }

            CleanUpThread();
            return true;
        }

        /// <summary>
        /// Copies each file to localFolderPath and, when writeHandheld is set, also to
        /// remoteFolderPath. Every failure on either side is caught and logged per file, so one bad
        /// file or a missing device does not stop the remaining files. Both copies pass true for
        /// overwrite, so existing files are always replaced. Unlike CopyLocalFilesToRemote,
        /// remoteFolderPath is not checked or created first.
        /// </summary>
        public bool CopyLocalFilesToLocalAndHandheld(List<DataFileInfo> fileList, string localFolderPath, string remoteFolderPath, bool overWrite, bool writeHandheld)
        {
            var processInformation = new ProgressChangedEventArgs { Text = "Starting Copy to device..." };
            
                if (fileList == null || fileList.Count <= 0)
                {
                    throw new FileListNullOrEmptyException("No files to copy.");
                }

                // Only localFolderPath is checked here; remoteFolderPath is checked per file, and
                // only when writeHandheld is set.
                if (string.IsNullOrEmpty(localFolderPath))
                {
                    throw new RemoteFolderPathNullOrEmptyException("Remote folder path can not be null or empty.");
                }

                processInformation.MaximumValue = fileList.Count;
                if (ProgressChanged != null)
                {
                    ProgressChanged(this, processInformation);
                }

                String localErrors = string.Empty;
                String remoteErrors = string.Empty;

                foreach (DataFileInfo file in fileList)
                {
                    if (ProgressChanged != null)
                    {
                        processInformation.Text = "Copying: " + file.Name;
                        ProgressChanged(this, processInformation);
                    }
                    try
                    {
                        CopyLocalFileToLocalFolder(file.FullPath, localFolderPath, true);
                    }
                    catch (Exception err)
                    {
                        ErrorLogger.WriteErrorToLog("Error occured restoring maps.");
                        ErrorLogger.WriteErrorToLog("Map {0}", file.Name);
                        ErrorLogger.WriteErrorToLog("Exception", err.Message, err.StackTrace);
                        localErrors += string.Format("- {0} \n", file.Name);
                    }
                    // The handheld copy has its own try block, so a failed local copy does not
                    // stop it. Each side's failures go into their own list.
                    try
                    {
                        if (writeHandheld)
                        {
                            CopyLocalFileToRemote(file.FullPath, remoteFolderPath, true);
                        }
                    }
                    catch (Exception err)
                    {
                        ErrorLogger.WriteErrorToLog("Error occured restoring maps.");
                        ErrorLogger.WriteErrorToLog("Map {0}", file.Name);
                        ErrorLogger.WriteErrorToLog("Exception", err.Message, err.StackTrace);
                        remoteErrors += string.Format("- {0} \n", file.Name);
                    }

                }

                if (ProgressChanged != null)
                {
                    processInformation.Text = "Copy Complete!";
                    processInformation.IsComplete = true;
                    ProgressChanged(this, processInformation);
                }

                // Each list gets its heading only when it has entries. For example, one failed
                // handheld copy of a.map produces the handheld heading followed by "- a.map".
                remoteErrors = remoteErrors == string.Empty ? string.Empty : string.Format("The following files were not restored to the handheld (Please make sure the device is connected) {0}\n",remoteErrors);
                localErrors = localErrors == string.Empty ? string.Empty : string.Format("The following files were not restored to the local machine {0}\n", localErrors);
                // The dialog is shown only if at least one copy failed, and only after the
                // completion event has been raised.
                if (remoteErrors != string.Empty || localErrors != string.Empty)
                {
                    System.Windows.Forms.MessageBox.Show(string.Format("Maps Not Copied {0}\n{1}",remoteErrors,localErrors));
                }

                CleanUpThread();
                return true;

        }

        /// <summary>
        /// Copies a local file to a local folder path.
        /// </summary>
        /// <param name="localFilePath">
        /// The local file path.
        /// </param>
        /// <param name="localFolderPath">
        /// The local folder path.
        /// </param>
        /// <param name="overWrite">
        /// The over Write.
        /// </param>
        /// <returns>
        /// True if Copy Successfull
        /// </returns>
        public bool CopyLocalFileToLocalFolder(string localFilePath, string localFolderPath, bool overWrite)
        {
            if (string.IsNullOrEmpty(localFilePath))
            {
                throw new LocalFilePathNullOrEmptyException("Local file path can not be null or empty.");
            }

            if (string.IsNullOrEmpty(localFolderPath))
            {
                throw new RemoteFilePathNullOrEmptyException("local folder path can not be null or empty.");
            }

            if (!ValidateLocalFilePath(localFilePath))
            {
                throw new FilePathNotValidException("Local file path is not valid.");
            }

            if (!ValidateLocalFolderPath(localFolderPath))
            {
                throw new FilePathNotValidException("Local Folder does not exist or is not valid.");
            }

            try
            {
                // The copy keeps the source file name. For example, C:\Src\a.map copied into
                // D:\Backup becomes D:\Backup\a.map. With overWrite false, File.Copy throws
                // IOException when the target already exists; that exception is logged and
                // rethrown.
                string fileName = Path.Combine(localFolderPath, Path.GetFileName(localFilePath));
                System.IO.File.Copy(localFilePath, fileName, overWrite);
            }
            catch (Exception error)
            {
                ErrorLogger.WriteErrorToLog("Error occured copying map to folder.");
                ErrorLogger.WriteErrorToLog("LocalPath:{0}", localFilePath);
                ErrorLogger.WriteErrorToLog("NewLocalFolderPath:{0}:", localFolderPath);
                ErrorLogger.WriteErrorToLog("Exception", error.Message, error.StackTrace);
                throw;
            }

            return true;
        }

        /// <summary>
        /// Copies a Single local file to the passed in remote folder path.
        /// </summary>
        /// <param name="localFilePath">
        /// Path to the local file.
        /// </param>
        /// <param name="remoteFolderPath">
        /// The remote Folder Path.
        /// </param>
        /// <param name="overWrite">
        /// Overwrite a pre existing file if necessary.
        /// </param>
        /// <returns>
        /// True for Successful and False for Failed.
        /// </returns>
        public bool CopyLocalFileToRemote(string localFilePath, string remoteFolderPath, bool overWrite)
        {
            if (string.IsNullOrEmpty(localFilePath))
            {
                throw new LocalFilePathNullOrEmptyException("Local file path can not be null or empty.");
            }

            if (string.IsNullOrEmpty(remoteFolderPath))
            {
                throw new RemoteFilePathNullOrEmptyException("Remote folder path can not be null or empty.");
            }

            if (!ValidateLocalFilePath(localFilePath))
            {
                throw new FilePathNotValidException(string.Format("Local file path is not valid: {0}", localFilePath));
            }

            if (!ValidateRemoteFolderPath(remoteFolderPath))
            {
                throw new FilePathNotValidException("Remote Folder does not exist or is not valid.");
            }

            if (_rapi == null)
            {
                throw new RapiNullException("Device manager is not intialized. Pass a valid device manager to FileUtilites.");
            }

            if (_rapi.DevicePresent)
            {
                try
                {
                    // The file keeps its local name on the device. For example, C:\Maps\a.map
                    // copied into \Temp becomes \Temp\a.map.
                    string fileName = Path.Combine(remoteFolderPath, Path.GetFileName(localFilePath));

                    _rapi.CopyFileToDevice(localFilePath, fileName, overWrite);

                }
                catch (RAPIException error)
                {
                    ErrorLogger.WriteErrorToLog("Error occured copying map to remote device.");
                    ErrorLogger.WriteErrorToLog("LocalPath:{0}", localFilePath);
                    ErrorLogger.WriteErrorToLog("RemoteFolderPath:{0}:", remoteFolderPath);
                    ErrorLogger.WriteErrorToLog("Win32ErrorCode:{0}:", Convert.ToString(error.Win32Error));
                    ErrorLogger.WriteErrorToLog("RAPIException", error.Message, error.StackTrace);
                    // Only the in-use code becomes FileInUseException, which the bulk copy treats
                    // as skip-and-continue. The RAPIException is not attached to it. Every other
                    // RAPI error is logged and then rethrown unchanged.
                    if (error.Win32Error == _fileCurrentlyInUse)
                    {
                        throw new FileInUseException("Error , file in use by another process");
                    }

                    throw;
                }
            }

            return true;
        }

        /// <summary>
        /// Copy a list of remote files to a local folder.
        /// </summary>
        /// <param name="fileList">
        /// List of remote file paths.
        /// </param>
        /// <param name="localFolderPath">
        /// Destination folder on local drive.
        /// </param>
        /// <param name="overWrite">
        /// Over write the file if it already exists in the local destination.
        /// </param>
        /// <exception cref="FileListNullOrEmptyException"> 
        /// Raises this if the files in the list are Null or EMpty.
        /// </exception>
        /// <exception cref="FilePathNotValidException"> 
        /// Raises this if the remote folder path is not valid.
        /// </exception>
        /// <exception cref="LocalFolderPathNullOrEmptyException"> 
        /// Raises this if the local folder path is null or empty.
        /// </exception>
        /// <returns>
        /// True if Copy was Successful.
        /// </returns>
        public bool CopyRemoteFilesToLocal(List<DataFileInfo> fileList, string localFolderPath, bool overWrite)
        {
            var processInformation = new ProgressChangedEventArgs { Text = "Starting Copy from device..." };

            // The list and the local folder are checked before any progress event is raised, so a
            // bad call raises no event.
            if (fileList == null || fileList.Count <= 0)
            {
                throw new FileListNullOrEmptyException("No files to copy.");
            }

            if (string.IsNullOrEmpty(localFolderPath))
            {
                throw new LocalFolderPathNullOrEmptyException("Local folder path can not be null or empty.");
            }

            if (!ValidateLocalFolderPath(localFolderPath))
            {
                throw new FilePathNotValidException("Local folder does not exist or is not valid.");
            }

            processInformation.MaximumValue = fileList.Count;
            if (ProgressChanged != null)
            {
                ProgressChanged(this, processInformation);
            }

            foreach (DataFileInfo file in fileList)
            {
                if (ProgressChanged != null)
                {
                    processInformation.Text = "Copying: " + file.Name;
                    ProgressChanged(this, processInformation);
                }

                try
                {
                    CopyRemoteFileToLocal(file.FullPath, localFolderPath, overWrite);
                }
                catch (FileInUseException fileInUseException)
                {
                    ErrorLogger.WriteErrorToLog(fileInUseException.ExceptionName, fileInUseException.StackTrace);
                    MessageBox.Show(
                        string.Format(
                            "Cannot copy file {0} it is currently in use.\nExit FRS Mobile on the handheld and try again.", file.Name));
                }

                processInformation.CurrentValue++;
            }

            if (ProgressChanged != null)
            {
                processInformation.Text = "Copy Complete!";
                processInformation.IsComplete = true;
                ProgressChanged(this, processInformation);
            }

            CleanUpThread();
            return true;
        }

        /// <summary>
        /// Copy a remote file to a local folder.
        /// </summary>
        /// <param name="remoteFilePath">
        /// Path to remote file.
        /// </param>
        /// <param name="localFolderPath">
        /// Local folder path.
        /// </param>
        /// <param name="overWrite">
        /// Overwrite a pre existing file.
        /// </param>
        /// <exception cref="RapiNullException"> 
        /// Raises this when the instance of RAPI is null.
        /// </exception>
        /// <exception cref="NoDevicePresentException">
        /// Raises this when there is no device present.
        /// </exception>
        public bool CopyRemoteFileToLocal(string remoteFilePath, string localFolderPath, bool overWrite)
        {
            // The RAPI and device checks come first because ValidateRemoteFilePath below asks the
            // device whether the file exists.
            if (_rapi == null)
            {
                throw new RapiNullException("Device manager is not intialized. Pass a valid device manager to FileUtilites.");
            }

            if (!_rapi.DevicePresent)
            {
                throw new NoDevicePresentException("No Device is currently present");
            }

            if (string.IsNullOrEmpty(remoteFilePath))
            {
                throw new RemoteFilePathNullOrEmptyException("Remote file path can not be null or empty.");
            }

            if (string.IsNullOrEmpty(localFolderPath))
            {
                throw new LocalFilePathNullOrEmptyException("Local folder path can not be null or empty.");
            }

            if (!ValidateRemoteFilePath(remoteFilePath))
            {
                throw new FilePathNotValidException(string.Format("Remote file does not exist or is not valid: {0}", remoteFilePath));
            }

            if (!ValidateLocalFolderPath(localFolderPath))
            {
                throw new FilePathNotValidException("Local folder path is not valid or does not exist.");
            }

            if (_rapi.DevicePresent)
            {
                try
                {
                    // The file keeps its device name locally. For example, \Temp\a.map copied into
                    // C:\Maps becomes C:\Maps\a.map.
                    string localFilePath = Path.Combine(localFolderPath, Path.GetFileName(remoteFilePath));
                    _rapi.CopyFileFromDevice(localFilePath, remoteFilePath, overWrite);
                }
                catch (RAPIException error)
                {
                    ErrorLogger.WriteErrorToLog("Error occured copying map from remote device.");
                    ErrorLogger.WriteErrorToLog("LocalFolderPath:{0}", localFolderPath);
                    ErrorLogger.WriteErrorToLog("RemoteFilePath:{0}:", remoteFilePath);
                    ErrorLogger.WriteErrorToLog("Win32ErrorCode:{0}:", Convert.ToString(error.Win32Error));
                    ErrorLogger.WriteErrorToLog("RAPIException", error.Message, error.StackTrace);
                    // This maps the in-use code in the same way as CopyLocalFileToRemote. All
                    // other RAPI errors are rethrown after logging.
                    if (error.Win32Error == _fileCurrentlyInUse)
                    {
                        throw new FileInUseException("Cannot Open File because it is being used by another process");
                    }

                    throw;
                }
            }

            return true;
        }

        /// <summary>
        /// Create a local Directory.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <returns>
        /// True if successful and false otherwise.
        /// </returns>
        public static bool CreateLocalDirectory(string path)
        {
            bool retVal = false;

            if (IsValidPcFolderPath(path))
            {
                try
                {
                    // Directory.CreateDirectory also creates missing parent folders and does not
                    // fail when the folder already exists, so an existing folder returns true. A
                    // path with invalid syntax returns false without touching the disk.
                    Directory.CreateDirectory(path);
                    retVal = true;
                }
                catch (Exception error)
                {
                    ErrorLogger.WriteErrorToLog("Exception", error.Message, error.StackTrace);
                    retVal = false;
                }
            } else
            {
                return false;
            }

            return retVal;
        }

        /// <summary>
        /// Delete a local file.
        /// </summary>
        /// <param name="localFilePath">
        /// Path to the local file.
        /// </param>
        /// <exception cref="FilePathNotValidException"> 
        /// Raises this if the <see param="localFilePath">
        ///        <paramref name="localFilePath" />
        /// </see> is not valid.
        /// </exception>
        /// <returns>
        /// True if File is deleted, otherwisse false on errors.
        /// </returns>
        public bool DeleteLocalFile(string localFilePath)
        {
            // A path with invalid syntax throws. A file that does not exist counts as deleted, so
            // true is returned.
            if (!IsValidPcFolderPath(localFilePath))
            {
                throw new FilePathNotValidException("Local file path is not valid.");
            }

            if (File.Exists(localFilePath))
            {
                try
                {
                    File.Delete(localFilePath);
                }
                catch (IOException error)
                {
                    ErrorLogger.WriteErrorToLog("IOException", error.Message, error.StackTrace);
                    return false;
                }
                catch (Exception error)
                {
                    ErrorLogger.WriteErrorToLog("Exception", error.Message, error.StackTrace);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Delete a local directory.
        /// </summary>
        /// <param name="localDirectoryPath">
        /// Path to the local directory.
        /// </param>
        /// <returns>
        /// True id Successful.
        /// </returns>
        public bool DeleteLocalDirectory(string localDirectoryPath)
        {
            if (!IsValidPcFolderPath(localDirectoryPath))
            {
                ErrorLogger.WriteErrorToLog("Unable to Delete local directory-Not valid path.");
                return false;
            }

            try
            {
                // Without the recursive flag, Directory.Delete throws for a folder that still has
                // content. That failure, like any other, is logged and returned as false.
                Directory.Delete(localDirectoryPath);
            }
            catch (Exception error)
            {
                ErrorLogger.WriteErrorToLog("Delete local directory-IOException", error.Message, error.StackTrace);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Create a remote directory.
        /// </summary>
        /// <param name="remoteFilePath">
        /// The remote Path.
        /// </param>
        /// <exception cref="RapiNullException"> 
        /// Raises this if RAPI is null.
        /// </exception>
        /// <exception cref="FolderPathNotValidException"> 
        /// Raises this if the remote folder path is not valid.
        /// </exception>
        /// <returns>
        /// True if successful.
        /// </returns>
        public bool CreateRemoteDirectory(string remoteFilePath)
        {
            if (_rapi == null)
            {
                throw new RapiNullException("Device manager is not intialized. Pass a valid device manager to FileUtilites.");
            }

            if (_rapi.DevicePresent)
            {
                try
                {
                    // Any RAPIException becomes FolderPathNotValidException, and the original
                    // error code is not kept.
                    _rapi.CreateDeviceDirectory(remoteFilePath);
                }
                catch (RAPIException)
                {
                    throw new FolderPathNotValidException("Folder path is not valid.");
                }
            }

            return true;
        }

        /// <summary>
        /// Delete a remote file.
        /// </summary>
        /// <param name="remoteFilePath">
        /// The remote File Path.
        /// </param>
        /// <exception cref="FilePathNotValidException"> 
        /// Raises this if the remote file path is not valid.
        /// </exception>
        /// <exception cref="RapiNullException"> 
        /// Raises this when RAPI is null.
        /// </exception>
        /// <returns>
        /// True if Successful.
        /// </returns>
        public bool DeleteRemoteFile(string remoteFilePath)
        {
            if (!IsValidCeFolderPath(remoteFilePath))
            {
                throw new FilePathNotValidException("Remote file path is not valid.");
            }

            if (_rapi == null)
            {
                throw new RapiNullException("Device manager is not intialized. Pass a valid device manager to FileUtilites.");
            }

            if (_rapi.DevicePresent)
            {
                try
                {
                    _rapi.DeleteDeviceFile(remoteFilePath);
                }
                catch (RAPIException error)
                {
                    // Only the in-use code is turned into FileInUseException.
                    if (error.Win32Error == _fileCurrentlyInUse)
                    {
                        throw new FileInUseException("Cannot Open File because it is being used by another process");
                    }

                    ErrorLogger.WriteErrorToLog("RAPIException", error.Message, error.StackTrace);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Get Local files from the folder path.
        /// </summary>
        /// <param name="folderPath">
        /// Path to get the local files from.
        /// </param>
        /// <param name="extensionNoPeriod">
        /// The extension No Period.
        /// </param>
        /// <exception cref="FolderPathNotValidException"> 
        /// Raises this is the local folder path is not valid.
        /// </exception>
        /// <exception cref="ExtensionNullOrEmptyException"> 
        /// Raises this if the extension is null or empty.
        /// </exception>
        /// <returns>
        /// List of String with the folder path.
        /// </returns>
        public List<DataFileInfo> GetLocalFiles(string folderPath, string extensionNoPeriod)
        {
            if (!IsValidPcFolderPath(folderPath))
            {
                throw new FolderPathNotValidException("Folder path is not valid.");
            }

            if (string.IsNullOrEmpty(extensionNoPeriod))
            {
                throw new ExtensionNullOrEmptyException("Extesnion can not be null or empty.");
            }

            var fileList = new List<DataFileInfo>();
            string searchPattern = string.Format("*.{0}", extensionNoPeriod);
            try
            {
                // Subfolders are not searched. With a three-letter extension, Windows pattern
                // matching also returns longer extensions that start with it, so *.map also
                // matches a.mapx.
                string[] filesPathList = Directory.GetFiles(
                    folderPath,
                    searchPattern,
                    SearchOption.TopDirectoryOnly);

                foreach (string pathName in filesPathList)
                {
                    fileList.Add(new DataFileInfo(pathName));
                }
            } catch (DirectoryNotFoundException)
            {
                // A missing folder is created and an empty list is returned instead of an error,
                // so the next call finds the folder.
                Directory.CreateDirectory(folderPath);
            }

            return fileList;
        }

        /// <summary>
        /// Get a Files from the remote folder path.
        /// </summary>
        /// <param name="folderPath">
        /// Path to get remote files from.
        /// </param>
        /// <param name="extensionNoPeriod">
        /// extension without the period.
        /// </param>
        /// <exception cref="FolderPathNotValidException"> 
        /// Raises this is the remote folder path is not valid.
        /// </exception>
        /// <exception cref="ExtensionNullOrEmptyException"> 
        /// Raises this if the extension is null or empty.
        /// </exception>
        /// <returns>
        /// List of String.
        /// </returns>
        public List<DataFileInfo> GetRemoteFiles(string folderPath, string extensionNoPeriod)
        {
            if (!IsValidCeFolderPath(folderPath))
            {
                throw new FolderPathNotValidException("Folder path is not valid.");
            }

            if (string.IsNullOrEmpty(extensionNoPeriod))
            {
                throw new ExtensionNullOrEmptyException("Extension can not be null or empty.");
            }

            if (_rapi == null)
            {
                throw new RapiNullException("Device manager is not intialized. Pass a valid device manager to FileUtilites.");
            }

            var fileList = new List<DataFileInfo>();
            string searchPattern = string.Format("*.{0}", extensionNoPeriod);
            // This builds the device search pattern. For example, \Temp and map give \Temp\*.map.
            string searchParttern = Path.Combine(folderPath, searchPattern);
            // When no device is present, an empty list is returned and no exception is thrown.
            if (_rapi.DevicePresent)
            {
                try
                {
                    FileList files = _rapi.EnumFiles(searchParttern);
                    if (files != null)
                    {
                        foreach (FileInformation file in files)
                        {
							// Each FileName is joined back onto folderPath, so every entry holds a
							// full device path that CopyRemoteFileToLocal can take.
							fileList.Add(new DataFileInfo(Path.Combine(folderPath, file.FileName)));
                        }
                    }
                }
                catch (RAPIException error)
                {
                    ErrorLogger.WriteErrorToLog("RAPI Exception:{0}", error.Win32Error.ToString());
                    ErrorLogger.WriteErrorToLog("RAPIException", error.Message, error.StackTrace);
                    throw;
                }
            }

            return fileList;
        }

        /// <summary>
        /// Start a copy of local files to the remote folder on a thread.
        /// </summary>
        /// <param name="fileList">
        /// The file List.
        /// </param>
        /// <param name="localFolderPath">
        /// The local Folder Path.
        /// </param>
        /// <param name="overWrite">
        /// The over Write.
        /// </param>
        public void StartCopyLocalFilesToRemote(List<DataFileInfo> fileList, string localFolderPath, bool overWrite)
        {
            // The copy thread reads these fields when it runs, so they must be set before Start.
            // For this copy, _localFolderPath holds the destination on the device, because the
            // thread passes it to CopyLocalFilesToRemote as remoteFolderPath.
            _fileList = fileList;
            _localFolderPath = localFolderPath;
            _overWrite = overWrite;
            _stopCopying = false;

            _copyThread = new Thread(CopyLocalFilesToRemote) { Name = "Map copy Thread" };
            _copyThread.Start();
        }

        /// <summary>
        /// Start a copy of remote files to local folder on a thread.
        /// </summary>
        /// <param name="fileList">
        /// List of remote file thats are copied over.
        /// </param>
        /// <param name="localFolderPath">
        /// Local folder where the files are copied to.
        /// </param>
        /// <param name="overWrite">
        /// Overwrite an existing file.
        /// </param>
        public void StartCopyRemoteFilesToLocal(List<DataFileInfo> fileList, string localFolderPath, bool overWrite)
        {
            // These fields must be set before Start, because the thread reads them when it runs.
            _fileList = fileList;
            _localFolderPath = localFolderPath;
            _overWrite = overWrite;
            _stopCopying = false;

            _copyThread = new Thread(CopyRemoteFilesToLocal) { Name = "Map copy Thread" };
            _copyThread.Start();
        }

        private delegate bool LocalLocal(List<DataFileInfo> fileList, string localFolderPath, string remoteFolderPath, bool overWrite, bool writeToHandheld);

        /// <summary>
        /// Start a copy of local files to a local folder and the handheld on a thread.
        /// </summary>
        /// <param name="fileList">
        /// List of local files that are copied over.
        /// </param>
        /// <param name="localFolderPath">
        /// Local folder where the files are copied to.
        /// </param>
        /// <param name="overWrite">
        /// Overwrite an existing file.
        /// </param>
        public void StartCopyLocalFilesToLocalAndHandheld(List<DataFileInfo> fileList, string localFolderPath, string remoteFolderPath, bool overWrite, bool writeToHandheld)
        {
            _fileList = fileList;
            _localFolderPath = localFolderPath;
            _overWrite = overWrite;
            _stopCopying = false;


            // The lambda captures the arguments directly, so this thread uses them and not the
            // fields set above. The thread argument d is always null, because Start is called
            // without one.
            ParameterizedThreadStart start = (d) => { CopyLocalFilesToLocalAndHandheld(fileList, localFolderPath, remoteFolderPath, overWrite, writeToHandheld); };
            _copyThread = new Thread(start) { Name = "Map copy Thread" };
            _copyThread.Start();
        }

        /// <summary>
        /// Validate a local file path.
        /// </summary>
        /// <param name="path">
        /// Path of local file.
        /// </param>
        /// <returns>
        /// True if valid.
        /// </returns>
        public static bool ValidateLocalFilePath(string path)
        {
            // This is true only when the syntax is valid and the file exists. A folder path
            // returns false, because File.Exists is false for directories.
            bool retVal = false;
            if (IsValidPcFolderPath(path))
            {
                retVal = File.Exists(path);
            }

            return retVal;
        }

        /// <summary>
        /// Validate a local folder path.
        /// </summary>
        /// <param name="path">
        /// Path of a local folder.
        /// </param>
        /// <returns>
        /// True if valid.
        /// </returns>
        public static bool ValidateLocalFolderPath(string path)
        {
            string folderPath;

            // A path with an extension is treated as a file path, and its directory is checked
            // instead. For example, C:\Maps\a.map checks C:\Maps. A folder with a dot in its name,
            // such as C:\Maps.old, is also treated this way, so its parent C:\ is checked.
            if (Path.HasExtension(path))
            {
                folderPath = Path.GetDirectoryName(path);
            }
            else
            {
                folderPath = path;
            }

            // The syntax check runs on the original path, not on folderPath.
            if (!IsValidPcFolderPath(path))
            {
                return false;
            }

            return Directory.Exists(folderPath);
        }

        /// <summary>
        /// Validate a remote file path.
        /// </summary>
        /// <param name="path">
        /// Path of file on remote system.
        /// </param>
        /// <returns>
        /// True if valid.
        /// </returns>
        public bool ValidateRemoteFilePath(string path)
        {
            // When _rapi is null this throws instead of returning false. When no device is present
            // it returns false.
            if (_rapi == null)
            {
                throw new RapiNullException("Device manager is not intialized. Pass a valid device manager to FileUtilites.");
            }

            bool retVal = false;
            if (IsValidCeFolderPath(path))
            {
                if (_rapi.DevicePresent)
                {
                    retVal = _rapi.DeviceFileExists(path);
                }
            }

            return retVal;
        }
        
        /// <summary>
        /// Validate a path to a remote folder.
        /// </summary>
        /// <param name="path">
        /// Path of folder on remote system.
        /// </param>
        /// <returns>
        /// True if valid.
        /// </returns>
        public bool ValidateRemoteFolderPath(string path)
        {
            string folderPath;
            // This uses the same file-or-folder rule as ValidateLocalFolderPath. Existence is then
            // checked on the device through ValidateRemoteFilePath. So this returns false whenever
            // no device is present, and throws RapiNullException when _rapi is null.
            if (Path.HasExtension(path))
            {
                folderPath = Path.GetDirectoryName(path);
            }
            else
            {
                folderPath = path;
            }

            return ValidateRemoteFilePath(folderPath);
        }

        #endregion

        #region Methods

        /// <summary>
        /// This runs at the end of each bulk copy, on whichever thread ran that copy. It only drops
        /// the thread reference; it does not stop or join the thread. Each Start method resets
        /// _stopCopying to false.
        /// </summary>
        private void CleanUpThread()
        {
            if (_copyThread != null)
            {
                _copyThread = null;
            }

            _stopCopying = true;
        }

        /// <summary>
        /// This is the thread entry for StartCopyLocalFilesToRemote. Exceptions are caught here
        /// because an unhandled exception on a worker thread ends the process. Invalid paths show a
        /// resource message; other errors show their own message.
        /// </summary>
        private void CopyLocalFilesToRemote()
        {
            try
            {
                CopyLocalFilesToRemote(_fileList, _localFolderPath, _overWrite);
            }
            catch (FilePathNotValidException error)
            {
                ErrorLogger.WriteErrorToLog("CopyLocalFilesToRemote", error.Message, error.StackTrace);
                MessageBox.Show(ResourceFetcher.GetResourceString("RemotePathInvalid"), ResourceFetcher.GetResourceString("FRSSuiteManager"));
            }
            catch (Exception error)
            {
                ErrorLogger.WriteErrorToLog("CopyLocalFilesToRemote", error.Message, error.StackTrace);
                MessageBox.Show(error.Message, ResourceFetcher.GetResourceString("FRSSuiteManager"));
            }
        }

        /// <summary>
        /// This is the thread entry for StartCopyRemoteFilesToLocal. It runs the list overload with
        /// the fields stored by the Start method.
        /// </summary>
        private void CopyRemoteFilesToLocal()
        {
            try
            {
                CopyRemoteFilesToLocal(_fileList, _localFolderPath, _overWrite);
            }
            catch (Exception error)
            {
                ErrorLogger.WriteErrorToLog("CopyRemoteFilesToLocal", error.Message, error.StackTrace);
                MessageBox.Show(error.Message, ResourceFetcher.GetResourceString("FRSSuiteManager"));
            }
        }

        /// <summary>
        /// Validate a windows file path.
        /// </summary>
        /// <param name="path">
        /// path to validate.
        /// </param>
        /// <returns>
        /// True if valid.
        /// </returns>
        private static bool IsValidCeFolderPath(string path)
        {
            // Accepts a device path made of one or more backslash-led segments, or a lone
            // backslash, with no drive letter. The first character after each backslash may not be
            // another backslash, and the rest of a segment may not hold / : * ? < > " |. For
            // example \Temp\Maps matches, while Temp\Maps, \\Temp and \Temp\a*.map do not.
            // Regex.IsMatch throws ArgumentNullException for a null path, so a null path raises
            // that exception.
            // On Mono '/' is the separator: it is read as a backslash.
            if (Path.DirectorySeparatorChar == '/')
            {
                path = path?.Replace('/', '\\');
            }
            var rgx = new Regex(
                 "^(\\\\{1}|((\\\\{1})[^\\\\]([^/:*?<>\"|]*))+)$",
                 RegexOptions.IgnoreCase | RegexOptions.Compiled);
            
            return rgx.IsMatch(path);
        }

        /// <summary>
        /// Validate a PC file path.
        /// </summary>
        /// <param name="path">
        /// path to validate.
        /// </param>
        /// <returns>
        /// True if valid.
        /// </returns>
        private static bool IsValidPcFolderPath(string path)
        {
            // Uses the same body as IsValidCeFolderPath, but the path must start with a drive
            // letter and colon or with a backslash. C:\Data\Maps and C:\ match, and so does
            // \\server\share. C: on its own, Data\Maps and C:/Data do not match. File paths match
            // too, which is why the file methods also use this check.
            // On Mono there is one root, no drive and '/' separators: the path is read as on drive C:.
            if (Path.DirectorySeparatorChar == '/' && path != null)
            {
                path = "C:" + path.Replace('/', '\\');
            }
            var rgx = new Regex(
                "^(([a-zA-Z]\\:)|(\\\\))(\\\\{1}|((\\\\{1})[^\\\\]([^/:*?<>\"|]*))+)$",
                RegexOptions.IgnoreCase | RegexOptions.Compiled);
            return rgx.IsMatch(path);
        }

        #endregion
    }
}
