// Stand-in for Microsoft.WindowsCE.Forms.Notification (.NET Compact Framework): the shell's notification
// bubble. Here a small popup window at the top of the screen shows the caption and the text.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
    /// <summary>
    /// A notification bubble with a caption and a text.
    /// </summary>
    public class Notification : Component
    {
        private readonly Bubble _bubble = new Bubble();
        private readonly Timer _timer = new Timer();
        private bool _visible;
        private int _initialDuration;

        public Notification()
        {
            _timer.Tick += delegate
                               {
                                   // As on the device the bubble goes after InitialDuration; the
                                   // notification stays Visible until it is set false.
                                   _timer.Stop();
                                   _bubble.Hide();
                               };
        }

        /// <summary>
        /// Gets or sets the caption shown at the top of the bubble.
        /// </summary>
        public string Caption
        {
            get { return _bubble.Caption; }
            set { _bubble.Caption = value ?? string.Empty; Repaint(); }
        }

        /// <summary>
        /// Gets or sets the text shown in the bubble.
        /// </summary>
        public string Text
        {
            get { return _bubble.Text; }
            set { _bubble.Text = value; Repaint(); }
        }

        /// <summary>
        /// Gets or sets how many seconds the bubble shows once made visible (0: until Visible is false).
        /// </summary>
        public int InitialDuration
        {
            get { return _initialDuration; }
            set
            {
                _initialDuration = value;
                if (_visible)
                {
                    StartTimer();
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the notification is shown.
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                _timer.Stop();
                if (value)
                {
                    Rectangle area = Screen.PrimaryScreen.WorkingArea;
                    _bubble.Location = new Point(area.Left + (area.Width - _bubble.Width) / 2, area.Top);
                    _bubble.Show();
                    Repaint();
                    StartTimer();
                }
                else
                {
                    _bubble.Hide();
                }
            }
        }

        private void StartTimer()
        {
            _timer.Stop();
            if (_initialDuration > 0)
            {
                _timer.Interval = _initialDuration * 1000;
                _timer.Start();
            }
        }

        /// <summary>
        /// Paints the bubble now: callers show it and then work on without returning to the message loop.
        /// </summary>
        private void Repaint()
        {
            if (_bubble.Visible)
            {
                _bubble.Refresh();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _timer.Dispose();
                _bubble.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A top-level popup window that does not take the focus from the program's screens.
        /// </summary>
        private sealed class Bubble : Control
        {
            public string Caption = string.Empty;

            public Bubble()
            {
                Visible = false;
                SetTopLevel(true);
                BackColor = SystemColors.Info;
                ForeColor = SystemColors.InfoText;
                Size = new Size(240, 80);
            }

            protected override CreateParams CreateParams
            {
                get
                {
                    const int popup = unchecked((int) 0x80000000), border = 0x00800000;
                    const int topmost = 0x8, toolWindow = 0x80, noActivate = 0x08000000;
                    CreateParams createParams = base.CreateParams;
                    createParams.Style = popup | border;
                    createParams.ExStyle |= topmost | toolWindow | noActivate;
                    return createParams;
                }
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                using (Font bold = new Font(Font, FontStyle.Bold))
                using (Brush brush = new SolidBrush(ForeColor))
                {
                    int captionHeight = bold.Height + 4;
                    e.Graphics.DrawString(Caption, bold, brush, 4, 2);
                    e.Graphics.DrawString(Text, Font, brush,
                                          new RectangleF(4, captionHeight, Width - 8, Height - captionHeight));
                }
            }
        }
    }
}
