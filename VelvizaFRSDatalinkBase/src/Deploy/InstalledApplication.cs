/*
 * Describes an installed application by name and four-part version, and stores it to or loads it
 * from an XML file in a fixed namespace. The two-argument constructor checks its inputs through
 * IsValidVersionString. XmlSerializer uses the parameterless constructor and the public setters,
 * which skip that check, so a loaded object may hold any version text. Equals, GetHashCode and
 * both operators all compare Name and Version.
 */
#region

using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;

#endregion

namespace Velviza.FRS.Datalink.Base.Deploy {
    [Serializable]
    [XmlRoot(ElementName = "InstalledApplication", Namespace = "urn:velviza:datalink:installedapplication", IsNullable = false)]
    public class InstalledApplication {
        #region Constructors and Destructors

        public InstalledApplication() {
        }

        /// <summary>
        /// Empty strings also raise ArgumentNullException rather than ArgumentException. A version
        /// such as "1.2.3" passes the emptiness check but fails the pattern, so it raises
        /// InvalidOperationException.
        /// </summary>
        public InstalledApplication(string name, string version) {
            if (string.IsNullOrEmpty(name)) {
                throw new ArgumentNullException("name", "The application name cannot be empty.");
            }

            if (string.IsNullOrEmpty(version)) {
                throw new ArgumentNullException("version", "The application version cannot be empty.");
            }

            if (!IsValidVersionString(version)) {
                throw new InvalidOperationException("The specified version is not valid.");
            }

            Name = name;
            Version = version;
        }

        #endregion

        #region Properties

        public string Name { get; set; }

        public string Version { get; set; }

        #endregion

        #region Public Methods

        public static void Serialize(InstalledApplication installedApplication, string outputFile) {
            // FileMode.Create replaces any existing file at outputFile.
            using (FileStream serializationStream = new FileStream(outputFile, FileMode.Create)) {
                XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                // Registering the namespace with an empty prefix makes it the default xmlns, so
                // elements are written without a generated prefix.
                namespaces.Add("", "urn:velviza:datalink:installedapplication");
                XmlSerializer serializer = new XmlSerializer(typeof(InstalledApplication));
                serializer.Serialize(serializationStream, installedApplication, namespaces);
            }
        }

        public static InstalledApplication Deserialize(string inputFile) {
            InstalledApplication installedApplication;

            using (FileStream serializationStream = new FileStream(inputFile, FileMode.Open)) {
                // DTDs are prohibited and no resolver is set, so input that contains a DOCTYPE
                // fails to load and no external resources are fetched.
                XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using (XmlReader reader = XmlReader.Create(serializationStream, readerSettings)) {
                    XmlSerializer serializer = new XmlSerializer(typeof(InstalledApplication));
                    installedApplication = (InstalledApplication)serializer.Deserialize(reader);
                }
            }

            return installedApplication;
        }

        /// <summary>
        ///     Determines whether the specified version string is valid.
        /// </summary>
        /// <param name="versionString">
        ///     The version string.
        /// </param>
        /// <returns>
        ///     True if valid, else false.
        /// </returns>
        public static bool IsValidVersionString(string versionString) {
            Regex versionRegex = new Regex(@"^\d+\.\d+\.\d+\.\d+$", RegexOptions.Compiled);

            return versionRegex.Match(versionString).Success;
        }

        #endregion

        #region Equality Members

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) {
                return false;
            }

            if (ReferenceEquals(this, obj)) {
                return true;
            }

            // This is an exact type comparison, so an instance of a derived type is never equal to
            // an InstalledApplication.
            if (obj.GetType() != typeof(InstalledApplication)) {
                return false;
            }

            return Equals((InstalledApplication)obj);
        }

        public bool Equals(InstalledApplication other) {
            if (ReferenceEquals(null, other)) {
                return false;
            }

            if (ReferenceEquals(this, other)) {
                return true;
            }

            // The static object.Equals tolerates a null Name or Version, and the strings are
            // compared by exact ordinal value.
            return Equals(other.Name, Name) && Equals(other.Version, Version);
        }

        public override int GetHashCode() {
            unchecked {
                // unchecked lets the multiply wrap on overflow instead of throwing. A null field
                // contributes 0.
                return ((Name != null ? Name.GetHashCode() : 0) * 397) ^ (Version != null ? Version.GetHashCode() : 0);
            }
        }

        public static bool operator ==(InstalledApplication left, InstalledApplication right) {
            // This resolves to the static object.Equals, so two nulls compare equal, and a single
            // null compares unequal without calling the override.
            return Equals(left, right);
        }

        public static bool operator !=(InstalledApplication left, InstalledApplication right) {
            return !Equals(left, right);
        }

        #endregion
    }
}
