/*
 * Each method builds a new MapPlotDataController over the given map and returns it through one of
 * its three interfaces, so the instances share the map but nothing else.
 */
using Velviza.Frs.Database;

namespace Velviza.FRS.Database.Cache
{
    /// <summary>
    /// Makes the back-ends of a PlotDataManager over a map database.
    /// </summary>
    public static class DataControllerFactory
    {
        public static ITraitDataController GetTraitDataControllerFromMap(MapDatabase map)
        {
            return new MapPlotDataController(map);
        }

        public static IIdentifierDataController GetIdentiferDataControllerFromMap(MapDatabase map)
        {
            return new MapPlotDataController(map);
        }

        public static IPlotRecordCreator GetPlotRecordCreatorFromMap(MapDatabase map)
        {
            return new MapPlotDataController(map);
        }
    }
}
