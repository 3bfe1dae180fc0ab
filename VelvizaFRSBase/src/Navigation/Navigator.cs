/*
 * Walks a map plot by plot for the GUI, handing the stepping itself to a pattern navigator chosen
 * by the pattern type. Callers pass and receive full-map plots. When a sub-map is given, the
 * pattern navigator works on a map the size of the sub-map whose first plot is (1, 1), and
 * positions are shifted down on the way in and back up on the way out. _collectors holds the live
 * position that the move methods advance, playing a sound per step. _pseudoCollectors is a second
 * piece that GetNextList and GetPreviousList walk to build look-ahead lists, putting the shared
 * directions back afterwards.
 */
using System.Collections.Generic;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.Exceptions;
using Velviza.FRS.Base;

namespace Velviza.FRS.Base.Navigation
{
    public class Navigator : INavigator
    {
        // Circular is the name the navigation screen shows the circular pattern under: it is the harvest
        // order, since note taking cannot be ordered for a circular pattern.
        public enum Order { NoteTaking, Harvest, Circular = Harvest }
        private const int MinimumObservers = 1;

        /// <summary>
        /// The live piece; its CurrentCollector is the plot the user is on, in the pattern
        /// navigator's local coordinates.
        /// </summary>
        public CollectorPiece _collectors;
        /// <summary>
        /// A separate piece for look-ahead, so building a list does not replace the live piece held
        /// in _collectors.
        /// </summary>
        private CollectorPiece _pseudoCollectors;

        private readonly IPatternNavigator _patternNavigator;
        private readonly NavigationPattern _pattern;
        /// <summary>
        /// Shift from full-map to sub-map coordinates; both stay 0 without a sub-map, so positions
        /// pass through unchanged.
        /// </summary>
        private int _subMapRangeOffest;
        private int _subMapRowOffset;

        /// <summary>
        /// Returns up to numberOfItems plots that follow startingPlot, not counting startingPlot
        /// itself, because each step is taken before its plot is added. The list is shorter when
        /// the pattern runs out, and empty when MoveToPosition cannot place the piece on
        /// startingPlot.
        /// </summary>
        public IList<PlotPosition> GetNextList(PlotPosition startingPlot, int numberOfItems)
        {
            // The look-ahead moves go through the same pattern navigator that serves the live
            // piece, so its direction state is saved here and restored at the end; otherwise a
            // look-ahead could change the directions used by the next real move.
            var direction = _patternNavigator.CurrentPrimaryDirection;
            var secondaryDirection = _patternNavigator.CurrentSecondaryDirection;

            _pseudoCollectors = _patternNavigator.MoveToPosition(RemoveSubMapOffset(startingPlot), NavigationSequenceDirection.Forward);

            List<PlotPosition> positions = new List<PlotPosition>(numberOfItems);
            if (_pseudoCollectors != null)
            {

                for (int i = 0; i < numberOfItems; i++)
                {
                    _pseudoCollectors = _patternNavigator.MoveNextPosition(_pseudoCollectors);
                    if (_pseudoCollectors == null)
                    {
                        break;
                    }
                    positions.Add(ApplySubMapOffset(_pseudoCollectors.CurrentCollector));
                }
            }
            _patternNavigator.CurrentPrimaryDirection = direction;
            _patternNavigator.CurrentSecondaryDirection = secondaryDirection;

            return positions;
        }

        /// <summary>
        /// Mirror of GetNextList going backward: the first entry is the plot just before
        /// startingPlot, and the directions are saved and restored the same way.
        /// </summary>
        public IList<PlotPosition> GetPreviousList(PlotPosition startingPlot, int numberOfItems)
        {
            Direction direction = _patternNavigator.CurrentPrimaryDirection;
            Direction secondaryDirection = _patternNavigator.CurrentSecondaryDirection;

            _pseudoCollectors = _patternNavigator.MoveToPosition(RemoveSubMapOffset(startingPlot), NavigationSequenceDirection.Backward);

            List<PlotPosition> positions = new List<PlotPosition>(numberOfItems);
            if (_pseudoCollectors != null)
            {
                for (int i = 0; i < numberOfItems; i++)
                {
                    _pseudoCollectors = _patternNavigator.MovePreviousPosition(_pseudoCollectors);
                    if (_pseudoCollectors == null)
                    {
                        break;
                    }
                    positions.Add(ApplySubMapOffset(_pseudoCollectors.CurrentCollector));
                }
            }
            _patternNavigator.CurrentPrimaryDirection = direction;
            _patternNavigator.CurrentSecondaryDirection = secondaryDirection;

            return positions;
        }

        /// <summary>
        /// Takes a full-map plot; if the pattern navigator cannot place the piece there, the live
        /// position is left as it was.
        /// </summary>
        public void MoveToAnyLocation(PlotPosition position)
        {
            CollectorPiece moved = _patternNavigator.MoveToPosition(RemoveSubMapOffset(position));
            if (moved != null)
            {
                _collectors = moved;
            }
        }

        public void MoveToEnd()
        {
            // MapSize is already the sub-map size, so the last plot is given in local coordinates
            // and needs no offset removal.
            _collectors = _patternNavigator.MoveToPosition(new PlotPosition(_patternNavigator.MapSize.RangesDeep, _patternNavigator.MapSize.RowsWide));
        }

        public bool MoveToNextLocation()
        {
            // Kept so the live piece can be put back on its plot if the step fails.
            PlotPosition collector = _collectors.CurrentCollector;
            CollectorPiece moved = _patternNavigator.MoveNextPosition(_collectors);
            if (moved != null)
            {
                NavSounds.Play(moved.CurrentCollectorSound);
                _collectors = moved;
                return true;
            }
            // At the end of the pattern the end sound plays, the saved plot is written back and
            // false tells the caller nothing moved.
            NavSounds.Play(NavSounds.Sound.End);
            _collectors.CurrentCollector = collector;
            return false;
        }

        public bool MoveToPreviousLocation()
        {
            // Same flow as MoveToNextLocation in the other direction, including the end sound and
            // restoring the plot on failure.
            var current = _collectors.CurrentCollector;
            var prev = _patternNavigator.MovePreviousPosition(_collectors);
            if (prev != null)
            {
                NavSounds.Play(prev.CurrentCollectorSound);
                _collectors = prev;
                return true;
            }
            NavSounds.Play(NavSounds.Sound.End);
            _collectors.CurrentCollector = current;
            return false;
        }

        public void ResetToStartingPlot()
        {
            // StartPosition is already in local coordinates, so it is passed without offset
            // removal.
            _collectors = _patternNavigator.MoveToPosition(_patternNavigator.StartPosition);
        }

        public Order CollectOrder
        {
            get
            {
                return _patternNavigator.CollectionOrder;
            }
        }

        public NavigationPattern PatternType
        {
            get
            {
                return _pattern;
            }
        }

        public Direction CurrentPrimaryDirection
        {
            get
            {
                return _patternNavigator.CurrentPrimaryDirection;
            }
        }

        public Direction CurrentSecondaryDirection
        {
            get
            {
                return _patternNavigator.CurrentSecondaryDirection;
            }
        }

        public Direction StartingPrimaryDirection
        {
            get
            {
                return _patternNavigator.StartingPrimaryDirection;
            }
        }

        public Direction StartingSecondaryDirection
        {
            get
            {
                return _patternNavigator.StartingSecondaryDirection;
            }
        }

        /// <summary>
        /// Full-map plot of the live position, made by adding the sub-map offset.
        /// </summary>
        public PlotPosition CurrentObserverPlot
        {
            get
            {
                return ApplySubMapOffset(_collectors.CurrentCollector);
            }
        }

        public PlotPosition CurrentPrimaryObserverPlot
        {
            get
            {
                return ApplySubMapOffset(_collectors.CurrentPrimaryCollector);
            }
        }
        /// <summary>
        /// Creates a navigator with the this given.
        /// </summary>
        /// <param name="size">The map size for this section.</param>
        /// <param name="pattern">The pattern type to be used.</param>
        /// <param name="collectors">The amount of collectors to be used.</param>
        /// <param name="collectionOrder">The order/game type to be played</param>
        /// <param name="start">The starting plot where the pattern starts.</param>
        /// <param name="current">The current plot where we are at currently.</param>
        /// <param name="currrentPrimaryCollector">The current primary collectors plot.</param>
        public Navigator(MapSize size, NavigationPattern pattern, int collectors, Order collectionOrder, PlotPosition start, PlotPosition current, PlotPosition currrentPrimaryCollector,
            Direction startPrimary, Direction startSecondary, Direction currentPrimary, Direction currentSecondary)
        {
            // Size and collector count are checked before anything is built, so bad input throws
            // before a pattern navigator is created.
            if (size.RangesDeep <= 0)
                throw new MapSizeException("Ranges deep can not be negative or zero.");
            if (size.RowsWide <= 0)
                throw new MapSizeException("Rows wide can not be negative or zero.");
            if (collectors <= 0)
                throw new NavigationException("Number of collectors can not be negative or zero.");

            _subMapRangeOffest = 0;
            _subMapRowOffset = 0;
            _pattern = pattern;
            _patternNavigator = PatternNavigatorFactory.CreatePatternNavigator(_pattern);
            _patternNavigator.StartingPrimaryDirection = startPrimary;
            _patternNavigator.StartingSecondaryDirection = startSecondary;
            _patternNavigator.CurrentPrimaryDirection = currentPrimary;
            _patternNavigator.CurrentSecondaryDirection = currentSecondary;
            _patternNavigator.MapSize = size;
            // Directions and map size are set first, then Start is called twice with the same
            // arguments to fill the live and the look-ahead pieces.
            _collectors = _patternNavigator.Start(collectors, collectionOrder, start, current, currrentPrimaryCollector);
            _pseudoCollectors = _patternNavigator.Start(collectors, collectionOrder, start, current, currrentPrimaryCollector);

        }

        /// <summary>
        /// Sub-map variant: size is still validated as the whole map, but the pattern navigator is
        /// sized to the sub-map and given local plots.
        /// </summary>
        public Navigator(MapSize size, MapDimensions subMapDimensions, NavigationPattern pattern, int collectors, Order collectionOrder, PlotPosition start, PlotPosition current, PlotPosition currrentPrimaryCollector,
            Direction startPrimary, Direction startSecondary, Direction currentPrimary, Direction currentSecondary)
        {
            if (size.RangesDeep <= 0)
                throw new MapSizeException("Ranges deep can not be negative or zero.");
            if (size.RowsWide <= 0)
                throw new MapSizeException("Rows wide can not be negative or zero.");
            if (collectors <= 0)
                throw new NavigationException("Number of collectors can not be negative or zero.");

            // Offsets must be set before Start, because the start, current and primary plots
            // passed to it go through RemoveSubMapOffset.
            CalculateSubMapOffsets(subMapDimensions);

            _pattern = pattern;
            _patternNavigator = PatternNavigatorFactory.CreatePatternNavigator(_pattern);
            _patternNavigator.StartingPrimaryDirection = startPrimary;
            _patternNavigator.StartingSecondaryDirection = startSecondary;
            _patternNavigator.CurrentPrimaryDirection = currentPrimary;
            _patternNavigator.CurrentSecondaryDirection = currentSecondary;
            _patternNavigator.MapSize = CalculateSubMapSize(subMapDimensions); ;
            _collectors = _patternNavigator.Start(collectors, collectionOrder, RemoveSubMapOffset(start), RemoveSubMapOffset(current), RemoveSubMapOffset(currrentPrimaryCollector));
            _pseudoCollectors = _patternNavigator.Start(collectors, collectionOrder, RemoveSubMapOffset(start), RemoveSubMapOffset(current), RemoveSubMapOffset(currrentPrimaryCollector));

        }

        private MapSize CalculateSubMapSize(MapDimensions subMapDimensions)
        {
            // Both ends count: a sub-map from range 5 to range 8 is 4 ranges deep.
            MapSize subMapSize = new MapSize(subMapDimensions.EndPosition.Range - subMapDimensions.StartPosition.Range + 1, 
                                 subMapDimensions.EndPosition.Row - subMapDimensions.StartPosition.Row + 1);
            return subMapSize;
        }

        private void CalculateSubMapOffsets(MapDimensions dimensions)
        {
            // A sub-map starting at range 5, row 3 gives offsets 4 and 2, so full-map plot (6, 3)
            // is local plot (2, 1).
            _subMapRangeOffest = (dimensions.StartPosition.Range - 1);
            _subMapRowOffset = (dimensions.StartPosition.Row - 1);
        }

        private PlotPosition ApplySubMapOffset(PlotPosition current)
        {
            // With offsets 4 and 2, local plot (2, 1) becomes full-map plot (6, 3).
            var updatedPosition = new PlotPosition(current.Range + _subMapRangeOffest, current.Row + _subMapRowOffset);
            return updatedPosition;

        }
        private PlotPosition RemoveSubMapOffset(PlotPosition current)
        {
            // Inverse of ApplySubMapOffset; applying one after the other gives back the same plot.
            var updatedPosition = new PlotPosition(current.Range - _subMapRangeOffest, current.Row - _subMapRowOffset);
            return updatedPosition;


        }
    }
}
