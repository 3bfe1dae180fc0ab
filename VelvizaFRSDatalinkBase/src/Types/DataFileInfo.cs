/*
 * Wraps one file path and derives its name, folder and existence from it on each read. An empty or
 * null path gives empty strings and false.
 */
namespace Velviza.FRS.Datalink.Base.Types
{
    using System.IO;

    public class DataFileInfo
    {
        public DataFileInfo(string path)
        {
            FullPath = path;
        }

        public string FullPath { get; set; }

        public string Name
        {
            get
            {
                // Example: C:\data\field.sdf gives Name "field" and Directory "C:\data".
                if (!string.IsNullOrEmpty(FullPath))
                    return Path.GetFileNameWithoutExtension(FullPath);

                return string.Empty;
            }
        }

        public string Directory
        {
            get
            {
                if (!string.IsNullOrEmpty(FullPath))
                    return Path.GetDirectoryName(FullPath);

                return string.Empty;
            }
        }

        public bool Exists
        {
            get
            {
                return !string.IsNullOrEmpty(FullPath) && File.Exists(FullPath);
            }
        }
    }
}
