// Stands in for Resco MobileForms AdvancedComboBox (Resco.Controls.AdvancedComboBox): the item templates
// and cells the callers build (IdentifierSearchBar's designer); no caller shows an AdvancedComboBox itself.
using System.Collections.Generic;
using System.Drawing;

namespace Resco.Controls.AdvancedComboBox
{
    /// <summary>Direction of a gradient.</summary>
    public enum FillDirection { Vertical, Horizontal }

    /// <summary>A gradient from a top to a bottom colour through two middle colours.</summary>
    public class GradientColor
    {
        public GradientColor(Color top, Color middle1, Color middle2, Color bottom, FillDirection fillDirection)
        {
            ColorTop = top;
            ColorMiddle1 = middle1;
            ColorMiddle2 = middle2;
            ColorBottom = bottom;
            FillDirection = fillDirection;
        }

        public Color ColorTop { get; set; }
        public Color ColorMiddle1 { get; set; }
        public Color ColorMiddle2 { get; set; }
        public Color ColorBottom { get; set; }
        public FillDirection FillDirection { get; set; }
    }

    /// <summary>A text cell of an item template.</summary>
    public class TextCell
    {
        public TextCell()
        {
            Size = new Size(-1, 16);
        }

        public string Name { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Color SelectedBackColor { get; set; }
    }

    /// <summary>How one entry of the combo box is drawn.</summary>
    public class ItemTemplate
    {
        private readonly List<TextCell> _cells = new List<TextCell>();

        public string Name { get; set; }
        public Color BackColor { get; set; }
        public GradientColor GradientBackColor { get; set; }
        public bool UseGradient { get; set; }

        public IList<TextCell> CellTemplates
        {
            get { return _cells; }
        }
    }
}
