/*
 * Event data carrying one clip Rectangle, set in the constructor and read-only afterwards.
 */
using System;
using System.Drawing;

namespace Velviza.FRS.Base.Spatial
{
    public class MapInvalidatedEventArgs : EventArgs
    {
        public MapInvalidatedEventArgs(Rectangle clip)
        {
            ClipRectangle = clip;
        }
        
        public Rectangle ClipRectangle { get; private set; }
    }
}
