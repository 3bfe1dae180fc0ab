using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace Velviza.Gps
{
    /// <summary>
    /// The MapSettings class contains properties on how we will draw different shapes on the map.
    /// </summary>
    [Serializable()]
    public class MapSettings
    {
        #region Point Settings

        /// <summary>
        /// Gets or sets whether or not GPS points should be shown.
        /// </summary>
        public bool ShowPoints { get; set; }

        /// <summary>
        /// Gets or sets the drawing color that points should be drawn as. 
        /// </summary>
        public string PointColor { get; set; }

        /// <summary>
        /// Gets or sets the drawing shape that points should be drawn as.
        /// </summary>
        public PointShape PointShape { get; set; }

        /// <summary>
        /// Gets or sets the drawing size that points should be drawn as.
        /// </summary>
        public int PointSize { get; set; }

        /// <summary>
        /// Gets or sets whether or not point labels should be drawn.
        /// </summary>
        public bool ShowPointLabel { get; set; }

        #endregion Point Settings

        #region Polygon Settings

        /// <summary>
        /// Gets or sets whether or not GPS polygons should be shown.
        /// </summary>
        public bool ShowPolygons { get; set; }

        /// <summary>
        /// Gets or sets the drawing color that polygons should be drawn as.
        /// </summary>
        public string PolygonColor { get; set; }

        /// <summary>
        /// Gets or sets whether or not polygon labels should be drawn.
        /// </summary>
        public bool ShowPolygonLabel { get; set; }

        /// <summary>
        /// Gets or sets whether or not polygons should be drawn as filled.
        /// </summary>
        public bool FillPolygon { get; set; }

        #endregion Polygon Settings

        #region Line Settings

        /// <summary>
        /// Gets or sets whether or not GPS lines should be shown.
        /// </summary>
        public bool ShowLines { get; set; }

        /// <summary>
        /// Gets or sets the drawing color that lines should be drawn as.
        /// </summary>
        public string LineColor { get; set; }

        /// <summary>
        /// Gets or sets whether or not line labels should be drawn.
        /// </summary>
        public bool ShowLineLabel { get; set; }

        #endregion Line Settings

        /// <summary>
        /// Stores the current file path.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Gets point color as a System.Drawing color
        /// </summary>
        /// <returns>Returns the color as a System.Drawing color.</returns>
        public Color GetPointColor()
        {
            switch (PointColor)
            {
                case "Yellow":
                    return Color.Yellow;
                case "Red":
                    return Color.Red;
                case "Blue":
                    return Color.Blue;
                case "Green":
                    return Color.Green;
                default:
                    return Color.Black;
            }
        }

        /// <summary>
        /// Gets polygon color as a System.Drawing color
        /// </summary>
        /// <returns>Returns the color as a System.Drawing color.</returns>
        public Color GetPolygonColor()
        {
            switch (PolygonColor)
            {
                case "Yellow":
                    return Color.Yellow;
                case "Red":
                    return Color.Red;
                case "Blue":
                    return Color.Blue;
                case "Green":
                    return Color.Green;
                default:
                    return Color.Black;
            }
        }

        /// <summary>
        /// Gets line color as a System.Drawing color
        /// </summary>
        /// <returns>Returns the color as a System.Drawing color.</returns>
        public Color GetLineColor()
        {
            switch (LineColor)
            {
                case "Yellow":
                    return Color.Yellow;
                case "Red":
                    return Color.Red;
                case "Blue":
                    return Color.Blue;
                case "Green":
                    return Color.Green;
                default:
                    return Color.Black;
            }
        }

        /// <summary>
        /// Serializes map settings to an xml file.
        /// </summary>
        /// <param name="mapSettings">MapSettings object.</param>
        public static void Serialize(MapSettings mapSettings)
        {
            var serializer = new XmlSerializer(mapSettings.GetType());
            using (StreamWriter writer = new StreamWriter(mapSettings.FilePath))
            {
                try
                {
                    serializer.Serialize(writer, mapSettings);
                    writer.Close();
                }
                catch (IOException ex)
                {
                    MessageBox.Show(string.Format("There was an error saving the map settings: {0}", ex.Message));
                }
                catch (XmlException ex)
                {
                    MessageBox.Show(string.Format("There was an error saving the map settings file: {0}", ex.Message));
                }
            }
        }

        /// <summary>
        /// Deserializes map settings from an xml file.
        /// </summary>
        /// <param name="filePath">File path to xml file.</param>
        /// <returns>Returns a MapSettings object.</returns>
        public static MapSettings Deserialize(string filePath)
        {
            var serializer = new XmlSerializer(typeof(MapSettings));
            try
            {
                using (var reader = new StreamReader(filePath))
                {
                    var mapSettings = (MapSettings)serializer.Deserialize(reader);
                    mapSettings.FilePath = filePath;
                    return mapSettings;
                }
            }
            catch (IOException ex)
            {
                MessageBox.Show(string.Format("There was an error retrieving the map settings: {0}", ex.Message));
            }
            catch (XmlException ex)
            {
                MessageBox.Show(string.Format("There was an error retrieving the map settings file: {0}", ex.Message));
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(string.Format("There was an error retrieving the map settings file: {0}", ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Default map settings.
        /// </summary>
        /// <returns>Returns a MapSettings object.</returns>
        public static MapSettings GetDefaultSettings()
        {
            var mapSettings = new MapSettings
                              {
                                  //Points
                                  PointColor = "Red",
                                  PointShape = PointShape.Circle,
                                  PointSize = 4,

                                  //Polygons
                                  PolygonColor = "Blue",

                                  //Labels
                                  ShowPointLabel = true,
                                  ShowPolygonLabel = true,
                                  ShowLineLabel = true,

                                  //What to show
                                  ShowPoints = true,
                                  ShowPolygons = true,
                                  ShowLines = true
                              };
            return mapSettings;
        }
    }
}
