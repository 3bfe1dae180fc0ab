/*
 * Keeps the program's settings in one lazily created instance. The private constructor sets
 * defaults, and Instance then calls Load(true) to overwrite them from systemdata.xml. Load matches
 * each child element of the XML root to a writable property with the same name, parsing enum
 * values by name. Save writes each public writable instance property back as an element, so a
 * saved file loads back into the same properties. DisposeInstance drops the instance, and the next
 * access to Instance builds new defaults and reads the file again.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using Velviza.Frs.Database.Exceptions;

namespace Velviza.Frs.Database.Data
{
    /// <summary>
    /// The program's settings, kept as systemdata.xml in ApplicationData\Velviza Systems\FRS
    /// (the Datalink copies that file to and from the handheld).
    /// </summary>
    public class SystemData
    {
        /// <summary>
        /// Units; in the order of the units combo.
        /// </summary>
        public enum Unit
        {
            English,
            Metric,
            /// <summary>
            /// Meter has the same value as Metric, so a file that holds either name loads as
            /// Metric.
            /// </summary>
            Meter = Metric
        }

        /// <summary>
        /// UI language; in the order of the language combo.
        /// </summary>
        public enum Language
        {
            English,
            French,
            German,
            Italian,
            Spanish
        }

        /// <summary>
        /// Date format; in the order of the date format combo.
        /// </summary>
        public enum DateFormat
        {
            /// <summary>
            /// USA is value 0, so it is the date format whenever the file does not set one.
            /// </summary>
            USA,
            MonthDayYear
        }

        /// <summary>
        /// The level data is collected at; the first three in the order of the collection level combo.
        /// </summary>
        public enum CollectionLevels
        {
            Plot,
            SubPlot,
            Both,
            SubSubPlot
        }

        /// <summary>
        /// Null until Instance is first read, and null again after DisposeInstance.
        /// </summary>
        private static SystemData _instance;

        /// <summary>
        /// Set only after a whole file has been read, so Load(false) can skip later reads.
        /// </summary>
        private bool _loaded;

        /// <summary>
        /// The enum properties are not set here and keep value 0, which is English units, English
        /// language, USA dates and Plot level.
        /// </summary>
        private SystemData()
        {
            string personal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            MapDirectory = Path.Combine(personal, "My FRS Maps");
            ExportDirectory = Path.Combine(personal, "My FRS Exports");
            BackupDirectory = Path.Combine(personal, "My FRS Backups");
            CurrentMapName = "Test";
            CurrentPlotLevelTemplateName = string.Empty;
            CurrentSubPlotTemplateName = string.Empty;
            NoteTakingActivationCode = string.Empty;
            NoteTakingRegistrationNumber = string.Empty;
            NoteTakingSerialNumber = string.Empty;
            FieldLayoutActivationCode = string.Empty;
            FieldLayoutRegistrationNumber = string.Empty;
            FieldLayoutSerialNumber = string.Empty;
        }

        /// <summary>
        /// The settings, read from systemdata.xml on first use.
        /// </summary>
        public static SystemData Instance
        {
            get
            {
                if (_instance == null)
                {
                    var data = new SystemData();
                    data.Load(true);
                    // Assigned only after Load returns. If Load throws SystemDataException,
                    // _instance stays null and the next access tries again.
                    _instance = data;
                }
                return _instance;
            }
        }

        public static bool IsInstanceActive
        {
            get { return _instance != null; }
        }

        public static void DisposeInstance()
        {
            _instance = null;
        }

        /// <summary>
        /// The path of systemdata.xml.
        /// </summary>
        private static string FilePath
        {
            get
            {
                string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                // The path is built as ApplicationData\Velviza Systems\FRS\systemdata.xml.
                return Path.Combine(Path.Combine(Path.Combine(appData, "Velviza Systems"), "FRS"), "systemdata.xml");
            }
        }

        public string MapDirectory { get; set; }

        public string ExportDirectory { get; set; }

        public string BackupDirectory { get; set; }

        public string CurrentMapName { get; set; }

        public string CurrentPlotLevelTemplateName { get; set; }

        public string CurrentSubPlotTemplateName { get; set; }

        public Unit CurrentUnits { get; set; }

        public Language CurrentLanguage { get; set; }

        public DateFormat CurrentDateFormat { get; set; }

        public CollectionLevels CollectionLevel { get; set; }

        public string NoteTakingActivationCode { get; set; }

        public string NoteTakingRegistrationNumber { get; set; }

        public string NoteTakingSerialNumber { get; set; }

        public string FieldLayoutActivationCode { get; set; }

        public string FieldLayoutRegistrationNumber { get; set; }

        public string FieldLayoutSerialNumber { get; set; }

        /// <summary>
        /// The file name, without extension, of exported traits.
        /// </summary>
        public string DefaultTraitsFileName
        {
            get { return "Traits"; }
        }

        /// <summary>
        /// The culture of the current language.
        /// </summary>
        public CultureInfo CurrentLanguageCulture
        {
            get
            {
                switch (CurrentLanguage)
                {
                    case Language.French:
                        return new CultureInfo("fr-FR");
                    case Language.German:
                        return new CultureInfo("de-DE");
                    case Language.Italian:
                        return new CultureInfo("it-IT");
                    case Language.Spanish:
                        return new CultureInfo("es-ES");
                    // Covers English and any value without a case of its own.
                    default:
                        return new CultureInfo("en-US");
                }
            }
        }

        /// <summary>
        /// Reads the settings from systemdata.xml; with reload false, only when nothing was read yet.
        /// A missing file leaves the values as they are.
        /// </summary>
        public void Load(bool reload)
        {
            // With reload true, an existing file is always read again. A missing file returns here
            // without setting _loaded.
            if ((!reload && _loaded) || !File.Exists(FilePath))
            {
                return;
            }
            try
            {
                var document = new XmlDocument();
                document.Load(FilePath);
                foreach (XmlNode node in document.DocumentElement.ChildNodes)
                {
                    // Names must match exactly. Unknown elements and properties without a setter,
                    // such as DefaultTraitsFileName, are skipped.
                    PropertyInfo property = GetType().GetProperty(node.Name);
                    if (property == null || !property.CanWrite)
                    {
                        continue;
                    }
                    // Enum text such as "Metric" is parsed by name. Any other property gets the
                    // raw text, and every writable non-enum property here is a string.
                    object value = property.PropertyType.IsEnum
                                       ? Enum.Parse(property.PropertyType, node.InnerText)
                                       : node.InnerText;
                    // Properties set before a later element fails keep their new values, because
                    // nothing is rolled back.
                    property.SetValue(this, value, null);
                }
                _loaded = true;
            }
            catch (Exception ex)
            {
                // Wraps every failure in SystemDataException with the original as inner exception,
                // including an enum name that does not parse and malformed XML.
                throw new SystemDataException("The settings could not be read: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Writes the settings to systemdata.xml.
        /// </summary>
        public void Save()
        {
            try
            {
                // Creates the Velviza Systems\FRS folders if they are missing; it does nothing if
                // they exist.
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                var document = new XmlDocument();
                XmlElement root = document.CreateElement("SystemData");
                document.AppendChild(root);
                // Only instance properties are listed, so the static Instance and IsInstanceActive
                // are never written.
                foreach (PropertyInfo property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    // Excludes DefaultTraitsFileName and CurrentLanguageCulture, which have no
                    // setter.
                    if (property.CanWrite)
                    {
                        XmlElement element = document.CreateElement(property.Name);
                        // Enums are written as their names, which is what Enum.Parse in Load
                        // expects. Invariant culture keeps the text the same whatever the current
                        // culture is.
                        string value = Convert.ToString(property.GetValue(this, null), CultureInfo.InvariantCulture);
                        // A null or empty value still gets an element, left empty. Load reads it
                        // back as an empty string.
                        if (!string.IsNullOrEmpty(value))
                        {
                            element.InnerText = value;
                        }
                        root.AppendChild(element);
                    }
                }
                // Replaces the whole file, so elements that Save does not write are lost.
                document.Save(FilePath);
            }
            catch (Exception ex)
            {
                throw new SystemDataException("The settings could not be saved: " + ex.Message, ex);
            }
        }
    }
}
