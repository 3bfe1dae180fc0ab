/*
 * Drives a page for exporting map data through a MapDataExportController passed in by the caller.
 * The constructor subscribes to the controller's progress event, shows its export path and fills
 * the map list. Selecting a map then pulls that map's identifiers and include-previously-exported
 * flag from the controller. The CanExecute handlers enable the Export and Stop buttons based on
 * the folder text and the controller's IsExporting state, and progress callbacks update or hide
 * the bar, text and stop button. Unloading disposes the controller and sets the field to null,
 * after which both CanExecute handlers report false.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Velviza.FRS.Datalink.Base.Logic;
using System.Windows.Threading;
using System.Windows.Media;

namespace Velviza.FRS.Datalink
{
	/// <summary>
	/// Interaction logic for ExportPage.xaml
	/// </summary>
	public partial class ExportPage : Page
	{
        /// <summary>
        /// Supplied by the constructor and disposed by this page on unload, after which it is null;
        /// the CanExecute handlers check for that.
        /// </summary>
        private MapDataExportController _exportController;

        #region Constructor
        
        public ExportPage(MapDataExportController exportController)
		{
			this.InitializeComponent();
            _exportController = exportController;
            _exportController.ProgressChanged += OnExportProgressChanged;
            outputFolder.Text = _exportController.ExportPath;

            // LoadMapsList runs last because selecting the first map reaches
            // OnMapSelectionChanged, which needs the controller field already assigned.
            LoadMapsList();
		}

        /// <summary>
        /// Each UI change is marshalled through Dispatcher.Invoke, so the handler works whichever
        /// thread raises the event; Invoke blocks until the UI thread has applied the change.
        /// </summary>
        private void OnExportProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.Dispatcher.Invoke(new System.Action(() =>
            {
                progressText.Text   = e.Text;
            }));

            // On completion the stop button, bar and text are hidden. Otherwise Maximum is set
            // before Value so the range already covers the new position; for example, MaximumValue
            // 200 and CurrentValue 50 show the bar a quarter full.
            if (e.IsComplete)
            {
                this.Dispatcher.Invoke(new System.Action(() => stopExport.Visibility    = Visibility.Hidden));
                this.Dispatcher.Invoke(new System.Action(() => progressBar.Visibility   = Visibility.Hidden));
                this.Dispatcher.Invoke(new System.Action(() => progressText.Visibility  = Visibility.Hidden));
            }
            else
            {
                this.Dispatcher.Invoke(new System.Action(() => progressBar.Maximum      = e.MaximumValue));
                this.Dispatcher.Invoke(new System.Action(() => progressBar.Value        = e.CurrentValue));
            }
        }

        private void LoadMapsList()
        {
            // With an empty Maps collection nothing is selected, so this page never sets the
            // controller's SelectedMapIndex.
            mapsList.ItemsSource = _exportController.Maps;

            if (mapsList.Items.Count > 0)
            {
                mapsList.SelectedIndex = 0;
            }
        }

        #endregion

		#region Command Binding Events.

		private void CloseButtonCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
        }

        /// <summary>
        /// The checks run in order and the first one that fails disables Export: empty folder text,
        /// text holding any character from Path.GetInvalidPathChars (such as '&lt;'), a controller
        /// already cleared on unload, or an export already running.
        /// </summary>
        private void ExportCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(outputFolder.Text))
            {
                e.CanExecute = false;
                return;
            }

            if (outputFolder.Text.IndexOfAny(Path.GetInvalidPathChars()) != -1)
            {
                e.CanExecute = false;
                return;
            }

            if (_exportController == null || _exportController.IsExporting)
            {
                e.CanExecute = false;
                return;
            }

            e.CanExecute = true;
        }

        private void OnExportButtonClicked(object sender, ExecutedRoutedEventArgs e)
        {
            progressBar.Visibility  = Visibility.Visible;
            progressText.Visibility = Visibility.Visible;
            stopExport.Visibility   = Visibility.Visible;
            // Only the text box value is passed, and it can differ from the controller's
            // ExportPath when the folder was typed rather than chosen with Browse.
            _exportController.StartExporting(outputFolder.Text);
        }

        private void OnBrowseClick(object sender, RoutedEventArgs e)
        {
            // The Windows Forms dialog is disposed by the using block. A cancelled dialog or an
            // empty SelectedPath leaves both the text box and ExportPath unchanged.
            using (System.Windows.Forms.FolderBrowserDialog browser = new System.Windows.Forms.FolderBrowserDialog())
            {
                System.Windows.Forms.DialogResult resp = browser.ShowDialog();
                if (resp == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(browser.SelectedPath))
                {
                    outputFolder.Text = browser.SelectedPath;
                    _exportController.ExportPath = outputFolder.Text;
                }
            }
        }
        
        /// <summary>
        /// The page disposes the controller it was given; a second unload finds null and does
        /// nothing.
        /// </summary>
        private void OnPageUnloaded(object sender, RoutedEventArgs e)
        {
            if (_exportController != null)
            {
                _exportController.Dispose();
                _exportController = null;
            }
        }

        private void OnMapSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A change that only removes items carries no added item, so it returns before
            // indexing into AddedItems.
            if (e.AddedItems.Count == 0)
            {
                return;
            }

            // The index is written before Identifiers and IncludePreviouslyExportedData are read
            // back, so the page shows whatever the controller reports after the change.
            _exportController.SelectedMapIndex             = mapsList.Items.IndexOf(e.AddedItems[0]);
            identifiersList.ItemsSource                    = _exportController.Identifiers;
            includePreviouslyExportedData.IsChecked        = _exportController.IncludePreviouslyExportedData;
        }

        private void OnIncludePreviouslyExportedDataChecked(object sender, RoutedEventArgs e)
        {
            _exportController.IncludePreviouslyExportedData = true;
        }
        
        private void OnIncludePreviouslyExportedDataUnhecked(object sender, RoutedEventArgs e)
        {
            _exportController.IncludePreviouslyExportedData = false;
        }
        
        private void StopExportCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (_exportController != null)
            {
                e.CanExecute = _exportController.IsExporting;
                return;
            }
            
            e.CanExecute = false;
        }

        private void StopExportExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (_exportController.IsExporting)
            {
                // The progress controls are hidden right after StopExporting returns, without
                // waiting for a completion event.
                progressText.Text = "Stopping Export...";

                _exportController.StopExporting();

                progressBar.Visibility      = Visibility.Hidden;
                progressText.Visibility     = Visibility.Hidden;
                stopExport.Visibility       = Visibility.Hidden;
            }
        }
        
        private void OnMoveIdentifierUpClick(object sender, RoutedEventArgs e)
        {
            // SelectedIndex is -1 when no identifier is selected and is passed through unchanged.
            // ItemsSource is reassigned afterwards so the list shows the controller's new order.
            _exportController.MoveIdentifierUp(identifiersList.SelectedIndex);
            identifiersList.ItemsSource = _exportController.Identifiers;
        }

        private void OnMoveIdentifierDownClick(object sender, RoutedEventArgs e)
        {
            _exportController.MoveIdentifierDown(identifiersList.SelectedIndex);
            identifiersList.ItemsSource = _exportController.Identifiers;
        }
      
        #endregion

        /// <summary>
        /// Makes a click on a checkbox inside a map row also select that row: OriginalSource is
        /// walked up to its ListViewItem container, and that container's index is selected.
        /// </summary>
        private void CheckBoxClick(object sender, RoutedEventArgs e)
        {
            var item = (GetAncestorByType(e.OriginalSource as DependencyObject, typeof(ListViewItem)) as ListViewItem);
            if (item != null)
            {
                mapsList.SelectedIndex = mapsList.ItemContainerGenerator.IndexFromContainer(item);
            }
        }

        /// <summary>
        /// Walks the visual tree upward, starting with element itself, and returns the first node
        /// whose runtime type equals type exactly, so a subclass does not match. It returns null
        /// for a null element or once GetParent runs past the root.
        /// </summary>
        public static DependencyObject GetAncestorByType(DependencyObject element, Type type)
        {
            // Check if the passed in element is null
            if (element == null)
            {
                return null;
            }

            // Check if the element is of the requested type
            if (element.GetType() == type)
            {
                return element;
            }

            // Get the elements parent.
            // Pass it into this function recursively to try and find a match.
            return GetAncestorByType(VisualTreeHelper.GetParent(element), type);
        }
    }
}
