// Stand-in for the Syncfusion control library (a paid library): Syncfusion.Windows.Forms.Tools.TreeNodeAdv and
// TreeNodeAdvCollection.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Syncfusion.Windows.Forms.Tools
{
    /// <summary>
    /// A node of a TreeViewAdv: text, colour, user data and child nodes. New nodes are collapsed.
    /// </summary>
    public class TreeNodeAdv
    {
        private readonly TreeNodeAdvCollection nodes;
        private string text = string.Empty;
        private Color textColor = Color.Empty;

        /// <summary>
        /// Creates a node with empty text.
        /// </summary>
        public TreeNodeAdv()
        {
            nodes = new TreeNodeAdvCollection(this, null);
        }

        /// <summary>
        /// Creates a node with the given text.
        /// </summary>
        public TreeNodeAdv(string text)
            : this()
        {
            Text = text;
        }

        /// <summary>
        /// The caption.
        /// </summary>
        public string Text
        {
            get { return text; }
            set
            {
                text = value ?? string.Empty;
                TreeView?.RefreshNodes();
            }
        }

        /// <summary>
        /// Colour of the caption; Color.Empty uses the tree's ForeColor.
        /// </summary>
        public Color TextColor
        {
            get { return textColor; }
            set
            {
                textColor = value;
                TreeView?.Invalidate();
            }
        }

        /// <summary>
        /// User data.
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// The child nodes.
        /// </summary>
        public TreeNodeAdvCollection Nodes
        {
            get { return nodes; }
        }

        /// <summary>
        /// The parent node; null for a root node or a node in no collection.
        /// </summary>
        public TreeNodeAdv Parent { get; internal set; }

        /// <summary>
        /// The tree view that shows this node (through its root), or null.
        /// </summary>
        public TreeViewAdv TreeView
        {
            get
            {
                TreeNodeAdv root = this;
                while (root.Parent != null)
                {
                    root = root.Parent;
                }
                return root.OwnerTree;
            }
        }

        /// <summary>
        /// True when the node is in a tree view and all its ancestors are expanded, so it has a row.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                for (TreeNodeAdv node = Parent; node != null; node = node.Parent)
                {
                    if (!node.Expanded)
                    {
                        return false;
                    }
                }
                return TreeView != null;
            }
        }

        /// <summary>
        /// True when the node has child nodes.
        /// </summary>
        public bool HasChildren
        {
            get { return nodes.Count > 0; }
        }

        /// <summary>
        /// Expands this node and every node below it.
        /// </summary>
        public void ExpandAll()
        {
            SetExpandedDeep();
            TreeView?.RefreshNodes();
        }

        /// <summary>
        /// The tree view when this node is one of its root nodes.
        /// </summary>
        internal TreeViewAdv OwnerTree { get; set; }

        internal bool Expanded { get; set; }

        /// <summary>
        /// Depth of the node: 0 for a root node.
        /// </summary>
        internal int Level
        {
            get
            {
                int level = 0;
                for (TreeNodeAdv node = Parent; node != null; node = node.Parent)
                {
                    level++;
                }
                return level;
            }
        }

        internal void SetExpandedDeep()
        {
            Expanded = true;
            foreach (TreeNodeAdv child in nodes)
            {
                child.SetExpandedDeep();
            }
        }
    }

    /// <summary>
    /// The child nodes of a TreeNodeAdv, or the root nodes of a TreeViewAdv.
    /// </summary>
    public class TreeNodeAdvCollection : IEnumerable<TreeNodeAdv>
    {
        private readonly List<TreeNodeAdv> items = new List<TreeNodeAdv>();
        private readonly TreeNodeAdv ownerNode;
        private readonly TreeViewAdv ownerTree;

        internal TreeNodeAdvCollection(TreeNodeAdv ownerNode, TreeViewAdv ownerTree)
        {
            this.ownerNode = ownerNode;
            this.ownerTree = ownerTree;
        }

        internal int Count
        {
            get { return items.Count; }
        }

        internal TreeNodeAdv this[int index]
        {
            get { return items[index]; }
        }

        /// <summary>
        /// Appends a node (a node can be in one collection only).
        /// </summary>
        public void Add(TreeNodeAdv node)
        {
            items.Add(node);
            node.Parent = ownerNode;
            node.OwnerTree = ownerTree;
            Changed();
        }

        /// <summary>
        /// Removes every node.
        /// </summary>
        public void Clear()
        {
            foreach (TreeNodeAdv node in items)
            {
                node.Parent = null;
                node.OwnerTree = null;
            }
            items.Clear();
            Changed();
        }

        public IEnumerator<TreeNodeAdv> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void Changed()
        {
            TreeViewAdv tree = ownerNode != null ? ownerNode.TreeView : ownerTree;
            tree?.RefreshNodes();
        }
    }
}
