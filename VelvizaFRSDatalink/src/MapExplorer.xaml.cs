/*
 * Manages map files in two list boxes, one for the PC's map directory and one for the connected
 * device's, and copies or deletes the selected entries between them. Each ListBoxItem carries its
 * DataFileInfo in Tag, and the copy and delete handlers read selection and paths back from those
 * items. Copies run through FileUtilities, which reports through ProgressChanged. The _reloadLocal
 * and _reloadRemote flags set by the copy handlers decide which list is rebuilt when progress
 * reports completion. Device connect and disconnect events reload or clear the device list, and
 * all three subscriptions are removed when the page unloads.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Velviza.FRS.Datalink.Base.Logic;
using Velviza.FRS.Datalink.Base.Types;
using Velviza.FRS.Datalink.Base;
using System.Windows.Threading;
using Velviza.FRS.Datalink.Base.Resources;
using Velviza.Frs.Datalink;

namespace Velviza.FRS.Datalink
{
    /// <summary>
    /// Interaction logic for MapExplorer.xaml
    /// </summary>
    public partial class MapExplorer : Page
    {
        private readonly FileUtilities      _fileUtilities;
        private List<DataFileInfo>          _localFiles;
        private readonly Preferences        _preferences;
        private List<DataFileInfo>          _remoteFiles;
        /// <summary>
        /// Set by the copy handlers and read by OnProgressChanged to pick which list to rebuild
        /// when a copy completes.
        /// </summary>
        private bool                        _reloadRemote;
        private bool                        _reloadLocal;
        /// <summary>
        /// Select-all toggles: true means the next click selects every item, false means it clears
        /// them.
        /// </summary>
        private bool                        _localSelectAll  = true;
        private bool                        _remoteSelectAll = true;

        public MapExplorer()
		{
            InitializeComponent();

            // App.DeviceMgr is shared across the application, so the handlers SubscribeEvents
            // attaches to it are removed in Page_Unloaded to stop it calling into this page.
            _fileUtilities = new FileUtilities(App.DeviceMgr);
			_preferences   = Preferences.Instance;

            SubscribeEvents();
            LoadLocalMaps();

            // The device list is filled only if a device is present now; otherwise it stays empty
            // until DeviceConnected fires.
            if (App.DeviceMgr.DevicePresent)
            {
                LoadRemoteMaps();
            }

            _reloadLocal  = false;
            _reloadRemote = false;
        }

        private void ClearRemoteList()
        {
            remoteList.Items.Clear();
        }

        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Stops at the first failing check, first no device and then no selected device maps,
        /// showing that check's resource message and copying nothing.
        /// </summary>
        private void CopyToLocal_Click(object sender, RoutedEventArgs e)
        {
            //If a device is not connected via ActiveSync.
            if (!App.DeviceMgr.DevicePresent)
            {
                MessageBox.Show(ResourceFetcher.GetResourceString("ConnectDeviceViaActiveSync"));
                return;
            }

            //Check that there are any maps selected first.
            int available = RemoteItemsSeleced();
            if (available <= 0)
            {
                MessageBox.Show(ResourceFetcher.GetResourceString("NoMapsSelectedToCopy"));
                return;
            }

            //Copy Remote Files to Local Directory
            List<DataFileInfo> sourceFiles = new List<DataFileInfo>();
            // The cast holds because LoadRemoteMaps, the only code here that adds to remoteList,
            // adds ListBoxItems.
            foreach (ListBoxItem item in remoteList.Items)
            {
                if (item.IsSelected)
                {
                    sourceFiles.Add(item.Tag as DataFileInfo);
                }
            }

            if (sourceFiles.Count > 0)
            {
				progressBar.Visibility = Visibility.Visible;
				progressText.Visibility = Visibility.Visible;
                // The flag is set before the copy starts, so even a completion reported during
                // StartCopyRemoteFilesToLocal sees it.
                _reloadLocal = true;
                _fileUtilities.StartCopyRemoteFilesToLocal(sourceFiles, _preferences.MapDirectory, true);
            }
        }

        private void CopyToRemote_Click(object sender, RoutedEventArgs e)
        {
            //If a device is not connected via ActiveSync.
            if (!App.DeviceMgr.DevicePresent)
            {
                MessageBox.Show(ResourceFetcher.GetResourceString("ConnectDeviceViaActiveSync"));
                return;
            }

            //Check that there are any maps selected first.
            int available = LocalItemsSeleced();
            if (available <= 0)
            {
                MessageBox.Show(ResourceFetcher.GetResourceString("NoMapsSelectedToCopy"));
                return;
            }

            //Copy local Files to Remote Directory
            List<DataFileInfo> sourceFiles = new List<DataFileInfo>();
            foreach (ListBoxItem item in localList.Items)
            {
                if (item.IsSelected)
                {
                    sourceFiles.Add(item.Tag as DataFileInfo);
                }
            }

            if (sourceFiles.Count > 0)
            {
				progressBar.Visibility = Visibility.Visible;
				progressText.Visibility = Visibility.Visible;
                // Same ordering as in CopyToLocal_Click, with the device list marked for rebuild
                // instead.
                _reloadRemote  = true;
                _fileUtilities.StartCopyLocalFilesToRemote(sourceFiles, _preferences.RemoteMapDirectory, true);
            }
        }

        /// <summary>
        /// Appends one item per file, showing the name and storing the DataFileInfo in Tag. It does
        /// not clear localList, so callers that refresh clear it first.
        /// </summary>
        private void LoadLocalMaps()
        {
            _localFiles = _fileUtilities.GetLocalFiles(_preferences.MapDirectory, _preferences.MapExtension);

            ListBoxItem item;
            foreach (DataFileInfo info in _localFiles)
            {
                item = new ListBoxItem()
                {
                    Tag     = info,
                    Content = info.Name
                };
                localList.Items.Add(item);
            }
        }

        /// <summary>
        /// Same pattern as LoadLocalMaps for the device directory, also appending without clearing
        /// remoteList.
        /// </summary>
        private void LoadRemoteMaps()
        {
            _remoteFiles = _fileUtilities.GetRemoteFiles(_preferences.RemoteMapDirectory, _preferences.MapExtension);

            ListBoxItem item;
            foreach (DataFileInfo info in _remoteFiles)
            {
                item = new ListBoxItem()
                {
                    Tag     = info,
                    Content = info.Name
                };
                remoteList.Items.Add(item);
            }
        }

        /// <summary>
        /// Needs no device. It counts the selection, asks for Yes/No confirmation and deletes each
        /// selected file by FullPath only on Yes.
        /// </summary>
        private void localDeleteSelected_Click(object sender, RoutedEventArgs e)
        {
            int deleteMapsFromPCCount = LocalItemsSeleced();

            //If no maps are selected - Display a message.
            if (deleteMapsFromPCCount <= 0)
            {
                MessageBox.Show(ResourceFetcher.GetResourceString("NoMapsSelectedToDelete"));
                return;
            }

            //Confirm that the user would like to delete the selected maps.
            MessageBoxResult delAnswer = MessageBox.Show
                                           (ResourceFetcher.GetResourceString("DeleteSelectedMapsFromPC"),
                                            ResourceFetcher.GetResourceString("ConfirmDelete"),
                                            MessageBoxButton.YesNo,
                                            MessageBoxImage.Question);

            //If the user agrees, proceed.
            if (delAnswer == MessageBoxResult.Yes)
            {
                foreach (ListBoxItem item in localList.Items)
                {
                    if (item.IsSelected)
                    {
                        _fileUtilities.DeleteLocalFile((item.Tag as DataFileInfo).FullPath);
                    }
                }

                // The list is rebuilt from the directory rather than by removing items, so it
                // shows what remains after the deletes.
                localList.Items.Clear();
                LoadLocalMaps();
            }
        }

        /// <summary>
        /// Returns 0 for an empty list; for example, three items with the first and third selected
        /// give 2.
        /// </summary>
        private int LocalItemsSeleced()
        {
            int selectedItems = 0;
            if (localList.Items.Count > 0)
            {
                foreach (ListBoxItem item in localList.Items)
                {
                    if (item.IsSelected)
                    {
                        selectedItems++;
                    }
                }
            }
            return selectedItems;
        }

        private void localSelectAll_Click(object sender, RoutedEventArgs e)
        {
            // Applies the current toggle and then flips it, so clicks alternate between select-all
            // and clear-all whatever the user selected by hand in between; for example, the first
            // click selects every item and the second clears them.
            foreach (ListBoxItem item in localList.Items)
            {
                item.IsSelected = _localSelectAll;
            }

            _localSelectAll = !_localSelectAll;
        }

        /// <summary>
        /// List changes are marshalled through Dispatcher.Invoke so they run on the UI thread.
        /// LoadRemoteMaps appends to the list, so it depends on the disconnect handler having
        /// cleared it.
        /// </summary>
        private void OnDeviceConnected(object sender, EventArgs e)
        {
            Dispatcher.Invoke(new Action(LoadRemoteMaps));
        }

        private void OnDeviceDisconnected(object sender, EventArgs e)
        {
            Dispatcher.Invoke(new Action(ClearRemoteList));
        }

        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            // _fileUtilities is readonly and assigned in the constructor, so this check passes
            // whenever construction finished.
            if (_fileUtilities != null)
            {
                UnSubscribeEvents();
            }
        }

        /// <summary>
        /// Unlike the local delete, this one first requires a device to be present.
        /// </summary>
        private void remoteDeleteSelected_Click(object sender, RoutedEventArgs e)
        {
            //If a device is not connected via ActiveSync.
            if (!App.DeviceMgr.DevicePresent)
            {
                MessageBox.Show(ResourceFetcher.GetResourceString("ConnectDeviceViaActiveSync"));
                return;
            }

            int deleteMapsFromPCCount = RemoteItemsSeleced();

            //Check that there are any maps selected first.
            if (deleteMapsFromPCCount <= 0)
            {
                MessageBox.Show(ResourceFetcher.GetResourceString("NoMapsSelectedToDelete"));
                return;
            }

            MessageBoxResult delAnswer = MessageBox.Show
                                                (ResourceFetcher.GetResourceString("DeleteSelectedMapsFromDevice"),
                                                ResourceFetcher.GetResourceString("ConfirmDelete"),
                                                 MessageBoxButton.YesNo,
                                                 MessageBoxImage.Question);

            if (delAnswer == MessageBoxResult.Yes)
            {
                foreach (ListBoxItem item in remoteList.Items)
                {
                    if (item.IsSelected)
                    {
                        // A file in use is reported by name and skipped, and the loop goes on with
                        // the remaining selected files; other exceptions leave the handler.
                        try
                        {
                            _fileUtilities.DeleteRemoteFile((item.Tag as DataFileInfo).FullPath);
                        }
                        catch (Velviza.FRS.Datalink.Base.Exceptions.FileInUseException)
                        {
                            MessageBox.Show(string.Format("Unable to delete {0}. The file is in use.", (item.Tag as DataFileInfo).Name));
                        }
                    }
                }
                // The list is rebuilt from the device, so files that could not be deleted stay
                // listed.
                remoteList.Items.Clear();
                LoadRemoteMaps();
            }
        }

        private int RemoteItemsSeleced()
        {
            int selectedItems = 0;
            if (remoteList.Items.Count > 0)
            {
                foreach (ListBoxItem item in remoteList.Items)
                {
                    if (item.IsSelected)
                    {
                        selectedItems++;
                    }
                }
            }
            return selectedItems;
        }

        /// <summary>
        /// Mirrors localSelectAll_Click, using its own toggle for the device list.
        /// </summary>
        private void remoteSelectAll_Click(object sender, RoutedEventArgs e)
        {
            foreach (ListBoxItem item in remoteList.Items)
            {
                item.IsSelected = _remoteSelectAll;
            }

            _remoteSelectAll = !_remoteSelectAll;
        }

        private void SubscribeEvents()
        {
            App.DeviceMgr.DeviceConnected    += OnDeviceConnected;
            App.DeviceMgr.DeviceDisconnected += OnDeviceDisconnected;
            _fileUtilities.ProgressChanged   += OnProgressChanged;
        }

        /// <summary>
        /// Each UI change goes through Dispatcher.Invoke. On completion the flagged lists are
        /// cleared before reloading, because the Load methods append, and then the progress
        /// controls are hidden.
        /// </summary>
        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.Dispatcher.Invoke(new System.Action(() =>
            {
                progressText.Text = e.Text;
            }));

            if (e.IsComplete)
            {
                if (_reloadLocal)
                {
                    this.Dispatcher.Invoke(new System.Action(() => localList.Items.Clear()));
                    this.Dispatcher.Invoke(new System.Action(() => LoadLocalMaps()));
                }

                if (_reloadRemote)
                {
                    this.Dispatcher.Invoke(new System.Action(() => remoteList.Items.Clear()));
                    this.Dispatcher.Invoke(new System.Action(() => LoadRemoteMaps()));
                }
                                
				this.Dispatcher.Invoke(new Action(() => progressBar.Visibility = Visibility.Hidden));
				this.Dispatcher.Invoke(new Action(() => progressText.Visibility = Visibility.Hidden));
            }
            else
            {
                // Maximum is assigned before Value so the range already covers the new position;
                // for example, MaximumValue 10 and CurrentValue 4 show the bar 40% full.
                this.Dispatcher.Invoke(new System.Action(() => progressBar.Maximum = e.MaximumValue));
                this.Dispatcher.Invoke(new System.Action(() => progressBar.Value = e.CurrentValue));
            }
        }

        private void UnSubscribeEvents()
        {
            // Removes the same three method groups SubscribeEvents added, so the removed delegates
            // match the added ones.
            App.DeviceMgr.DeviceConnected    -= OnDeviceConnected;
            App.DeviceMgr.DeviceDisconnected -= OnDeviceDisconnected;
            _fileUtilities.ProgressChanged   -= OnProgressChanged;
        }
    }
}
