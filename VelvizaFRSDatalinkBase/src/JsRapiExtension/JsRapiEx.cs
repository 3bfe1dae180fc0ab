namespace Velviza.FRS.Datalink.Base.JsRapiExtension
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;

    using Velviza.FRS.Datalink.Base.Deploy;
    using Velviza.FRS.Datalink.Base.JsRapiExtension.Exceptions;
    using Velviza.FRS.Datalink.Base.JsRapiExtension.JsRapiEventArgs;

    using OpenNETCF.Desktop.Communication;

    /// <summary>
    /// This class uses communication library to interact with devicces.
    /// This class is for unsecure devices.
    /// </summary>
    public class JsRapiEx
    {
        #region Fields

        /// <summary>
        /// The install cab to install options.
        /// </summary>
        private const string WceLoadSignedOptions = "/nodelete /silent ";

        /// <summary>
        /// The install cab to install options.
        /// </summary>
        private const string WceLoadUnSignedOptions = "/nodelete ";

        /// <summary>
        /// The path to the js rapi on domain desktop.
        /// </summary>
        private readonly string desktopPathToJsRapiEx;

        /// <summary>
        /// The device path to copy.
        /// </summary>
        private string devicePathToCopyFile;

        /// <summary>
        /// The path to the js rapi ex on device.
        /// </summary>
        private readonly string devicePathToJsRapiEx;

        /// <summary>
        /// The smart device cabs.
        /// </summary>
        private IList<SmartDeviceCab> smartDeviceCabs;

        /// <summary>
        /// The RAPI class instance.
        /// </summary>
        private readonly RAPI rapiInstance;

        /// <summary>
        /// Occurs when [copy file completed].
        /// </summary>
        private EventHandler<CopyCompleteEventArgs> copyFileCompleted;

        /// <summary>
        /// Occurs when [copy file started].
        /// </summary>
        private EventHandler<CopyStartedEventArgs> copyFileStarted;

        /// <summary>
        /// Occurs when [install cab completed].
        /// </summary>
        private EventHandler<InstallationCompleteEventArgs> installCabCompleted;

        /// <summary>
        /// Occurs when [install cab started].
        /// </summary>
        private EventHandler<InstallationStartedEventArgs> installCabStarted;

        /// <summary>
        /// Occurs when [js rapi ex exception handler].
        /// </summary>
        private EventHandler<JsRapiExExceptionEventArgs> jsRapiExExceptionHandler;

        /// <summary>
        /// Occurs when [installation done].
        /// </summary>
        private EventHandler<EventArgs> installationDone;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="JsRapiEx"/> class.
        /// </summary>
        /// <param name="rapiInstance">
        /// The rapi instance.
        /// </param>
        /// <param name="desktopPathToJsRapiEx">
        /// The local path to deploy JsRapiEx.
        /// </param>
        /// <param name="devicePathToJsRapiEx">
        /// The package path to deploy JsRapiEx.
        /// </param>
        /// <exception cref="Velviza.FRS.Datalink.Base.JsRapiExtension.Exceptions.JsRapiExConnectionException">
        /// Rapi is not connected.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// devicePathToJsRapiEx is null or empty.
        /// or
        /// desktopPathToJsRapiEx is null or empty.
        /// </exception>
        public JsRapiEx(RAPI rapiInstance, string desktopPathToJsRapiEx, string devicePathToJsRapiEx)
        {
            // Checks run before any field is set, so a failed constructor never leaves a
            // half-built instance with a null connection.
            if (rapiInstance == null)
            {
                throw new ArgumentNullException("rapiInstance", "Can not be null.");
            }

            if (string.IsNullOrEmpty(devicePathToJsRapiEx))
            {
                throw new ArgumentNullException("devicePathToJsRapiEx", "Can not be null or empty.");
            }

            if (string.IsNullOrEmpty(desktopPathToJsRapiEx))
            {
                throw new ArgumentNullException("desktopPathToJsRapiEx", "Can not be null or empty.");
            }

            this.rapiInstance = rapiInstance;
            this.devicePathToJsRapiEx = devicePathToJsRapiEx;
            this.desktopPathToJsRapiEx = desktopPathToJsRapiEx;
            // The connection is checked only after the paths are validated, so a bad path is
            // reported even when the device is disconnected.
            if (!this.rapiInstance.Connected)
            {
                throw new JsRapiExConnectionException("Rapi must be connected.");
            }

            // The helper library is copied only when the security query allows it; on a secured
            // device the constructor returns without deploying, and later Invoke calls depend on
            // the library already being there.
            if (this.IsDeviceUnSecure())
            {
                this.DeployJsRapiExToDevice();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether [un secure device].
        /// </summary>
        /// <value>
        /// <c>true</c> if [un secure device]; otherwise, <c>false</c>.
        /// </value>
        public bool UnSecureDevice { get; private set; }

        #endregion

        #region Public Events

        /// <summary>
        /// Occurs when [copy file completed].
        /// </summary>
        public event EventHandler<CopyCompleteEventArgs> CopyFileCompleted
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.copyFileCompleted += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.copyFileCompleted -= value;
            }
        }

        /// <summary>
        /// Occurs when [copy file started].
        /// </summary>
        public event EventHandler<CopyStartedEventArgs> CopyFileStarted
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.copyFileStarted += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.copyFileStarted -= value;
            }
        }

        /// <summary>
        /// Occurs when [install cab completed].
        /// </summary>
        public event EventHandler<InstallationCompleteEventArgs> InstallCabCompleted
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.installCabCompleted += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.installCabCompleted -= value;
            }
        }

        /// <summary>
        /// Occurs when [install cab started].
        /// </summary>
        public event EventHandler<InstallationStartedEventArgs> InstallCabStarted
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.installCabStarted += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.installCabStarted -= value;
            }
        }

        /// <summary>
        /// Occurs when [js rapi ex exception handler].
        /// </summary>
        public event EventHandler<JsRapiExExceptionEventArgs> JsRapiExExceptionHandler
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.jsRapiExExceptionHandler += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.jsRapiExExceptionHandler -= value;
            }
        }

        /// <summary>
        /// Occurs when [installation done].
        /// </summary>
        public event EventHandler<EventArgs> InstallationDone
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.installationDone += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.installationDone -= value;
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Copy Cab to device and install it.
        /// Use this method if you plan to get feed back for the copy and deploy tasks.
        /// </summary>
        /// <param name="smartDeviceCabs">
        /// The cabs to install, does not have to be in order.
        /// </param>
        /// <param name="devicePath">
        /// The path to copy and install the cab.
        /// </param>
        /// <exception cref="JsRapiExDevicePathEmptyOrNullException">
        /// Must have a vaild device path.
        /// </exception>
        /// <exception cref="JsRapiExFileNamesZeroException">
        /// Thrown when there are no files to install.
        /// </exception>
        /// <exception cref="JsRapiExDevicePathInvalidException">
        /// The device path is not valid.
        /// </exception>
        public void CopyAndInstallCabs(IList<SmartDeviceCab> smartDeviceCabs, string devicePath)
        {
            // A null list throws NullReferenceException here rather than the documented exception.
            if (smartDeviceCabs.Count == 0)
            {
                throw new JsRapiExFileNamesZeroException("Must have at least one file.");
            }

            if (string.IsNullOrEmpty(devicePath))
            {
                throw new JsRapiExDevicePathEmptyOrNullException("Must have a valid device path.");
            }

            this.smartDeviceCabs = smartDeviceCabs;

            this.devicePathToCopyFile = devicePath;
            // A RAPIException from directory creation is turned into an invalid-path error only
            // for these two exact messages; any other message is swallowed and copying goes ahead.
            try
            {
                this.CreateDeviceDirectory(devicePath);
            }
            catch (RAPIException ex)
            {
                // These comparisons depend on the exact message text from the communication
                // library, including the trailing space and the CRLF.
                if (ex.Message.Equals("Could not create directory "))
                {
                    throw new JsRapiExDevicePathInvalidException("Invalid device path.");
                }

                if (ex.Message.Equals("Could not create directory The system cannot find the file specified.\r\n"))
                {
                    throw new JsRapiExDevicePathInvalidException("Invalid device path.");
                }
            }

            // This runs on the calling thread, so the caller blocks until every package has been
            // copied and installed, and every progress event is raised on that thread.
            this.DoCopyAndInstall(null);
        }

        /// <summary>
        /// Copies the package to device and returns bool if copied or failed to copy.
        /// </summary>
        /// <param name="desktopPathToCab">
        /// The desktop path to cab.
        /// </param>
        /// <param name="devicePath">
        /// The device path.
        /// </param>
        /// <param name="overWrite">
        /// if set to <c>true</c> [over write].
        /// </param>
        /// <returns>
        /// Bool value indicating if the package was written to device.
        /// </returns>
        /// <exception cref="JsRapiExCreateRemoteFileException">
        /// Unable to create the Js Rapi ex file on the device.
        /// </exception>
        public bool DeployJsRapiExCab(string desktopPathToCab, string devicePath, bool overWrite)
        {
            // When overWrite is true the existence check is skipped and the copy always runs; the
            // return value then only echoes overWrite.
            bool fileDoesNotExist = overWrite;

            if (!overWrite)
            {
                try
                {
                    // The check targets the field devicePathToJsRapiEx, but the copy below writes
                    // to the devicePath argument, so the two paths can differ.
                    if (this.rapiInstance.DeviceFileExists(this.devicePathToJsRapiEx))
                    {
                        RAPI.RAPIFileAttributes attributes =
                            this.rapiInstance.GetDeviceFileAttributes(this.devicePathToJsRapiEx);

                        // A file marked System is left as it is; any other existing file is
                        // overwritten.
                        if ((attributes & RAPI.RAPIFileAttributes.System) == 0)
                        {
                            fileDoesNotExist = true;
                        }
                    }
                    else
                    {
                        fileDoesNotExist = true;
                    }
                }
                catch (RAPIException ex)
                {
                    if (ex.Message.Equals("Could not create remote file "))
                    {
                        throw new JsRapiExCreateRemoteFileException(
                            this.devicePathToJsRapiEx, "Could not create remote file.");
                    }
                }
            }

            try
            {
                if (fileDoesNotExist)
                {
                    this.rapiInstance.CopyFileToDevice(desktopPathToCab, devicePath, true);
                }
            }
            catch (FileNotFoundException)
            {
                throw new JsRapiExFileNotFoundException("Could not find JsRapiex.cab on desktop.");
            }
            catch (RAPIException ex)
            {
                if (ex.Message.Equals("Could not create remote file "))
                {
                    throw new JsRapiExCreateRemoteFileException(devicePath, "Could not create remote file.");
                }

                throw new JsRapiExCreateRemoteFileException(devicePath, ex.Message);
            }

            return fileDoesNotExist;
        }

        /// <summary>
        /// Gets the device id. this is used to generation registration code.
        /// </summary>
        /// <param name="salt">
        /// The salt to use for device id generation.
        /// </param>
        /// <returns>
        /// The Device Registration Number.
        /// </returns>
        /// <exception cref="JsRapiExUnsupportedOsException">
        /// Installation to this device os is not supprted. Minimum os version is Windows Mobile 6.
        /// </exception>
        /// <exception cref="JsRapiExSecureDeviceException">
        /// Device security is enabled.
        /// </exception>
        /// <exception cref="JsRapiExDataAreaToSmallException">
        /// Ensure the output buffer is not null and large enough.
        /// </exception>
        /// <exception cref="JsRapiExFileNotFoundException">
        /// Make Sure the JsRapiEx.dll path is valid and file exists on the device.
        /// </exception>
        /// <exception cref="JsRapiExUniqueIdToSmallException">
        /// Generated ExtUnique Id too small.
        /// </exception>
        public string GetDeviceId(string salt)
        {
            string regCode = string.Empty;
            // This buffer is replaced by the out parameter of Invoke, so its size of 200 is never
            // used.
            byte[] outputBuffer = new byte[200];
            UnicodeEncoding encoding = new UnicodeEncoding();
            byte[] saltByte = encoding.GetBytes(salt);

            // UnicodeEncoding uses 2 bytes per character, so 8 bytes means a salt of at least 4
            // characters, which is the 4 in the message.
            if (saltByte.Length < 8)
            {
                string errorMessage = string.Format(
                    "Unable to use application salt. The application salt string must be at least {0} characters in length", 
                    4);
                throw new ArgumentException(errorMessage, salt);
            }

            StringBuilder sb = new StringBuilder();

            try
            {
                this.rapiInstance.Invoke(this.devicePathToJsRapiEx, "GetUniqueId", saltByte, out outputBuffer);
                sb.Append(BitConverter.ToString(outputBuffer));
            }
            catch (COMException ex)
            {
                int errorcode = ex.ErrorCode;
                if (errorcode.Equals(-2147023746))
                {
                    throw new JsRapiExUnsupportedOsException(
                        "Installation to this device OS is not supprted. Minimum OS version is Windows Mobile 6.");
                }

                int errorCode = ex.ErrorCode;
                if (errorCode.Equals(-2147024891))
                {
                    throw new JsRapiExSecureDeviceException("Device security is enabled.");
                }

                if (ex.ErrorCode.Equals(-2147024774))
                {
                    throw new JsRapiExDataAreaToSmallException("Ensure the output buffer is not null and large enough.");
                }
            }
            catch (FileNotFoundException)
            {
                throw new JsRapiExFileNotFoundException(
                    "Make Sure the JsRapiEx.dll path is valid and file exists on the device.");
            }

            // BitConverter gives "0A-1B-..."; with the dashes removed each byte becomes two hex
            // characters.
            sb = sb.Replace("-", string.Empty);

            // This only guarantees 12 characters, but Substring(0, 24) needs 24, so an output of 6
            // to 11 bytes throws ArgumentOutOfRangeException instead.
            if (sb.Length < 12)
            {
                throw new JsRapiExUniqueIdToSmallException(
                    string.Format("Unable to obtain registration code with length of {0} characters", 12));
            }

            string firstSection = sb.ToString().Substring(0, 24);

            // This takes characters 12 to 23, which are bytes 6 to 11 of the device output.
            regCode = firstSection.Substring(firstSection.Length - 12, 12);

            // "ABCDEF123456" becomes "ABCD-EF123456"; the second insert at index 9 then gives
            // "ABCD-EF12-3456".
            regCode = regCode.Insert(4, "-");

            regCode = regCode.Insert(9, "-");

            return regCode;
        }

        /// <summary>
        /// Installs the cab for given parameters.
        /// </summary>
        /// <param name="cabFileName">
        /// Name of the cab file.
        /// </param>
        public void InstallCab(string cabFileName)
        {
            // The public overload always uses the silent signed options, whatever the signing of
            // the package.
            InstallCabData installCabData = 
                new InstallCabData { CabOptionsAndName = string.Format("{0}\"{1}\"", WceLoadSignedOptions, cabFileName) };

            // This returns at once; DoInstall runs on a pool thread and reports its exceptions
            // through the exception event.
            ThreadPool.QueueUserWorkItem(this.DoInstall, installCabData);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Converts to byte array.
        /// http://msdn.microsoft.com/en-us/library/aa288471(VS.71).aspx
        /// </summary>
        /// <param name="structure">
        /// The structure.
        /// </param>
        /// <returns>
        /// Bye array representing object.
        /// </returns>
        private static byte[] ConvertToByteArray(object structure)
        {
            // Get the size of the structure

            int size = Marshal.SizeOf(structure);

            // Allocate an unmanaged buffer for the struct data

            IntPtr buffer = Marshal.AllocHGlobal(size);

            // Copy the struct into the buffer

            Marshal.StructureToPtr(structure, buffer, false);

            // Create another byte array and copy the struct bytes into it
            byte[] data = new byte[size];
            // FreeHGlobal is not inside a finally block, so an exception from the copy would leak
            // the buffer.
            Marshal.Copy(buffer, data, 0, size);

            // Free the temp buffer
            Marshal.FreeHGlobal(buffer);

            return data;
        }

        /// <summary>
        /// Creates every missing folder of the device path.
        /// </summary>
        /// <param name="devicePath">
        /// The device path.
        /// </param>
        private void CreateDeviceDirectory(string devicePath)
        {
            // Leading, doubled and trailing backslashes give empty segments and are skipped, so
            // every built path starts at the device root.
            string[] folders = devicePath.Split('\\');
            StringBuilder currentPath = new StringBuilder(256);
            foreach (string folder in folders)
            {
                if (!string.IsNullOrEmpty(folder))
                {
                    currentPath.Append("\\");
                    currentPath.Append(folder);
                    // Each level is created only if missing, so folders that already exist are
                    // left as they are.
                    if (!this.rapiInstance.DeviceFileExists(currentPath.ToString()))
                    {
                        this.rapiInstance.CreateDeviceDirectory(currentPath.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Deploys the js rapi ex to device.
        /// </summary>
        /// <exception cref="JsRapiExFileNotFoundException">
        /// JsRapiEx.dll not found on desktop.
        /// </exception>
        /// <exception cref="JsRapiExCreateRemoteFileException">
        /// Unable to create the Js Rapi ex file on the device.
        /// </exception>
        private void DeployJsRapiExToDevice()
        {
            if (!File.Exists(this.desktopPathToJsRapiEx))
            {
                throw new JsRapiExFileNotFoundException("JsRapiEx.dll not found on desktop.");
            }

            // If the device path has no directory part, GetDirectoryName can return null or empty,
            // and the split in CreateDeviceDirectory would then fail.
            var directory = Path.GetDirectoryName(this.devicePathToJsRapiEx);
            this.CreateDeviceDirectory(directory);

            try
            {
                if (this.rapiInstance.DeviceFileExists(this.devicePathToJsRapiEx))
                {
                    RAPI.RAPIFileAttributes attributes =
                        this.rapiInstance.GetDeviceFileAttributes(this.devicePathToJsRapiEx);

                    if ((attributes & RAPI.RAPIFileAttributes.System) == 0)
                    {
                        this.rapiInstance.CopyFileToDevice(
                            this.desktopPathToJsRapiEx, this.devicePathToJsRapiEx, true);
                    }
                }
                else
                {
                    this.rapiInstance.CopyFileToDevice(this.desktopPathToJsRapiEx, this.devicePathToJsRapiEx, true);
                }
            }
            catch (RAPIException ex)
            {
                if (ex.Message.Equals("Could not create remote file "))
                {
                    throw new JsRapiExCreateRemoteFileException(
                        this.devicePathToJsRapiEx, "Could not create remote file.");
                }

                throw new JsRapiExCreateRemoteFileException(this.devicePathToJsRapiEx, ex.Message);
            }
        }

        /// <summary>
        /// Does the copy and install.
        /// </summary>
        /// <param name="obj">
        /// The object.
        /// </param>
        private void DoCopyAndInstall(object obj)
        {
            // Prerequisite status is read once before the loop, so a prerequisite installed during
            // this run is not picked up for later packages.
            bool netcfInstalled = PrerequisiteManager.IsNetCFInstalled();
            bool sqlCeInstalled = PrerequisiteManager.IsSqlCeInstalled();
            bool sqlCeReplInstalled = PrerequisiteManager.IsSqlCeReplInstalled();
            short packageStepIndex = 1;

            bool skipPackage;
            foreach (SmartDeviceCab cab in this.smartDeviceCabs)
            {
                skipPackage = false;

                if (!string.IsNullOrEmpty(cab.PrerequisiteName))
                {
                    if ("netcf".Equals(cab.PrerequisiteName) && netcfInstalled)
                    {
                        skipPackage = true;
                    }
                    else if ("sqlce".Equals(cab.PrerequisiteName) && sqlCeInstalled)
                    {
                        skipPackage = true;
                    }
                    else if ("sqlcerepl".Equals(cab.PrerequisiteName))
                    {
                        // Unlike the two branches above, this one assigns the flag directly and
                        // sets it to false when the replication component is missing.
                        skipPackage = sqlCeReplInstalled;
                    }
                }

                if (skipPackage)
                {
                    // A skipped package still uses four steps (copy started, copy completed,
                    // install started, install completed) so the progress count stays in line:
                    // three are skipped here and the fourth is reported below.
                    packageStepIndex += 3;

                    cab.CabInstallState = SmartCabInstallState.Installed;
                    if (this.installCabCompleted != null)
                    {
                        this.installCabCompleted.Invoke(this, new InstallationCompleteEventArgs
                        {
                            DisplayName = cab.DisplayName,
                            ProgressStep = packageStepIndex++
                        });
                    }

                    continue;
                }

                try
                {
                    // The Installing state is set only when someone is listening for copy-start,
                    // and the step index moves forward only inside this block.
                    if (this.copyFileStarted != null)
                    {
                        cab.CabInstallState = SmartCabInstallState.Installing;
                        this.copyFileStarted(this, new CopyStartedEventArgs
                        {
                            DisplayName = cab.DisplayName,
                            ProgressStep = packageStepIndex++
                        });
                    }

                    this.rapiInstance.CopyFileToDevice(
                        cab.FullCabPath, Path.Combine(this.devicePathToCopyFile, cab.CabFileName), true);
                }
                catch (RAPIException ex)
                {
                    cab.CabInstallState = SmartCabInstallState.Error;

                    if (ex.Message.Equals("Could not create remote file "))
                    {
                        this.HandleThreadException(
                            new JsRapiExExceptionEventArgs(
                                new JsRapiExCreateRemoteFileException(
                                    Path.Combine(this.devicePathToCopyFile, cab.CabFileName), 
                                    "The application could not be copied to the device.")));
                    }
                    else if (ex.Message.Equals("Could not write to remote file "))
                    {
                        this.HandleThreadException(
                            new JsRapiExExceptionEventArgs(
                                new JsRapiExCreateRemoteFileException(
                                    Path.Combine(this.devicePathToCopyFile, cab.CabFileName), 
                                    "The copy operation was interrupted. Make sure the device is connected and try again.")));
                    }
                    else
                    {
                        this.HandleThreadException(
                            new JsRapiExExceptionEventArgs(new JsRapiExException("Unhandheld Exception", ex)));
                    }

                    // One failed copy ends the whole run, and InstallationDone is not raised.
                    return;
                }

                if (this.copyFileCompleted != null)
                {
                    this.copyFileCompleted(
                        this, 
                        new CopyCompleteEventArgs
                            {
                                DisplayName = cab.DisplayName, 
                                ProgressStep = packageStepIndex++
                            });
                }

                var installCabData = new InstallCabData();

                // Signed packages and unsecured devices both get the silent options; only an
                // unsigned package on a secured device is installed without /silent, and
                // PromptUser marks that same case.
                if (cab.IsSigned)
                {
                    installCabData.CabOptionsAndName = string.Format("{0}\"{1}\"", WceLoadSignedOptions, Path.Combine(this.devicePathToCopyFile, cab.CabFileName));
                }
                else if (this.UnSecureDevice)
                {
                    installCabData.CabOptionsAndName = string.Format("{0}\"{1}\"", WceLoadSignedOptions, Path.Combine(this.devicePathToCopyFile, cab.CabFileName));
                }
                else
                {
                    installCabData.CabOptionsAndName = string.Format("{0}\"{1}\"", WceLoadUnSignedOptions, Path.Combine(this.devicePathToCopyFile, cab.CabFileName));
                }

                if (this.installCabStarted != null)
                {
                    bool promptUser = !cab.IsSigned && !this.UnSecureDevice;

                    this.installCabStarted(
                        this, 
                        new InstallationStartedEventArgs
                            {
                                DisplayName = cab.DisplayName, 
                                ProgressStep = packageStepIndex++, 
                                PromptUser = promptUser
                            });
                }

                try
                {
                    // This calls the private overload directly, so installation is synchronous
                    // here, unlike the public InstallCab.
                    this.InstallCab(installCabData);
                }
                catch (JsRapiExFileNotFoundException ex)
                {
                    cab.CabInstallState = SmartCabInstallState.Error;
                    this.HandleThreadException(new JsRapiExExceptionEventArgs(ex));
                    return;
                }
                catch (JsRapiExUnsupportedOsException ex)
                {
                    cab.CabInstallState = SmartCabInstallState.Error;
                    this.HandleThreadException(new JsRapiExExceptionEventArgs(ex));
                    return;
                }
                catch (JsRapiExSecureDeviceException ex)
                {
                    cab.CabInstallState = SmartCabInstallState.Error;
                    this.HandleThreadException(new JsRapiExExceptionEventArgs(ex));
                    return;
                }
                catch (Exception ex)
                {
                    cab.CabInstallState = SmartCabInstallState.Error;
                    this.HandleThreadException(
                        new JsRapiExExceptionEventArgs(new JsRapiExException("Unhandheld Exception", ex)));
                    return;
                }

                // As with copy-start, the Installed state is set only when a completion handler is
                // attached.
                if (this.installCabCompleted != null)
                {
                    cab.CabInstallState = SmartCabInstallState.Installed;
                    this.installCabCompleted(
                        this, 
                        new InstallationCompleteEventArgs
                            {
                                DisplayName = cab.DisplayName, 
                                ProgressStep = packageStepIndex++
                            });
                }
            }

            if (this.installationDone != null)
            {
                this.installationDone(this, new EventArgs());
            }
        }

        /// <summary>
        /// Does the install.
        /// </summary>
        /// <param name="obj">
        /// The object.
        /// </param>
        private void DoInstall(object obj)
        {
            // The wrapper is unboxed back to the struct that the public InstallCab queued.
            var installCabData = (InstallCabData)obj;

            try
            {
                this.InstallCab(installCabData);
            }
            catch (JsRapiExFileNotFoundException ex)
            {
                this.HandleThreadException(new JsRapiExExceptionEventArgs(ex));
                return;
            }
            catch (JsRapiExUnsupportedOsException ex)
            {
                this.HandleThreadException(new JsRapiExExceptionEventArgs(ex));
                return;
            }
            catch (JsRapiExSecureDeviceException ex)
            {
                this.HandleThreadException(new JsRapiExExceptionEventArgs(ex));
                return;
            }
            catch (Exception ex)
            {
                this.HandleThreadException(
                    new JsRapiExExceptionEventArgs(new JsRapiExException("Unhandheld Exception", ex)));
                return;
            }

            if (this.installCabCompleted != null)
            {
                // The event's display name carries the option string and the quoted path, not a
                // friendly name, and no ProgressStep is set.
                this.installCabCompleted(this, new InstallationCompleteEventArgs { DisplayName = installCabData.CabOptionsAndName });
            }
        }

        /// <summary>
        /// Handles the thread exception.
        /// </summary>
        /// <param name="args">
        /// The <see cref="JsRapiExExceptionEventArgs"/> instance containing the event data.
        /// </param>
        private void HandleThreadException(JsRapiExExceptionEventArgs args)
        {
            if (this.jsRapiExExceptionHandler != null)
            {
                this.jsRapiExExceptionHandler(this, args);
            }
        }

        /// <summary>
        /// Private Method for install cab thread.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <exception cref="JsRapiExFileNotFoundException">
        /// Make Sure the JsRapiEx.dll path is valid and file exists on the device.
        /// </exception>
        /// <exception cref="JsRapiExSecureDeviceException">
        /// Unable to access the JsRapiEx.dll. Access is Denied.
        /// </exception>
        /// <exception cref="JsRapiExUnsupportedOsException">
        /// Installation to this device OS is not supprted. Minimum OS version is Windows Mobile 6.
        /// </exception>
        /// <exception cref="JsRapiExException">
        /// Unknown exception occured.
        /// </exception>
        private void InstallCab(InstallCabData data)
        {
            byte[] outputBuffer = new byte[0];
            // The struct is marshalled as a fixed 260-character field, so a longer option and path
            // string is cut short when sent to the device.
            byte[] inputBuffer = ConvertToByteArray(data);

            try
            {
                int result = this.rapiInstance.Invoke(this.devicePathToJsRapiEx, "InstallCab", inputBuffer, out outputBuffer);
                // The result value 2 is turned into FileNotFoundException, which the catch below
                // rethrows as the library-not-found error.
                if (result == 2)
                {
                    throw new FileNotFoundException("Unable to find file.", data.CabOptionsAndName);
                }
            }
            catch (COMException ex)
            {
                // A COMException with an error code not listed here is reported as an unknown
                // exception.
                if (ex.ErrorCode.Equals(-2147023746))
                {
                    throw new JsRapiExUnsupportedOsException(
                        "Installation to this device OS is not supprted. Minimum OS version is Windows Mobile 6.");
                }

                if (ex.ErrorCode.Equals(-2147024891))
                {
                    throw new JsRapiExSecureDeviceException("Device security is enabled.");
                }

                throw new JsRapiExException("Unknown exception occured", ex);
            }
            catch (FileNotFoundException)
            {
                throw new JsRapiExFileNotFoundException(
                    "Make Sure the JsRapiEx.dll path is valid and file exists on the device.");
            }
            catch (UnauthorizedAccessException ex)
            {
                throw new JsRapiExSecureDeviceException(
                    "Unable to access the JsRapiEx.dll. Access is Denied.", ex);
            }
            catch (Exception ex)
            {
                throw new JsRapiExException("Unknown exception occured", ex);
            }
        }

        /// <summary>
        /// Determines whether [is device un secure].
        /// </summary>
        /// <returns>
        /// True if device is unsecure; otherwise false.
        /// </returns>
        private bool IsDeviceUnSecure()
        {
            // The default is unsecured; a failing query result gives false only when it maps to
            // UnauthorizedAccessException.
            this.UnSecureDevice = true;
            string output;

            int result = this.rapiInstance.DeviceProcessConfigXml(
                "<wap-provisioningdoc>\r\n" + 
                "                            <characteristic type=\"SecurityPolicy\">\r\n" + 
                "                                    <parm-query name=\"4097\"/> \r\n" + 
                "                            </characteristic>\r\n" + 
                "                            </wap-provisioningdoc>", 
                out output);
            // A positive nonzero result does not throw, so the device stays marked as unsecured.
            if (result != 0)
            {
                try
                {
                    if (result < 0)
                    {
                        // ThrowExceptionForHR maps an access-denied HRESULT to
                        // UnauthorizedAccessException, not COMException, which is why the second
                        // catch tells a secured device apart.
                        Marshal.ThrowExceptionForHR(result);
                    }
                }
                catch (COMException ex)
                {
                    throw new JsRapiExSecureDeviceException(
                        "Device security COM exception See inner exception.", ex);
                }
                catch (UnauthorizedAccessException)
                {
                    this.UnSecureDevice = false;
                }
            }

            return this.UnSecureDevice;
        }

        #endregion

        /// <summary>
        /// The create process data.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct CreateProcessData
        {
            /// <summary>
            /// The Path to the file to install
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string ApplicationName;

            /// <summary>
            /// The command line options for the process.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string CommandLine;
        }

        /// <summary>
        /// The install cab data struct.
        /// Used for thread start argument.
        /// Install cab has only one call back.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct InstallCabData
        {
            /// <summary>
            /// The cab options and name .
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string CabOptionsAndName;
        }
    }
}
