/*
 * Carries the zoom before and after a change, with flags for its direction and for leaving or
 * reaching the extent.
 */
using System;

namespace Velviza.Frs.FieldLayout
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
