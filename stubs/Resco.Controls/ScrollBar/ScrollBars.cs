// Stands in for Resco's ScrollBar VScrollBar and HScrollBar (Windows CE): drawn scroll bars with tracks, a thumb
// and arrow buttons, with the members Field Layout and FRS Mobile set and those the list and grid stand-ins drive.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Resco.Controls.ScrollBar
{
    /// <summary>
    /// A scroll bar: Value runs from Minimum to Maximum - LargeChange + 1, as in WinForms. The arrows move it by
    /// SmallChange, a tap on the track by LargeChange, and the thumb can be dragged. A user move that ends at
    /// either end raises <see cref="MinimumReached"/> or <see cref="MaximumReached"/>.
    /// </summary>
    public abstract class ScrollBarBase : Control
    {
        private int _minimum;
        private int _maximum = 100;
        private int _value;
        private int _smallChange = 1;
        private int _largeChange = 10;
        private ScrollBarThumb _thumb = new ScrollBarThumb();
        private ScrollBarTrack _lowTrack = new ScrollBarTrack();
        private ScrollBarTrack _highTrack = new ScrollBarTrack();
        private ScrollBarArrowButtonsLayout _arrowButtonsLayout = ScrollBarArrowButtonsLayout.OnOpposite;
        private int _dragOffset = -1;

        protected ScrollBarBase()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                     | ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
        }

        /// <summary>
        /// Raised whenever <see cref="Value"/> changes, by the user or by code.
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// Raised when a move by the user ends at the largest value (also when it is already there).
        /// </summary>
        public event EventHandler MaximumReached;

        /// <summary>
        /// Raised when a move by the user ends at <see cref="Minimum"/> (also when it is already there).
        /// </summary>
        public event EventHandler MinimumReached;

        public int Minimum
        {
            get { return _minimum; }
            set { _minimum = value; Value = _value; Invalidate(); }
        }

        public int Maximum
        {
            get { return _maximum; }
            set { _maximum = value; Value = _value; Invalidate(); }
        }

        public int SmallChange
        {
            get { return _smallChange; }
            set { _smallChange = value; }
        }

        public int LargeChange
        {
            get { return _largeChange; }
            set { _largeChange = Math.Max(1, value); Value = _value; Invalidate(); }
        }

        /// <summary>
        /// The position, kept between <see cref="Minimum"/> and the largest value.
        /// </summary>
        public int Value
        {
            get { return _value; }
            set
            {
                int clamped = Math.Max(_minimum, Math.Min(LargestValue, value));
                if (clamped == _value)
                {
                    return;
                }
                _value = clamped;
                Invalidate();
                EventHandler handler = ValueChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        public ScrollBarThumb Thumb
        {
            get { return _thumb; }
            set { _thumb = value ?? new ScrollBarThumb(); Invalidate(); }
        }

        /// <summary>
        /// The track before the thumb.
        /// </summary>
        public ScrollBarTrack LowTrack
        {
            get { return _lowTrack; }
            set { _lowTrack = value ?? new ScrollBarTrack(); Invalidate(); }
        }

        /// <summary>
        /// The track after the thumb.
        /// </summary>
        public ScrollBarTrack HighTrack
        {
            get { return _highTrack; }
            set { _highTrack = value ?? new ScrollBarTrack(); Invalidate(); }
        }

        public ScrollBarArrowButtonsLayout ArrowButtonsLayout
        {
            get { return _arrowButtonsLayout; }
            set { _arrowButtonsLayout = value; Invalidate(); }
        }

        /// <summary>
        /// The largest value the bar takes: Maximum - LargeChange + 1, not below Minimum.
        /// </summary>
        private int LargestValue
        {
            get { return Math.Max(_minimum, _maximum - _largeChange + 1); }
        }

        /// <summary>
        /// True for a bar that runs top to bottom.
        /// </summary>
        protected abstract bool IsVertical { get; }

        /// <summary>
        /// Moves the bar as the user does (the list and grid stand-ins call this for their own scrolling):
        /// sets the value and raises <see cref="MinimumReached"/> or <see cref="MaximumReached"/> at an end.
        /// </summary>
        internal void ScrollTo(int value)
        {
            Value = value;
            if (value >= LargestValue)
            {
                OnEndReached(MaximumReached);
            }
            else if (value <= _minimum)
            {
                OnEndReached(MinimumReached);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            int at = IsVertical ? e.Y : e.X;
            Rectangle lowArrow, highArrow, track, thumb;
            GetParts(out lowArrow, out highArrow, out track, out thumb);
            if (lowArrow.Contains(e.Location))
            {
                ScrollTo(_value - _smallChange);
            }
            else if (highArrow.Contains(e.Location))
            {
                ScrollTo(_value + _smallChange);
            }
            else if (thumb.Contains(e.Location))
            {
                _dragOffset = at - (IsVertical ? thumb.Y : thumb.X);
            }
            else if (track.Contains(e.Location))
            {
                bool before = IsVertical ? e.Y < thumb.Y : e.X < thumb.X;
                ScrollTo(_value + (before ? -_largeChange : _largeChange));
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_dragOffset < 0 || e.Button != MouseButtons.Left)
            {
                return;
            }
            Rectangle lowArrow, highArrow, track, thumb;
            GetParts(out lowArrow, out highArrow, out track, out thumb);
            int room = IsVertical ? track.Height - thumb.Height : track.Width - thumb.Width;
            int moved = (IsVertical ? e.Y - track.Y : e.X - track.X) - _dragOffset;
            if (room > 0)
            {
                Value = _minimum + (int)Math.Round((double)moved * (LargestValue - _minimum) / room);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_dragOffset >= 0)
            {
                _dragOffset = -1;
                ScrollTo(_value);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            Rectangle lowArrow, highArrow, track, thumb;
            GetParts(out lowArrow, out highArrow, out track, out thumb);
            Rectangle low = IsVertical
                ? new Rectangle(track.X, track.Y, track.Width, thumb.Y - track.Y)
                : new Rectangle(track.X, track.Y, thumb.X - track.X, track.Height);
            Rectangle high = IsVertical
                ? new Rectangle(track.X, thumb.Bottom, track.Width, track.Bottom - thumb.Bottom)
                : new Rectangle(thumb.Right, track.Y, track.Right - thumb.Right, track.Height);
            _lowTrack.Draw(g, low);
            _highTrack.Draw(g, high);
            _thumb.Draw(g, thumb);
            DrawArrow(g, lowArrow, true);
            DrawArrow(g, highArrow, false);
            base.OnPaint(e);
        }

        /// <summary>
        /// Splits the bar into its arrow buttons (empty when hidden), the track between them and the thumb.
        /// </summary>
        private void GetParts(out Rectangle lowArrow, out Rectangle highArrow, out Rectangle track, out Rectangle thumb)
        {
            int length = IsVertical ? Height : Width;
            int thickness = IsVertical ? Width : Height;
            int arrow = Math.Min(thickness, length / 4);
            int lowStart = -1;
            int highStart = -1;
            int trackStart = 0;
            int trackEnd = length;
            switch (_arrowButtonsLayout)
            {
                case ScrollBarArrowButtonsLayout.None:
                case ScrollBarArrowButtonsLayout.Hidden:
                    break;
                case ScrollBarArrowButtonsLayout.OnOneSide:
                    lowStart = length - 2 * arrow;
                    highStart = length - arrow;
                    trackEnd = lowStart;
                    break;
                case ScrollBarArrowButtonsLayout.TopLeft:
                    lowStart = 0;
                    highStart = arrow;
                    trackStart = 2 * arrow;
                    break;
                default:
                    lowStart = 0;
                    highStart = length - arrow;
                    trackStart = arrow;
                    trackEnd = highStart;
                    break;
            }
            int trackLength = Math.Max(0, trackEnd - trackStart);
            int span = _maximum - _minimum + 1;
            int thumbLength = span <= _largeChange || span <= 0 ? trackLength
                : Math.Max(Math.Min(thickness, trackLength), trackLength * _largeChange / span);
            int range = LargestValue - _minimum;
            int thumbStart = trackStart + (range > 0 ? (trackLength - thumbLength) * (_value - _minimum) / range : 0);
            lowArrow = lowStart < 0 ? Rectangle.Empty : Part(lowStart, arrow, thickness);
            highArrow = highStart < 0 ? Rectangle.Empty : Part(highStart, arrow, thickness);
            track = Part(trackStart, trackLength, thickness);
            thumb = Part(thumbStart, thumbLength, thickness);
        }

        private Rectangle Part(int start, int length, int thickness)
        {
            return IsVertical ? new Rectangle(0, start, thickness, length) : new Rectangle(start, 0, length, thickness);
        }

        private void DrawArrow(Graphics g, Rectangle r, bool towardsLow)
        {
            if (r.Width < 3 || r.Height < 3)
            {
                return;
            }
            ControlPaint.DrawBorder(g, r, ControlPaint.Dark(BackColor), ButtonBorderStyle.Solid);
            int cx = r.X + r.Width / 2;
            int cy = r.Y + r.Height / 2;
            int s = Math.Max(1, Math.Min(r.Width, r.Height) / 3);
            Point[] points;
            if (IsVertical)
            {
                points = towardsLow
                    ? new[] { new Point(cx - s, cy + s / 2), new Point(cx + s, cy + s / 2), new Point(cx, cy - s / 2 - 1) }
                    : new[] { new Point(cx - s, cy - s / 2), new Point(cx + s, cy - s / 2), new Point(cx, cy + s / 2 + 1) };
            }
            else
            {
                points = towardsLow
                    ? new[] { new Point(cx + s / 2, cy - s), new Point(cx + s / 2, cy + s), new Point(cx - s / 2 - 1, cy) }
                    : new[] { new Point(cx - s / 2, cy - s), new Point(cx - s / 2, cy + s), new Point(cx + s / 2 + 1, cy) };
            }
            using (SolidBrush brush = new SolidBrush(ForeColor))
            {
                g.FillPolygon(brush, points);
            }
        }

        private void OnEndReached(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// A scroll bar running top to bottom.
    /// </summary>
    public class VScrollBar : ScrollBarBase
    {
        public VScrollBar()
        {
            Size = new Size(13, 80);
        }

        /// <summary>
        /// Extra touch width beside the bar on the device; kept for the callers (a mouse needs none).
        /// </summary>
        public int ExtensionWidth { get; set; }

        protected override bool IsVertical
        {
            get { return true; }
        }
    }

    /// <summary>
    /// A scroll bar running left to right.
    /// </summary>
    public class HScrollBar : ScrollBarBase
    {
        public HScrollBar()
        {
            Size = new Size(80, 13);
        }

        /// <summary>
        /// Extra touch height beside the bar on the device; kept for the callers (a mouse needs none).
        /// </summary>
        public int ExtensionHeight { get; set; }

        protected override bool IsVertical
        {
            get { return false; }
        }
    }
}
