using System;
using System.Globalization;

namespace Velviza.Gps.Strings
{
    /// <summary>
    /// Helper class that parses strings to more usable data types.
    /// </summary>
    public class StringParser
    {
        /// <summary>
        /// Parses the UTC time from a string.
        /// The coordinated universal time is GPS time.
        /// </summary>
        /// <param name="timeString">The UTC time as a string.</param>
        /// <returns>Returns the UTC time as a DateTime.</returns>
        public DateTime GetUtcTime(string timeString)
        {
            // Only the time comes from the sentence; the date comes from the UTC clock, so near
            // midnight the date may not match the UTC time.
            var now = DateTime.UtcNow;
            var stringArray = timeString.Split('.');
            var hour = 0;
            var minute = 0;
            var second = 0;
            var millisecond = 0;
            // The time part must be exactly six digits (hhmmss); otherwise all three fields stay
            // 0.
            if (stringArray.Length >= 1 && stringArray[0].Length == 6)
            {
                try
                {
                    hour = int.Parse(stringArray[0].Substring(0, 2));
                    minute = int.Parse(stringArray[0].Substring(2, 2));
                    second = int.Parse(stringArray[0].Substring(4, 2));
                }
                catch (FormatException)
                {
                }
            }
            if (stringArray.Length >= 2)
            {
                try
                {
                    // The fraction is read as thousandths of a second, so ".5" gives 500
                    // milliseconds and ".1234" gives 123.
                    millisecond = int.Parse(stringArray[1].PadRight(3, '0').Substring(0, 3));
                }
                catch (FormatException)
                {
                }
            }
            // Values out of range, such as hour 25, throw here because only FormatException is
            // caught above.
            return new DateTime(now.Year, now.Month, now.Day, hour, minute, second, millisecond);
        }

        /// <summary>
        /// Parses a date from a string.
        /// </summary>
        /// <param name="dateString">The date as a string.</param>
        /// <returns>Returns the date as a DateTime.</returns>
        public DateTime GetDate(string dateString)
        {
            // Format ddmmyy; any other length gives DateTime.MinValue.
            if (dateString.Length == 6)
            {
                var day = int.Parse(dateString.Substring(0, 2));
                var month = int.Parse(dateString.Substring(2, 2));
                var year = int.Parse(dateString.Substring(4, 2));
                // Two-digit year pivot: 41–99 map to 1941–1999, 00–40 to 2000–2040.
                if (year > 40)
                {
                    year += 1900;
                }
                else
                {
                    year += 2000;
                }
                return new DateTime(year, month, day);
            }
            return default(DateTime);
        }

        /// <summary>
        /// Parses the direction from a string.
        /// </summary>
        /// <param name="directionString">The direction as a string.</param>
        /// <returns>Returns the direction as a Direction.</returns>
        public Direction GetDirection(string directionString)
        {
            if ("N".Equals(directionString))
            {
                return Direction.North;
            }
            if ("E".Equals(directionString))
            {
                return Direction.East;
            }
            if ("S".Equals(directionString))
            {
                return Direction.South;
            }
            if ("W".Equals(directionString))
            {
                return Direction.West;
            }
            return Direction.Unknown;
        }

        /// <summary>
        /// Parses the position fix indicator from a string.
        /// </summary>
        /// <param name="fixIndicatorString">The position fix indicator as a string.</param>
        /// <returns>Returns the position fix indicator as a PositionFixIndicator.</returns>
        public PositionFixIndicator GetPositionFixIndicator(string fixIndicatorString)
        {
            // An empty or non-numeric field gives 0 and so reads as FixUnavailable.
            var fixIndicator = GetInt(fixIndicatorString);
            const int failedFixIndicator = 0; // GPS fix was not able to be found.
            if (failedFixIndicator.Equals(fixIndicator))
            {
                return PositionFixIndicator.FixUnavailable;
            }
            const int gpsFixIndicator = 1; // GPS fix was able to be found.
            if (gpsFixIndicator.Equals(fixIndicator))
            {
                return PositionFixIndicator.GpsSpsFix;
            }
            const int diffGpsFixIndicator = 2; // GPS fix was able to be found, and then a differential fix was added.
            if (diffGpsFixIndicator.Equals(fixIndicator))
            {
                return PositionFixIndicator.DifferentialFix;
            }
            const int deadReckoningFixIndicator = 6; // Fix calculated by dead reckoning.
            if (deadReckoningFixIndicator.Equals(fixIndicator))
            {
                return PositionFixIndicator.DeadReckoningFix;
            }
            return PositionFixIndicator.Unknown;
        }

        /// <summary>
        /// Parses the unit from a string.
        /// </summary>
        /// <param name="unitString">The unit as a string.</param>
        /// <returns>Returns a Unit from the specified string.</returns>
        public Unit GetUnit(string unitString)
        {
            if ("M".Equals(unitString))
            {
                return Unit.Meters;
            }
            if ("F".Equals(unitString))
            {
                return Unit.Feet;
            }
            return Unit.Unknown;
        }

        /// <summary>
        /// Parses a double from a string.
        /// </summary>
        /// <param name="doubleString">The double as a string.</param>
        /// <returns>Returns a double from the specified string.</returns>
        public double GetDouble(string doubleString)
        {
            var ret = 0.0;
            if (!string.IsNullOrEmpty(doubleString))
            {
                try
                {
                    // NMEA always writes '.' as the decimal mark, whatever the current culture.
                    ret = double.Parse(doubleString, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                }
            }
            return ret;
        }

        /// <summary>
        /// Parses an integer from a string.
        /// </summary>
        /// <param name="integerString">The integer as a string.</param>
        /// <returns>Returns an integer from the specified string.</returns>
        public int GetInt(string integerString)
        {
            var ret = 0;
            if (!string.IsNullOrEmpty(integerString))
            {
                try
                {
                    // Overflowing values throw OverflowException, which is not caught.
                    ret = int.Parse(integerString);
                }
                catch (FormatException)
                {
                }
            }
            return ret;
        }

        /// <summary>
        /// Parses the status from a string.
        /// </summary>
        /// <param name="statusString">The status as a string.</param>
        /// <returns>Returns a status from the specified string.</returns>
        public Status GetStatus(string statusString)
        {
            if ("A".Equals(statusString))
            {
                return Status.Valid;
            }
            if ("V".Equals(statusString))
            {
                return Status.Invalid;
            }
            return Status.Unknown;
        }

        /// <summary>
        /// Parses the mode indicator from a string.
        /// </summary>
        /// <param name="modeString">The mode as a string.</param>
        /// <returns>Returns a mode indicator from the specified string.</returns>
        public Mode GetMode(string modeString)
        {
            if ("A".Equals(modeString))
            {
                return Mode.Autonomous;
            }
            if ("D".Equals(modeString))
            {
                return Mode.Dgps;
            }
            if ("E".Equals(modeString))
            {
                return Mode.Dr;
            }
            return Mode.Unknown;
        }

        /// <summary>
        /// Gets the checksum from a gps string.
        /// </summary>
        /// <param name="gpsString">The gps string.</param>
        /// <returns>Returns the checksum from the gps string.</returns>
        public string GetChecksum(string gpsString)
        {
            var position = gpsString.IndexOf("*");
            if (position == -1)
            {
                // Empty string marks a missing or malformed checksum.
                return string.Empty; // No checksum was provided.
            }
            position++;
            var checkSum = gpsString.Substring(position);
            // Anything after the '*' other than exactly two characters, such as a trailing
            // newline, counts as no checksum.
            return checkSum.Length != 2 ? string.Empty : checkSum;
        }

        /// <summary>
        /// Removes the checksum from a gps string.
        /// </summary>
        /// <param name="gpsString">The gps string.</param>
        /// <returns>Returns the gps string with the checksum removed.</returns>
        public string RemoveChecksum(string gpsString)
        {
            var checkSum = GetChecksum(gpsString);
            // When the checksum is empty this removes every '*' in the string; trailing commas are
            // trimmed after.
            var gpsStringWithoutChecksum = gpsString.Replace(string.Format("*{0}", checkSum), string.Empty);
            return gpsStringWithoutChecksum.Trim(',');
        }

        /// <summary>
        /// Parses the mode indicator from a string.
        /// </summary>
        /// <param name="mode1String">The Mode 1 indicator from the GPS string.</param>
        /// <returns>Returns a Mode1 enum.</returns>
        public Mode1 GetMode1(string mode1String)
        {
            if ("A".Equals(mode1String))
            {
                return Mode1.Automatic;
            }
            return "M".Equals(mode1String) ? Mode1.Manual : Mode1.Unknown;
        }

        /// <summary>
        /// Parses the mode indicator from a string.
        /// </summary>
        /// <param name="mode2String">The Mode 2 indicator from the GPS string.</param>
        /// <returns>Returns a Mode2 enum.</returns>
        public Mode2 GetMode2(string mode2String)
        {
            if ("1".Equals(mode2String))
            {
                return Mode2.NotAvailable;
            }
            if ("2".Equals(mode2String))
            {
                return Mode2.TwoDimensional;
            }
            return "3".Equals(mode2String) ? Mode2.ThreeDimensional : Mode2.Unknown;
        }

        /// <summary>
        /// The type of gps string.
        /// </summary>
        /// <param name="gpsString">The gps string.</param>
        /// <returns>Returns the type of gps string this gps string is.</returns>
        public GpsString GetStringType(string gpsString)
        {
            // The type is the text before the first comma, so a sentence with no comma is Unknown.
            var index = gpsString.IndexOf(',');
            if (index == -1)
            {
                return GpsString.Unknown;
            }

            // Compared in upper case, so "$gpgga" matches too; the '$' must be present.
            var stringType = gpsString.Substring(0, index).ToUpper(CultureInfo.InvariantCulture);

            switch (stringType)
            {
                case "$GPGGA":
                    return GpsString.Gga;

                case "$GPGLL":
                    return GpsString.Gll;

                case "$GPGSA":
                    return GpsString.Gsa;

                case "$GPGSV":
                    return GpsString.Gsv;

                case "$GPMSS":
                    return GpsString.Mss;

                case "$GPRMC":
                    return GpsString.Rmc;

                case "$GPVTG":
                    return GpsString.Vtg;

                case "$GPZDA":
                    return GpsString.Zda;

                case "$PSRF150":
                    return GpsString.Psrf150;

                default:
                    return GpsString.Unknown;
            }
        }
    }
}
