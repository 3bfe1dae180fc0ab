using System;

namespace Velviza.Gps.Strings
{
    /// <summary>
    /// The StringVerifier class verifies that a gps string has a valid checksum.
    /// </summary>
    public sealed class StringVerifier
    {
        /// <summary>
        /// Calculates a string check sum.
        /// </summary>
        /// <param name="gpsString">Garmin gps string to check</param>
        /// <returns>Returns checksum</returns>
        public string CalculateStringCheckSum(string gpsString)
        {
            // XOR of every character between the '$' and the '*'.
            int checkSum = 0;
            foreach (var currentChar in gpsString)
            {
                // Any '$' is skipped, not only the leading one.
                if (currentChar == '$')
                {
                    continue; // don't include the leading $
                }
                if (currentChar == '*')
                {
                    // Stops at the first '*'; with no '*' the whole string is included.
                    break;
                }

                // Starting from the first byte is the same as XOR with 0, so the result is
                // unchanged by this branch.
                if (checkSum == 0)
                {
                    checkSum = Convert.ToByte(currentChar); // no use in exclude or + opertaion it with 0
                }
                else
                {
                    checkSum ^= Convert.ToByte(currentChar);
                }
            }

            // Two uppercase hex digits, e.g. 10 gives "0A", to match the form in the sentence.
            return checkSum.ToString("X2");
        }

        /// <summary>
        /// Verifies that the gps string has the correct checksum.
        /// </summary>
        /// <param name="gpsString">Garmin gps string to check</param>
        /// <returns>Returns true if the string has the correct checksum</returns>
        public bool IsGpsStringValid(string gpsString)
        {
            var parser = new StringParser();
            var stringChecksum = parser.GetChecksum(gpsString);
            var calculatedChecksum = CalculateStringCheckSum(gpsString);
            // A sentence with no checksum, or one that is not two characters long, gets an empty
            // string here and never matches, since the calculated value always has two digits.
            return stringChecksum == calculatedChecksum;
        }
    }
}
