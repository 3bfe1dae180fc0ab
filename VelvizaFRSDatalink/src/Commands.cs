/*
 * Defines the application's routed commands as static properties on one holder class, for use in
 * command bindings across the datalink pages.
 */
using System.Windows.Input;

namespace Velviza.FRS.Datalink
{
    public static class Commands
    {
        /// <summary>
        /// The static constructor builds each command once, before any property is first read. Each
        /// one is named after its property and owned by this class, so bindings that share an
        /// instance route to the same handlers.
        /// </summary>
        static Commands()
        {
            MenuItemClick = new RoutedCommand("MenuItemClick", typeof(Commands));
            ReturnToMenu = new RoutedCommand("ReturnToMenu", typeof(Commands));
            GetLogsClick = new RoutedCommand("GetLogsClick", typeof(Commands));
            ExportMapData = new RoutedCommand("ExportMapData", typeof(Commands));
            StopExport = new RoutedCommand("StopExport", typeof(Commands));
            BackupMapsClick = new RoutedCommand("BackupMapsClick", typeof(Commands));
            RestoreMapsClick = new RoutedCommand("RestoreMapsClick", typeof(Commands));
            ExportTraits = new RoutedCommand("ExportTraits", typeof(Commands));
            ImportTraits = new RoutedCommand("ImportTraits", typeof(Commands));
            DeleteDataFromMapsClick = new RoutedCommand("DeleteDataFromMapsClick", typeof(Commands));
            CopyCabs = new RoutedCommand("CopyCabs", typeof(Commands));
        }

        public static RoutedCommand MenuItemClick { get; private set; }
        public static RoutedCommand ReturnToMenu { get; private set; }
        public static RoutedCommand ExportMapData { get; private set; }
        public static RoutedCommand GetLogsClick { get; private set; }
        public static RoutedCommand StopExport { get; private set; }
        public static RoutedCommand BackupMapsClick { get; private set; }
        public static RoutedCommand RestoreMapsClick { get; private set; }
        public static RoutedCommand ExportTraits { get; private set; }
        public static RoutedCommand ImportTraits { get; private set; }
        public static RoutedCommand DeleteDataFromMapsClick { get; private set; }
        public static RoutedCommand CopyCabs { get; private set; }
    }
}
