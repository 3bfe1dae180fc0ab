// Stands in for the layout-template reader inside Resco's Windows CE controls. Every LoadXml(path) of the
// stand-in controls reads the one small XML format described in stubs/Resco.Controls/README.md through this class.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;

namespace Resco.Controls.Templates
{
    /// <summary>
    /// Reads layout templates: the root element names the control and its attributes set the control's
    /// properties; each child element names a type (an item, a row template, a cell, a key...) whose attributes
    /// set that object's properties of the same name.
    /// </summary>
    internal static class TemplateLoader
    {
        /// <summary>
        /// Loads a template file and checks that its root element is <paramref name="rootName"/>.
        /// File errors come out as the file system raises them (FileNotFoundException, DirectoryNotFoundException,
        /// IOException, UnauthorizedAccessException); a malformed file or a wrong root gives an XmlException.
        /// </summary>
        public static XElement Load(string path, string rootName)
        {
            if (Path.DirectorySeparatorChar != '\\')
            {
                path = path.Replace('\\', Path.DirectorySeparatorChar);
            }
            XDocument document;
            using (FileStream stream = File.OpenRead(path))
            {
                document = XDocument.Load(stream, LoadOptions.SetLineInfo);
            }
            XElement root = document.Root;
            if (root.Name.LocalName != rootName)
            {
                throw new XmlException(path + ": the root element must be <" + rootName + ">, not <" + root.Name.LocalName + ">.");
            }
            root.AddAnnotation(new TemplateSource(Path.GetDirectoryName(Path.GetFullPath(path)), path));
            return root;
        }

        /// <summary>
        /// Sets each attribute of <paramref name="element"/> on the public property of <paramref name="target"/>
        /// with the same name (case ignored).
        /// </summary>
        public static void Apply(object target, XElement element)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                string name = attribute.Name.LocalName;
                PropertyInfo property = target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property == null || !property.CanWrite)
                {
                    throw Error(element, "<" + element.Name.LocalName + "> has no settable property '" + name + "'.");
                }
                property.SetValue(target, Convert(attribute.Value, property.PropertyType, element), null);
            }
        }

        /// <summary>
        /// Creates the object named by <paramref name="element"/> from the types of <paramref name="ns"/> in this
        /// assembly and applies the element's attributes to it.
        /// </summary>
        public static object Create(XElement element, string ns)
        {
            Type type = typeof(TemplateLoader).Assembly.GetType(ns + "." + element.Name.LocalName, false);
            if (type == null)
            {
                throw Error(element, "<" + element.Name.LocalName + "> is not a type of " + ns + ".");
            }
            object result = Activator.CreateInstance(type);
            Apply(result, element);
            return result;
        }

        /// <summary>
        /// Creates the objects named by the child elements of <paramref name="parent"/> (see <see cref="Create"/>).
        /// </summary>
        public static List<object> CreateChildren(XElement parent, string ns)
        {
            List<object> result = new List<object>();
            foreach (XElement child in parent.Elements())
            {
                result.Add(Create(child, ns));
            }
            return result;
        }

        /// <summary>
        /// Turns an attribute's text into a value of <paramref name="type"/>: strings as they are, enums by member
        /// name, string lists split at '|', images from a file beside the template, types with a static Parse(string) through it, and
        /// everything else (int, bool, Color, Size, Point, Rectangle, Font...) through its invariant TypeConverter.
        /// </summary>
        public static object Convert(string text, Type type, XElement element)
        {
            try
            {
                if (type == typeof(string))
                {
                    return text;
                }
                if (type.IsEnum)
                {
                    return Enum.Parse(type, text, true);
                }
                if (type == typeof(string[]))
                {
                    return text.Split('|');
                }
                if (typeof(Image).IsAssignableFrom(type))
                {
                    return text.Length == 0 ? null : new Bitmap(Path.Combine(SourceOf(element).Directory, text));
                }
                MethodInfo parse = type.GetMethod("Parse", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string) }, null);
                if (parse != null && parse.ReturnType == type && !type.IsPrimitive && type != typeof(decimal))
                {
                    return parse.Invoke(null, new object[] { text });
                }
                return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
            }
            catch (Exception ex)
            {
                if (ex is TargetInvocationException && ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                if (ex is XmlException)
                {
                    throw;
                }
                throw Error(element, "'" + text + "' is not a valid " + type.Name + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Reads an optional attribute as <typeparamref name="T"/>, or gives <paramref name="fallback"/> when the
        /// element lacks it.
        /// </summary>
        public static T Attribute<T>(XElement element, string name, T fallback)
        {
            XAttribute attribute = element.Attribute(name);
            return attribute == null ? fallback : (T)Convert(attribute.Value, typeof(T), element);
        }

        /// <summary>
        /// An XmlException naming the template file and the element's line.
        /// </summary>
        public static XmlException Error(XElement element, string message)
        {
            IXmlLineInfo line = element;
            TemplateSource source = SourceOf(element);
            return new XmlException((source == null ? string.Empty : source.Path + ": ") + message, null,
                line.HasLineInfo() ? line.LineNumber : 0, line.HasLineInfo() ? line.LinePosition : 0);
        }

        private static TemplateSource SourceOf(XElement element)
        {
            XElement root = element;
            while (root.Parent != null)
            {
                root = root.Parent;
            }
            return root.Annotation<TemplateSource>();
        }

        /// <summary>
        /// Where a loaded template came from (images are found beside it).
        /// </summary>
        private sealed class TemplateSource
        {
            public TemplateSource(string directory, string path)
            {
                Directory = directory;
                Path = path;
            }

            public string Directory { get; }

            public string Path { get; }
        }
    }
}
