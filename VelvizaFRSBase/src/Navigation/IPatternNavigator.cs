namespace Velviza.FRS.Base.Navigation
{
    using Velviza.Frs.Database.Data;

    public interface IPatternNavigator
    {
       

        /// <summary>
        /// The order in which plots are visited, which is also passed to Start.
        /// </summary>
        Navigator.Order CollectionOrder { get; set; }
        int CollectorCount { get; set; }
        Direction CurrentPrimaryDirection { get; set; }
        Direction CurrentSecondaryDirection { get; set; }

        MapSize MapSize { get; set; }

        /// <summary>
        /// This sets the navigator to the correct point to start navigation
        /// </summary>
        CollectorPiece Start(int collectors, Navigator.Order collectionOrder, 
            PlotPosition start, PlotPosition current, PlotPosition currrentPrimaryCollector);

        Direction StartingPrimaryDirection { get; set; }

        Direction StartingSecondaryDirection { get; set; }

        PlotPosition StartPosition { get; set; }
        /// <summary>
        /// Moves the navigator to the next location
        /// </summary>
        CollectorPiece MoveNextPosition(CollectorPiece piece);

        /// <summary>
        /// Moves the navigator to the previous location
        /// </summary>
        CollectorPiece MovePreviousPosition(CollectorPiece piece);
        /// <summary>
        /// With no seek direction given, the search direction is left to the implementation.
        /// </summary>
        CollectorPiece MoveToPosition(PlotPosition position);
        /// <summary>
        /// seekDirection says whether to search forward or backward through the sequence to reach
        /// the position.
        /// </summary>
        CollectorPiece MoveToPosition(PlotPosition position, NavigationSequenceDirection seekDirection);
    }

    /// <summary>
    /// The direction used to search the navigation sequence.
    /// </summary>
    public enum NavigationSequenceDirection
    {
        Forward,
        Backward,
        // The names the list view uses for the same directions.
        Next = Forward,
        Previous = Backward
    }
}
