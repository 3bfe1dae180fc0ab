// Stand-in for OpenNETCF.Desktop.Communication's CERegistry and CERegistryKey, i.e. the handheld's registry.
// The device registry is a file on the device: \Windows\registry.xml under the device folder, holding
// <registry><key path="HKEY_LOCAL_MACHINE\..."><value name=".." type="string|dword">..</value></key></registry>.
// Installing a cab (RAPI.Invoke of JsRapiEx.dll's InstallCab) writes the keys the cab carries into it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace OpenNETCF.Desktop.Communication
{
    /// <summary>The device registry's root keys.</summary>
    public static class CERegistry
    {
        public static readonly CERegistryKey LocalMachine = new CERegistryKey("HKEY_LOCAL_MACHINE", null);
    }

    /// <summary>A key of the device registry, read through the connected device.</summary>
    public sealed class CERegistryKey : IDisposable
    {
        private readonly Dictionary<string, object> _values;

        internal CERegistryKey(string name, Dictionary<string, object> values)
        {
            Name = name;
            _values = values;
        }

        public string Name { get; private set; }

        /// <summary>Opens a sub key, or returns null when the device has no such key.</summary>
        public CERegistryKey OpenSubKey(string name)
        {
            RAPI rapi = RAPI.Current;
            if (rapi == null || !rapi.Connected)
            {
                throw new RAPIException("Could not open registry key ", 1167);
            }

            string path = Name + "\\" + name.Trim('\\');
            Dictionary<string, object> values = DeviceRegistry.Load(rapi.Root).Values(path);
            return values == null ? null : new CERegistryKey(path, values);
        }

        public string[] GetValueNames()
        {
            return _values.Keys.ToArray();
        }

        public object GetValue(string name)
        {
            object value;
            return _values.TryGetValue(name, out value) ? value : null;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>The registry file of the device.</summary>
    internal sealed class DeviceRegistry
    {
        private readonly string _file;
        private readonly XDocument _document;

        private DeviceRegistry(string file, XDocument document)
        {
            _file = file;
            _document = document;
        }

        public static DeviceRegistry Load(string deviceRoot)
        {
            string file = Path.Combine(Path.Combine(deviceRoot, "Windows"), "registry.xml");
            return new DeviceRegistry(file, File.Exists(file) ? XDocument.Load(file) : new XDocument(new XElement("registry")));
        }

        /// <summary>The values of a key (names compared without case), or null when the key is absent.</summary>
        public Dictionary<string, object> Values(string path)
        {
            XElement key = Find(path);
            if (key == null)
            {
                return null;
            }

            return key.Elements("value").ToDictionary(
                v => (string)v.Attribute("name"),
                v => (string)v.Attribute("type") == "dword" ? (object)Convert.ToInt32(v.Value) : v.Value,
                StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>Adds a key's values, replacing values of the same name.</summary>
        public void Merge(XElement key)
        {
            XElement target = Find((string)key.Attribute("path"));
            if (target == null)
            {
                target = new XElement("key", new XAttribute("path", (string)key.Attribute("path")));
                _document.Root.Add(target);
            }

            foreach (XElement value in key.Elements("value"))
            {
                target.Elements("value").Where(v => string.Equals((string)v.Attribute("name"), (string)value.Attribute("name"), StringComparison.OrdinalIgnoreCase)).Remove();
                target.Add(new XElement(value));
            }
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            _document.Save(_file);
        }

        private XElement Find(string path)
        {
            return _document.Root.Elements("key").FirstOrDefault(
                k => string.Equals(((string)k.Attribute("path")).Trim('\\'), path.Trim('\\'), StringComparison.OrdinalIgnoreCase));
        }
    }
}
