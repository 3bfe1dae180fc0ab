using System;
using System.Collections.Generic;
using Velviza.Frs.Database.Data;

namespace Velviza.Frs.Database.Search
{
    /// <summary>
    /// The result of a plot search.
    /// </summary>
    public class PlotSearchCompletedEventArgs : EventArgs
    {
        public PlotSearchCompletedEventArgs(ICollection<PlotPosition> plotPositions, bool searchCanceled)
        {
            PlotPositions = plotPositions;
            SearchCanceled = searchCanceled;
        }

        /// <summary>
        /// Gets the physical positions of the plots found (empty when the search was canceled).
        /// </summary>
        public ICollection<PlotPosition> PlotPositions { get; private set; }

        public bool SearchCanceled { get; private set; }
    }
}
