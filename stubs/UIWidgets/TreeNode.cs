// Stand-in of UIWidgets.TreeNode<TItem>: a tree node that keeps its item, child nodes and expanded/visible flags and raises OnChange when they change.
namespace UIWidgets
{
    public class TreeNode<TItem> : IObservable
    {
        TItem item;
        ObservableList<TreeNode<TItem>> nodes;
        bool isExpanded, isVisible;

        public event OnChange OnChange;

        public TreeNode(TItem nodeItem, ObservableList<TreeNode<TItem>> nodeNodes = null, bool nodeIsExpanded = false, bool nodeIsVisible = true)
        {
            item = nodeItem;
            isExpanded = nodeIsExpanded;
            isVisible = nodeIsVisible;
            Nodes = nodeNodes;
        }

        public TItem Item { get => item; set { item = value; Changed(); } }

        public ObservableList<TreeNode<TItem>> Nodes
        {
            get => nodes;
            set
            {
                if (nodes != null) nodes.OnChange -= Changed;
                nodes = value;
                if (nodes != null)
                {
                    nodes.OnChange += Changed;
                    foreach (var child in nodes) child.Parent = this;
                }
                Changed();
            }
        }

        public bool IsExpanded { get => isExpanded; set { if (isExpanded != value) { isExpanded = value; Changed(); } } }
        public bool IsVisible { get => isVisible; set { if (isVisible != value) { isVisible = value; Changed(); } } }

        public TreeNode<TItem> Parent { get; set; }

        public int Depth { get { int d = 0; for (var p = Parent; p != null; p = p.Parent) d++; return d; } }

        void Changed()
        {
            if (nodes != null) foreach (var child in nodes) child.Parent = this;
            OnChange?.Invoke();
        }
    }
}
