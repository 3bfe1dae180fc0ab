// Stands in for a serial NMEA GPS receiver (the device Velviza.Gps reads through
// System.IO.Ports.SerialPort). It opens a pseudo-terminal, prints the path of its serial side
// (e.g. /dev/pts/3) on the first line of standard output, and writes NMEA 0183 sentences to it:
// GGA, GSA, GSV, RMC and VTG with correct checksums, one fix every interval (1 s by default).
// The fixes are the positions of the given file, in order, then the last one for ever; speed and
// course come from the step between positions, the time is the UTC clock.
// Mono opens a pseudo-terminal as a serial port only with libptymodem.so (built beside this
// program from ptymodem.c) preloaded into the reading program: LD_PRELOAD=.../libptymodem.so.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace Velviza.Stubs.GpsReceiver
{
    public static class Program
    {
        private const int ORdWr = 2;
        private const int ONoCtty = 0x100;
        private const double EarthRadius = 6371009;
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        [DllImport("libc", SetLastError = true)]
        private static extern int posix_openpt(int flags);

        [DllImport("libc", SetLastError = true)]
        private static extern int grantpt(int fd);

        [DllImport("libc", SetLastError = true)]
        private static extern int unlockpt(int fd);

        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr ptsname(int fd);

        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr write(int fd, byte[] buffer, IntPtr count);

        [DllImport("libc", SetLastError = true)]
        private static extern int symlink(string target, string linkPath);

        [DllImport("libc", SetLastError = true)]
        private static extern int unlink(string path);

        /// <summary>
        /// GpsReceiver.exe POSITIONS-FILE [--interval MS] [--link /dev/ttySn]
        /// POSITIONS-FILE: one "latitude, longitude[, altitude]" per line in decimal degrees
        /// (south and west negative), '#' starts a comment.
        /// --link makes a symbolic link to the serial side, so SerialPort.GetPortNames lists it.
        /// </summary>
        public static int Main(string[] args)
        {
            string file = null, link = null;
            int interval = 1000;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--interval" && i + 1 < args.Length) interval = int.Parse(args[++i], Invariant);
                else if (args[i] == "--link" && i + 1 < args.Length) link = args[++i];
                else file = args[i];
            }
            if (file == null)
            {
                Console.Error.WriteLine("usage: GpsReceiver.exe POSITIONS-FILE [--interval MS] [--link /dev/ttySn]");
                return 2;
            }

            var lines = new List<string>();
            foreach (var line in File.ReadAllLines(file))
            {
                var text = line.Split('#')[0].Trim();
                if (text.Length > 0) lines.Add(text);
            }

            int master = posix_openpt(ORdWr | ONoCtty);
            if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
            {
                Console.Error.WriteLine("cannot open a pseudo-terminal: errno " + Marshal.GetLastWin32Error());
                return 1;
            }
            string port = Marshal.PtrToStringAnsi(ptsname(master));
            if (link != null)
            {
                // A link left by an earlier run (it is not removed when the program is killed) is replaced.
                unlink(link);
                if (symlink(port, link) != 0) Console.Error.WriteLine("cannot link " + link + ": errno " + Marshal.GetLastWin32Error());
                Console.CancelKeyPress += (s, e) => unlink(link);
            }
            Console.WriteLine(port);
            Console.Out.Flush();

            SendPositions(master, lines, interval);
            return 0;
        }

        private static void SendPositions(int master, List<string> lines, int interval)
        {
            var positions = new List<double[]>();
            foreach (var line in lines)
            {
                var fields = line.Split(new[] { ',', ' ', '\t', ';' }, StringSplitOptions.RemoveEmptyEntries);
                positions.Add(new[]
                                  {
                                      double.Parse(fields[0], Invariant), double.Parse(fields[1], Invariant),
                                      fields.Length > 2 ? double.Parse(fields[2], Invariant) : 0
                                  });
            }

            var previous = positions[0];
            for (int fix = 0; ; fix++)
            {
                var position = positions[Math.Min(fix, positions.Count - 1)];
                double lat1 = ToRadians(previous[0]), lat2 = ToRadians(position[0]);
                double dLon = ToRadians(position[1] - previous[1]);
                double a = Math.Pow(Math.Sin((lat2 - lat1) / 2), 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Pow(Math.Sin(dLon / 2), 2);
                double metres = 2 * EarthRadius * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
                double course = (Math.Atan2(Math.Sin(dLon) * Math.Cos(lat2),
                                            Math.Cos(lat1) * Math.Sin(lat2) - Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(dLon)) * 180 / Math.PI + 360) % 360;
                double kmh = metres / (interval / 1000.0) * 3.6;
                Send(master, Fix(DateTime.UtcNow, position, kmh, course));
                previous = position;
                Thread.Sleep(interval);
            }
        }

        /// <summary>
        /// One fix: GGA, GSA, the GSV set, RMC and VTG. The satellites are a simulated sky of eight,
        /// turning slowly with the clock; those 20 degrees or more above the horizon are used.
        /// </summary>
        private static string Fix(DateTime utc, double[] position, double kmh, double course)
        {
            var sky = new List<int[]>();
            var used = new List<int>();
            foreach (var prn in new[] { 2, 5, 9, 12, 17, 21, 26, 30 })
            {
                int elevation = 10 + prn * 37 % 75;
                int azimuth = (int) ((prn * 47 + utc.TimeOfDay.TotalMinutes / 4) % 360);
                sky.Add(new[] { prn, elevation, azimuth, 30 + prn % 15 });
                if (elevation >= 20) used.Add(prn);
            }

            string time = utc.ToString("HHmmss", Invariant) + ".00";
            string lat = Angle(Math.Abs(position[0]), 2) + (position[0] < 0 ? ",S" : ",N");
            string lon = Angle(Math.Abs(position[1]), 3) + (position[1] < 0 ? ",W" : ",E");
            double knots = kmh / 1.852;
            var text = new StringBuilder();
            text.Append(Sentence(string.Format(Invariant, "GPGGA,{0},{1},{2},1,{3:00},0.9,{4:0.0},M,0.0,M,,", time, lat, lon, used.Count, position[2])));
            var prns = new string[12];
            for (int i = 0; i < 12; i++) prns[i] = i < used.Count ? used[i].ToString("00", Invariant) : "";
            text.Append(Sentence("GPGSA,A,3," + string.Join(",", prns) + ",1.6,0.9,1.3"));
            int messages = (sky.Count + 3) / 4;
            for (int m = 0; m < messages; m++)
            {
                var gsv = new StringBuilder(string.Format(Invariant, "GPGSV,{0},{1},{2:00}", messages, m + 1, sky.Count));
                for (int s = m * 4; s < Math.Min(sky.Count, m * 4 + 4); s++)
                    gsv.AppendFormat(Invariant, ",{0:00},{1:00},{2:000},{3:00}", sky[s][0], sky[s][1], sky[s][2], sky[s][3]);
                text.Append(Sentence(gsv.ToString()));
            }
            text.Append(Sentence(string.Format(Invariant, "GPRMC,{0},A,{1},{2},{3:0.0},{4:0.0},{5},,,A", time, lat, lon, knots, course, utc.ToString("ddMMyy", Invariant))));
            text.Append(Sentence(string.Format(Invariant, "GPVTG,{0:0.0},T,,M,{1:0.0},N,{2:0.0},K,A", course, knots, kmh)));
            return text.ToString();
        }

        /// <summary>
        /// Degrees and minutes as NMEA writes them: ddmm.mmmm (latitude) or dddmm.mmmm (longitude).
        /// </summary>
        private static string Angle(double degrees, int degreeDigits)
        {
            double minutes = Math.Round(degrees * 60, 4);
            int whole = (int) (minutes / 60);
            return whole.ToString(new string('0', degreeDigits), Invariant) + (minutes - whole * 60).ToString("00.0000", Invariant);
        }

        private static string Sentence(string body)
        {
            int checksum = 0;
            foreach (char c in body) checksum ^= c;
            return "$" + body + "*" + checksum.ToString("X2", Invariant) + "\r\n";
        }

        private static void Send(int master, string text)
        {
            var bytes = Encoding.ASCII.GetBytes(text);
            write(master, bytes, new IntPtr(bytes.Length));
        }

        private static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180;
        }
    }
}
