/*
 * Parses sample NMEA 0183 sentences (GGA, GSA, GSV, RMC, VTG and GLL) into their sentence objects
 * and checks the fields read from them. It also checks that checksum validation rejects altered or
 * truncated sentences, and that numbers parse the same under a culture whose decimal separator is
 * a comma.
 */
using System.Globalization;
using System.Linq;
using System.Threading;
using Velviza.Gps;
using Velviza.Gps.Strings;
using Xunit;

namespace Velviza.Tests.Gps
{
    public class SentenceTests
    {
        /// <summary>
        /// Shared GGA sentence whose checksum is accepted by the verifier.
        /// </summary>
        private const string Gga = "$GPGGA,123519,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*47";

        [Fact]
        public void EachSentenceParsesIntoItsObject()
        {
            var parser = new StringParser();
            Assert.Equal(GpsString.Gga, parser.GetStringType(Gga));
            var gga = new StringGga();
            gga.Parse(Gga);
            Assert.Equal(PositionFixIndicator.GpsSpsFix, gga.PositionFixIndicator);
            Assert.Equal(8, gga.SatelitesUsed);
            Assert.Equal(545.4, gga.MslAltitude, 3);
            Assert.Equal(new System.TimeSpan(12, 35, 19), gga.UtcTime.TimeOfDay);
            // Degrees and minutes become decimal degrees: 4807.038 is 48 + 7.038/60 = 48.1173, and
            // 01131.000 is 11 + 31/60 = 11.516667.
            var position = new GpsCoordinate(gga.Latitude, gga.Longitude, gga.NorthSouthIndicator, gga.EastWestIndicator, gga.UtcTime);
            Assert.Equal(48.1173, position.LatitudeDecimal, 4);
            Assert.Equal(11.516667, position.LongitudeDecimal, 6);

            var gsa = new StringGsa();
            gsa.Parse("$GPGSA,A,3,04,05,,09,12,,,24,,,,,2.5,1.3,2.1*39");
            Assert.Equal(Mode1.Automatic, gsa.Mode1);
            Assert.Equal(Mode2.ThreeDimensional, gsa.Mode2);
            // Empty slots are skipped. Channel is the 1-based slot position, so 09 after the empty
            // third slot is channel 4 and 24 is channel 8.
            Assert.Equal(new[] { 4, 5, 9, 12, 24 }, gsa.SatellitesInUse.Select(s => s.Id));
            Assert.Equal(new[] { 1, 2, 4, 5, 8 }, gsa.SatellitesInUse.Select(s => s.Channel));
            // VDOP is the last of PDOP, HDOP and VDOP.
            Assert.Equal(2.1, gsa.Vdop, 3);

            var gsv = new StringGsv();
            // This is message 1 of 2. It reports 8 satellites in view but carries only 4 of them.
            gsv.Parse("$GPGSV,2,1,08,01,40,083,46,02,17,308,41,12,07,344,39,14,22,228,45*75");
            Assert.Equal(8, gsv.NumberOfSatellitesInView);
            Assert.Equal(4, gsv.SatellitesInView.Count);
            Assert.Equal(308, gsv.SatellitesInView[1].Azimuth);
            Assert.Equal(45, gsv.SatellitesInView[3].SignalToNoiseRatio);

            // The mode is field 12, after the magnetic variation's E/W.
            var rmc = new StringRmc();
            rmc.Parse("$GPRMC,123519,A,4807.038,N,01131.000,E,022.4,084.4,230394,003.1,E,D*10");
            Assert.Equal(Status.Valid, rmc.Status);
            Assert.Equal(22.4, rmc.SpeedOverGround, 3);
            // 230394 is read as day, month and two-digit year: 23 March 1994.
            Assert.Equal(new System.DateTime(1994, 3, 23), rmc.Date);
            Assert.Equal(3.1, rmc.MagneticVariation, 3);
            Assert.Equal(Mode.Dgps, rmc.Mode);

            var vtg = new StringVtg();
            // 054.7,T is the true course, 010.2,K is the speed in km/h, and A is autonomous mode.
            vtg.Parse("$GPVTG,054.7,T,034.4,M,005.5,N,010.2,K,A*25");
            Assert.Equal(54.7, vtg.TrueCourse, 3);
            Assert.Equal(10.2, vtg.MetricSpeed, 3);
            Assert.Equal(Mode.Autonomous, vtg.Mode);

            var gll = new StringGll();
            gll.Parse("$GPGLL,4916.45,N,12311.12,W,225444,A,A*5C");
            Assert.Equal(Direction.West, gll.EastWestIndicator);
            Assert.Equal(Status.Valid, gll.Status);
            // A fraction of a second is read as such: .5 is half a second.
            gll.Parse("$GPGLL,4916.45,N,12311.12,W,225444.5,A,A*47");
            Assert.Equal(new System.TimeSpan(0, 22, 54, 44, 500), gll.UtcTime.TimeOfDay);
        }

        [Fact]
        public void ABadChecksumIsRejected()
        {
            var verifier = new StringVerifier();
            Assert.True(verifier.IsGpsStringValid(Gga));
            // A wrong checksum, a changed data field and a missing checksum are each rejected.
            Assert.False(verifier.IsGpsStringValid(Gga.Replace("*47", "*48")));
            Assert.False(verifier.IsGpsStringValid(Gga.Replace("545.4", "545.5")));
            Assert.False(verifier.IsGpsStringValid(Gga.Substring(0, Gga.Length - 3)));
        }

        [Fact]
        public void NumbersParseTheSameInEveryCulture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // German formatting uses a comma as the decimal separator, so "0.9" must still
                // parse as 0.9. The finally block restores the thread's culture.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                var gga = new StringGga();
                gga.Parse(Gga);
                Assert.Equal(0.9, gga.Hdop, 3);
                var position = new GpsCoordinate(gga.Latitude, gga.Longitude, gga.NorthSouthIndicator, gga.EastWestIndicator, gga.UtcTime);
                Assert.Equal(48.1173, position.LatitudeDecimal, 4);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
