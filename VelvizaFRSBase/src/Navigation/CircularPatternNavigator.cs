using System;
using Velviza.Frs.Database.Data;

namespace Velviza.FRS.Base.Navigation
{
    /// <summary>
    /// Chooses an ICircularNavigator in Start and passes all moves to it. Every member that reads
    /// _navigator throws until Start has run.
    /// </summary>
    public class CircularPatternNavigator : IPatternNavigator
    {
        private ICircularNavigator _navigator;

        /// <summary>
        /// The piece the circular navigator handed out last; its turns state belongs to this piece.
        /// </summary>
        private CollectorPiece _lastPiece;


        public CollectorPiece MoveNextPosition(CollectorPiece currentPiece)
        {
            CollectorPiece piece = Resync(currentPiece);
            return _lastPiece = _navigator.MoveNext(piece);
        }

        public CollectorPiece MovePreviousPosition(CollectorPiece currentPiece)
        {
            CollectorPiece piece = Resync(currentPiece);
            return _lastPiece = _navigator.MovePrevious(piece);
        }

        /// <summary>
        /// The circular navigators keep their turns in their own state, so a position is sought by
        /// replaying a new navigator from the start location.
        /// </summary>
        public CollectorPiece MoveToPosition(PlotPosition position)
        {
            return Start(CollectorCount, CollectionOrder, StartPosition, position, position);
        }

        /// <summary>
        /// seekDirection has no effect. The navigator always walks forward from its start location.
        /// </summary>
        public CollectorPiece MoveToPosition(PlotPosition position, NavigationSequenceDirection seekDirection)
        {
            return MoveToPosition(position);
        }

        /// <summary>
        /// A piece other than the last one handed out (the real collectors after a look-ahead list,
        /// or after a move that failed) is first replayed from the start, so the turns state fits it.
        /// The replay makes a new navigator, so callers take _navigator only after this.
        /// </summary>
        private CollectorPiece Resync(CollectorPiece piece)
        {
            return piece == _lastPiece ? piece : MoveToPosition(piece.CurrentCollector);
        }

        /// <summary>
        /// Set MapSize and both starting directions before calling Start. Only Up or Down primaries
        /// are accepted. Anything other than Right as the secondary selects the Left navigator.
        /// </summary>
        public CollectorPiece Start(int collectors, Navigator.Order collectionOrder, PlotPosition start, PlotPosition current, PlotPosition currrentPrimaryCollector)
        {
            switch (StartingPrimaryDirection)
            {
                case Direction.Up:
                    _navigator = StartingSecondaryDirection.Equals(Direction.Right) 
                        ? new UpRightCircular(StartingPrimaryDirection, StartingSecondaryDirection, MapSize, collectors) as ICircularNavigator
                        : new UpLeftCircular(StartingPrimaryDirection, StartingSecondaryDirection, MapSize, collectors);
                    break;
                    case Direction.Down:
                    _navigator = StartingSecondaryDirection.Equals(Direction.Right)
                        ? new DownRightCircular(StartingPrimaryDirection, StartingSecondaryDirection, MapSize, collectors) as ICircularNavigator
                        : new DownLeftCircular(StartingPrimaryDirection, StartingSecondaryDirection, MapSize, collectors);
                    break;
                case Direction.Left:
                    throw new NotSupportedException("Direction left circular navigation is not supported.");

                    case Direction.Right:
                    throw new NotSupportedException("Direction right circular navigation is not supported.");

                default:
                    throw new ArgumentOutOfRangeException();
            }

            CollectionOrder = collectionOrder;
            StartPosition = start;            
            CollectorCount = collectors;

            // start and currrentPrimaryCollector do not affect positioning. The piece comes from
            // replaying the navigator up to current.
            return _lastPiece = _navigator.MoveToPosition(current);
        }


        public MapSize MapSize { get; set; }

        public Direction CurrentPrimaryDirection
        {
            get
            {
                return _navigator.CurrentPrimary; 
            }
            // Assigned values are ignored. The value always comes from the navigator.
            set { }
        }

        public Direction CurrentSecondaryDirection
        {
            get
            {
                return _navigator.CurrentSecondary; 
            }
            set { }
        }

        public Direction StartingPrimaryDirection { get; set; }

        public Direction StartingSecondaryDirection { get; set; }

        public Navigator.Order CollectionOrder { get; set; }

        public PlotPosition StartPosition { get; set; }

        public int CollectorCount { get; set; }
    }
}
