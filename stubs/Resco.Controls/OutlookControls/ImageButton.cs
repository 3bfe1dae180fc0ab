// Stands in for Resco's OutlookControls ImageButton (Windows CE): a button drawn from images, a text and gradients,
// with the members Field Layout and FRS Mobile set. Click is the ordinary Control.Click.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Resco.Controls.OutlookControls
{
    /// <summary>
    /// A button showing an image and a text on a gradient face; it shows its pressed images, colours and
    /// gradient while held down or while <see cref="Checked"/>.
    /// </summary>
    public class ImageButton : Control, ISupportInitialize
    {
        private bool _pressed;
        private bool _checked;
        private Image _imageDefault;
        private Image _imagePressed;
        private Image _imageVgaDefault;
        private Image _imageVgaPressed;
        private ImageList _imageList;
        private int _imageIndexDefault = -1;
        private int _imageIndexPressed = -1;
        private GradientColor _gradientColors;
        private GradientColor _gradientColorsPressed;
        private bool _borderEnabled;
        private Color _borderColor = Color.Gray;
        private Color _pressedBorderColor = Color.Empty;
        private Color _pressedBackColor = Color.Empty;
        private Color _foreColorPressed = Color.Empty;
        private Point _textLocation = new Point(-1, -1);
        private Alignment _textAlignment = Alignment.BottomCenter;
        private Alignment _imageAlignment = Alignment.MiddleCenter;
        private bool _autoTransparent;

        /// <summary>
        /// The look of the button; only the normal look exists here.
        /// </summary>
        public enum ButtonType
        {
            NormalButton
        }

        public ImageButton()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                     | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        public ButtonType ButtonStyle { get; set; }

        /// <summary>
        /// The text shown on the button (the control's Text).
        /// </summary>
        public string TextDefault
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// Shows the button pressed while true.
        /// </summary>
        public bool Checked
        {
            get { return _checked; }
            set { _checked = value; Invalidate(); }
        }

        public Image ImageDefault
        {
            get { return _imageDefault; }
            set { _imageDefault = value; Invalidate(); }
        }

        public Image ImagePressed
        {
            get { return _imagePressed; }
            set { _imagePressed = value; Invalidate(); }
        }

        public Image ImageVgaDefault
        {
            get { return _imageVgaDefault; }
            set { _imageVgaDefault = value; Invalidate(); }
        }

        public Image ImageVgaPressed
        {
            get { return _imageVgaPressed; }
            set { _imageVgaPressed = value; Invalidate(); }
        }

        /// <summary>
        /// Images picked by <see cref="ImageIndexDefault"/> and <see cref="ImageIndexPressed"/>, used when no
        /// image is set directly.
        /// </summary>
        public ImageList ImageList
        {
            get { return _imageList; }
            set { _imageList = value; Invalidate(); }
        }

        public int ImageIndexDefault
        {
            get { return _imageIndexDefault; }
            set { _imageIndexDefault = value; Invalidate(); }
        }

        public int ImageIndexPressed
        {
            get { return _imageIndexPressed; }
            set { _imageIndexPressed = value; Invalidate(); }
        }

        public GradientColor GradientColors
        {
            get { return _gradientColors; }
            set { _gradientColors = value; Invalidate(); }
        }

        public GradientColor GradientColorsPressed
        {
            get { return _gradientColorsPressed; }
            set { _gradientColorsPressed = value; Invalidate(); }
        }

        public bool BorderEnabled
        {
            get { return _borderEnabled; }
            set { _borderEnabled = value; Invalidate(); }
        }

        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; Invalidate(); }
        }

        public Color PressedBorderColor
        {
            get { return _pressedBorderColor; }
            set { _pressedBorderColor = value; Invalidate(); }
        }

        public Color PressedBackColor
        {
            get { return _pressedBackColor; }
            set { _pressedBackColor = value; Invalidate(); }
        }

        public Color ForeColorPressed
        {
            get { return _foreColorPressed; }
            set { _foreColorPressed = value; Invalidate(); }
        }

        /// <summary>
        /// Top-left corner of the text; (-1, -1) places it by <see cref="TextAlignment"/>.
        /// </summary>
        public Point TextLocation
        {
            get { return _textLocation; }
            set { _textLocation = value; Invalidate(); }
        }

        public Alignment TextAlignment
        {
            get { return _textAlignment; }
            set { _textAlignment = value; Invalidate(); }
        }

        public Alignment ImageAlignment
        {
            get { return _imageAlignment; }
            set { _imageAlignment = value; Invalidate(); }
        }

        /// <summary>
        /// Leaves out the colour of the image's top-left pixel.
        /// </summary>
        public bool AutoTransparent
        {
            get { return _autoTransparent; }
            set { _autoTransparent = value; Invalidate(); }
        }

        /// <summary>
        /// Largest size an image is stretched to; (-1, -1) sets no limit (images are drawn at their size,
        /// shrunk to fit the button).
        /// </summary>
        public Size MaxStretchImageSize { get; set; }

        /// <summary>
        /// Inset of the gradient face from the button's edge (negative values shrink it).
        /// </summary>
        public Size VistaButtonInflate { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                _pressed = true;
                Invalidate();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left && _pressed != ClientRectangle.Contains(e.Location))
            {
                _pressed = !_pressed;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _pressed = false;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            bool down = _pressed || _checked;
            Rectangle face = Rectangle.Inflate(ClientRectangle, Math.Min(0, VistaButtonInflate.Width), Math.Min(0, VistaButtonInflate.Height));
            GradientColor gradient = down && _gradientColorsPressed != null ? _gradientColorsPressed : _gradientColors;
            if (gradient != null)
            {
                gradient.Fill(g, face);
            }
            if (down && _pressedBackColor.A > 0)
            {
                using (SolidBrush brush = new SolidBrush(_pressedBackColor))
                {
                    g.FillRectangle(brush, face);
                }
            }
            Image image = CurrentImage(down, g.DpiX >= 192f);
            if (image != null)
            {
                Size size = image.Size;
                if (size.Width > face.Width || size.Height > face.Height)
                {
                    float scale = Math.Min((float)face.Width / size.Width, (float)face.Height / size.Height);
                    size = new Size((int)(size.Width * scale), (int)(size.Height * scale));
                }
                Rectangle target = Painter.Place(Rectangle.Inflate(face, -2, -2), size, (int)_imageAlignment % 3, (int)_imageAlignment / 3);
                Painter.DrawImage(g, image, target, _autoTransparent);
            }
            Color textColor = down && !_foreColorPressed.IsEmpty ? _foreColorPressed : ForeColor;
            if (_textLocation.X >= 0 && _textLocation.Y >= 0)
            {
                Rectangle area = new Rectangle(_textLocation, new Size(Width - _textLocation.X, Height - _textLocation.Y));
                Painter.DrawText(g, Text, Font, textColor, area, 0, 0);
            }
            else
            {
                Painter.DrawText(g, Text, Font, textColor, Rectangle.Inflate(face, -3, -3), (int)_textAlignment % 3, (int)_textAlignment / 3);
            }
            if (_borderEnabled)
            {
                Color border = down && !_pressedBorderColor.IsEmpty ? _pressedBorderColor : _borderColor;
                using (Pen pen = new Pen(border))
                {
                    g.DrawRectangle(pen, face.X, face.Y, face.Width - 1, face.Height - 1);
                }
            }
            base.OnPaint(e);
        }

        private Image CurrentImage(bool down, bool vga)
        {
            Image normal = vga && _imageVgaDefault != null ? _imageVgaDefault : _imageDefault;
            Image pressed = vga && _imageVgaPressed != null ? _imageVgaPressed : _imagePressed;
            if (_imageList != null)
            {
                if (normal == null && _imageIndexDefault >= 0 && _imageIndexDefault < _imageList.Images.Count)
                {
                    normal = _imageList.Images[_imageIndexDefault];
                }
                if (pressed == null && _imageIndexPressed >= 0 && _imageIndexPressed < _imageList.Images.Count)
                {
                    pressed = _imageList.Images[_imageIndexPressed];
                }
            }
            return down && pressed != null ? pressed : normal;
        }
    }
}
