/*
 * Main window that hosts a navigation frame and a device status label. Connect and disconnect
 * events from App.DeviceMgr update the label through the dispatcher; they are subscribed in the
 * constructor and removed on Unloaded. A window-level preview handler picks up the MenuItemClick
 * and ReturnToMenu commands raised by any page and turns each menu item into a page. Some pages
 * are loaded by XAML URI; others are built here with freshly created controllers and file
 * utilities and navigated to as objects.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Velviza.FRS.Datalink;
using Velviza.FRS.Datalink.Base.Logic;


namespace Velviza.Frs.Datalink
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            SubscribeEvents();
            //Sets the command handler, which translates commands into pages.
            AddHandler(CommandManager.PreviewExecutedEvent, new ExecutedRoutedEventHandler(OnCommandExecuted));
        }

        void SubscribeEvents()
        {
            App.DeviceMgr.DeviceConnected += DeviceMgrDeviceConnected;
            App.DeviceMgr.DeviceDisconnected += DeviceMgrDeviceDisconnected;
        }

        void UnsubscribeEvents()
        {
            App.DeviceMgr.DeviceConnected -= DeviceMgrDeviceConnected;
            App.DeviceMgr.DeviceDisconnected -= DeviceMgrDeviceDisconnected;
        }

        void DeviceMgrDeviceConnected(object sender, EventArgs e)
        {
            // Dispatcher.Invoke runs the update synchronously on the window's UI thread, whichever
            // thread raises the event.
            Dispatcher.Invoke(new Action(() => UpdateStatusText("Connected")));
        }

        void DeviceMgrDeviceDisconnected(object sender, EventArgs e)
        {
            Dispatcher.Invoke(new Action(() => UpdateStatusText("Disconnected")));
        }

        void UpdateStatusText(string text)
        {
            DeviceStatusLabel.Text = text;
        }

        void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            pageFrame.Source = new Uri("MenuPage.xaml", UriKind.Relative);
            // The events only change the label when they fire; this sets the starting state for a
            // device that is already present.
            if (App.DeviceMgr.DevicePresent)
            {
                UpdateStatusText("Connected");
            }
        }

        void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            // Detaching stops App.DeviceMgr from calling into this window after it unloads.
            UnsubscribeEvents();
        }

        /// <summary>
        /// Runs in the preview phase for commands executed anywhere in the window. It never sets
        /// e.Handled, so each command still goes on to its own bindings afterwards.
        /// </summary>
        void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Command == FRS.Datalink.Commands.MenuItemClick)
            {
                //Figure out which item.
                var menuItem = e.Parameter as DatalinkMenuItem?;
                // A parameter that is missing or is not a DatalinkMenuItem gives null through the
                // as-cast, and the click is ignored.
                if (menuItem == null) return;

                // A value without a case matches nothing, and the current page stays shown.
                switch (menuItem.Value)
                {
                    case DatalinkMenuItem.AppsManager:
                        // Pages created as objects get new controllers on every click, so none
                        // carry state from an earlier visit.
                        var controller = new AppsManagerController(App.DeviceMgr);
                        var view = new AppsManager(controller, new FileUtilities(App.DeviceMgr));
                        pageFrame.Navigate(view);
                        break;
                    case DatalinkMenuItem.CopyCabs:
                        // The frame creates URI pages through their parameterless constructors;
                        // RetrieveBackupLogs, for one, builds its own FileUtilities there.
                        pageFrame.Source = new Uri("CopyCabsPage.xaml", UriKind.Relative);
                        break;
                    case DatalinkMenuItem.MapExplorer:
                        pageFrame.Source = new Uri("MapExplorer.xaml", UriKind.Relative);
                        break;
                    case DatalinkMenuItem.CreateMap:
                        pageFrame.Source = new Uri("ImportCreateMaps.xaml", UriKind.Relative);
                        break;
                    case DatalinkMenuItem.SaveMapData:
                        var exportController = new MapDataExportController(App.Preferences, new FileUtilities(App.DeviceMgr));

                        var exportPage = new ExportPage(exportController);
                        pageFrame.Navigate(exportPage);
                        break;
                    case DatalinkMenuItem.RetrieveBackupLogs:
                        pageFrame.Source = new Uri("RetrieveBackupLogs.xaml", UriKind.Relative);
                        break;
                    case DatalinkMenuItem.BackupMapsToFolder:
                        pageFrame.Source = new Uri("BackupMapsToFolder.xaml", UriKind.Relative);
                        break;
                    case DatalinkMenuItem.RestoreMapsFromFolder:
                        pageFrame.Source = new Uri("RestoreMapsFromFolder.xaml", UriKind.Relative);
                        break;
                    case DatalinkMenuItem.SaveTraits:
                        // Export and create each build a separate FileUtilities and
                        // SystemDatabaseMarshaler chain; they differ only in the controller and
                        // page types.
                        var exportFileUtilities = new FileUtilities(App.DeviceMgr);
                        var exportMarshaler = new SystemDatabaseMarshaler(exportFileUtilities);
                        var traitControllerExport = new TraitExportController(exportMarshaler, App.Preferences);
                        var exportPageTraits = new ExportTraitsPage(traitControllerExport);
                        pageFrame.Navigate(exportPageTraits);
                        break;
                    case DatalinkMenuItem.CreateTraits:
                        var createFileUtilities = new FileUtilities(App.DeviceMgr);
                        var createMarshaler = new SystemDatabaseMarshaler(createFileUtilities);
                        var traitControllerCreate = new TraitImportController(createMarshaler, App.Preferences);
                        var createPageTraits = new ImportTraitsPage(traitControllerCreate);
                        pageFrame.Navigate(createPageTraits);
                        break;
                    case DatalinkMenuItem.DeleteDataFromMaps:
                        pageFrame.Source = new Uri("DeleteDataFromMaps.xaml", UriKind.Relative);
                        break;
                }
            }
            else if (e.Command == FRS.Datalink.Commands.ReturnToMenu)
            {
                // Navigating by URI loads a new menu page instead of going back to an earlier one.
                pageFrame.Source = new Uri("MenuPage.xaml", UriKind.Relative);
            }
        }

        void ButtonAboutClick(object sender, RoutedEventArgs e)
        {
            // Setting Owner to this window lets CenterOwner place the dialog over it, and
            // ShowDialog blocks until the dialog closes.
            var aboutWindow = new About
                                  {
                                      WindowStartupLocation = WindowStartupLocation.CenterOwner,
                                      Owner = this
                                  };
            
            aboutWindow.ShowDialog();
        }
    }
}
