// Stands in for Resco's OutlookControls ToolTip (Windows CE): a box with an optional title bar and a message,
// shown over a form, with the members Field Layout and FRS Mobile call.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Resco.Controls.OutlookControls
{
    /// <summary>
    /// A message box drawn over its parent: <see cref="Show(Point, string)"/> shows a text at a point,
    /// <see cref="Show()"/> shows it where it was placed; tapping it or <see cref="Control.Hide"/> hides it.
    /// Without a parent it shows over the active form.
    /// </summary>
    public class ToolTip : Control
    {
        private bool _showTitle;
        private string _titleText = string.Empty;
        private int _titleHeight = 16;
        private Color _titleBackColor = SystemColors.ActiveCaption;
        private BorderStyle _borderStyle = BorderStyle.FixedSingle;
        private HorizontalAlignment _textAlignment = HorizontalAlignment.Left;

        public ToolTip()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                     | ControlStyles.ResizeRedraw, true);
            // A tap that hides the box leaves the focus where it was (e.g. in the field being edited).
            SetStyle(ControlStyles.Selectable, false);
            BackColor = SystemColors.Info;
            ForeColor = SystemColors.InfoText;
            Visible = false;
        }

        public bool ShowTitle
        {
            get { return _showTitle; }
            set { _showTitle = value; Invalidate(); }
        }

        public string TitleText
        {
            get { return _titleText; }
            set { _titleText = value ?? string.Empty; Invalidate(); }
        }

        public int TitleHeight
        {
            get { return _titleHeight; }
            set { _titleHeight = value; Invalidate(); }
        }

        public Color TitleBackColor
        {
            get { return _titleBackColor; }
            set { _titleBackColor = value; Invalidate(); }
        }

        public BorderStyle BorderStyle
        {
            get { return _borderStyle; }
            set { _borderStyle = value; Invalidate(); }
        }

        public HorizontalAlignment TextAlignment
        {
            get { return _textAlignment; }
            set { _textAlignment = value; Invalidate(); }
        }

        /// <summary>
        /// Shows <paramref name="text"/> with the box's top-left corner at <paramref name="location"/> of the
        /// parent, sized to the text and no wider than the parent allows.
        /// </summary>
        public void Show(Point location, string text)
        {
            Control parent = AttachParent();
            Text = text;
            Location = location;
            int width = parent != null ? Math.Max(80, parent.ClientSize.Width - 2 * location.X) : 200;
            Size textSize = TextRenderer.MeasureText(text ?? string.Empty, Font, new Size(width - 8, 0), TextFormatFlags.WordBreak);
            Size = new Size(width, (_showTitle ? _titleHeight : 0) + textSize.Height + 10);
            Show();
        }

        /// <summary>
        /// Shows the box where it was placed, in front of the parent's other controls, and lets the pending window
        /// messages run so that it is painted at once (a caller may show it and then keep the UI thread busy).
        /// </summary>
        public new void Show()
        {
            AttachParent();
            Visible = true;
            BringToFront();
            Application.DoEvents();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Hide();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Draw(e.Graphics);
            base.OnPaint(e);
        }

        private void Draw(Graphics g)
        {
            g.Clear(BackColor);
            Rectangle body = ClientRectangle;
            if (_showTitle)
            {
                Rectangle title = new Rectangle(0, 0, Width, _titleHeight);
                using (SolidBrush brush = new SolidBrush(_titleBackColor))
                {
                    g.FillRectangle(brush, title);
                }
                using (Font bold = new Font(Font, FontStyle.Bold))
                {
                    Painter.DrawText(g, _titleText, bold, Color.White, Rectangle.Inflate(title, -4, 0), 0, 1);
                }
                body = new Rectangle(0, _titleHeight, Width, Height - _titleHeight);
            }
            int horizontal = _textAlignment == HorizontalAlignment.Left ? 0 : _textAlignment == HorizontalAlignment.Center ? 1 : 2;
            Painter.DrawText(g, Text, Font, ForeColor, Rectangle.Inflate(body, -4, -4), horizontal, 0);
            if (_borderStyle != BorderStyle.None)
            {
                ControlPaint.DrawBorder(g, ClientRectangle, Color.Black,
                                        _borderStyle == BorderStyle.Fixed3D ? ButtonBorderStyle.Outset : ButtonBorderStyle.Solid);
            }
        }

        private Control AttachParent()
        {
            if (Parent == null)
            {
                Parent = Form.ActiveForm ?? (Application.OpenForms.Count > 0 ? Application.OpenForms[Application.OpenForms.Count - 1] : null);
            }
            return Parent;
        }
    }
}
