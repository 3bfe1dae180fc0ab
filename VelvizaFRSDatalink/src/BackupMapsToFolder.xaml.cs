/*
 * Lists the map files found in the preferred map directory and copies the selected ones into a
 * backup folder, which is saved in preferences after each backup. LoadList fills the list from
 * FileUtilities. The list is refilled when App.DeviceMgr reports a device connecting and cleared
 * when one disconnects; the constructor makes these subscriptions and they are removed when the
 * page unloads. The Backup command is enabled only while the folder path is valid and at least one
 * file is selected. Its CanExecute handler also updates the directory-exists label and the
 * create-directory button.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Input;
using Velviza.Frs.Datalink;
using Velviza.FRS.Datalink.Base;
using Velviza.FRS.Datalink.Base.Exceptions;
using Velviza.FRS.Datalink.Base.Logic;
using Velviza.FRS.Datalink.Base.Types;
using Velviza.FRS.Logger;
using OpenNETCF.Desktop.Communication;
using DragEventArgs = System.Windows.DragEventArgs;
using MessageBox = System.Windows.MessageBox;

namespace Velviza.FRS.Datalink
{
    /// <summary>
    /// Interaction logic for BackupMapsToFolder.xaml
    /// </summary>
    public partial class BackupMapsToFolder : Page
    {
        private readonly Preferences _preferences;        
        private readonly FileUtilities _fileUtilities;
        /// <summary>
        /// Holds the last list LoadList received and stays null until a load succeeds.
        /// </summary>
        private List<DataFileInfo> _localFileList;
        /// <summary>
        /// Target folder of the backup: it starts as the saved BackupDirectory and is read again
        /// from the text box when a backup runs.
        /// </summary>
        private string _localFolder;

        public BackupMapsToFolder()
        {
            this.InitializeComponent();
            _preferences = Preferences.Instance;
            _fileUtilities = new FileUtilities();
            
            //Load Preferences
            localFolder.Text = _localFolder = _preferences.BackupDirectory;
            
            // Device events are subscribed before the first load, and Page_Unloaded removes these
            // same handlers.
            SubscribeEvents();

            //Load Lists
            LoadList();

            //Start focus
            localFolder.CaretIndex = localFolder.Text.Length;
            // Focus lands with the caret already at the end of the loaded path, so typing
            // continues after the folder name.
            localFolder.Focus();
        }

        private void SubscribeEvents()
        {
            App.DeviceMgr.DeviceConnected += OnDeviceConnected;
            App.DeviceMgr.DeviceDisconnected += OnDeviceDisconnected;
        }

        private void UnSubscribeEvents()
        {
            App.DeviceMgr.DeviceConnected -= OnDeviceConnected;
            App.DeviceMgr.DeviceDisconnected -= OnDeviceDisconnected;
        }

        private void OnDeviceConnected(object sender, EventArgs e)
        {
            // LoadList appends without clearing, so the list is cleared first; otherwise each file
            // would be shown twice after a reconnect.
            this.Dispatcher.Invoke(new Action(() => { ClearList(); LoadList(); }));
        }

        private void OnDeviceDisconnected(object sender, EventArgs e)
        {
            this.Dispatcher.Invoke(this.ClearList);
        }

        private void ClearList()
        {
            localList.Items.Clear();
        }

        private void Page_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            UnSubscribeEvents();
        }

      

        private void LoadList()
        {
            // Folder and extension errors are logged and not rethrown, so the page still opens;
            // _localFileList then keeps whatever value it had before.
            try
            {
                //Load Local File List
               _localFileList = _fileUtilities.GetLocalFiles(
                    _preferences.MapDirectory,
                    _preferences.MapExtension);   
            }
            catch(FolderPathNotValidException ex)
            {
                ErrorLogger.WriteErrorToLog(
                    "local map directory is not valid or null:{0}", _preferences.MapDirectory ?? "NULL");
                ErrorLogger.WriteErrorToLog(ex.ExceptionName, ex.Message, ex.StackTrace);
            }
            catch(ExtensionNullOrEmptyException ex)
            {
                ErrorLogger.WriteErrorToLog("Extension is null or empty.");
                ErrorLogger.WriteErrorToLog(ex.ExceptionName, ex.Message, ex.StackTrace);
            }

            if (_localFileList == null)
            {
                return;
            }

            // Each item keeps its DataFileInfo in Tag, which the backup and delete handlers cast
            // back to read the file's path and name.
            foreach (DataFileInfo file in _localFileList)
            {
                var itemAdd = new ListBoxItem { Tag = file, Content = file.Name};
                localList.Items.Add(itemAdd);
            }

           

        }

        private void CommandBinding_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void localSelectAll_Click(object sender, RoutedEventArgs e)
        {
            localList.SelectAll();
            localList.Focus();
        }

        private void browse_Click(object sender, RoutedEventArgs e)
        {
            var folderDialog = new FolderBrowserDialog
                                   {
                                       SelectedPath = localFolder.Text,
                                       Description = "Select folder to backup maps to",
                                       
                                   };
            // Only an OK result changes the path; cancelling the dialog leaves the text box as it
            // was.
            if (folderDialog.ShowDialog() == DialogResult.OK)
            {
                localFolder.Text = folderDialog.SelectedPath;
                localFolder.CaretIndex = localFolder.Text.Length;
                localFolder.Focus();
            }
        }

        private void CreateDirectoryButton_Click(object sender, RoutedEventArgs e)
        {
            string path = localFolder.Text;

            // On success the label and button are set directly instead of waiting for the next
            // CanExecute check to update them.
            if (FileUtilities.CreateLocalDirectory(path) == false)
            {
                MessageBox.Show("Unable to create directory. Verify path and try again.");
                return;
            }

            DirectoryExistsLabel.Content = "Directory exists.";
            CreateDirectoryButton.Visibility = Visibility.Hidden;
        }

        private void CommandBinding_CanExecute_BackupMaps(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            string path = localFolder.Text;
            // WPF calls this handler again and again as focus and input change, so the label and
            // create button follow the typed path while it is being edited.
            var pathValid = FileUtilities.ValidateLocalFolderPath(path);
    
            if (pathValid == false)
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

            //ios enabled.
            bool iosValid = false;

            if (localList.SelectedItems.Count > 0)
            {
                iosValid = true;
            }



            //Enable button if valid. 
            // 1. valid directory
            // 2. ios file selected.
            if (pathValid)
            {
                // e.CanExecute keeps its default of false unless the path is valid and at least
                // one file is selected.
                if (iosValid)
                {
                    e.CanExecute = true;
                }                
            }
        }

        private void CommandBinding_BackupMapsClicked(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            _localFolder = localFolder.Text;
            var messageBuilder = "";
            // When a copy fails, a message is shown for that file and the loop goes on; only files
            // copied without error are added to the summary, for example "- a.map \n- b.map \n"
            // for two files.
            foreach (ListBoxItem item in localList.SelectedItems)
            {
                try
                {
                    var file = (DataFileInfo)item.Tag;
                    _fileUtilities.
                       CopyLocalFileToLocalFolder(file.FullPath, _localFolder, true);
                    messageBuilder += string.Format("- {0} \n", ((DataFileInfo)item.Tag).Name);                    
                }
                catch(Exception)
                {
                    
                    MessageBox.Show(string.Format("Error Backing up File {0}",
                        ((DataFileInfo)item.Tag).Name));
                }
            }
            // The folder is saved to preferences even if some or all of the copies failed, and the
            // summary is shown in either case.
            _preferences.BackupDirectory = _localFolder;
            _preferences.Save();
            MessageBox.Show(string.Format("Backed Up the Following to {0} \n {1}", _localFolder, messageBuilder));
        }

        private void localDelete_Click(object sender, RoutedEventArgs e)
        {
            // Files are deleted without confirmation; the list is then cleared and reloaded from
            // disk so the removed entries disappear.
            foreach (ListBoxItem item in localList.SelectedItems)
            {
                var file = (DataFileInfo)item.Tag;
                _fileUtilities.
                    DeleteLocalFile(file.FullPath);
            }
            localList.Items.Clear();
            LoadList();
        }
    }
}
