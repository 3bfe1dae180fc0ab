using System;

namespace Velviza.Frs.FieldLayout
{
    /// <summary>Specifies the distance between the focused feature and a map's base point.</summary>
    public class BaseDistanceChangedEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the BaseDistanceChangedEventArgs class.</summary>
        /// <param name="basePointDistance">The focused feature's distance from the map's base point.</param>
        public BaseDistanceChangedEventArgs(double basePointDistance)
        {
            // Stored exactly as passed. No unit or range check is made here, so a negative or NaN
            // distance reaches handlers unchanged.
            BasePointDistance = basePointDistance;
        }

        /// <summary>Gets the focused feature's distance from the map's base point.</summary>
        public double BasePointDistance { get; private set; }
    }
}
