/*
 * Lists the map files from the preferred map directory and runs DeleteMapData.RemoveDataFromMap on
 * each selected one while a progress bar counts through them. The constructor loads the list once.
 * Folder or extension errors are logged and leave the list empty. The Delete Data command is
 * enabled only while at least one file is selected.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Velviza.FRS.Datalink.Base;
using Velviza.FRS.Datalink.Base.Exceptions;
using Velviza.FRS.Datalink.Base.Logic;
using Velviza.FRS.Datalink.Base.Types;
using Velviza.FRS.Logger;

namespace Velviza.FRS.Datalink
{
    /// <summary>
    /// Interaction logic for DeleteDataFromMaps.xaml
    /// </summary>
    public partial class DeleteDataFromMaps : Page
    {
        private readonly Preferences _preferences;
        private readonly FileUtilities _fileUtilities;
        private List<DataFileInfo> _localFileList;
        private readonly DeleteMapData _logic;

        public DeleteDataFromMaps()
        {
            InitializeComponent();
            _preferences = Preferences.Instance;
            _fileUtilities = new FileUtilities();
            _logic = new DeleteMapData();
            LoadList();
        }

        private void LoadList()
        {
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

            // If loading failed, _localFileList is still null and the page shows an empty list.
            if (_localFileList == null)
            {
                return;
            }

            foreach (DataFileInfo file in _localFileList)
            {
                // The DataFileInfo is kept in Tag so the delete handler can pass it to
                // RemoveDataFromMap.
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

        private void CommandBinding_CanExecute_DeleteData(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            //ios enabled.
            bool iosValid = false;

            if (localList.SelectedItems.Count > 0)
            {
                iosValid = true;
            }

            if (iosValid)
            {
                // CanExecute keeps its default of false when nothing is selected.
                e.CanExecute = true;
            }
        }

        private void CommandBinding_DeleteDataClicked(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // The progress controls are made visible only when a delete starts.
            progressText.Visibility = Visibility.Visible;
            progressBar.Visibility = Visibility.Visible;
            progressText.Text = "Deleting data from maps....";

            // The bar runs from 0 to the number of selected files; with three files selected,
            // Maximum is 3 and Value becomes 1, 2 and 3 as each file is handled.
            int count = localList.SelectedItems.Count;
            progressBar.Maximum = count;
            progressBar.Value = 0;

            int i = 1;
            foreach (ListBoxItem item in localList.SelectedItems)
            {
                var file = (DataFileInfo)item.Tag;

                // Each call runs on the UI thread, one file after another, and the list is not
                // reloaded afterwards.
                _logic.RemoveDataFromMap(file);

                this.progressBar.Value = i++;
            }
            this.progressText.Text = "Complete";
        }
    }
}
