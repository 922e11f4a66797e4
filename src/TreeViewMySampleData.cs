/*
 * Builds a two-level tree of sample groups and their entries from Hashtable records and gives it
 * to the TreeViewMySample widget each time the object is enabled. It also drives optional paging
 * controls. Awake wires the left and right buttons to PageBtn, which moves the clamped page
 * number, updates the button states and the page label, and then calls the WhenPageChangeDo hook.
 * OnEnable reinitialises the tree, loads GetData, and refreshes the paging group only when every
 * paging object is assigned and IsPages is set. Subclasses override GetData and WhenPageChangeDo
 * to supply their own data and react to page turns.
 */
using System.Collections;
using System.Collections.Generic;
using UIWidgets;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class TreeViewMySampleData : MyMonoBehaviour
{
    [SerializeField]
    [FormerlySerializedAs("tree")]
    protected TreeViewMySample TreeViewMySample = null;

    public bool IsPages = true;

    public int onePageNumber = 5;

    /// <summary>
    /// Every assignment is clamped into 1..pages, and when pages is below 1 the second check lifts
    /// the result back to 1: pages 0 and value 5 give 0 and then 1. Because ++ and -- go through
    /// this setter, stepping past either end leaves the page where it was.
    /// </summary>
    protected int pageNowNumber { get { return _pageNowNumber; } set { if (value <= 0) { _pageNowNumber = 1; } else if (value > pages) { _pageNowNumber = pages; } else { _pageNowNumber = value; } if (_pageNowNumber <= 0) { _pageNowNumber = 1; } else if (_pageNowNumber > pages) { _pageNowNumber = pages; } } }

    /// <summary>
    /// This is the upper bound for pageNowNumber and for enabling the right button, and it starts
    /// at 1.
    /// </summary>
    protected int pages = 1;



    /// <summary>
    /// GetData reuses these fields but gives each group new instances, because
    /// TreeViewMySampleItemParent keeps the Hashtable reference it is given, so sharing one would
    /// make every parent show the last group's data.
    /// </summary>
    public System.Collections.Hashtable parentUnitData;

    public List<System.Collections.Hashtable> childData;

    public GameObject GroupPagesObj;
    public GameObject BtnLeftObj;
    public GameObject BtnRightObj;
    public GameObject TextPageNowObj;
    public GameObject TextPageMaxObj;




    private int _pageNowNumber = 1;


    public void Awake()
    {

        // The left button starts disabled because the page starts at 1, while the right button
        // keeps its state until OnEnable or PageBtn sets it.
        if (BtnLeftObj != null && BtnLeftObj.GetComponent<Button>() != null)
        {
            UnityEngine.Events.UnityAction leftAction = () =>
            {
                PageBtn(GlobalValues.GeneralValues.Direct_ENUM.left);
            };
            BtnLeftObj.GetComponent<Button>().onClick.AddListener(leftAction);
            BtnLeftObj.GetComponent<Button>().interactable = false;
        }
        if (BtnRightObj != null && BtnRightObj.GetComponent<Button>() != null)
        {
            UnityEngine.Events.UnityAction rightAction = () =>
            {
                PageBtn(GlobalValues.GeneralValues.Direct_ENUM.right);
            };
            BtnRightObj.GetComponent<Button>().onClick.AddListener(rightAction);

        }
    }
    /// <summary>
    /// Moves one page and relies on the setter to clamp, then sets the button states from the new
    /// page. With pages 3, pressing right on page 2 gives page 3, which enables left and disables
    /// right; with a single page both buttons end up disabled.
    /// </summary>
    public void PageBtn(GlobalValues.GeneralValues.Direct_ENUM direction)
    {
        if (direction == GlobalValues.GeneralValues.Direct_ENUM.left)
        {
            this.pageNowNumber--;

        }
        else if (direction == GlobalValues.GeneralValues.Direct_ENUM.right)
        {
            this.pageNowNumber++;
        }

        if (pageNowNumber <= 1)
        {
            BtnLeftObj.GetComponent<Button>().interactable = false;
            if (pages == 1)
            {
                BtnRightObj.GetComponent<Button>().interactable = false;
            }
            else
            {
                BtnRightObj.GetComponent<Button>().interactable = true;
            }
        }
        else if (pageNowNumber >= pages)
        {
            if (pages == 1)
            {
                BtnLeftObj.GetComponent<Button>().interactable = false;
            }
            else
            {
                BtnLeftObj.GetComponent<Button>().interactable = true;
            }
            BtnRightObj.GetComponent<Button>().interactable = false;
        }
        else
        {
            BtnLeftObj.GetComponent<Button>().interactable = true;
            BtnRightObj.GetComponent<Button>().interactable = true;

        }
        // The label is rewritten and the hook called even when a press at either end left the page
        // unchanged.
        TextPageNowObj.GetComponent<TMPro.TextMeshProUGUI>().text = "" + pageNowNumber;
        WhenPageChangeDo();
    }

    /// <summary>
    /// An empty hook for subclasses, called after every button press so they can reload content for
    /// pageNowNumber.
    /// </summary>
    public virtual void WhenPageChangeDo()
    {

    }


    /// <summary>
    /// Init demo data.
    /// </summary>
    public void OnEnable()
    {
        // Init runs before Nodes is assigned, and Nodes gets freshly built data on every enable.
        TreeViewMySample.Init();
        TreeViewMySample.Nodes = GetData();
        // When the stored page exceeds the page count, it is pulled back and the whole enable
        // sequence runs again; with the count unchanged, the second pass skips this branch.
        if (pageNowNumber > pages)
        {
            pageNowNumber = pages;
            OnEnable();
        }



        // 更改頁碼顯示
        // 如果有指定到元素書存在，就設定翻頁相關資訊
        if (null != GroupPagesObj
        && null != BtnLeftObj
        && null != BtnRightObj
        && null != TextPageNowObj
        && null != TextPageMaxObj
        && true == IsPages
        )
        {
            // A count of zero or less hides the whole paging group, but the button and label
            // updates below still run.
            if (pages <= 0)
            {
                GroupPagesObj.SetActive(false);
            }
            else
            {
                GroupPagesObj.SetActive(true);
            }

            // 按鈕開關控制
            if (pages <= 1)
            {
                // With one page or fewer neither direction is available; the later branches match
                // the state table in PageBtn.
                BtnLeftObj.GetComponent<Button>().interactable = false;
                BtnRightObj.GetComponent<Button>().interactable = false;
            }
            else if (pageNowNumber <= 1)
            {
                BtnLeftObj.GetComponent<Button>().interactable = false;
                BtnRightObj.GetComponent<Button>().interactable = true;
            }
            else if (pageNowNumber >= pages)
            {
                BtnLeftObj.GetComponent<Button>().interactable = true;
                BtnRightObj.GetComponent<Button>().interactable = false;
            }
            else
            {
                BtnLeftObj.GetComponent<Button>().interactable = true;
                BtnRightObj.GetComponent<Button>().interactable = true;
            }

            /// Set Page Data
            TextPageNowObj.GetComponent<TMPro.TextMeshProUGUI>().text = "" + pageNowNumber;

            TextPageMaxObj.GetComponent<TMPro.TextMeshProUGUI>().text = "" + pages;
        }
    }

    #region Optional
    /// <summary>
    /// 取得資料
    /// </summary>
    /// <returns>The data.</returns>
    protected virtual ObservableList<TreeNode<ITreeViewMySampleItem>> GetData()
    {


        // Returns two parent nodes, the first with two children and the second with three. The
        // repeated child value still yields its own node, since entries are only appended.
        var items = new ObservableList<TreeNode<ITreeViewMySampleItem>>();

        ///////////////////////
        parentUnitData = new Hashtable();
        childData = new List<Hashtable>();

        parentUnitData.Add("TextMesh_ParentName", "xa11 Series");

        Hashtable tempPerOne = new Hashtable();
        tempPerOne.Add("TextMesh_ChildName", "1234");
        childData.Add(tempPerOne);

        tempPerOne = new Hashtable();
        tempPerOne.Add("TextMesh_ChildName", "2234");
        childData.Add(tempPerOne);
        items.Add(Node(new TreeViewMySampleItemParent(parentUnitData), ChildDatasConvert(childData)));

        /////////
        parentUnitData = new Hashtable();
        childData = new List<Hashtable>();

        parentUnitData.Add("TextMesh_ParentName", "xxx Series2222");

        tempPerOne = new Hashtable();
        tempPerOne.Add("TextMesh_ChildName", "12222234");
        childData.Add(tempPerOne);

        tempPerOne = new Hashtable();
        tempPerOne.Add("TextMesh_ChildName", "223333334");
        childData.Add(tempPerOne);

        tempPerOne = new Hashtable();
        tempPerOne.Add("TextMesh_ChildName", "223333334");
        childData.Add(tempPerOne);

        items.Add(Node(new TreeViewMySampleItemParent(parentUnitData), ChildDatasConvert(childData)));
        ///////




        return items;


    }
    #endregion Optional

    /// <summary>
    /// Wraps each Hashtable in a TreeViewMySampleChild leaf, keeping list order. An empty list
    /// gives an empty child list, and a null list throws on Count.
    /// </summary>
    protected static ObservableList<TreeNode<ITreeViewMySampleItem>> ChildDatasConvert(List<Hashtable> data)
    {
        var items = new ObservableList<TreeNode<ITreeViewMySampleItem>>();

        for (int i = 0; i < data.Count; i++)
        {
            items.Add(Node(new TreeViewMySampleChild(data[i]), null));
        }

        return items;
    }

    /// <summary>
    /// One factory gives every node the same two flags, and leaves pass null for their children.
    /// </summary>
    protected static TreeNode<ITreeViewMySampleItem> Node(ITreeViewMySampleItem item, ObservableList<TreeNode<ITreeViewMySampleItem>> nodes = null)
    {
        return new TreeNode<ITreeViewMySampleItem>(item, nodes, false, true);
    }

}
