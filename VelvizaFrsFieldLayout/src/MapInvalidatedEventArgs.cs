using System;
using System.Drawing;

namespace Velviza.Frs.FieldLayout
{
    /// <summary>
    /// Represents the arguments when invalidating a map.
    /// </summary>
    public class MapInvalidatedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MapInvalidatedEventArgs"/> class.
        /// </summary>
        /// <param name="clip">The rectangle on the screen to update.</param>
        public MapInvalidatedEventArgs(Rectangle clip)
        {
            // Only this screen rectangle needs redrawing. The setter is private, so handlers
            // cannot change it.
            ClipRectangle = clip;
        }

        /// <summary>
        /// Gets the rectangle that represents the clip window.
        /// </summary>
        public Rectangle ClipRectangle { get; private set; }
    }
}
