// Stand-in for the commercial DevComponents tree control library (not served here): only the
// members the configurator calls. It keeps the node tree and layout settings; it draws nothing.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.Tree
{
    public enum eNodeLayout
    {
        MapLayout,
        DiagramLayout
    }

    public enum eDiagramFlow
    {
        TopToBottom,
        LeftToRight,
        RightToLeft,
        BottomToTop
    }

    public enum eMapFlow
    {
        Spread,
        TopToBottom,
        BottomToTop,
        LeftToRight,
        RightToLeft
    }

    public class NodeCollection : IEnumerable
    {
        private readonly List<Node> nodes = new List<Node>();

        public int Count
        {
            get { return nodes.Count; }
        }

        public Node this[int index]
        {
            get { return nodes[index]; }
        }

        public void Add(Node node)
        {
            nodes.Add(node);
        }

        public void AddRange(Node[] range)
        {
            nodes.AddRange(range);
        }

        public int IndexOf(Node node)
        {
            return nodes.IndexOf(node);
        }

        public void RemoveAt(int index)
        {
            nodes.RemoveAt(index);
        }

        public void Clear()
        {
            nodes.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return nodes.GetEnumerator();
        }
    }

    public class Node
    {
        public Node()
        {
            Nodes = new NodeCollection();
        }

        public NodeCollection Nodes { get; private set; }

        public string Text { get; set; }

        public Control HostedControl { get; set; }

        public ContextMenu ContextMenu { get; set; }
    }

    /// <summary>
    /// Has no members in this stub, unlike the DevComponents library, where a connector carries
    /// line settings such as its color and width.
    /// </summary>
    public class NodeConnector
    {
    }

    /// <summary>
    /// Has no members in this stub, unlike the DevComponents library, where a style carries node
    /// colors, fonts and borders.
    /// </summary>
    public class ElementStyle
    {
    }

    public class TreeGX : Control
    {
        private int updating;

        public TreeGX()
        {
            Nodes = new NodeCollection();
        }

        public NodeCollection Nodes { get; private set; }

        public Node SelectedNode { get; set; }

        public eNodeLayout LayoutType { get; set; }

        public eDiagramFlow DiagramLayoutFlow { get; set; }

        public eMapFlow MapLayoutFlow { get; set; }

        public void BeginUpdate()
        {
            updating++;
        }

        public void EndUpdate()
        {
            updating--;
            RecalcLayout();
        }

        public void RecalcLayout()
        {
            if (updating == 0)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// The area a hosted control may take: the given bounds, no wider than the tree.
        /// </summary>
        public Rectangle GetLayoutRectangle(Rectangle bounds)
        {
            return new Rectangle(bounds.Location, new Size(System.Math.Min(bounds.Width, ClientSize.Width), bounds.Height));
        }
    }
}
