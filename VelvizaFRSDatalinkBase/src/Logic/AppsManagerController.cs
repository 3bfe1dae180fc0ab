/*
 * Coordinates deploying applications to a connected handheld. The constructor fixes a Deploy
 * folder next to the running assembly and scans it once for deployable applications. Only when a
 * device is present does it also scan the device for installed ones into HandheldInstallState.
 * GetDeployableApplication attaches prerequisites and checks that their cab files exist. The
 * connect, refresh and uninstall paths rebuild HandheldInstallState, disconnect clears it, and
 * both device events raise RefreshList.
 */
namespace Velviza.FRS.Datalink.Base.Logic
{
    using System;
    using System.IO;
    using System.Reflection;
    using Deploy;

    public class AppsManagerController
    {
        private const string DeployableAppsDirectoryName = "Deploy";
        private const string PrerequisitesFolderName = "Prerequisites";

        private readonly DeployableApplicationFinder _deployableApplicationFinder;
        private readonly string _deployableAppsDirectory;
        private readonly DeviceManager _deviceManager;
        private readonly FileUtilities _fileUtilities;
        private readonly InstalledApplicationFinder _installedApplicationFinder;
        private readonly PrerequisiteManager _prerequisiteManager;
        private readonly string _prerequisitesFolder;

        public AppsManagerController(DeviceManager deviceManager)
        {
            _deviceManager = deviceManager;
            _fileUtilities = new FileUtilities(deviceManager);

            // CodeBase is a URI, so LocalPath turns it into a file path first. Example: an
            // assembly at C:\App\bin\tool.dll gives C:\App\bin\Deploy, with prerequisites under
            // C:\App\bin\Deploy\Prerequisites.
            _deployableAppsDirectory =
                Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
            _deployableAppsDirectory = Path.Combine(_deployableAppsDirectory, DeployableAppsDirectoryName);

            _prerequisitesFolder = Path.Combine(_deployableAppsDirectory, PrerequisitesFolderName);

            // The Deploy folder doubles as the application root, so the NoteTaking cab resolves to
            // Deploy\NoteTaking.
            _prerequisiteManager = new PrerequisiteManager(_prerequisitesFolder, _deployableAppsDirectory);

            _deployableApplicationFinder = new DeployableApplicationFinder(_deployableAppsDirectory);
            _deployableApplicationFinder.FindDeployableApplications();

            _installedApplicationFinder = new InstalledApplicationFinder(_fileUtilities);

            // Without a device, HandheldInstallState stays null until OnDeviceConnect or
            // RefreshHandheldInstallState runs.
            if (deviceManager.DevicePresent)
            {
                _installedApplicationFinder.FindInstalledApplications();
                HandheldInstallState = new HandheldInstallState(_installedApplicationFinder.InstalledApplications);
            }
        }

        public bool CanDeploy
        {
            get { return _deviceManager.DevicePresent; }
        }

        public HandheldInstallState HandheldInstallState { get; private set; }

        public DeployableApplication GetDeployableApplication(string applicationName)
        {
            // An unknown name returns null. Otherwise prerequisites are filled in and the cab's
            // install state is reset. The first prerequisite cab missing on disk raises
            // MissingPrerequisiteException naming it.
            var deployableApplication = _deployableApplicationFinder.GetDeployableApplicationFromList(applicationName);
            if (deployableApplication != null)
            {
                //find which prerequisites are needed for this deployable application
                deployableApplication.Prerequisites = _prerequisiteManager.GetPrerequisitesList(deployableApplication);

                //set the install state to none for the Application
                deployableApplication.Cab.CabInstallState = SmartCabInstallState.None;
                foreach (var prerequisite in deployableApplication.Prerequisites)
                {
                    if (!File.Exists(prerequisite.FullCabPath))
                        throw new Exceptions.MissingPrerequisiteException(
                            string.Format("Unable to install {0}. The {1} prerequisite is missing.", 
                                        deployableApplication.Name, 
                                        prerequisite.DisplayName));
                }

                return deployableApplication;
            }

            return null;
        }

        public void RefreshHandheldInstallState()
        {
            _installedApplicationFinder.FindInstalledApplications();
            HandheldInstallState = new HandheldInstallState(_installedApplicationFinder.InstalledApplications);
        }

        public void Uninstall()
        {
            var appInstaller = new ActiveSyncInstaller();
            appInstaller.UninstallCab(string.Empty);

            // The device is rescanned after uninstalling, so HandheldInstallState reflects what is
            // now installed.
            _installedApplicationFinder.FindInstalledApplications();
            HandheldInstallState = new HandheldInstallState(_installedApplicationFinder.InstalledApplications);
        }

        public DeployableApplication GetDeployableApplicationInfo(string applicationName)
        {
            // Unlike GetDeployableApplication, this returns the finder's entry without filling
            // prerequisites or checking their files.
            return _deployableApplicationFinder.GetDeployableApplicationFromList(applicationName);
        }

        public void OnDeviceDisconnect(object sender, EventArgs e)
        {
            // State is cleared before RefreshList fires, so handlers see no install state while
            // the device is gone.
            HandheldInstallState = null;
            if (RefreshList != null)
            {
                RefreshList(this, new EventArgs());
            }
        }

        public void OnDeviceConnect(object sender, EventArgs e)
        {
            // The device is rescanned before RefreshList fires, so handlers read the new install
            // state.
            _installedApplicationFinder.FindInstalledApplications();
            HandheldInstallState = new HandheldInstallState(_installedApplicationFinder.InstalledApplications);
            if (RefreshList != null)
            {
                RefreshList(this, new EventArgs());
            }
        }

        public event EventHandler<EventArgs> RefreshList;
    }
}
