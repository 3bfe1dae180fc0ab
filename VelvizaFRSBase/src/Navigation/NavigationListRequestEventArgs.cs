/*
 * Event data asking for a run of navigation positions; the start, count and direction are fixed in
 * the constructor and are only read afterwards.
 */
using System;
using System.Collections.Generic;

namespace Velviza.FRS.Base.Navigation
{
    public class NavigationListRequestEventArgs:EventArgs
    {
        public NavigationListRequestEventArgs(NavPosition startPosition, int numberOfPositions, NavigationSequenceDirection direction)
        {
            StartPosition = startPosition;
            NavigationSequenceDirection = direction;
            NumberOfPositions = numberOfPositions;
        }
        
        public NavigationSequenceDirection NavigationSequenceDirection { get; private set; }

        public NavPosition StartPosition { get; private set; }

        public int NumberOfPositions { get; private set; }

        /// <summary>
        /// The constructor leaves this unset; a handler stores the requested positions here for the
        /// sender to read.
        /// </summary>
        public IList<NavPosition> NavigationList { get; set; }
    }
}
