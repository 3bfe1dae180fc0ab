using System;
using System.Drawing;
using System.Windows.Forms;
using Keys=System.Windows.Forms.Keys;
using Resco.Controls.Keyboard;
using Velviza.FRS.Base;
using Velviza.FRS.Logger;

namespace Velviza.FRS.Mobile.Keyboard
{
    /// <summary>
    /// This is the class that controls the Soft Keyboard.
    /// </summary>
    public class SoftKeyboard
    {
        /// <summary>
        /// Base gaps in pixels around the caption label and the edited control; both are doubled in
        /// VGA mode.
        /// </summary>
        private const int TopPadding = 2;
        private const int LeftPadding = 1;

        /// <summary>
        /// The instance of the SIP Keyboard.  There can only
        /// be one of these at any time.
        /// </summary>
        private static SoftKeyboard _instance;

        private readonly CustomKeyboard _keyboard;

        /// <summary>
        /// Keeps track of the keyboard panel (the grey belt at the bottom).
        /// </summary>
        private Panel _keyboardPanel;

        /// <summary>
        /// Keep track of the current control that the soft keyboard
        /// is attached to.  This is so that we can change the layout
        /// of the control back when the keyboard is closed.
        /// </summary>
        private Control _currentControl;

        /// <summary>
        /// True only when the panel reports 192 DPI on both axes. It selects the VGA templates, a
        /// 40-pixel caption instead of 20, and doubled padding.
        /// </summary>
        private bool _isInVgaMode = false;

        private Label _label;

        /// <summary>
        /// Stores the previous location of a control before the keyboard is shown.
        /// This is so we can put the control back how it was.
        /// </summary>
        private Point _previousControlLocation;

        /// <summary>
        /// Stores the previous size of a control before the keyboard is shown.
        /// This is so we can put the control back how it was.
        /// </summary>
        private Size _previousSize;

        /// <summary>
        /// Stores where the keyboard put the current control, so a second show for it that finds
        /// it still there keeps the saved location.
        /// </summary>
        private Point _keyboardControlLocation;

        /// <summary>
        /// Stores the state of the shift.
        /// </summary>
        private bool _shiftDown;

        /// <summary>
        /// Prefix of every layout name, "dark" or "light". Layouts are found by this prefix plus a
        /// type, e.g. "dark" + "lowercase" gives "darklowercase".
        /// </summary>
        private string _mode = "dark";

        /// <summary>
        /// The constructor for the Keyboard.
        /// </summary>
        private SoftKeyboard()
        {
            _keyboard = new CustomKeyboard();
            // The template must be loaded before the layout lookup below, because GetLayoutIndex
            // searches the loaded layouts.
            SetKeyboardTemplate();
            _keyboard.KeyboardKeyUp += KeyboardKeyUp;
            KeyboardShowing = false;
            // The mode is set before the lookup so the keyboard starts on "darklowercase".
            _mode = "dark";
            _keyboard.ActiveLayoutIndex = GetLayoutIndex("lowercase");
        }

        public bool KeyboardShowing { get; set; }

        public Panel KeyboardPanel
        {
            get { return _keyboardPanel; }
        }

        /// <summary>
        /// Get the one instance of this object.
        /// </summary>
        public static SoftKeyboard Instance
        {
            get
            {
                // Created on first access. Dispose clears it, so the next access builds a new
                // keyboard.
                if (_instance == null)
                {
                    _instance = new SoftKeyboard();
                }
                return _instance;
            }
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the singleton reference is cleared here; the panel and keyboard are not
                // disposed.
                _instance = null;
            }
        }

        /// <summary>
        /// This method sets up the template in the SIP.
        /// </summary>
        private void SetKeyboardTemplate()
        {
            _keyboardPanel = new Panel {BackColor = Color.Gray, Visible = false, Dock = DockStyle.Bottom};
            _keyboardPanel.Resize += OnKeyboardPanelResize;
            Graphics g = _keyboardPanel.CreateGraphics();
            // Orientation and DPI are read once, here, so they decide which template is loaded.
            _isInVgaMode = g.DpiX == 192f && g.DpiY == 192f;
            if (FrsMobile.IsInPortraitMode)
            {
                SetPortraitMode(RescoTemplateOrientation.Portrait);
            }
            else
            {
                SetLandscapeMode(RescoTemplateOrientation.Landscape);
            }
            // Created after the template loads so its width matches the loaded keyboard.
            _label = new Label
                         {
                             Size = new Size(_keyboard.Width, _isInVgaMode ? 40 : 20),
                             Location = new Point(LeftPadding, TopPadding),
                             Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold),
                             ForeColor = Color.White
                         };
            // The keys take the bottom of the panel, below the caption and the edited control.
            _keyboard.Dock = DockStyle.Bottom;
            _keyboardPanel.Controls.Add(_keyboard);
            _keyboardPanel.Controls.Add(_label);
        }

        void OnKeyboardPanelResize(object sender, EventArgs e)
        {
            // When the panel moves or resizes, the edited control is re-placed above it. This is
            // skipped for a child of the panel, whose Location is relative to the panel.
            if (_currentControl != null && _currentControl.Parent != _keyboardPanel)
            {
                int topPadding = _isInVgaMode ? (TopPadding * 2) : TopPadding;
                int leftPadding = _isInVgaMode ? (LeftPadding * 2) : LeftPadding;
                // Example, non-VGA, 20-pixel label, panel at Y=200: the control goes to (1,
                // 200+2+20+2) = (1, 224).
                _currentControl.Location = new Point(leftPadding, _keyboardPanel.Location.Y + topPadding + _label.Height + topPadding);
                _keyboardControlLocation = _currentControl.Location;
            }
        }

        /// <summary>
        /// This method changes the SIP into portrait mode.
        /// </summary>
        private void SetPortraitMode(RescoTemplateOrientation orientation)
        {
            if (!_isInVgaMode)
            {
                RescoTemplateFetcher.LoadTemplate(_keyboard, FrsMobile.TemplatesDirectory, RescoTemplate.PortraitKeyboard, orientation);
            }
            else
            {
                RescoTemplateFetcher.LoadTemplate(_keyboard, FrsMobile.TemplatesDirectory, RescoTemplate.PortraitKeyboardVGA, orientation);
            }
        }

        /// <summary>
        /// This method changes the SIP into latscape mode.
        /// </summary>
        private void SetLandscapeMode(RescoTemplateOrientation orientation)
        {
            if (!_isInVgaMode)
            {
                RescoTemplateFetcher.LoadTemplate(_keyboard, FrsMobile.TemplatesDirectory, RescoTemplate.LandscapeKeyboard, orientation);
            }
            else
            {
                RescoTemplateFetcher.LoadTemplate(_keyboard, FrsMobile.TemplatesDirectory, RescoTemplate.LandscapeKeyboardVGA, orientation);
            }
        }

        /// <summary>
        /// This method handles a key being released
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KeyboardKeyUp(object sender, KeyPressedEventArgs e)
        {
            string keyText = e.Key.Text;
            // Backspace, Enter and the contrast key "cs" work on every layout. A key marked
            // handled here is not passed on by layout.
            if (keyText.Equals("Backspace"))
            {
                TabHelper.PressBackSpace();
                e.Handled = true;
            }
            if (keyText.Equals("Enter"))
            {
                TabHelper.PressEnterKey();
                e.Handled = true;
            }
            if (keyText.Equals("cs"))
            {
                ChangeContrast();
                e.Handled = true;
            }
            if (!e.Handled)
            {
                // The layout is found by a substring of its name. "case" matches both lowercase
                // and uppercase, and "misc" matches "miscItems".
                string name = _keyboard.KeyboardLayouts[_keyboard.ActiveLayoutIndex].Name;
                if (name.Contains("case"))
                {
                    HandleAlphaKeyboard(e);
                }
                else if (name.Contains("numeric"))
                {
                    HandleNumericKeyboard(e);
                }
                else if (name.Contains("misc"))
                {
                    HandleMiscKeyboard(e);
                }
            }
            // Redraws the layout that is active now, which may be the one just switched to.
            _keyboard.KeyboardLayouts[_keyboard.ActiveLayoutIndex].Invalidate();
        }

        /// <summary>
        /// Handle keypress for the misc keyboard.
        /// </summary>
        /// <param name="e"></param>
        private void HandleMiscKeyboard(KeyPressedEventArgs e)
        {
            string keyText = e.Key.Text;
            if (keyText.Equals("toNum"))
            {
                _keyboard.ActiveLayoutIndex = GetLayoutIndex("numeric");
                e.Handled = true;
            }
            if (keyText.Equals("toAlpha"))
            {
                SetToAlpha();
                e.Handled = true;
            }
        }

        private int GetLayoutIndex(string keyboardType)
        {
            // If no layout has the composed name, index 0 is returned.
            int layoutIndex = 0;
            for (int i = 0; i < _keyboard.KeyboardLayouts.Count; i++)
            {
                if (_keyboard.KeyboardLayouts[i].Name == _mode + keyboardType)
                {
                    layoutIndex = i;
                    break;
                }
            }
            return layoutIndex;
        }

        /// <summary>
        /// Handle keypress for an alpha keyboard.
        /// </summary>
        /// <param name="e"></param>
        private void HandleAlphaKeyboard(KeyPressedEventArgs e)
        {
            string keyText = e.Key.Text;
            if (keyText.Equals("Shift"))
            {
                // The shift state outlives layout switches, so returning from numbers or symbols
                // restores the letter case last chosen.
                _shiftDown = !_shiftDown;
                SetToAlpha();
                e.Handled = true;
            }
            if (keyText.Equals("toNum"))
            {
                _keyboard.ActiveLayoutIndex = GetLayoutIndex("numeric");
                e.Handled = true;
            }
        }

        private void ChangeContrast()
        {
            string name = _keyboard.KeyboardLayouts[_keyboard.ActiveLayoutIndex].Name;
            // Strips the prefix to get the layout type, e.g. "darknumeric" becomes "numeric". The
            // same type is then looked up under the other mode.
            name = name.Replace(_mode, string.Empty);
            _mode = _mode == "light" ? "dark" : "light";
            _keyboard.ActiveLayoutIndex = GetLayoutIndex(name);
        }

        private void SetToAlpha()
        {
            string layout = (_shiftDown ? "uppercase" : "lowercase");
            _keyboard.ActiveLayoutIndex = GetLayoutIndex(layout);
        }

        /// <summary>
        /// Handle keypress for a numeric keyboard.
        /// </summary>
        /// <param name="e"></param>
        private void HandleNumericKeyboard(KeyPressedEventArgs e)
        {
            string keyText = e.Key.Text;
            if (keyText.Equals("toAlpha"))
            {
                SetToAlpha();
                e.Handled = true;
            }
            if (keyText.Equals("toMisc"))
            {
                _keyboard.ActiveLayoutIndex = GetLayoutIndex("miscItems");
                e.Handled = true;
            }
        }

        public void ShowKeyboard(Control control, string label)
        {
            // The panel is shown first, then the control is positioned against the panel's
            // Location.
            ShowKeyboard();
            UpdateKeyboard(control, label);
        }

        /// <summary>
        /// This method makes the SIP keyboard appear.
        /// </summary>
        private void ShowKeyboard()
        {
            _keyboardPanel.SuspendLayout();
            _keyboardPanel.Show();
            _keyboardPanel.ResumeLayout();
            KeyboardShowing = true;
        }

        /// <summary>
        /// This method makes the SIP keyboard disappear.
        /// </summary>
        public void HideKeyboard()
        {
            _keyboardPanel.SuspendLayout();
            _keyboardPanel.Hide();
            _keyboardPanel.ResumeLayout();
            KeyboardShowing = false;
            if (_currentControl != null)
            {
                // The caption gets the control's text appended to it.
                _label.Text = _label.Text + " " + _currentControl.Text;
                _currentControl.Location = _previousControlLocation;
                _currentControl.Size = _previousSize;
                _currentControl = null;
            }
        }

        public void ReleaseControl()
        {
            // Forgets the control without restoring its location or size.
            _currentControl = null;
        }

        /// <summary>
        /// This method updates the SIP keyboard when either the current control
        /// has changed and/or the label has changed.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="label"></param>
        private void UpdateKeyboard(Control control, string label)
        {
            try
            {
                // Check to see if there is a current control, and if it
                // is different than the new one.  If it is, then we must
                // change it back.
                if (_currentControl != null && control != _currentControl)
                {
                    _currentControl.Location = _previousControlLocation;
                    _currentControl.Size = _previousSize;
                    _currentControl = null;
                }
            }
            catch (ObjectDisposedException)
            {
                // If the previous control was already disposed, its reference is dropped and
                // nothing is restored.
                _currentControl = null;
            }
            if (control != null)
            {
                // The panel is brought forward first, then the control, so the control sits on top
                // of the panel.
                _keyboardPanel.BringToFront();
                // Location and size are saved before the control is moved, so HideKeyboard or the
                // next control change can restore them.
                if (control != _currentControl || control.Location != _keyboardControlLocation)
                {
                    _previousControlLocation = control.Location;
                    _previousSize = control.Size;
                }
                _label.Text = label;
                _currentControl = control;
                _currentControl.BringToFront();
                int topPadding = _isInVgaMode ? (TopPadding * 2) : TopPadding;
                int leftPadding = _isInVgaMode ? (LeftPadding * 2) : LeftPadding;
                // The panel is as tall as the caption, the control and the keys, so none covers another.
                _keyboardPanel.Height = 3 * topPadding + _label.Height + control.Height + _keyboard.Height;
                _currentControl.Location = new Point(leftPadding, _keyboardPanel.Location.Y + topPadding + _label.Height + topPadding);
                _keyboardControlLocation = _currentControl.Location;
                _currentControl.Visible = true;
                _currentControl.Focus();
            }
        }
    }
}
