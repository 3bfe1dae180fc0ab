/*
 * Page for copying backup log files from the device to a local folder and for deleting them on the
 * device. The remote list comes from FileUtilities.GetRemoteFiles, using the backup-log directory
 * and extension in Preferences, and each list item carries its DataFileInfo for the copy and
 * delete handlers. Device connect and disconnect events reload or clear the list on the UI thread;
 * they are subscribed in the constructor and removed on Unloaded. The get-logs command is enabled
 * only for an existing local folder with a selection, and a fetch saves that folder back into
 * Preferences.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Velviza.FRS.Datalink.Base;
using Velviza.FRS.Datalink.Base.Exceptions;
using Velviza.FRS.Datalink.Base.Logic;
using Velviza.FRS.Datalink.Base.Types;
using Velviza.FRS.Logger;
using Velviza.Frs.Datalink;
using MessageBox = System.Windows.MessageBox;

namespace Velviza.FRS.Datalink
{
    /// <summary>
    ///     Interaction logic for RetrieveBackupLogs.xaml
    /// </summary>
    public partial class RetrieveBackupLogs : Page
    {
        #region Fields
        readonly Preferences _preferences;
        readonly FileUtilities _fileUtilities;
        /// <summary>
        /// Starts empty, so LoadList can iterate it even when the first fetch throws; after a
        /// failed fetch it keeps the previous result.
        /// </summary>
        List<DataFileInfo> _remoteFileList = new List<DataFileInfo>();
        /// <summary>
        /// Folder of the last retrieval; the text box holds the live value, which is copied here
        /// when logs are fetched.
        /// </summary>
        string _localFolder;
        #endregion

        #region Initialization
        public RetrieveBackupLogs()
        {
            InitializeComponent();
            _preferences = Preferences.Instance;
            _fileUtilities = new FileUtilities(App.DeviceMgr);

            // CommandBinding_GetLogsClicked saves the folder it used to BackupDirectory, so that
            // folder is offered again on the next visit.
            _localFolder = _preferences.BackupDirectory;
            localFolder.Text = _localFolder;
            SubscribeEvents();
            LoadList();
            // Putting the caret at the end keeps the tail of a long path visible in the box.
            localFolder.CaretIndex = localFolder.Text.Length;
            localFolder.Focus();
        }
        #endregion

        #region Events

        void SubscribeEvents()
        {
            App.DeviceMgr.DeviceConnected += OnDeviceConnected;
            App.DeviceMgr.DeviceDisconnected += OnDeviceDisconnected;
        }

        void UnSubscribeEvents()
        {
            App.DeviceMgr.DeviceConnected -= OnDeviceConnected;
            App.DeviceMgr.DeviceDisconnected -= OnDeviceDisconnected;
        }

        void OnDeviceConnected(object sender, EventArgs e)
        {
            // LoadList appends without clearing, so a reconnect relies on the disconnect handler
            // having emptied the list first.
            Dispatcher.Invoke(new Action(LoadList));
        }

        void OnDeviceDisconnected(object sender, EventArgs e)
        {
            Dispatcher.Invoke(new Action(ClearRemoteList));
        }

        void ClearRemoteList()
        {
            remoteList.Items.Clear();
        }


        void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            UnSubscribeEvents();
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Loads the List of files on the FSM
        /// </summary>
        void LoadList()
        {
            // Only the two exception types below are logged and absorbed; any other exception from
            // GetRemoteFiles propagates out of LoadList.
            try
            {
                _remoteFileList = _fileUtilities.GetRemoteFiles(_preferences.RemoteBackupLogsDirectory,_preferences.BackupLogExtension);
            }
            catch (FolderPathNotValidException ex)
            {
                ErrorLogger.WriteErrorToLog("RemoteBackupLogDirectory is not valid or null:{0}",_preferences.RemoteBackupLogsDirectory ?? "NULL");
                ErrorLogger.WriteErrorToLog(ex.ExceptionName, ex.Message, ex.StackTrace);
            }
            catch (ExtensionNullOrEmptyException ex)
            {
                ErrorLogger.WriteErrorToLog("Extension is null or empty.");
                ErrorLogger.WriteErrorToLog(ex.ExceptionName, ex.Message, ex.StackTrace);
            }
            
            
            // Each item keeps its DataFileInfo in Tag, and the copy and delete handlers read
            // FullPath and Name back from it.
            foreach (DataFileInfo file in _remoteFileList)
            {
                var li = new ListBoxItem { Tag = file, Content = file.Name };
                remoteList.Items.Add(li);
            }
        }

        void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        void remoteSelectAll_Click(object sender, RoutedEventArgs e)
        {
            remoteList.SelectAll();
            remoteList.Focus();
        }

        void browse_Click(object sender, RoutedEventArgs e)
        {
            var folderBrowser = new System.Windows.Forms.FolderBrowserDialog
                                    {
                                        SelectedPath = localFolder.Text,
                                        Description = "Select folder to copy remote log files to"
                                    };

            // Cancelling leaves the current path unchanged.
            if (folderBrowser.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            localFolder.Text = folderBrowser.SelectedPath;
            localFolder.CaretIndex = localFolder.Text.Length;
            localFolder.Focus();
        }

        void CreateDirectoryButton_Click(object sender, RoutedEventArgs e)
        {
            string localPath = localFolder.Text;
            // Failure comes back as false rather than an exception. On success the label and
            // button are updated here, without waiting for the next command requery.
            bool result = FileUtilities.CreateLocalDirectory(localPath);
            if (result == false)
            {
                MessageBox.Show("Unable to create directory. Verify path and try again.");
                return;
            }
            DirectoryExistsLabel.Content = "Directory exists.";
            CreateDirectoryButton.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Runs on every command requery, so it also keeps the directory label and the create
        /// button in step with the typed path. CanExecute starts false and is set true only when
        /// the folder is valid and at least one remote file is selected.
        /// </summary>
        void CommandBinding_CanExecute_GetLogs(object sender, CanExecuteRoutedEventArgs e)
        {
            string localPath = localFolder.Text;
            bool result = FileUtilities.ValidateLocalFolderPath(localPath);
            if (result == false)
            {
                DirectoryExistsLabel.Content = "Directory does not exist.";
                DirectoryExistsLabel.Visibility = Visibility.Visible;
                CreateDirectoryButton.Visibility = Visibility.Visible;
            }
            else
            {
                DirectoryExistsLabel.Content = "Directory exists.";
                CreateDirectoryButton.Visibility = Visibility.Hidden;
            }
            bool anyItemsSelected = false;
            if (remoteList.SelectedItems.Count > 0)
            {
                anyItemsSelected = true;
            }

            if (result)
            {
                if (anyItemsSelected)
                {
                    e.CanExecute = true;
                }
            }
        }

        void CommandBinding_GetLogsClicked(object sender, ExecutedRoutedEventArgs e)
        {
            _localFolder = localFolder.Text;
            string success = "";
            // Each file is copied in its own try block, so a failure shows an error box and the
            // loop moves on. If three files are selected and the second fails, the summary lists
            // only the first and the third.
            foreach (ListBoxItem item in remoteList.SelectedItems)
            {
                try
                {
                    var file = ((DataFileInfo)item.Tag);
                    _fileUtilities.CopyRemoteFileToLocal(file.FullPath, _localFolder, true);
                    success += string.Format("- {0} \n", ((DataFileInfo)item.Tag).Name);
                }
                catch (Exception ex)
                {
                    ErrorLogger.WriteErrorToLog("Error occured getting backup logs.");
                    ErrorLogger.WriteErrorToLog("Exception", ex.Message, ex.StackTrace);
                    MessageBox.Show(string.Format("Error Copying {0}", ((DataFileInfo)item.Tag).Name));
                }
            }
            // The folder is saved to preferences even when every copy failed.
            _preferences.BackupDirectory = _localFolder;
            _preferences.Save();
            MessageBox.Show(string.Format("Retreived the Following Backup logs {0} \n {1}", _localFolder, success));


        }

        void remoteDelete_Click(object sender, RoutedEventArgs e)
        {
            // Each selected file is deleted on the device by its FullPath. The list is then
            // cleared and rebuilt, so the removed files drop out of it.
            foreach (ListBoxItem item in remoteList.SelectedItems)
            {
                var file = (DataFileInfo)item.Tag;
                _fileUtilities.DeleteRemoteFile(file.FullPath);
            }
            remoteList.Items.Clear();
            LoadList();
        }

        #endregion
    }
}
