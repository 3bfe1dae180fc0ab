using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using Velviza.Gps.Strings;

namespace Velviza.Gps
{
    /// <summary>
    /// Provides the GPS data from the data received by the SerialPortReader.
    /// </summary>
    public sealed class GpsData : IDisposable
    {
        /// <summary>
        /// Each per-type flag below is only checked after this one lets a string reach the queue.
        /// </summary>
        public bool DisableNmeaParsing { get; set; } // Causes all GGA, GLL, GSA, GSV, RMC & VTG parsing to be turned off
        public bool DisableGgaParsing { get; set; }
        public bool DisableGsaParsing { get; set; }
        public bool DisableGllParsing { get; set; }
        public bool DisableGsvParsing { get; set; }
        public bool DisableRmcParsing { get; set; }
        public bool DisableVtgParsing { get; set; }
        public bool DisableRawOutput { get; set; } // Causes the RawOutput event to not trigger
        public bool DisableSatelliteOutput { get; set; } // Causes the SatelliteOutput event to not trigger
        public EventHandler<SerialPortErrorEventArgs> ComLost;
        public EventHandler<StringGgaEventArgs> StringGgaOutput;    // Here so event and its args can be passed on without the integrating app needing strings objects
        public EventHandler<StringGllEventArgs> StringGllOutput;
        public EventHandler<StringGsaEventArgs> StringGsaOutput;
        public EventHandler<StringGsvEventArgs> StringGsvOutput;
        public EventHandler<StringRmcEventArgs> StringRmcOutput;
        public EventHandler<StringVtgEventArgs> StringVtgOutput;
        public EventHandler<GpsCoordinateEventArgs> CoordinateOutput;
        public EventHandler<GpsDataEventArgs> RawOutput;
        public EventHandler<SatelliteEventArgs> SatelliteOutput;
        readonly Queue<string> _gpsStrings; // Shared queue used to store data received by the SerialPortReader
        DateTime _ggaTime; // The last time & GGA string was parsed
        DateTime _gllTime; // The last time & GLL string was parsed
        DateTime _vtgTime; // The last time & VTG string was parsed
        DateTime _rmcTime; // The last time & RMC string was parsed
        readonly SatelliteData _satelliteData;
        readonly SerialPortReader _reader;
        /// <summary>
        /// Set by StopCollecting or a serial error and polled by the parse thread, which exits at
        /// its next check.
        /// </summary>
        bool _stopParsing;
        Thread _stringParseThread;
        readonly List<GpsCoordinate> _averageList;
        /// <summary>
        /// Set by the thread calling GetAveragePosition and read by the parse thread in
        /// UpdateCoordinate.
        /// </summary>
        bool _doAverage;
        /// <summary>
        /// Set once any GGA string passes its disable flag and cleared only by StopCollecting.
        /// While this or _hasGll is set, RMC positions are ignored.
        /// </summary>
        bool _hasGga;
        bool _hasGll;

        #region constructor/destructor

        /// <summary>
        /// Private so the only instance is the one exposed through Instance.
        /// </summary>
        GpsData()
        {
            this._reader = new SerialPortReader();
            this._reader.GpsDataReceived += HandleGpsData;
            this._reader.SerialPortError += HandleSerialPortError;
            this._gpsStrings = new Queue<string>();
            this._satelliteData = new SatelliteData();
            this._averageList = new List<GpsCoordinate>();
        }

        #region implementation of IDisposable

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #endregion

        // Note that Instance is thread safe.
        public static GpsData Instance => SingletonCreator.Instance;

        sealed class SingletonCreator
        {
            public SingletonCreator(){}

            internal static readonly GpsData Instance = new GpsData();

            /// <summary>
            /// Instance keeps returning the same object after this; disposing only stops
            /// collection, so StartCollecting can be called again.
            /// </summary>
            public static void Dispose()
            {
                if (Instance != null) Instance.Dispose();
            }
        }

        #region public properties

        public int BaudRate
        { 
            get { return this._reader.BaudRate; }
            set { this._reader.BaudRate = value; }
        }

        public int DataBits
        {
            get { return this._reader.DataBits; }
            set { this._reader.DataBits = value; }
        }

        public bool DtrEnable
        {
            get { return this._reader.DtrEnable; }
            set { this._reader.DtrEnable = value; }
        }

        public bool RtsEnable
        {
            get { return this._reader.RtsEnable; }
            set { this._reader.RtsEnable = value; }
        }

        public Handshake Handshake
        {
            get { return this._reader.Handshake; }
            set { this._reader.Handshake = value; }
        }

        public Parity Parity
        {
            get { return this._reader.Parity; }
            set { this._reader.Parity = value; }
        }

        public string PortName
        {
            get { return this._reader.PortName; }
            set { this._reader.PortName = value; }
        }

        public int ReadTimeout
        {
            get { return this._reader.ReadTimeout; }
            set { this._reader.ReadTimeout = value; }
        }

        public StopBits StopBits
        {
            get { return this._reader.StopBits; }
            set { this._reader.StopBits = value; }
        }

        #endregion

        #region implementation of IGpsData

        // Data used by the GGA Sentence
        public GpsCoordinate CurrentPosition { get; private set; }
        public PositionFixIndicator PositionFixIndicator { get; private set; }
        public double MslAltitude { get; private set; }
        public double Hdop { get; private set; }

        // Data used by the GSA Sentence
        public bool FixAvailable => (this.Mode2 == Mode2.ThreeDimensional) || (this.Mode2 == Mode2.TwoDimensional) || (this.PositionFixIndicator == PositionFixIndicator.GpsSpsFix) || (this.PositionFixIndicator == PositionFixIndicator.DifferentialFix) || (this.PositionFixIndicator == PositionFixIndicator.DeadReckoningFix);
        public Mode2 Mode2 { get; private set; }
        public bool Is2D => this.Mode2 == Mode2.TwoDimensional;
        public bool Is3D => this.Mode2 == Mode2.ThreeDimensional;
        public Mode1 Mode1 { get; private set; }
        public bool IsAutomatic => this.Mode1 == Mode1.Automatic;
        public bool IsManual => this.Mode1 == Mode1.Manual;
        public double Pdop { get; private set; }
        public double Vdop { get; private set; }

        // Data used by the RMC Sentence
        public double SpeedOverGround { get; private set; }
        public double CourseOverGround { get; private set; }
        public Mode Mode { get; private set; }
        public bool IsInDgpsMode => this.Mode == Mode.Dgps;
        public bool IsInAutonomouseMode => this.Mode == Mode.Autonomous;
        public bool IsInDrMode => this.Mode == Mode.Dr;
        public Status Status { get; private set; }
        public bool IsRmcDataValid => this.Status == Status.Valid;
        public bool IsConnected => this._reader.IsConnected;
        #endregion

        #region public methods

        public void StartCollecting()
        {
            // Drops strings left over from a previous session before new ones arrive.
            lock (this._gpsStrings) { this._gpsStrings.Clear(); }
            // Connect to the serial port and start receiving data from it
            if (!this._reader.Connect()) { throw new GpsReaderException("Unable to connect to the GPS reciever."); }
            // Start parsing the strings received from the serial port after enabling the GPS reciever
            this._stopParsing = false;
            // _stopParsing must be false before the thread starts, or the loop exits at once. A
            // new thread is created on every start.
            this._stringParseThread = new Thread(this.ParseStrings) { Name = "String Parsing Thread" };
            this._stringParseThread.Start();
        }

        public void StopCollecting()
        {
            this._stopParsing = true; // Signal the parsing thread to stop
            // Gives the parse thread up to 4 s to notice the flag. Its waits poll every 100 ms or
            // 1000 ms, so a responsive thread exits well within that.
            if ((this._stringParseThread != null) && (!this._stringParseThread.Join(4000))) 
            { 
                try  // Thread didn't respond in a timely manner so try a more direct approach
                {
                    this._stringParseThread.Abort(); 
                } 
                catch (ThreadAbortException){} 
            }
            // Cleared after the parse thread is stopped, so it cannot dequeue anything further.
            lock (this._gpsStrings) { this._gpsStrings.Clear(); }
            this._reader.Disconnect(); // Disable the GPS reciever and close the serial port
            // Only Mode2 and the fix indicator are reset, which makes FixAvailable false.
            // Position, speed, course and the DOP values keep their last values.
            ResetData();
            // Lets the next session fall back to RMC positions if the receiver sends no GGA or
            // GLL.
            this._hasGga = false;
            this._hasGll = false;
        }

        void ResetData()
        {
            this.Mode2 = Mode2.NotAvailable;
            this.PositionFixIndicator = PositionFixIndicator.FixUnavailable;
        }

        public bool GetConnectionSettings()
        {
            if (this._reader.GetConnectionSettings())
            {
                this.PortName = this._reader.PortName;
                this.BaudRate = this._reader.BaudRate;
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Get an average coordinate position of the specified number of points. Blocks until these points are found.
        /// </summary>
        /// <param name="numberOfPoints">Number of points used for the average.</param>
        /// <returns>The resulting average position.</returns>
        public GpsCoordinate GetAveragePosition(int numberOfPoints)
        {
            // Requires a fix at call time, then polls every 400 ms until enough coordinates are
            // collected. Coordinates come at most once per second from GGA (or RMC), so 10 points
            // take about 10 s. With zero points nothing is waited for, and both averages are 0/0,
            // which is NaN.
            if (this.FixAvailable == false) { throw new GpsReaderException("There is no available fix for coordinate averaging."); }
            this._doAverage = true; // Setting this means every position reported will be added to the _averageList.
            while(this._averageList.Count < numberOfPoints) { Thread.Sleep(400); }
            // Coordinates added between the count check and this line are discarded by the Clear
            // below. Only the first numberOfPoints are averaged.
            this._doAverage = false;
            double avgLatDecimal = 0;
            double avgLongDecimal = 0;
            for (var i = 0; i < numberOfPoints; i++)
            {
                // Plain arithmetic mean of decimal degrees: latitudes 10.0 and 10.2 give 10.1.
                avgLatDecimal += this._averageList[i].LatitudeDecimal;
                avgLongDecimal += this._averageList[i].LongitudeDecimal;
            }
            avgLatDecimal /= numberOfPoints;
            avgLongDecimal /= numberOfPoints;
            var avgCoord = new GpsCoordinate(avgLatDecimal, avgLongDecimal);
            this._averageList.Clear();
            return avgCoord;
        }

        #endregion

        #region implementation of ISerialPortReader

        void HandleGpsData(object sender, GpsDataEventArgs e)
        {
            // While parsing is disabled, strings are dropped on arrival rather than queued.
            // RawOutput, which fires on dequeue, is then silent too.
            if (!this.DisableNmeaParsing) { lock (this._gpsStrings) { this._gpsStrings.Enqueue(e.GpsString); } }
        }

        void HandleSerialPortError(object sender, SerialPortErrorEventArgs e)
        {
            // Unlike StopCollecting, this neither disconnects the reader nor resets the fix data.
            this._stopParsing = true; // Signal the parsing thread to stop
            if ((this._stringParseThread != null) && (!this._stringParseThread.Join(4000))) 
            { 
                try // Thread didn't respond in a timely manner so try a more direct approach
                { 
                    this._stringParseThread.Abort(); 
                }
                catch (ThreadAbortException){}
            }
            lock (this._gpsStrings) { this._gpsStrings.Clear(); }
            this.ComLost?.Invoke(this, new SerialPortErrorEventArgs(e.Message));
            return;
        }
        #endregion

        /// <summary>
        /// Method that parses strings as they arrive from the shared queue.
        /// </summary>
        void ParseStrings()
        {
            var stringParser = new StringParser();
            var stringVerifier = new StringVerifier();
            while (!this._stopParsing)
            {
                // Wait while NMEA parsing is disabled
                while (this.DisableNmeaParsing && !this._stopParsing) { Thread.Sleep(1000); }
                // Wait while the shared string queue is empty
                while ((this._gpsStrings.Count == 0) && (!this._stopParsing)) { Thread.Sleep(100); }
                // Re-checked after the waits so a stop request during them exits without
                // dequeuing.
                if (this._stopParsing) { return; } // Exit method if we should be stopping
                // Any exception from dequeuing, parsing or an event handler is swallowed, and the
                // loop carries on with the next string.
                try
                {
                    // Retrieve the next string to process
                    string neuentry;
                    lock (this._gpsStrings) { neuentry = this._gpsStrings.Dequeue(); }
                    // Raised before validation, so handlers also see strings that fail
                    // verification.
                    if (!this.DisableRawOutput) { this.TriggerOutputRaw(neuentry); }
                    if (stringVerifier.IsGpsStringValid(neuentry))
                    {
                        // Determine the string's type then parse it and trigger any event associated with it.
                        switch (stringParser.GetStringType(neuentry))
                        {
                            case GpsString.Gga:
                                if (!this.DisableGgaParsing)
                                {
                                    // Set even when the one-second throttle skips parsing, so RMC
                                    // positions stay suppressed.
                                    this._hasGga = true;
                                    // At most one GGA per second is parsed. _ggaTime starts at
                                    // DateTime.MinValue, so the first one always passes.
                                    var span = DateTime.Now - this._ggaTime;
                                    if (span.TotalSeconds >= 1) { this.ParseGga(neuentry); this._ggaTime = DateTime.Now; }
                                }
                                break;
                            case GpsString.Gll:
                                if (!this.DisableGllParsing)
                                {
                                    this._hasGll = true;
                                    var span = DateTime.Now - this._gllTime;
                                    // GLL only records its presence and time. The _hasGll flag is
                                    // what stops RMC from updating the coordinate.
                                    if (span.TotalSeconds >= 1) { this._gllTime = DateTime.Now; }
                                }
                                break; // GLL strings aren't parsed
                            case GpsString.Gsa:
                                if (!this.DisableGsaParsing) { this.ParseGsa(neuentry); }
                                break;
                            case GpsString.Gsv:
                                if (!this.DisableGsvParsing) { this.ParseGsv(neuentry); }
                                break;
                            case GpsString.Rmc:
                                if (!this.DisableRmcParsing)
                                {
                                    var span = DateTime.Now - this._rmcTime;
                                    if (span.TotalSeconds >= 1) { this.ParseRmc(neuentry); this._rmcTime = DateTime.Now; }
                                }
                                break;
                            case GpsString.Vtg:
                                if (!this.DisableVtgParsing)
                                {
                                    var span = DateTime.Now - this._vtgTime;
                                    if (span.TotalSeconds >= 1) { this.ParseVtg(neuentry); this._vtgTime = DateTime.Now; }
                                }
                                break;
                        }
                    }
                }
                catch (Exception) { /*Dequed 0 items from a queue that contained 0 items*/ }
            }
        }

        void TriggerOutputRaw(string gpsString)
        {
            this.RawOutput?.Invoke(this, new GpsDataEventArgs(gpsString));
        }

        void ParseGga(string gpsString)
        {
            var gga = new StringGga(); // Create a GGA object to parse the string
            gga.Parse(gpsString);
            // Must be set before UpdateCoordinate, which reads it to decide whether a coordinate
            // is built.
            this.PositionFixIndicator = gga.PositionFixIndicator;
            this.UpdateCoordinate(gga.Latitude, gga.NorthSouthIndicator, gga.Longitude, gga.EastWestIndicator, gga.UtcTime);
            // Raised before altitude and Hdop are stored, so handlers reading those properties see
            // the previous values.
            TriggerOutputGgaString(gga);
            this.MslAltitude = gga.MslAltitude;
            this.Hdop = gga.Hdop;
        }

        void UpdateCoordinate(string latitude, Direction northSouth, string longitude, Direction eastWest, DateTime time)
        {
            GpsCoordinate coordinate = null;
            // Build a coordinate object only if a valid GPS fix is available
            if ((this.PositionFixIndicator != PositionFixIndicator.FixUnavailable) && (this.PositionFixIndicator != PositionFixIndicator.Unknown))
            {
                coordinate = new GpsCoordinate(latitude, longitude, northSouth, eastWest, time);
                // Make sure incoming data is not stale
                if (this.CurrentPosition != null)
                {
                    // A reading with an earlier UtcTime does not replace CurrentPosition; an equal
                    // time does. The new coordinate is still averaged and raised either way.
                    if (this.CurrentPosition.UtcTime <= time) { this.CurrentPosition = coordinate; }
                }
                else { this.CurrentPosition = coordinate; }
            }
            else
            {
                // With no fix, CurrentPosition becomes null and CoordinateOutput is raised with a
                // null coordinate.
                this.CurrentPosition = null;
            }
            if (this._doAverage && coordinate != null) { this._averageList.Add(coordinate); }
            this.TriggerOutputCoordinate(coordinate);
        }

        void TriggerOutputCoordinate(GpsCoordinate coordinate) 
        { 
            this.CoordinateOutput?.Invoke(this, new GpsCoordinateEventArgs(coordinate));
        }

        void TriggerOutputGgaString(StringGga data)
        { 
            this.StringGgaOutput?.Invoke(this, new StringGgaEventArgs(data));
        }

        void ParseGsa(string gpsString)
        {
            var gsa = new StringGsa(); // Create a GSA object to parse the string
            gsa.Parse(gpsString);
            // Update the internal satellite data with what was received.
            if (!this.DisableSatelliteOutput)
            {
                // First clear any existing satellites
                foreach (var satellite in this._satelliteData.Satellites)
                {
                    if (satellite != null)
                    {
                        satellite.IsInUse = false;
                        satellite.Channel = 0;
                    }
                }
                // Clear every index in the ChannelIndexes array
                for (var i = 0; i < this._satelliteData.ChannelIndexes.Length; i++)
                {
                    this._satelliteData.ChannelIndexes[i] = 0;
                }
                // Set any satellites used
                foreach (var satellite in gsa.SatellitesInUse)
                {
                    // Convert GPS PRN number to internal array number
                    int arrayNumber = satellite.Id;
                    // The listed ids, each in one of two numberings, are folded onto slots 33 to
                    // 37. Any other id is used as the slot directly. ParseGsv repeats this
                    // mapping, so the two must change together.
                    if ((satellite.Id == 48) || (satellite.Id == 135)) { arrayNumber = 33; }
                    if ((satellite.Id == 51) || (satellite.Id == 138)) { arrayNumber = 34; }
                    if ((satellite.Id == 33) || (satellite.Id == 120)) { arrayNumber = 35; }
                    if ((satellite.Id == 37) || (satellite.Id == 124)) { arrayNumber = 36; }
                    if ((satellite.Id == 39) || (satellite.Id == 126)) { arrayNumber = 37; }
                    if ((arrayNumber < 0) || (arrayNumber >= this._satelliteData.Satellites.Count) || (this._satelliteData.Satellites[arrayNumber] == null)) { continue; }
                    this._satelliteData.Satellites[arrayNumber].IsInUse = true;
                    this._satelliteData.Satellites[arrayNumber].Channel = satellite.Channel;
                    // Reverse lookup from channel to slot, rebuilt from zero on every GSA.
                    this._satelliteData.ChannelIndexes[satellite.Channel] = arrayNumber;
                }
            }
            this.Mode1 = gsa.Mode1;
            this.Mode2 = gsa.Mode2;
            this.Pdop = gsa.Pdop;
            // Hdop is written by both GGA and GSA; whichever string was parsed last wins.
            this.Hdop = gsa.Hdop;
            this.Vdop = gsa.Vdop;
            TriggerOutputGsaString(gsa);
        }

        void TriggerOutputGsaString(StringGsa data)
        { 
            this.StringGsaOutput?.Invoke(this, new StringGsaEventArgs(data));
        }

        void ParseGsv(string gpsString)
        {
            var gsv = new StringGsv(); // Create a GSV object to parse the string
            gsv.Parse(gpsString);
            if (!this.DisableSatelliteOutput)
            {
                // Visibility and the WAAS/EGNOS counters are reset only on message 1. The
                // remaining messages of a set then accumulate onto one picture.
                if (gsv.MessageNumber == 1)
                {
                    // On the first GSV message, clear any satellite data because we're starting new
                    foreach (var satellite in this._satelliteData.Satellites)
                    {
                        if (satellite != null) { satellite.IsVisible = false; }
                    }
                    this._satelliteData.NumberOfWAASSatellitesInUse = 0;
                    this._satelliteData.NumberOfEGNOSSatellitesInUse = 0;
                }
                // Update the internal satellite data with what was received.
                foreach (var satellite in gsv.SatellitesInView)
                {
                    // Convert GPS PRN number to internal array number
                    int arrayNumber = satellite.Id;
                    // Same slot mapping as ParseGsa. Each match also adds to the WAAS or EGNOS
                    // count for the current GSV set.
                    if ((satellite.Id == 48) || (satellite.Id == 135)) { arrayNumber = 33; this._satelliteData.NumberOfWAASSatellitesInUse += 1; }
                    if ((satellite.Id == 51) || (satellite.Id == 138)) { arrayNumber = 34; this._satelliteData.NumberOfWAASSatellitesInUse += 1; }
                    if ((satellite.Id == 33) || (satellite.Id == 120)) { arrayNumber = 35; this._satelliteData.NumberOfEGNOSSatellitesInUse += 1; }
                    if ((satellite.Id == 37) || (satellite.Id == 124)) { arrayNumber = 36; this._satelliteData.NumberOfEGNOSSatellitesInUse += 1; }
                    if ((satellite.Id == 39) || (satellite.Id == 126)) { arrayNumber = 37; this._satelliteData.NumberOfEGNOSSatellitesInUse += 1; }
                    if ((arrayNumber < 0) || (arrayNumber >= this._satelliteData.Satellites.Count) || (this._satelliteData.Satellites[arrayNumber] == null)) { continue; }
                    try
                    {
                        this._satelliteData.Satellites[arrayNumber].IsVisible = true;
                        this._satelliteData.Satellites[arrayNumber].Elevation = satellite.Elevation;
                        this._satelliteData.Satellites[arrayNumber].Azimuth = satellite.Azimuth;
                        this._satelliteData.Satellites[arrayNumber].SignalToNoiseRatio = satellite.SignalToNoiseRatio;
                    }
                    catch (IndexOutOfRangeException){} // Ids outside the array are ignored
                }
                this._satelliteData.NumberOfSatellitesInView = gsv.NumberOfSatellitesInView;
                // Fires once per GSV set, after its last message has been applied.
                if (gsv.MessageNumber == gsv.NumberOfMessages) { this.TriggerOutputSatellites(this._satelliteData); }
            }
            this.TriggerOutputGsvString(gsv);
        }

        void TriggerOutputSatellites(SatelliteData satelliteData)
        {
            this.SatelliteOutput?.Invoke(this, new SatelliteEventArgs(satelliteData));
        }

        void TriggerOutputGsvString(StringGsv data) 
        { 
            this.StringGsvOutput?.Invoke(this, new StringGsvEventArgs(data));
        }

        void ParseRmc(string gpsString)
        {
            var rmc = new StringRmc(); // Create a RMC object to parse the string
            rmc.Parse(gpsString);
            this.SpeedOverGround = rmc.SpeedOverGround;
            this.CourseOverGround = rmc.CourseOverGround;
            this.Mode = rmc.Mode;
            this.Status = rmc.Status;
            // Position comes from RMC only when no GGA or GLL has been seen since StopCollecting
            // last cleared the flags.
            if (!this._hasGll && !this._hasGga) { this.UpdateCoordinate(rmc.Latitude, rmc.NorthSouthIndicator, rmc.Longitude, rmc.EastWestIndicator, rmc.UtcTime); }
            this.TriggerOutputRmcString(rmc);
        }

        void TriggerOutputRmcString(StringRmc data) 
        { 
            this.StringRmcOutput?.Invoke(this, new StringRmcEventArgs(data));
        }

        void ParseVtg(string gpsString)
        {
            var vtg = new StringVtg(); // Create a VTG object to parse the string
            vtg.Parse(gpsString);
            // RMC and VTG both write speed, course and mode; the string parsed last wins.
            this.SpeedOverGround = vtg.MetricSpeed;
            this.CourseOverGround = vtg.TrueCourse;
            this.Mode = vtg.Mode;
            TriggerOutputVtgString(vtg);
        }

        void TriggerOutputVtgString(StringVtg data) 
        { 
            this.StringVtgOutput?.Invoke(this, new StringVtgEventArgs(data));
        }

        #region IDisposable Members

        public static void DisposeInstance()
        {
            SingletonCreator.Dispose();
        }

        /// <summary>
        /// This code added to correctly implement the disposable pattern. Stops collecting from the serial port.
        /// </summary>
        /// <param name="disposing"></param>
        void Dispose(bool disposing)
        {
            // All work happens on the disposing path, which only stops collection.
            if (disposing)
            {
                // Dispose managed resources.
                this.StopCollecting();
            }
        }
        #endregion    
    }
}
