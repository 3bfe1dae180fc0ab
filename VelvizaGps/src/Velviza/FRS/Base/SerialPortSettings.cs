/*
 * Holds serial port parameters with constructor defaults, and reads and writes them as XML files
 * through XmlSerializer. Deserialize needs an existing file. Serialize creates any missing parent
 * directory and overwrites the target.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Xml.Serialization;

namespace Velviza.FRS.Base {
    [SerializableAttribute]
    [XmlRoot("SerialPortSettings", Namespace = "urn:velviza.gps.serialportsettings", IsNullable = false)]
    public class SerialPortSettings {
        /// <summary>
        /// XmlSerializer calls this parameterless constructor, so any element missing from a file
        /// keeps these defaults after deserializing.
        /// </summary>
        public SerialPortSettings() {
            this.PortName = "COM2";
            this.BaudRate = 4800;
            this.Parity = System.IO.Ports.Parity.None;
            this.DataBits = 8;
            this.StopBits = System.IO.Ports.StopBits.One;
        }

        public String PortName { get; set; }

        public int BaudRate { get; set; }

        public Parity Parity { get; set; }

        public int DataBits { get; set; }

        public StopBits StopBits { get; set; }

        public static SerialPortSettings Deserialize(string filePath) {
            // An empty string also raises ArgumentNullException, not ArgumentException.
            if ( String.IsNullOrEmpty(filePath) ) {
                throw new ArgumentNullException("filePath", "The file path must not be empty.");
            }

            // Checked before opening, so a missing file is reported as an ArgumentException.
            if ( !File.Exists(filePath) ) {
                throw new ArgumentException("The file specified does not exist.", "filePath");
            }
            
            using ( Stream fs = new FileStream(filePath, FileMode.Open) ) {
                XmlSerializer serializer = new XmlSerializer(typeof(SerialPortSettings));
                return (SerialPortSettings)serializer.Deserialize(fs);
            }
        }

        public static void Serialize(string filePath, SerialPortSettings serialPortSettings) {
            if ( String.IsNullOrEmpty(filePath) ) {
                throw new ArgumentNullException("filePath", "The file path must not be empty.");
            }

            string fileDirectory = Path.GetDirectoryName(filePath);
            // A bare file name yields an empty directory, so nothing is created and the file lands
            // in the current directory.
            if ( !String.IsNullOrEmpty(fileDirectory) && !Directory.Exists(fileDirectory) ) {
                Directory.CreateDirectory(fileDirectory);
            }

            // FileMode.Create truncates an existing file before writing.
            using ( Stream fs = new FileStream(filePath, FileMode.Create) ) {
                XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                // The empty prefix makes this the default namespace, so elements are written
                // without a prefix but still match the XmlRoot namespace.
                namespaces.Add("", "urn:velviza.gps.serialportsettings");

                XmlSerializer xs = new XmlSerializer(typeof(SerialPortSettings));
                xs.Serialize(fs, serialPortSettings, namespaces);
            }
        }

    }

}
