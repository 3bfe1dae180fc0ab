/*
 * Draws a bitmap from the assembly's embedded resources at a screen point. Setting
 * ScreenCoordinate recomputes BoundingRectangle, which Draw uses as the destination, so set the
 * coordinate before drawing or the image gets an empty rectangle.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Resources;

namespace Velviza.Gps.Markers {
    public class CurrentLocationMarker {
        private readonly Bitmap _image;
        private Point _screenCoordinate;

        /// <summary>
        /// Loads the Current Location bitmap.
        /// </summary>
        public CurrentLocationMarker() {
            ResourceManager resourceManager = new ResourceManager("Velviza.Gps.Markers.Markers", Assembly.GetExecutingAssembly());
            _image = (Bitmap)resourceManager.GetObject("GpsMarker");
        }

        #region Properties
        public GpsCoordinate GpsCoordinate { get; set; }

        public Point ScreenCoordinate {
            get { return _screenCoordinate; }
            set {
                _screenCoordinate = value;
                // Keeps the rectangle in step with the point.
                SetBoundingRectangle();
            }
        }

        public Rectangle BoundingRectangle { get; private set; }
        #endregion

        public void Draw(Graphics graphics) {
            if ( _image != null ) {
                ImageAttributes immageAttributes = new ImageAttributes();
                // Fuchsia pixels are drawn as transparent.
                immageAttributes.SetColorKey(Color.Fuchsia, Color.Fuchsia);

                graphics.DrawImage(_image, BoundingRectangle, 0, 0, _image.Width, _image.Height, GraphicsUnit.Pixel, immageAttributes);
            }
        }

        private void SetBoundingRectangle() {
            // Puts the screen point at image pixel (8,17); point (100,50) gives top-left (92,33).
            BoundingRectangle = new Rectangle(ScreenCoordinate.X - 8, ScreenCoordinate.Y - 17, _image.Width, _image.Height);
        }
    }
}
