namespace Velviza.FRS.Base.Navigation
{
    /// <summary>
    /// Defines a navigation sequence for the map service
    /// </summary>
    public interface INavigator
    {
        /// <summary>
        /// Moves to the next location position. 
        /// </summary>
        bool MoveToNextLocation();

        /// <summary>
        /// Moves to the previous location relative to the current position.
        /// </summary>
        bool MoveToPreviousLocation();

        /// <summary>
        /// Moves to any position on the map.
        /// </summary>
        /// <param name="position">The position to move to</param>
        void MoveToAnyLocation(Velviza.Frs.Database.Data.PlotPosition position);

        /// <summary>
        /// The plot where the current observer stands in the sequence.
        /// </summary>
        Velviza.Frs.Database.Data.PlotPosition CurrentObserverPlot { get; }

        /// <summary>
        /// The plot of the primary observer, which may differ from CurrentObserverPlot when several
        /// collectors work together.
        /// </summary>
        Velviza.Frs.Database.Data.PlotPosition CurrentPrimaryObserverPlot { get; }

        /// <summary>
        /// Gets a list of the "next X number of Items" from the point specified 
        /// by the startingPlot
        /// </summary>
        /// <param name="startingPlot">The starting plot on which to get X number of next items</param>
        /// <param name="numberOfItems">The page size or "next X numbe of items to retrieve"</param>
        /// <returns>Returns a list of PlotPositions.</returns>
        System.Collections.Generic.IList<Velviza.Frs.Database.Data.PlotPosition> GetNextList(
            Velviza.Frs.Database.Data.PlotPosition startingPlot, int numberOfItems);

        /// <summary>
        /// Gets a list of the "previous X number of Items" from the point specified 
        /// by the startingPlot
        /// </summary>
        /// <param name="startingPlot">The starting plot on which to get X number of previous items</param>
        /// <param name="numberOfItems">The page size or "previous X numbe of items to retrieve"</param>
        /// <returns>Returns a list of PlotPositions.</returns>
        System.Collections.Generic.IList<Velviza.Frs.Database.Data.PlotPosition> GetPreviousList(
            Velviza.Frs.Database.Data.PlotPosition startingPlot, int numberOfItems);
    }
}
