/*
 * Shows, for the handheld attached through DeviceMgr, whether the "Note Taking" and "Field Layout"
 * applications can be installed or updated, and whether each one still needs activation.
 * AppsManagerController supplies deployability, available versions and the handheld's install
 * state. It also raises RefreshList, which the page moves onto its UI thread to rebuild both
 * panels. Device connect and disconnect events reset the shared SystemData instance and the local
 * copy of the handheld's system data file kept by ActivationController; ShowActivateButton reads
 * these activation codes. Before any install or activation, CheckForSecureDevice makes sure a
 * JsRapiEx helper exists and may walk the user through installing its CAB, and the deploy and
 * activate dialogs then receive that helper.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Media;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Xml.Serialization;
using Velviza.Activation;
using Velviza.Frs.Database.Data;
using Velviza.FRS.Datalink.Base.JsRapiExtension;
using Velviza.FRS.Datalink.Base.JsRapiExtension.Exceptions;
using Velviza.FRS.Datalink.Base.Logic;
using Velviza.FRS.Logger;
using Velviza.Frs.Database;
using static Velviza.Frs.Datalink.App;
using Velviza.FRS.Datalink.Base.Deploy;
using Velviza.FRS.Datalink.Base.Resources;
using Velviza.FRS.Datalink.Base.Exceptions;

namespace Velviza.FRS.Datalink
{
    /// <summary>
    /// Interaction logic for AppsManager.xaml
    /// </summary>
    public partial class AppsManager : Page
    {
        #region Private Variables

        /// <summary>
        /// Desktop paths are appended to the executing assembly's directory by plain string
        /// concatenation, so they must keep their leading backslash: directory "C:\App" gives
        /// "C:\App\Deploy\JsRapiEx.dll".
        /// </summary>
        private const string DesktopJsRapiEx = "\\Deploy\\JsRapiEx.dll";
        private const string DesktopJsRapiExCab = "\\Deploy\\JsRapiEx.CAb";
        /// <summary>
        /// Paths on the handheld side, passed unchanged to JsRapiEx for the DLL and for the CAB
        /// deploy.
        /// </summary>
        private const string RemoteJsRapiExPath = "\\Program Files\\JsRapiEx\\JsRapiEx.dll";
        private const string RemoteJsRapiExCabPath = "\\My Documents\\JsRapiEx.CAB";

        private readonly AppsManagerController _appsManagerController;
        private readonly FileUtilities _fileUtilities;
        private readonly ActivationController _activationController;
        /// <summary>
        /// Replaced on every RefreshList while the device is deployable; stays null when
        /// construction fails, which CheckForSecureDevice tests for.
        /// </summary>
        private JsRapiEx _jsRapiEx;
        /// <summary>
        /// Held only while an activation dialog is open, so RefreshList can close it when the
        /// device stops being deployable.
        /// </summary>
        private Activate _activationWindow;

        #endregion

        #region Constructor

        /// <summary>
        /// Order matters here: the activation controller and the copied system data file must exist
        /// before ShowActivateButton validates codes, and the install state must be refreshed
        /// before RefreshList reads it.
        /// </summary>
        public AppsManager(AppsManagerController appsManagerController, FileUtilities fileUtilities)
        {
            InitializeComponent();

            this._appsManagerController = appsManagerController;
            // The controller may raise this off the UI thread; OnRefreshList marshals it.
            this._appsManagerController.RefreshList += this.OnRefreshList;

            this.SubscribeEvents();

            this._fileUtilities = fileUtilities;

            this._activationController = new ActivationController(this._fileUtilities);

            //get system data file from handheld to deserialize activation codes
            this._activationController.CopyRemoteSystemDataFile();

            this._appsManagerController.RefreshHandheldInstallState();

            this.RefreshList();

            this.ShowActivateButton();
        }

        /// <summary>
        /// Builds the helper against the current DeviceMgr.Rapi connection. On any of the caught
        /// exceptions _jsRapiEx keeps its previous value (null after RefreshList clears it). Other
        /// exception types propagate to the caller.
        /// </summary>
        private void CreateJsRapiEx()
        {
            string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string localJsRapiExPath = string.Format("{0}{1}", dir, DesktopJsRapiEx);

            try
            {
                this._jsRapiEx = new JsRapiEx(DeviceMgr.Rapi, localJsRapiExPath, RemoteJsRapiExPath);
            }
            catch (ArgumentNullException argNullException)
            {
                ErrorLogger.WriteErrorToLog("Arguments not valid.", argNullException.Message, argNullException.StackTrace);
                MessageBox.Show(string.Format("{0}", argNullException.Message),ResourceFetcher.GetResourceString("FRSSuiteManager"));
            }
            catch (JsRapiExDesktopFileNotFoundException jsRapiExDesktopFileNotFoundException)
            {
                ErrorLogger.WriteErrorToLog("File not found.", jsRapiExDesktopFileNotFoundException.Message, jsRapiExDesktopFileNotFoundException.StackTrace);
                MessageBox.Show(string.Format("{0}", jsRapiExDesktopFileNotFoundException.Message), ResourceFetcher.GetResourceString("FRSSuiteManager"));
            }
            catch (JsRapiExCreateRemoteFileException jsRapiExCreateRemoteFileException)
            {
                ErrorLogger.WriteErrorToLog("Path not valid.", jsRapiExCreateRemoteFileException.Message, jsRapiExCreateRemoteFileException.StackTrace);
                MessageBox.Show(string.Format("{0}", jsRapiExCreateRemoteFileException.Message), ResourceFetcher.GetResourceString("FRSSuiteManager"));
            }
            catch (JsRapiExConnectionException rapiConException)
            {
                // A missing connection is only logged, with no message box, so the user sees no
                // dialog when the device is simply absent.
                ErrorLogger.WriteErrorToLog("No rapi connection.", rapiConException.Message, rapiConException.StackTrace);
            }
            catch (JsRapiExFileNotFoundException jsRapiExFileNotFoundException)
            {
                ErrorLogger.WriteErrorToLog("Unable to access JsRapiEx.dll file.", jsRapiExFileNotFoundException.Message, jsRapiExFileNotFoundException.StackTrace);
                MessageBox.Show(string.Format("{0}", jsRapiExFileNotFoundException.Message), ResourceFetcher.GetResourceString("FRSSuiteManager"));
            }    
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Each delegate list invokes in subscription order, so the controller's connect and
        /// disconnect handlers run before this page's own handlers.
        /// </summary>
        private void SubscribeEvents()
        {
            DeviceMgr.DeviceConnected += _appsManagerController.OnDeviceConnect;
            DeviceMgr.DeviceDisconnected += _appsManagerController.OnDeviceDisconnect;
            DeviceMgr.DeviceConnected += OnDeviceConnected;
            DeviceMgr.DeviceDisconnected += OnDeviceDisconnected;
        }

        /// <summary>
        /// Removes the same four handlers that SubscribeEvents added, so the static DeviceMgr
        /// events stop calling into this page once it unloads.
        /// </summary>
        private void UnSubscribeEvents()
        {
            DeviceMgr.DeviceConnected -= _appsManagerController.OnDeviceConnect;
            DeviceMgr.DeviceDisconnected -= _appsManagerController.OnDeviceDisconnect;
            DeviceMgr.DeviceDisconnected -= this.OnDeviceDisconnected;
            DeviceMgr.DeviceConnected -= this.OnDeviceConnected;
        }

        /// <summary>
        /// Leaving the page drops the cached system data and its local file, so a later page starts
        /// from a fresh copy taken in its constructor.
        /// </summary>
        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            this.UnSubscribeEvents();
            SystemData.DisposeInstance();
            this._activationController.DeleteLocalSystemDataFile();
        }

        /// <summary>
        /// The cached data and file belonged to the device that was removed, so both are discarded.
        /// </summary>
        private void OnDeviceDisconnected(object sender, EventArgs e)
        {
            SystemData.DisposeInstance();
            this._activationController.DeleteLocalSystemDataFile();
        }

        /// <summary>
        /// The old instance is disposed before the new device's file is copied; the button update
        /// is invoked through the dispatcher because it touches controls.
        /// </summary>
        private void OnDeviceConnected(object sender, EventArgs e)
        {
            SystemData.DisposeInstance();
            this._activationController.CopyRemoteSystemDataFile();
            Dispatcher.Invoke(new Action(this.ShowActivateButton));
        }

        /// <summary>
        /// Rebuilds both application panels from the controller. When CanDeploy is false, both
        /// panels are hidden, the cradle prompt is shown and any open activation dialog is closed.
        /// </summary>
        private void RefreshList()
        {
            if (this._appsManagerController.CanDeploy)
            {
                this.deviceCradleLabel.Visibility = Visibility.Hidden;

                // A null result means the application is not offered, and its whole panel is
                // hidden.
                var info = this._appsManagerController.GetDeployableApplicationInfo("Note Taking");

                if (info != null)
                {
                    if (appFrsMobile.Visibility == Visibility.Hidden)
                    {
                        appFrsMobile.Visibility = Visibility.Visible;
                    }

                    this.frsMobileAvilableVersion.Content = info.Version;

                    // Three outcomes per application: installed and older than the offered version
                    // shows "Update"; installed and current hides the button; not installed shows
                    // "Install".
                    if (this._appsManagerController.HandheldInstallState.IsAppInstalled("Note Taking"))
                    {
                        this.frsMobileInstalledVersion.Content =
                            this._appsManagerController.HandheldInstallState.GetAppVersion("Note Taking");

                        if (this._appsManagerController.HandheldInstallState.IsInstalledAppOlder("Note Taking", info.Version))
                        {
                            this.frsMobileInfoLabel.Content = "Update Available!";
                            this.frsMobileDeployButton.Content = "Update";
                            this.frsMobileDeployButton.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            this.frsMobileInfoLabel.Content = string.Empty;
                            this.frsMobileDeployButton.Visibility = Visibility.Hidden;
                        }
                    }
                    else
                    {
                        this.frsMobileInstalledVersion.Content = "Not Installed";
                        this.frsMobileDeployButton.Content = "Install";
                        this.frsMobileDeployButton.Visibility = Visibility.Visible;
                        this.frsMobileInfoLabel.Content = string.Empty;
                    }
                }
                else
                {
                    this.appFrsMobile.Visibility = Visibility.Hidden;
                }

                info = this._appsManagerController.GetDeployableApplicationInfo("Field Layout");

                if (info != null)
                {
                    if (appFrsFieldLayout.Visibility == Visibility.Hidden)
                    {
                        appFrsFieldLayout.Visibility = Visibility.Visible;
                    }
                    
                    this.fieldLayoutAvailableVersion.Content = info.Version;

                    if (this._appsManagerController.HandheldInstallState.IsAppInstalled("Field Layout"))
                    {
                        this.fieldLayoutInstalledVersion.Content =
                            this._appsManagerController.HandheldInstallState.GetAppVersion("Field Layout");

                        if (this._appsManagerController.HandheldInstallState.IsInstalledAppOlder("Field Layout", info.Version))
                        {
                            this.fieldLayoutInfoLabel.Content = "Update Available!";
                            this.fieldLayoutDeployButton.Content = "Update";
                            this.fieldLayoutDeployButton.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            this.fieldLayoutInfoLabel.Content = string.Empty;
                            this.fieldLayoutDeployButton.Visibility = Visibility.Hidden;
                        }
                    }
                    else
                    {
                        this.fieldLayoutInstalledVersion.Content = "Not Installed";
                        this.fieldLayoutDeployButton.Content = "Install";
                        this.fieldLayoutDeployButton.Visibility = Visibility.Visible;
                        this.fieldLayoutInfoLabel.Content = string.Empty;
                    }
                }
                else
                {
                    this.appFrsFieldLayout.Visibility = Visibility.Hidden;
                }

                this.ShowActivateButton();

                // The previous helper is dropped and a new one is built, so it is bound to the
                // connection that exists at this refresh.
                if (this._jsRapiEx != null)
                {
                    this._jsRapiEx = null;
                }

                this.CreateJsRapiEx();
            }
            else
            {
                this.appFrsFieldLayout.Visibility = Visibility.Hidden;
                this.appFrsMobile.Visibility = Visibility.Hidden;
                this.deviceCradleLabel.Visibility = Visibility.Visible;

                if (this._activationWindow != null)
                {
                    this._activationWindow.Close();
                    this._activationWindow = null;
                }
            }
        }

        /// <summary>
        /// Dispatcher.Invoke runs RefreshList synchronously on the page's thread, since WPF
        /// controls may only be changed by the thread that owns them.
        /// </summary>
        private void OnRefreshList(object sender, EventArgs e)
        {
            Dispatcher.Invoke(new Action(this.RefreshList));
        }

        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Deployment only proceeds when CheckForSecureDevice returns true; the two JsRapiEx file
        /// exceptions from either step are shown as plain messages.
        /// </summary>
        private void OnDeployFieldLayoutClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.CheckForSecureDevice("install"))
                {
                    this.DeployApplication("Field Layout");
                }
            }
            catch (JsRapiExFileNotFoundException jsRapiExFileNotFoundException)
            {
                MessageBox.Show(jsRapiExFileNotFoundException.Message);
            }
            catch (JsRapiExCreateRemoteFileException jsRapiExCreateRemoteFileException)
            {
                MessageBox.Show(jsRapiExCreateRemoteFileException.Message);
            }
        }

        private void OnDeployNoteTaking(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.CheckForSecureDevice("install"))
                {
                    this.DeployApplication("Note Taking");
                }
            }
            catch (JsRapiExFileNotFoundException jsRapiExFileNotFoundException)
            {
                MessageBox.Show(jsRapiExFileNotFoundException.Message);
            }
            catch (JsRapiExCreateRemoteFileException jsRapiExCreateRemoteFileException)
            {
                MessageBox.Show(jsRapiExCreateRemoteFileException.Message);
            }
        }

        /// <summary>
        /// Returns false when no helper can be created. If the device reports UnSecureDevice, it
        /// returns true. Otherwise it calls DeployJsRapiExCab, and a false result returns true. A
        /// true result opens the manual install dialog, records its outcome and deploys again. A
        /// second false returns that dialog outcome. A second true returns false, after a retry
        /// notice when the dialog outcome was true.
        /// </summary>
        private bool CheckForSecureDevice(string action)
        {
            bool success = true;

            if (this._jsRapiEx == null)
            {
                this.CreateJsRapiEx();
                // CreateJsRapiEx reports its own errors, so a null here just stops the action
                // silently.
                if (this._jsRapiEx == null)
                {
                    return false;
                }
            }

            //Check if device is unsecured and attempting deploy or activation
            if (!this._jsRapiEx.UnSecureDevice)
            {
                string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string localJsRapiExCabPath = string.Format("{0}{1}", dir, DesktopJsRapiExCab);

                bool cabInstalled = this._jsRapiEx.DeployJsRapiExCab(localJsRapiExCabPath, RemoteJsRapiExCabPath, false);

                if (cabInstalled)
                {
                    var manualInstallWindow = new JsRapiExManualInstallWindow
                    {
                        Owner = Window.GetWindow(this)
                    };
                    // ShowDialog returns a nullable bool and .Value reads it directly.
                    success = manualInstallWindow.ShowDialog().Value;

                    cabInstalled = this._jsRapiEx.DeployJsRapiExCab(localJsRapiExCabPath, RemoteJsRapiExCabPath, false);

                    //if user declined manual installation or declined unsigned cab install then return
                    if (cabInstalled)
                    {
                        if (success)
                        {
                            StringBuilder infoMessage = new StringBuilder();

                            // The action string only picks the retry wording; any value other than
                            // "install" or "activate" leaves the message empty.
                            if (action == "install")
                            {
                                infoMessage.AppendLine(
                                    "Suite Manager is unable to complete the installation. Please try installing again and follow the instructions provided to allow Suite Manager to install the application.");
                            }
                            else if (action == "activate")
                            {
                                infoMessage.AppendLine(
                                    "Suite Manager is unable to complete the activation. Please try activating again and follow the instructions provided to allow Suite Manager to activate the application.");
                            }

                            var installHelpMessage = new InstallInfoWindow(infoMessage.ToString())
                            {
                                InfoWindowTitle = "Please try again",
                                Owner = Window.GetWindow(this)
                            };
                            installHelpMessage.ShowDialog();

                            success = false;
                            return success;
                        }
                        else
                        {
                            return success;
                        }
                    }
                    else
                    {
                        return success;
                    }
                }
                else
                {
                    return success;
                }
            }
            else
            {
                return success;
            }
        }

        /// <summary>
        /// Looks up the application, and a MissingPrerequisiteException or a null result ends with
        /// a message. Otherwise it runs the modal deploy window with the current helper, then
        /// refreshes the install state before the list so the list shows the new versions.
        /// </summary>
        private void DeployApplication(string applicationName)
        {
            DeployableApplication selectedApplication = null;

            try
            {
                selectedApplication = this._appsManagerController.GetDeployableApplication(applicationName);
            }
            catch (MissingPrerequisiteException missingPrerequisiteException)
            {
                MessageBox.Show(missingPrerequisiteException.Message);
                return;
            }
            
            if (selectedApplication == null)
            {
                MessageBox.Show("Couldn't find the application.");
                return;
            }
            
            var deployController = new AppDeployController(selectedApplication, this._jsRapiEx);
            var deployWindow = new AppDeployWindow(deployController)
            {
                Owner = Window.GetWindow(this)
            };
            deployWindow.ShowDialog();

            this._appsManagerController.RefreshHandheldInstallState();

            this.RefreshList();
            // RefreshList updates the activate buttons only when CanDeploy is true, so this call
            // updates them in either case.
            this.ShowActivateButton();
        }

        /// <summary>
        /// An activate button is visible only when its application is installed and its stored code
        /// fails validation. For example, Note Taking installed with a code that does not validate
        /// shows the button. If there is no install state yet, both buttons keep their current
        /// visibility.
        /// </summary>
        private void ShowActivateButton()
        {
            var systemData = SystemData.Instance;

            if (_appsManagerController.HandheldInstallState == null)
            {
                return;
            }

            //Show activate button if Notetaking is installed and code is not validated
            bool notetakingInstalled = this._appsManagerController.HandheldInstallState.IsAppInstalled("Note Taking");
            bool notetakingActivated = this._activationController.ValidateActivationCode(
                systemData.NoteTakingActivationCode, systemData.NoteTakingRegistrationNumber);
            this.activateFrsMobileButton.Visibility = notetakingInstalled && !notetakingActivated ? Visibility.Visible : Visibility.Hidden;

            //Show activate button if FLT is installed and code is not validated
            bool faultIsolatorInstalled = this._appsManagerController.HandheldInstallState.IsAppInstalled("Field Layout");
            bool faultIsolatorActivated = this._activationController.ValidateActivationCode(
                systemData.FieldLayoutActivationCode, systemData.FieldLayoutRegistrationNumber);
            this.activateFieldLayoutButton.Visibility = faultIsolatorInstalled && !faultIsolatorActivated ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// The dialog is kept in _activationWindow while it is open, so RefreshList can close it
        /// when the device drops out. It is cleared after the dialog returns and the buttons are
        /// re-evaluated.
        /// </summary>
        private void OnActiveFrsMobileActivateClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.CheckForSecureDevice("activate"))
                {
                    this._activationWindow = new Activate(ProductActivation.ProductId.NoteTaking, this._fileUtilities, this._jsRapiEx)
                    {
                        WindowStartupLocation = WindowStartupLocation.CenterOwner,
                        Owner = Window.GetWindow(this)
                    };
                    this._activationWindow.ShowDialog();
                    this.ShowActivateButton();
                    this._activationWindow = null;
                }
            }
            catch (JsRapiExFileNotFoundException jsRapiExFileNotFoundException)
            {
                MessageBox.Show(jsRapiExFileNotFoundException.Message);
            }
            catch (JsRapiExCreateRemoteFileException jsRapiExCreateRemoteFileException)
            {
                MessageBox.Show(jsRapiExCreateRemoteFileException.Message);
            }
            
        }

        private void OnActiveFieldLayoutClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.CheckForSecureDevice("activate"))
                {
                    this._activationWindow = new Activate(ProductActivation.ProductId.FieldLayout, this._fileUtilities, this._jsRapiEx)
                    {
                        WindowStartupLocation = WindowStartupLocation.CenterOwner,
                        Owner = Window.GetWindow(this)
                    };
                    this._activationWindow.ShowDialog();

                    this.ShowActivateButton();
                    this._activationWindow = null;
                }
            }
            catch (JsRapiExFileNotFoundException jsRapiExFileNotFoundException)
            {
                MessageBox.Show(jsRapiExFileNotFoundException.Message);
            }
            catch (JsRapiExCreateRemoteFileException jsRapiExCreateRemoteFileException)
            {
                MessageBox.Show(jsRapiExCreateRemoteFileException.Message);
            }
        }

        #endregion
    }
}
