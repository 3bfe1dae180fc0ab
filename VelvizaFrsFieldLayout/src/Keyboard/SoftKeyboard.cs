/*
 * Provides one shared on-screen keyboard: a hidden gray panel that holds a CustomKeyboard, loaded
 * from a portrait or landscape XML template, and a caption label. Key-up events go first to the
 * Backspace, Enter and contrast keys. They are then routed by the active layout's name to handlers
 * that switch among the alpha, numeric and misc layouts. A layout is found by the current mode,
 * "dark" or "light", joined to a type such as "lowercase", so mode and shift state together pick
 * it. Showing the keyboard moves and widens the control being edited and saves its old bounds;
 * hiding it, or the next show, restores them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.Keyboard;
using System.IO;
using Velviza.FRS.Base;
using Velviza.Frs.FieldLayout;
using Microsoft.WindowsCE.Forms;

namespace Velviza.FRS.FieldLayout.Keyboard
{
    class SoftKeyboard
    {
        private const string Portrait = "PortraitKeyboard.xml";
        private const string Landscape = "LandscapeKeyboard.xml";

        readonly CustomKeyboard _keyboard;
        Panel _keyboardPanel;
        Label _label;
        /// <summary>
        /// This is toggled by the Shift key and picks uppercase or lowercase in SetToAlpha; it
        /// stays set while the numeric or misc layouts are active.
        /// </summary>
        bool _shiftDown;
        /// <summary>
        /// These hold _currentControl's bounds from before UpdateKeyboard moved it, so HideKeyboard
        /// and the next UpdateKeyboard can put it back.
        /// </summary>
        Point _previousControlLocation;
        Size _previousSize;
        Control _currentControl;
        static SoftKeyboard _instance;
        /// <summary>
        /// This is the prefix of every layout name GetLayoutIndex looks for, so "dark" plus
        /// "numeric" finds the layout named "darknumeric".
        /// </summary>
        string _mode = "dark";
        bool _isInVgaMode;

        public bool KeyboardShowing { get; set; }

        public Panel KeyboardPanel
        {
            get { return _keyboardPanel; }
        }

        /// <summary>
        /// The instance is created on first access. After Dispose clears it, the next access builds
        /// a new keyboard and panel.
        /// </summary>
        public static SoftKeyboard Instance
        {
            get
            {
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

        /// <summary>
        /// This only clears the static reference; the panel and keyboard are left as they are.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                _instance = null;
            }
        }

        /// <summary>
        /// The template must be loaded before GetLayoutIndex runs, because the layouts it searches
        /// come from the XML; here it selects "darklowercase", or index 0 if that name is absent.
        /// </summary>
        private SoftKeyboard()
        {
            _keyboard = new CustomKeyboard();
            SetKeyboardTemplate();
            _keyboard.KeyboardKeyUp += KeyboardKeyUp;
            KeyboardShowing = false;
            _mode = "dark";
            _keyboard.ActiveLayoutIndex = GetLayoutIndex("lowercase");
        }

        public void ChangeLayouts()
        {
        }

        /// <summary>
        /// Orientation is read once, at construction: Angle0 and Angle180 load the portrait
        /// template, and any other angle loads the landscape one.
        /// </summary>
        private void SetKeyboardTemplate()
        {

            _keyboardPanel = new Panel
                                 {
                                     BackColor = Color.Gray,
                                     Visible = false,
                                     Dock = DockStyle.Fill
                                 };

            Graphics g = _keyboardPanel.CreateGraphics();
            // The device counts as VGA only when both axes report 192 DPI; a 96 DPI screen gives
            // false.
            _isInVgaMode = g.DpiX == 192 && g.DpiY == 192;
            if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle0 ||
                SystemSettings.ScreenOrientation == ScreenOrientation.Angle180)
            {

                SetPortraitMode();
            }
            else
            {
                SetLandscapeMode();
            }

            //When enabled, CustomKeyboard will fit on QVGA size devices even if the designed layouts are in VGA.
            _keyboard.AutoCorrectForVgaDevice = true;

            // The label width is taken from the keyboard after the template has loaded, so it
            // matches the loaded layout.
            _label = new Label
                         {
                             Size = new Size(_keyboard.Width, 20),
                             Font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold),
                             ForeColor = Color.White,
                         };

            KeyboardPanel.Controls.Add(_keyboard);
            KeyboardPanel.Controls.Add(_label);
        }

        private void SetPortraitMode()
        {
            _keyboard.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, Portrait));
        }

        private void SetLandscapeMode()
        {
            _keyboard.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, Landscape));
        }

        /// <summary>
        /// A key's text can match only one of the three special checks below. Only if none of them
        /// sets Handled does the layout-specific handler run.
        /// </summary>
        private void KeyboardKeyUp(object sender, KeyPressedEventArgs e)
        {
            string text = e.Key.Text;

            if (text.Equals("Backspace"))
            {
                TabHelper.PressBackSpace();
                e.Handled = true;
            }
            if (text.Equals("Enter"))
            {
                TabHelper.PressEnterKey();
                e.Handled = true;
            }
            if (text.Equals("cs"))
            {
                ChangeContrast();
                e.Handled = true;
            }
            if (!e.Handled)
            {
                string name = _keyboard.KeyboardLayouts[_keyboard.ActiveLayoutIndex].Name;
                // "case" matches both the lowercase and uppercase layouts in either mode, for
                // example "lightuppercase".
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
            // The active layout is repainted after every key, including after a layout switch.
            _keyboard.KeyboardLayouts[_keyboard.ActiveLayoutIndex].Invalidate();
        }

        /// <summary>
        /// The misc layout handles only switching away from it; Shift has no effect here.
        /// </summary>
        private void HandleMiscKeyboard(KeyPressedEventArgs e)
        {
            string text = e.Key.Text;
            if (text.Equals("toNum"))
            {
                _keyboard.ActiveLayoutIndex = GetLayoutIndex("numeric");
                e.Handled = true;
            }
            if (text.Equals("toAlpha"))
            {
                SetToAlpha();
                e.Handled = true;
            }
        }

        /// <summary>
        /// The name must match exactly, and the first match wins. If nothing matches, the result is
        /// 0, so a missing layout name shows the first layout rather than failing.
        /// </summary>
        private int GetLayoutIndex(string keyboardType)
        {
            int layOutIndex = 0;
            for (int i = 0; i < _keyboard.KeyboardLayouts.Count; i++)
            {
                if (_keyboard.KeyboardLayouts[i].Name == (_mode + keyboardType))
                {
                    layOutIndex = i;
                    break;
                }
            }

            return layOutIndex;
        }

        private void HandleAlphaKeyboard(KeyPressedEventArgs e)
        {
            string text = e.Key.Text;
            if (text.Equals("Shift"))
            {
                // The key toggles, so pressing Shift on the uppercase layout returns to lowercase.
                _shiftDown = !_shiftDown;
                SetToAlpha();
                e.Handled = true;
            }
            if (text.Equals("toNum"))
            {
                _keyboard.ActiveLayoutIndex = GetLayoutIndex("numeric");
                e.Handled = true;
            }
        }

        /// <summary>
        /// The current layout type is kept while the mode flips. For example, "darknumeric" becomes
        /// "numeric", the mode becomes "light", and the index of "lightnumeric" is selected.
        /// </summary>
        private void ChangeContrast()
        {

            string layoutName = _keyboard.KeyboardLayouts[_keyboard.ActiveLayoutIndex].Name;
            layoutName = layoutName.Replace(_mode, string.Empty);
            _mode = _mode == "light" ? "dark" : "light";
            _keyboard.ActiveLayoutIndex = GetLayoutIndex(layoutName);
        }

        private void SetToAlpha()
        {

            string keyboardType = _shiftDown ? "uppercase" : "lowercase";
            _keyboard.ActiveLayoutIndex = GetLayoutIndex(keyboardType);
        }

        private void HandleNumericKeyboard(KeyPressedEventArgs e)
        {
            string text = e.Key.Text;
            if (text.Equals("toAlpha"))
            {
                SetToAlpha();
                e.Handled = true;
            }
            if (text.Equals("toMisc"))
            {
                // The type "miscItems" still reaches HandleMiscKeyboard, because the dispatch in
                // KeyboardKeyUp only checks whether the name contains "misc".
                _keyboard.ActiveLayoutIndex = GetLayoutIndex("miscItems");
                e.Handled = true;
            }
        }

        /// <summary>
        /// The panel is shown before the control is placed, because UpdateKeyboard sizes the
        /// control from the panel's current bounds.
        /// </summary>
        public void ShowKeyboard(Control control, string label)
        {
            ShowKeyboard();
            UpdateKeyboard(control, label);
        }

        private void ShowKeyboard()
        {
            KeyboardPanel.SuspendLayout();
            KeyboardPanel.Show();
            KeyboardPanel.ResumeLayout();
            KeyboardShowing = true;
        }

        /// <summary>
        /// When a control is attached, its text is appended to the caption label, and the control
        /// gets back the bounds saved in UpdateKeyboard.
        /// </summary>
        public void HideKeyboard()
        {

            KeyboardPanel.SuspendLayout();
            KeyboardPanel.Hide();
            KeyboardPanel.ResumeLayout();
            KeyboardShowing = false;
            if (_currentControl != null)
            {
                _label.Text = _label.Text + " " + _currentControl.Text;
                _currentControl.Location = _previousControlLocation;
                _currentControl.Size = _previousSize;
                _currentControl = null;
            }
        }

        /// <summary>
        /// This drops the reference without restoring bounds, so the control stays where
        /// UpdateKeyboard moved it, and a later hide leaves it untouched.
        /// </summary>
        public void ReleaseControl()
        {
            _currentControl = null;
        }

        private void UpdateKeyboard(Control control, string label)
        {
            // A previously attached control is put back first, so switching directly between
            // controls never leaves one stranded in the moved position.
            if (_currentControl != null)
            {
                _currentControl.Location = _previousControlLocation;
                _currentControl.Size = _previousSize;
                _currentControl = null;
            }
            if (control != null)
            {
                KeyboardPanel.BringToFront();
                _previousControlLocation = control.Location;
                _previousSize = control.Size;
                _label.Text = label;
                _currentControl = control;
                _currentControl.BringToFront();
                // This is the space above the keyboard inside the panel; the control and the label
                // are laid out within it.
                int panelHeight = KeyboardPanel.Height - _keyboard.Height;
                int panelWidth = KeyboardPanel.Width;
                // For example, with a 240-pixel-wide panel 300 high and a keyboard 120 high,
                // panelHeight is 180, so the control goes to x 24 and y 72 plus the panel's top,
                // and is made 192 wide.
                _currentControl.Location = new Point((int)(panelWidth * 0.1), (int)(panelHeight * 0.4) + KeyboardPanel.Location.Y);
                _currentControl.Size = new Size((int)(panelWidth * 0.8), _currentControl.Size.Height);
                // The label spans the full width and 38% of the space above the keyboard, which is
                // 68 pixels in the example above.
                _label.Size = new Size(panelWidth, (int)(panelHeight * 0.38));
                _currentControl.Visible = true;
                // The control is made visible and focused so that text typed on the keyboard goes
                // to it.
                _currentControl.Focus();
            }

        }
    }
}
