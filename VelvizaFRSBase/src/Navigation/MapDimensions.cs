/*
 * Holds the start and end plot positions of a map area; the one-argument constructor puts the
 * start at plot (1, 1).
 */
using Velviza.Frs.Database.Data;

namespace Velviza.FRS.Base.Navigation
{
    public class MapDimensions
    {
        public PlotPosition StartPosition { get; set; }

        public PlotPosition EndPosition { get; set; }


        public MapDimensions(PlotPosition startPosition, PlotPosition endPosition)
        {
            StartPosition = startPosition;
            EndPosition = endPosition;
        }


        public MapDimensions(PlotPosition endPosition)
        {
            EndPosition = endPosition;
            StartPosition = new PlotPosition(1, 1);
        }
    }
}
