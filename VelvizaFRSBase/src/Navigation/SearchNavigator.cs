/*
 * Steps through a fixed, ordered list of plots, keeping one current index. The constructor copies
 * the list and rejects null or empty input, so index 0 always exists. Each successful move changes
 * the index and then refreshes both observer plots from that entry. GetNextList and
 * GetPreviousList read the neighbours of a given plot without changing the current position.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Linq;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.Exceptions;

namespace Velviza.FRS.Base.Navigation
{
    public class SearchNavigator : INavigator
    {
        /// <summary>
        /// This is a separate list, so adding to or removing from the caller's collection later
        /// does not change the path.
        /// </summary>
        private readonly List<PlotPosition> _plots;
        private int _currentPlotIndex;
        private PlotPosition _currentPlotPosition;

        public SearchNavigator(ICollection<PlotPosition> plots)
        {
            if (plots == null)
            {
                throw new ArgumentNullException(
                    "plots",
                    FrsBase.GetResourceString("ListOfPlotsCannotBeNullErrorMessage"));
            }
            if (plots.Count < 1)
            {
                throw new ArgumentException(
                    FrsBase.GetResourceString("ListOfPlotsCannotBeEmptyErrorMessage"),
                    "plots");
            }

            _plots = new List<PlotPosition>(plots);
            _currentPlotIndex = 0;
            UpdateCurrentPlotPosition();
        }

        private void UpdateCurrentPlotPosition()
        {
            _currentPlotPosition = _plots[_currentPlotIndex];
            // Both observer plots get new PlotPosition instances with the entry's range and row,
            // separate from the stored entry.
            CurrentObserverPlot = new PlotPosition(_currentPlotPosition.Range, _currentPlotPosition.Row);
            CurrentPrimaryObserverPlot = new PlotPosition(_currentPlotPosition.Range, _currentPlotPosition.Row);
        }

        /// <summary>
        /// Returns true after a successful step. Returns false when no move happened because the
        /// last plot is already current.
        /// </summary>
        public bool MoveToNextLocation()
        {
            if (_currentPlotIndex + 1 < _plots.Count)
            {
                _currentPlotIndex++;
                UpdateCurrentPlotPosition();
                return true;
            }
            return false;
        }

        public bool MoveToPreviousLocation()
        {
            // The walk stops at the first plot and returns false without moving.
            if (_currentPlotIndex - 1 >= 0)
            {
                _currentPlotIndex--;
                UpdateCurrentPlotPosition();
                return true;
            }
            return false;
        }

        public IList<PlotPosition> GetNextList(PlotPosition startingPlot, int numberOfItems)
        {
            var plots = new List<PlotPosition>(_plots.Count);
            // Plots are matched with ==. If startingPlot is not found the index is -1, so the loop
            // starts at 0 and returns the first numberOfItems plots.
            var index = _plots.FindIndex(p => p == startingPlot);

            for (var i = index + 1; i < _plots.Count && plots.Count < numberOfItems; i++)
            {
                plots.Add(_plots[i]);
            }

            return plots;
        }

        public IList<PlotPosition> GetPreviousList(PlotPosition startingPlot, int numberOfItems)
        {
            var plots = new List<PlotPosition>(_plots.Count);
            // If startingPlot is not found the loop starts at -2 and returns an empty list.
            // Otherwise results run backwards, nearest plot first.
            var index = _plots.FindIndex(p => p == startingPlot);

            for (var i = index - 1; i >= 0 && plots.Count < numberOfItems; i--)
            {
                plots.Add(_plots[i]);
            }

            return plots;
        }

        public void MoveToAnyLocation(PlotPosition plot)
        {
            // Plots are matched on range and row rather than ==, and the first match is taken if
            // the path repeats a plot.
            var index = _plots.FindIndex(p => p.Range == plot.Range && p.Row == plot.Row);
            if (index == -1)
            {
                throw new NavigationException(FrsBase.GetResourceString("PlotNotInNavigationPathErrorMessage"));
            }
            
            _currentPlotIndex = index;

            UpdateCurrentPlotPosition();
        }

        public PlotPosition CurrentObserverPlot { get; private set; }
        public PlotPosition CurrentPrimaryObserverPlot { get; private set; }
    }
}
