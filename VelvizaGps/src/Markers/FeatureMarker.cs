/*
 * Builds and draws a map marker made of an icon from the assembly's embedded resources and a text
 * label rendered to its own bitmap. Both are composed into one buffer bitmap, which is drawn to a
 * Graphics with the icon's top-left pixel colour keyed out as transparent. The constructor renders
 * the label, and the buffer is filled lazily on first draw, when Redraw is set, or through
 * DrawToBuffer, all under one lock. ScreenCoordinate and FillBuffer both recompute
 * BoundingRectangle, which places the buffer around the screen point and is also used for tap
 * tests and for finding the centre.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using System.Windows.Forms;

namespace Velviza.Gps.Markers
{
    public class FeatureMarker : IDisposable
    {
        #region Readonly Fields
        //lock aquired before touching the buffer
        private readonly object _bufferPadlock;
        //the text to be display to the screen
        private readonly string _label;

        //Should text be drawn to the left or right of the image
        private readonly LabelPosition _labelPosition;

        //the image to display to the screen
        private readonly Bitmap _markerImage;
        #endregion

        #region Backing Fields
        //the bitmap that has the label and the _markerImage written to it
        private Bitmap _buffer;

        /// <summary>
        /// Label text rendered at its measured size by DrawLabel; its width sets both the buffer
        /// width and, for a left label, the horizontal offset of BoundingRectangle.
        /// </summary>
        private Bitmap _labelImage;
        /// <summary>
        /// Positions of the label and icon inside the buffer, set by FillBuffer.
        /// </summary>
        private Rectangle _labelRectangle;
        private Rectangle _markerRectangle;
        private Point _screenCoordinate;
        #endregion

        public FeatureMarker(string label, LabelPosition labelPosition)
        {
            _bufferPadlock = new object();

            _label = label;
            _labelPosition = labelPosition;
            var resources = new ResourceManager("Velviza.Gps.Markers.Markers", System.Reflection.Assembly.GetExecutingAssembly());
            _markerImage = (Bitmap)resources.GetObject("FeatureMarker");

            // Must run here, because FillBuffer and SetBoundingRectangle read the size of
            // _labelImage.
            DrawLabel();
        }

        public GpsCoordinate GpsCoordinate { get; set; }

        /// <summary>
        /// Gets the value of _label.
        /// _label is readonly
        /// </summary>
        public string Label
        {
            get { return _label; }
        }

        public bool DrawBorder { get; set; }

        public bool DrawOverlay { get; set; }

        public Color OverlayColor { get; set; }

        public Point ScreenCoordinate
        {
            get { return _screenCoordinate; }
            set
            {
                _screenCoordinate = value;

                // Before the first fill _buffer is null, so a move only stores the point, and
                // FillBuffer computes the rectangle later.
                if (_buffer != null && _labelImage != null && _markerImage != null)
                    SetBoundingRectangle();
            }
        }

        public Rectangle BoundingRectangle { get; private set; }
        
        public bool Recalculate { get; set; }
        
        public bool Redraw { get; set; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Creates and image of the text to be displayed next to the map icon.
        /// </summary>
        private void DrawLabel()
        {
            using (var font = new Font(FontFamily.GenericSansSerif, 7.0F, FontStyle.Regular))
            {
                //get the size of the string being drawn
                _labelImage = new Bitmap(1, 1);
                // The 1x1 bitmap exists only to get a Graphics for MeasureString; it is then
                // replaced by one of the measured size truncated to whole pixels, so 40.7 x 11.3
                // gives 40 x 11.
                SizeF size;
                using (Graphics g = Graphics.FromImage(_labelImage))
                    size = g.MeasureString(_label, font);

                _labelImage.Dispose();
                _labelImage = new Bitmap((int)size.Width, (int)size.Height);
                using (Graphics g = Graphics.FromImage(_labelImage))
                {
                    // The fuchsia background is what shows around the text inside the buffer.
                    g.Clear(Color.Fuchsia);
                    using (var brush = new SolidBrush(Color.Black))
                    {
                        g.DrawString(_label, font, brush, 0, 0);
                    }
                }
            }
        }

        public void DrawToScreen(Graphics graphics)
        {
            lock (_bufferPadlock)
            {
                // Redraw is not cleared here, so the buffer is rebuilt on every call while it
                // stays true.
                if (_buffer == null || Redraw)
                    FillBuffer();

                if (_buffer != null)
                {
                    // Low and high keys are the same colour, so only pixels exactly matching the
                    // icon's top-left pixel become transparent.
                    var transparentingAttributes = new ImageAttributes();
                    transparentingAttributes.SetColorKey(_markerImage.GetPixel(0, 0),
                        _markerImage.GetPixel(0, 0));
                    graphics.DrawImage(_buffer,
                        BoundingRectangle, 0, 0, _buffer.Width,
                        _buffer.Height, GraphicsUnit.Pixel, transparentingAttributes);

                    // The overlay is drawn only when DrawBorder is also set, and it is drawn
                    // before the outline so the outline stays on top.
                    if (DrawBorder)
                    {
                        //if an overlay is to be drawn over the marker
                        if (DrawOverlay)
                        {

                            using (var fullScreenImage = new Bitmap(BoundingRectangle.Width, BoundingRectangle.Height))
                            {
                                using (var g = Graphics.FromImage(fullScreenImage))
                                    g.Clear(OverlayColor);

                                AlphaBlender.DrawOverlayImageWithAlpha(graphics, fullScreenImage,
                                    new Point(BoundingRectangle.X, BoundingRectangle.Y),
                                    new Point(0, 0),
                                    new Size(BoundingRectangle.Width, BoundingRectangle.Height),
                                    new Size(fullScreenImage.Width, fullScreenImage.Height), 40);
                            }
                        }

                        // DrawRectangle covers width + 1 pixels, so subtracting one keeps the
                        // outline inside the buffer's area.
                        using (var pen = new Pen(Color.Black, 1))
                            graphics.DrawRectangle(pen, BoundingRectangle.X, BoundingRectangle.Y, _buffer.Width - 1,
                                _buffer.Height - 1);
                    }
                }
            }
        }

        public void DrawToBuffer()
        {
            lock (_bufferPadlock)
                FillBuffer();
        }

        /// <summary>
        /// Recalculates the bounding rectangle.
        /// Called when the screen coordinate changes or the buffer is refilled.
        /// </summary>
        private void SetBoundingRectangle()
        {
            // A left label puts the icon after the label, so with a 40 px label and a screen X of
            // 100 the rectangle starts at 55 and the icon at 97. A right label starts the
            // rectangle at 94, with the icon at 96. In both cases the buffer's bottom edge lies 2
            // px below the point.
            if (_labelPosition == LabelPosition.Left)
                BoundingRectangle = new Rectangle(
                    ScreenCoordinate.X - _labelImage.Width - 5,
                    ScreenCoordinate.Y - _buffer.Height + 2,
                    _buffer.Width, _buffer.Height);
            else
                BoundingRectangle = new Rectangle(
                    ScreenCoordinate.X - 6,
                    ScreenCoordinate.Y - _buffer.Height + 2,
                    _buffer.Width, _buffer.Height);
        }

        /// <summary>
        /// BoundingRectangle keeps its default empty value at the origin until the buffer is first
        /// filled.
        /// </summary>
        public bool IsTapOn(Point tapPoint)
        {
            return Drawer.VertexInClipRectangle(tapPoint, BoundingRectangle);
        }

        /// <summary>
        /// Writes the label and the marker to the private buffer.
        /// </summary>
        private void FillBuffer()
        {
            // The old buffer is released before a new one is made, since the label or icon layout
            // may give a different size.
            if (_buffer != null)
            {
                _buffer.Dispose();
                _buffer = null;
            }

            //create the buffer
            _buffer = new Bitmap(
                _markerImage.Width + _labelImage.Width + 4,
                (_markerImage.Height >= _labelImage.Height ? _markerImage.Height + 4 : _labelImage.Height + 4));

            // The buffer is as wide as icon plus label and as tall as the taller of the two, with
            // 2 px margins, so a 16x16 icon and a 40x11 label give 60x20. Both images are
            // bottom-aligned 2 px above the lower edge.
            if (_labelPosition == LabelPosition.Left)
            {
                _labelRectangle = new Rectangle(
                    2,
                    _buffer.Height - _labelImage.Height - 2,
                    _labelImage.Width, _labelImage.Height);

                _markerRectangle = new Rectangle(
                    _labelImage.Width + 2,
                    _buffer.Height - _markerImage.Height - 2,
                    _markerImage.Width, _markerImage.Height);
            }
            else
            {
                _labelRectangle = new Rectangle(
                _markerImage.Width + 2,
                _buffer.Height - _labelImage.Height - 2,
                _labelImage.Width, _labelImage.Height);

                _markerRectangle = new Rectangle(
                    2,
                    _buffer.Height - _markerImage.Height - 2,
                    _markerImage.Width, _markerImage.Height);
            }

            // Needed here because the buffer's size feeds the rectangle.
            SetBoundingRectangle();

            using (Graphics g = Graphics.FromImage(_buffer))
            {
                g.Clear(Color.Fuchsia);

                g.DrawImage(_labelImage, _labelRectangle.X, _labelRectangle.Y);

                g.DrawImage(_markerImage, _markerRectangle.X, _markerRectangle.Y);
            }
        }
        
        private void Dispose(bool dispose)
        {
            if (dispose)
            {
                if (_buffer != null)
                {
                    _buffer.Dispose();
                    _buffer = null;
                }

                if (_labelImage != null)
                {
                    _labelImage.Dispose();
                    _labelImage = null;
                }

                if (_markerImage != null)
                    _markerImage.Dispose();
            }
        }

        /// <summary>
        /// Width / 2 is integer division, so the added .5 is truncated away; X 55 and Width 60 give
        /// 85.
        /// </summary>
        public Point GetScreenCoordinateForCenter()
        {
            return new Point(
                (int)(BoundingRectangle.X + (BoundingRectangle.Width / 2) + .5),
                (int)(BoundingRectangle.Y + (BoundingRectangle.Height / 2) + .5));
        }
    }
}
