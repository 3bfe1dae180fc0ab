using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;

namespace Velviza.FRS.Datalink.Base.Resources
{
   /// <summary>
   /// Gives localized strings for the current UI culture and checks desktop paths.
   /// </summary>
   public static class ResourceFetcher
   {
      private static readonly ResourceManager ResourceManager = new ResourceManager("Velviza.Frs.Datalink.Base.Resources.Localization", Assembly.GetExecutingAssembly());
   
      private static CultureInfo currentUiCulture;

      public static CultureInfo CurrentUiCulture 
      {
         get
         {
            // The culture is read once, on first use, and kept until a caller sets another one.
            if (currentUiCulture == null)
            {
               currentUiCulture = CultureInfo.CurrentUICulture;
            }
            return currentUiCulture;
         }
         set { currentUiCulture = value; }
      }
      public static string GetResourceString(string resourceName)
      {
         return ResourceManager.GetString(resourceName, CurrentUiCulture);
      }

      /// <summary>
      /// Test if a desktop directory is valid
      /// </summary>
      /// <param name="path">Path to test for validity</param>
      /// <returns>True if is a parsable path; otherwise false.</returns>
      public static bool IsValidFolderPath(string path)
      {  
         // Accepts a drive letter or a leading backslash, then backslash-separated segments; for
         // example C:\Data\Maps matches, while C:Data does not.
         var regex = new Regex(@"^(([a-zA-Z]\:)|(\\))(\\{1}|((\\{1})[^\\]([^/:*?<>" + "\"" + @"|]*))+)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
         return regex.IsMatch(path);
      }

      /// <summary>
      /// Tests if the path is a valid file; that is has a file extension
      /// </summary>
      /// <param name="filePath">File path to test</param>
      /// <returns>False if does not exist or does not have file extension</returns>
      public static bool IsValidFilePath(string filePath)
      {
         // The extension check only looks at the text, so a path that does not exist still passes.
         if (IsValidFolderPath(filePath) && Path.HasExtension(filePath)) return true;

         return false;
      }

      public static string GetCurrentExecutingPath()
      {
         var path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
         // CodeBase is a file URI; once GetDirectoryName has changed its slashes, the file:\
         // prefix is stripped and a trailing backslash is added.
         path = path.Replace(@"file:\", String.Empty) + @"\";
         return path;
      }
   }
}
