using System;
using System.Globalization;
using Velviza.Gps.Strings;

namespace Velviza.Gps
{
    /// <summary>
    /// Represents a latitude, longitude and UtcTime for a location.
    /// </summary>
    public sealed class GpsCoordinate
    {
        public double LatitudeDecimal { get; private set; }

        public double LongitudeDecimal { get; private set; }

        /// <summary>
        /// Returns the latitude in a Degrees and minutes format. (i.e. 34° 35.2')
        /// The degrees digit will be negative if the direction is south.
        /// </summary>
        public string LatitudeString
        {
            get
            {
                var degrees = LatitudeDegrees;
                // This check stops a second flip when parsing has already negated the degrees.
                // Zero degrees cannot carry a sign.
                if (LatitudeDirection == Direction.South && degrees > 0)
                    degrees *= -1;

                return string.Format("{0}° {1}'", degrees, LatitudeMinutes);
            }
        }

        public string LongitudeString
        {
            get
            {
                var degrees = LongitudeDegrees;
                if (LongitudeDirection == Direction.West && degrees > 0)
                    degrees *= -1;

                return string.Format("{0}° {1}'", degrees, LongitudeMinutes);
            }
        }

        public int LatitudeDegrees { get; private set; }

        public int LongitudeDegrees { get; private set; }

        public double LatitudeMinutes { get; private set; }

        public double LongitudeMinutes { get; private set; }

        public Direction LatitudeDirection { get; private set; }

        public Direction LongitudeDirection { get; private set; }

        public DateTime UtcTime { get; private set; }

        /// <summary>
        /// Creates an instance of GpsCoordinate where the latitude and longitude are in Degrees and Minutes.
        /// </summary>
        public GpsCoordinate(string latitude, string longitude, Direction northSouth, Direction eastWest, DateTime utcTime)
        {
            // Too-short input leaves every number at zero and both directions Unknown. A null
            // string throws here.
            if (latitude.Length < 2 || longitude.Length < 3)
            {
                LatitudeDirection = Direction.Unknown;
                LongitudeDirection = Direction.Unknown;
                return;
            }

            // Fields follow the ddmm.mmmm and dddmm.mmmm forms. "4807.038" gives 48 degrees and
            // 7.038 minutes, which is 48.1173 decimal. NMEA writes '.' as the decimal mark in every
            // culture.
            LatitudeDegrees = Convert.ToInt32(latitude.Substring(0, 2));
            LatitudeMinutes = Convert.ToDouble(latitude.Substring(2), CultureInfo.InvariantCulture);
            LongitudeDegrees = Convert.ToInt32(longitude.Substring(0, 3));
            LongitudeMinutes = Convert.ToDouble(longitude.Substring(3), CultureInfo.InvariantCulture);
            LatitudeDirection = northSouth;
            LongitudeDirection = eastWest;

            LatitudeDecimal = DegreesMinutesToDecimal(LatitudeDegrees, LatitudeMinutes);
            LongitudeDecimal = DegreesMinutesToDecimal(LongitudeDegrees, LongitudeMinutes);

            // The sign is applied after the decimal is built from the unsigned parts. Minutes stay
            // positive.
            if (northSouth == Direction.South)
            {
                LatitudeDecimal *= -1;
                LatitudeDegrees *= -1;
            }

            if (eastWest == Direction.West)
            {
                LongitudeDecimal *= -1;
                LongitudeDegrees *= -1;
            }

            UtcTime = utcTime;
        }

        public GpsCoordinate(double latitude, double longitude)
        {
            LatitudeDecimal = latitude;
            LongitudeDecimal = longitude;

            // The cast truncates toward zero, so minutes carry the sign: -33.5 gives -33 degrees
            // and -30 minutes. UtcTime is left at its default.
            LatitudeDegrees = (int)latitude;
            LongitudeDegrees = (int)longitude;

            LatitudeMinutes = DecimalToMinutes(latitude - LatitudeDegrees);
            LongitudeMinutes = DecimalToMinutes(longitude - LongitudeDegrees);

            LatitudeDirection = latitude < 0 ? Direction.South : Direction.North;
            LongitudeDirection = longitude < 0 ? Direction.West : Direction.East;
        }

        /// <summary>
        /// Creates an instance of GpsCoordinate from latitude and longitude values in degrees and minutes.
        /// </summary>
        public GpsCoordinate(int latitudeDegrees, double latitudeMinutes, int longitudeDegrees, double longitudeMinutes)
        {
            LatitudeDegrees = latitudeDegrees;
            LongitudeDegrees = longitudeDegrees;
            LatitudeMinutes = latitudeMinutes;
            LongitudeMinutes = longitudeMinutes;

            LatitudeDecimal = DegreesMinutesToDecimal(latitudeDegrees, latitudeMinutes);
            LongitudeDecimal = DegreesMinutesToDecimal(longitudeDegrees, longitudeMinutes);

            // Direction follows the combined value, with minutes added as given. -33 degrees and
            // 30 minutes give -32.5, which is South.
            LatitudeDirection = LatitudeDecimal < 0 ? Direction.South : Direction.North;
            LongitudeDirection = LongitudeDecimal < 0 ? Direction.West : Direction.East;
        }

        /// <summary>
        /// Converts GPRMC latitude and longitude values into decimal values.
        /// </summary>
        /// <returns>A deciaml corresponding to the degrees and minutes entered.</returns>
        private static double DegreesMinutesToDecimal(int degrees, double minutes)
        {
            return degrees + minutes / 60;
        }

        /// <summary>
        /// Converts a decimal value to minutes.
        /// Used to convert the fractional part of the latitude and longitude to minutes.
        /// </summary>
        private static double DecimalToMinutes(double value)
        {
            return value * 60;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(GpsCoordinate)) return false;

            return Equals((GpsCoordinate)obj);
        }

        public bool Equals(GpsCoordinate other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;

            // Only the decimal values are compared, exactly. Time and direction are ignored, so
            // two unparsed coordinates compare equal.
            return other.LongitudeDecimal == LongitudeDecimal && other.LatitudeDecimal == LatitudeDecimal;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Uses the same two fields as Equals, so equal coordinates hash alike.
                return (LongitudeDecimal.GetHashCode() * 397) ^ LatitudeDecimal.GetHashCode();
            }
        }

        public static bool operator ==(GpsCoordinate left, GpsCoordinate right)
        {
            // This resolves to the static object.Equals. It returns true for two nulls and false
            // for one null before it calls the override.
            return Equals(left, right);
        }

        public static bool operator !=(GpsCoordinate left, GpsCoordinate right)
        {
            return !Equals(left, right);
        }
    }
}
