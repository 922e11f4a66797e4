/*
 * A row view bound to one item. Setting Item moves the PropertyChanged subscription from the old
 * item to the new one and redraws. UpdateView hands drawing to the item's Display, or clears the
 * Icon and text when there is no item.
 */
using System.ComponentModel;
using UIWidgets;
using UnityEngine;
public class TreeViewMySampleComponent : TreeViewComponentBase<ITreeViewMySampleItem>
{
    ITreeViewMySampleItem item;
    public ITreeViewMySampleItem Item
    {
        get
        {
            return item;
        }
        set
        {
            if (item != null)
            {
                // Unsubscribing keeps the previous item from redrawing this row after the row is
                // bound to another item.
                item.PropertyChanged -= UpdateView;
            }
            item = value;
            if (item != null)
            {
                item.PropertyChanged += UpdateView;
            }
            UpdateView(null, null);
        }
    }
    public GameObject MyParentObj;
    public GameObject MyChildObj;
    public override void SetData(TreeNode<ITreeViewMySampleItem> node, int depth)
    {
        base.SetData(node, depth);
        // A null node clears the row.
        Item = (node == null) ? null : node.Item;
    }
    protected virtual void UpdateView(object sender = null, PropertyChangedEventArgs ev = null)
    {
        if (Item == null)
        {
            Icon.sprite = null;
            TextAdapter.text = string.Empty;
            return;
        }
        Item.Display(this);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Unsubscribes so the item no longer calls UpdateView on a destroyed component.
        if (item != null)
        {
            item.PropertyChanged -= UpdateView;
        }
    }
}
