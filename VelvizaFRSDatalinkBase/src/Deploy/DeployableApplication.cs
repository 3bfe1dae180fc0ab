/*
 * Describes one deployable handheld application and moves it to and from an XML file. Deserialize
 * reads the file and points the main cab at the file's own folder. A separate caller fills
 * Prerequisites, which the XML never carries. GetApplicationInstallList then joins those
 * prerequisites and the main cab into one ordered install list. Both display name properties come
 * from the cab, so they stay empty until Cab is set.
 */
namespace Velviza.FRS.Datalink.Base.Deploy
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Serialization;

    [Serializable]
    [XmlRoot("DeployableApplication", Namespace = "urn:velviza:datalink:deployableapplication", IsNullable = false)]
    public class DeployableApplication
    {
        public string Name { get; set; }

        [XmlIgnore]
        public string DisplayName
        {
            get
            {
                // With no cab, both name properties return an empty string rather than null.
                if (Cab != null)
                    return Cab.DisplayName;

                return string.Empty;
            }
        }

        [XmlIgnore]
        public string DisplayNameWithVersion
        {
            get
            {
                // Example: cab display name "Notes" and Version "2.1" give "Notes 2.1". A null
                // Version gives "Notes " with a trailing space.
                if (Cab != null)
                    return string.Format("{0} {1}", Cab.DisplayName, Version);
                return string.Empty;
            }
        }

        public string Version { get; set; }

        public string Description { get; set; }

        public SmartDeviceCab Cab { get; set; }

        public bool RequiresNetCf { get; set; }

        public bool RequiresSqlCe { get; set; }

        public bool RequiresNoteTaking { get; set; }

		/// <summary>
        /// Gets or sets prerequisite list.  This property is propogated by a separate class 
        /// by calling its GetPrerequisitesList method.  This property is excluded from the
        /// serialization so that it does not appear in the *.xml configuration files.
        /// </summary>
        [XmlIgnore]
        public IList<SmartDeviceCab> Prerequisites { get; set; }

        public IList<SmartDeviceCab> GetApplicationInstallList()
        {
            var listOfInstallables = new List<SmartDeviceCab>();

            // Prerequisites come first and the application cab last, so a caller installing in
            // list order reaches the application after its prerequisites. With both null, the list
            // is empty.
            if (Prerequisites != null)
                listOfInstallables.AddRange(Prerequisites);

            if (Cab != null)
                listOfInstallables.Add(Cab);

            return listOfInstallables;
        }

        public static void Serialize(DeployableApplication deployableApplication, string outputFile)
        {
            // FileMode.Create replaces any existing file at outputFile.
            using (var deploySchemaXmlFileStream = new FileStream(outputFile, FileMode.Create))
            {
                var serializer = new XmlSerializer(typeof(DeployableApplication));
                var namespaces = new XmlSerializerNamespaces();
                // The empty prefix makes the root's namespace the default, so root elements are
                // written without a prefix. Elements in the smart device cab namespace get the sdc
                // prefix.
                namespaces.Add("", "urn:velviza:datalink:deployableapplication");
                namespaces.Add("sdc", "urn:velviza:datalink:smartdevicecab");
                serializer.Serialize(deploySchemaXmlFileStream, deployableApplication, namespaces);
            }
        }

        public static DeployableApplication Deserialize(string inputFile)
        {
            DeployableApplication deployableApplication;

            using (var fileStream = new FileStream(inputFile, FileMode.Open, FileAccess.Read))
            {
                var serializer = new XmlSerializer(typeof(DeployableApplication));
                deployableApplication = (DeployableApplication)serializer.Deserialize(fileStream);
                //grab the directory path from the passed in file
                deployableApplication.Cab.DirectoryPath = Path.GetDirectoryName(inputFile);
            }

            return deployableApplication;
        }
    }
}
