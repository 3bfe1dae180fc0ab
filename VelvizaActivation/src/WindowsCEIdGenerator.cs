using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;

namespace Velviza.Activation
{
    /// <summary>
    /// Generates a unique ID string from a windows CE device
    /// </summary>
    public class WindowsCEIdGenerator
    {
        /// <summary>
        /// Twelve bytes is the buffer size stated for the GUID store variant of the device ID call.
        /// </summary>
        private const int IdLength = 12;

        /// <summary>
        /// Gets a device unique ID use for activation purposes
        /// </summary>
        /// <param name="applicationSalt">
        /// The string specifying the salt to use when crytographically generating the device ID.  The system
        /// requires that this parameter must be at least 8 bytes in length.  If this parameter is not passed, 
        /// a system default salt string will be used and the HRESULT code will be S_OK.  When passing this 
        /// value, specify the salt using the ASCII character encoding, not Unicode. Whether this parameter 
        /// is specified or the default salt is used, the HRESULT value will be S_OK.
        /// </param>
        /// <param name="applicationSaltSize">
        /// The number of bytes to be used as the salt.
        /// </param>
        /// <param name="idVersion">
        /// The identifier of the functionality being used. This can be IDEVICEUNIQUEID_GUID_STORE or 
        /// IDEVICEUNIQUEID_HW_KEY_1, IDEVICEUNIQUEID_DEVICE_MANAGEMENT, and IDEVICEUNIQUEID_KEY_2. 
        /// Only IDEVICEUNIQUEID_GUID_STORE is supported.
        /// </param>
        /// <param name="id">Destination of the device ID.</param>
        /// <param name="idSize">
        /// Size of the buffer pointed to by ppbID. ppbID must be at least 20 bytes in size if using 
        /// IDEVICEUNIQUEID_DEVICE_MANAGEMENT or IDEVICEUNIQUEID_KEY_2. For IDEVICEUNIQUEID_GUID_STORE it is 12 bytes.
        /// On return, this parameter will contain the actual number of bytes that were written to the buffer.
        /// </param>
        /// <returns>
        /// Returns an HRESULT indicating success or failure of the function.
        /// </returns>
        /// <remarks>
        ///  This function is referenced in http://msdn.microsoft.com/en-us/library/aa514049.aspx
        /// </remarks>
        [DllImport("coredll.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int GetDeviceUniqueID(
            /*IN [size_is(cbApplicationData)] */byte[] applicationSalt,
            /*IN*/ int applicationSaltSize,
            /*IN*/ int idVersion,
            /* [size_is(*pcbDeviceID), out]*/[In, Out] byte[] id,
            /*OUT*/ out uint idSize);

        /// <summary>
        /// Returns a unique ID for the device
        /// </summary>
        /// <param name="salt">
        /// The string salt to use when creating the unique device ID. This must be at least 4 characters in length
        /// or an argument exception will be thrown.
        /// </param>
        /// <returns>
        /// Returns a unique ID for the device in the form XXXX-XXXX-XXXX using
        /// the specified salt
        /// </returns>
        public string GetUniqueId(string salt)
        {
            StringBuilder sbID = new StringBuilder();
            UnicodeEncoding ue = new UnicodeEncoding();
            // UnicodeEncoding is UTF-16, two bytes per character, so the 8-byte minimum means at
            // least 4 characters. The salt bytes passed to the call depend on this encoding, so
            // switching encodings changes every device ID.
            byte[] abSaltedData = ue.GetBytes(salt);

            // check salt length
            if (abSaltedData.Length < 8)
            {
                // Four characters is the 8-byte minimum expressed in UTF-16 characters.
                int requiredLength = 4;
                string exceptionMessage =
                    string.Format(
                        "Unable to use application salt. The application salt string must be at least {0} characters in length",
                        requiredLength);
                throw new ArgumentException(exceptionMessage, salt);
            }

            // Twelve bytes give 24 hex digits after BitConverter.ToString and dash removal. Only
            // the last 12 digits, the last 6 bytes, form the key; e.g. 0123456789AB becomes
            // 0123-4567-89AB after the two inserts.
            byte[] idBuffer = new byte[IdLength];
            uint cb = 0;

            try
            {
                // get device ID
                cb = (uint) idBuffer.Length;
                // The value 1 selects the GUID store variant, the only one supported, and it
                // writes 12 bytes.
                GetDeviceUniqueID(
                    abSaltedData,
                    abSaltedData.Length, 
                    1, // use IDEVICEUNIQUEID_GUID_STORE
                    idBuffer,
                    out cb);
            }
            catch (Win32Exception)
            {
                throw;
            }

            // Convert to string
            sbID.Append(BitConverter.ToString(idBuffer));

            // Remove the -'s in between
            sbID = sbID.Replace("-", string.Empty);

            // Make sure our id is at least 12 chars long
            if (sbID.Length < IdLength)
            {
                throw new Exception(
                    string.Format("Unable to obtain registration code with length of {0} characters", IdLength));
            }

            // Take last 12 chars of id
            string key = sbID.ToString().Substring((sbID.Length - IdLength), IdLength);

            // Add '-' at the 4th position
            key = key.Insert(4, "-");

            // Add '-' at the 9th position
            key = key.Insert(9, "-");

            // Return our string id
            return key;
        }
    }
}
