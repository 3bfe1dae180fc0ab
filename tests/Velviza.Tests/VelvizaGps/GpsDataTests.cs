/*
 * Runs the GpsData singleton against a receiver process that replays a positions file over a
 * serial port, and checks that every event handler fires and that the reported fix matches the
 * file. The receiver prints its port name on its first output line, and the test gives it to
 * GpsData before StartCollecting. Handlers record the first value of each kind and signal an event
 * once all six are set. A second test checks that opening a missing port throws and leaves GpsData
 * disconnected.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Velviza.Gps;
using Velviza.Gps.Strings;
using Xunit;

namespace Velviza.Tests.Gps
{
    /// <summary>
    /// GpsData is a process-wide singleton reading the GPS receiver stand-in (stubs/gps-receiver)
    /// through a pseudo-terminal; the test run preloads libptymodem.so (see Velviza.Tests.csproj).
    /// </summary>
    [Collection("GpsData")]
    public class GpsDataTests
    {
        [Fact]
        public void StartCollectingReadsTheReceiversFixes()
        {
            var folder = Path.Combine(Path.GetTempPath(), "velviza-gps-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var positions = Path.Combine(folder, "track.txt");
            // The positions file has a comment line and one fix: latitude, longitude and altitude
            // 58.
            File.WriteAllText(positions, "# latitude, longitude, altitude\n-33.8688, 151.2093, 58\n");
            var receiverExe = Path.Combine(Path.GetDirectoryName(new Uri(typeof(GpsDataTests).Assembly.CodeBase).LocalPath), "GpsReceiver.exe");
            var startInfo = new ProcessStartInfo("mono", "\"" + receiverExe + "\" \"" + positions + "\" --interval 250")
                                {
                                    UseShellExecute = false,
                                    RedirectStandardOutput = true,
                                    RedirectStandardError = true
                                };
            // The receiver starts without the library the test run preloads.
            startInfo.EnvironmentVariables.Remove("LD_PRELOAD");

            var gpsData = GpsData.Instance;
            // The reader is process-wide: Field Layout's tests leave its parsing switched off in part.
            gpsData.DisableNmeaParsing = gpsData.DisableGgaParsing = gpsData.DisableGsaParsing = gpsData.DisableGsvParsing =
                gpsData.DisableRmcParsing = gpsData.DisableVtgParsing = gpsData.DisableSatelliteOutput = false;
            // These are written by the reader's callbacks and read by the test thread after the
            // wait.
            GpsCoordinate coordinate = null;
            StringGga gga = null;
            StringGsa gsa = null;
            StringRmc rmc = null;
            StringVtg vtg = null;
            SatelliteData satellites = null;
            var allSeen = new ManualResetEvent(false);
            EventHandler check = (s, e) =>
                                     {
                                         // The event is set only once all six outputs have arrived
                                         // at least once, in any order.
                                         if (coordinate != null && gga != null && gsa != null && rmc != null && vtg != null && satellites != null) allSeen.Set();
                                     };
            // `??` keeps the first coordinate, so later fixes do not replace the one asserted
            // below.
            gpsData.CoordinateOutput = (s, e) => { coordinate = coordinate ?? e.GpsCoordinate; check(s, e); };
            gpsData.StringGgaOutput = (s, e) => { gga = e.Data; check(s, e); };
            gpsData.StringGsaOutput = (s, e) => { gsa = e.Data; check(s, e); };
            gpsData.StringRmcOutput = (s, e) => { rmc = e.Data; check(s, e); };
            gpsData.StringVtgOutput = (s, e) => { vtg = e.Data; check(s, e); };
            gpsData.SatelliteOutput = (s, e) => { satellites = e.SatelliteData; check(s, e); };

            using (var receiver = Process.Start(startInfo))
            {
                try
                {
                    gpsData.PortName = receiver.StandardOutput.ReadLine();
                    // A null first line means the receiver closed its output without naming a
                    // port, so its error output becomes the failure message.
                    if (gpsData.PortName == null) throw new Exception(receiver.StandardError.ReadToEnd());
                    gpsData.BaudRate = 4800;
                    gpsData.StartCollecting();
                    // The wait is capped at 15 seconds so a silent receiver fails the test instead
                    // of hanging it.
                    Assert.True(allSeen.WaitOne(15000), "not every GPS event was raised");
                    Assert.True(gpsData.IsConnected);
                    Assert.True(gpsData.FixAvailable);
                    Assert.Equal(-33.8688, gpsData.CurrentPosition.LatitudeDecimal, 4);
                    Assert.Equal(151.2093, gpsData.CurrentPosition.LongitudeDecimal, 4);
                }
                finally
                {
                    // StopCollecting runs even when an assertion fails, so the shared singleton
                    // does not keep reading a port whose process is killed next.
                    gpsData.StopCollecting();
                    if (!receiver.HasExited) receiver.Kill();
                }
            }

            Assert.Equal(-33.8688, coordinate.LatitudeDecimal, 4);
            Assert.Equal(Direction.East, coordinate.LongitudeDirection);
            Assert.Equal(PositionFixIndicator.GpsSpsFix, gga.PositionFixIndicator);
            Assert.Equal(58, gga.MslAltitude, 1);
            Assert.Equal(Mode2.ThreeDimensional, gsa.Mode2);
            Assert.Equal(Status.Valid, rmc.Status);
            Assert.Equal(Mode.Autonomous, vtg.Mode);
            Assert.True(satellites.NumberOfSatellitesInView > 0);
            // After StopCollecting, FixAvailable is false even though a fix was reported.
            Assert.False(gpsData.FixAvailable);
        }

        [Fact]
        public void StartCollectingOnAMissingPortThrows()
        {
            var gpsData = GpsData.Instance;
            gpsData.PortName = "/dev/velviza-no-such-port";
            // StartCollecting reports an unopenable port as GpsReaderException, and IsConnected
            // must remain false afterwards.
            Assert.Throws<GpsReaderException>(() => gpsData.StartCollecting());
            Assert.False(gpsData.IsConnected);
        }
    }
}
