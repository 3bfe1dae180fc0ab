/*
 * Carries the zoom value before and after a change, with settable flags for zooming in or out and
 * from or to the extent.
 */
using System;

namespace Velviza.FRS.Base.Spatial
{
    public class ZoomChangedEventArgs : EventArgs
    {
        public double PreviousZoom { get; set; }

        public double CurrentZoom { get; set; }

        public bool ZoomingIn { get; set; }

        public bool ZoomingOut { get; set; }

        public bool FromExtent { get; set; }

        public bool ToExtent { get; set; }
    }
}
