/*
 * Walks a group of adjacent collectors over a field of ranges and rows. The walk starts at the
 * last range, with the piece covering rows 1 up to the collector count. MoveNext first steps
 * within the current piece. It then moves one range along the current primary direction, and when
 * that would leave the field it turns, jumping the piece sideways to the row held in _nextOpposite
 * and reversing direction. Each turn pushes the departed collector onto _previousPositions so
 * MovePrevious can step back across it, and MoveToPosition replays MoveNext from a reset state.
 * CurrentPrimary, _nextOpposite and the stack are shared state changed by range steps and turns,
 * so calls must follow walk order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velviza.Frs.Database.Data;

namespace Velviza.FRS.Base.Navigation
{
    public class DownRightCircular : ICircularNavigator
    {
        /// <summary>
        /// Row the next turn jumps to. It starts at the far corner (last range, last row), and each
        /// full-width turn moves it to the row next to the collector being left.
        /// </summary>
        private PlotPosition _nextOpposite;
        /// <summary>
        /// Collectors left at each forward turn, popped by MoveSecondaryDirectionBackwards to
        /// return to the band walked before.
        /// </summary>
        private Stack<PlotPosition> _previousPositions;

        public DownRightCircular(Direction startPrimary, Direction startSecondary, MapSize size, int collectorCount)
        {
            // This navigator walks the ranges as Asc and Desc, starting down from the last range.
            StartPrimary = Direction.Desc;
            StartSecondary = startSecondary;

            CurrentPrimary = StartPrimary;
            CurrentSecondary = StartSecondary;

            MapSize = size;
            CollectorCount = collectorCount;

            _nextOpposite = new PlotPosition(MapSize.RangesDeep, MapSize.RowsWide);

            _previousPositions = new Stack<PlotPosition>();
        }

        public Direction StartPrimary { get; set; }

        public Direction StartSecondary { get; set; }

        public Direction CurrentPrimary { get; private set; }

        public Direction CurrentSecondary { get; private set; }

        public MapSize MapSize { get; set; }

        public int CollectorCount { get; private set; }

        private int RemainingRows(CollectorPiece currentPiece)
        {
            // With no marker, the rows left are those below the current collector, down to row 1.
            if (_nextOpposite == null)
            {
                return currentPiece.CurrentCollector.Row - 1;
            }
            // Otherwise this is the distance in rows to the marker; for example, marker row 10 and
            // current row 3 give 7.
            return Math.Abs(_nextOpposite.Row - currentPiece.CurrentCollector.Row);
        }

        /// <summary>
        /// Returns null when stepping plotIncrement ranges would leave 1..RangesDeep, which makes
        /// MoveNext and MovePrevious fall back to a turn.
        /// </summary>
        private CollectorPiece MovePrimaryDirection(CollectorPiece currentPiece, int plotIncrement)
        {
            if (CurrentPrimary == Direction.Asc && currentPiece.CurrentCollector.Range + plotIncrement > MapSize.RangesDeep)
            {
                return null;
            }

            if (CurrentPrimary == Direction.Desc && currentPiece.CurrentCollector.Range - plotIncrement < 1)
            {
                return null;
            }

            var positions = new List<PlotPosition>(currentPiece.NumberOfCollecters);
            // The step is negated for Desc so one addition serves both directions.
            plotIncrement = CurrentPrimary == Direction.Desc ? -1 * plotIncrement : plotIncrement;
            var mainPosition = new PlotPosition(currentPiece.CurrentCollector.Range + plotIncrement, currentPiece.CurrentCollector.Row);

            positions.Add(mainPosition);

            // Extra collectors fan out below the main row when flipped and above it otherwise.
            // Rows outside 1..RowsWide are skipped, so a piece at the edge holds fewer positions.
            // For example, a flipped piece at range 5, row 4 with three collectors, walking Desc,
            // gives (4,4), (4,3), (4,2).
            for (var i = 1; i < currentPiece.NumberOfCollecters; i++)
            {
                int row;
                if (currentPiece.IsFlipped)
                {
                    row = mainPosition.Row - i;
                    if (row >= 1)
                    {
                        var position = new PlotPosition(mainPosition.Range, row);
                        positions.Add(position);
                    }
                }
                else
                {
                    row = mainPosition.Row + i;
                    if (row <= MapSize.RowsWide)
                    {
                        var position = new PlotPosition(mainPosition.Range, row);
                        positions.Add(position);
                    }
                }
            }

            return new CollectorPiece(positions, currentPiece.IsFlipped) { CurrentCollectorSound = NavSounds.Sound.Forward };
        }

        private CollectorPiece MoveSecondaryDirection(CollectorPiece currentPiece)
        {
            var rowsRemaining = RemainingRows(currentPiece);
            // The turn covers at most as many rows as there are collectors, and fewer when the
            // marker is closer.
            var numberOfNewRows = Math.Min(rowsRemaining, currentPiece.NumberOfCollecters);

            // Saved together with the push below so both can be rolled back if no turn is
            // possible.
            var previousOpposite = _nextOpposite;

            _previousPositions.Push(currentPiece.CurrentCollector);

            // The new band starts at the marker row in the same range, so the piece crosses the
            // field sideways instead of stepping a range.
            var newRow = new PlotPosition(currentPiece.CurrentCollector.Range, _nextOpposite.Row);

            // Only a full-width band moves the marker, to the row beside the current collector:
            // one higher while CurrentPrimary matches StartPrimary, and one lower otherwise.
            if (CurrentPrimary == StartPrimary)
            {
                if (numberOfNewRows == currentPiece.NumberOfCollecters)
                {
                    _nextOpposite = new PlotPosition(currentPiece.CurrentCollector.Range, currentPiece.CurrentCollector.Row + 1);
                }
            }
            else
            {
                if (numberOfNewRows == currentPiece.NumberOfCollecters)
                {
                    _nextOpposite = new PlotPosition(currentPiece.CurrentCollector.Range, currentPiece.CurrentCollector.Row - 1);
                }
            }

            // A turn happens when PrimaryInRow is false for the marker row. For example, with the
            // current collector at row 3, RowsWide 10 and three collectors, the marker becomes row
            // 4. If the flip leaves the piece unflipped, the multiplier stays -1 and rows 10, 9, 8
            // are built.
            if (!currentPiece.PrimaryInRow(_nextOpposite.Row))
            {
                var indexMultiplier = -1;
                currentPiece.FlipCollectors();
                if (currentPiece.IsFlipped)
                {
                    indexMultiplier = 1;
                }

                var positions = new List<PlotPosition>(numberOfNewRows);
                positions.Add(newRow);

                for (var i = 1; i < numberOfNewRows; i++)
                {
                    var position = new PlotPosition(newRow.Range, newRow.Row + (i * indexMultiplier));
                    positions.Add(position);
                }

                CurrentPrimary = CurrentPrimary == Direction.Asc ? Direction.Desc : Direction.Asc;
                CurrentSecondary = Direction.Still;

                // Reversing puts the position at the old marker row last, so the example gives 8,
                // 9, 10.
                positions.Reverse();

                return new CollectorPiece(positions, currentPiece.IsFlipped) { CurrentCollectorSound = NavSounds.Sound.ChangeDirection };
            }

            // With no turn possible the walk has ended, so the push and the marker are undone and
            // null tells MoveNext there is nothing further.
            _previousPositions.Pop();
            _nextOpposite = previousOpposite;
            return null;
        }

        private CollectorPiece MoveSecondaryDirectionBackwards(CollectorPiece currentPiece)
        {
            // An empty stack means no forward turn has been made yet, so there is no earlier band.
            if (_previousPositions.Count == 0)
            {
                return null;
            }

            var lastRow = _previousPositions.Pop();
            // This always uses the full collector count, unlike the forward turn, which clips to
            // the rows remaining.
            var numberOfNewRows = CollectorCount;
            // The marker takes the piece's last collector, so a later forward turn from the
            // restored band jumps back to this one.
            _nextOpposite = currentPiece.LastCollector;

            // The layout matches a forward turn but is built from the popped collector's row, and
            // this piece carries no sound.
            var newRow = new PlotPosition(currentPiece.CurrentCollector.Range, lastRow.Row);

            var indexMultiplier = -1;
            currentPiece.FlipCollectors();
            if (currentPiece.IsFlipped)
            {
                indexMultiplier = 1;
            }

            var plots = new List<PlotPosition>(numberOfNewRows);
            plots.Add(newRow);

            for (var i = 1; i < numberOfNewRows; i++)
            {
                var plot = new PlotPosition(newRow.Range, newRow.Row + (i * indexMultiplier));
                plots.Add(plot);
            }

            CurrentPrimary = CurrentPrimary == Direction.Asc ? Direction.Desc : Direction.Asc;
            CurrentSecondary = Direction.Still;

            plots.Reverse();

            return new CollectorPiece(plots, currentPiece.IsFlipped);
        }

        public CollectorPiece MoveNext(CollectorPiece currentPiece)
        {
            // The walk advances within the piece first. Only when the piece has no next collector
            // does it step a range, and it turns if that step would leave the field.
            if (currentPiece.MoveNext())
            {
                return currentPiece;
            }
            currentPiece.Reset();

            return MovePrimaryDirection(currentPiece, 1) ?? MoveSecondaryDirection(currentPiece);
        }

        public CollectorPiece MovePrevious(CollectorPiece currentPiece)
        {
            if (currentPiece.MovePrevious())
            {
                return currentPiece;
            }

            currentPiece.Reset();

            // The backward step temporarily flips the piece and inverts CurrentPrimary, so the
            // forward helpers move the other way.
            var tempPrimary = CurrentPrimary;

            currentPiece.FlipCollectors();
            CurrentPrimary = CurrentPrimary == Direction.Asc ? Direction.Desc : Direction.Asc;


            var previousCollectorPiece = MovePrimaryDirection(currentPiece, 1) ?? MoveSecondaryDirectionBackwards(currentPiece);

            // If the range step worked, CurrentPrimary is still inverted and goes back to
            // tempPrimary. If a backward turn ran, it already toggled CurrentPrimary back to
            // tempPrimary, so one more toggle leaves the walk heading opposite to before, matching
            // the band returned to.
            if (CurrentPrimary == tempPrimary)
            {
                CurrentPrimary = CurrentPrimary == Direction.Asc ? Direction.Desc : Direction.Asc;
            }
            else
            {
                CurrentPrimary = tempPrimary;
            }

            // A found piece is turned to face forward. With none, the temporary flip is undone so
            // the caller's piece keeps its orientation.
            if (previousCollectorPiece != null)
            {
                previousCollectorPiece.ReversePieceDirection();
            }
            else
            {
                currentPiece.FlipCollectors();
            }

            return previousCollectorPiece;
        }

        public CollectorPiece MoveToPosition(PlotPosition plotPosition)
        {
            // State is reset to what the constructor sets, so the replay below starts the walk
            // from its beginning.
            CurrentPrimary = StartPrimary;
            CurrentSecondary = StartSecondary;
            _nextOpposite = new PlotPosition(MapSize.RangesDeep, MapSize.RowsWide);
            _previousPositions.Clear();

            var startCollectorPiece = GetStartLocation(CollectorCount);

            if (startCollectorPiece.CurrentCollector != plotPosition)
            {
                // MoveNext is replayed until the current collector matches. If the walk ends
                // first, the loop stops on null and null is returned. The cost grows with the
                // distance along the walk.
                for (; startCollectorPiece != null && startCollectorPiece.CurrentCollector != plotPosition; startCollectorPiece = MoveNext(startCollectorPiece))
                {
                }
            }
            return startCollectorPiece;
        }

        public CollectorPiece GetStartLocation(int collectorCount)
        {
            // The base position sits at the last range and at row collectorCount, and the others
            // count down to row 1, so three collectors give rows 3, 2, 1, marked flipped. The
            // check tests only the base row, so a count above RowsWide leaves just the first
            // position.
            var positions = new List<PlotPosition>(collectorCount) { new PlotPosition(MapSize.RangesDeep, collectorCount) };
            var range = positions[0].Range;
            var row = positions[0].Row;

            for (var i = 1; i < collectorCount; i++)
            {
                if (row <= MapSize.RowsWide)
                {
                    var position = new PlotPosition(range, row - i);
                    positions.Add(position);
                }
            }
            return new CollectorPiece(positions, true);
        }
    }
}
