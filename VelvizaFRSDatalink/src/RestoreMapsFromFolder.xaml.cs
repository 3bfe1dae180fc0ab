/*
 * Lists map files from a backup folder and restores the selected ones. The constructor takes the
 * folder from Preferences, fills the list through FileUtilities using the preferred map extension,
 * and subscribes to its ProgressChanged event. Browsing to another folder clears and reloads the
 * list. The restore command is enabled only while items are selected. It starts copying them to
 * the local map directory and, if ticked, the handheld, then saves the folder as the backup
 * directory. Progress events arrive off the UI thread and are passed through the Dispatcher to
 * update the progress controls.
 */
namespace Velviza.FRS.Datalink
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Base;
    using Base.Exceptions;
    using Base.Logic;
    using Base.Types;
    using Logger;
    using MessageBox = System.Windows.MessageBox;

    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Page requires these classes")]
    public partial class RestoreMapsFromFolder
    {
        #region Fields 

        private readonly Preferences _preferences;
        private readonly FileUtilities _fileUtilities;
        /// <summary>
        /// Null until a listing succeeds; LoadList returns early while it is null.
        /// </summary>
        private List<DataFileInfo> _localFileList;
        /// <summary>
        /// Taken from the text box when a restore runs, then written to
        /// Preferences.BackupDirectory.
        /// </summary>
        private string _localFolder;

        #endregion

        #region Constructor 

        /// <summary>
        /// Initializes a new instance of the <see cref="RestoreMapsFromFolder"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "Method is a constructor and cannot return if set to unused variable.")]
        public RestoreMapsFromFolder()
        {
            InitializeComponent();

            _preferences = Preferences.Instance;
            _fileUtilities = new FileUtilities(Velviza.Frs.Datalink.App.DeviceMgr);

            localFolder.Text = _localFolder = _preferences.BackupDirectory;

            LoadList();

            localFolder.CaretIndex = localFolder.Text.Length;
            localFolder.Focus();
            // Subscribed once for the page's lifetime, so every copy started from this page
            // reports through OnProgressChanged.
            _fileUtilities.ProgressChanged += OnProgressChanged;
        }

        #endregion

        #region Methods

        private void ClearList()
        {
            localList.Items.Clear();
        }

        /// <summary>
        /// Reads files with the preferred map extension from the folder in the text box. An invalid
        /// folder or an empty extension is only logged, not shown to the user.
        /// </summary>
        private void LoadList()
        {
            try
            {
                _localFileList =
                    _fileUtilities.GetLocalFiles(localFolder.Text, _preferences.MapExtension);
            }
            catch (FolderPathNotValidException folderPathNotValidException)
            {
                ErrorLogger.WriteErrorToLog("local map directory is not valid or null:{0}", localFolder.Text ?? "NULL");
                ErrorLogger.WriteErrorToLog(folderPathNotValidException.ExceptionName, folderPathNotValidException.Message, folderPathNotValidException.StackTrace);
            }
            catch (ExtensionNullOrEmptyException extNullOrEmptyException)
            {
                ErrorLogger.WriteErrorToLog("Extension is null or empty.");
                ErrorLogger.WriteErrorToLog(extNullOrEmptyException.ExceptionName, extNullOrEmptyException.Message, extNullOrEmptyException.StackTrace);
            }

            if (_localFileList == null)
            {
                return;
            }

            foreach (var dataFileInfo in _localFileList)
            {
                // Each item keeps its DataFileInfo in Tag so the restore command can recover the
                // file from the selection.
                var listboxItem = new ListBoxItem
                {
                    Tag = dataFileInfo,
                    Content = dataFileInfo.Name
                };

                localList.Items.Add(listboxItem);
            }
        }

        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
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
            var ofd = new System.Windows.Forms.FolderBrowserDialog
            {
                SelectedPath = localFolder.Text,
                Description = "Select folder to restore maps from"
            };

            // Cancelling the dialog keeps the current folder and list unchanged.
            if (ofd.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            localFolder.Text = ofd.SelectedPath;

            localFolder.CaretIndex = localFolder.Text.Length;
            localFolder.Focus();

            // The list is cleared first because LoadList only appends items.
            ClearList();
            LoadList();
        }

        private void CommandBinding_CanExecute_RestoreMaps(object sender, CanExecuteRoutedEventArgs e)
        {
            // When nothing is selected, CanExecute keeps its default of false, which disables the
            // restore command.
            var listSelected = false;

            //make sure we got a local list selection
            if (localList.SelectedItems.Count > 0)
            {
                listSelected = true;
            }

            if (listSelected)
            {
                e.CanExecute = true;
            }
        }

        private void CommandBinding_RestoreMapsClicked(object sender, ExecutedRoutedEventArgs e)
        {
            //this has to be here in case this is reset
            _localFolder = localFolder.Text;

            // Shown here and hidden again by OnProgressChanged when a completion event arrives.
            progressBar.Visibility = Visibility.Visible;
            progressText.Visibility = Visibility.Visible;

            var fileList = new List<DataFileInfo>();

            foreach (ListBoxItem item in localList.SelectedItems)
            {
                var dfi = (DataFileInfo)item.Tag;
                fileList.Add(dfi);
            }

            // Starts the copy of the selected files; the preferences below are saved right after
            // the call returns.
            _fileUtilities.StartCopyLocalFilesToLocalAndHandheld(fileList, _preferences.MapDirectory, _preferences.RemoteMapDirectory, true, restoreToHandheld.IsChecked.Value);

            //save the backup directory
            _preferences.BackupDirectory = _localFolder;
            _preferences.Save();
        }

        /// <summary>
        /// Returns header and info on two lines, or an empty string when info is empty; for example
        /// ("Done", "3 files") gives "Done\n3 files".
        /// </summary>
        private string setCompletedStatus(string header, string info)
        {
            if (info != string.Empty)
            {
                return string.Format("{0}\n{1}", header, info);
            }

            return string.Empty;
        }

        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            //This code is executed on a different thread than the UI is bound to.
            //Because we don't want to try an manipulate the UI from a different thread
            //we pass that work back to the UI thread with the Dispatcher.Invoke method

            Dispatcher.Invoke((Action)delegate
            {
                progressText.Text = e.Text;
            });

            // A completion event hides both controls. Otherwise the maximum is set before the
            // value, so a value above the old maximum is not clamped by the progress bar.
            if (e.IsComplete)
            {
                Dispatcher.Invoke((Action)delegate
                {
                    progressBar.Visibility = Visibility.Hidden;
                });

                Dispatcher.Invoke((Action)delegate
                {
                    progressText.Visibility = Visibility.Hidden;
                });
            }
            else
            {
                Dispatcher.Invoke((Action)delegate
                {
                    progressBar.Maximum = e.MaximumValue;
                });

                Dispatcher.Invoke((Action)delegate
                {
                    progressBar.Value = e.CurrentValue;
                });
            }
        }

        #endregion        
    }
}
