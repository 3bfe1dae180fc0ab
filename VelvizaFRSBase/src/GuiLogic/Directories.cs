/*
 * Lists a folder's immediate subdirectories sorted, caching each listing by path string so only
 * the first lookup of a path reads the disk; HasSubDirectories goes through the same cache.
 */
using System;
using System.Collections;
using System.IO;
using Velviza.FRS.Base.Localization;

namespace Velviza.FRS.Base.GuiLogic
{
    public class Directories
    {
        private Hashtable _directoryList = null;

        public Directories()
        {
            _directoryList = new Hashtable();
        }

        public bool HasSubDirectories(string path)
        {
            return this[path].Length > 0;
        }

        public string[] this[string path]
        {
            get
            {
                string[] directories = (string[])_directoryList[path];
                // A missing key yields null, so only the first request per path reads the disk;
                // later folder changes stay unseen.
                if (directories == null)
                {
                    directories = Directory.GetDirectories(path);
                    // Sorted before caching, so callers get a stable order.
                    Array.Sort(directories);
                    _directoryList[path] = directories;
                }

                return directories;
            }
        }
    }
}
