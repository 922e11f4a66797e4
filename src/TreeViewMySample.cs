/*
 * Holds the data for one leaf row of the tree view and defines the tree view type that binds
 * TreeViewMySampleComponent to ITreeViewMySampleItem. Display switches the row to its child
 * visuals, makes the row's background Image transparent, and passes the Hashtable to
 * CreateListParent. Setting ChildUnitData raises both PropertyChanged and the obsolete OnChange,
 * so bound rows redraw.
 */
using System;
using System.Collections;
using UIWidgets;
using UnityEngine;
[Serializable]
public class TreeViewMySampleChild : ITreeViewMySampleItem, System.ComponentModel.INotifyPropertyChanged
{
    [SerializeField]
    Hashtable childUnitData;
    public Hashtable ChildUnitData
    {
        get
        {
            return childUnitData;
        }
        set
        {
            // The comparison is by reference, so changing entries inside the same Hashtable raises
            // no event.
            if (childUnitData != value)
            {
                childUnitData = value;
                NotifyPropertyChanged("ChildUnitData");
            }
        }
    }

    [Obsolete("Use PropertyChanged.")]
    public event OnChange OnChange = () => { };
    /// <summary>
    /// Both events start with empty handlers, so raising them with no subscribers does not throw.
    /// </summary>
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = (x, y) => { };
    public TreeViewMySampleChild(Hashtable data)
    {
        // The constructor sets the field directly and raises no change event.
        childUnitData = data;
    }
    protected void NotifyPropertyChanged(string propertyName)
    {
        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        OnChange();
    }
    public void Display(TreeViewMySampleComponent component)
    {
        component.MyParentObj.SetActive(false);
        component.MyChildObj.SetActive(true);
        component.gameObject.GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 0);
        // The row object must carry a CreateListParent component for this call.
        component.gameObject.GetComponent<CreateListParent>().assignUnitUnitValues(component.MyChildObj, ChildUnitData);
    }
}
public class TreeViewMySample : TreeViewCustom<TreeViewMySampleComponent, ITreeViewMySampleItem>
{

}
