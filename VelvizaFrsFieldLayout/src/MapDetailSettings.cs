/*
 * Holds a field map's grid size and plot dimensions and saves or loads them as XML in a fixed
 * namespace. Deserialize records the file it read in FilePath, and Serialize writes back to that
 * path.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Velviza.Frs.Database.Data;

namespace Velviza.Frs.FieldLayout
{
    [Serializable]
    [XmlRoot(ElementName = "MapDetailSettings", Namespace="urn:velviza:frs:mapdetailsettings", IsNullable = false)]
    public class MapDetailSettings
    {
        public int NumberOfRanges { get; set; }

        public int NumberOfRows { get; set; }

        public double PlotDepth { get; set; }

        public double PlotWidth { get; set; }

        public double AlleyDepth { get; set; }

        /// <summary>
        /// Not written to the XML; Serialize needs it set, either by Deserialize or by the caller.
        /// </summary>
        [XmlIgnore]
        public string FilePath { get; set; }

        public MapDetailSettings()
        { }

        #region Serialization/Deserialization Methods
        /// <summary>
        /// Each get builds a fresh 10 by 10 grid with plots 20 m deep and 6 m wide and 2.5 m
        /// alleys, converted from meters to database units.
        /// </summary>
        public static MapDetailSettings DefaultSettings
        {
            get
            {
                return new MapDetailSettings
                {
                    NumberOfRanges = 10,
                    NumberOfRows = 10,
                    PlotDepth = UnitHelper.GetValueForDatabase(20, SystemData.Unit.Meter),
                    PlotWidth = UnitHelper.GetValueForDatabase(6, SystemData.Unit.Meter),
                    AlleyDepth = UnitHelper.GetValueForDatabase(2.5, SystemData.Unit.Meter)
                };
            }
        }

        public static void Serialize(MapDetailSettings mapDetailSettings)
        {
            // Overwrites the file at FilePath; a null path makes StreamWriter throw.
            using (TextWriter textWriter = new StreamWriter(mapDetailSettings.FilePath))
            {
                XmlSerializer serializer = new XmlSerializer(mapDetailSettings.GetType());
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                // An empty prefix writes the namespace as the default one instead of a generated
                // prefix.
                ns.Add("", "urn:velviza:frs:mapdetailsettings");
                serializer.Serialize(textWriter, mapDetailSettings, ns);
                textWriter.Close();
            }
        }

        public static MapDetailSettings Deserialize(string filePath)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(MapDetailSettings));
            using (TextReader textReader = new StreamReader(filePath))
            {
                MapDetailSettings settings = (MapDetailSettings)serializer.Deserialize(textReader);
                settings.FilePath = filePath;
                return settings;
            }
        }
        #endregion
    }
}
