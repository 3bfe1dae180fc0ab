/*
 * Walks a group of side-by-side collectors over a grid of plots in serpentine order. A forward
 * step first advances inside the current CollectorPiece. If it cannot, it shifts the whole piece
 * one plot in the primary direction, and at the map edge it turns into the next strip in the
 * secondary direction; null means no move remains. Backward steps reuse the same piece builders by
 * temporarily flipping both current directions and the piece's collectors. Start records the
 * order, start plot and collector count, then seeks the current plot by walking from the start
 * piece. MapSize and the two starting directions must be set before Start, because every layout
 * and bound check reads them.
 */
using System;
using System.Collections.Generic;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.Exceptions;

namespace Velviza.FRS.Base.Navigation
{
    public class SequentialPatternNavigator : IPatternNavigator
    {
        /// <summary>
        /// Returns the same piece when MoveNext succeeds, otherwise a piece one plot further in the
        /// primary direction, otherwise the first piece of the next strip. Null means the pattern
        /// has ended.
        /// </summary>
        public CollectorPiece MoveNextPosition(CollectorPiece currentPiece)
        {
            if (currentPiece.MoveNext())
            {
                return currentPiece;
            }

            // Reset runs before the piece is handed to the builders, which read its
            // CurrentCollector and LastCollector.
            currentPiece.Reset();

            var nextPiece = MovePrimaryDirection(currentPiece);
            if (nextPiece != null)
            {
                return nextPiece;
            }

            nextPiece = MoveSecondaryDirection(currentPiece);
            if (nextPiece != null)
            {
                return nextPiece;
            }

            return nextPiece;
        }


        /// <summary>
        /// Mirrors MoveNextPosition: if the piece cannot step back internally, the forward builders
        /// are run with the collectors and both directions flipped. This yields the neighbouring
        /// piece behind the current one, and ReversePieceDirection is then applied to that result.
        /// </summary>
        public CollectorPiece MovePreviousPosition(CollectorPiece currentPiece)
        {
            if (currentPiece.MovePrevious())
            {
                return currentPiece;
            }
            
            currentPiece.Reset();

            currentPiece.FlipCollectors();
            CurrentPrimaryDirection = FlipDirection(CurrentPrimaryDirection);
            CurrentSecondaryDirection = FlipDirection(CurrentSecondaryDirection);

            var previousPiece = MovePrimaryDirection(currentPiece) ?? MoveSecondaryDirection(currentPiece);

            if (previousPiece != null)
            {
                previousPiece.ReversePieceDirection();
            }

            // Restoring both directions after the move leaves CurrentPrimaryDirection and
            // CurrentSecondaryDirection as they were before the call, so later forward steps are
            // unaffected.
            CurrentPrimaryDirection = FlipDirection(CurrentPrimaryDirection);
            CurrentSecondaryDirection = FlipDirection(CurrentSecondaryDirection);

            return previousPiece;
        }


        /// <summary>
        /// Returns the opposite of each of the four directions; any other value throws.
        /// </summary>
        Direction FlipDirection(Direction current)
        {
            switch (current)
            {
                case Direction.Up:
                    return Direction.Down;
                case Direction.Down:
                    return Direction.Up;
                case Direction.Left:
                    return Direction.Right;
                case Direction.Right:
                    return Direction.Left;
                default:
                    throw new ArgumentOutOfRangeException("current");
            }
        }


        public CollectorPiece MoveToPosition(PlotPosition position)
        {
            return MoveToPosition(position, NavigationSequenceDirection.Forward);
        }


        /// <summary>
        /// Always starts from a freshly built start piece and steps in seekDirection until
        /// CurrentCollector equals position. The cost therefore grows with the distance from
        /// StartPosition.
        /// </summary>
        public CollectorPiece MoveToPosition(PlotPosition position, NavigationSequenceDirection seekDirection)
        {
            var navigationPiece = GetStartPiece(CollectionOrder, CollectorCount, StartPosition);

            if (navigationPiece.CurrentCollector != position)
            {
                if (seekDirection == NavigationSequenceDirection.Forward)
                {
                    MoveDelegate moveDirection = MoveNextPosition;
                    while (navigationPiece != null && navigationPiece.CurrentCollector != position)
                    {
                        navigationPiece = moveDirection(navigationPiece);
                    }
                }
                else
                {
                    MoveDelegate moveDirection = MovePreviousPosition;
                    while (navigationPiece != null && navigationPiece.CurrentCollector != position)
                    {
                        navigationPiece = moveDirection(navigationPiece);
                    }
                }
                // The first walk ran off the end of the pattern, so the search restarts from the
                // start piece in the opposite direction. A null result means the plot was reached
                // in neither direction.
                if (navigationPiece == null)
                {
                    navigationPiece = GetStartPiece(CollectionOrder, CollectorCount, StartPosition);
                    if (seekDirection == NavigationSequenceDirection.Forward)
                    {
                        MoveDelegate moveDirection = MovePreviousPosition;
                        while (navigationPiece != null && navigationPiece.CurrentCollector != position)
                        {
                            navigationPiece = moveDirection(navigationPiece);
                        }
                    }
                    else
                    {
                        MoveDelegate moveDirection = MoveNextPosition;
                        while (navigationPiece != null && navigationPiece.CurrentCollector != position)
                        {
                            navigationPiece = moveDirection(navigationPiece);
                        }
                    }
                }

            }
            return navigationPiece;
        }


        /// <summary>
        /// Stores the pattern settings, resets the current directions to the starting ones, and
        /// returns the piece whose current collector is at current, or null.
        /// </summary>
        public CollectorPiece Start(int collectors, Navigator.Order collectionOrder, PlotPosition start, PlotPosition current, PlotPosition currrentPrimaryCollector)
        {
            CollectionOrder = collectionOrder;
            StartPosition = start;
            CollectorCount = collectors;
            // The reset is needed because MoveToPosition walks from the start plot using the
            // current directions.
            CurrentPrimaryDirection = StartingPrimaryDirection;
            CurrentSecondaryDirection = StartingSecondaryDirection;
            var firstPiece = MoveToPosition(current);
            return firstPiece;
        }


        /// <summary>
        /// Builds the first piece of the pattern by running the builder for the starting primary
        /// direction with a zero increment.
        /// </summary>
        private CollectorPiece GetStartPiece(Navigator.Order collectionOrder, int collectors, PlotPosition start)
        {
            // Seed piece with every collector on the start plot; the builder called below reads
            // only its CurrentCollector, collector count and flip flag.
            var positions = new List<PlotPosition>(collectors) {start};
            for (var i = 1; i < collectors; i++)
            {
                positions.Add(start);
            }
            // Harvest order tests the current primary direction, while note-taking order tests the
            // starting secondary direction.
            var isFlipped = (
                (StartingSecondaryDirection.Equals(Direction.Left) && collectionOrder.Equals(Navigator.Order.NoteTaking)) ||
                (CurrentPrimaryDirection.Equals(Direction.Down) && collectionOrder.Equals(Navigator.Order.Harvest)) ||
                (CurrentPrimaryDirection.Equals(Direction.Right) && collectionOrder.Equals(Navigator.Order.Harvest)) ||
                (StartingSecondaryDirection.Equals(Direction.Down) && collectionOrder.Equals(Navigator.Order.NoteTaking))
                );
            var primaryCollector = new CollectorPiece(positions, isFlipped);

            CollectorPiece firstPiece;
            // plotIncrement 0 keeps the first collector on the start plot and only spreads the
            // others. Example: 3 collectors, start (1, 1), primary Up, not flipped, RowsWide of at
            // least 3 gives (1,1), (1,2), (1,3).
            switch (StartingPrimaryDirection)
            {
                case Direction.Up:
                    firstPiece = CreateNavigationPiecePrimaryDirectionUp(primaryCollector, plotIncrement: 0);
                    break;
                case Direction.Down:
                    firstPiece = CreateNavigationPiecePrimaryDirectionDown(primaryCollector, plotIncrement: 0);
                    break;
                case Direction.Right:
                    firstPiece = CreateNavigationPiecePrimaryDirectionRight(primaryCollector, plotIncrement: 0);
                    break;
                case Direction.Left:
                    firstPiece = CreateNavigationPiecePrimaryDirectionLeft(primaryCollector, plotIncrement: 0);
                    break;
                default:
                    throw new NavigationException(FrsBase.GetResourceString("UnknownNavigationDirectionError"));
            }
            return firstPiece;
        }


        #region Properties

        /// <summary>
        /// Supplies RangesDeep and RowsWide, the upper bounds used by every builder; the lower
        /// bound is always 1.
        /// </summary>
        public MapSize MapSize { get; set; }

        /// <summary>
        /// Changed temporarily by MovePreviousPosition and reset from the starting directions by
        /// Start.
        /// </summary>
        public Direction CurrentPrimaryDirection { get; set; }

        public Direction CurrentSecondaryDirection { get; set; }

        /// <summary>
        /// Read by Start, and by GetStartPiece to choose the builder and the flip rule.
        /// </summary>
        public Direction StartingPrimaryDirection { get; set; }

        public Direction StartingSecondaryDirection { get; set; }

        public Navigator.Order CollectionOrder { get; set; }

        public PlotPosition StartPosition { get; set; }

        public int CollectorCount { get; set; }
        #endregion Properties


        /// <summary>
        /// Moves the piece one plot in the current primary direction and tags the result with the
        /// Forward sound; null means the next plot lies off the map.
        /// </summary>
        private CollectorPiece MovePrimaryDirection(CollectorPiece currentPiece)
        {
            CollectorPiece move;
            switch (CurrentPrimaryDirection)
            {
                case Direction.Up:
                    move = CreateNavigationPiecePrimaryDirectionUp(currentPiece, 1);
                    break;
                case Direction.Down:
                    move = CreateNavigationPiecePrimaryDirectionDown(currentPiece, 1);
                    break;
                case Direction.Right:
                    move = CreateNavigationPiecePrimaryDirectionRight(currentPiece, 1);
                    break;
                case Direction.Left:
                    move = CreateNavigationPiecePrimaryDirectionLeft(currentPiece, 1);
                    break;
                default:
                    throw new NavigationException(FrsBase.GetResourceString("UnknownNavigationDirectionError"));
            }

            if (move != null)
            {
                move.CurrentCollectorSound = NavSounds.Sound.Forward;
            }
            return move;
        }


        /// <summary>
        /// Steps the first collector up by plotIncrement ranges, failing past RangesDeep, and lays
        /// the other collectors along the same range.
        /// </summary>
        CollectorPiece CreateNavigationPiecePrimaryDirectionUp(CollectorPiece currentPiece, int plotIncrement)
        {
            if (currentPiece.CurrentCollector.Range + plotIncrement > MapSize.RangesDeep)
            {
                return null;
            }

            var movePositions = new List<PlotPosition>(currentPiece.NumberOfCollecters);

            var firstPosition = new PlotPosition(currentPiece.CurrentCollector.Range + plotIncrement, currentPiece.CurrentCollector.Row);
            movePositions.Add(firstPosition);

            for (var i = 1; i < currentPiece.NumberOfCollecters; i++)
            {
                // A flipped piece spreads toward row 1, otherwise toward RowsWide. Plots past the
                // edge are skipped, so a piece near the edge can hold fewer collectors. Example:
                // RowsWide 5, row 4, 3 collectors gives rows 4 and 5.
                if (currentPiece.IsFlipped)
                {
                    var row = firstPosition.Row - i;
                    if (row >= 1)
                    {
                        var position = new PlotPosition(firstPosition.Range, row);
                        movePositions.Add(position);
                    }
                }
                else
                {
                    var row = firstPosition.Row + i;
                    if (row <= MapSize.RowsWide)
                    {
                        var position = new PlotPosition(firstPosition.Range, row);
                        movePositions.Add(position);
                    }
                }
            }
            var piece = new CollectorPiece(movePositions, currentPiece.IsFlipped);

            return piece;
        }


        /// <summary>
        /// Same as the Up builder but the range decreases, failing below 1.
        /// </summary>
        CollectorPiece CreateNavigationPiecePrimaryDirectionDown(CollectorPiece currentPiece, int plotIncrement)
        {
            if (currentPiece.CurrentCollector.Range - plotIncrement < 1)
            {
                return null;
            }

            var movePositions = new List<PlotPosition>(currentPiece.NumberOfCollecters);

            var firstPosition = new PlotPosition(currentPiece.CurrentCollector.Range - plotIncrement, currentPiece.CurrentCollector.Row);
            movePositions.Add(firstPosition);

            for (var i = 1; i < currentPiece.NumberOfCollecters; i++)
            {
                if (currentPiece.IsFlipped)
                {
                    var row = firstPosition.Row - i;
                    if (row >= 1)
                    {
                        var position = new PlotPosition(firstPosition.Range, row);
                        movePositions.Add(position);
                    }
                }
                else
                {
                    var row = firstPosition.Row + i;
                    if (row <= MapSize.RowsWide)
                    {
                        var position = new PlotPosition(firstPosition.Range, row);
                        movePositions.Add(position);
                    }
                }
            }
            // && binds tighter than ||, so note-taking order with secondary direction Left forces
            // a flipped piece; otherwise the flag is inherited.
            var flipped = CollectionOrder.Equals(Navigator.Order.NoteTaking) && CurrentSecondaryDirection.Equals(Direction.Left) || currentPiece.IsFlipped;
            var piece = new CollectorPiece(movePositions, flipped);

            return piece;
        }


        /// <summary>
        /// Steps the first collector left by plotIncrement rows, failing below 1. The other
        /// collectors spread across ranges: toward 1 when flipped, toward RangesDeep otherwise.
        /// </summary>
        CollectorPiece CreateNavigationPiecePrimaryDirectionLeft(CollectorPiece currentPiece, int plotIncrement)
        {
            if (currentPiece.CurrentCollector.Row - plotIncrement < 1)
            {
                return null;
            }

            var movePositions = new List<PlotPosition>(currentPiece.NumberOfCollecters);

            var firstPosition = new PlotPosition(currentPiece.CurrentCollector.Range, currentPiece.CurrentCollector.Row - plotIncrement);
            movePositions.Add(firstPosition);

            for (var i = 1; i < currentPiece.NumberOfCollecters; i++)
            {
                if (currentPiece.IsFlipped)
                {
                    var range = firstPosition.Range - i;
                    if (range >= 1)
                    {
                        var position = new PlotPosition(range, firstPosition.Row);
                        movePositions.Add(position);
                    }
                }
                else
                {
                    var range = firstPosition.Range + i;
                    if (range <= MapSize.RangesDeep)
                    {
                        var position = new PlotPosition(range, firstPosition.Row);
                        movePositions.Add(position);
                    }
                }
            }
            var piece = new CollectorPiece(movePositions, currentPiece.IsFlipped);
            return piece;
        }


        /// <summary>
        /// Steps the first collector right by plotIncrement rows, failing past RowsWide, and
        /// spreads the other collectors across ranges like the Left builder.
        /// </summary>
        CollectorPiece CreateNavigationPiecePrimaryDirectionRight(CollectorPiece currentPiece, int plotIncrement)
        {
            if (currentPiece.CurrentCollector.Row + plotIncrement > MapSize.RowsWide)
            {
                return null;
            }

            var movePositions = new List<PlotPosition>(currentPiece.NumberOfCollecters);

            var firstPosition = new PlotPosition(currentPiece.CurrentCollector.Range, currentPiece.CurrentCollector.Row + plotIncrement);
            movePositions.Add(firstPosition);

            for (var i = 1; i < currentPiece.NumberOfCollecters; i++)
            {
                if (currentPiece.IsFlipped)
                {
                    var range = firstPosition.Range - i;
                    if (range >= 1)
                    {
                        var position = new PlotPosition(range, firstPosition.Row);
                        movePositions.Add(position);
                    }
                }
                else
                {
                    var range = firstPosition.Range + i;
                    if (range <= MapSize.RangesDeep)
                    {
                        var position = new PlotPosition(range, firstPosition.Row);
                        movePositions.Add(position);
                    }
                }
            }
            var piece = new CollectorPiece(movePositions, currentPiece.IsFlipped);
            return piece;
        }


        /// <summary>
        /// Turns into the next strip in the current secondary direction and tags the result with
        /// the ChangeDirection sound; null means no strip remains.
        /// </summary>
        CollectorPiece MoveSecondaryDirection(CollectorPiece currentPiece)
        {
            CollectorPiece move;
            switch (CurrentSecondaryDirection)
            {
                case Direction.Up:
                    move = CreateNavigationPieceSecondaryDirectionUp(currentPiece);
                    break;
                case Direction.Down:
                    move = CreateNavigationPieceSecondaryDirectionDown(currentPiece);
                    break;
                case Direction.Right:
                    move = CreateNavigationPieceSecondaryDirectionRight(currentPiece);
                    break;
                case Direction.Left:
                    move = CreateNavigationPieceSecondaryDirectionLeft(currentPiece);
                    break;
                default:
                    throw new NavigationException(FrsBase.GetResourceString("UnknownNavigationDirectionError"));
            }

            if (move != null)
            {
                move.CurrentCollectorSound = NavSounds.Sound.ChangeDirection;
            }
            return move;
        }


        /// <summary>
        /// Builds the strip above the piece. Its row is RowsWide when the primary direction is
        /// Left, otherwise 1, and its width is capped by the ranges left on the map.
        /// </summary>
        CollectorPiece CreateNavigationPieceSecondaryDirectionUp(CollectorPiece currentPiece)
        {
            var remainingSerpentine = RemainingSerpentine(currentPiece);
            if (remainingSerpentine < 1)
            {
                return null;
            }
            // Example: CollectorCount 4 with only 2 ranges left gives a strip of 2 collectors.
            var collectors = Math.Min(CollectorCount, remainingSerpentine);
            var movePositions = new List<PlotPosition>(collectors);

            var row = CurrentPrimaryDirection.Equals(Direction.Left) ? MapSize.RowsWide : 1;
            int range;
            var sign = (short)1;
            // Harvest, flipped: the first range is CurrentCollector.Range + collectors, counting
            // down, so range 3 with 2 collectors gives 5 and 4. Unflipped, the strip starts one
            // past LastCollector and counts up, so last range 4 gives 5 and 6.
            if (CollectionOrder.Equals(Navigator.Order.Harvest))
            {
                range = currentPiece.IsFlipped ? currentPiece.CurrentCollector.Range + collectors : currentPiece.LastCollector.Range + 1;
            }
            else
            {
                range = currentPiece.IsFlipped ? currentPiece.CurrentCollector.Range + 1 : currentPiece.LastCollector.Range + 1;
            }
            if (currentPiece.IsFlipped)
            {
                sign = -1;
            }
            var firstPosition = new PlotPosition(range, row);
            movePositions.Add(firstPosition);

            for (var i = 1; i < collectors; i++)
            {
                var position = new PlotPosition(range + (i * sign), firstPosition.Row);
                movePositions.Add(position);
            }
            var piece = new CollectorPiece(movePositions, currentPiece.IsFlipped);

            return piece;
        }


        /// <summary>
        /// Builds the strip below the piece, on the same row choice as the Up version.
        /// </summary>
        CollectorPiece CreateNavigationPieceSecondaryDirectionDown(CollectorPiece currentPiece)
        {
            var remainingSerpentine = RemainingSerpentine(currentPiece);
            if (remainingSerpentine < 1)
            {
                return null;
            }
            var collectors = Math.Min(CollectorCount, remainingSerpentine);
            var movePositions = new List<PlotPosition>(collectors);

            var row = CurrentPrimaryDirection.Equals(Direction.Left) ? MapSize.RowsWide : 1;
            // With sign -1, range - (i * sign) counts up. Harvest, unflipped: current range 7 with
            // 3 collectors gives 4, 5, 6. A flipped piece starts at LastCollector.Range - 1 and
            // counts down.
            var sign = (short)-1;
            int range;
            if (CollectionOrder.Equals(Navigator.Order.Harvest))
            {
                range = !currentPiece.IsFlipped ? currentPiece.CurrentCollector.Range - collectors : currentPiece.LastCollector.Range - 1;
            }
            else
            {
                range = currentPiece.LastCollector.Range - 1;
            }
            if (currentPiece.IsFlipped)
            {
                sign = 1;
            }
            var firstPosition = new PlotPosition(range, row);
            movePositions.Add(firstPosition);

            for (var i = 1; i < collectors; i++)
            {
                var position = new PlotPosition(range - (i * sign), firstPosition.Row);
                movePositions.Add(position);
            }
            var piece = new CollectorPiece(movePositions, currentPiece.IsFlipped);

            return piece;
        }


        /// <summary>
        /// Builds the strip to the left. Its range is RangesDeep when the primary direction is
        /// Down, otherwise 1, and the collectors spread along rows.
        /// </summary>
        CollectorPiece CreateNavigationPieceSecondaryDirectionLeft(CollectorPiece currentPiece)
        {
            var remainingSerpentine = RemainingSerpentine(currentPiece);
            if (remainingSerpentine < 1)
            {
                return null;
            }
            var range = CurrentPrimaryDirection.Equals(Direction.Down) ? MapSize.RangesDeep : 1;
            var collectors = Math.Min(CollectorCount, remainingSerpentine);
            var movePositions = new List<PlotPosition>(collectors);

            int row;
            var sign = (short)-1;
            // Harvest, unflipped, more than one row left: current row 8 with 3 collectors gives
            // rows 5, 6, 7. A flipped piece starts at LastCollector.Row - 1 and counts down.
            if (CollectionOrder.Equals(Navigator.Order.Harvest) && remainingSerpentine > 1)
            {
                row = !currentPiece.IsFlipped ? currentPiece.CurrentCollector.Row - collectors : currentPiece.LastCollector.Row - 1;
            }
            else
            {
                row = currentPiece.IsFlipped ? currentPiece.LastCollector.Row - 1 : currentPiece.CurrentCollector.Row - 1;
            }
            if (currentPiece.IsFlipped)
            {
                sign = 1;
            }
            var firstPosition = new PlotPosition(range, row);
            movePositions.Add(firstPosition);

            for (var i = 1; i < collectors; i++)
            {
                var position = new PlotPosition(firstPosition.Range, row - (i * sign));
                movePositions.Add(position);
            }
            var piece = new CollectorPiece(movePositions, currentPiece.IsFlipped);

            return piece;
        }


        /// <summary>
        /// Builds the strip to the right, on the same range choice as the Left version.
        /// </summary>
        CollectorPiece CreateNavigationPieceSecondaryDirectionRight(CollectorPiece currentPiece)
        {
            var remainingSerpentine = RemainingSerpentine(currentPiece);
            if (remainingSerpentine < 1)
            {
                return null;
            }
            var collectors = Math.Min(CollectorCount, remainingSerpentine);
            var movePositions = new List<PlotPosition>(collectors);

            var range = CurrentPrimaryDirection.Equals(Direction.Down) ? MapSize.RangesDeep : 1;
            int row;
            var sign = (short)1;
            // Harvest, flipped: starts at CurrentCollector.Row + collectors and counts down.
            // Unflipped: starts one past LastCollector, so last row 2 with 3 collectors gives 3,
            // 4, 5.
            if (CollectionOrder.Equals(Navigator.Order.Harvest))
            {
                row = currentPiece.IsFlipped ? currentPiece.CurrentCollector.Row + collectors : currentPiece.LastCollector.Row + 1;
            }
            else
            {
                row = currentPiece.IsFlipped ? currentPiece.CurrentCollector.Row + 1 : currentPiece.LastCollector.Row + 1;
            }
            if (currentPiece.IsFlipped)
            {
                sign = -1;
            }
            var firstPosition = new PlotPosition(range, row);
            movePositions.Add(firstPosition);

            for (var i = 1; i < collectors; i++)
            {
                var position = new PlotPosition(firstPosition.Range, row + (i * sign));
                movePositions.Add(position);
            }
            var piece = new CollectorPiece(movePositions, currentPiece.IsFlipped);

            return piece;
        }


        /// <summary>
        /// Counts the plots between the piece's outermost collector and the map edge in the
        /// secondary direction; IsFlipped decides which end is outermost. Example: RowsWide 10,
        /// unflipped, last row 8, secondary Right gives 2.
        /// </summary>
        int RemainingSerpentine(CollectorPiece currentPiece)
        {
            var remainingSerpentine = 0;
            // A primary direction outside the four cases leaves the count at 0, which makes every
            // secondary builder return null.
            switch (CurrentPrimaryDirection)
            {
                case Direction.Up:
                case Direction.Down:
                    if (CurrentSecondaryDirection == Direction.Right)
                    {
                        remainingSerpentine = currentPiece.IsFlipped ? MapSize.RowsWide - currentPiece.CurrentCollector.Row : MapSize.RowsWide - currentPiece.LastCollector.Row;
                    }
                    else
                    {
                        remainingSerpentine = currentPiece.IsFlipped ? currentPiece.LastCollector.Row - 1 : currentPiece.CurrentCollector.Row - 1;
                    }
                    break;
                case Direction.Left:
                case Direction.Right:
                    if (CurrentSecondaryDirection == Direction.Up)
                    {
                        remainingSerpentine = currentPiece.IsFlipped ? MapSize.RangesDeep - currentPiece.CurrentCollector.Range : MapSize.RangesDeep - currentPiece.LastCollector.Range;
                    }
                    else
                    {
                        remainingSerpentine = currentPiece.IsFlipped ? currentPiece.LastCollector.Range - 1 : currentPiece.CurrentCollector.Range - 1;
                    }
                    break;
            }
            return remainingSerpentine;
        }


        /// <summary>
        /// Lets MoveToPosition pick MoveNextPosition or MovePreviousPosition once and reuse it in
        /// its loop.
        /// </summary>
        private delegate CollectorPiece MoveDelegate(CollectorPiece currentPiece);
    }
}
