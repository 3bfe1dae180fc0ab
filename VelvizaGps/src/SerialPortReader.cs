using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using Velviza.Gps.Strings;

namespace Velviza.Gps
{
    /// <summary>
    /// Reads NMEA sentences from a serial port on its own thread and raises GpsDataReceived once
    /// per sentence, without its CR/LF. Reads on a thread rather than through
    /// SerialPort.DataReceived, which Mono never raises.
    /// </summary>
    public sealed class SerialPortReader
    {
        /// <summary>
        /// How long one read waits before the thread checks whether it should stop.
        /// </summary>
        private const int PollTimeout = 500;

        private static readonly int[] SearchBaudRates = { 4800, 9600, 19200, 38400, 57600, 115200 };

        private SerialPort _serialPort;
        private Thread _readThread;
        private volatile bool _reading;

        public SerialPortReader()
        {
            PortName = "COM1";
            BaudRate = 4800;
            DataBits = 8;
            Parity = Parity.None;
            StopBits = StopBits.One;
            Handshake = Handshake.None;
            ReadTimeout = SerialPort.InfiniteTimeout;
        }

        /// <summary>
        /// Raised on the reading thread for every sentence received.
        /// </summary>
        public event EventHandler<GpsDataEventArgs> GpsDataReceived;

        /// <summary>
        /// Raised on the reading thread when the port fails, or when no data came for ReadTimeout.
        /// </summary>
        public event EventHandler<SerialPortErrorEventArgs> SerialPortError;

        #region Properties
        // The settings take effect on the next Connect.
        public string PortName { get; set; }

        public int BaudRate { get; set; }

        public int DataBits { get; set; }

        public Parity Parity { get; set; }

        public StopBits StopBits { get; set; }

        public Handshake Handshake { get; set; }

        public bool DtrEnable { get; set; }

        public bool RtsEnable { get; set; }

        /// <summary>
        /// Milliseconds without any data after which SerialPortError is raised;
        /// SerialPort.InfiniteTimeout waits for ever.
        /// </summary>
        public int ReadTimeout { get; set; }

        public bool IsConnected
        {
            get { return _serialPort != null && _serialPort.IsOpen; }
        }
        #endregion

        /// <summary>
        /// Opens the port with the current settings and starts reading.
        /// </summary>
        /// <returns>false if the port could not be opened.</returns>
        public bool Connect()
        {
            if (IsConnected)
            {
                return true;
            }

            _serialPort = OpenPort(PortName, BaudRate);
            if (_serialPort == null)
            {
                return false;
            }

            _reading = true;
            _readThread = new Thread(ReadSerialPort) { Name = "Serial Port Reading Thread", IsBackground = true };
            _readThread.Start();
            return true;
        }

        /// <summary>
        /// Stops reading and closes the port.
        /// </summary>
        public void Disconnect()
        {
            _reading = false;
            if (_readThread != null && _readThread != Thread.CurrentThread)
            {
                _readThread.Join(PollTimeout * 4);
            }
            _readThread = null;
            if (_serialPort != null)
            {
                _serialPort.Close();
                _serialPort = null;
            }
        }

        /// <summary>
        /// Looks through the serial ports and baud rates for one that delivers valid NMEA sentences,
        /// and keeps its port name and baud rate.
        /// </summary>
        /// <returns>true if a GPS receiver was found.</returns>
        public bool GetConnectionSettings()
        {
            if (IsConnected)
            {
                return true;
            }

            var verifier = new StringVerifier();
            foreach (var portName in SerialPort.GetPortNames())
            {
                foreach (var baudRate in SearchBaudRates)
                {
                    var port = OpenPort(portName, baudRate);
                    if (port == null)
                    {
                        break;
                    }

                    using (port)
                    {
                        var watch = Stopwatch.StartNew();
                        while (watch.ElapsedMilliseconds < 2500)
                        {
                            string line;
                            try
                            {
                                line = port.ReadLine().Trim('\r', '\n');
                            }
                            catch (TimeoutException)
                            {
                                continue;
                            }
                            catch (IOException)
                            {
                                break;
                            }

                            if (line.StartsWith("$") && verifier.IsGpsStringValid(line))
                            {
                                PortName = portName;
                                BaudRate = baudRate;
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        private SerialPort OpenPort(string portName, int baudRate)
        {
            var port = new SerialPort(portName, baudRate, Parity, DataBits, StopBits)
                           {
                               Handshake = Handshake,
                               DtrEnable = DtrEnable,
                               RtsEnable = RtsEnable,
                               ReadTimeout = PollTimeout,
                               NewLine = "\n"
                           };
            try
            {
                port.Open();
                return port;
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            catch (ArgumentException)
            {
            }
            port.Dispose();
            return null;
        }

        private void ReadSerialPort()
        {
            var buffer = new byte[1024];
            var sentence = new StringBuilder();
            var sinceData = Stopwatch.StartNew();
            while (_reading)
            {
                int count;
                try
                {
                    count = _serialPort.Read(buffer, 0, buffer.Length);
                }
                catch (TimeoutException)
                {
                    if (ReadTimeout > 0 && sinceData.ElapsedMilliseconds > ReadTimeout)
                    {
                        RaiseError("No data was received from the serial port.");
                        return;
                    }
                    continue;
                }
                catch (Exception ex)
                {
                    if (_reading)
                    {
                        RaiseError(ex.Message);
                    }
                    return;
                }

                sinceData.Reset();
                sinceData.Start();
                for (int i = 0; i < count; i++)
                {
                    var character = (char) buffer[i];
                    if (character == '\r' || character == '\n')
                    {
                        if (sentence.Length > 0)
                        {
                            var handler = GpsDataReceived;
                            if (handler != null)
                            {
                                handler(this, new GpsDataEventArgs(sentence.ToString()));
                            }
                            sentence.Length = 0;
                        }
                    }
                    else
                    {
                        sentence.Append(character);
                    }
                }
            }
        }

        private void RaiseError(string message)
        {
            _reading = false;
            var handler = SerialPortError;
            if (handler != null)
            {
                handler(this, new SerialPortErrorEventArgs(message));
            }
        }
    }
}
