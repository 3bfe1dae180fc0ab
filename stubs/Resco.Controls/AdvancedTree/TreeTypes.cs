// Stands in for Resco MobileForms AdvancedTree (Resco.Controls.AdvancedTree): nodes, node templates and
// cells, the footer and the event arguments the folder browser uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using Resco.Controls.Templates;

namespace Resco.Controls.AdvancedTree
{
    /// <summary>Where a cell's content sits.</summary>
    public enum Alignment { TopLeft, TopCenter, VerticalCenter, MiddleCenter }

    /// <summary>Direction of a gradient.</summary>
    public enum FillDirection { ToDown, ToRight }

    /// <summary>A gradient from a top to a bottom colour.</summary>
    public class GradientColor
    {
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
            var direction = parts.Length > 2 ? (FillDirection)Enum.Parse(typeof(FillDirection), parts[2].Trim(), true) : FillDirection.ToDown;
            return new GradientColor(top, Color.Transparent, Color.Transparent, bottom, direction);
        }

        internal void Fill(Graphics g, Rectangle r)
        {
            if (r.Width <= 0 || r.Height <= 0)
                return;
            var mode = FillDirection == FillDirection.ToRight ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical;
            using (var brush = new LinearGradientBrush(r, ColorTop, ColorBottom, mode))
                g.FillRectangle(brush, r);
        }
    }

    /// <summary>Where a cell takes its data: a column of the node or constant data.</summary>
    public class CellSource
    {
        public CellSource()
        {
            ColumnIndex = -1;
        }

        public int ColumnIndex { get; set; }
        public string ConstantData { get; set; }

        internal object GetData(Node node)
        {
            if (ConstantData != null)
                return ConstantData;
            return node != null && ColumnIndex >= 0 ? node[ColumnIndex] : null;
        }

        /// <summary>Reads "Column:3" or "Constant:text".</summary>
        public static CellSource Parse(string text)
        {
            var source = new CellSource();
            int colon = text.IndexOf(':');
            string kind = colon < 0 ? text : text.Substring(0, colon).Trim();
            string value = colon < 0 ? string.Empty : text.Substring(colon + 1);
            if (string.Equals(kind, "Constant", StringComparison.OrdinalIgnoreCase))
                source.ConstantData = value;
            else if (string.Equals(kind, "Column", StringComparison.OrdinalIgnoreCase))
                source.ColumnIndex = int.Parse(value, CultureInfo.InvariantCulture);
            else
                throw new FormatException("CellSource must be Column:<index> or Constant:<text>.");
            return source;
        }
    }

    /// <summary>A cell of a node template; Bounds width or height -1 reaches the node's edge.</summary>
    public abstract class Cell
    {
        protected Cell()
        {
            CellSource = new CellSource();
            Alignment = Alignment.TopLeft;
        }

        public string Name { get; set; }
        public Rectangle Bounds { get; set; }
        public CellSource CellSource { get; set; }
        public Alignment Alignment { get; set; }

        internal Rectangle GetBounds(Rectangle node)
        {
            int w = Bounds.Width < 0 ? node.Right - (node.X + Bounds.X) : Bounds.Width;
            int h = Bounds.Height < 0 ? node.Bottom - (node.Y + Bounds.Y) : Bounds.Height;
            return new Rectangle(node.X + Bounds.X, node.Y + Bounds.Y, w, h);
        }

        internal abstract void Draw(Graphics g, Rectangle r, Node node, Color foreColor, Font font);
    }

    /// <summary>A cell showing text.</summary>
    public class TextCell : Cell
    {
        public bool RestrictSelectedTextToStart { get; set; }

        internal override void Draw(Graphics g, Rectangle r, Node node, Color foreColor, Font font)
        {
            var flags = TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;
            if (Alignment == Alignment.VerticalCenter || Alignment == Alignment.MiddleCenter)
                flags |= TextFormatFlags.VerticalCenter;
            if (Alignment == Alignment.TopCenter || Alignment == Alignment.MiddleCenter)
                flags |= TextFormatFlags.HorizontalCenter;
            TextRenderer.DrawText(g, Convert.ToString(CellSource.GetData(node), CultureInfo.CurrentCulture), font, r, foreColor, flags);
        }
    }

    /// <summary>An image from an ImageList chosen by the cell's data (or ImageIndex).</summary>
    public class ImageCell : Cell
    {
        public ImageCell()
        {
            ImageIndex = -1;
        }

        public ImageList ImageList { get; set; }
        public int ImageIndex { get; set; }
        public Color TransparentColor { get; set; }

        internal override void Draw(Graphics g, Rectangle r, Node node, Color foreColor, Font font)
        {
            if (ImageList == null)
                return;
            int index = ImageIndex;
            int fromData;
            object data = CellSource.GetData(node);
            if (data != null && int.TryParse(Convert.ToString(data, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out fromData))
                index = fromData;
            if (index < 0 || index >= ImageList.Images.Count)
                return;
            Image image = ImageList.Images[index];
            int y = Alignment == Alignment.TopLeft ? r.Y : r.Y + (r.Height - image.Height) / 2;
            g.DrawImage(image, new Rectangle(r.X, y, Math.Min(image.Width, r.Width), image.Height));
        }
    }

    /// <summary>How a node looks: height, background and cells.</summary>
    public class NodeTemplate
    {
        private readonly CellCollection _cells = new CellCollection();

        public NodeTemplate()
        {
            Height = 16;
        }

        public string Name { get; set; }
        public int Height { get; set; }
        public Color BackColor { get; set; }
        public GradientColor GradientBackColor { get; set; }
        public bool UseGradient { get; set; }
        public bool UseTemplateBackground { get; set; }

        public CellCollection CellTemplates
        {
            get { return _cells; }
        }

        internal void DrawBackground(Graphics g, Rectangle r)
        {
            if (UseGradient && GradientBackColor != null)
                GradientBackColor.Fill(g, r);
            else if (BackColor.A != 0)
                using (var b = new SolidBrush(BackColor))
                    g.FillRectangle(b, r);
        }
    }

    /// <summary>The cells of a node template.</summary>
    public class CellCollection : NamedList<Cell>
    {
        public CellCollection() : base(cell => cell.Name)
        {
        }
    }

    /// <summary>The node templates of a tree.</summary>
    public class NodeTemplateCollection : NamedList<NodeTemplate>
    {
        public NodeTemplateCollection() : base(template => template.Name)
        {
        }
    }

    /// <summary>A node: its string data, its children and the templates it is drawn with.</summary>
    public class Node
    {
        private readonly NodeCollection _nodes;
        private string[] _data = new string[0];

        public Node()
        {
            _nodes = new NodeCollection(this);
        }

        internal AdvancedTree Tree { get; set; }
        internal Node ParentNode { get; set; }
        internal bool ChildrenLoaded { get; set; }

        public int TemplateIndex { get; set; }
        public int SelectedTemplateIndex { get; set; }
        public bool HidePlusMinus { get; set; }
        public bool Expanded { get; set; }

        public NodeCollection Nodes
        {
            get { return _nodes; }
        }

        public string[] StringData
        {
            get { return _data; }
            set
            {
                _data = value ?? new string[0];
                Update();
            }
        }

        public object this[int index]
        {
            get { return index >= 0 && index < _data.Length ? _data[index] : null; }
            set
            {
                if (index >= _data.Length)
                    Array.Resize(ref _data, index + 1);
                _data[index] = Convert.ToString(value, CultureInfo.CurrentCulture);
                Update();
            }
        }

        /// <summary>Height of the template the node is drawn with now.</summary>
        public int Height
        {
            get
            {
                NodeTemplate t = Tree == null ? null : Tree.TemplateOf(this);
                return t == null ? 16 : t.Height;
            }
        }

        /// <summary>Redraws the node.</summary>
        public void Update()
        {
            if (Tree != null)
                Tree.Invalidate();
        }

        /// <summary>Takes the node out of its parent's (or the tree's) nodes.</summary>
        public void Remove()
        {
            NodeCollection owner = ParentNode != null ? ParentNode.Nodes : (Tree != null ? Tree.Nodes : null);
            if (owner != null)
                owner.Remove(this);
        }

        internal int Level
        {
            get { return ParentNode == null ? 0 : ParentNode.Level + 1; }
        }
    }

    /// <summary>The footer (or header) line of a tree: a template index and string data.</summary>
    public class Header
    {
        private string[] _data;

        public Header(int templateIndex, string[] data)
        {
            TemplateIndex = templateIndex;
            _data = data ?? new string[0];
        }

        internal AdvancedTree Tree { get; set; }
        public int TemplateIndex { get; set; }

        public string[] StringData
        {
            get { return _data; }
            set { _data = value ?? new string[0]; Update(); }
        }

        public string this[int index]
        {
            get { return index >= 0 && index < _data.Length ? _data[index] : null; }
            set
            {
                if (index >= _data.Length)
                    Array.Resize(ref _data, index + 1);
                _data[index] = value;
                Update();
            }
        }

        public void Update()
        {
            if (Tree != null)
                Tree.Invalidate();
        }

        internal Node AsNode()
        {
            return new Node { StringData = _data };
        }
    }

    /// <summary>The children of a node, or the tree's top nodes.</summary>
    public class NodeCollection : IEnumerable
    {
        private readonly Node _parent;
        private readonly AdvancedTree _tree;
        private readonly List<Node> _list = new List<Node>();

        internal NodeCollection(Node parent)
        {
            _parent = parent;
        }

        internal NodeCollection(AdvancedTree tree)
        {
            _tree = tree;
        }

        private AdvancedTree Tree
        {
            get { return _tree ?? (_parent != null ? _parent.Tree : null); }
        }

        public int Count
        {
            get { return _list.Count; }
        }

        public Node this[int index]
        {
            get { return _list[index]; }
        }

        public int Add(Node node)
        {
            Insert(_list.Count, node);
            return _list.Count - 1;
        }

        public void Insert(int index, Node node)
        {
            node.ParentNode = _parent;
            _list.Insert(index, node);
            Attach(node, Tree);
            if (_parent != null)
                _parent.Expanded = true;
            if (Tree != null)
                Tree.Invalidate();
        }

        public void Remove(Node node)
        {
            _list.Remove(node);
            if (Tree != null)
                Tree.NodeRemoved(node);
        }

        public void Clear()
        {
            _list.Clear();
            if (Tree != null)
                Tree.NodeRemoved(null);
        }

        internal static void Attach(Node node, AdvancedTree tree)
        {
            node.Tree = tree;
            foreach (Node child in node.Nodes)
                Attach(child, tree);
        }

        public IEnumerator GetEnumerator()
        {
            return _list.GetEnumerator();
        }
    }

    /// <summary>Arguments of NodeAdding: the tree asks for child number NodeIndex of ParentNode (null: top).</summary>
    public class NodeAddingEventArgs : EventArgs
    {
        public NodeAddingEventArgs(Node parentNode, int nodeIndex)
        {
            ParentNode = parentNode;
            NodeIndex = nodeIndex;
        }

        public Node ParentNode { get; private set; }
        public int NodeIndex { get; private set; }
        /// <summary>The node to add; left null, no more children are asked for.</summary>
        public Node Node { get; set; }
        public bool Cancel { get; set; }
    }

    public delegate void NodeAddingEventHandler(object sender, NodeAddingEventArgs e);

    /// <summary>Arguments of AfterNodeSelect.</summary>
    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(Node node)
        {
            Node = node;
        }

        public Node Node { get; private set; }
    }

    public delegate void NodeEventHandler(object sender, NodeEventArgs e);
}
