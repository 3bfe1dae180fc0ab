// Stands in for Resco MobileForms AdvancedTree (Resco.Controls.AdvancedTree.AdvancedTree) as the folder
// browser uses it: nodes drawn from node templates with a plus/minus box, children asked for through
// NodeAdding when a node is first opened (DelayLoad), a footer line, selection and AfterNodeSelect.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.Templates;

namespace Resco.Controls.AdvancedTree
{
    /// <summary>A tree of templated nodes.</summary>
    public class AdvancedTree : Control
    {
        private readonly NodeCollection _nodes;
        private readonly NodeTemplateCollection _templates = new NodeTemplateCollection();
        private Node _selectedNode;
        private Header _footer;
        private int _scrollY;
        private global::Resco.Controls.ScrollBar.VScrollBar _scrollBar;
        private bool _syncing;

        public AdvancedTree()
        {
            _nodes = new NodeCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = Color.White;
            PlusMinusSize = new Size(11, 11);
            PlusMinusMargin = new Size(2, 2);
            ScrollbarWidth = 8;
        }

        public NodeCollection Nodes
        {
            get { return _nodes; }
        }

        public NodeTemplateCollection Templates
        {
            get { return _templates; }
        }

        public Header Footer
        {
            get { return _footer; }
            set
            {
                _footer = value;
                if (value != null)
                    value.Tree = this;
                Invalidate();
            }
        }

        public bool ShowFooter { get; set; }
        public bool DelayLoad { get; set; }
        public bool KeyNavigation { get; set; }
        public bool TouchScrolling { get; set; }
        public Size PlusMinusMargin { get; set; }
        public Size PlusMinusSize { get; set; }
        public int ScrollbarWidth { get; set; }

        public global::Resco.Controls.ScrollBar.VScrollBar ScrollBar
        {
            get { return _scrollBar; }
            set
            {
                if (_scrollBar != null)
                    _scrollBar.ValueChanged -= OnScrollBarChanged;
                _scrollBar = value;
                if (value != null)
                    value.ValueChanged += OnScrollBarChanged;
                Invalidate();
            }
        }

        public Node SelectedNode
        {
            get { return _selectedNode; }
            set
            {
                if (value == _selectedNode)
                    return;
                _selectedNode = value;
                EnsureVisible(value);
                Invalidate();
                if (value != null && AfterNodeSelect != null)
                    AfterNodeSelect(this, new NodeEventArgs(value));
            }
        }

        /// <summary>Raised to ask for each node to add, until a handler leaves Node null or cancels.</summary>
        public event NodeAddingEventHandler NodeAdding;

        public event NodeEventHandler AfterNodeSelect;

        /// <summary>Fills the top level by asking NodeAdding for node after node.</summary>
        public void LoadDataManually()
        {
            LoadChildren(null);
            Invalidate();
        }

        /// <summary>Bounds (client coordinates) of a cell of a shown node (-1: the whole node).</summary>
        public Rectangle GetCellBounds(Node node, int cellIndex)
        {
            int y = -_scrollY;
            foreach (Node shown in VisibleNodes())
            {
                int h = shown.Height;
                if (shown == node)
                {
                    var r = new Rectangle(0, y, ClientSize.Width, h);
                    NodeTemplate t = TemplateOf(node);
                    if (cellIndex < 0 || t == null || cellIndex >= t.CellTemplates.Count)
                        return r;
                    return t.CellTemplates[cellIndex].GetBounds(ContentBounds(node, r));
                }
                y += h;
            }
            return Rectangle.Empty;
        }

        /// <summary>Replaces the node templates with those of a layout template file (README.md).</summary>
        public void LoadXml(string path)
        {
            var root = TemplateLoader.Load(path, "AdvancedTree");
            var templates = new List<NodeTemplate>();
            foreach (var element in root.Elements())
            {
                var template = (NodeTemplate)TemplateLoader.Create(element, typeof(NodeTemplate).Namespace);
                foreach (var cellElement in element.Elements())
                    template.CellTemplates.Add((Cell)TemplateLoader.Create(cellElement, typeof(NodeTemplate).Namespace));
                templates.Add(template);
            }
            TemplateLoader.Apply(this, root);
            _templates.Clear();
            foreach (NodeTemplate t in templates)
                _templates.Add(t);
            Invalidate();
        }

        internal NodeTemplate TemplateOf(Node node)
        {
            return _templates.Get(node == _selectedNode ? node.SelectedTemplateIndex : node.TemplateIndex);
        }

        internal void NodeRemoved(Node node)
        {
            if (_selectedNode != null && (node == null || IsWithin(_selectedNode, node)))
                _selectedNode = null;
            Invalidate();
        }

        private static bool IsWithin(Node node, Node ancestor)
        {
            for (Node n = node; n != null; n = n.ParentNode)
                if (n == ancestor)
                    return true;
            return false;
        }

        private void LoadChildren(Node parent)
        {
            NodeCollection target = parent == null ? _nodes : parent.Nodes;
            if (parent != null)
                parent.ChildrenLoaded = true;
            if (NodeAdding == null)
                return;
            for (int i = 0; ; i++)
            {
                var e = new NodeAddingEventArgs(parent, i);
                NodeAdding(this, e);
                if (e.Cancel || e.Node == null)
                    break;
                target.Add(e.Node);
            }
            if (parent != null)
                parent.Expanded = true;
        }

        private void Toggle(Node node)
        {
            if (node.Expanded)
                node.Expanded = false;
            else if (!node.ChildrenLoaded && node.Nodes.Count == 0)
                LoadChildren(node);
            else
                node.Expanded = true;
            if (node.Nodes.Count == 0)
                node.Expanded = false;
            Invalidate();
        }

        private IEnumerable<Node> VisibleNodes()
        {
            var stack = new Stack<IEnumerator<Node>>();
            stack.Push(Enumerate(_nodes));
            while (stack.Count > 0)
            {
                IEnumerator<Node> top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                Node node = top.Current;
                yield return node;
                if (node.Expanded)
                    stack.Push(Enumerate(node.Nodes));
            }
        }

        private static IEnumerator<Node> Enumerate(NodeCollection nodes)
        {
            var copy = new List<Node>();
            foreach (Node n in nodes)
                copy.Add(n);
            return copy.GetEnumerator();
        }

        private int Indent(Node node)
        {
            return node.Level * (PlusMinusSize.Width + 2 * PlusMinusMargin.Width);
        }

        private Rectangle PlusMinusBounds(Node node, Rectangle r)
        {
            int x = r.X + Indent(node) + PlusMinusMargin.Width;
            return new Rectangle(x, r.Y + (r.Height - PlusMinusSize.Height) / 2, PlusMinusSize.Width, PlusMinusSize.Height);
        }

        private Rectangle ContentBounds(Node node, Rectangle r)
        {
            int left = Indent(node) + PlusMinusSize.Width + 2 * PlusMinusMargin.Width;
            return new Rectangle(r.X + left, r.Y, r.Width - left, r.Height);
        }

        private int FooterHeight
        {
            get
            {
                if (!ShowFooter || _footer == null)
                    return 0;
                NodeTemplate t = _templates.Get(_footer.TemplateIndex);
                if (t == null)
                    return 0;
                int h = t.Height;
                foreach (Cell cell in t.CellTemplates)
                    h = Math.Max(h, cell.Bounds.Bottom);
                return h;
            }
        }

        private void EnsureVisible(Node node)
        {
            if (node == null)
                return;
            for (Node p = node.ParentNode; p != null; p = p.ParentNode)
                p.Expanded = true;
            int y = 0;
            foreach (Node shown in VisibleNodes())
            {
                if (shown == node)
                {
                    int view = ClientSize.Height - FooterHeight;
                    if (y < _scrollY)
                        _scrollY = y;
                    else if (y + shown.Height > _scrollY + view)
                        _scrollY = y + shown.Height - view;
                    return;
                }
                y += shown.Height;
            }
        }

        private void OnScrollBarChanged(object sender, EventArgs e)
        {
            if (_syncing)
                return;
            _scrollY = _scrollBar.Value;
            Invalidate();
        }

        private void SyncScrollBar(int content, int view)
        {
            if (_scrollBar == null)
                return;
            _syncing = true;
            try
            {
                int max = Math.Max(0, content - view);
                _scrollBar.Minimum = 0;
                _scrollBar.LargeChange = Math.Max(1, view);
                _scrollBar.SmallChange = 16;
                _scrollBar.Maximum = max + _scrollBar.LargeChange - 1;
                _scrollBar.Value = Math.Min(_scrollY, max);
                if (_scrollBar.Parent == this)
                    _scrollBar.SetBounds(ClientSize.Width - _scrollBar.Width, 0, _scrollBar.Width, view);
                _scrollBar.Visible = max > 0;
            }
            finally
            {
                _syncing = false;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            int footer = FooterHeight;
            int view = ClientSize.Height - footer;
            int content = 0;
            foreach (Node node in VisibleNodes())
                content += node.Height;
            _scrollY = Math.Max(0, Math.Min(_scrollY, content - view));
            SyncScrollBar(content, view);
            int width = ClientSize.Width - (_scrollBar != null && _scrollBar.Visible ? _scrollBar.Width : 0);
            int y = -_scrollY;
            foreach (Node node in VisibleNodes())
            {
                int h = node.Height;
                if (y + h > 0 && y < view)
                {
                    var r = new Rectangle(0, y, width, h);
                    NodeTemplate t = TemplateOf(node);
                    if (t != null)
                    {
                        t.DrawBackground(g, r);
                        if (!node.HidePlusMinus)
                            DrawPlusMinus(g, PlusMinusBounds(node, r), node.Expanded);
                        Rectangle content2 = ContentBounds(node, r);
                        foreach (Cell cell in t.CellTemplates)
                            cell.Draw(g, cell.GetBounds(content2), node, ForeColor, Font);
                    }
                }
                y += h;
            }
            if (footer > 0)
            {
                NodeTemplate t = _templates.Get(_footer.TemplateIndex);
                var r = new Rectangle(0, view, ClientSize.Width, footer);
                t.DrawBackground(g, r);
                Node data = _footer.AsNode();
                foreach (Cell cell in t.CellTemplates)
                    cell.Draw(g, cell.GetBounds(r), data, ForeColor, Font);
            }
            base.OnPaint(e);
        }

        private static void DrawPlusMinus(Graphics g, Rectangle r, bool expanded)
        {
            g.FillRectangle(Brushes.White, r);
            g.DrawRectangle(Pens.Gray, r);
            int mid = r.Y + r.Height / 2;
            int center = r.X + r.Width / 2;
            g.DrawLine(Pens.Black, r.X + 2, mid, r.Right - 2, mid);
            if (!expanded)
                g.DrawLine(Pens.Black, center, r.Y + 2, center, r.Bottom - 2);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            int y = -_scrollY;
            foreach (Node node in VisibleNodes())
            {
                int h = node.Height;
                if (e.Y >= y && e.Y < y + h && e.Y < ClientSize.Height - FooterHeight)
                {
                    Rectangle pm = PlusMinusBounds(node, new Rectangle(0, y, ClientSize.Width, h));
                    pm.Inflate(PlusMinusMargin);
                    if (!node.HidePlusMinus && pm.Contains(e.Location))
                        Toggle(node);
                    else
                        SelectedNode = node;
                    return;
                }
                y += h;
            }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (_selectedNode != null && !_selectedNode.HidePlusMinus)
                Toggle(_selectedNode);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            _scrollY -= e.Delta / 4;
            Invalidate();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            return key == Keys.Up || key == Keys.Down || key == Keys.Left || key == Keys.Right || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || !KeyNavigation)
                return;
            var shown = new List<Node>(VisibleNodes());
            int index = _selectedNode == null ? -1 : shown.IndexOf(_selectedNode);
            if (e.KeyCode == Keys.Down && index < shown.Count - 1)
                SelectedNode = shown[index + 1];
            else if (e.KeyCode == Keys.Up && index > 0)
                SelectedNode = shown[index - 1];
            else if (e.KeyCode == Keys.Right && _selectedNode != null && !_selectedNode.Expanded && !_selectedNode.HidePlusMinus)
                Toggle(_selectedNode);
            else if (e.KeyCode == Keys.Left && _selectedNode != null && _selectedNode.Expanded)
                Toggle(_selectedNode);
            else
                return;
            e.Handled = true;
        }
    }
}
