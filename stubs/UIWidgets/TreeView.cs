// Stand-in of UIWidgets (TreeViewCustom<TComponent, TItem>, TreeViewComponentBase<TItem>): a tree view that shows each visible node (children only under expanded nodes, in order) through a component cloned from DefaultItem under Container.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UIWidgets
{
    public class TreeViewComponentBase<TItem> : MonoBehaviour
    {
        public Image Icon;
        public TextAdapter TextAdapter;

        public TreeNode<TItem> Node { get; protected set; }

        /// <summary>
        /// This stub only stores the node and ignores depth; the UIWidgets component also uses the
        /// depth to indent the row.
        /// </summary>
        public virtual void SetData(TreeNode<TItem> node, int depth) => Node = node;

        // Opens or closes the shown node; the tree redraws its rows from the node's change notice.
        public virtual void ToggleNode()
        {
            if (Node != null) Node.IsExpanded = !Node.IsExpanded;
        }

        protected virtual void OnDestroy()
        {
        }
    }

    public class TreeViewCustom<TComponent, TItem> : MonoBehaviour where TComponent : TreeViewComponentBase<TItem>
    {
        public TComponent DefaultItem;
        public Transform Container;

        ObservableList<TreeNode<TItem>> nodes;
        readonly List<TComponent> components = new List<TComponent>();
        bool isInited;

        public virtual void Init()
        {
            if (isInited) return;
            isInited = true;
            if (DefaultItem != null) DefaultItem.gameObject.SetActive(false);
        }

        public ObservableList<TreeNode<TItem>> Nodes
        {
            get => nodes;
            set
            {
                Init();
                if (nodes != null) nodes.OnChange -= UpdateView;
                nodes = value;
                if (nodes != null) nodes.OnChange += UpdateView;
                UpdateView();
            }
        }

        // The nodes shown now, in display order, with their depth.
        public List<KeyValuePair<TreeNode<TItem>, int>> ShownNodes()
        {
            var shown = new List<KeyValuePair<TreeNode<TItem>, int>>();
            if (nodes != null) Collect(nodes, 0, shown);
            return shown;
        }

        static void Collect(ObservableList<TreeNode<TItem>> list, int depth, List<KeyValuePair<TreeNode<TItem>, int>> shown)
        {
            foreach (var node in list)
            {
                if (node == null || !node.IsVisible) continue;
                shown.Add(new KeyValuePair<TreeNode<TItem>, int>(node, depth));
                if (node.IsExpanded && node.Nodes != null) Collect(node.Nodes, depth + 1, shown);
            }
        }

        public virtual void UpdateView()
        {
            var shown = ShownNodes();
            components.RemoveAll(c => c == null);
            Transform parent = Container != null ? Container : (DefaultItem != null && DefaultItem.transform.parent != null ? DefaultItem.transform.parent : transform);
            while (components.Count < shown.Count && DefaultItem != null)
            {
                var component = Instantiate(DefaultItem, parent);
                components.Add(component);
            }
            for (int i = 0; i < components.Count; i++)
            {
                var component = components[i];
                if (i < shown.Count)
                {
                    component.transform.SetSiblingIndex(i);
                    component.gameObject.SetActive(true);
                    component.SetData(shown[i].Key, shown[i].Value);
                }
                else
                {
                    component.gameObject.SetActive(false);
                }
            }
        }

        protected virtual void OnDestroy()
        {
            if (nodes != null) nodes.OnChange -= UpdateView;
        }
    }
}
