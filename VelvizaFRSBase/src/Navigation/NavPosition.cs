/*
 * Pairs a plot position with a sub-plot position and compares pairs by value, so two instances
 * holding equal plot and sub-plot are equal and hash alike.
 */
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;

namespace Velviza.FRS.Base.Navigation
{
	public class NavPosition
	{
		public NavPosition(PlotPosition plotPosition, PlotPosition subPlotPosition)
		{
			Plot = plotPosition;
			SubPlot = subPlotPosition;
		}

		public PlotPosition Plot { get; private set; }
		public PlotPosition SubPlot { get; private set; }

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// Requires the exact type, so an instance of a derived type never equals a
			// NavPosition.
			if (obj.GetType() != typeof(NavPosition))
				return false;

			return Equals((NavPosition)obj);
		}

		public bool Equals(NavPosition other)
		{
			if (ReferenceEquals(null, other))
				return false;
			if (ReferenceEquals(this, other))
				return true;

			// Static object.Equals treats two null parts as equal and otherwise uses
			// PlotPosition's own Equals.
			return Equals(other.Plot, Plot) && Equals(other.SubPlot, SubPlot);
		}

		public override int GetHashCode()
		{
			// A null part hashes as 0, and multiplying the plot hash by 397 before the XOR makes
			// the result depend on which value is the plot.
			return ((Plot != null) ? Plot.GetHashCode() : 0) * 397 ^ ((SubPlot != null) ? SubPlot.GetHashCode() : 0);
		}

		public static bool operator ==(NavPosition left, NavPosition right)
		{
			return Equals(left, right);
		}

		public static bool operator !=(NavPosition left, NavPosition right)
		{
			return !Equals(left, right);
		}
	}
}
