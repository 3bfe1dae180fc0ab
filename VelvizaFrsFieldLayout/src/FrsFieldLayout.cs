/*
 * Holds the application-wide setup, paths, localized resources, message boxes and GPS connection
 * steps shared by the field layout forms. Initialize must run first: it creates the data
 * directory, opens the error log there, takes the UI culture from SystemData and connects the
 * system database, whose file name is itself a localized resource read with that culture.
 * LoadSerialPortSettings then copies saved serial settings into the GpsData singleton or lets the
 * user enter them in GpsScreen. ConnectToGpsReceiver retries starting the GPS until it succeeds or
 * the user gives up. Exit releases the same singletons, the log and the GPS connection, each only
 * if it is active.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using Microsoft.WindowsCE.Forms;

using Velviza.FRS.Base;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.FieldLayout.Forms;
using Velviza.FRS.Logger;
using Velviza.Gps;

namespace Velviza.Frs.FieldLayout
{
    public static class FrsFieldLayout
    {
        #region Constants
        public const string ApplicationName = "FRS Field Layout";
        private const int ErrorLogMaximumSize = 5;
        private const string PlotLayoutApplicationDataPath = @"Velviza Systems\FRS\Field Layout\";
        private const string SerialPortSettingsFileName = "SerialPortSettings.xml";
        private const string SystemDatabaseDirectoryRelativePath = @"Velviza Systems\FRS\";
        private const string TemplatesDirectoryName = "Templates";

        #region Directories and Files
        /// <summary>
        /// Per-user application data folder; the field layout data directory and the system
        /// database directory both sit beneath it.
        /// </summary>
        public static readonly string ApplicationDataDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

        public static readonly string PlotLayoutApplicationDataDirectory = Path.Combine(ApplicationDataDirectory, PlotLayoutApplicationDataPath);
            
        /// <summary>
        /// CodeBase is a file URI, so LocalPath turns it into an ordinary path before the directory
        /// name is taken.
        /// </summary>
        public static readonly string RunningDirectory = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
        
        public static readonly string SerialPortSettingsPath = Path.Combine(PlotLayoutApplicationDataDirectory, SerialPortSettingsFileName);

        public static readonly string SystemDatabaseDirectory = Path.Combine(ApplicationDataDirectory, SystemDatabaseDirectoryRelativePath);

        /// <summary>
        /// Templates are read from beside the executable, not from application data.
        /// </summary>
        public static readonly string TemplatesDirectory = Path.Combine(RunningDirectory, TemplatesDirectoryName);

        #endregion Directories and Files

        #region Resource Managers
        private static readonly ResourceManager ImageResourceManager = new ResourceManager("Velviza.FRS.FieldLayout.Properties.Resources", Assembly.GetExecutingAssembly());

        /// <summary>
        /// Strings are looked up in UICulture; images come from a separate resource set without a
        /// culture.
        /// </summary>
        private static readonly ResourceManager StringResourceManager = new ResourceManager("Velviza.FRS.FieldLayout.Localization.Localization", Assembly.GetExecutingAssembly());
        #endregion Resource Managers
        #endregion Constants

        #region Properties
        /// <summary>
        /// Null until Initialize sets it, and ResourceManager then falls back to the current UI
        /// culture.
        /// </summary>
        public static CultureInfo UICulture { get; set; }
        #endregion Properties

        #region Public Methods
        public static string GetResourceString(string resourceName)
        {
            return StringResourceManager.GetString(resourceName, UICulture);
        }

        public static Image GetResourceImage(string resourceName)
        {
            // GetObject gives null for an unknown name, and the cast then returns null rather than
            // throwing.
            return (Image)ImageResourceManager.GetObject(resourceName);
        }

        public static void DisplayMessage(string message)
        {
            MessageBox.Show(message, ApplicationName);
        }

        public static DialogResult DisplayYesNoConfirmation(string message)
        {
            // Button2 makes No the default answer.
            return MessageBox.Show(
                message
                , ApplicationName
                , MessageBoxButtons.YesNo
                , MessageBoxIcon.Question
                , MessageBoxDefaultButton.Button2);
        }

        public static DialogResult DisplayYesNoCancelConfirmation(string message)
        {
            // Button3 makes Cancel the default answer.
            return MessageBox.Show(
                            message
                            , ApplicationName
                            , MessageBoxButtons.YesNoCancel
                            , MessageBoxIcon.Question
                            , MessageBoxDefaultButton.Button3);
        }

        /// <summary>
        /// Angle0 and Angle180 count as portrait; Angle90 and Angle270 as landscape.
        /// </summary>
        public static bool IsInPortraitMode
        {
            get
            {
                return SystemSettings.ScreenOrientation == ScreenOrientation.Angle0
                    || SystemSettings.ScreenOrientation == ScreenOrientation.Angle180;
            }
        }

        /// <summary>
        /// Order matters: the directory must exist before the log is created in it, and UICulture
        /// must be set before GetResourceString supplies the database file name.
        /// </summary>
        public static void Initialize()
        {
            // Application Data Directory
            if (!Directory.Exists(PlotLayoutApplicationDataDirectory))
            {
                Directory.CreateDirectory(PlotLayoutApplicationDataDirectory);
            }

            // Error Logger
            if (!ErrorLogger.IsCreated)
            {
                // The cap is in bytes: 5 × 1024 × 1024 = 5,242,880.
                ErrorLogger.CreateLog(ErrorLogger.FileType.Text, PlotLayoutApplicationDataDirectory, ErrorLogMaximumSize * 1024 * 1024);
            }

            // SystemData then FrsDatabase
            SystemData systemData = SystemData.Instance;

            UICulture = systemData.CurrentLanguageCulture;

            // MapDirectory
            if (!Directory.Exists(systemData.MapDirectory))
            {
                Directory.CreateDirectory(systemData.MapDirectory);
            }

            // FrsDatabase
            FrsDatabase database = FrsDatabase.Instance;
            // Database logs go to the same directory as the error log.
            database.LogPath = PlotLayoutApplicationDataDirectory;

            // The connection check lets Initialize run again without reconnecting.
            if (!database.System.IsConnected)
            {
                database.System.Connect(Path.Combine(SystemDatabaseDirectory, GetResourceString("MasterDatabaseFileName")));
            }
        }

        /// <summary>
        /// Returns true when settings were loaded or the user chose to open GpsScreen, whatever was
        /// done there, and false when the user declined a prompt.
        /// </summary>
        public static bool LoadSerialPortSettings()
        {
            bool couldLoadGpsSettings = true;
            if (!File.Exists(SerialPortSettingsPath))
            {
                DialogResult result = DisplayYesNoConfirmation(GetResourceString("GpsNoSettingsPrompt"));
                if (result == DialogResult.Yes)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    var settings = new GpsScreen();
                    Cursor.Current = Cursors.Default;
                    // ShowDialog blocks until the screen closes, and the screen is disposed
                    // straight after.
                    settings.ShowDialog();
                    settings.Dispose();
                    couldLoadGpsSettings = true;
                }
                else
                {
                    couldLoadGpsSettings = false;
                }
            }
            else
            {
                couldLoadGpsSettings = true;

                try
                {
                    // A null result leaves GpsData unchanged and the method still returns true.
                    SerialPortSettings serialPortSettings = SerialPortSettings.Deserialize(SerialPortSettingsPath);

                    if (serialPortSettings != null)
                    {
                        GpsData gpsData = GpsData.Instance;
                        gpsData.BaudRate = serialPortSettings.BaudRate;
                        gpsData.PortName = serialPortSettings.PortName;
                        gpsData.Parity = serialPortSettings.Parity;
                        gpsData.DataBits = serialPortSettings.DataBits;
                        gpsData.StopBits = serialPortSettings.StopBits;
                    }
                }
                catch (InvalidOperationException exception)
                {
                    ErrorLogger.WriteErrorToLog("InvalidOperationException", exception.Message, exception.StackTrace);
                    couldLoadGpsSettings = false;
                }
                catch (XmlException exception)
                {
                    ErrorLogger.WriteErrorToLog("XmlException", exception.Message, exception.StackTrace);
                    couldLoadGpsSettings = false;
                }
                catch (IOException exception)
                {
                    ErrorLogger.WriteErrorToLog("IOException", exception.Message, exception.StackTrace);
                    couldLoadGpsSettings = false;
                }
                finally
                {
                    // Runs after whichever catch fired, so the prompt appears once per failed
                    // load; answering No keeps the result false.
                    if (!couldLoadGpsSettings)
                    {
                        DialogResult result = DisplayYesNoConfirmation(GetResourceString("GpsSettingsLoadErrorPrompt"));
                        if (result == DialogResult.Yes)
                        {
                            Cursor.Current = Cursors.WaitCursor;
                            var settings = new GpsScreen();
                            Cursor.Current = Cursors.Default;
                            settings.ShowDialog();
                            settings.Dispose();
                            couldLoadGpsSettings = true;
                        }
                    }
                }
            }

            return couldLoadGpsSettings;
        }

        /// <summary>
        /// Repeats until StartCollecting succeeds or the user answers No; each failure is logged
        /// and, on Yes, GpsScreen is shown so the settings can be changed before the next attempt.
        /// </summary>
        public static void ConnectToGpsReceiver()
        {
            bool connectedToGpsReceiver = false;
            bool connectionPromptResult = true;
            while (!connectedToGpsReceiver && connectionPromptResult != false)
            {
                try
                {
                    GpsData.Instance.StartCollecting();
                    // Marking success here makes the finally block skip the prompt and ends the
                    // loop.
                    connectedToGpsReceiver = true;
                    /*
                     * For the field layout, do not want to 
                     * update the NMEA inefficiently.
                     */
                    GpsData.Instance.DisableNmeaParsing = true;
                }
                catch (GpsReaderException exception)
                {
                    ErrorLogger.WriteErrorToLog("GpsReaderException", exception.Message, exception.StackTrace);
                    connectedToGpsReceiver = false;
                }
                catch (InvalidOperationException exception)
                {
                    ErrorLogger.WriteErrorToLog("InvalidOperationException", exception.Message, exception.StackTrace);
                    connectedToGpsReceiver = false;
                }
                finally
                {
                    if (!connectedToGpsReceiver)
                    {
                        DialogResult result = DisplayYesNoConfirmation(GetResourceString("GpsConnectErrorPrompt"));
                        if (result == DialogResult.Yes)
                        {
                            Cursor.Current = Cursors.WaitCursor;
                            var settings = new GpsScreen();
                            Cursor.Current = Cursors.Default;
                            settings.ShowDialog();
                            settings.Dispose();
                        }
                        else
                        {
                            // Declining ends the loop with the receiver still unconnected, and the
                            // method returns without reporting it.
                            connectionPromptResult = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each resource is released only if it is active or connected, so Exit can run after a
        /// partial Initialize.
        /// </summary>
        public static void Exit()
        {
            if (SystemData.IsInstanceActive)
            {
                SystemData.DisposeInstance();
            }

            if (FrsDatabase.IsInstanceActive)
            {
                // Both the system and map connections are closed before the instance is disposed.
                FrsDatabase database = FrsDatabase.Instance;
                if (database.System.IsConnected)
                {
                    database.System.Disconnect();
                }

                if (database.Map.IsConnected)
                {
                    database.Map.Disconnect();
                }

                FrsDatabase.DisposeInstance();
            }

            if (ErrorLogger.IsCreated)
            {
                ErrorLogger.CloseLog();
            }

            // GPS collection is stopped last, after the log has been closed.
            if (GpsData.Instance.IsConnected)
            {
                GpsData.Instance.StopCollecting();
            }
        }
        #endregion Public Methods
    }
}
