using System;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.Exceptions;

namespace Velviza.FRS.Base.Navigation
{
    public class PatternNavigatorFactory
    {
        public static IPatternNavigator CreatePatternNavigator(NavigationPattern pattern)
        {
            IPatternNavigator navigator = null;

            // Unknown falls back to serpentine, so maps without a stored pattern still navigate;
            // any value outside the enum throws.
            switch (pattern)
            {
                case NavigationPattern.Unknown:
                case NavigationPattern.Serpentine:
                // Random, FourRowScan and SubMap have no path of their own, so they walk the
                // serpentine; the Navigator keeps the pattern for the callers that act on it.
                case NavigationPattern.Random:
                case NavigationPattern.FourRowScan:
                case NavigationPattern.SubMap:
                    navigator = new SerpentinePatternNavigator();
                    break;
                case NavigationPattern.Sequential:
                    navigator = new SequentialPatternNavigator();
                    break;
                case NavigationPattern.Circular:
                    navigator = new CircularPatternNavigator();
                    break;
                default:
                    throw new ArgumentOutOfRangeException("pattern");
            }
            return navigator;
        }
    }
}
