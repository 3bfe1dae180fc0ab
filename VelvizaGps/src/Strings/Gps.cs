using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Velviza.Gps.Native;
using Velviza.Gps.Projections;
using Velviza.Gps.Shapes;
using Velviza.Gps.Strings;

namespace Velviza.Gps.Strings
{
    public sealed class StringGsvEventArgs : EventArgs
    {
        public StringGsvEventArgs(StringGsv data)
        {
            Data = data;
        }

        public StringGsv Data { get; private set; }
    }
}

namespace Velviza.Gps.Strings
{
    public sealed class StringGsaEventArgs : EventArgs
    {
        public StringGsaEventArgs(StringGsa data)
        {
            Data = data;
        }

        public StringGsa Data { get; private set; }
    }
}
namespace Velviza.Gps
{
    /// <summary>
    /// Arguments that hold satellite data for the OnSatelliteDataReceived event.
    /// </summary>
    public class SatelliteEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the current satellite data.
        /// </summary>
        /// <value>The satellite data.</value>
        public SatelliteData SatelliteData { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SatelliteEventArgs"/> class.
        /// </summary>
        /// <param name="satelliteData">The satellite data.</param>
        public SatelliteEventArgs(SatelliteData satelliteData)
        {
            this.SatelliteData = satelliteData;
        }
    }
}


namespace Velviza.Gps
{
    /// <summary>
    /// Opens a named message queue for system power notifications when constructed. A background
    /// thread, started by Start and ended by Stop, reads the queue and turns suspend and resume
    /// messages into events.
    /// </summary>
    public sealed class PowerNotification
    {
        private readonly IntPtr _queuePointer = IntPtr.Zero;
        private readonly Thread _queueThread;
        private bool _done;

        public PowerNotification()
        {
            var options = new MessageQueueOptions
                              {
                                  Flags = 0,
                                  MaxMessages = 20,
                                  MaxMessage = 10000,
                                  ReadAccess = true
                              };

            // Size must hold the marshalled size of the options before the native call reads the
            // structure.
            options.Size = (uint) Marshal.SizeOf(options);
            _queuePointer = NativeMethods.CreateMsgQueue("Power Notification Queue", ref options);

            // This only appears to work for resume events.
            NativeMethods.RequestPowerNotifications(_queuePointer, uint.MaxValue);
            // The thread is created here but not started until Start is called, so no events
            // arrive before then.
            _queueThread = new Thread(InterceptMessages);
        }

        public void Start()
        {
            // A Thread can be started only once. Calling Start again, even after Stop, throws
            // ThreadStateException. Use a new PowerNotification instance instead.
            _queueThread.Start();
        }

        public void Stop()
        {
            _done = true;
            // Join waits up to three seconds, which covers about three wait cycles of the loop. If
            // the thread still has not finished, it is aborted.
            if (!_queueThread.Join(3000))
            {
                try
                {
                    _queueThread.Abort();
                }
                catch (ThreadAbortException)
                {
                }
            }
        }

        private void InterceptMessages()
        {
            // The buffer size matches MaxMessage in the constructor's queue options. Keep the two
            // in step, or a larger message will not fit the read.
            var msgbuffer = new byte[10000];
            uint len = 0;
            uint flags = 0;
            try
            {
                while (!_done)
                {
                    // The one-second timeout is how often _done is rechecked, so the loop can end
                    // up to a second after Stop sets it. A return of 0 means the queue is
                    // signalled. Any other result, such as a timeout, just loops again.
                    uint hr = NativeMethods.WaitForSingleObject(_queuePointer, 1000);
                    if (hr == 0) //event triggered
                    {
                        // The wait has just reported the queue as signalled, so this read is
                        // expected to find a message waiting. Only the first eight bytes of the
                        // buffer are read afterwards, and len and flags are not consulted.
                        NativeMethods.ReadMsgQueue(_queuePointer,
                                                   msgbuffer,
                                                   (uint) msgbuffer.Length,
                                                   ref len,
                                                   -1,
                                                   ref flags);

                        // Reads the little-endian 32-bit value at byte offset 4 of the message. It
                        // is compared for an exact match, so a value with two or more PowerState
                        // bits set raises neither event.
                        int message = ConvertByteArray(msgbuffer, 4);
                        switch (message)
                        {
                            case (int) PowerState.On:
                                // OnResume and OnSuspend are raised on the queue thread, not the
                                // UI thread. Handlers that touch controls must marshal back with
                                // Control.Invoke.
                                if (OnResume != null)
                                {
                                    OnResume(this, new PowerNotificationEventArgs((int) PowerState.On));
                                }
                                break;
                            case (int) PowerState.Suspend:
                                if (OnSuspend != null)
                                {
                                    OnSuspend(this, new PowerNotificationEventArgs((int) PowerState.Suspend));
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Once Stop has set _done, any exception is swallowed without a message, including
                // the abort raised when Join times out.
                if (!_done)
                {
                    MessageBox.Show("Got exception: " + ex);
                }
            }
        }

        /// <summary>
        /// Assembles four bytes, least significant first. For example, bytes 00 00 01 00 give
        /// 65536, which is PowerState.On. When the top byte is 128 or more, the sum wraps to a
        /// negative int, since the default arithmetic is unchecked.
        /// </summary>
        private static int ConvertByteArray(byte[] array, int offset)
        {
            int result = 0;
            result += array[offset];
            result += array[offset + 1]*256;
            result += array[offset + 2]*65536;
            result += array[offset + 3]*16777216;
            return result;
        }

        /// <summary>
        /// Each member is a single distinct bit. The switch in InterceptMessages tests only On and
        /// Suspend.
        /// </summary>
        public enum PowerState
        {
            On = 0x00010000,
            Off = 0x00020000,
            Critical = 0x00040000,
            Boot = 0x00080000,
            Idle = 0x00100000,
            Suspend = 0x00200000,
            Unattended = 0x00400000,
            Reset = 0x00800000,
            UserIdle = 0x01000000,
            Password = 0x10000000,
        }

        /// <summary>
        /// Register for this event
        /// occurs when the device is resuming.
        /// </summary>
        public EventHandler<PowerNotificationEventArgs> OnResume;

        /// <summary>
        /// Register for this event
        /// occurs when the device is suspending.
        /// </summary>
        public EventHandler<PowerNotificationEventArgs> OnSuspend;
    }
}

namespace Velviza.Gps.Strings
{
    /// <summary>
    /// Represents the GPS sentence GSV.
    /// </summary>
    public sealed class StringGsv : IStringParser
    {
        /// <summary>
        /// Parse appends each message's satellites to this list and clears it at the first
        /// message of a cycle, so it holds the satellites of the current cycle's messages.
        /// </summary>
        private readonly List<Satellite> _satellitesInView;

        /// <summary>
        /// Gets the message Id.
        /// </summary>
        /// <value>The message id.</value>
        public string MessageId { get; private set; }

        /// <summary>
        /// Gets the total number of GPGSV messages.
        /// </summary>
        /// <value>The total number of messages.</value>
        public int NumberOfMessages { get; private set; }

        ///<summary>
        /// Gets the number of GPGSV messages being output.
        /// </summary>
        /// <value>The message number.</value>
        public int MessageNumber { get; private set; }

        /// <summary>
        /// Gets the total number of satellites in view.
        /// </summary>
        /// <value>The number of satellites in view.</value>
        public int NumberOfSatellitesInView { get; private set; }

        /// <summary>
        /// Gets the satellites in view.
        /// </summary>
        /// <value>The satellites in view.</value>
        public System.Collections.ObjectModel.ReadOnlyCollection<Satellite> SatellitesInView
        {
            get
            {
                // Each call wraps the live list, so satellites added by a later Parse show through
                // an earlier returned collection.
                return new System.Collections.ObjectModel.ReadOnlyCollection<Satellite>(_satellitesInView);
            }
        }

        /// <summary>
        /// Gets the check sum.
        /// </summary>
        /// <value>The check sum.</value>
        public string Checksum { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="StringGsv"/> class.
        /// </summary>
        public StringGsv()
        {
            _satellitesInView = new List<Satellite>();
        }

        /// <summary>
        /// Parses the specified GPS string.
        /// </summary>
        /// <param name="gpsString">The GPS string.</param>
        public void Parse(string gpsString)
        {
            StringParser sp = new StringParser();
            // The checksum is read from the sentence as received, before gpsString is replaced by
            // the stripped form.
            Checksum = sp.GetChecksum(gpsString);
            gpsString = sp.RemoveChecksum(gpsString);

            var elements = gpsString.Split(',');
            // With fewer than four elements, the header properties keep their previous values.
            if (elements.Length >= 4)
            {
                // MessageId	    ------- elements 0
                // NumberOfMessages	------- elements 1
                // MessageNumber	    ------- elements 2
                // NumberInView	    ------- elements 3
                MessageId = elements[0];
                NumberOfMessages = sp.GetInt(elements[1]);
                MessageNumber = sp.GetInt(elements[2]);
                NumberOfSatellitesInView = sp.GetInt(elements[3]);
                if (MessageNumber == 1)
                {
                    _satellitesInView.Clear();
                }
            }

            // Each GSV string can contain up to four satellite sections
            int numberOfSatelliteSectionsInMessage = (elements.Length - 4) / 4;  //remove any non satellite elements then divide by four
            int startElement = 4;                                                 //skip first four elements

            for (int i = 1; i <= numberOfSatelliteSectionsInMessage; i++)
            {
                // Id			------- elements 0
                // Elevation	------- elements 1
                // Azimuth		------- elements 2
                // SNR			------- elements 3

                int id = sp.GetInt(elements[startElement]);
                startElement += 1;

                int elevation = sp.GetInt(elements[startElement]);
                startElement += 1;

                int azimuth = sp.GetInt(elements[startElement]);
                startElement += 1;

                int snr = sp.GetInt(elements[startElement]);
                startElement += 1;

                Satellite satellite = new Satellite
                                          {
                                              Id = id,
                                              Elevation = elevation,
                                              Azimuth = azimuth,
                                              SignalToNoiseRatio = snr
                                          };

                _satellitesInView.Add(satellite);
            }
        }
    }
}


namespace Velviza.Gps.Markers
{
    using System.Reflection;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // This class was auto-generated by the StronglyTypedResourceBuilder
    // class via a tool like ResGen or Visual Studio.
    // To add or remove a member, edit your .ResX file then rerun ResGen
    // with the /str option, or rebuild your VS project.
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Markers
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Markers()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((ReferenceEquals(resourceMan, null)))
                {
                    // The base name must match the embedded resources name. Renaming the namespace
                    // or the resx file breaks every lookup.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Velviza.Gps.Markers.Markers", typeof(Markers).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
    }
}
namespace Velviza.Gps
{
    /// <summary>
    /// Represents the data passed to the OnGpsStringReceived.
    /// </summary>
    public sealed class GpsDataEventArgs : EventArgs
    {
        public string GpsString { get; private set; }

        public GpsDataEventArgs(string gpsString)
        {
            GpsString = gpsString;
        }
    }
}

namespace Velviza.Gps
{
    public static class AlphaBlender
    {
        [DllImport("coredll.dll")]
        private static extern int AlphaBlend(IntPtr hdcDest, int destinationX, int destinationY, int destinationWidth,
                                             int destinationHeight, IntPtr hdcSrc, int sourceX, int sourceY,
                                             int sourceWidth, int srcHeight, BlendFunction blendFunction);

        private enum BlendOperation : byte
        {
            SourceOverlay = 0x00
        }

        [Flags]
        private enum BlendFlags : byte
        {
            Zero = 0x00
        }

        private enum AlphaFormat : byte
        {
            SourceConstantAlpha = 0x00,
            SourceAlpha = 0x01
        }

        /// <summary>
        /// Four one-byte fields at offsets 0 to 3, passed by value in the layout the native
        /// function expects. Do not reorder them or widen their types.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        private struct BlendFunction
        {
            [FieldOffset(0), MarshalAs(UnmanagedType.U1)] public BlendOperation BlendOperation;
            [FieldOffset(1), MarshalAs(UnmanagedType.U1)] public BlendFlags BlendFlags;
            [FieldOffset(2)] public byte SourceConstantAlpha;
            [FieldOffset(3), MarshalAs(UnmanagedType.U1)] public AlphaFormat AlphaFormat;
        }

        public static void DrawOverlayImageWithAlpha(Graphics destination, Bitmap source, Point destinationPoint,
                                                     Point sourcePoint, Size destinationSize, Size sourceSize,
                                                     int transparency)
        {
            if (transparency < 0 || transparency > 255)
            {
                throw new ArgumentException("The transparency value must be between 0 and 255.", "transparency");
            }

            using (Graphics sourceGraphics = Graphics.FromImage(source))
            {
                IntPtr destinationDeviceContext = destination.GetHdc();
                IntPtr sourceDeviceContext = sourceGraphics.GetHdc();

                BlendFunction blendFunction = new BlendFunction();
                blendFunction.BlendOperation = BlendOperation.SourceOverlay;
                blendFunction.BlendFlags = BlendFlags.Zero;
                // A constant alpha for the whole source: 0 is fully transparent and 255 is opaque.
                // Any per-pixel alpha in the bitmap is ignored, because AlphaFormat is
                // SourceConstantAlpha.
                blendFunction.SourceConstantAlpha = (byte) transparency;
                blendFunction.AlphaFormat = AlphaFormat.SourceConstantAlpha;

                // When the source and destination sizes differ, the source area is stretched to
                // fit the destination.
                AlphaBlend(destinationDeviceContext,
                           destinationPoint.X,
                           destinationPoint.Y,
                           destinationSize.Width,
                           destinationSize.Height,
                           sourceDeviceContext,
                           sourcePoint.X,
                           sourcePoint.Y,
                           sourceSize.Width,
                           sourceSize.Height,
                           blendFunction);

                // Both device contexts are released inside the using block, before sourceGraphics
                // is disposed.
                destination.ReleaseHdc(destinationDeviceContext);
                sourceGraphics.ReleaseHdc(sourceDeviceContext);
            }
        }
    }
}

namespace Velviza.Gps.Strings
{
    /// <summary>
    /// Represents a GPS sentence VTG.
    /// </summary>
    public sealed class StringVtg : IStringParser
    {
        /// <summary>
        /// Gets the message Id.
        /// </summary>
        /// <value>The message id.</value>
        public string MessageId { get; private set; }

        /// <summary>
        /// Gets the true course.
        /// </summary>
        /// <value>The true course.</value>
        public double TrueCourse { get; private set; }

        /// <summary>
        /// Gets the magnetic course.
        /// </summary>
        /// <value>The magnetic course.</value>
        public double MagneticCourse { get; private set; }

        /// <summary>
        /// Gets the nautical speed.
        /// </summary>
        /// <value>The nautical speed.</value>
        public double NauticalSpeed { get; private set; }

        /// <summary>
        /// Gets the metric speed.
        /// </summary>
        /// <value>The metric speed.</value>
        public double MetricSpeed { get; private set; }

        /// <summary>
        /// Gets the mode.
        /// </summary>
        /// <value>The mode.</value>
        public Mode Mode { get; private set; }

        public string Checksum { get; private set; }


        public void Parse(string gpsString)
        {
            StringParser sp = new StringParser();
            Checksum = sp.GetChecksum(gpsString);
            gpsString = sp.RemoveChecksum(gpsString);

            var elements = gpsString.Split(',');
            // Values sit at the odd indexes. The even indexes 2, 4, 6 and 8 hold the unit letters
            // and are skipped. With fewer than 9 elements, no property changes.
            if (elements.Length >= 9)
            {
                MessageId = elements[0];
                TrueCourse = sp.GetDouble(elements[1]);
                MagneticCourse = sp.GetDouble(elements[3]);
                NauticalSpeed = sp.GetDouble(elements[5]);
                MetricSpeed = sp.GetDouble(elements[7]);
                //Some older GPS receiver do not send the Mode field on the VTG string.
                Mode = elements.Length >= 10 ? sp.GetMode(elements[9]) : Mode.NotValid;
            }
        }
    }
}

namespace Velviza.Gps
{
    public sealed class SatelliteData
    {
        // Channels are in range of 1 to 32 but we'll just write this to satisfy
        // a 1 based index language.
        // For blank values, use an Id of 0

        /// <summary>
        /// Initializes a new instance of the <see cref="SatelliteData"/> class.
        /// </summary>
        public SatelliteData()
        {
            // Normal satellite ids.  No channel zero so we add an empty satellite.
            Satellites = new System.Collections.ObjectModel.Collection<Satellite> {null};
            for (int id = 1; id <= 32; id++)
            {
                Satellites.Add(new Satellite {Id = id});
            }

            // Satellite ids with channel assignments of 33 to 64
            Satellites.Add(new Satellite {Id = 48});
            Satellites.Add(new Satellite {Id = 51});

            // SBAS
            Satellites.Add(new Satellite {Id = 33});   // EGNOS PRN 120
            Satellites.Add(new Satellite {Id = 37});   // NRSCA EGNOS PRN 124 (ESSP AOR-W / Inmarsat)
            Satellites.Add(new Satellite {Id = 39});   // INMARSAT 3F2 EGNOS PRN 126 (ESSP)

            // Thirteen channel slots. A value of 0 marks an empty channel.
            ChannelIndexes = new int[13];

            for (int i = 0; i < ChannelIndexes.Length; i++)
            {
                ChannelIndexes[i] = 0;
            }
        }

        /// <summary>
        /// Gets or sets the number of satellites in view.
        /// </summary>
        /// <value>The number of satellites in view.</value>
        public int NumberOfSatellitesInView { get; set; }

        /// <summary>
        /// Gets the number of satellites in use.
        /// </summary>
        /// <value>The number of satellites in use.</value>
        public int NumberOfSatellitesInUse
        {
            get
            {
                int numInUse = 0;
                // Counts the non-zero channel slots. For example, {0, 5, 12, 0, …} gives 2.
                foreach (int i in ChannelIndexes)
                {
                    if (i != 0)
                    {
                        numInUse++;
                    }
                }
                return numInUse;
            }
        }

        /// <summary>
        /// Gets or sets the number of WAAS satellites in use.
        /// </summary>
        /// <value>The number of WAAS satellites in use.</value>
        public int NumberOfWAASSatellitesInUse { get; set; }

        /// <summary>
        /// Gets or sets the number of EGNOS satellites in use.
        /// </summary>
        /// <value>The number of EGNOS satellites in use.</value>
        public int NumberOfEGNOSSatellitesInUse { get; set; }

        /// <summary>
        /// Gets a collection of Satellites by their satellite Id.
        /// </summary>
        /// <value>The satellites.</value>
        public System.Collections.ObjectModel.Collection<Satellite> Satellites { get; private set; }

        /// <summary>
        /// Gets a collection of ints where the index is channel id.
        /// </summary>
        /// <value>The channel indexes.</value>
        public int[] ChannelIndexes { get; private set; }

        /// <summary>
        /// Returns a <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
        /// </returns>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("Satellites In View: " + NumberOfSatellitesInView).Append(Environment.NewLine);
            sb.Append("Satellites In Use: " + NumberOfSatellitesInUse).Append(Environment.NewLine);
            sb.Append("WAAS Satellites In Use: " + NumberOfWAASSatellitesInUse).Append(Environment.NewLine);
            sb.Append("EGNOS Satellites In Use: " + NumberOfEGNOSSatellitesInUse).Append(Environment.NewLine);
            sb.Append("Channel Indexes:").Append(Environment.NewLine);
            for (int i = 0; i < ChannelIndexes.Length; i++)
            {
                sb.Append(i + ": " + ChannelIndexes[i] + " ");
            }
            sb.Append(Environment.NewLine);
            sb.Append("Satellites:").Append(Environment.NewLine);
            // Skips the null placeholder in slot 0.
            foreach (Satellite satellite in Satellites)
            {
                if (satellite != null)
                {
                    sb.Append(satellite).Append(Environment.NewLine);
                }
            }
            return sb.ToString();
        }
    }
}


namespace Velviza.Gps
{
    /// <summary>
    /// Represents a GPS satellite.
    /// </summary>
    public sealed class Satellite
    {
        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>The Id.</value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the channel.
        /// </summary>
        /// <value>The channel.</value>
        public int Channel { get; set; }

        /// <summary>
        /// Gets or sets the elevation.
        /// </summary>
        /// <value>The elevation.</value>
        public int Elevation { get; set; }

        /// <summary>
        /// Gets or sets the azimuth.
        /// </summary>
        /// <value>The azimuth.</value>
        public int Azimuth { get; set; }

        /// <summary>
        /// Gets or sets the signal to noise ratio.
        /// </summary>
        /// <value>The signal to noise ratio.</value>
        public int SignalToNoiseRatio { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is in use.
        /// </summary>
        /// <value><c>true</c> if this instance is in use; otherwise, <c>false</c>.</value>
        public bool IsInUse { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible.
        /// </summary>
        /// <value><c>true</c> if this instance is visible; otherwise, <c>false</c>.</value>
        public bool IsVisible { get; set; }

        ///<summary>
        /// Gets a value indicating whether this instance is WAAS.
        /// </summary>
        /// <value><c>true</c> if this instance is WAAS; otherwise, <c>false</c>.</value>
        public bool IsWAAS
        {
            // Accepts both the short ids (48, 51) and the ids 87 higher (135, 138), so a satellite
            // is recognised under either numbering.
            get
            {
                // idx + 33 + 87 (or 120)
                // or  idx + 105
                return Id == 48 || Id == 135 || Id == 51 || Id == 138;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is EGNOS.
        /// </summary>
        /// <value><c>true</c> if this instance is EGNOS; otherwise, <c>false</c>.</value>
        public bool IsEGNOS
        {
            get
            {
                // idx + 33 + 87
                return Id == 33 || Id == 120 || Id == 37 || Id == 124 || Id == 39 || Id == 126;
            }
        }


        const int MaxSignalStrength = 99;
        static readonly Color SBASColor = Color.CornflowerBlue;
        static readonly Color InUseColor = Color.PaleGreen;
        static readonly Color NotInUseColor = Color.Red;

        public int GetPlotXOffset(double radiusMultiplier)
        {
            // Radius is 0 at the zenith (elevation 90) and 90 × radiusMultiplier at the horizon.
            // The constant converts degrees to radians. For example, elevation 30, azimuth 90 and
            // multiplier 1 give x = 60.
            double radius = (90 - Elevation) * radiusMultiplier;
            return (int) (radius * Math.Sin(Azimuth * 0.017453292519943295));
        }

        public int GetPlotYOffset(double radiusMultiplier)
        {
            double radius = (90 - Elevation) * radiusMultiplier;
            int y = (int) (radius * Math.Cos(Azimuth * 0.017453292519943295));
            // Negated because screen y grows downward, which puts azimuth 0 at the top. For
            // example, elevation 30, azimuth 0 and multiplier 1 give y = -60. The int cast
            // truncates toward zero.
            y = -y;
            return y;
        }

        public void DrawOnPlot(Point centerPoint, Graphics graphics)
        {
            if (!IsVisible)
            {
                return;
            }

            using (Font font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular))
            {
                // The "00" format pads to at least two digits. For example, 5 becomes "05" and 120
                // stays "120".
                string text = Id.ToString("00");
                SizeF textSize = graphics.MeasureString(text, font);
                if (!textSize.IsEmpty)
                {
                    int textWidth = (int) textSize.Width;
                    int textHeight = (int) textSize.Height;
                    // centerPoint is where the label is centred, so the text rectangle is placed
                    // half its size up and to the left of it.
                    int centerX = centerPoint.X - (textWidth/2);
                    int centerY = centerPoint.Y - (textHeight/2);
                    var textRectangle = new Rectangle(centerX, centerY, (int) textSize.Width, (int) textSize.Height);

                    // SBAS satellites always take SBASColor, whether in use or not. Other
                    // satellites are green when in use and red otherwise.
                    Color circleAreaFillColor = NotInUseColor;
                    if (IsWAAS || IsEGNOS)
                    {
                        circleAreaFillColor = SBASColor;
                    }
                    else if (IsInUse)
                    {
                        circleAreaFillColor = InUseColor;
                    }

                    using (Brush bgBrush = new SolidBrush(circleAreaFillColor))
                    {
                        // The circle's diameter is the larger text dimension and the circle starts
                        // 2 pixels left of the text, so it can extend past the text on the right
                        // or at the bottom.
                        int circleDiameter = textRectangle.Width > textRectangle.Height
                                                 ? textRectangle.Width
                                                 : textRectangle.Height;
                        var circleRectangle = new Rectangle((textRectangle.X - 2),
                                                            textRectangle.Y,
                                                            circleDiameter,
                                                            circleDiameter);
                        graphics.FillEllipse(bgBrush, circleRectangle);
                    }

                    using (Brush brush = new SolidBrush(Color.Black))
                    {
                        graphics.DrawString(text, font, brush, textRectangle);
                    }
                }
            }
        }

        public void DrawHorizontalSignalBar(Graphics graphics, Rectangle signalRectangle)
        {
            // Satellites not in use draw nothing, not even an empty bar.
            if (IsInUse)
            {
                Color barColor = InUseColor;
                if (IsEGNOS || IsWAAS)
                {
                    barColor = SBASColor;
                }

                // Only the rectangle's width and height are used. The bar and its text are drawn
                // from (0, 0) of graphics, whatever signalRectangle's X and Y are. One SNR unit
                // takes width/99 pixels, so with a width of 198 an SNR of 40 fills 80 pixels. An
                // SNR above 99 draws past the width.
                double pixelScale = signalRectangle.Width/(MaxSignalStrength*1.0);
                int amount = (int) (SignalToNoiseRatio*pixelScale);
                var rectangle = new Rectangle(0, 0, amount, signalRectangle.Height);
                using (Brush brush = new SolidBrush(barColor))
                {
                    graphics.FillRectangle(brush, rectangle);
                }

                using (Font font = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular))
                {
                    int centerX = signalRectangle.Width/2;
                    int centerY = signalRectangle.Height/2;

                    string snr = SignalToNoiseRatio.ToString("00");
                    SizeF textSize = graphics.MeasureString(snr, font);
                    int textWidth = (int) textSize.Width;
                    int textHeight = (int) textSize.Height;
                    int rectX = centerX - (textWidth/2);
                    int rectY = centerY - (textHeight/2);
                    var textRectangle = new Rectangle(rectX, rectY, textWidth, textHeight);

                    using (Brush brush = new SolidBrush(Color.Black))
                    {
                        graphics.DrawString(snr, font, brush, textRectangle);
                    }
                }
            }
        }

        #region Equals And Hash Code

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != typeof (Satellite))
            {
                return false;
            }

            return Equals((Satellite)obj);
        }

        public bool Equals(Satellite other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Channel, IsInUse and IsVisible take no part in equality. All compared fields are
            // settable, so changing one alters the hash code. Do not change a satellite while it
            // is held in a hashed collection.
            return other.Id == Id &&
                   other.Elevation == Elevation &&
                   other.Azimuth == Azimuth &&
                   other.SignalToNoiseRatio == SignalToNoiseRatio;
        }

        public override int GetHashCode()
        {
            // Multiply-and-xor with 397. Overflow wraps, because the default arithmetic is
            // unchecked.
            int result = Id;
            result = (result*397) ^ Elevation;
            result = (result*397) ^ Azimuth;
            result = (result*397) ^ SignalToNoiseRatio;
            return result;
        }

        #endregion

        #region Overrides of Object

        /// <summary>
        /// Returns a <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
        /// </returns>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("ID: " + Id).Append(Environment.NewLine);
            sb.Append("Channel: " + Channel).Append(Environment.NewLine);
            sb.Append("Elevation: " + Elevation).Append(Environment.NewLine);
            sb.Append("Azimuth: " + Azimuth).Append(Environment.NewLine);
            sb.Append("SNR: " + SignalToNoiseRatio).Append(Environment.NewLine);
            sb.Append("Is In Use: " + IsInUse).Append(Environment.NewLine);
            sb.Append("Is Visible: " + IsVisible).Append(Environment.NewLine);
            sb.Append("Is WAAS: " + IsWAAS).Append(Environment.NewLine);
            sb.Append("Is EGNOS: " + IsEGNOS).Append(Environment.NewLine);

            return sb.ToString();
        }

        #endregion
    }
}

namespace Velviza.Gps.Strings
{
    /// <summary>
    /// Represents the GPS sentence RMC.
    /// </summary>
    public sealed class StringRmc : IStringParser
    {
        /// <summary>
        /// Gets the message Id.
        /// </summary>
        /// <value>The message id.</value>
        public string MessageId { get; private set; }

        /// <summary>
        /// Gets the UTC time.
        /// </summary>
        /// <value>The UTC time.</value>
        public DateTime UtcTime { get; private set; }

        /// <summary>
        /// Gets the current GPS status.
        /// </summary>
        /// <value>The current GPS status.</value>
        public Status Status { get; private set; }

        /// <summary>
        /// Gets the current latitude.
        /// </summary>
        /// <value>The current latitude.</value>
        public string Latitude { get; private set; }

        /// <summary>
        /// Gets the north south indicator.
        /// </summary>
        /// <value>The north south indicator.</value>
        public Direction NorthSouthIndicator { get; private set; }

        /// <summary>
        /// Gets the longitude.
        /// </summary>
        /// <value>The longitude.</value>
        public string Longitude { get; private set; }

        /// <summary>
        /// Gets the east west indicator.
        /// </summary>
        /// <value>The east west indicator.</value>
        public Direction EastWestIndicator { get; private set; }

        /// <summary>
        /// Gets the speed over ground.
        /// </summary>
        /// <value>The speed over ground.</value>
        public double SpeedOverGround { get; private set; }

        /// <summary>
        /// Gets the course over ground.
        /// </summary>
        /// <value>The course over ground.</value>
        public double CourseOverGround { get; private set; }

        /// <summary>
        /// Gets the date.
        /// </summary>
        /// <value>The date.</value>
        public DateTime Date { get; private set; }

        /// <summary>
        /// Gets the magnetic variation.
        /// </summary>
        /// <value>The magnetic variation.</value>
        public double MagneticVariation { get; private set; }

        /// <summary>
        /// Gets the mode.
        /// </summary>
        /// <value>The mode.</value>
        public Mode Mode { get; private set; }

        public string Checksum { get; private set; }

        public void Parse(string gpsString)
        {
            StringParser sp = new StringParser();

            Checksum = sp.GetChecksum(gpsString);
            gpsString = sp.RemoveChecksum(gpsString);

            // Get each of the string sections into an array
            var elements = gpsString.Split(',');
            // With fewer than 10 elements, every property keeps its previous value. A missing
            // magnetic variation field gives 0.
            if (elements.Length >= 10)
            {
                // MessageId	    ------- elements 0
                // UtcTime		------- elements 1
                // Status		    ------- elements 2
                // Latitude		------- elements 3
                // NsIndicator	------- elements 4
                // Longitude	    ------- elements 5
                // EwIndicator	------- elements 6
                // Sog			    ------- elements 7
                // Cog			    ------- elements 8
                // Date			------- elements 9
                // Magnetic		------- elements 10
                // MagneticEw	------- elements 11
                // Mode			------- elements 12
                MessageId = elements[0];
                UtcTime = sp.GetUtcTime(elements[1]);
                Status = sp.GetStatus(elements[2]);
                // Latitude and longitude are kept as the raw text of the sentence, not converted
                // to numbers.
                Latitude = elements[3];
                NorthSouthIndicator = sp.GetDirection(elements[4]);
                Longitude = elements[5];
                EastWestIndicator = sp.GetDirection(elements[6]);
                SpeedOverGround = sp.GetDouble(elements[7]);
                CourseOverGround = sp.GetDouble(elements[8]);
                Date = sp.GetDate(elements[9]);
                MagneticVariation = elements.Length >= 11 ? sp.GetDouble(elements[10]) : 0;
                //Some older GPS receiver do not send the Mode field on the RMC string.
                Mode = elements.Length >= 13 ? sp.GetMode(elements[12]) : Mode.NotValid;
            }
        }
    }
}

namespace Velviza.Gps.Shapes
{
    public sealed class GpsPoint : IShape
    {
        private readonly GpsCoordinate _gpsCoordinate;
        private Rectangle _boundingRectangle;
        private Rectangle _highlightRectangle;
        private Rectangle _labelRectangle;
        private PointD _projectedCoordinate;

        public string Name { get; set; }

        public GpsPoint(GpsCoordinate coordinate, string label)
        {
            _gpsCoordinate = coordinate;
            Name = label;
        }

        /// <summary>
        /// Gets or sets the screen coordinate.
        /// </summary>
        /// <value>The screen coordinate.</value>
        public Point ScreenCoordinate { get; set; }

        /// <summary>
        /// Returns the projected coordinate of this point.
        /// </summary>
        /// <value>The projected coordinate.</value>
        public PointD ProjectedCoordinate
        {
            get { return _projectedCoordinate; }
            set { _projectedCoordinate = value; }
        }

        /// <summary>
        /// Returns the GPS coordinate of this point.
        /// </summary>
        /// <value>The GPS coordinate.</value>
        public GpsCoordinate GpsCoordinate
        {
            get { return _gpsCoordinate; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is highlighted.
        /// </summary>
        /// <value><c>true</c> if this instance is highlighted; otherwise, <c>false</c>.</value>
        public bool IsHighlighted { get; set; }

        /// <summary>
        /// Performs the actual drawing of the shape on the specified Graphics object..
        /// </summary>
        /// <param name="mapSettings">The map settings.</param>
        /// <param name="graphics">The graphics.</param>
        public void Draw(MapSettings mapSettings, Graphics graphics)
        {
            // Drawing relies on ScreenCoordinate and _labelRectangle being current. Call Project,
            // SetScreenCoordinates, SetBoundingRectangle and SetLabelRectangle first, in that
            // order, because each uses the result of the one before.
            PointShape pointShape = mapSettings.PointShape;
            Color color = mapSettings.GetPointColor();
            int size = mapSettings.PointSize;

            if (pointShape == PointShape.Circle)
            {
                Drawer.DrawFilledCircle(graphics, ScreenCoordinate, color, size);
            }

            if (pointShape == PointShape.Square)
            {
                Drawer.DrawFilledSquare(graphics, ScreenCoordinate, color, size);
            }

            if (pointShape == PointShape.Triangle)
            {
                Point[] triangle = Drawer.GetTriangleVertices(ScreenCoordinate, size);
                Drawer.DrawFilledPolygon(graphics, triangle, color);
            }

            if (mapSettings.ShowPointLabel)
            {
                Label(mapSettings, graphics);
            }

            if (IsHighlighted)
            {
                Highlight(mapSettings, graphics);
            }
        }

        /// <summary>
        /// Performs the actual drawing of the highlighting of this instance on the specified Graphics instance.
        /// </summary>
        /// <param name="mapSettings">The map settings.</param>
        /// <param name="graphics">The graphics.</param>
        public void Highlight(MapSettings mapSettings, Graphics graphics)
        {
            // The highlight rectangle is recomputed on every draw with 1 pixel of padding, so it
            // follows ScreenCoordinate. IsHighlighted is set here as well as read by Draw.
            _highlightRectangle = GetBoundingRectangle(mapSettings.PointSize, mapSettings.PointShape, 1);
            Drawer.DrawRectangleOutline(Color.Black, 1, _highlightRectangle, graphics);
            IsHighlighted = true;
        }

        /// <summary>
        ///  Removes the visual representation of the specifed highlighting and returns the region around the highlighted area.
        /// </summary>
        public Rectangle RemoveHighlight()
        {
            // Nothing is redrawn here. The caller should invalidate the returned area, which is
            // the last highlight rectangle grown by 1 pixel on each side.
            IsHighlighted = false;
            return Drawer.GetExpandedRectangleBounds(_highlightRectangle, 1);
        }

        /// <summary>
        /// Performs the actual drawing of the label of this instance on the specified Graphics instance.
        /// </summary>
        /// <param name="mapSettings">The map settings.</param>
        /// <param name="graphics">The graphics.</param>
        public void Label(MapSettings mapSettings, Graphics graphics)
        {
            if (!String.IsNullOrEmpty(Name))
            {
                using (Font labelFont = Drawer.GetLabelFont())
                {
                    using (Brush brush = new SolidBrush(mapSettings.GetPointColor()))
                    {
                        graphics.DrawString(Name, labelFont, brush, _labelRectangle);
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether the specified clipping rectangle clips this instance.
        /// </summary>
        /// <param name="mapSettings">The map settings.</param>
        /// <param name="graphics">The graphics.</param>
        /// <param name="clip">The clipping rectangle.</param>
        /// <returns>
        /// 	<c>true</c> if at least part of this instance will be drawn when a rectangle is drawn with the
        /// 	specified dimensions.
        /// </returns>
        public bool NeedsToBeDrawn(MapSettings mapSettings, Graphics graphics, Rectangle clip)
        {
            //This point bounding box is bigger than the label because it might be highlighted.
            var rectangle = IsHighlighted ? _highlightRectangle : _boundingRectangle;
            if (Drawer.BoundingRectangleInClippingRectangle(rectangle, clip))
            {
                return true;
            }

            return mapSettings.ShowPointLabel && !String.IsNullOrEmpty(Name) &&
                   Drawer.BoundingRectangleInClippingRectangle(_labelRectangle, clip);
        }

        /// <summary>
        /// Projects the underlying coordinates of this instance.
        /// </summary>
        /// <param name="projector">The projector.</param>
        public void Project(IProjector projector)
        {
            double x = projector.GetXCoordinate(_gpsCoordinate);
            double y = projector.GetYCoordinate(_gpsCoordinate);

            _projectedCoordinate = new PointD(x, y);
        }

        /// <summary>
        /// Sets the screen coordinates based on the specified map settings.
        /// </summary>
        /// <param name="projectedCenter">The projected center.</param>
        /// <param name="mapCenter">The map center.</param>
        /// <param name="zoom">The zoom.</param>
        /// <param name="rotation">The rotation.</param>
        public void SetScreenCoordinates(PointD projectedCenter, Point mapCenter, double zoom, double rotation)
        {
            // Distances are taken as absolute values. Their signs are restored below so that
            // screen x grows to the right and screen y grows downward, which puts larger projected
            // Y values higher on screen.
            double distanceFromProjectedCenterX = Math.Abs(projectedCenter.X - _projectedCoordinate.X);
            double distanceFromProjectedCenterY = Math.Abs(projectedCenter.Y - _projectedCoordinate.Y);
            double distance;

            if (rotation != 0)
            {
                if (_projectedCoordinate.X < projectedCenter.X)
                {
                    distanceFromProjectedCenterX = -distanceFromProjectedCenterX;
                }
                if (_projectedCoordinate.Y < projectedCenter.Y)
                {
                    distanceFromProjectedCenterY = -distanceFromProjectedCenterY;
                }
                //Calculate the angle to rotate our point by.
                double angle = Math.Atan2(distanceFromProjectedCenterX, distanceFromProjectedCenterY).ToDegrees();

                //Rotate that point by the angle rotation from the Center
                angle = angle + rotation;

                //Calculate the distance from the from the center
                distance = MathExtensions.CalculateDistance(new PointD(0, 0),
                                                            new PointD(distanceFromProjectedCenterX,
                                                                       distanceFromProjectedCenterY));

                distanceFromProjectedCenterX = distance*Math.Sin(MathExtensions.ToRadians(angle));
                distanceFromProjectedCenterY = distance*-(Math.Cos(MathExtensions.ToRadians(angle)));
            }
            else
            {
                if (_projectedCoordinate.X < projectedCenter.X)
                {
                    distanceFromProjectedCenterX = -distanceFromProjectedCenterX;
                }

                // A projected Y above the centre becomes a negative, upward screen offset.
                if (_projectedCoordinate.Y > projectedCenter.Y)
                {
                    distanceFromProjectedCenterY = -distanceFromProjectedCenterY;
                }
            }

            distanceFromProjectedCenterX *= zoom;
            distanceFromProjectedCenterY *= zoom;

            // Adding or subtracting 0.5 before the int cast below makes X round half away from
            // zero rather than truncate. Y gets no such adjustment.
            if (distanceFromProjectedCenterX > 0)
            {
                distanceFromProjectedCenterX += .5;
            }
            else
            {
                distanceFromProjectedCenterX -= .5;
            }

            // Worked example: projected centre (100, 100), point (103, 96), zoom 2, rotation 0,
            // map centre (120, 160). dx = 3 × 2 = 6, then 6.5, so x = 126. dy = 4 × 2 = 8, so
            // y = 168.
            int x = mapCenter.X + (int) distanceFromProjectedCenterX;
            int y = mapCenter.Y + (int) distanceFromProjectedCenterY;

            ScreenCoordinate = new Point(x, y);
        }

        /// <summary>
        /// Sets the bounding rectangle for this point based on the specified map settings.
        /// </summary>
        /// <param name="mapSettings">The map settings.</param>
        public void SetBoundingRectangle(MapSettings mapSettings)
        {
            _boundingRectangle = GetBoundingRectangle(mapSettings.PointSize, mapSettings.PointShape, 0);
        }

        /// <summary>
        /// Sets the bounding rectangle for the label based on the name of this point and specified graphics object.
        /// </summary>
        /// <param name="graphics">The graphics.</param>
        public void SetLabelRectangle(Graphics graphics)
        {
            // With an empty or null Name, the label rectangle keeps whatever value it had before.
            if (!String.IsNullOrEmpty(Name))
            {
                _labelRectangle = Drawer.GetLabelRectangle(_boundingRectangle, graphics, Name);
            }
        }

        /// <summary>
        /// Determines whether the specified tap point is on this instance.
        /// </summary>
        /// <param name="tapPoint">The tap point.</param>
        /// <returns>
        ///   <c>true</c> if the tap point is on this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool IsTapOn(Point tapPoint)
        {
            // The tap target gets a 4-pixel margin on every side. For example, a 6×6 box at (10,
            // 10) becomes a 14×14 box at (6, 6).
            if (IsHighlighted)
            {
                //Expand the current rectangle by 4

                var bounding = new Rectangle((_highlightRectangle.X - 4),
                                             (_highlightRectangle.Y - 4),
                                             (_highlightRectangle.Width + 8),
                                             (_highlightRectangle.Height + 8));

                return Drawer.VertexInClipRectangle(tapPoint, bounding);
            }

            //Expand the current rectangle by 4

            var boundingRectangle = new Rectangle((_boundingRectangle.X - 4),
                                                  (_boundingRectangle.Y - 4),
                                                  (_boundingRectangle.Width + 8),
                                                  (_boundingRectangle.Height + 8));

            return Drawer.VertexInClipRectangle(tapPoint, boundingRectangle);
        }

        /// <summary>
        /// Gets the extent of this instance.
        /// </summary>
        /// <returns>The extent.</returns>
        public Rectangle GetExtent()
        {
            if (_projectedCoordinate != null)
            {
                // Rounds away from zero so the extent includes the whole coordinate. For example,
                // -2.3 becomes -3 and 2.3 becomes 3. The returned rectangle always has zero size.
                int x = _projectedCoordinate.X < 0 ? (int) Math.Floor(_projectedCoordinate.X) : (int) Math.Ceiling(_projectedCoordinate.X);
                int y = _projectedCoordinate.Y < 0 ? (int) Math.Floor(_projectedCoordinate.Y) : (int) Math.Ceiling(_projectedCoordinate.Y);

                return new Rectangle(x, y, 0, 0);
            }

            return new Rectangle(0, 0, 0, 0);
        }

        public void DrawMarker(Graphics graphics)
        {
            Drawer.DrawFilledCircle(graphics, ScreenCoordinate, Color.Black, 3);

            Drawer.DrawCircleOutline(graphics, ScreenCoordinate, Color.Black, 9);
        }

        /// <summary>
        /// padding is added on every side, so a padding of 1 adds 2 to both width and height. A
        /// shape other than circle, square or triangle gets an empty rectangle at the origin.
        /// </summary>
        private Rectangle GetBoundingRectangle(int size, PointShape pointShape, int padding)
        {
            if (pointShape == PointShape.Circle || pointShape == PointShape.Square)
            {
                Rectangle rectangle = Drawer.GetRectangleBounds(ScreenCoordinate, size);

                int left = rectangle.Left - padding;
                int right = rectangle.Right + padding;
                int top = rectangle.Top - padding;
                int bottom = rectangle.Bottom + padding;

                return new Rectangle(left, top, right - left, bottom - top);
            }

            if (pointShape == PointShape.Triangle)
            {
                Point[] triangle = Drawer.GetTriangleVertices(ScreenCoordinate, size);
                return Drawer.GetPolygonBoundingRectangle(triangle, padding);
            }

            return new Rectangle(0, 0, 0, 0);
        }
    }
}
