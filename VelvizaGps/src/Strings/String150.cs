namespace Velviza.Gps.Strings
{
    /// <summary>
    /// Local Command/Acknowledgement - may not work on all Garmins.
    /// </summary>
    public sealed class String150 : IStringParser
    {
        /// <summary>
        /// Field 0 of the sentence, as sent.
        /// </summary>
        public string MessageId { get; private set;  }

        /// <summary>
        /// Gets or sets whether it is OK to send.
        /// </summary>
        public bool OkToSend { get; private set; }

        /// <summary>
        /// Gets the checksum.
        /// </summary>
        public string Checksum { get; private set; }

        public void Parse(string gpsString)
        {
            var parser = new StringParser();
            Checksum = parser.GetChecksum(gpsString);
            gpsString = parser.RemoveChecksum(gpsString);
            var gpsArray = gpsString.Split(',');
            // Only a sentence with exactly two fields is read; otherwise both properties keep
            // their previous values.
            if(gpsArray.Length == 2)
            {
                MessageId = gpsArray[0];
                // Any value other than "1" means not OK to send.
                OkToSend = "1".Equals(gpsArray[1]);
            }
        }
    }
}
