using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Velviza.FRS.Base;

namespace Velviza.Gps.Strings {
    public sealed class StringGsa : IStringParser {
        /// <summary>
        /// Parse replaces the contents of this list with the satellites of each accepted
        /// message.
        /// </summary>
        readonly List<Satellite> _satellitesInUse;

        public StringGsa() {
            // 12 satellides are the max that a GPS device can track.
            _satellitesInUse = new List<Satellite>(12);
        }
        #region Properties
        public string MessageId { get; private set; }

        public Mode1 Mode1 { get; private set; }

        public Mode2 Mode2 { get; private set; }

        public ReadOnlyCollection<Satellite> SatellitesInUse {
            // A new read-only wrapper is returned each call; it still reflects later changes to
            // the underlying list.
            get { return new ReadOnlyCollection<Satellite>(_satellitesInUse); }
        }

        public double Pdop { get; private set; }

        public double Hdop { get; private set; }

        public double Vdop { get; private set; }

        public String Checksum { get; private set; }
        #endregion

        #region Implementation of IStringParser
        /// <summary>
        /// Message id, two modes, 12 channel ids and three DOP values make 18 fields; any other
        /// count leaves all properties unchanged.
        /// </summary>
        public void Parse(string gpsString) {
            StringParser parser = new StringParser();

            //Calculate the checksum on the original string.
            Checksum = parser.GetChecksum(gpsString);

            //Remove checksum. We don't need it now.
            gpsString = parser.RemoveChecksum(gpsString);

            //Split our string into an array.
            string[] sections = gpsString.Split(new char[] { ',' });

            //We better have 18 fields in our array.
            if ( sections.Length == 18 ) {
                //Set our gsa string data .
                MessageId = sections[0];

                _satellitesInUse.Clear();

                Mode1 = parser.GetMode1(sections[1]);
                Mode2 = parser.GetMode2(sections[2]);

                //The next 12 fields are the channels and satellite ids.
                for ( int i = 0; i < 12; i++ ) {
                    // Channel i + 1 is kept with the id so its slot position survives dropping
                    // empty channels.
                    int id = parser.GetInt(sections[3 + i]);

                    // Only add the satellite if it is 'in-use' (an id greater than 0).
                    if ( id != 0 ) {
                        Satellite satellite = new Satellite {
                            Id = id,
                            Channel = i + 1
                        };

                        _satellitesInUse.Add(satellite);
                    }
                }

                //The remaining are the PDOP, HDOP, and VDOP.
                Pdop = parser.GetDouble(sections[15]);
                Hdop = parser.GetDouble(sections[16]);
                Vdop = parser.GetDouble(sections[17]);
            }
        }
        #endregion
    }
}
