/*
 * Moves a system data file between the handheld and a per-user desktop folder, and checks product
 * activation codes. The copy and delete methods rebuild the desktop path from the user's roaming
 * application data folder each time and work through the injected FileUtilities. Any exception
 * thrown inside their try blocks becomes a false result. The validation methods strip dashes
 * before passing registration number and code to ProductActivation. GetRegistrationCodeViaJsRapiEx
 * reads a device id through JsRapiEx to build a registration code.
 */
namespace Velviza.FRS.Datalink.Base.Logic
{
    using System;
    using System.IO;
    using Velviza.Activation;
    using JsRapiExtension;

    public class ActivationController
    {
        private const string HandheldSystemDataPathAndName = @"\Application Data\Velviza Systems\FRS\systemdata.xml";
        private const string HandheldSystemDataPath = @"\Application Data\Velviza Systems\FRS";

        private const string SystemDataFileName = "systemdata.xml";
        private const string SystemDataFilePath = @"Velviza Systems\FRS";

        private readonly FileUtilities _fileUtilities;
        /// <summary>
        /// Holds the desktop folder after CopyRemoteSystemDataFile, but the full file path after
        /// CopyToRemoteSystemDataFile. Each method sets it before use, so neither relies on the
        /// other's value.
        /// </summary>
        private string _systemDataLocalPath;

        public ActivationController(FileUtilities fileUtilities)
        {
            _fileUtilities = fileUtilities;
        }

        public string NoteTakingActivationCode { get; set; }

        public string NoteTakingRegistrationNumber { get; set; }

        public string FieldLayoutActivationCode { get; set; }

        public string FieldLayoutRegistrationNumber { get; set; }

        public bool CopyRemoteSystemDataFile()
        {
            var localAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            _systemDataLocalPath = Path.Combine(localAppDataFolder, SystemDataFilePath);
            // The folder is created before the try block, so a failure to create it throws instead
            // of returning false.
            if (!Directory.Exists(_systemDataLocalPath))
                Directory.CreateDirectory(_systemDataLocalPath);

            try
            {
                _fileUtilities.CopyRemoteFileToLocal(HandheldSystemDataPathAndName, _systemDataLocalPath, true);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public bool DeleteLocalSystemDataFile()
        {
            var localAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            var systemDataLocalPath = Path.Combine(localAppDataFolder, SystemDataFilePath);
            // Uses locals rather than the field, so the stored path is left unchanged. A file that
            // is already absent counts as success.
            var systemDataFilePath = Path.Combine(systemDataLocalPath, SystemDataFileName);

            try
            {
                if (File.Exists(systemDataFilePath))
                    _fileUtilities.DeleteLocalFile(systemDataFilePath);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public bool CopyToRemoteSystemDataFile()
        {
            var localAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            _systemDataLocalPath = Path.Combine(localAppDataFolder, SystemDataFilePath);
            // Here the path ends with the file name, because a single file is copied into the
            // handheld folder.
            _systemDataLocalPath = Path.Combine(_systemDataLocalPath, SystemDataFileName);

            try
            {
                //if systemdata datapath does not exist on handdheld, create it
                if (!_fileUtilities.ValidateRemoteFilePath(HandheldSystemDataPath))
                    _fileUtilities.CreateRemoteDirectory(HandheldSystemDataPath);

                // The remote folder is checked and created before the copy so it has a target. A
                // failure in either step or in the copy returns false.
                _fileUtilities.CopyLocalFileToRemote(_systemDataLocalPath, HandheldSystemDataPath, true);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public bool ValidateActivationCode(string noteTakingActivationCode, string noteTakingRegistrationNumber)
        {
            if (!string.IsNullOrEmpty(noteTakingActivationCode) && !string.IsNullOrEmpty(noteTakingRegistrationNumber))
            {
                // Dashes are removed from both inputs, so "ABCD-1234" and "ABCD1234" validate the
                // same. A null or empty argument returns false without calling ProductActivation.
                noteTakingRegistrationNumber = noteTakingRegistrationNumber.Replace("-", string.Empty);
                noteTakingActivationCode = noteTakingActivationCode.Replace("-", string.Empty);

                // ProductActivation takes the registration number first and the code second, the
                // reverse of this method's parameters.
                if (ProductActivation.IsActivationCodeValid(noteTakingRegistrationNumber, noteTakingActivationCode))
                    return true;
            }

            return false;
        }

        public bool ValidateActivationCodeForFieldLayout(string fieldLayoutActivationCode, string fieldLayoutRegistrationNumber)
        {
            if (!string.IsNullOrEmpty(fieldLayoutActivationCode) && !string.IsNullOrEmpty(fieldLayoutRegistrationNumber))
            {
                fieldLayoutRegistrationNumber = fieldLayoutRegistrationNumber.Replace("-", string.Empty);
                fieldLayoutActivationCode = fieldLayoutActivationCode.Replace("-", string.Empty);

                // Same rules as ValidateActivationCode, applied to the field layout pair.
                return ProductActivation.IsActivationCodeValid(fieldLayoutRegistrationNumber, fieldLayoutActivationCode);
            }

            return false;
        }

        /// <summary>
        /// Any product id other than NoteTaking or FieldLayout leaves deviceId empty, and the registration code is
        /// still created from that empty value.
        /// </summary>
        public string GetRegistrationCodeViaJsRapiEx(ProductActivation.ProductId productId, JsRapiEx jsRapiEx)
        {
            var deviceId = string.Empty;
            // Each known product passes its own fixed argument string to GetDeviceId.
            switch (productId)
            {
                case ProductActivation.ProductId.NoteTaking:
                    deviceId = jsRapiEx.GetDeviceId("^$@FRSMB@$^");
                    break;
                case ProductActivation.ProductId.FieldLayout:
                    deviceId = jsRapiEx.GetDeviceId("^$@FRSFL@$^");
                    break;
            }

            return ProductActivation.CreateProductRegistrationCode(productId, deviceId);
        }
    }
}
