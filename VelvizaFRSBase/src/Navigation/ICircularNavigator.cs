/*
 * Contract for stepping around a circular sequence of collector pieces, forward or backward from a
 * given piece or straight to a plot position, with starting and current primary and secondary
 * directions and the map size.
 */
namespace Velviza.FRS.Base.Navigation
{
   
    using Velviza.Frs.Database.Data;
    /// <summary>
    /// This is an interface to define the behavior of the circluar navigation system.
    /// </summary>
    public interface ICircularNavigator   
    {
        CollectorPiece MoveNext(CollectorPiece currentPiece);

        CollectorPiece MovePrevious(CollectorPiece currentPiece);

        CollectorPiece MoveToPosition(PlotPosition currentPiece);

        CollectorPiece GetStartLocation(int collectorCount);

        /// <summary>
        /// Start directions can be set by callers, while the current directions are read-only.
        /// </summary>
        Velviza.Frs.Database.Data.Direction StartPrimary { get; set; }

        Velviza.Frs.Database.Data.Direction StartSecondary { get; set; }

        Velviza.Frs.Database.Data.Direction CurrentPrimary { get; }
        
        Velviza.Frs.Database.Data.Direction CurrentSecondary { get; }

        int CollectorCount { get; }

        MapSize MapSize { get; set; }
    }
}
