using System;

namespace Velviza.Gps.Strings
{
    /// <summary>
    /// Global positioning system fixed data.
    /// </summary>
    public class StringGga : IStringParser
    {
        /// <summary>
        /// Field 0 of the sentence, as sent (with the leading '$').
        /// </summary>
        public string MessageId { get; private set; }

        /// <summary>
        /// Gets the current UTC time.
        /// </summary>
        public DateTime UtcTime { get; private set; }

        /// <summary>
        /// Gets the latitude.
        /// </summary>
        public string Latitude { get; private set; }

        /// <summary>
        /// Gets the north south indicator.
        /// </summary>
        public Direction NorthSouthIndicator { get; private set; }

        /// <summary>
        /// Gets the longitude.
        /// </summary>
        public string Longitude { get; private set; }

        /// <summary>
        /// Gets the east west indicator.
        /// </summary>
        public Direction EastWestIndicator { get; private set; }

        /// <summary>
        /// Gets the position fix indicator.
        /// </summary>
        public PositionFixIndicator PositionFixIndicator { get; private set; }

        /// <summary>
        /// Gets the number of satelites used.
        /// </summary>
        public int SatelitesUsed { get; private set; }

        /// <summary>
        /// Gets the horizontal dilution of precision.
        /// </summary>
        public double Hdop { get; private set; }

        /// <summary>
        /// Gets the MSL altitude.
        /// </summary>
        public double MslAltitude { get; private set; }

        /// <summary>
        /// Gets the MSL alitude units.
        /// </summary>
        public Unit MslAltitudeUnits { get; private set; }

        /// <summary>
        /// Gets the geoid separation.
        /// </summary>
        public double GeoidSeparation { get; private set; }

        /// <summary>
        /// Gets the geoid separation units.
        /// </summary>
        public Unit GeoidSeparationUnits { get; private set; }

        /// <summary>
        /// Gets the age of the differential correction.
        /// </summary>
        public double AgeOfDiffCorr { get; private set; }

        /// <summary>
        /// Gets the differential reference station identifier.
        /// </summary>
        public int DiffRefStationId { get; private set; }

        /// <summary>
        /// Gets the checksum.
        /// </summary>
        public string Checksum { get; private set; }

        public void Parse(string gpsString)
        {
            // The checksum is read and stripped before splitting so the last field does not carry
            // "*hh".
            var parser = new StringParser();
            Checksum = parser.GetChecksum(gpsString);
            gpsString = parser.RemoveChecksum(gpsString);
            // Fields are positional; empty fields still hold their place, so indexes stay aligned.
            var gpsArray = gpsString.Split(',');
            var totalLength = gpsArray.Length;

            // Each field is set only when the sentence reaches it; properties for missing fields
            // keep their earlier or default values.
            if (totalLength >= 1)
            {
               MessageId = gpsArray[0];
            }

            if (totalLength >= 2)
            {
                UtcTime = parser.GetUtcTime(gpsArray[1]);
            }

            if (totalLength >= 3)
            {
                // Latitude and longitude are kept as raw text without conversion.
                Latitude = gpsArray[2];
            }

            if (totalLength >= 4)
            {
                NorthSouthIndicator = parser.GetDirection(gpsArray[3]);
            }

            if (totalLength >= 5)
            {
                Longitude = gpsArray[4];
            }

            if (totalLength >= 6)
            {
                EastWestIndicator = parser.GetDirection(gpsArray[5]);
            }

            if (totalLength >= 7)
            {
                PositionFixIndicator = parser.GetPositionFixIndicator(gpsArray[6]);
            }

            if (totalLength >= 8)
            {
                SatelitesUsed = parser.GetInt(gpsArray[7]);
            }

            if (totalLength >= 9)
            {
                Hdop = parser.GetDouble(gpsArray[8]);
            }

            if (totalLength >= 10)
            {
                MslAltitude = parser.GetDouble(gpsArray[9]);
            }

            if (totalLength >= 11)
            {
                MslAltitudeUnits = parser.GetUnit(gpsArray[10]);
            }

            if (totalLength >= 12)
            {
                GeoidSeparation = parser.GetDouble(gpsArray[11]);
            }

            if (totalLength >= 13)
            {
                GeoidSeparationUnits = parser.GetUnit(gpsArray[12]);
            }

            if (totalLength >= 14)
            {
                // Read as a double, so a fractional age such as "3.5" is kept.
                AgeOfDiffCorr = parser.GetDouble(gpsArray[13]);
            }

            if (totalLength >= 15)
            {
                DiffRefStationId = parser.GetInt(gpsArray[14]);
            }
        }
    }
}
