/*
 * Defines the data shapes behind the sample tree: a serializable sprite-and-name record, and the
 * parent item that stores a group's Hashtable and renders it. The parent item raises
 * PropertyChanged and the obsolete OnChange together whenever a property really changes. Display
 * switches a shared row component into its parent layout before handing the Hashtable to
 * CreateListParent.
 */
using System.Collections;
using System.ComponentModel;
using UIWidgets;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

/// <summary>
/// 建立基礎列內容
/// </summary>
[System.Serializable]
public class TreeViewMySampleDataChild
{
    /// <summary>
    /// 子戰隊大頭旗圖樣=>單一獨立控制
    /// </summary>
    [SerializeField]
    public Sprite Flag;

    /// <summary>
    /// 子戰隊名稱
    /// </summary>
    [SerializeField]
    public string Name;

}




/// <summary>
/// A parent row item whose constructor only stores the Hashtable, so Name and Countries keep their
/// defaults and no change event fires at construction.
/// </summary>
[System.Serializable]
public class TreeViewMySampleItemParent : ITreeViewMySampleItem, INotifyPropertyChanged
{


    /// <summary>
    /// 父戰隊名稱
    /// </summary>
    [SerializeField]
    private string name;



    [SerializeField]
    private int countries;




    public string Name
    {
        get
        {
            return name;
        }

        set
        {
            // Each setter compares first, so assigning the same value raises nothing.
            if (name != value)
            {
                name = value;
                NotifyPropertyChanged("Name");
            }
        }
    }

    public int Countries
    {
        get
        {
            return countries;
        }

        set
        {
            if (countries != value)
            {
                countries = value;
                NotifyPropertyChanged("Countries");
            }
        }
    }


    Hashtable parentUnitData;

    public Hashtable ParentUnitData
    {
        get
        {
            return parentUnitData;
        }

        set
        {
            if (parentUnitData != value)
            {
                parentUnitData = value;
                NotifyPropertyChanged("ParentUnitData");
            }
        }
    }



    /// <summary>
    /// Occurs when value changed.
    /// </summary>
    [System.Obsolete("Use PropertyChanged.")]
    public event OnChange OnChange = delegate { };

    /// <summary>
    /// Occurs when property changed.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged = delegate { };



    public TreeViewMySampleItemParent(Hashtable data)
    {
        parentUnitData = data;
    }
    protected void NotifyPropertyChanged(string propertyName)
    {
        // Both events start with an empty delegate, so they can be invoked without a null check
        // even when nothing has subscribed.
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        OnChange();
    }

    /// <summary>
    /// Display the Parent specified component .
    /// </summary>
    /// <param name="component">Component.</param>
    public void Display(TreeViewMySampleComponent component)
    {
        component.MyParentObj.SetActive(true);
        component.MyChildObj.SetActive(false);
        // The same component can also show a child row, so Display sets both sub-objects every
        // time and clears the row background to alpha 0.
        component.gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        component.gameObject.GetComponent<CreateListParent>().assignUnitUnitValues(component.MyParentObj, ParentUnitData);
    }


}
