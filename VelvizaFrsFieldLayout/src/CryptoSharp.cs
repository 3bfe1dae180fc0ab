/*
 * Turns a 16-character string into a 48-character uppercase hex string with DES, and turns such
 * hex back into text, using the fixed byte array in Bytes as both key and initialization vector.
 * Encrypt writes the text through a CryptoStream into memory and hex-encodes the resulting bytes.
 * Decrypt parses the hex into bytes and reads them back through a decrypting CryptoStream. The two
 * length constants tie the methods together, since a valid Encrypt result is exactly what Decrypt
 * accepts.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Velviza.Frs.FieldLayout
{
    /// <summary>
    /// Simple class to encrypt a string using the DES algorithm which is contained within the .NET
    /// Framework
    /// </summary>
    public class CryptoSharp
    {
        #region Constants

        /// <summary>
        /// Used as both DES key and IV, and DES requires eight bytes for each; changing it makes
        /// earlier hex output undecryptable.
        /// </summary>
        private static readonly byte[] Bytes = Encoding.ASCII.GetBytes("CHANGEME");
        /// <summary>
        /// 16 single-byte characters encode to 16 bytes, padding adds a full 8-byte DES block to
        /// give 24 bytes, and each byte becomes two hex digits: 24 × 2 = 48.
        /// </summary>
        public const int DecryptionHexKeyLength = 48;
        public const int TextToEncryptLength = 16;

        #endregion Constants

        #region Private Fields
        private string _cryptedString;
        private string _originalString;
        #endregion Private Fields

        #region Constructors
        public CryptoSharp()
        {
            _originalString = "";
            _cryptedString = "";
        }
        #endregion Constructors

        #region Public Methods
        public string Encrypt(string textToEncrypt)
        {
            _originalString = textToEncrypt;

            if (string.IsNullOrEmpty(_originalString))
            {
                throw new InvalidOperationException("The string which needs to be encrypted cannot be null.");
            }

            if(textToEncrypt.Length!=TextToEncryptLength)
            {
                throw new ArgumentOutOfRangeException("The string must be exactly " + TextToEncryptLength + " characters long.");
            }

            var cryptor = new DESCryptoServiceProvider();
            var encryptedMemoryStream = new MemoryStream();
            var encryptor = new CryptoStream(encryptedMemoryStream, cryptor.CreateEncryptor(Bytes, Bytes)
                                             , CryptoStreamMode.Write);
            var writer = new StreamWriter(encryptor);
            
            writer.Write(_originalString);
            writer.Flush();
            // Pads and writes the last block; without it the output would be short and Decrypt
            // would fail.
            encryptor.FlushFinalBlock();
            writer.Flush();

            // GetBuffer can return more than the written bytes, so only the stream's Length is
            // encoded.
            _cryptedString = Convert.ToBase64String(encryptedMemoryStream.GetBuffer(), 0, (int)encryptedMemoryStream.Length);
            var hexString = ByteArrayToHexString(encryptedMemoryStream.GetBuffer(), (int)encryptedMemoryStream.Length);

            return hexString;
        }

        public string Decrypt(string hexToDecrypt)
        {
            _originalString = hexToDecrypt; 

            if (string.IsNullOrEmpty(_originalString))
            {
                throw new InvalidOperationException("The string which needs to be decrypted cannot be null.");
            }

            if (_originalString.Length != DecryptionHexKeyLength)
            {
                throw new ArgumentOutOfRangeException("The string which needs to be decrypted must be exactly " + DecryptionHexKeyLength + " in length.");
            }

            // Throws FormatException if any character pair is not hex.
            byte[] bytes = HexStringToByteArray(_originalString);
            _originalString = Convert.ToBase64String(bytes, 0, bytes.Length);
            

            var cryptor = new DESCryptoServiceProvider();
            var encryptedMemoryStream = new MemoryStream(Convert.FromBase64String(_originalString));
            var encryptor = new CryptoStream(encryptedMemoryStream, cryptor.CreateDecryptor(Bytes, Bytes), CryptoStreamMode.Read);
            var writer = new StreamReader(encryptor);

            // Reading to the end decrypts and strips the padding, decoding the bytes as UTF-8.
            _cryptedString = writer.ReadToEnd();

            return _cryptedString;
        }
        #endregion Public Methods

        #region Private Methods
        private static byte[] HexStringToByteArray(String hexString)
        {
            byte[] bytes = new byte[hexString.Length / 2];

            for (var i = 0; i < hexString.Length; i += 2)
            {
                // Each pair of characters becomes one byte, so "0A" gives 10; the 48-character
                // check in Decrypt guarantees an even length.
                bytes[i / 2] = byte.Parse(hexString[i] + hexString[i + 1].ToString(), System.Globalization.NumberStyles.HexNumber);
            }

            return bytes;
        }

        private static string ByteArrayToHexString(byte[] bytes, int length)
        {
            var builder = new StringBuilder(length);

            for (var i = 0; i < length; i++)
            {
                // X2 writes two uppercase digits per byte, so 10 gives "0A" and the result is
                // twice length long.
                builder.Append(string.Format("{0:X2}", bytes[i]));
            }

            return builder.ToString();
        }
        #endregion Private Methods
    }
}
