// Stands in for a key of Resco's Keyboard CustomKeyboard (Windows CE), read from a keyboard layout template.
using System.Drawing;

namespace Resco.Controls.Keyboard
{
    /// <summary>
    /// A key: <see cref="Text"/> is what KeyboardKeyUp reports (and what a one-character key types),
    /// <see cref="Label"/> what is drawn on it.
    /// </summary>
    public class Key
    {
        private string _label;

        public Key()
        {
            Text = string.Empty;
            Width = 24;
        }

        public string Text { get; set; }

        /// <summary>
        /// The text drawn on the key; the key's <see cref="Text"/> when not set.
        /// </summary>
        public string Label
        {
            get { return _label ?? Text; }
            set { _label = value; }
        }

        /// <summary>
        /// Width in pixels at 96 dpi.
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Where the key sits in the keyboard, set when its layout is laid out.
        /// </summary>
        internal Rectangle Bounds { get; set; }
    }
}
