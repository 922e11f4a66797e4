/*
 * Builds the tree data for this view as a single node. Its parent item wraps an empty Hashtable,
 * and its children come from a one-element list holding another empty Hashtable.
 */
using System.Collections;
using System.Collections.Generic;
using UIWidgets;

/// <summary>
/// 按鈕前綴List樹狀圖更新顯示
/// </summary>
public class DaySkipTreeView : TreeViewMySampleData
{
    /// <summary> 
    /// 重新初始化List資訊(設定每個item的資料)
    /// </summary>
    protected override ObservableList<UIWidgets.TreeNode<ITreeViewMySampleItem>> GetData()
    {
        ObservableList<UIWidgets.TreeNode<ITreeViewMySampleItem>> treeItems = new ObservableList<UIWidgets.TreeNode<ITreeViewMySampleItem>>();

        // parentUnitData and childData are replaced on every call, so nothing from an earlier
        // build carries over.
        parentUnitData = new Hashtable();
        childData = new List<Hashtable>();

        Hashtable DataUnit = new Hashtable();
        childData.Add(DataUnit);    

        treeItems.Add(Node(new TreeViewMySampleItemParent(parentUnitData), ChildDatasConvert(childData)));

        return treeItems;
    }
}//class
