// Stands in for Resco MobileForms AdvancedList (Resco.Controls.AdvancedList): row templates, their cells
// and where a cell takes its data from, and the list's enums, event arguments and delegates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace Resco.Controls.AdvancedList
{
    /// <summary>Where text or an image sits inside a cell.</summary>
    public enum Alignment
    {
        TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight,
        VCenter, Center, Bottom
    }

    /// <summary>Direction of a gradient.</summary>
    public enum FillDirection { Vertical, Horizontal, TopToBottom, LeftToRight, ToBottom }

    /// <summary>Whether rows can be selected.</summary>
    public enum SelectionMode { SelectDeselect, NoSelect }

    /// <summary>A gradient from a top to a bottom colour (middle colours used when not transparent).</summary>
    public class GradientColor
    {
        public GradientColor()
        {
        }

        public GradientColor(Color colorTop, Color colorMiddle1, Color colorMiddle2, Color colorBottom, FillDirection fillDirection)
        {
            ColorTop = colorTop;
            ColorMiddle1 = colorMiddle1;
            ColorMiddle2 = colorMiddle2;
            ColorBottom = colorBottom;
            FillDirection = fillDirection;
        }

        public Color ColorTop { get; set; }
        public Color ColorMiddle1 { get; set; }
        public Color ColorMiddle2 { get; set; }
        public Color ColorBottom { get; set; }
        public FillDirection FillDirection { get; set; }

        /// <summary>Reads "top; bottom" or "top; bottom; FillDirection" (colours as in the templates).</summary>
        public static GradientColor Parse(string text)
        {
            string[] parts = text.Split(';');
            if (parts.Length < 2)
                throw new FormatException("A gradient is written top; bottom[; direction].");
            var converter = new ColorConverter();
            var top = (Color)converter.ConvertFromInvariantString(parts[0].Trim());
            var bottom = (Color)converter.ConvertFromInvariantString(parts[1].Trim());
            var direction = parts.Length > 2 ? (FillDirection)Enum.Parse(typeof(FillDirection), parts[2].Trim(), true) : FillDirection.Vertical;
            return new GradientColor(top, Color.Transparent, Color.Transparent, bottom, direction);
        }

        internal void Fill(Graphics g, Rectangle r)
        {
            if (r.Width <= 0 || r.Height <= 0)
                return;
            bool horizontal = FillDirection == FillDirection.Horizontal;
            var mode = horizontal ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical;
            using (var brush = new LinearGradientBrush(r, ColorTop, ColorBottom, mode))
            {
                if (ColorMiddle1.A != 0 && ColorMiddle2.A != 0)
                {
                    var blend = new ColorBlend(4);
                    blend.Colors = new[] { ColorTop, ColorMiddle1, ColorMiddle2, ColorBottom };
                    blend.Positions = new[] { 0f, 0.5f, 0.5f, 1f };
                    brush.InterpolationColors = blend;
                }
                g.FillRectangle(brush, r);
            }
        }
    }

    /// <summary>
    /// Where a cell takes its data: a column of the row (by index or by name) or constant data.
    /// Written in a template as "Column:3", "Column:Name" or "Constant:text".
    /// </summary>
    public class CellSource
    {
        public CellSource()
        {
            ColumnIndex = -1;
        }

        public int ColumnIndex { get; set; }
        public string ColumnName { get; set; }
        public string ConstantData { get; set; }

        internal object GetData(Row row)
        {
            if (ConstantData != null)
                return ConstantData;
            if (row == null)
                return null;
            if (!string.IsNullOrEmpty(ColumnName))
                return row[ColumnName];
            return ColumnIndex >= 0 ? row[ColumnIndex] : null;
        }

        /// <summary>Reads "Column:3", "Column:Name" or "Constant:text".</summary>
        public static CellSource Parse(string text)
        {
            var source = new CellSource();
            int colon = text.IndexOf(':');
            string kind = colon < 0 ? text : text.Substring(0, colon).Trim();
            string value = colon < 0 ? string.Empty : text.Substring(colon + 1);
            int index;
            if (string.Equals(kind, "Constant", StringComparison.OrdinalIgnoreCase))
                source.ConstantData = value;
            else if (string.Equals(kind, "Column", StringComparison.OrdinalIgnoreCase) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out index))
                source.ColumnIndex = index;
            else if (string.Equals(kind, "Column", StringComparison.OrdinalIgnoreCase) && value.Trim().Length > 0)
                source.ColumnName = value.Trim();
            else
                throw new FormatException("CellSource must be Column:<index>, Column:<name> or Constant:<text>.");
            return source;
        }
    }

    /// <summary>A cell of a row template: a rectangle of the row showing data.</summary>
    public abstract class Cell
    {
        protected Cell()
        {
            CellSource = new CellSource();
            Size = new Size(-1, 16);
            ForeColor = Color.Empty;
            BackColor = Color.Empty;
            Alignment = Alignment.MiddleLeft;
            Visible = true;
        }

        public string Name { get; set; }
        public Point Location { get; set; }
        /// <summary>Width or height -1 reaches the row's right or bottom edge.</summary>
        public Size Size { get; set; }
        public CellSource CellSource { get; set; }
        public bool Selectable { get; set; }
        public Alignment Alignment { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public AnchorStyles Anchor { get; set; }
        public bool AutoHeight { get; set; }
        public bool Visible { get; set; }

        internal Rectangle GetBounds(Rectangle row)
        {
            int w = Size.Width < 0 ? row.Width - Location.X : Size.Width;
            int h = Size.Height < 0 ? row.Height - Location.Y : Size.Height;
            return new Rectangle(row.X + Location.X, row.Y + Location.Y, w, h);
        }

        internal abstract void Draw(Graphics g, Rectangle r, Row row, Color foreColor, bool selected, bool pressed);

        internal static TextFormatFlags Flags(Alignment a)
        {
            TextFormatFlags f = TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;
            switch (a)
            {
                case Alignment.TopLeft: return f;
                case Alignment.TopCenter: return f | TextFormatFlags.HorizontalCenter;
                case Alignment.TopRight: return f | TextFormatFlags.Right;
                case Alignment.MiddleCenter:
                case Alignment.Center: return f | TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter;
                case Alignment.MiddleRight: return f | TextFormatFlags.VerticalCenter | TextFormatFlags.Right;
                case Alignment.BottomLeft: return f | TextFormatFlags.Bottom;
                case Alignment.BottomCenter:
                case Alignment.Bottom: return f | TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
                case Alignment.BottomRight: return f | TextFormatFlags.Bottom | TextFormatFlags.Right;
                default: return f | TextFormatFlags.VerticalCenter;
            }
        }

        internal static Point Place(Size item, Rectangle r, Alignment a)
        {
            int x = r.X + (r.Width - item.Width) / 2;
            int y = r.Y + (r.Height - item.Height) / 2;
            string name = a.ToString();
            if (name.EndsWith("Left", StringComparison.Ordinal))
                x = r.X;
            else if (name.EndsWith("Right", StringComparison.Ordinal))
                x = r.Right - item.Width;
            if (name.StartsWith("Top", StringComparison.Ordinal))
                y = r.Y;
            else if (name.StartsWith("Bottom", StringComparison.Ordinal))
                y = r.Bottom - item.Height;
            return new Point(x, y);
        }
    }

    /// <summary>A cell showing text from its CellSource.</summary>
    public class TextCell : Cell
    {
        public TextCell()
        {
            TextFont = new Font("Tahoma", 8F, FontStyle.Regular);
            SelectedBackColor = Color.Empty;
            SelectedForeColor = Color.Empty;
        }

        public Font TextFont { get; set; }
        public string FormatString { get; set; }
        public bool CustomizeCell { get; set; }
        public Color SelectedBackColor { get; set; }
        public Color SelectedForeColor { get; set; }

        internal string GetText(Row row)
        {
            object data = CellSource.GetData(row);
            if (data == null)
                return string.Empty;
            return string.IsNullOrEmpty(FormatString)
                ? Convert.ToString(data, CultureInfo.CurrentCulture)
                : string.Format(CultureInfo.CurrentCulture, FormatString, data);
        }

        internal override void Draw(Graphics g, Rectangle r, Row row, Color foreColor, bool selected, bool pressed)
        {
            Color back = selected && SelectedBackColor.A != 0 ? SelectedBackColor : BackColor;
            if (back.A != 0)
                using (var b = new SolidBrush(back))
                    g.FillRectangle(b, r);
            Color fore = selected && SelectedForeColor.A != 0 ? SelectedForeColor : (ForeColor.A != 0 ? ForeColor : foreColor);
            TextRenderer.DrawText(g, GetText(row), TextFont, r, fore, Flags(Alignment));
        }
    }

    /// <summary>A button: raises the list's ButtonClick with its row and cell index.</summary>
    public class ButtonCell : Cell
    {
        public ButtonCell()
        {
            TextFont = new Font("Tahoma", 8F, FontStyle.Regular);
            BorderColor = Color.Gray;
            PressedBackColor = Color.Empty;
            PressedBorderColor = Color.Empty;
            PressedForeColor = Color.Empty;
            ImageAlignment = Alignment.MiddleCenter;
            TextAlignment = Alignment.MiddleCenter;
            Selectable = true;
        }

        public string Text { get; set; }
        public Font TextFont { get; set; }
        public Image ImageDefault { get; set; }
        public Image ImagePressed { get; set; }
        public Image ImageDefaultVGA { get; set; }
        public Image ImagePressedVGA { get; set; }
        public Color BorderColor { get; set; }
        public Color PressedBackColor { get; set; }
        public Color PressedBorderColor { get; set; }
        public Color PressedForeColor { get; set; }
        public Color TransparentColor { get; set; }
        public Alignment ImageAlignment { get; set; }
        public Alignment TextAlignment { get; set; }

        internal override void Draw(Graphics g, Rectangle r, Row row, Color foreColor, bool selected, bool pressed)
        {
            Color back = pressed && PressedBackColor.A != 0 ? PressedBackColor : BackColor;
            if (back.A != 0)
                using (var b = new SolidBrush(back))
                    g.FillRectangle(b, r);
            Image image = pressed && ImagePressed != null ? ImagePressed : ImageDefault;
            if (image != null)
            {
                Size size = new Size(Math.Min(image.Width, r.Width), Math.Min(image.Height, r.Height));
                g.DrawImage(image, new Rectangle(Place(size, r, ImageAlignment), size));
            }
            string text = Text ?? Convert.ToString(CellSource.GetData(row), CultureInfo.CurrentCulture);
            Color fore = pressed && PressedForeColor.A != 0 ? PressedForeColor : (ForeColor.A != 0 ? ForeColor : foreColor);
            if (!string.IsNullOrEmpty(text))
                TextRenderer.DrawText(g, text, TextFont, r, fore, Flags(TextAlignment));
            Color border = pressed && PressedBorderColor.A != 0 ? PressedBorderColor : BorderColor;
            if (border.A != 0)
                using (var p = new Pen(border))
                    g.DrawRectangle(p, r.X, r.Y, r.Width - 1, r.Height - 1);
        }
    }

    /// <summary>An image from an ImageList, chosen by the cell's data (or ImageIndex), and a Text drawn over it.</summary>
    public class ImageCell : Cell
    {
        public ImageCell()
        {
            ImageIndex = -1;
            Alignment = Alignment.MiddleCenter;
        }

        public ImageList ImageList { get; set; }
        public int ImageIndex { get; set; }
        public int ImageListIndex { get; set; }
        public Color TransparentColor { get; set; }
        public string Text { get; set; }

        internal override void Draw(Graphics g, Rectangle r, Row row, Color foreColor, bool selected, bool pressed)
        {
            if (!string.IsNullOrEmpty(Text))
                TextRenderer.DrawText(g, Text, Control.DefaultFont, r, ForeColor.A != 0 ? ForeColor : foreColor, Flags(Alignment));
            if (ImageList == null)
                return;
            int index = ImageIndex;
            object data = CellSource.GetData(row);
            int fromData;
            if (data != null && int.TryParse(Convert.ToString(data, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out fromData))
                index = fromData;
            if (index < 0 || index >= ImageList.Images.Count)
                return;
            Image image = ImageList.Images[index];
            g.DrawImage(image, new Rectangle(Place(image.Size, r, Alignment), image.Size));
        }
    }

    /// <summary>A line filled with its BackColor.</summary>
    public class SeparatorCell : Cell
    {
        internal override void Draw(Graphics g, Rectangle r, Row row, Color foreColor, bool selected, bool pressed)
        {
            using (var b = new SolidBrush(BackColor.A != 0 ? BackColor : Color.Gray))
                g.FillRectangle(b, r);
        }
    }

    /// <summary>How a row looks: its height, background and cells.</summary>
    public class RowTemplate
    {
        private readonly CellCollection _cells = new CellCollection();

        public RowTemplate()
        {
            Height = 16;
            BackColor = Color.Empty;
            ForeColor = Color.Empty;
        }

        public string Name { get; set; }
        public int Height { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public GradientColor GradientBackColor { get; set; }

        public CellCollection CellTemplates
        {
            get { return _cells; }
        }

        /// <summary>Cell number <paramref name="index"/>.</summary>
        public Cell this[int index]
        {
            get { return _cells[index]; }
        }

        internal void DrawBackground(Graphics g, Rectangle r)
        {
            if (GradientBackColor != null)
                GradientBackColor.Fill(g, r);
            else if (BackColor.A != 0)
                using (var b = new SolidBrush(BackColor))
                    g.FillRectangle(b, r);
        }
    }

    /// <summary>The cells of a template, by index or by name.</summary>
    public class CellCollection : NamedList<Cell>
    {
        public CellCollection() : base(cell => cell.Name)
        {
        }
    }

    /// <summary>The row templates of a list, by index or by name.</summary>
    public class TemplateCollection : NamedList<RowTemplate>
    {
        public TemplateCollection() : base(template => template.Name)
        {
        }
    }

    /// <summary>Arguments of RowSelect: the row and its index.</summary>
    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(Row row, int rowIndex)
        {
            DataRow = row;
            RowIndex = rowIndex;
        }

        public Row DataRow { get; private set; }
        public int RowIndex { get; set; }
    }

    public delegate void RowEventHandler(object sender, RowEventArgs e);

    /// <summary>Arguments of the cell events: the row, the cell and their indexes.</summary>
    public class CellEventArgs : RowEventArgs
    {
        public CellEventArgs(Row row, Cell cell, int rowIndex, int cellIndex, int yOffset)
            : base(row, rowIndex)
        {
            Cell = cell;
            CellIndex = cellIndex;
            YOffset = yOffset;
        }

        public Cell Cell { get; private set; }
        public int CellIndex { get; set; }
        public int YOffset { get; private set; }
    }

    public delegate void CellEventHandler(object sender, CellEventArgs e);

    public delegate void ButtonEventHandler(object sender, CellEventArgs e);

    /// <summary>Arguments of RowEntered.</summary>
    public class RowEnteredEventArgs : EventArgs
    {
        public RowEnteredEventArgs(int rowIndex)
        {
            RowIndex = rowIndex;
        }

        public int RowIndex { get; private set; }
    }

    public delegate void RowEnteredEventHandler(object sender, RowEnteredEventArgs e);

    /// <summary>Arguments of CellEntered: the row tapped.</summary>
    public class CellEnteredMainEventArgs : EventArgs
    {
        public CellEnteredMainEventArgs(Row row, Cell cell)
        {
            Row = row;
            Cell = cell;
        }

        public Row Row { get; private set; }
        public Cell Cell { get; private set; }
    }

    public delegate void CellEnteredMainEventHandler(object sender, CellEnteredMainEventArgs e);

    /// <summary>Arguments of ValidateData, raised for each record as the list binds: Skip leaves it out.</summary>
    public class ValidateDataArgs : EventArgs
    {
        public ValidateDataArgs(Row row, int insertIndex)
        {
            DataRow = row;
            InsertIndex = insertIndex;
        }

        public Row DataRow { get; private set; }
        public int InsertIndex { get; private set; }
        public bool Skip { get; set; }
    }

    public delegate void ValidateDataEventHandler(object sender, ValidateDataArgs e);
}
