/*
 * Holds point-averaging options and saves or loads them as XML with XmlSerializer. FilePath is
 * left out of the XML, but Deserialize records the source path in it, so a loaded object can be
 * passed straight back to Serialize. Objects from DefaultSettings have no path until one is
 * assigned.
 */
namespace Velviza.Frs.FieldLayout
{
    using System;
    using System.IO;
    using System.Xml.Serialization;

    [Serializable]
    [XmlRoot(ElementName = "PointAveragingSettings", Namespace = "urn:velviza:frs:pointaveragingsettings", IsNullable = false)]
    public class PointAveragingSettings
    {
        public int NumberOfPointsToAverage { get; set; }

        public bool AveragingEnabled { get; set; }

        /// <summary>
        /// Not written to the XML; Deserialize sets it from its argument.
        /// </summary>
        [XmlIgnore]
        public string FilePath { get; set; }

        public static PointAveragingSettings DefaultSettings
        {
            get
            {
                // A new instance is built on each call, so changing one copy does not affect later
                // defaults.
                return new PointAveragingSettings
                {
                    AveragingEnabled = true,
                    NumberOfPointsToAverage = 30
                };
            }
        }

        public static void Serialize(PointAveragingSettings pointAveragingSettings)
        {
            // FilePath must be set first, and StreamWriter overwrites any existing file.
            using (TextWriter textWriter = new StreamWriter(pointAveragingSettings.FilePath))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(pointAveragingSettings.GetType());
                XmlSerializerNamespaces xmlSerializerNamespaces = new XmlSerializerNamespaces();

                // Supplying only this mapping writes the namespace as the default xmlns on the
                // root and drops the xsi and xsd declarations that XmlSerializer otherwise adds.
                xmlSerializerNamespaces.Add(string.Empty, "urn:velviza:frs:pointaveragingsettings");

                xmlSerializer.Serialize(textWriter, pointAveragingSettings, xmlSerializerNamespaces);

                textWriter.Close();
            }
        }

        public static PointAveragingSettings Deserialize(string filePath)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(PointAveragingSettings));

            using (TextReader textReader = new StreamReader(filePath))
            {
                // Throws if the root element does not match the XmlRoot name and namespace.
                PointAveragingSettings pointAveragingSettings = (PointAveragingSettings)xmlSerializer.Deserialize(textReader);
                pointAveragingSettings.FilePath = filePath;

                return pointAveragingSettings;
            }
        }
    }
}
