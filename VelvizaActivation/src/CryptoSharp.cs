using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Velviza.Activation
{
    /// <summary>
    /// Handles encoding & decoding of activation codes
    /// </summary>
    public class CryptoSharp
    {

        /// <summary>
        /// Length of a decryption string
        /// </summary>
        public const int DecryptionHexKeyLength = 48;

        /// <summary>
        /// Length of a string to encrypt
        /// </summary>
        public const int TextToEncryptLength = 16;


        /// <summary>
        /// This array is both the DES key and the IV, so it must encode to exactly 8 bytes, the DES
        /// key and block size. Changing its content changes every ciphertext and invalidates all
        /// activation codes already issued.
        /// </summary>
        private static readonly Byte[] Bytes = Encoding.ASCII.GetBytes("CHANGEME");
        private string _sCryptedString;
        private string _sOriginalString;

        /// <summary>
        /// Constructs a CryptoSharp object
        /// </summary>
        public CryptoSharp()
        {
            _sOriginalString = "";
            _sCryptedString = "";
        }

        /// <summary>
        /// Encrypts a 16-character string
        /// </summary>
        /// <param name="textToEncrypt">
        /// The string to be encrypted
        /// </param>
        /// <returns>Returns encrypted string in hex</returns>
        public string Encrypt(string textToEncrypt)
        {
            _sOriginalString = textToEncrypt;
            if (string.IsNullOrEmpty(_sOriginalString))
            {
                throw new InvalidOperationException("The string which needs to be encrypted cannot be null.");
            }

            // Length counts characters, not bytes. The 48-digit result depends on each character
            // writing as one byte through the StreamWriter's UTF-8 encoding.
            if (textToEncrypt.Length != CryptoSharp.TextToEncryptLength)
            {
                throw new ArgumentOutOfRangeException("The string must be exactly " + CryptoSharp.TextToEncryptLength + " characters long.");
            }
            // Sixteen plaintext bytes fill two 8-byte DES blocks, and the default PKCS7 padding
            // then appends a full third block. The output is 24 bytes, or 48 hex digits, which
            // matches DecryptionHexKeyLength.
            DESCryptoServiceProvider objCryptoProvider = new DESCryptoServiceProvider();
            MemoryStream msEncode = new MemoryStream();
            CryptoStream csEncode = new CryptoStream(msEncode,
                                objCryptoProvider.CreateEncryptor(Bytes, Bytes),
                                CryptoStreamMode.Write);
            StreamWriter swEncode = new StreamWriter(csEncode);
            swEncode.Write(_sOriginalString);
            swEncode.Flush();

            // This writes the final padded block; reading msEncode before it would miss the last
            // block.
            csEncode.FlushFinalBlock();
            swEncode.Flush();

            // GetBuffer can be larger than the written data, so Length limits the bytes that are
            // converted.
            _sCryptedString = Convert.ToBase64String(msEncode.GetBuffer(), 0, (int)msEncode.Length);
            string hexEncoded = ByteArrayToHexString(msEncode.GetBuffer(), (int)msEncode.Length);
            return hexEncoded;
        }

        /// <summary>
        /// Decrypts an hexadecimal string
        /// </summary>
        /// <param name="hexToDecrypt">
        /// The hex string to be decrypted
        /// </param>
        /// <returns>Returns the decrypted string</returns>

        public string Decrypt(string hexToDecrypt)
        {
            _sOriginalString = hexToDecrypt;
            if (string.IsNullOrEmpty(_sOriginalString))
            {
                throw new InvalidOperationException("The string which needs to be decrypted cannot be null.");
            }

            // This check also guarantees the even digit count that HexStringToByteArray needs.
            if (_sOriginalString.Length != CryptoSharp.DecryptionHexKeyLength)
            {
                throw new ArgumentOutOfRangeException("The string which needs to be decrypted must be exactly " +
                       CryptoSharp.DecryptionHexKeyLength + " in length.");
            }

            byte[] bDecrypt = HexStringToByteArray(_sOriginalString);
            _sOriginalString = Convert.ToBase64String(bDecrypt, 0, bDecrypt.Length);
            DESCryptoServiceProvider objCryptoProvider = new DESCryptoServiceProvider();
            MemoryStream msDecode = new MemoryStream(Convert.FromBase64String(_sOriginalString));
            // This decrypts with the same key and IV as Encrypt. A wrong final block normally
            // fails the padding check and throws CryptographicException, which the activation
            // callers turn into false.
            CryptoStream csDecode = new CryptoStream(msDecode,
                            objCryptoProvider.CreateDecryptor(Bytes, Bytes),
                            CryptoStreamMode.Read);

            StreamReader srDecode = new StreamReader(csDecode);

            _sCryptedString = srDecode.ReadToEnd();
            return _sCryptedString;
        }

        /// <summary>
        /// Converts a hex string to a byte array
        /// </summary>
        /// <param name="hexString">
        /// The hex string to convert
        /// </param>
        /// <returns>
        /// The byte array that has the string converted to it
        /// </returns>
        private static byte[] HexStringToByteArray(string hexString)
        {
            // The input must have even length, because an odd count would read past the end on the
            // last pair. A non-hex character makes byte.Parse throw FormatException.
            byte[] bytes = new byte[hexString.Length / 2];

            for (int i = 0; i < hexString.Length; i += 2)
            {
                bytes[i / 2] = byte.Parse(hexString[i] + hexString[i + 1].ToString(), System.Globalization.NumberStyles.HexNumber);
            }

            return bytes;
        }

        /// <summary>
        /// Converts a byte array to a hex string
        /// </summary> 
        /// <param name="bytes">
        /// The byte array to convert
        /// </param>
        /// <param name="length">
        /// The number of bytes in the array to convert
        /// </param>
        /// <returns>
        /// The converted string
        /// </returns>
        private static string ByteArrayToHexString(byte[] bytes, int length)
        {
            // Only the first length bytes are read. Each byte becomes two uppercase digits, e.g.
            // 0x0A gives "0A", so the result is 2 × length characters and comparisons against it
            // are case-sensitive.
            StringBuilder stringBuilder = new StringBuilder(length);
            for (int i = 0; i < length; i++)
            {
                stringBuilder.Append(string.Format("{0:X2}", bytes[i]));
            }
            return stringBuilder.ToString();
        }
    }
}
