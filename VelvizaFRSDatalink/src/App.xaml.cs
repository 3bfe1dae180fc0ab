/*
 * Runs the WPF application's startup, exit and unhandled-error handlers. Startup creates the app
 * and user data directories if they are missing and checks write access to both, then loads
 * preferences and turns on logging, then tries to connect to a device. Any failure in the first
 * two stages shows a message and shuts the application down. The static device manager and
 * preferences are shared by these handlers, and exit turns off logging and disconnects.
 */
using Velviza.FRS.Datalink.Base;
using Velviza.FRS.Datalink.Base.Exceptions;
using Velviza.FRS.Datalink.Base.Logic;
using Velviza.FRS.Logger;
using Base = Velviza.FRS.Datalink.Base;
using System;
using System.IO;
using System.Windows;

namespace Velviza.Frs.Datalink
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application
	{
		/// <summary>
		/// Backing field for DeviceMgr, created on first access and then reused for the life of the
		/// process.
		/// </summary>
		private static DeviceManager _deviceManager;

		public static DeviceManager DeviceMgr
		{
			get
			{
				if (_deviceManager == null)
				{
					_deviceManager = new DeviceManager();
				}

				return _deviceManager;
			}
		}

		public static Preferences Preferences
		{
			get;
			private set;
		}

		private void Application_Startup(object sender, StartupEventArgs e)
		{
			// Collects failures so that every directory step runs and shows its message before one
			// shutdown decision.
			bool passedSecurity = true;
			SuiteManagerSecurity securityManager = new SuiteManagerSecurity();

			// Permissions are only set on a directory created here; an existing directory is left
			// as it is and relies on the write-access check below.
			if (!System.IO.Directory.Exists(Base.Preferences.AppDataPath))
			{
				System.IO.Directory.CreateDirectory(Base.Preferences.AppDataPath);

				try
				{
					securityManager.SetPermissions(Base.Preferences.AppDataPath);
				}
				catch (SuiteManagerSecurityException ex)
				{
					passedSecurity = false;
					MessageBox.Show(string.Format("Suite Manager was unable to set read/write permissions on {0}.", Base.Preferences.AppDataPath));
					ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
				}
			}

			if (!System.IO.Directory.Exists(Base.Preferences.UserDataPath))
			{
				System.IO.Directory.CreateDirectory(Base.Preferences.UserDataPath);

				try
				{
					securityManager.SetPermissions(Base.Preferences.UserDataPath);
				}
				catch (SuiteManagerSecurityException ex)
				{
					passedSecurity = false;
					MessageBox.Show(string.Format("Suite Manager was unable to set read/write permissions on {0}.", Base.Preferences.UserDataPath));
					ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
				}
			}

			// Because of the else-if, UserDataPath is only checked once AppDataPath passes, so at
			// most one access message is shown.
			if (!securityManager.DoesUserHaveWriteAccess(Base.Preferences.AppDataPath))
			{
				MessageBox.Show(string.Format("Suite Manager does not have proper permissions for {0}." + 
					" Suite Manager needs read/write access in order to continue.", Base.Preferences.AppDataPath));
				passedSecurity = false;
			}
			else if (!securityManager.DoesUserHaveWriteAccess(Base.Preferences.UserDataPath))
			{
				MessageBox.Show(string.Format("Suite Manager does not have proper permissions for {0}."
					+ " Suite Manager needs read/write access in order to continue.", Base.Preferences.UserDataPath));
				passedSecurity = false;
			}

			if (!passedSecurity)
			{
				// Shutdown does not end this method, so the return keeps later stages from
				// running.
				Shutdown();
				return;
			}

			// Both preference loading and logger activation are attempted even if the first fails;
			// either failure leads to shutdown.
			bool passedPreferences = true;

			try
			{
				Preferences = Base.Preferences.Instance;
			}
			catch (IOException)
			{
				MessageBox.Show("Suite Manager was unable to load the user preferences.");
				passedPreferences = false;
			}
			catch (UnauthorizedAccessException)
			{
				MessageBox.Show("Suite Manager was unable to load the user preferences, as it does not have permissions to do so.");
				passedPreferences = false;
			}

			try
			{
				DatalinkBase.ActivateLogging(Base.Preferences.AppDataPath);
			}
			catch (IOException)
			{
				MessageBox.Show("Suite Manager was unable to activate the logger.");
				passedPreferences = false;
			}
			catch (UnauthorizedAccessException)
			{
				MessageBox.Show("Suite Manager was unable to activate the logger, as it does not have permissions to do so.");
				passedPreferences = false;
			}

			if (!passedPreferences)
			{
				Shutdown();
				return;
			}

            try
            {
                // A missing device is ignored so the application still starts without one; only
                // the ActiveSync error closes it.
                DeviceMgr.ConnectToDevice();
            }
            catch (NoDevicePresentException)
            {
            }
            catch (ActiveSyncNotInstalledException ex)
            {
                MessageBox.Show(ex.Message, "ActiveSync Error");
                Shutdown();
            }
		}

		private void Application_Exit(object sender, ExitEventArgs e)
		{
			DatalinkBase.DeactivateLogging();
			// Exit also runs after an early startup shutdown, in which case this getter creates a
			// manager that never connected.
			DeviceMgr.DisconnectFromDevice();
		}

		private void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
		{
			ErrorLogger.WriteErrorToLog(e.Exception.GetType().ToString(), e.Exception.Message, e.Exception.StackTrace);			

			MessageBox.Show("An unknown error has occured. FRS Suite Manager will now close.");
			// Marking the exception handled stops the default crash; Shutdown then closes normally
			// and raises Exit.
			e.Handled = true;
			Shutdown();
		}
	}
}
