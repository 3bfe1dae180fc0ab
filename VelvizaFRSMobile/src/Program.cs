/*
 * Starts the mobile app: it shows a splash screen, initializes the base layer, checks product
 * activation and then runs the main menu until it closes. Failures are routed to one of two
 * handlers, the outer catch in Main or the unhandled-exception handler. Both log the error, show a
 * closing message, call CleanUp and kill the process. Each exit path from Main calls CleanUp
 * first.
 */
using System;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Velviza.Activation;
using Velviza.FRS.Base;
using Velviza.FRS.Logger;
using Velviza.FRS.Mobile.Forms;
using Velviza.FRS.Mobile.Keyboard;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.Exceptions;
using Velviza.Frs.Mobile.Forms;

namespace Velviza.FRS.Mobile
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // Handles exceptions that escape the try block below, such as those thrown on other
            // threads.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;
            // An exception in a screen's event goes to ThreadException (Mono); thrown on, it reaches the catch below.
            Application.ThreadException += (sender, e) => ExceptionDispatchInfo.Capture(e.Exception).Throw();

            try
            {
                // The splash is shown and repainted before the slow initialization so something is
                // on screen, and it becomes the Owner of the later screens.
                SplashScreen mainForm = new SplashScreen();
                mainForm.Show();
                mainForm.Refresh();
                Cursor.Current = Cursors.Default;
                Cursor.Hide();
                // Only a DatabaseFileSharingException is handled here: the app shows the
                // already-open message and returns normally, while any other initialization error
                // falls through to the outer catch.
                try
                {
                    FrsBase.Initialize();
                }
                catch (DatabaseFileSharingException ex)
                {
                    ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
                    FrsMobile.DisplayMessageFromResource("SystemDatabaseAlreadyOpenMessage");
                    CleanUp();
                    return;
                }

                // note - referenced here to initialize in advance of use
                // ReSharper disable UnusedVariable
                SoftKeyboard keyboard = SoftKeyboard.Instance;
                // ReSharper restore UnusedVariable

                FrsMobile.CurrentUICulture = SystemData.Instance.CurrentLanguageCulture;

                string noteTakingActivationCode = SystemData.Instance.NoteTakingActivationCode;
                string registrationCode = ProductActivation.GetRegistrationCodeForFrsMobile();
                // Activation is judged from both the registration code and the stored note-taking
                // code; the activation dialog appears only when the check fails.
                if (!ProductActivation.IsFrsMobileActivated(registrationCode, noteTakingActivationCode))
                {
                    ActivationScreen active = new ActivationScreen { Owner = mainForm };
                    DialogResult dialogResult = active.ShowDialog();

                    // Cancel ends the app after CleanUp; any other dialog result continues to the
                    // main menu.
                    if (dialogResult == DialogResult.Cancel)
                    {
                        CleanUp();
                        return;
                    }
                    active.Dispose();
                    mainForm.Refresh();
                }
                
                MainMenuScreen mainScreen = new MainMenuScreen { Owner = mainForm };
                mainScreen.BringToFront();
                // Blocks until the main menu closes, after which the app shuts down.
                Application.Run(mainScreen);
                CleanUp();
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
                FrsMobile.DisplayMessageFromResource("FRSErrorAndNowClose");
                CleanUp();

                // After logging and cleanup, the process is killed instead of returning from Main.
                Process mobile = Process.GetCurrentProcess();
                mobile.Kill();
            }
        }

        private static void CurrentDomainUnhandledException(
            Object sender, UnhandledExceptionEventArgs e)
        {
            // A thrown object that is not an Exception is not logged, but the message, cleanup and
            // kill still happen.
            if (e.ExceptionObject != null)
            {
                Exception ex = e.ExceptionObject as Exception;
                if (ex != null)
                {
                    ErrorLogger.WriteErrorToLog(e.ExceptionObject.GetType().ToString(), ex.Message, ex.StackTrace);
                }
            }
            FrsMobile.DisplayMessageFromResource("FRSErrorAndNowClose");
            CleanUp();

            Process mobile = Process.GetCurrentProcess();
            mobile.Kill();
        }

        /// <summary>
        /// Shared shutdown step called before every return or kill.
        /// </summary>
        private static void CleanUp()
        {
            FrsBase.Exit();
        }
    }
}
