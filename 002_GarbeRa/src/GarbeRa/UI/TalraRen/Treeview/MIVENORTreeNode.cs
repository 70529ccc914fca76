using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using GarbeRa.Services.Constants;

namespace GarbeRa.UI.TalraRen.Treeview
{
    /// <summary>
    /// One item of the project navigator (MIVENORTreeView): a folder, script, table, log, chart or
    /// a result preview. NodeType holds what the item is on disk; the rest is how it is shown.
    /// </summary>
    public class MIVENORTreeNode
    {
        private bool _expanded;

        public MIVENORTreeNode()
        {
            Nodes = new MIVENORTreeNodeCollection(this);
        }

        /// <summary>The project item behind the node: id, name, path, type, reference info.</summary>
        public ProjectDirectoryInfo NodeType { get; set; }

        public string Text { get; set; } = string.Empty;

        public Bitmap Icon { get; set; }

        /// <summary>The icon shown while the node is expanded.</summary>
        public Bitmap ExpandedIcon { get; set; }

        /// <summary>Depth in the tree, 0 for a root.</summary>
        public int? Level { get; set; } = 0;

        /// <summary>Extra data of a result node (the result model of the command that made it).</summary>
        public object Tag { get; set; }

        /// <summary>True for a node that shows a command result rather than a project item.</summary>
        public bool IsPreviewScreen { get; set; }

        /// <summary>Columns hidden when the node's table opens.</summary>
        public List<int> columnsHidden { get; set; } = new List<int>();

        public MIVENORTreeNodeCollection Nodes { get; }

        public MIVENORTreeNode ParentNode { get; internal set; }

        /// <summary>The navigator that shows the node, once it is in one.</summary>
        public MIVENORTreeView TreeView
        {
            get
            {
                var node = this;
                while (node.ParentNode != null)
                {
                    node = node.ParentNode;
                }
                return node.OwnerTreeView;
            }
        }

        internal MIVENORTreeView OwnerTreeView { get; set; }

        public bool IsRoot => ParentNode == null;

        public string Name => NodeType?.Name ?? Text;

        /// <summary>The path of the item on disk.</summary>
        public string FullPath => NodeType?.Url ?? string.Empty;

        public bool Expanded
        {
            get => _expanded;
            set
            {
                if (_expanded == value) return;
                _expanded = value;
                TreeView?.OnNodeExpandedChanged(this);
            }
        }

        public void Expand() => Expanded = true;

        public void Collapse() => Expanded = false;

        /// <summary>Expands every parent and scrolls the navigator so the node can be seen.</summary>
        public void EnsureVisible()
        {
            for (var parent = ParentNode; parent != null; parent = parent.ParentNode)
            {
                parent.Expanded = true;
            }
            TreeView?.ScrollToNode(this);
        }

        public override string ToString() => Text;
    }

    /// <summary>
    /// The children of a node (or the roots of a navigator). Adding a node sets its parent;
    /// every change repaints the navigator.
    /// </summary>
    public class MIVENORTreeNodeCollection : Collection<MIVENORTreeNode>
    {
        private readonly MIVENORTreeNode _owner;
        private readonly MIVENORTreeView _ownerView;

        public event System.EventHandler<ObservableListModified<MIVENORTreeNode>> ItemsAdded;
        public event System.EventHandler<ObservableListModified<MIVENORTreeNode>> ItemsRemoved;

        internal MIVENORTreeNodeCollection(MIVENORTreeNode owner)
        {
            _owner = owner;
        }

        internal MIVENORTreeNodeCollection(MIVENORTreeView ownerView)
        {
            _ownerView = ownerView;
        }

        private MIVENORTreeView View => _ownerView ?? _owner?.TreeView;

        public void AddRange(IEnumerable<MIVENORTreeNode> nodes)
        {
            var added = new List<MIVENORTreeNode>(nodes);
            foreach (var node in added)
            {
                Attach(node);
                Items.Add(node);
            }
            ItemsAdded?.Invoke(this, new ObservableListModified<MIVENORTreeNode>(added));
            View?.OnNodesChanged();
        }

        private void Attach(MIVENORTreeNode node)
        {
            node.ParentNode = _owner;
            node.OwnerTreeView = _ownerView;
        }

        protected override void InsertItem(int index, MIVENORTreeNode item)
        {
            Attach(item);
            base.InsertItem(index, item);
            ItemsAdded?.Invoke(this, new ObservableListModified<MIVENORTreeNode>(new[] { item }));
            View?.OnNodesChanged();
        }

        protected override void SetItem(int index, MIVENORTreeNode item)
        {
            Attach(item);
            base.SetItem(index, item);
            View?.OnNodesChanged();
        }

        protected override void RemoveItem(int index)
        {
            var view = View;
            var item = this[index];
            base.RemoveItem(index);
            ItemsRemoved?.Invoke(this, new ObservableListModified<MIVENORTreeNode>(new[] { item }));
            view?.OnNodesChanged();
        }

        protected override void ClearItems()
        {
            var view = View;
            var removed = new List<MIVENORTreeNode>(Items);
            base.ClearItems();
            ItemsRemoved?.Invoke(this, new ObservableListModified<MIVENORTreeNode>(removed));
            view?.OnNodesChanged();
        }
    }
}
