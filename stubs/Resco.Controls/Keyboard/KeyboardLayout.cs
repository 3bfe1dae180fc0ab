// Stands in for a layout of Resco's Keyboard CustomKeyboard (Windows CE): one named set of key rows.
using System.Collections.Generic;
using System.Drawing;

namespace Resco.Controls.Keyboard
{
    /// <summary>
    /// A named keyboard layout (e.g. "darklowercase"): its colours and rows of keys.
    /// </summary>
    public class KeyboardLayout
    {
        private readonly List<List<Key>> _rows = new List<List<Key>>();
        private readonly List<int> _rowHeights = new List<int>();

        public KeyboardLayout()
        {
            BackColor = Color.FromArgb(32, 32, 32);
            ForeColor = Color.White;
            KeyColor = Color.FromArgb(72, 72, 72);
        }

        public string Name { get; set; }

        public Color BackColor { get; set; }

        public Color ForeColor { get; set; }

        public Color KeyColor { get; set; }

        internal CustomKeyboard Owner { get; set; }

        internal List<List<Key>> Rows
        {
            get { return _rows; }
        }

        internal List<int> RowHeights
        {
            get { return _rowHeights; }
        }

        /// <summary>
        /// Redraws the keyboard when this is its active layout.
        /// </summary>
        public void Invalidate()
        {
            if (Owner != null)
            {
                Owner.Invalidate();
            }
        }

        /// <summary>
        /// Size of the layout at 96 dpi: its widest row by the sum of its row heights.
        /// </summary>
        internal Size Measure()
        {
            int width = 0;
            int height = 0;
            for (int i = 0; i < _rows.Count; i++)
            {
                int rowWidth = 0;
                foreach (Key key in _rows[i])
                {
                    rowWidth += key.Width;
                }
                width = System.Math.Max(width, rowWidth);
                height += _rowHeights[i];
            }
            return new Size(width, height);
        }
    }
}
