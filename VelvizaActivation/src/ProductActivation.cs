using System;

namespace Velviza.Activation
{
    /// <summary>
    /// Handles product activation
    /// </summary>
    public static class ProductActivation
    {
        /// <summary>
        /// Identifies the product that is targeted for activation
        /// </summary>
        public enum ProductId
        {
            /// <summary/>
            NoteTaking,
            /// <summary/>
            FieldLayout
        }
        
        /// <summary>
        /// Salt used for FieldLayout mobile device identification
        /// </summary>
        public const string FieldLayoutSalt = "^$@FRSFL@$^";
        
        /// <summary>
        /// Token indicating a valid field layout registration code
        /// </summary>
        private const string FieldLayoutToken = "FLB0";

        
        /// <summary>
        /// Salt used for device identificaiton
        /// </summary>
        public const string FrsMobileSalt = "^$@FRSMB@$^";

        /// <summary>
        /// Token indicating a valid FRS Mobile registration code
        /// </summary>
        private const string FrsMobileToken = "FMB0";

        /// <summary>
        /// Determines whether the activation code is valid for the registration code given
        /// </summary>
        /// <param name="registrationCode">
        /// Registration code
        /// </param>
        /// <param name="activationCode">
        /// Activation code
        /// </param>
        /// <returns>
        /// True if the activation code is valid
        /// </returns>
        public static bool IsActivationCodeValid(string registrationCode, string activationCode)
        {
            try
            {
                // Encrypt the registration code & split into 2 parts at position 40
                CryptoSharp cryptoSharp = new CryptoSharp();
                // The registration code must be exactly 16 characters here. Dashes are not
                // removed, so a 19-character dashed code throws in Encrypt and the method returns
                // false.
                string sEncryptedCode = cryptoSharp.Encrypt(registrationCode);
                // The 48-digit ciphertext splits into 40 digits (first 20 bytes) and an 8-digit
                // tail (last 4 bytes), and that tail is the activation code. Joining the caller's
                // code to the head must rebuild a decryptable 48 digits; any other code length
                // throws in Decrypt.
                string sDecrypted = cryptoSharp.Decrypt(sEncryptedCode.Substring(0, 40) + activationCode);
                // String equality is ordinal and case-sensitive, so the activation code must be
                // uppercase hex.
                return (activationCode == sEncryptedCode.Substring(40) && sDecrypted == registrationCode);
            }
            catch (Exception)
            {
                // Incorrect code generates an exception
                return false;
            }
        }

        /// <summary>
        /// Creates a product registration code of the form
        /// FMB0-unique mobile device id (12 chars)
        /// </summary>
        /// <param name="productId">
        /// Specified the product id
        /// </param>
        /// <param name="uniqueDeviceId">
        /// The unique device identifier.
        /// </param>
        /// <returns>The product registration code</returns>
        public static String CreateProductRegistrationCode(ProductId productId, string uniqueDeviceId)
        {
          
            // An empty device ID yields an empty code, which Encrypt rejects, so activation can
            // never succeed for it.
            if (string.IsNullOrEmpty(uniqueDeviceId))
            {
                return string.Empty;
            }

            switch (productId)
            {
                case ProductId.NoteTaking:
                    // With a 14-character "XXXX-XXXX-XXXX" ID this gives 19 characters,
                    // "FMB0-XXXX-XXXX-XXXX". Removing the dashes leaves the 16 characters that
                    // Encrypt requires.
                    return FrsMobileToken + '-' + uniqueDeviceId;
                case ProductId.FieldLayout:
                    return FieldLayoutToken + '-' + uniqueDeviceId;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Determines whether the FRSMobile app is activated using a
        /// registration code and activation code
        /// </summary>
        /// <param name="registrationCode">
        /// The FRSMobile registration code
        /// </param>
        /// <param name="activationCode">
        /// The FRSMobile activation code
        /// </param>
        /// <returns>
        /// True if the FRSMobile app is activated with the supplied credentials
        /// </returns>
        public static bool IsFrsMobileActivated(string registrationCode, string activationCode)
        {
            if (string.IsNullOrEmpty(activationCode))
            {
                return false;
            }

            // This lets the 8-digit code be entered in dash-separated groups; after stripping,
            // only 8 characters may remain.
            activationCode = activationCode.Replace("-", string.Empty);

            if (string.IsNullOrEmpty(registrationCode))
            {
                // If the code is not specified, obtain the device's native registration key 
                registrationCode = GetRegistrationCodeForFrsMobile();
                if (string.IsNullOrEmpty(registrationCode))
                {
                    // No registration key could be obtained - deactivate
                    return false;
                }
            }

            // Stripping the three dashes from a 19-character code leaves 16 characters, so stored
            // codes with or without dashes are treated the same.
            registrationCode = registrationCode.Replace("-", string.Empty);
            try
            {
                // Encrypt the registration code & split into 2 parts at position 40
                CryptoSharp cryptoSharp = new CryptoSharp();
                // The same 40/8 split as in IsActivationCodeValid applies here.
                string sEncryptedCode = cryptoSharp.Encrypt(registrationCode);
                string sDecrypted = cryptoSharp.Decrypt(sEncryptedCode.Substring(0, 40) + activationCode);
                return (activationCode == sEncryptedCode.Substring(40) && sDecrypted == registrationCode);
            }
            catch (Exception)
            {
                // Incorrect code generates an exception
                return false;
            }
        }

        /// <summary>
        /// Gets the registration code for FieldLayout
        /// </summary>
        /// <returns>The registration code for FieldLayout</returns>
        public static string GetRegistrationCode()
        {
            WindowsCEIdGenerator wceIdGenerator = new WindowsCEIdGenerator();
            // The salt is passed to the device ID call, so each product gets its own ID and
            // registration code on the same device. Changing a salt changes the IDs and
            // invalidates issued codes.
            string idFieldLayout = wceIdGenerator.GetUniqueId(FieldLayoutSalt);
            return CreateProductRegistrationCode(ProductId.FieldLayout, idFieldLayout);
        }

        /// <summary>
        /// Gets the registration code for FRSMobile
        /// </summary>
        /// <returns>The registration code</returns>
        public static string GetRegistrationCodeForFrsMobile()
        {
            WindowsCEIdGenerator wceIdGenerator = new WindowsCEIdGenerator();
            string idFrsMobile = wceIdGenerator.GetUniqueId(FrsMobileSalt);
            // NoteTaking is the product id that maps to the FMB0 token.
            return CreateProductRegistrationCode(ProductId.NoteTaking, idFrsMobile);
        }
    }
}
