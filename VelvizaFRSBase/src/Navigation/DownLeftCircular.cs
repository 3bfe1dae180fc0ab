using System;
using System.Collections.Generic;
using Velviza.Frs.Database.Data;

namespace Velviza.FRS.Base.Navigation
{
    /// <summary>
    /// Walks the map from the far corner, range by range along the primary direction, then turns
    /// across to a new lane of rows. Between calls it keeps the turn state in _nextOpposite,
    /// _previousPositions and CurrentPrimary, so MoveNext and MovePrevious must run in walk order
    /// on the same instance.
    /// </summary>
    public class DownLeftCircular : ICircularNavigator
    {
        /// <summary>
        /// Row where the head of the piece lands on the next turn.
        /// </summary>
        private PlotPosition _nextOpposite;
        /// <summary>
        /// Collector position at each turn, pushed going forward and popped going back; an empty
        /// stack means there is no turn left to undo.
        /// </summary>
        private Stack<PlotPosition> _previousPositions;

        public DownLeftCircular(Direction startPrimary, Direction startSecondary, MapSize size, int collectorCount)
        {
            StartPrimary = startPrimary;
            StartSecondary = startSecondary;

            CurrentPrimary = StartPrimary;
            CurrentSecondary = StartSecondary;

            MapSize = size;
            CollectorCount = collectorCount;

            // Starting at (1,1) means the first turn puts the head of the piece in row 1.
            _nextOpposite = new PlotPosition(1, 1);
            _previousPositions = new Stack<PlotPosition>();
        }
        #region ICircularNavigator Members

        /// <summary>
        /// Returns null once no move is left in the piece, along the range or across the rows,
        /// which ends the walk.
        /// </summary>
        public CollectorPiece MoveNext(CollectorPiece currentPiece)
        {
            //If we can move piece then return
            if (currentPiece.MoveNext()) return currentPiece;

            //If we can't move the current piece .. reset it to the head
            currentPiece.Reset();

            CollectorPiece piece = MovePrimaryDirection(currentPiece, 1);

            if (piece == null) //can't move vertically, move over to the next rows
                piece = MoveSecondaryDirection(currentPiece);

            //If we get here .. can't move further.. WE ARE DONE!?!? WOOOO!
            return piece;
        }
        public CollectorPiece MovePrevious(CollectorPiece currentPiece)
        {
            if (currentPiece.MovePrevious()) return currentPiece;

            currentPiece.Reset();

            // Primary is inverted so MovePrimaryDirection steps back the way it came, then put
            // right below.
            Direction startingPrimary = CurrentPrimary;

            currentPiece.FlipCollectors();

            if (CurrentPrimary.Equals(Direction.Up)) CurrentPrimary = Direction.Down;
            else CurrentPrimary = Direction.Up;

            CollectorPiece piece = MovePrimaryDirection(currentPiece, 1);

            if (piece == null)
                piece = MoveSecondaryDirectionBackwards(currentPiece);

            // A backward turn toggled the direction once more, so the lane stepped back into is
            // walked the opposite way; otherwise the starting direction is restored.
            if (CurrentPrimary.Equals(startingPrimary))
            {
                if (CurrentPrimary == Direction.Up) CurrentPrimary = Direction.Down;
                else CurrentPrimary = Direction.Up;
            }
            else CurrentPrimary = startingPrimary;

            if (piece != null) piece.ReversePieceDirection();
            else currentPiece.FlipCollectors();

            //If we get here .. can't move further.. WE ARE DONE!?!? WOOOO!
            return piece;
        }
        /// <summary>
        /// Replays MoveNext from the start location, so every turn on the way is pushed onto the
        /// back-step stack. Returns null if the position is never reached.
        /// </summary>
        public CollectorPiece MoveToPosition(PlotPosition plotPosition)
        {
            CurrentPrimary = StartPrimary;
            CurrentSecondary = StartSecondary;
            _nextOpposite = new PlotPosition(1, 1);
            _previousPositions.Clear();

            CollectorPiece piece = GetStartLocation(CollectorCount);

            if (piece.CurrentCollector != plotPosition)
                while (piece != null && piece.CurrentCollector != plotPosition)
                    piece = MoveNext(piece);

            return piece;
        }

        /// <summary>
        /// Gets the current starting plot designated by the navigator.
        /// </summary>
        /// <param name="collectorCount">Number of collectors to include in the current navigation path</param>
        public CollectorPiece GetStartLocation(int collectorCount)
        {
            List<PlotPosition> collectors = new List<PlotPosition>(collectorCount);
            // The head sits in the far corner; with RowsWide 10 and 3 collectors the piece covers
            // rows 10, 9, 8 of range RangesDeep, built flipped to match the descending rows.
            collectors.Add(new PlotPosition(MapSize.RangesDeep, MapSize.RowsWide));

            int currentRange = collectors[0].Range;
            int currentRow = collectors[0].Row;

            for (int i = 1; i < collectorCount; i++)
                if (currentRow <= MapSize.RowsWide)
                {
                    PlotPosition next = new PlotPosition(currentRange, currentRow - i);
                    collectors.Add(next);
                }

            return new CollectorPiece(collectors, true);
        }

        /// <summary>
        /// Primary moves to determine where piece should be placed.
        /// </summary>
        public Direction StartPrimary
        {
            get;
            set;
        }
        /// <summary>
        /// Secondary moves used to determine where the piece should be placed.
        /// </summary>
        public Direction StartSecondary
        {
            get;
            set;
        }
        /// <summary>
        /// Gets current primary direction
        /// </summary>
        public Direction CurrentPrimary
        {
            get;
            private set;
        }
        /// <summary>
        /// Gets current secondary direction
        /// </summary>
        public Direction CurrentSecondary
        {
            get;
            private set;
        }
        /// <summary>
        /// Size of the map this pattern applies to.
        /// </summary>
        public MapSize MapSize
        {
            get;
            set;
        }
        public int CollectorCount
        {
            get;
            private set;
        }

        #endregion

        /// <summary>
        /// With the head at row 1 and the last collector in row 8, this gives 7 rows still open
        /// between them.
        /// </summary>
        private int RemainingRows(CollectorPiece currentPiece)
        {
            //If this is the first move, we need to put the collecter piece
            //in the row just above the last row (i.e. MapSize.RowsWide - 1)
            if (_nextOpposite == null)
                return currentPiece.LastCollector.Row - 1;

            return Math.Abs(_nextOpposite.Row - currentPiece.LastCollector.Row);
        }

        /// <summary>
        /// Moves a piece position vertically based upon current primary direction.
        /// If piece cannot be moved, this function will return null.
        /// </summary>
        /// <param name="currentPiece">Current Piece position to move</param>
        /// <returns>New piece position of the given piece.</returns>
        private CollectorPiece MovePrimaryDirection(CollectorPiece currentPiece, int plotIncrement)
        {
            //If going up and the next move will put this off the piece, we return null.
            if (CurrentPrimary.Equals(Direction.Up) &&
                currentPiece.CurrentCollector.Range + plotIncrement > MapSize.RangesDeep)
                return null;

            //If going down and next move will put this off the piece, we also return null.
            if (CurrentPrimary.Equals(Direction.Down) && currentPiece.CurrentCollector.Range - plotIncrement < 1)
                return null;

            // Ranges run 1..RangesDeep; the checks above return null before a step would leave
            // that span.
            List<PlotPosition> newPiece = new List<PlotPosition>(currentPiece.NumberOfCollecters);

            plotIncrement = CurrentPrimary.Equals(Direction.Down) ? -1 * plotIncrement : plotIncrement;

            PlotPosition newRangeStart = new PlotPosition(currentPiece.CurrentCollector.Range + plotIncrement,
                                                          currentPiece.CurrentCollector.Row);
            newPiece.Add(newRangeStart);

            // Collectors extend to lower rows when flipped and to higher rows otherwise. Any that
            // fall outside 1..RowsWide are dropped, so the piece shrinks at the edge: flipped at
            // row 2 with 3 collectors gives rows 2, 1.
            for (int i = 1; i < currentPiece.NumberOfCollecters; i++)
            {
                int rowToAdd = 0;

                if (currentPiece.IsFlipped)
                {
                    rowToAdd = newRangeStart.Row - i;
                    if (rowToAdd >= 1)
                    {
                        PlotPosition add = new PlotPosition(newRangeStart.Range, rowToAdd);
                        newPiece.Add(add);
                    }
                }
                else
                {
                    rowToAdd = newRangeStart.Row + i;
                    if (rowToAdd <= MapSize.RowsWide)
                    {
                        PlotPosition add = new PlotPosition(newRangeStart.Range, rowToAdd);
                        newPiece.Add(add);
                    }
                }
            }

            return new CollectorPiece(newPiece,
                                      currentPiece.IsFlipped){CurrentCollectorSound = NavSounds.Sound.Forward};
        }
        /// <summary>
        /// Moves a piece position horizontally based upon current primary direction.
        /// If piece cannot be moved, this function will return null.
        /// </summary>
        /// <param name="currentPiece">Current Piece position to move</param>
        /// <returns>New piece position of the given piece.</returns>
        private CollectorPiece MoveSecondaryDirection(CollectorPiece currentPiece)
        {
            //Calculate number of rows remaining for collecting
            int remainingRows = RemainingRows(currentPiece);

            // Trims the piece when fewer rows remain than there are collectors.
            int numberOfCollecters = Math.Min(remainingRows, currentPiece.NumberOfCollecters);

            //We are changing primary direction, so we can save the current piece
            //position off and the stack so we can retrace our steps for the previous
            //function.
            _previousPositions.Push(currentPiece.CurrentCollector);

            //new secondary offset will be the current range + the row for the next opposite end.            
            PlotPosition newSecondaryOffset = new PlotPosition(currentPiece.CurrentCollector.Range, _nextOpposite.Row);

            //Setup the new piece
            if (CurrentPrimary.Equals(StartPrimary))
            {
                // _nextOpposite only moves on when the whole piece fits; it goes one row past the
                // last collector, toward the start side on the start primary and away from it
                // otherwise. The offset above was taken first, so this turn still uses the old
                // row.
                if (numberOfCollecters == currentPiece.NumberOfCollecters)
                    _nextOpposite = new PlotPosition(currentPiece.LastCollector.Range,
                                                     currentPiece.LastCollector.Row - 1);
            }
            else
            {
                if (numberOfCollecters == currentPiece.NumberOfCollecters)
                    _nextOpposite = new PlotPosition(currentPiece.LastCollector.Range,
                                                     currentPiece.LastCollector.Row + 1);
            }

            // Returns null when PrimaryInRow reports the next opposite row; MoveNext then returns
            // null as well.
            if (!currentPiece.PrimaryInRow(_nextOpposite.Row))
            {
                int directionMultiplier = 1;
                currentPiece.FlipCollectors();
                if (currentPiece.IsFlipped) directionMultiplier = -1;

                List<PlotPosition> newPiece = new List<PlotPosition>(numberOfCollecters);
                newPiece.Add(newSecondaryOffset);

                for (int i = 1; i < numberOfCollecters; i++)
                {
                    PlotPosition next = new PlotPosition(newSecondaryOffset.Range,
                                                         newSecondaryOffset.Row + i*directionMultiplier);
                    newPiece.Add(next);
                }

                //Always flip the primary direction after we move secondarily.
                CurrentPrimary = CurrentPrimary == Direction.Up ? Direction.Down : Direction.Up;
                CurrentSecondary = Direction.Horizontal;

                return new CollectorPiece(newPiece,
                                          currentPiece.IsFlipped)
                           {CurrentCollectorSound = NavSounds.Sound.ChangeDirection};
            }

            _previousPositions.Pop();
            return null;
        }
        private CollectorPiece MoveSecondaryDirectionBackwards(CollectorPiece currentPiece)
        {
            // At the first lane there is no earlier turn, so the caller gets null.
            if (_previousPositions.Count == 0) return null;

            //Get previous secondary position
            PlotPosition secondaryOffSet = _previousPositions.Pop();

            // Rebuilt at the full CollectorCount even where the forward turn trimmed the piece.
            int numberOfCollecters = CollectorCount;

            //Setup the new next opposite to be the current piece last plot.
            _nextOpposite = currentPiece.LastCollector;

            //new secondary offset will be the current range + the row for the next opposite end.            
            PlotPosition newSecondaryOffset = new PlotPosition(currentPiece.CurrentCollector.Range, secondaryOffSet.Row);

            // The multiplier is the reverse of the forward turn's, since the lane is rebuilt from
            // the other end and reversed before it is returned.
            int directionMultiplier = -1;
            currentPiece.FlipCollectors();
            if (currentPiece.IsFlipped) directionMultiplier = 1;

            List<PlotPosition> newPiece = new List<PlotPosition>(numberOfCollecters);
            newPiece.Add(newSecondaryOffset);

            for (int i = 1; i < numberOfCollecters; i++)
            {
                PlotPosition next = new PlotPosition(newSecondaryOffset.Range,
                                                     newSecondaryOffset.Row + i*directionMultiplier);
                newPiece.Add(next);
            }

            //Always flip the primary direction after we move secondarily.
            CurrentPrimary = CurrentPrimary == Direction.Up ? Direction.Down : Direction.Up;
            CurrentSecondary = Direction.Horizontal;

            //Reverse the list so that the hop works out correctly.
            newPiece.Reverse();

            return new CollectorPiece(newPiece, currentPiece.IsFlipped);
        }
    }
}
