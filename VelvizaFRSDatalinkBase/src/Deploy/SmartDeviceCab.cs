/*
 * Describes a device cab file in XML: the display name, cab file name and signed flag are read
 * from XML. The prerequisite name, install state and directory path are runtime-only and marked
 * XmlIgnore. After deserialization DirectoryPath must be set, as DeployableApplicationFinder does,
 * before FullCabPath can be built. Of all the properties, only CabInstallState raises
 * PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;

namespace Velviza.FRS.Datalink.Base.Deploy
{
    [Serializable]
    [XmlRoot(ElementName = "SmartDeviceCab", Namespace = "urn:velviza:datalink:smartdevicecab", IsNullable = false)]
    public class SmartDeviceCab : INotifyPropertyChanged
    {
        #region Properties

        public SmartDeviceCab()
        {
        }

        public SmartDeviceCab(string directoryPath, string displayName, string cabFileName, bool isSigned)
        {
            DirectoryPath = directoryPath;
            CabFileName = cabFileName;
            DisplayName = displayName;
            IsSigned = isSigned;
        }

        public string DisplayName { get; set; }

        [XmlIgnore]
        public string PrerequisiteName { get; set; }

        public string CabFileName { get; set; }

        public bool IsSigned { get; set; }

        private SmartCabInstallState _smartCabInstallState;

        [XmlIgnore]
        public SmartCabInstallState CabInstallState
        {
            get { return _smartCabInstallState; }
            set
            {
                _smartCabInstallState = value;
                NotifyPropertyChanged("CabInstallState");
            }
        }

        [XmlIgnore]
        public string DirectoryPath { get; set; }

        [XmlIgnore]
        public string FullCabPath
        {
            // Path.Combine throws when DirectoryPath or CabFileName is null.
            get { return Path.Combine(DirectoryPath, CabFileName); }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        protected void NotifyPropertyChanged(string propertyName)
        {
            // Skipping the call when nothing is subscribed avoids invoking a null delegate.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
