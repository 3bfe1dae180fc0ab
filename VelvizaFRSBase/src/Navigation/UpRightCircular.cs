using System.Collections.Generic;
using Velviza.Frs.Database.Data;
using System;


namespace Velviza.FRS.Base.Navigation
{

    /// <summary>
    /// Moves a group of collectors along a range (primary direction) and, at the edge of the map,
    /// turns into the next block of rows, reversing the primary direction. A stack of turn
    /// positions lets the moves be walked backwards.
    /// </summary>
    public class UpRightCircular : ICircularNavigator
    {
        #region FieldMembers
        
        /// <summary>
        /// Row where the next turn begins; it starts at the far corner and is moved after each
        /// turn.
        /// </summary>
        private PlotPosition _nextOpposite;
        Stack<PlotPosition> _previousPositions;


        #endregion FieldMembers


        #region Properties

        
        public Direction StartPrimary { get; set; }
        public Direction StartSecondary { get; set; }
        public Direction CurrentPrimary { get; private set; }
        public Direction CurrentSecondary { get; private set; }
        public MapSize MapSize { get; set; }
        public int CollectorCount { get; private set; }

        #endregion Properties


        #region 

        /// <summary>
        /// Creates a navigator that moves back and forth through the ranges, advancing by rows
        /// </summary>
        /// <param name="startPrimary"></param>
        /// <param name="startSecondary"></param>
        /// <param name="size"></param>
        /// <param name="collectorCount"></param>
        public UpRightCircular(Direction startPrimary, Direction startSecondary,
                               MapSize size, int collectorCount)
        {
            // This navigator walks the ranges as Right (up) and Left (down), starting up from range 1.
            StartPrimary = Direction.Right;
            StartSecondary = startSecondary;
            CurrentPrimary = StartPrimary;
            CurrentSecondary = StartSecondary;
            MapSize = size;
            CollectorCount = collectorCount;
            // The first turn offset is measured from this far-corner row.
            _nextOpposite = new PlotPosition(MapSize.RangesDeep, MapSize.RowsWide);

            _previousPositions = new Stack<PlotPosition>();
            
        }


        /// <summary>
        /// Used to move to next Position
        /// </summary>
        /// <param name="currentPiece">the current CollectorPiece</param>
        /// <returns>the next CollectorPiece object with its new positions</returns>
        public CollectorPiece MoveNext(CollectorPiece currentPiece)
        {
            //returns null if it can't move
            if (currentPiece.MoveNext()) return currentPiece;

            // Once the piece cannot step inside itself, it is reset before the whole group moves.
            currentPiece.Reset();

            //move along primary direction preceived by secondary
            var primaryMove = MovePrimaryDirection(currentPiece, 1);

            if (primaryMove != null)
            {
                return primaryMove;
            }
            //move along secondary direction because primary wasn't possible
            return MoveSecondaryDirection(currentPiece);
        }


        /// <summary>
        /// Moves the current Collector positions backwards to its original orientation
        /// </summary>
        /// <param name="currentPiece"></param>
        /// <returns></returns>
        public CollectorPiece MovePrevious(CollectorPiece currentPiece)
        {
            //returns null if it can't move
            if (currentPiece.MovePrevious()) return currentPiece;

            currentPiece.Reset();
            var direction = CurrentPrimary;
            currentPiece.FlipCollectors();
            //get this back to correct with before, flipped, and after flip moves
            CurrentPrimary = CurrentPrimary.Equals(Direction.Right) ? Direction.Left : Direction.Right;

            // The primary direction is flipped temporarily so that a forward primary move goes
            // back the way the piece came.
            var move = MovePrimaryDirection(currentPiece, 1);
            if (move == null)
            {
                move = MoveSecondaryDirectionBackwards(currentPiece);
            }
            // Restores the primary direction to its value on entry, unless the backward row change
            // already reversed it, in which case it is set opposite.
            if (CurrentPrimary.Equals(direction))
            {
                CurrentPrimary = CurrentPrimary.Equals(Direction.Right) ? Direction.Left : Direction.Right;
            }
            else
            {
                CurrentPrimary = direction;
            }

            if (move != null)
            {
                //flip collectors to direction of travel
                move.ReversePieceDirection();
            }
            else
            {
                currentPiece.FlipCollectors();
            }

            return move;
        }

        public CollectorPiece MoveToPosition(PlotPosition plotPosition)
        {
            // Replays forward moves from the start until the current collector reaches the target;
            // the result is null if the position is never reached.
            CurrentPrimary = StartPrimary;
            CurrentSecondary = StartSecondary;
            _nextOpposite = new PlotPosition(MapSize.RangesDeep, MapSize.RowsWide);
            _previousPositions.Clear();
            var piece = GetStartLocation(CollectorCount);

            if(piece.CurrentCollector != plotPosition)
            {
                while(piece != null && piece.CurrentCollector != plotPosition)
                {
                    piece = MoveNext(piece);
                }
            }

            return piece;


        }

        public CollectorPiece GetStartLocation(int collectorCount)
        {
            var startPositions = new List<PlotPosition>(collectorCount);
            startPositions.Add(new PlotPosition(1, 1));
            var list = startPositions;
            var range = list[0].Range;
            var row = list[0].Row;
            for (var i = 1; i < collectorCount; i++)
            {
                // Collectors that would fall past RowsWide are left out, so near the edge the
                // piece holds fewer collectors than collectorCount.
                if (row + i <= MapSize.RowsWide)
                {
                    var newPos = new PlotPosition(range, row + i);
                    list.Add(newPos);
                }
            }
            return new CollectorPiece(list, false);
        }

        private int RemainingRows(CollectorPiece currentPiece)
        {
            if (_nextOpposite == null)
            {
                return MapSize.RowsWide - currentPiece.NumberOfCollecters;
            }
            // Rows left between the last collector and the next turn row. For example, a turn row
            // of 8 and a last collector on row 5 leaves 3.
            return Math.Abs(_nextOpposite.Row - currentPiece.LastCollector.Row);
        }

        #endregion


        #region Non Interface Methods

        
        ///<summary>
        ///Moves the collectors in the primary direction changing positions as needed
        ///</summary>
        ///<param name="currentPiece">the current infomation on the collector positions</param>
        ///<param name="plotIncrement">The amount number of plots to move between collectors</param>
        ///<returns>
        ///returns a new CollectorPiece Class with the next collector Positions
        ///null if primary direction is not possible to move
        ///</returns>
        private CollectorPiece MovePrimaryDirection(CollectorPiece currentPiece, int plotIncrement)
        {
            //case: when we want to move right but will fail
            if (CurrentPrimary.Equals(Direction.Right) 
                && currentPiece.CurrentCollector.Range + plotIncrement > MapSize.RangesDeep)
            {
                return null;
            }

            //case: when we want to move left but will fail
            if (CurrentPrimary.Equals(Direction.Left)
                 && currentPiece.CurrentCollector.Range - plotIncrement < 1)
            {
                return null;
            }

            //if we have not returned we can assume we can move

            var positionList = new List<PlotPosition>(currentPiece.NumberOfCollecters);
            // Moving left is done as a negative range step.
            plotIncrement = CurrentPrimary.Equals(Direction.Left) ? -1*plotIncrement : plotIncrement;

            var firstPlotPosition = new PlotPosition
            (
                currentPiece.CurrentCollector.Range + plotIncrement,
                currentPiece.CurrentCollector.Row
            );

            positionList.Add(firstPlotPosition);

            for (var i = 1; i < currentPiece.NumberOfCollecters; i++)
            {
                int currRowPosition;
                // A flipped piece lays its collectors toward lower rows and an unflipped one
                // toward higher rows; rows off the map are dropped.
                if (currentPiece.IsFlipped)
                {
                    currRowPosition = firstPlotPosition.Row - i;
                    if (currRowPosition < 1) continue;
                    var flippedPlotPosition = new PlotPosition(firstPlotPosition.Range, currRowPosition);
                    positionList.Add(flippedPlotPosition);
                }
                else
                {
                    currRowPosition = firstPlotPosition.Row + i;
                    if (currRowPosition > MapSize.RowsWide) continue;
                    var notFlippedPlotPosition = new PlotPosition(firstPlotPosition.Range, currRowPosition);
                    positionList.Add(notFlippedPlotPosition);
                }
            }

            var col = new CollectorPiece(positionList, currentPiece.IsFlipped){CurrentCollectorSound = NavSounds.Sound.Forward};

            return col;
        }

        /// <summary>
        /// Moves the collector position along the secondary direction
        /// </summary>
        /// <param name="currentPiece"></param>
        /// <returns>if move is not possible returns null</returns>
        private CollectorPiece MoveSecondaryDirection(CollectorPiece currentPiece)
        {
            var remainingRows = RemainingRows(currentPiece);
            // The next block holds at most the remaining rows; with 2 rows left and 4 collectors
            // it has 2 positions.
            var rowsToOffset = Math.Min(remainingRows,currentPiece.NumberOfCollecters);
            var previousOpposite = _nextOpposite;
            // The turn position is pushed so MoveSecondaryDirectionBackwards can pop it to undo
            // this turn.
            _previousPositions.Push(currentPiece.CurrentCollector);
            //get oppsite row here
            var newStandardPosition = new PlotPosition(currentPiece.CurrentCollector.Range, _nextOpposite.Row);

            //keep track of next opposite
            if (CurrentPrimary.Equals(StartPrimary))
            {
                // The turn row is moved only when a full group of collectors fits; it is placed
                // one row beyond the last collector, above when travelling in StartPrimary and
                // below when travelling back.
                if (rowsToOffset == currentPiece.NumberOfCollecters)
                { 
                    //if next opposite was flipped
                    _nextOpposite = new PlotPosition(
                        currentPiece.LastCollector.Range, currentPiece.LastCollector.Row + 1);
                }
            }
            else
            {
                if (rowsToOffset == currentPiece.NumberOfCollecters)
                {
                    //if next opposite was flipped
                    _nextOpposite = new PlotPosition(
                        currentPiece.LastCollector.Range, currentPiece.LastCollector.Row - 1);
                }
            }
            
            //build next piece
            if(!currentPiece.PrimaryInRow(this._nextOpposite.Row)) //ok to move to flip
            {
                //make positions list for next piece
                var incrementor = 1;
                currentPiece.FlipCollectors();
                 if(currentPiece.IsFlipped)
                 {
                     incrementor = -1;
                 }

                var positionList =
                    new List<PlotPosition>(rowsToOffset);
                positionList.Add(newStandardPosition);
                for (var i = 1; i < rowsToOffset; i++ )
                {
                    var newRowPosition = new PlotPosition(newStandardPosition.Range, newStandardPosition.Row + (i * incrementor)); 
                    positionList.Add(newRowPosition);
                }
                // Every turn reverses the primary direction for the serpentine pattern.
                CurrentPrimary = CurrentPrimary == Direction.Left ? Direction.Right : Direction.Left;
                CurrentSecondary = Direction.Up;

                

                return new CollectorPiece(positionList, currentPiece.IsFlipped){CurrentCollectorSound = NavSounds.Sound.ChangeDirection};
            }

            //move is NOT ok so at the end return null
            _previousPositions.Pop();
            _nextOpposite = previousOpposite;
            return null;
        }


        private CollectorPiece MoveSecondaryDirectionBackwards(CollectorPiece currentPiece)
        {
            // An empty stack means the piece is back in its first block, so it cannot move further
            // back.
            if (_previousPositions.Count == 0) return null;

            var newStandardPosition = _previousPositions.Pop();
            // The block is rebuilt with the full CollectorCount, even if the forward turn produced
            // fewer positions.
            var rowsToOffset = CollectorCount;
            //set next opposite, we will alter primary direction before return
            _nextOpposite = currentPiece.LastCollector;
            var newRow = new PlotPosition(currentPiece.CurrentCollector.Range, newStandardPosition.Row);

                //make positions list for next piece
                var incrementor = -1;
                currentPiece.FlipCollectors();
                if(currentPiece.IsFlipped)
                {
                    incrementor = 1;
                }

                var positionList =
                    new List<PlotPosition>(rowsToOffset);

                positionList.Add(newRow);
                for (var i = 1; i < rowsToOffset; i++ )
                {
                    var newRowPosition = new PlotPosition(newRow.Range, newRow.Row + (i * incrementor)); 
                    positionList.Add(newRowPosition);
                }
                CurrentPrimary = CurrentPrimary == Direction.Left ? Direction.Right : Direction.Left;
                CurrentSecondary = Direction.Up;
                
                // Reversing the list keeps the collector order aligned with the reversed direction
                // of travel.
                positionList.Reverse();
                return new CollectorPiece(positionList, currentPiece.IsFlipped);
        }
        #endregion
    }
}
