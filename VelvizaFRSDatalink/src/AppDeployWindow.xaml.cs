/*
 * Shows progress for an installation run by an AppDeployController. The constructor hooks the
 * controller's progress and prompt events, binds its install list and starts the install at once.
 * Event handlers pass their updates to the UI thread through the dispatcher. Both the Close button
 * and the window's closing event refuse to close while the controller reports that it is
 * installing.
 */
using System.ComponentModel;
using System.Windows;
using Velviza.FRS.Datalink.Base.Logic;
using ProgressChangedEventArgs = Velviza.FRS.Datalink.Base.Logic.ProgressChangedEventArgs;


namespace Velviza.FRS.Datalink
{
    /// <summary>
    /// Interaction logic for AppDeployWindow.xaml
    /// </summary>
    public partial class AppDeployWindow : Window
    {
        readonly AppDeployController _appDeployController;

        public AppDeployWindow(AppDeployController appDeployController)
        {
            if (appDeployController == null)
            {
                throw new System.ArgumentNullException("appDeployController", "The application deployment controller cannot be null.");
            }

            InitializeComponent();
            this._appDeployController = appDeployController;
            // Handlers are attached before StartInstall is called so that progress or prompts
            // raised as soon as the install begins still reach the window.
            _appDeployController.ProgressChanged += OnProgressChanged;
            _appDeployController.UserPrompt += OnUserPrompt;
            installList.ItemsSource = _appDeployController.InstallList;
            _appDeployController.StartInstall();
        }

        private void OnUserPrompt(object sender, UserPromptEventArgs args)
        {
            // Dispatcher.Invoke is synchronous and the info window is modal, so the code raising
            // the prompt waits until the user closes the info window.
            Dispatcher.Invoke(() => ShowInfoWindow(args.WindowTitle, args.Message));
        }

        private void ShowInfoWindow(string title, string message)
        {
            var infoWindow = new InstallInfoWindow(message)
                                 {
                                     InfoWindowTitle = title,
                                     Owner = this
                                 };

            infoWindow.ShowDialog();
        }

        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Each property is set in its own Invoke call, and each call blocks until the UI
            // thread has run it; once IsComplete is true the progress bar and warning text are
            // hidden while the status text stays visible.
            Dispatcher.Invoke(() => { installStatusText.Text = e.Text; });
            Dispatcher.Invoke(() => { installProgress.Maximum = e.MaximumValue; });
            Dispatcher.Invoke(() => { installProgress.Value = e.CurrentValue; });
            Dispatcher.Invoke(() => { installProgress.Visibility = (e.IsComplete) ? Visibility.Hidden: Visibility.Visible; });
            Dispatcher.Invoke(() => { txtWarningMessage.Visibility = (e.IsComplete) ? Visibility.Hidden : Visibility.Visible; });
            
        }

        private void OnCloseButtonClick(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_appDeployController != null && _appDeployController.IsInstalling)
            {
                MessageBox.Show("Please wait for the installation to complete.");
                return;
            }

            this.Close();
        }

        private void OnWindowClosing(object sender, CancelEventArgs e)
        {
            if (_appDeployController != null && _appDeployController.IsInstalling)
            {
                MessageBox.Show("Please wait for the installation to complete.");
                // Cancelling the event keeps the window open, which also covers the title-bar
                // close and any other close path that does not go through the Close button
                // handler.
                e.Cancel = true;
            }
        }
    }
}
