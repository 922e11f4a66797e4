using System.ComponentModel;
using UnityEngine;

/// <summary>
/// Item of the game's tree view (parent row or child row). Display fills the shared row component;
/// a change of the item raises PropertyChanged so the row redraws.
/// </summary>
public interface ITreeViewMySampleItem : UIWidgets.IObservable, INotifyPropertyChanged
{
    void Display(TreeViewMySampleComponent component);
}

/// <summary>
/// Pooled component that shows one child item of the tree view.
/// </summary>
public interface ITreeViewMySampleMultipleComponent
{
    /// <summary>
    /// 從池中取一個實例放到parent下
    /// </summary>
    ITreeViewMySampleMultipleComponent IInstance(Transform parent);

    /// <summary>
    /// 設定顯示的資料
    /// </summary>
    void SetData(ITreeViewMySampleItem item);
}
