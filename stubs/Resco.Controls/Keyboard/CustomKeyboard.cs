// Stands in for Resco's Keyboard CustomKeyboard (Windows CE): an on-screen keyboard whose layouts come from a layout
// template (README.md), with the members Field Layout and FRS Mobile call.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Resco.Controls.Templates;

namespace Resco.Controls.Keyboard
{
    /// <summary>
    /// Draws its active layout; releasing a key raises <see cref="KeyboardKeyUp"/>, and a key the handler leaves
    /// unhandled whose Text is one character is typed into the form's focused control as a typed key. The keyboard
    /// never takes the focus itself.
    /// </summary>
    public class CustomKeyboard : Control
    {
        private readonly List<KeyboardLayout> _layouts = new List<KeyboardLayout>();
        private int _activeLayoutIndex;
        private Key _pressedKey;

        public CustomKeyboard()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                     | ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
        }

        /// <summary>
        /// Raised when a key is released over itself.
        /// </summary>
        public event EventHandler<KeyPressedEventArgs> KeyboardKeyUp;

        /// <summary>
        /// The layouts loaded by <see cref="LoadXml"/>, in file order.
        /// </summary>
        public IList<KeyboardLayout> KeyboardLayouts
        {
            get { return _layouts; }
        }

        /// <summary>
        /// Index of the layout shown.
        /// </summary>
        public int ActiveLayoutIndex
        {
            get { return _activeLayoutIndex; }
            set
            {
                _activeLayoutIndex = value;
                _pressedKey = null;
                LayoutKeys();
                Invalidate();
            }
        }

        /// <summary>
        /// Scales the keys by the screen's dpi / 96 (a VGA device doubles them).
        /// </summary>
        public bool AutoCorrectForVgaDevice { get; set; }

        /// <summary>
        /// Replaces the layouts with the &lt;KeyboardLayout&gt; elements of a layout template (README.md), shows
        /// the first and sizes the keyboard to the largest.
        /// </summary>
        public void LoadXml(string path)
        {
            XElement root = TemplateLoader.Load(path, "CustomKeyboard");
            List<KeyboardLayout> layouts = new List<KeyboardLayout>();
            foreach (XElement layoutElement in root.Elements())
            {
                KeyboardLayout layout = TemplateLoader.Create(layoutElement, GetType().Namespace) as KeyboardLayout;
                if (layout == null)
                {
                    throw TemplateLoader.Error(layoutElement, "a CustomKeyboard holds only <KeyboardLayout> elements.");
                }
                foreach (XElement rowElement in layoutElement.Elements())
                {
                    if (rowElement.Name.LocalName != "Row")
                    {
                        throw TemplateLoader.Error(rowElement, "a KeyboardLayout holds only <Row> elements.");
                    }
                    List<Key> row = new List<Key>();
                    foreach (XElement keyElement in rowElement.Elements())
                    {
                        Key key = TemplateLoader.Create(keyElement, GetType().Namespace) as Key;
                        if (key == null)
                        {
                            throw TemplateLoader.Error(keyElement, "a Row holds only <Key> elements.");
                        }
                        row.Add(key);
                    }
                    layout.Rows.Add(row);
                    layout.RowHeights.Add(TemplateLoader.Attribute(rowElement, "Height", 24));
                }
                layout.Owner = this;
                layouts.Add(layout);
            }
            _layouts.Clear();
            _layouts.AddRange(layouts);
            Size size = Size.Empty;
            foreach (KeyboardLayout layout in _layouts)
            {
                Size layoutSize = layout.Measure();
                size = new Size(Math.Max(size.Width, layoutSize.Width), Math.Max(size.Height, layoutSize.Height));
            }
            float scale = KeyScale();
            Size = new Size((int)(size.Width * scale), (int)(size.Height * scale));
            TemplateLoader.Apply(this, root);
            ActiveLayoutIndex = 0;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutKeys();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _pressedKey = KeyAt(e.Location);
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Key key = _pressedKey;
            _pressedKey = null;
            Invalidate();
            if (key == null || KeyAt(e.Location) != key)
            {
                return;
            }
            KeyPressedEventArgs args = new KeyPressedEventArgs(key);
            EventHandler<KeyPressedEventArgs> handler = KeyboardKeyUp;
            if (handler != null)
            {
                handler(this, args);
            }
            if (!args.Handled && key.Text.Length == 1)
            {
                Type(key.Text);
            }
        }

        /// <summary>
        /// Types <paramref name="text"/> into the focused control as a typed key: the control takes it as a character
        /// message (the form's key preview and the control's KeyPress first, then a text box inserts it).
        /// </summary>
        private void Type(string text)
        {
            Form form = FindForm();
            Control focused = form != null ? form.ActiveControl : null;
            while (focused is ContainerControl && ((ContainerControl)focused).ActiveControl != null)
            {
                focused = ((ContainerControl)focused).ActiveControl;
            }
            if (focused != null)
            {
                Message message = Message.Create(focused.Handle, 0x0102, (IntPtr)text[0], IntPtr.Zero);
                typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(focused, new object[] { message });
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            KeyboardLayout layout = ActiveLayout;
            g.Clear(layout != null ? layout.BackColor : BackColor);
            if (layout == null)
            {
                return;
            }
            using (SolidBrush keyBrush = new SolidBrush(layout.KeyColor))
            using (SolidBrush pressedBrush = new SolidBrush(layout.ForeColor))
            using (Pen edge = new Pen(layout.BackColor))
            {
                foreach (List<Key> row in layout.Rows)
                {
                    foreach (Key key in row)
                    {
                        Rectangle r = Rectangle.Inflate(key.Bounds, -1, -1);
                        bool pressed = key == _pressedKey;
                        g.FillRectangle(pressed ? pressedBrush : keyBrush, r);
                        g.DrawRectangle(edge, r.X, r.Y, r.Width - 1, r.Height - 1);
                        Painter.DrawText(g, key.Label, Font, pressed ? layout.KeyColor : layout.ForeColor, r, 1, 1);
                    }
                }
            }
            base.OnPaint(e);
        }

        private KeyboardLayout ActiveLayout
        {
            get { return _activeLayoutIndex >= 0 && _activeLayoutIndex < _layouts.Count ? _layouts[_activeLayoutIndex] : null; }
        }

        /// <summary>
        /// Places the active layout's keys: rows from the top, each row's keys left to right, centred.
        /// </summary>
        private void LayoutKeys()
        {
            KeyboardLayout layout = ActiveLayout;
            if (layout == null)
            {
                return;
            }
            float scale = KeyScale();
            int y = 0;
            for (int i = 0; i < layout.Rows.Count; i++)
            {
                List<Key> row = layout.Rows[i];
                int rowWidth = 0;
                foreach (Key key in row)
                {
                    rowWidth += (int)(key.Width * scale);
                }
                int x = Math.Max(0, (Width - rowWidth) / 2);
                int height = (int)(layout.RowHeights[i] * scale);
                foreach (Key key in row)
                {
                    int width = (int)(key.Width * scale);
                    key.Bounds = new Rectangle(x, y, width, height);
                    x += width;
                }
                y += height;
            }
        }

        private float KeyScale()
        {
            if (!AutoCorrectForVgaDevice)
            {
                return 1f;
            }
            using (Graphics g = CreateGraphics())
            {
                return g.DpiX / 96f;
            }
        }

        private Key KeyAt(Point p)
        {
            KeyboardLayout layout = ActiveLayout;
            if (layout == null)
            {
                return null;
            }
            foreach (List<Key> row in layout.Rows)
            {
                foreach (Key key in row)
                {
                    if (key.Bounds.Contains(p))
                    {
                        return key;
                    }
                }
            }
            return null;
        }
    }
}
