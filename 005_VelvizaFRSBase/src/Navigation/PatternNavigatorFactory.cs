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
