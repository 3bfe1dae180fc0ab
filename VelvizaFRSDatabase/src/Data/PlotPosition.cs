namespace Velviza.Frs.Database.Data
{
    /// <summary>
    /// A plot's place in a map as (range, row); equal positions are equal values.
    /// </summary>
    public class PlotPosition
    {
        /// <summary>
        /// The position that stands for none.
        /// </summary>
        public static readonly PlotPosition Empty = new PlotPosition(0, 0);

        public PlotPosition(int range, int row)
        {
            Range = range;
            Row = row;
        }

        public int Range { get; private set; }

        public int Row { get; private set; }

        public static bool IsNullOrEmpty(PlotPosition position)
        {
            return ReferenceEquals(position, null) || position.Equals(Empty);
        }

        public static bool operator ==(PlotPosition left, PlotPosition right)
        {
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(PlotPosition left, PlotPosition right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            var other = obj as PlotPosition;
            return !ReferenceEquals(other, null) && other.Range == Range && other.Row == Row;
        }

        public override int GetHashCode()
        {
            return (Range * 397) ^ Row;
        }

        public override string ToString()
        {
            return Range + "," + Row;
        }
    }

    /// <summary>
    /// A map's size as ranges deep by rows wide.
    /// </summary>
    public class MapSize
    {
        public MapSize(int rangesDeep, int rowsWide)
        {
            RangesDeep = rangesDeep;
            RowsWide = rowsWide;
        }

        public int RangesDeep { get; private set; }

        public int RowsWide { get; private set; }
    }

    /// <summary>
    /// Navigation direction. North is Up and West is Left; Asc, Desc, Horizontal and Still are
    /// states of the circular navigators.
    /// </summary>
    public enum Direction
    {
        Up,
        Down,
        Left,
        Right,
        Asc,
        Desc,
        Horizontal,
        Still,
        North = Up,
        West = Left
    }

    /// <summary>
    /// Navigation pattern; SerpentineByRow is Serpentine.
    /// </summary>
    public enum NavigationPattern
    {
        Unknown,
        Serpentine,
        Sequential,
        Circular,
        Random,
        FourRowScan,
        SubMap,
        SerpentineByRow = Serpentine
    }
}
