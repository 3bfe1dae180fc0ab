using System;
using Velviza.FRS.Base;

namespace Velviza.Gps.Strings {
    /// <summary>
    /// Fields are assigned by position after the checksum is stripped; a short message leaves later
    /// properties at their previous or default values.
    /// </summary>
    public sealed class StringGll : IStringParser {
        #region Properties
        public string MessageId { get; private set; }

        public string Latitude { get; private set; }

        public Direction NorthSouthIndicator { get; private set; }

        public string Longitude { get; private set; }

        public Direction EastWestIndicator { get; private set; }

        public DateTime UtcTime { get; private set; }

        public Status Status { get; private set; }

        public Mode Mode { get; private set; }

        public string Checksum { get; private set; }
        #endregion

        #region Implementation of IStringParser
        public void Parse(string gpsString) {
            StringParser parser = new StringParser();

            // Calculate the checksum on the original string.
            string checksum = parser.GetChecksum(gpsString);
            // The checksum is taken before RemoveChecksum, which strips it and the leading '$'
            // from the text split below.
            this.Checksum = checksum;

            // Remove checksum and '$'. We don't need them now.
            gpsString = parser.RemoveChecksum(gpsString);

            // Empty fields between commas are kept, so positions stay fixed even when the receiver
            // omits a value.
            string[] sections = gpsString.Split(new char[] { ',' });
            int length = sections.Length;

            // Got to at least length one to get the first item.
            if ( length >= 1 ) this.MessageId = sections[0];

            // Got to at least length two to get the second item.
            if ( length >= 2 ) this.Latitude = sections[1];

            // Got to at least length three to get the third item.
            if ( length >= 3 ) this.NorthSouthIndicator = parser.GetDirection(sections[2]);

            // Got to at least length four to get the fourth item.
            if ( length >= 4 ) this.Longitude = sections[3];

            // Got to at least length five to get the fifth item.
            if ( length >= 5 ) this.EastWestIndicator = parser.GetDirection(sections[4]);

            // Got to at least length six to get the sixth item.
            if ( length >= 6 ) this.UtcTime = parser.GetUtcTime(sections[5]);

            // Got to at least length seven to get the seventh item.
            if ( length >= 7 ) this.Status = parser.GetStatus(sections[6]);

            // Got to at least length eigth to get the eigth item.
            if ( length >= 8 ) this.Mode = parser.GetMode(sections[7]);
        }
        #endregion
    }
}
