#region — NameSpaces —

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;

using Velviza.FRS.Datalink.Base.Deploy;
using Velviza.FRS.Datalink.Base.JsRapiExtension;
using Velviza.FRS.Logger;

#endregion

namespace Velviza.FRS.Datalink.Base.Logic
{
    /// <summary>
    /// Class is used in the Application Deployment Process. This class copies and installs the list of
    /// application cabs of a deployable application on the device.
    /// </summary>
    public class AppDeployController
    {
        #region — Class Data —

        /// <summary>
        /// Folder on the handheld that the package cabs are copied into before installing. The
        /// trailing backslash is part of the value.
        /// </summary>
        private const string DeviceDeploymentPath = @"\Application Data\Velviza Systems\Deploy\";

        /// <summary>
        /// Four reported events per cab: copy started, copy complete, install started and install
        /// complete. For example, 3 cabs give a progress maximum of 12.
        /// </summary>
        private const int AppDeployStepCount = 4;

        /// <summary>
        /// Set and cleared on the thread-pool thread that runs the copy-and-install call.
        /// </summary>
        private bool _installing;

        private readonly DeployableApplication _application;

		JsRapiEx _jsRapiEx;

        public  event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        public  event EventHandler<UserPromptEventArgs> UserPrompt;
		#endregion

		#region — Properties —

		/// <summary>
		/// Still false just after StartInstall returns, until the queued work item actually begins.
		/// </summary>
		public bool IsInstalling 
		{
			get
			{
				return _installing;
			}
		}

		/// <summary>
		/// Fixed at construction. Its Count sizes the progress maximum in every handler.
		/// </summary>
		public IList<SmartDeviceCab> InstallList { get; private set; }

		#endregion
		#region — Constructor / Destructor. —

		/// <summary>
		/// This is the constructor for the AppDeployController
		/// </summary>
		/// <param name="application"></param>
		/// <param name="jsRapiEx"></param>
		public AppDeployController(DeployableApplication application, JsRapiEx jsRapiEx)
        {			
			if (application == null)
			{
				throw new ArgumentNullException("application", "The deployable application object cannot be null.");
			}

			_application = application;

			_jsRapiEx = jsRapiEx;

			// Handlers are attached before any install can be started, so no early event is lost.
			SubscribeEvents();

            // The handlers read InstallList.Count. The constructor sets it, so it is in place
            // before StartInstall can run.
            InstallList = _application.GetApplicationInstallList();
        }

        private void SubscribeEvents()
        {
            _jsRapiEx.InstallCabCompleted += new EventHandler<JsRapiExtension.JsRapiEventArgs.InstallationCompleteEventArgs>(OnInstallCabComplete);

            _jsRapiEx.CopyFileCompleted += new EventHandler<JsRapiExtension.JsRapiEventArgs.CopyCompleteEventArgs>(OnCopyComplete);

            _jsRapiEx.InstallCabStarted += new EventHandler<JsRapiExtension.JsRapiEventArgs.InstallationStartedEventArgs>(OnInstallCabStarted);

            _jsRapiEx.CopyFileStarted += new EventHandler<JsRapiExtension.JsRapiEventArgs.CopyStartedEventArgs>(OnCopyStarted);

            _jsRapiEx.InstallationDone += new EventHandler<EventArgs>(OnInstallationDone);

            _jsRapiEx.JsRapiExExceptionHandler += new EventHandler<JsRapiExtension.JsRapiEventArgs.JsRapiExExceptionEventArgs>(OnJsRapiExThreadException);
        }

        #endregion

        #region — Application Install Methods —

		/// <summary>
		/// Method is used to install applications to the device. This begins the application install process.
		/// </summary>
		public void StartInstall()
		{
			// Queued on the thread pool so the caller, typically the form, is not blocked.
			// Progress and prompt events may therefore arrive off the UI thread.
			ThreadPool.QueueUserWorkItem(StartInstall);
		}

		/// <summary>
		/// Method is used to install applications to the device. This begins the application install process.
		/// </summary>
		/// <param name="data"></param>
		private void StartInstall(object data)
        {
			_installing = true;

			// IsInstalling stays true only for as long as this call runs.
			_jsRapiEx.CopyAndInstallCabs(InstallList, DeviceDeploymentPath);

			_installing = false;
        }

        #endregion

        #region — JsRapiEx Eventing  —

        /// <summary>
        /// Method is used to handle JsRapiEx event JsRapiExExceptionHandler. It logs the exception and
        /// reports it as a completed progress step.
        /// </summary>
		/// <param name="sender"></param>
        /// <param name="exceptionArgs"></param>
        private void OnJsRapiExThreadException(object sender, JsRapiExtension.JsRapiEventArgs.JsRapiExExceptionEventArgs exceptionArgs)
        {
			// The exception is logged only when someone subscribes to ProgressChanged.
			if (ProgressChanged != null)
			{
				Logger.ErrorLogger.WriteErrorToLog("JsRapiException", exceptionArgs.Exception.Message, exceptionArgs.Exception.StackTrace);

				// Only the inner exception's message is logged, not its stack trace.
				if (exceptionArgs.Exception.InnerException != null)
				{
					Logger.ErrorLogger.WriteErrorToLog("InnerException", exceptionArgs.Exception.InnerException.Message);
				}

				// Pass exception value back out to the progress subscribers.
				ProgressChangedEventArgs args = new ProgressChangedEventArgs 
                { 
                    IsComplete = true, 
                    Text = "Install Error: " + exceptionArgs.Exception.Message 
                };

				// IsComplete is set but CurrentValue and MaximumValue are left at their defaults.
				// Subscribers should end the run on IsComplete rather than on the values.
				ProgressChanged(this, args);
			}
		}

		/// <summary>
		/// Method is used to handle JsRapiEx event InstallCabStarted. This method prompts the user
		/// when needed and reports progress.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void OnInstallCabStarted(object sender, JsRapiExtension.JsRapiEventArgs.InstallationStartedEventArgs e)
        {
			// The delegate runs synchronously, so a modal dialog in the subscriber holds this
			// method, and the progress report below, until the user continues.
			if (e.PromptUser && UserPrompt != null)
			{
                var sb = new StringBuilder();

                sb.AppendLine("Because of the security policy on the handheld, it will prompt to allow the installation to run. Please click yes on the handheld when prompted to allow the installation to continue.");
                sb.AppendLine();
                sb.AppendLine("Once the installation starts, follow the prompts on the handheld to complete the installation. Click the continue button on this window to start the application deployment and installation.");

                var args = new UserPromptEventArgs
                    {
                        WindowTitle = "Continue installation on device",
                        Message = sb.ToString(),
                    };

                UserPrompt(this, args);			
			}

			if (ProgressChanged != null)
			{
                // CurrentValue comes from JsRapiEx, while the maximum is computed here from the
                // cab count.
                var args = new ProgressChangedEventArgs 
                { 
                    CurrentValue = e.ProgressStep, 
                    IsComplete = false, 
                    MaximumValue = InstallList.Count * AppDeployStepCount,
                    Text = "Installing " + e.DisplayName
                };

				ProgressChanged(this, args);
			}
        }
        
        /// <summary>
        /// Method is used to handle JsRapiEx event InstallCabCompleted. This method is called to 
        /// report progress.
        /// </summary>
		/// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnInstallCabComplete(object sender, JsRapiExtension.JsRapiEventArgs.InstallationCompleteEventArgs e)
        {
			if (ProgressChanged != null)
			{
                var args = new ProgressChangedEventArgs 
                { 
                    CurrentValue = e.ProgressStep, 
                    IsComplete = false, 
                    MaximumValue = InstallList.Count * AppDeployStepCount,
                    Text = "Install " + e.DisplayName + " Completed."
                };

				ProgressChanged(this, args);
			}
        }

		/// <summary>
		/// Method is used to handle JsRapiEx event CopyFileCompleted. This method is called to 
		/// report progress.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void OnCopyComplete(object sender, JsRapiExtension.JsRapiEventArgs.CopyCompleteEventArgs e)
        {
			if (ProgressChanged != null)
			{
                var args = new ProgressChangedEventArgs
                {
                    CurrentValue = e.ProgressStep,
                    IsComplete = false, 
                    MaximumValue = InstallList.Count * AppDeployStepCount,
                    Text = "Copy Complete " + e.DisplayName
                };

				ProgressChanged(this, args);
			}
        }

		/// <summary>
		/// Method is used to handle JsRapiEx event CopyFileStarted. This method is called to 
		/// report progress.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void OnCopyStarted(object sender, JsRapiExtension.JsRapiEventArgs.CopyStartedEventArgs e)
        {
			if (ProgressChanged != null)
			{
                var args = new ProgressChangedEventArgs 
                {    
                    CurrentValue = e.ProgressStep, 
                    IsComplete = false, 
                    MaximumValue = InstallList.Count * AppDeployStepCount,
                    Text = "Copying " + e.DisplayName
                };
				
                ProgressChanged(this, args);
			}
        }
        
		/// <summary>
		/// Method is used to handle JsRapiEx event InstallationDone.  This method
		/// is called to report the completed installation.
		/// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnInstallationDone(object sender, EventArgs e)
        {
			if (ProgressChanged != null)
			{
                var args = new ProgressChangedEventArgs 
                {
                    CurrentValue = InstallList.Count * AppDeployStepCount,
                    IsComplete = true, 
                    MaximumValue = InstallList.Count * AppDeployStepCount,
                    Text = "Installation Complete. Click the Close button to return to the application list."
                };

				ProgressChanged(this, args);
			}
        }
        #endregion
    }
}
