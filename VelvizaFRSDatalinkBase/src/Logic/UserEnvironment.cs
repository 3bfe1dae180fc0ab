/*
 * Reads shared folder paths from the Explorer Shell Folders key under HKEY_LOCAL_MACHINE, one
 * static property per folder. Each getter opens the key and, if it exists, reads the named value
 * through Registry.GetValue using the key's full name. That call returns the getter's fallback
 * text when the value is absent. A missing key yields an empty string. Nothing is cached, so every
 * access goes back to the registry.
 */
using System;
using Microsoft.Win32;

namespace Velviza.FRS.Datalink.Base.Logic
{
   /// <summary>
   /// This class allows the retrieval of the user directory structure.
   /// </summary>
   public static class UserEnvironment
   {
      /// <summary>
      /// Common Documents directory path
      /// </summary>
      public static string CommonDocuments
      {
         get
         {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders"))
            {
               if (key != null)
               {
                  // key.Name is the full path starting with HKEY_LOCAL_MACHINE, which
                  // Registry.GetValue needs. When the value is missing this returns the message
                  // text rather than an empty string, so a non-empty result is not always a real
                  // path.
                  var path = Convert.ToString(Registry.GetValue(key.Name, "Common Documents", "No Shared Documents retrieved!"));

                  key.Close();
                  return path;
               }
            }

            // An empty string comes back only when the Shell Folders key cannot be opened.
            return string.Empty;
         }
      }

      /// <summary>
      /// Common Music directory path
      /// </summary>
      public static string CommonMusic
      {
         get
         {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders"))
            {
               if (key != null)
               {
                  // Same lookup with the value name CommonMusic and its own fallback text.
                  var path = Convert.ToString(Registry.GetValue(key.Name, "CommonMusic", "No Shared Music retrieved!"));
                  key.Close();
                  return path;
               }
            }

            return string.Empty;
         }
      }

      /// <summary>
      /// Common Pictures directory path
      /// </summary>
      public static string CommonPictures
      {
         get
         {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders"))
            {
               if (key != null)
               {
                  // Value name CommonPictures; a missing value returns the fallback text.
                  var path = Convert.ToString(Registry.GetValue(key.Name, "CommonPictures", "No Shared Pictures Got!"));

                  key.Close();
                  return path;
               }
            }

            return string.Empty;
         }
      }

      /// <summary>
      /// Common Video Directory path
      /// </summary>
      public static string CommonVideo
      {
         get
         {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders"))
            {
               if (key != null)
               {
                  // Value name CommonVideo, again falling back to message text when absent.
                  var path = Convert.ToString(Registry.GetValue(key.Name, "CommonVideo", "No shared Video Got!"));

                  key.Close();
                  return path;
               }
            }

            return string.Empty;
         }
      }
   }
}
