using System;
using Velviza.Activation;

namespace Velviza.Frs.FieldLayout
{
    /// <summary>
    /// Static class used to generate a registration code based on the Windows CE unique hardware id
    /// </summary>
    public static class ProductActivation
    {
        private const string FieldLayoutSalt = "FIELD_LAYOUT_SALT_PLACEHOLDER";
        private const string FieldLayoutToken = "FLB0";

        /// <summary>
        /// Determines whether activation code is valid.
        /// </summary>
        /// <param name="registrationCode">The registration code.</param>
        /// <param name="activationCode">The activation code.</param>
        /// <returns>
        ///   <c>true</c> if [is activation code valid] [the specified registration code]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsActivationCodeValid(string registrationCode, string activationCode)
        {
            // Hyphens are not removed here, so both codes are compared exactly as given.
            try
            {
                var c = new CryptoSharp();
                var encryptedUserCode = c.Encrypt(registrationCode);
                // The activation code is everything after the first 40 characters of the encrypted
                // registration code. Decrypting that prefix plus the supplied code must give back
                // the registration code. An encrypted result shorter than 40 characters throws and
                // is reported as invalid.
                var decryptedActivationCode = c.Decrypt(encryptedUserCode.Substring(0, 40) + activationCode);

                return activationCode == encryptedUserCode.Substring(40) && decryptedActivationCode == registrationCode;
            }
            catch (Exception)
            {
                //If an exception occurred while processing the code, then something is wrong.
                return false;
            }
        }

        public static bool IsFieldLayoutActivated(string registrationCode, string activationCode)
        {
            if (string.IsNullOrEmpty(activationCode))
            {
                return false;
            }

            // Hyphens are stripped from both codes, so "FLB0-" and "FLB0" forms compare alike.
            activationCode = activationCode.Replace("-", string.Empty);

            if (string.IsNullOrEmpty(registrationCode))
            {
                // An empty registration code falls back to the code for this device.
                registrationCode = GetRegistrationCode();
                if (string.IsNullOrEmpty(registrationCode))
                {
                    return false;
                }
            }
            registrationCode = registrationCode.Replace("-", string.Empty);

            try
            {
                var c = new CryptoSharp();
                var encryptedRegCode = c.Encrypt(registrationCode);
                var decryptedActivationCode = c.Decrypt(encryptedRegCode.Substring(0, 40) + activationCode);

                return activationCode == encryptedRegCode.Substring(40) && decryptedActivationCode == registrationCode;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string GetRegistrationCode()
        {
            WindowsCEIdGenerator generator = new WindowsCEIdGenerator();
            string id = generator.GetUniqueId(FieldLayoutSalt);
            // The hyphen after the token is cosmetic, because IsFieldLayoutActivated strips it
            // before checking.
            return FieldLayoutToken + "-" + id;
        }
    }
}
