/*
 * Carries one GpsCoordinate with an event; only the constructor can set its property.
 */
using System;
using Velviza.Gps;

namespace Velviza.Gps
{
    public sealed class GpsCoordinateEventArgs : EventArgs
    {
        #region Public Methods

        public GpsCoordinate GpsCoordinate { get; private set; }

        public GpsCoordinateEventArgs(GpsCoordinate coordinate)
        {
            GpsCoordinate = coordinate;
        }

        #endregion
    }
}
