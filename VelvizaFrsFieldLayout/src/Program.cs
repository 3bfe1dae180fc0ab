/*
 * Starts Field Layout: it shows the splash form, initializes the application, and stops if the
 * database is an older version. It asks for activation when IsFieldLayoutActivated rejects the
 * stored activation code for the registration code. It then connects to the GPS receiver if serial
 * settings were found and runs the main menu until that closes. The splash form stays open as
 * owner of the activation dialog and the menu. An exception that reaches Main's catch or the
 * domain's unhandled-exception event is logged and reported in a message box, then CleanUp runs
 * and the process is killed.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.FieldLayout.Forms;
using Velviza.FRS.FieldLayout.Keyboard;
using Velviza.FRS.Logger;

namespace Velviza.Frs.FieldLayout
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // Registered before any other work so that failures anywhere in startup still reach
            // the log.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;
            // An exception in a screen's event goes to ThreadException (Mono); thrown on, it reaches the catch below.
            Application.ThreadException += (sender, e) => ExceptionDispatchInfo.Capture(e.Exception).Throw();

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                var splashScreen = new SplashScreen();
                splashScreen.Show();
                // Refresh paints the splash form now, before the slower initialization below holds
                // the thread.
                splashScreen.Refresh();
                Cursor.Current = Cursors.Default;

                var soft = SoftKeyboard.Instance;
                FrsFieldLayout.Initialize();

                if (FrsDatabase.Instance.System.IsOlderDatabase)
                {
                    FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("DatabaseVersionErrorMessage"));
                    return;
                }

                string activationCode = SystemData.Instance.FieldLayoutActivationCode;
                string registrationCode = ProductActivation.GetRegistrationCode();
                if (!ProductActivation.IsFieldLayoutActivated(registrationCode, activationCode))
                {
                    // NOT ACTIVATED: Show the activation screen.
                    var activation = new ActivationScreen
                                         {
                                             Owner = splashScreen
                                         };
                    // Modal, so startup waits here until the user activates or cancels.
                    DialogResult result = activation.ShowDialog();
                    if (result == DialogResult.Cancel)
                    {
                        // The user clicked cancel.
                        CleanUp();
                        return;
                    }

                    activation.Dispose();
                    splashScreen.Refresh();
                }

                // The GPS connection is attempted only when saved serial port settings exist;
                // otherwise the menu starts without one.
                bool foundGpsSettings = FrsFieldLayout.LoadSerialPortSettings();
                if (foundGpsSettings)
                {
                    FrsFieldLayout.ConnectToGpsReceiver();
                }

                var menu = new MainMenuScreen
                {
                    Owner = splashScreen
                };
                // Blocks until the main menu closes; only then is the owning splash form closed
                // and disposed.
                Application.Run(menu);
                splashScreen.Close();
                splashScreen.Dispose();
                CleanUp();
            }
            catch (Exception e)
            {
                ErrorLogger.WriteErrorToLog(e.GetType().ToString(), e.Message, e.StackTrace);
                MessageBox.Show(FrsFieldLayout.GetResourceString("UnhandledException"));
                CleanUp();
                // Killing the process ends it at once after the error, instead of returning from
                // Main.
                System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
                currentProcess.Kill();
            }
        }

        private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception, so only a real Exception is logged, but
            // the message, CleanUp and kill happen in every case.
            if (e.ExceptionObject != null)
            {
                var exception = e.ExceptionObject as Exception;
                if (exception != null)
                {
                    ErrorLogger.WriteErrorToLog(exception.GetType().ToString(), exception.Message, exception.StackTrace);
                }
            }

            MessageBox.Show(FrsFieldLayout.GetResourceString("UnhandledException"));
            CleanUp();
            System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
            currentProcess.Kill();
        }

        /// <summary>
        /// The one shutdown step shared by the normal exit, the activation cancel and both error
        /// paths.
        /// </summary>
        private static void CleanUp()
        {
            FrsFieldLayout.Exit();
        }
    }
}
