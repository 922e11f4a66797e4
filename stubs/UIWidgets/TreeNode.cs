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
            // Setting Nodes here only rewires change events; UIWidgets' TreeNode also makes itself
            // each child's Parent, which this stub lacks.
            set
            {
                if (nodes != null) nodes.OnChange -= Changed;
                nodes = value;
                if (nodes != null) nodes.OnChange += Changed;
                Changed();
            }
        }

        public bool IsExpanded { get => isExpanded; set { if (isExpanded != value) { isExpanded = value; Changed(); } } }
        public bool IsVisible { get => isVisible; set { if (isVisible != value) { isVisible = value; Changed(); } } }

        void Changed() => OnChange?.Invoke();
    }
}
