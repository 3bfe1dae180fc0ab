/*
 * Walks a group of collectors, which share one range in adjacent rows, around the map in a loop
 * that closes inward. The group runs along the ranges, and at the map edge it turns, flips and
 * comes back along rows on the opposite side. MoveNext and MovePrevious first ask the piece itself
 * to advance, and only when it cannot do they step the whole group one range or make a turn.
 * _nextOpposite bounds the next return leg and _previousPositions records each turn so
 * MovePrevious can undo it. Both change with every move, so MoveToPosition clears them and replays
 * the walk from the start.
 */
using System;
using System.Collections.Generic;
using Velviza.Frs.Database.Data;

namespace Velviza.FRS.Base.Navigation
{
    public class UpLeftCircular : ICircularNavigator
    {
        /// <summary>
        /// The row that bounds the next leg on the opposite side. It starts at row 1, so the first
        /// turn heads for the first row. When it is null, RemainingRows counts down to row 1 and a
        /// turn lands at the last range, row 1.
        /// </summary>
        private PlotPosition _nextOpposite;
        /// <summary>
        /// The current collector is pushed here at each forward turn and popped by
        /// MoveSecondaryDirectionBackwards, so backward turns retrace the forward ones in reverse
        /// order.
        /// </summary>
        private readonly Stack<PlotPosition> _previousPositions;

        /// <summary>
        /// Initializes a new instance of the <see cref="UpLeftCircular"/> class.
        /// </summary>
        /// <param name="startPrimary">The start primary.</param>
        /// <param name="startSecondary">The start secondary.</param>
        /// <param name="size">The size.</param>
        /// <param name="collectorCount">The collector count.</param>
        public UpLeftCircular(Direction startPrimary, Direction startSecondary, MapSize size, int collectorCount)
        {
            StartPrimary = startPrimary;
            StartSecondary = startSecondary;
            CurrentPrimary = StartPrimary;
            CurrentSecondary = StartSecondary;
            MapSize = size;
            CollectorCount = collectorCount;
            _nextOpposite = new PlotPosition(1, 1);
            _previousPositions = new Stack<PlotPosition>();
        }

        /// <summary>
        /// Gets or sets the start primary.
        /// </summary>
        /// <value>The start primary.</value>
        public Direction StartPrimary { get; set; }

        /// <summary>
        /// Gets or sets the start secondary.
        /// </summary>
        /// <value>The start secondary.</value>
        public Direction StartSecondary { get; set; }

        /// <summary>
        /// Gets or sets the current primary.
        /// </summary>
        /// <value>The current primary.</value>
        public Direction CurrentPrimary { get; private set; }

        /// <summary>
        /// Gets or sets the current secondary.
        /// </summary>
        /// <value>The current secondary.</value>
        public Direction CurrentSecondary { get; private set; }

        /// <summary>
        /// Gets or sets the size of the map.
        /// </summary>
        /// <value>The size of the map.</value>
        public MapSize MapSize { get; set; }

        /// <summary>
        /// Gets or sets the collector count.
        /// </summary>
        /// <value>The collector count.</value>
        public int CollectorCount { get; private set; }

        /// <summary>
        /// Moves to the next position.
        /// </summary>
        /// <param name="currentPiece">The current piece.</param>
        /// <returns>Next AccuratePlotPosition.</returns>
        public CollectorPiece MoveNext(CollectorPiece currentPiece)
        {
            CollectorPiece result;

            // CollectorPiece.MoveNext is tried first; the whole group moves only when it reports
            // false.
            if (currentPiece.MoveNext())
            {
                result = currentPiece;
            }
            else
            {
                // The move methods below read CurrentCollector after this reset and build new
                // pieces from it.
                currentPiece.Reset();

                // A one-range step along the current primary direction is tried first and returns
                // null at the map edge; only then is a turn made. The turn returns null once the
                // piece already lies in the bounding row, which ends the walk, so callers must
                // handle null.
                result = MovePrimaryDirection(currentPiece, 1) ?? MoveSecondaryDirection(currentPiece);
            }
            return result;
        }


        /// <summary>
        /// Moves to the previous position.
        /// </summary>
        /// <param name="currentPiece">The current piece.</param>
        /// <returns>Previous AccuratePlotPosition.</returns>
        public CollectorPiece MovePrevious(CollectorPiece currentPiece)
        {
            CollectorPiece result;
            // Saved so the primary direction can be restored after the temporary reversal below.
            Direction currentPrimary = CurrentPrimary;

            if (currentPiece.MovePrevious())
            {
                return currentPiece;
            }
                
            currentPiece.Reset();
            // Flipping the collectors and reversing the primary direction lets the forward helpers
            // produce the step backwards.
            currentPiece.FlipCollectors();
            CurrentPrimary = CurrentPrimary.Equals(Direction.Up) ? Direction.Down : Direction.Up;

            // A one-range step back is tried first; at a map edge the last recorded turn is undone
            // instead.
            result = MovePrimaryDirection(currentPiece, 1) ?? MoveSecondaryDirectionBackwards(currentPiece);
            // If the backward turn toggled the primary again, it now equals the saved value, and
            // the earlier leg ran the other way, so it is toggled once more. Otherwise (a plain
            // step or a failed turn) the saved value is kept. Example: saved Up, toggled to Down,
            // the turn toggles it back to Up, so the result is Down.
            if (CurrentPrimary.Equals(currentPrimary))
            {
                CurrentPrimary = CurrentPrimary.Equals(Direction.Up) ? Direction.Down : Direction.Up;
            }
            else
            {
                CurrentPrimary = currentPrimary;
            }

            // The passed piece has been reset and flipped; when null is returned it is flipped back.
            if (result != null)
            {
                // The returned piece was built by the forward helpers on the flipped, reversed
                // state, so ReversePieceDirection is applied to it before it is handed out.
                result.ReversePieceDirection();
            }
            else
            {
                currentPiece.FlipCollectors();
            }
            return result;
        }

        /// <summary>
        /// Moves to a position
        /// </summary>
        /// <param name="plotPosition">The plot position.</param>
        /// <returns>CollectorPiece.</returns>
        public CollectorPiece MoveToPosition(PlotPosition plotPosition)
        {
            // All turn state returns to its constructed values, so the seek replays the whole walk
            // and leaves the stack consistent for later backward moves.
            CurrentPrimary = StartPrimary;
            CurrentSecondary = StartSecondary;
            _nextOpposite = new PlotPosition(1, 1);
            _previousPositions.Clear();
            CollectorPiece piece = GetStartLocation(CollectorCount);
            // Steps forward one MoveNext at a time until the current collector matches. The cost
            // grows with the distance from the start, and a position never reached yields null
            // once the walk ends.
            while (piece != null && piece.CurrentCollector != plotPosition)
            {
                piece = MoveNext(piece);
            }
            return piece;
        }

        /// <summary>
        /// Gets the start location.
        /// </summary>
        /// <param name="collectorCount">The collector count.</param>
        /// <returns>CollectorPiece.</returns>
        public CollectorPiece GetStartLocation(int collectorCount)
        {
            // The group fills the last collectorCount rows of range 1; for a map 10 rows wide and
            // 3 collectors those are rows 8, 9 and 10.
            List<PlotPosition> plotPositions = new List<PlotPosition>(collectorCount)
                {
                    new PlotPosition(1, MapSize.RowsWide - collectorCount + 1)
                };

            int range = plotPositions[0].Range;
            int row = plotPositions[0].Row;
            for (int i = 1; i < collectorCount; i++)
            {
                if (row <= MapSize.RowsWide)
                {
                    PlotPosition plotPosition = new PlotPosition(range, row + i);
                    plotPositions.Add(plotPosition);
                }
            }
            // The starting piece is not flipped, so MovePrimaryDirection lays its later collectors
            // at increasing rows.
            return new CollectorPiece(plotPositions, false);            
        }

        /// <summary>
        /// Returns the remaining rows.
        /// </summary>
        /// <param name="currentPiece">The current piece.</param>
        /// <returns>Remaining rows.</returns>
        private int RemainingRows(CollectorPiece currentPiece)
        {
            int result;
            // With no bound, the count runs down to row 1. Otherwise it is the row distance to the
            // bound; for example, bound row 1 and current row 8 give 7.
            if (_nextOpposite == null)
            {
                result = currentPiece.CurrentCollector.Row - 1;
            }
            else
            {
                result = Math.Abs(_nextOpposite.Row - currentPiece.CurrentCollector.Row);
            }
            return result;
        }

        /// <summary>
        /// Moves the primary direction.
        /// </summary>
        /// <param name="plotIncrement">The plot increment.</param>
        /// <returns>AccuratePlotPosition.</returns>
        private CollectorPiece MovePrimaryDirection(CollectorPiece currentPiece, int plotIncrement)
        {
            CollectorPiece result = null;
            // No step is made when it would leave ranges 1 to RangesDeep; the null tells MoveNext
            // or MovePrevious to turn instead.
            if ((CurrentPrimary.Equals(Direction.Up) && currentPiece.CurrentCollector.Range + plotIncrement > MapSize.RangesDeep) || (CurrentPrimary.Equals(Direction.Down) && currentPiece.CurrentCollector.Range - plotIncrement < 1))
            {
                return null;                
            }

            List<PlotPosition> pps = new List<PlotPosition>(currentPiece.NumberOfCollecters);

            // Down travel lowers the range and Up raises it.
            plotIncrement = CurrentPrimary.Equals(Direction.Down) ? -1 * plotIncrement : plotIncrement;        
            PlotPosition plotPosition = new PlotPosition(currentPiece.CurrentCollector.Range + plotIncrement, currentPiece.CurrentCollector.Row);
            pps.Add(plotPosition);

            for (int i = 1; i < currentPiece.NumberOfCollecters; i++)
            {
                // A flipped piece lays its other collectors at lower rows and an unflipped one at
                // higher rows. Rows outside 1 to RowsWide are dropped, so a piece beside the map's
                // side holds fewer collectors. Example: range 4, row 8, three collectors,
                // unflipped, Up gives (5,8), (5,9) and (5,10).
                if (currentPiece.IsFlipped)
                {
                    int convertedRow = plotPosition.Row - i;
                    if (convertedRow >= 1)
                    {
                        PlotPosition newPlotPosition = new PlotPosition(plotPosition.Range, convertedRow);
                        pps.Add(newPlotPosition);
                    }
                }
                else
                {
                    int convertedRow = plotPosition.Row + i;
                    if (convertedRow <= MapSize.RowsWide)
                    {
                        PlotPosition newPlotPosition = new PlotPosition(plotPosition.Range, convertedRow);
                        pps.Add(newPlotPosition);
                    }
                }
            }

            CollectorPiece collectorPiece = new CollectorPiece(pps, currentPiece.IsFlipped);
            // A straight step is marked Forward, while a turn gets ChangeDirection.
            collectorPiece.CurrentCollectorSound = NavSounds.Sound.Forward;
            result = collectorPiece;
            return result;
        }

        /// <summary>
        /// Moves the secondary direction.
        /// </summary>
        /// <param name="currentPiece">The collector.</param>
        /// <returns>AccuratePlotPosition.</returns>
        private CollectorPiece MoveSecondaryDirection(CollectorPiece currentPiece)
        {
            CollectorPiece plotPosition = null;
            int remainingRows = RemainingRows(currentPiece);
            // A turn lays at most one collector per remaining row, so the last leg can be narrower
            // than the group.
            int plotIncrement = Math.Min(remainingRows, currentPiece.NumberOfCollecters);

            // The new leg starts at the current range in the old bounding row, which is read
            // before the bound is updated below.
            PlotPosition currentPosition = _nextOpposite == null ? new PlotPosition(MapSize.RangesDeep, 1) : new PlotPosition(currentPiece.CurrentCollector.Range, _nextOpposite.Row);
            // A full-width turn moves the bound next to the rows just covered: one row below on
            // legs in the starting direction and one above on return legs. Example: 10 rows, 3
            // collectors in rows 8 to 10 reaching range 10 with bound row 1. Then 7 rows remain
            // and 3 are used, the new leg starts at range 10, row 1, and the bound becomes row 7.
            if (CurrentPrimary.Equals(StartPrimary))
            {
                if (plotIncrement == currentPiece.NumberOfCollecters)
                {
                    _nextOpposite = new PlotPosition(currentPiece.CurrentCollector.Range, currentPiece.CurrentCollector.Row - 1);
                }
            }
            else
            {
                if (plotIncrement == currentPiece.NumberOfCollecters)
                {
                    _nextOpposite = new PlotPosition(currentPiece.CurrentCollector.Range, currentPiece.CurrentCollector.Row + 1);
                }
            }

            // When the piece already covers the bounding row, no rows are left and null is
            // returned, which ends forward travel.
            if (!currentPiece.PrimaryInRow(_nextOpposite.Row))
            {
                // Pushed only when the step is taken, before the piece is flipped, so a backward
                // move can find this row again.
                _previousPositions.Push(currentPiece.CurrentCollector);
                int incrementer = -1;
                // Each turn flips the piece, and the flipped state decides whether the new leg's
                // rows count up or down from the bound.
                currentPiece.FlipCollectors();
                if(currentPiece.IsFlipped)
                {
                    incrementer = 1;
                }

                List<PlotPosition> pps = new List<PlotPosition>(plotIncrement)
                    {
                        currentPosition
                    };

                for (int i = 1; i < plotIncrement; i++)
                {
                    PlotPosition plotPosition1 = new PlotPosition(currentPosition.Range, currentPosition.Row + (i * incrementer));
                    pps.Add(plotPosition1);
                }
                // The primary direction reverses at every turn, and the secondary is set to Left.
                CurrentPrimary = CurrentPrimary == Direction.Up ? Direction.Down : Direction.Up;
                CurrentSecondary = Direction.Left;
                // Reversed, so the position built last, farthest from the old bound, comes first
                // in the new piece.
                pps.Reverse();
                CollectorPiece collectorPiece = new CollectorPiece(pps, currentPiece.IsFlipped);
                collectorPiece.CurrentCollectorSound = NavSounds.Sound.ChangeDirection;
                plotPosition = collectorPiece;
            }
            return plotPosition;
        }


        /// <summary>
        /// Moves the secondary direction backwards.
        /// </summary>
        /// <param name="currentPiece">The collector.</param>
        /// <returns>AccuratePlotPosition.</returns>
        private CollectorPiece MoveSecondaryDirectionBackwards(CollectorPiece currentPiece)
        {
            CollectorPiece result = null;

            // No recorded turn means the piece is on the first leg since the last reset, so there
            // is nothing to undo.
            if(_previousPositions.Count == 0)            
            {
                return null;
            }

            PlotPosition prevPosition = _previousPositions.Pop();
            // Unlike a forward turn, the rebuilt leg always uses the full CollectorCount, even
            // where the forward leg was narrower.
            int plotIncrement = CollectorCount;

            // The bound is taken from the piece being left rather than recomputed.
            _nextOpposite = currentPiece.LastCollector;

            // The earlier leg is rebuilt at the current range in the row popped from the stack.
            PlotPosition previousPosition = new PlotPosition(currentPiece.CurrentCollector.Range, prevPosition.Row);
            int incrementer = -1;
            currentPiece.FlipCollectors();
            if (currentPiece.IsFlipped)
            {
                incrementer = 1;
            }

            List<PlotPosition> collectorList =  new List<PlotPosition>(plotIncrement) {previousPosition};

            for (int i = 1; i < plotIncrement; i++)
            {
                PlotPosition plotPosition1 = new PlotPosition(previousPosition.Range, previousPosition.Row + (i * incrementer));
                collectorList.Add(plotPosition1);
            }

            CurrentPrimary = CurrentPrimary == Direction.Up ? Direction.Down : Direction.Up;
            CurrentSecondary = Direction.Left;
            collectorList.Reverse();
            // Unlike the forward helpers, this sets no sound on the new piece.
            result = new CollectorPiece(collectorList, currentPiece.IsFlipped);

            return result;
        }
    }

}
