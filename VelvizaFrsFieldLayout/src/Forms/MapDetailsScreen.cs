namespace Velviza.Frs.FieldLayout.Forms
{
    public partial class MapDetailsScreen
    {
        #region  Constants

        /// <summary>
        /// The alley depth.
        /// </summary>
        private const double AlleyDepth = 50;

        /// <summary>
        /// The map detail settings file.
        /// </summary>
        private const string MapDetailSettingsFile = "MapDetailSettings.xml";

        /// <summary>
        /// The num ranges.
        /// </summary>
        private const int NumRanges = 1000;

        /// <summary>
        /// The num rows.
        /// </summary>
        private const int NumRows = 1000;

        /// <summary>
        /// The plot depth.
        /// </summary>
        private const double PlotDepth = 3000;

        /// <summary>
        /// The plot width.
        /// </summary>
        private const double PlotWidth = 100;

        /// <summary>
        /// The template 240 x 320 p file.
        /// </summary>
        private const string Template240X320PFile = "MapDetailsScreen240x320P.xml";

        /// <summary>
        /// The template 320 x 240 l file.
        /// </summary>
        private const string Template320X240LFile = "MapDetailsScreen320x240L.xml";

        /// <summary>
        /// The tool bar template file 240 x 320.
        /// </summary>
        private const string Toolbar240X320TemplateFile = "MapDetailsToolbar240x320.xml";

        /// <summary>
        /// The tool bar template file 320 x 240.
        /// </summary>
        private const string Toolbar320X240TemplateFile = "MapDetailsToolbar320x240.xml";
        #endregion
    }
}
