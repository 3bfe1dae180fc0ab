using System;
using System.Collections.Generic;
using System.Linq;
using Velviza.Frs.Database.Data;

namespace Velviza.FRS.Base.Navigation
{
    /// <summary>
    /// A group of collector positions that move together, plus a cursor marking which collector is
    /// current.
    /// </summary>
    public class CollectorPiece
    {
        #region Contants
        private const int FirstCollectorIndex = 0;
        #endregion

        #region Fields
        public readonly List<PlotPosition> _collectors;
        private int _currentCollector;
        #endregion

        #region Constructors

        /// <summary>
        /// Create a new collector piece.
        /// </summary>
        /// <param name="positions">Positions that the collectors will be placed in.</param>
        /// <param name="isFlipped">Indicates if the collectors in this piece should step the positions in reverse order.</param>
        public CollectorPiece(IEnumerable<PlotPosition> positions, bool isFlipped)
        {
            // An empty piece is rejected, so the first and last collector always exist.
            if (positions.Count() <= 0)
            {
                throw new ArgumentOutOfRangeException("positions", "positions must have at least 1 item.");
            }

            _collectors = new List<PlotPosition>();
            _collectors.AddRange(positions);

            IsFlipped = isFlipped;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns the position of the current collector.
        /// </summary>
        public PlotPosition CurrentCollector
        {
            get 
            { 
                // The cursor may run past either end after MoveNext or MovePrevious; the getter
                // then returns null instead of throwing.
                if(_currentCollector < _collectors.Count && _currentCollector >= 0)
                {
                    return _collectors[_currentCollector]; 
                }
                else
                {
                    return null;
                }
            }
            set 
            {
                // The match uses the == operator on PlotPosition, so the meaning of equality comes
                // from that type; on no match the cursor is left unchanged.
                int foundIndex = _collectors.FindIndex(p => p == value);
                if (foundIndex >= 0)
                {
                    _currentCollector = foundIndex;
                }
            }
        }

        public PlotPosition CurrentPrimaryCollector 
        {
            get 
            { 
                if(_collectors != null)
                {
                    return _collectors[FirstCollectorIndex]; 
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Indicates if the collectors in this piece should step the positions in reverse order.
        /// </summary>
        public bool IsFlipped { get; private set; }

        public PlotPosition LastCollector 
        {
            get
            {
                if (_collectors != null)
                {
                    return _collectors.Last();
                }

                return null;
            }
        }

        /// <summary>
        /// Indicates how many collectors are in this piece.
        /// </summary>
        public int NumberOfCollecters
        {
            get { return _collectors.Count; }
        }

        /// <summary>
        /// Sound controller will look at this sound to determine what it should play.
        /// </summary>
        public NavSounds.Sound CurrentCollectorSound { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Reverses the order of positions in place and toggles IsFlipped; the cursor index is left
        /// as it is.
        /// </summary>
        public void FlipCollectors()
        {
            _collectors.Reverse();
            IsFlipped = !IsFlipped;
        }

        /// <summary>
        /// Go to the next collector/position.
        /// </summary>
        /// <returns>True if the was a next collector, Faslse if it reached the end.</returns>
        public bool MoveNext()
        {
            // The cursor stays past the end on false; call Reset before reading CurrentCollector
            // again.
            _currentCollector++;

            if (_currentCollector < _collectors.Count)
            {
                return true;
            }

            return false;
        }

        public bool MovePrevious()
        {
            _currentCollector--;

            if (_currentCollector >= 0)
            {
                return true;
            }

            return false;           
        }
        #endregion

        /// <summary>
        /// Despite the name, true if any collector in the piece, not only the primary one, is in
        /// the range.
        /// </summary>
        public bool PrimaryInRange(int range)
        {
            int foundIndex = _collectors.FindIndex(p => p.Range == range);

            if (foundIndex < 0)
            {
                return false;
            }

            return true;
        }

        public bool PrimaryInRow(int row)
        {
            int foundIndex = _collectors.FindIndex(p => p.Row == row);

            if (foundIndex < 0)
            {
                return false;
            }

            return true;
        }

        public void Reset()
        {
            _currentCollector = FirstCollectorIndex;
        }

        /// <summary>
        /// Mirrors the cursor index before reversing, so it keeps pointing at the same position:
        /// with 4 collectors, index 1 becomes 2.
        /// </summary>
        public void ReversePieceDirection()
        {
            _currentCollector = _collectors.Count - 1 - _currentCollector;
            FlipCollectors();
        }
    }
}
