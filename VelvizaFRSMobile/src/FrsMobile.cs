/*
 * Static helpers shared across the app. They give the install directory and its Templates
 * subfolder, look up localized strings and images from the assembly's resources, and show message
 * boxes titled "FRS Mobile". They also report whether the screen is in portrait orientation and
 * whether a form's auto-scale dimensions mean VGA.
 */
using System;
using Microsoft.WindowsCE.Forms;
using System.Reflection;
using System.Resources;
using System.IO;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;

namespace Velviza.FRS.Mobile
{
    public static class FrsMobile
    {
        /// <summary>
        /// CodeBase is a URI, so it goes through Uri.LocalPath to become a file path before the
        /// directory is taken.
        /// </summary>
        public static readonly string RunningDirectory = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);

        private const string TemplatesDirectoryName = "Templates";
        public static readonly string TemplatesDirectory = 
            Path.Combine(RunningDirectory, TemplatesDirectoryName);

        /// <summary>
        /// Can only be set from outside. While it is null, ResourceManager uses the thread's
        /// current UI culture.
        /// </summary>
        public static CultureInfo CurrentUICulture { private get; set; }

        private static readonly ResourceManager ImageResourceManager = new ResourceManager("Velviza.FRS.Mobile.Properties.Resources", Assembly.GetExecutingAssembly());

        private static readonly ResourceManager StringResourceManager = new ResourceManager("Velviza.FRS.Mobile.Localization.Localization", Assembly.GetExecutingAssembly());

        public static string GetResourceString(string resourceName)
        {
            if (string.IsNullOrEmpty(resourceName))
            {
                // An empty name also throws ArgumentNullException, not just null.
                throw new ArgumentNullException("resourceName", "The resource name cannot be empty.");
            }

            // Returns null when no string has this name.
            return StringResourceManager.GetString(resourceName, CurrentUICulture);
        }

        public static Image GetResourceImage(string resourceName)
        {
            if (string.IsNullOrEmpty(resourceName))
            {
                throw new ArgumentNullException("resourceName", "The resource name cannot be empty.");
            }

            // Returns null for a missing name, and throws InvalidCastException if the resource is
            // not an Image.
            return (Image)ImageResourceManager.GetObject(resourceName);
        }

        public static void DisplayMessageFromResource(string resourceName)
        {
            MessageBox.Show(GetResourceString(resourceName), "FRS Mobile");
        }

        public static DialogResult DisplayYesNoConfirmationFromResource(string resourceName)
        {
            // Button2 makes "No" the default, so pressing Enter declines.
            return MessageBox.Show(GetResourceString(resourceName), "FRS Mobile", MessageBoxButtons.YesNo,
                                   MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
        }

        public static bool IsInPortraitMode
        {
            get
            {
                // Angle0 and Angle180 count as portrait, and Angle90 and Angle270 as landscape.
                return ((SystemSettings.ScreenOrientation == ScreenOrientation.Angle0) ||
                        (SystemSettings.ScreenOrientation == ScreenOrientation.Angle180));
                              
            }
        }
        public static bool IsInVgaMode(SizeF currentAutoScaleDimensions)
        {
            // True only for exactly 192 by 192, twice the 96 DPI that MapViewScreen's designer
            // sets.
            return currentAutoScaleDimensions.Width == 192 && currentAutoScaleDimensions.Height == 192;
        }
    }
}
