// Stands in for Resco MobileForms DetailView (Resco.Controls.DetailView): the enums, event
// arguments and delegates the callers in Field Layout and FRS Mobile use.
using System;
using System.Drawing;

namespace Resco.Controls.DetailView
{
    /// <summary>How an item places its label and its value.</summary>
    public enum RescoItemStyle
    {
        LabelLeft, LabelTop, LabelRight, LabelAndText, Label, Inactive, Outlook, Flat, Office2003, Offset
    }

    /// <summary>The border drawn around an item's value.</summary>
    public enum ItemBorder { None, Underline, Bottom, Flat }

    /// <summary>Vertical placement of an item's line.</summary>
    public enum VerticalAlignment { Top, Middle, Bottom }

    /// <summary>How an item with an error shows it.</summary>
    public enum ErrorBackground { Default, None, Red, RedLine }

    /// <summary>How the view moves between pages: Hidden and TouchScrolling draw no pager.</summary>
    public enum RescoPageStyle { Hidden, BottomNavigation, TouchScrolling, OneButton }

    /// <summary>Style of a combo box item.</summary>
    public enum RescoComboBoxStyle { DropDown, DropDownList }

    /// <summary>Shape of the pager arrows.</summary>
    public enum RescoArrowStyle { Triangle, Arrow }

    /// <summary>Direction of a gradient.</summary>
    public enum FillDirection { Vertical, Horizontal }

    /// <summary>A two-colour gradient.</summary>
    public class GradientColor
    {
        public GradientColor(Color startColor, Color endColor, FillDirection fillDirection)
        {
            StartColor = startColor;
            EndColor = endColor;
            FillDirection = fillDirection;
        }

        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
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
            return new GradientColor(top, bottom, direction);
        }

        internal void Fill(Graphics g, Rectangle r)
        {
            if (r.Width <= 0 || r.Height <= 0)
                return;
            var mode = FillDirection == FillDirection.Vertical
                ? System.Drawing.Drawing2D.LinearGradientMode.Vertical
                : System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            using (var brush = new System.Drawing.Drawing2D.LinearGradientBrush(r, StartColor, EndColor, mode))
                g.FillRectangle(brush, r);
        }
    }

    /// <summary>Arguments of the item events: the item and its index in the view.</summary>
    public class ItemEventArgs : EventArgs
    {
        public ItemEventArgs(Item item, int index)
        {
            this.item = item;
            Index = index;
        }

        public Item item { get; private set; }
        public int Index { get; private set; }
    }

    public delegate void ItemEventHandler(object sender, ItemEventArgs e);

    /// <summary>Arguments of ItemValidating: the text about to be taken; Cancel keeps the old one.</summary>
    public class ValidatingEventArgs : EventArgs
    {
        public ValidatingEventArgs(Item item, string newText)
        {
            this.item = item;
            NewText = newText;
        }

        public Item item { get; private set; }
        public string NewText { get; private set; }
        public bool Cancel { get; set; }
    }

    public delegate void ValidatingEventHandler(object sender, ValidatingEventArgs e);

    /// <summary>Arguments of PageChanging: Cancel keeps the current page.</summary>
    public class PageChangeEventArgs : EventArgs
    {
        public PageChangeEventArgs(int oldPageIndex, int newPageIndex)
        {
            OldPageIndex = oldPageIndex;
            NewPageIndex = newPageIndex;
        }

        public int OldPageIndex { get; private set; }
        public int NewPageIndex { get; private set; }
        public bool Cancel { get; set; }
    }

    public delegate void PageChangingEventHandler(object sender, PageChangeEventArgs e);

    /// <summary>One page of a DetailView: the visible items up to and including a page break.</summary>
    public class Page
    {
        internal Page(int pageIndex, int firstIndex, int count, ItemPageBreak pageBreak)
        {
            PageIndex = pageIndex;
            FirstIndex = firstIndex;
            Count = count;
            PageBreak = pageBreak;
        }

        public int PageIndex { get; private set; }
        /// <summary>Index in Items of the page's first item.</summary>
        public int FirstIndex { get; private set; }
        /// <summary>Number of items (page break excluded) from FirstIndex on.</summary>
        public int Count { get; private set; }
        internal ItemPageBreak PageBreak { get; private set; }

        public string Text
        {
            get { return PageBreak != null ? PageBreak.Text : string.Empty; }
        }
    }
}
