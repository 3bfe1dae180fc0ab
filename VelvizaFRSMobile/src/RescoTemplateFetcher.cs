namespace Velviza.FRS.Mobile
{
    using System;
    using System.IO;
    using Velviza.FRS.Logger;
    using Resco.Controls.AdvancedList;
    using Resco.Controls.AdvancedTree;
    using Resco.Controls.CommonControls;
    using Resco.Controls.DetailView;
    using Resco.Controls.Keyboard;

    /// <summary>
    /// Static class to manage handling of Resco template XML file paths.
    /// </summary>
    public static class RescoTemplateFetcher
    {
        /// <summary>
        /// XML template file extension.
        /// </summary>
        private const string TemplateExtension = ".xml";

        /// <summary>
        /// Filename prefix for portrait files.
        /// </summary>
        private const string PortraitFilePrefix = "P";

        /// <summary>
        /// Filename prefix for landscape files.
        /// </summary>
        private const string LandscapeFilePrefix = "L";

        /// <summary>
        /// File system path for portrait templates.
        /// </summary>
        private const string PortraitPathName = "Portrait";

        /// <summary>
        /// File system path for landscape templates.
        /// </summary>
        private const string LandscapePathName = "Landscape";

        /// <summary>
        /// Returns the full path to the XML template for the specified template enum and orientation.
        /// </summary>
        /// <param name="templatesDirectory">Directory where the Rescos templates are stored.</param>
        /// <param name="rescoTemplate">The template to find.</param>
        /// <param name="rescoTemplateOrientation">The template orientation.</param>
        /// <returns>The full path to the XML template for the specified template enum and orientation.</returns>
        public static string GetTemplatePath(string templatesDirectory, RescoTemplate rescoTemplate, RescoTemplateOrientation rescoTemplateOrientation)
        {
            // Adding the enum to a string uses its member name, or its number if the value is not
            // a defined member. For a member named Foo in portrait, the result is
            // templatesDirectory\Portrait\PFoo.xml.
            string templateFilename = rescoTemplate + TemplateExtension;
            // This stays empty for an orientation the switch does not list. Path.Combine then
            // ignores it, so the file is looked for directly under templatesDirectory, without a P
            // or L prefix.
            string orientationPathName = string.Empty;

            switch (rescoTemplateOrientation)
            {
                case RescoTemplateOrientation.Portrait: 
                    // The prefix goes before the enum name, so the portrait and landscape files of
                    // one template have different names as well as different folders.
                    templateFilename = PortraitFilePrefix + templateFilename;
                    orientationPathName = PortraitPathName;
                    break;

                case RescoTemplateOrientation.Landscape:
                    templateFilename = LandscapeFilePrefix + templateFilename;
                    orientationPathName = LandscapePathName;
                    break;
            }

            // The inner Combine builds the relative part and the outer one puts it under
            // templatesDirectory. A null templatesDirectory makes Path.Combine throw
            // ArgumentNullException, which none of the LoadTemplate catch clauses handle. Nothing
            // here checks that the file exists; a missing file only shows up when a control loads
            // it.
            return Path.Combine(templatesDirectory, Path.Combine(orientationPathName, templateFilename));
        }

        /// <summary>
        /// Loads the specified template XML file into a Resco ToolbarControl object.
        /// </summary>
        /// <param name="toolbar">The Resco ToolbarControl object to load the configuration into.</param>
        /// <param name="templatesDirectory">Directory where the Rescos templates are stored.</param>
        /// <param name="rescoTemplate">The template to find.</param>
        /// <param name="rescoTemplateOrientation">The template orientation.</param>
        public static void LoadTemplate(ToolbarControl toolbar, string templatesDirectory, RescoTemplate rescoTemplate, RescoTemplateOrientation rescoTemplateOrientation)
        {
            // Only file-access failures are handled here; any other exception from LoadXml reaches
            // the caller. After a handled failure the method still returns normally, so the caller
            // cannot tell that the template was not loaded.
            try
            {
                toolbar.LoadXml(GetTemplatePath(templatesDirectory, rescoTemplate, rescoTemplateOrientation));
            }
            catch (FileNotFoundException ex)
            {
                // FileNotFoundException derives from IOException, so this clause must stay before
                // the IOException one or the compiler rejects it.
                FrsMobile.DisplayMessageFromResource("TemplateLoadErrorMessage");
                // The log records the exception's full type name, which tells apart the three
                // cases that show the same message.
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
            }
            catch (IOException ex)
            {
                // This also catches DirectoryNotFoundException, for example when the Portrait or
                // Landscape subfolder is absent.
                FrsMobile.DisplayMessageFromResource("TemplateLoadErrorMessage");
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
            }
            catch (UnauthorizedAccessException ex)
            {
                // UnauthorizedAccessException is not an IOException, so it needs a clause of its
                // own.
                FrsMobile.DisplayMessageFromResource("TemplateLoadErrorMessage");
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Loads the specified template XML file into a Resco CustomKeyboard object.
        /// </summary>
        /// <param name="keyboard">The Resco CustomKeyboard object to load the configuration into.</param>
        /// <param name="templatesDirectory">Directory where the Rescos templates are stored.</param>
        /// <param name="rescoTemplate">The template to find.</param>
        /// <param name="rescoTemplateOrientation">The template orientation.</param>
        public static void LoadTemplate(CustomKeyboard keyboard, string templatesDirectory, RescoTemplate rescoTemplate, RescoTemplateOrientation rescoTemplateOrientation)
        {
            // This has the same path and error handling as the toolbar overload; keep the catch
            // clauses of all overloads in step.
            try
            {
                keyboard.LoadXml(GetTemplatePath(templatesDirectory, rescoTemplate, rescoTemplateOrientation));
            }
            catch (FileNotFoundException ex)
            {
                FrsMobile.DisplayMessageFromResource("TemplateLoadErrorMessage");
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
            }
            catch (IOException ex)
            {
                FrsMobile.DisplayMessageFromResource("TemplateLoadErrorMessage");
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
            }
            catch (UnauthorizedAccessException ex)
            {
                FrsMobile.DisplayMessageFromResource("TemplateLoadErrorMessage");
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Loads the specified template XML file into a Resco DetailView object.
        /// </summary>
        /// <param name="detailView">The Resco DetailView object to load the configuration into.</param>
        /// <param name="templatesDirectory">Directory where the Rescos templates are stored.</param>
        /// <param name="rescoTemplate">The template to find.</param>
        /// <param name="rescoTemplateOrientation">The template orientation.</param>
        public static void LoadTemplate(DetailView detailView, string templatesDirectory, RescoTemplate rescoTemplate, RescoTemplateOrientation rescoTemplateOrientation)
        {
            // This has the same path and error handling as the toolbar overload; keep the catch
            // clauses of all overloads in step.
            try
            {
                detailView.LoadXml(GetTemplatePath(templatesDirectory, rescoTemplate, rescoTemplateOrientation));
            }
            catch (FileNotFoundException ex)
            {
                FrsMobile.DisplayMessageFromResource("TemplateLoadErrorMessage");
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
            }
            catch (IOException ex)
            {
                FrsMobile.DisplayMessageFromResource("TemplateLoadErrorMessage");
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
            }
            catch (UnauthorizedAccessException ex)
            {
                FrsMobile.DisplayMessageFromResource("TemplateLoadErrorMessage");
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Loads the specified template XML file into a Resco AdvancedList object.
        /// </summary>
        /// <param name="advancedList">The Resco AdvancedList object to load the configuration into.</param>
        /// <param name="templatesDirectory">Directory where the Rescos templates are stored.</param>
        /// <param name="rescoTemplate">The template to find.</param>
        /// <param name="rescoTemplateOrientation">The template orientation.</param>
        public static void LoadTemplate(AdvancedList advancedList, string templatesDirectory, RescoTemplate rescoTemplate, RescoTemplateOrientation rescoTemplateOrientation)
        {
            // This has the same path and error handling as the toolbar overload; keep the catch
            // clauses of all overloads in step.
            try
            {
                advancedList.LoadXml(GetTemplatePath(templatesDirectory, rescoTemplate, rescoTemplateOrientation));
            }
            catch (FileNotFoundException ex)
            {
                FrsMobile.DisplayMessageFromResource("TemplateLoadErrorMessage");
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
            }
            catch (IOException ex)
            {
                FrsMobile.DisplayMessageFromResource("TemplateLoadErrorMessage");
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
            }
            catch (UnauthorizedAccessException ex)
            {
                FrsMobile.DisplayMessageFromResource("TemplateLoadErrorMessage");
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Loads the specified template XML file into a Resco AdvancedTree object.
        /// </summary>
        /// <param name="advancedTree">The Resco AdvancedTree object to load the configuration into.</param>
        /// <param name="templatesDirectory">Directory where the Rescos templates are stored.</param>
        /// <param name="rescoTemplate">The template to find.</param>
        /// <param name="rescoTemplateOrientation">The template orientation.</param>
        public static void LoadTemplate(AdvancedTree advancedTree, string templatesDirectory, RescoTemplate rescoTemplate, RescoTemplateOrientation rescoTemplateOrientation)
        {
            // This has the same path and error handling as the toolbar overload; keep the catch
            // clauses of all overloads in step.
            try
            {
                advancedTree.LoadXml(GetTemplatePath(templatesDirectory, rescoTemplate, rescoTemplateOrientation));
            }
            catch (FileNotFoundException ex)
            {
                FrsMobile.DisplayMessageFromResource("TemplateLoadErrorMessage");
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
            }
            catch (IOException ex)
            {
                FrsMobile.DisplayMessageFromResource("TemplateLoadErrorMessage");
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
            }
            catch (UnauthorizedAccessException ex)
            {
                FrsMobile.DisplayMessageFromResource("TemplateLoadErrorMessage");
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Loads the specified template XML file into a Resco TabControl object.
        /// </summary>
        /// <param name="tabControl">The Resco TabControl object to load the configuration into.</param>
        /// <param name="templatesDirectory">Directory where the Rescos templates are stored.</param>
        /// <param name="rescoTemplate">The template to find.</param>
        /// <param name="rescoTemplateOrientation">The template orientation.</param>
        public static void LoadTemplate(TabControl tabControl, string templatesDirectory, RescoTemplate rescoTemplate, RescoTemplateOrientation rescoTemplateOrientation)
        {
            // This has the same path and error handling as the toolbar overload; keep the catch
            // clauses of all overloads in step.
            try
            {
                tabControl.LoadXml(GetTemplatePath(templatesDirectory, rescoTemplate, rescoTemplateOrientation));
            }
            catch (FileNotFoundException ex)
            {
                FrsMobile.DisplayMessageFromResource("TemplateLoadErrorMessage");
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
            }
            catch (IOException ex)
            {
                FrsMobile.DisplayMessageFromResource("TemplateLoadErrorMessage");
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
            }
            catch (UnauthorizedAccessException ex)
            {
                FrsMobile.DisplayMessageFromResource("TemplateLoadErrorMessage");
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);
            }
        }
    }
}
