/*
 * Keeps a buff or debuff list of the player in step with a row of icon objects under a UI group,
 * where child k of the group shows entry k of the list. The constructor binds the list, the group
 * and a resource prefix from the runtime subclass. Add appends data and an icon. RemoveAt drops
 * the data at once but plays a hide animation first. Only after that animation and a 0.5 s delay
 * does OnComplete reconcile icons with data, and it is run once per child.
 */
using System;
using System.Collections.Generic;
using Doozy.Engine.UI;
using UnityEngine;
using UnityEngine.UI;

public class BuffAndDebuffHandleParent
{
    protected List<PlayerHasBuffAndDeBuffListUnit> DataList;
    protected Transform ListTra;
    protected string kindStr = "";

    /// <summary>
    /// DataList is the player's own list object, not a copy, so every change made here changes
    /// player data. Any subclass other than DebuffHandle is treated as a buff handler.
    /// </summary>
    public BuffAndDebuffHandleParent()
    {
        if (this.GetType() == typeof(DebuffHandle))
        {
            kindStr = "Debuff";
            DataList = GlobalValues.GameValues.PlayerData.HasDebuffList;
            ListTra = GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_Debuff].transform;
        }
        else
        {
            kindStr = "Buff";
            DataList = GlobalValues.GameValues.PlayerData.HasBuffList;
            ListTra = GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_Buff].transform;
        }
    }

    public void Add(int ID, bool isJustAddImage = false)
    {
        string searchResStr;

        if (isJustAddImage == false)
        {
            PlayerHasBuffAndDeBuffListUnit dataUnit = new PlayerHasBuffAndDeBuffListUnit();
            dataUnit.ID = ID;

            // Only BuffHandle reads BuffData, so debuffs get no LeftDay and no same-type
            // replacement.
            if (this.GetType() == typeof(BuffHandle))
            {
                // 找到對於的buff剩餘日數據
                BuffData findData = Array.Find(GlobalValues.GameValues.BuffDataArr, x => x.ID == ID);
                // A missing BuffData leaves LeftDay at its default. The type check in the loop below
                // then removes nothing.
                if (findData == null)
                {
                    string errorTxt = "BuffData找不到ID為[" + ID.ToString() + "]的資料";
                    GlobalFuncs.SystemMsgAddWords(errorTxt, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(errorTxt);
                }
                else
                {
                    dataUnit.LeftDay = findData.Day;
                }

                // 如果有相同buff(屬性)的話先把前面一個刪掉
                for (int i = 0; i < DataList.Count; i++)
                {
                    BuffData tempdata = Array.Find(GlobalValues.GameValues.BuffDataArr, x => x.ID == DataList[i].ID);
                    if (tempdata == null)
                    {
                        string errorTxt = "BuffData找不到ID為[" + DataList[i].ID.ToString() + "]的資料";
                        GlobalFuncs.SystemMsgAddWords(errorTxt, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(errorTxt);
                    }
                    else
                    {
                        if (findData != null && findData.Type == tempdata.Type)
                        {
                            // RemoveAt shifts later entries down by one, so --i revisits the same
                            // index. It also starts hiding child i, which relies on the children
                            // still matching list order.
                            RemoveAt(i);
                            --i;
                        }
                    }
                }
            }

            DataList.Add(dataUnit);
        }

        // 生成圖片
        GameObject instanceImage = UnityEngine.Object.Instantiate(GlobalValues.GameObjs.PrefabResLoadDic[(kindStr + "_Image").ToLower()]);

        // Keys are lowercased. For kindStr "Debuff" and ID 3, the prefab key is "debuff_image" and
        // the sprite key is "debuff_3", and a missing key makes the dictionary indexer throw.
        searchResStr = (kindStr + "_").ToLower() + ID.ToString();
        instanceImage.GetComponentInChildren<Image>().sprite = GlobalValues.GameObjs.SprResLoadDic[searchResStr.ToLower()];
        // SetParent with worldPositionStays false appends the icon as the last child, matching the
        // entry just appended to DataList.
        instanceImage.transform.SetParent(ListTra, false);
    }

    public void RemoveAt(int index, bool isJustRemoveImage = false)
    {
        if (isJustRemoveImage == false)
        {
            DataList.RemoveAt(index);
        }
        // The child at the same index is taken as the icon of the removed entry. With
        // isJustRemoveImage true, the data list is left as it is.
        Transform removeTargetTra = ListTra.GetChild(index);

        UIView removeTargetView = removeTargetTra.GetComponentInChildren<UIView>();

        // The action is set before Hide so that it is in place when the hide animation finishes.
        // It destroys the icon, then after 0.5 s runs OnComplete as many times as there are
        // children at that moment.
        removeTargetView.HideBehavior.OnFinished.Action = (clickedGameObject) =>
        {
            UnityEngine.Object.Destroy(removeTargetTra.gameObject);
            // 延遲，ui上到隱藏會有一段動畫延遲
            UnityEngine.Events.UnityAction OnTimeComplete = () =>
            {
                for (int i = ListTra.childCount, j = 0; j < i; j++)
                {
                    OnComplete();
                }
            };
            GlobalFuncs.RunMyCoroutine(ListTra.gameObject, OnTimeComplete, 0.5f);
        };

        removeTargetView.Hide(false);


    }

    /// <summary>
    /// 用來校正ListTra的內容與DataList的內容
    /// </summary>
    private void OnComplete()
    {
        for (int i = ListTra.childCount, k = 0; k < i; k++)
        {
            Transform temp = ListTra.GetChild(k);
            // Children past the end of DataList are surplus and are destroyed.
            if (k >= DataList.Count)
            {
                UnityEngine.Object.Destroy(temp.gameObject);
            }
            else
            {
                // The entry ID is read from the digits after the last '_' in the sprite name, so
                // "buff_12" gives 12. A non-numeric tail makes int.Parse throw.
                string[] tempArr = temp.GetComponentInChildren<Image>().sprite.name.Split('_');
                if (int.Parse(tempArr[tempArr.Length - 1]) != DataList[k].ID)
                {
                    temp.GetComponentInChildren<Image>().sprite = GlobalValues.GameObjs.SprResLoadDic[(kindStr + "_" + DataList[k].ID.ToString()).ToLower()];
                }
            }
        }
        for (int i = 0; i < DataList.Count; i++)
        {
            // Object.Destroy takes effect at frame end, so children destroyed by the first loop
            // are still counted here.
            int childCount = ListTra.childCount;
            if (childCount < DataList.Count)
            {
                // Only a shortfall of exactly one icon is filled, by an image-only Add for
                // DataList[i]. That icon lands last, and a later OnComplete pass corrects its
                // sprite if it differs from the last entry.
                if (childCount == DataList.Count - 1)
                {
                    Add(DataList[i].ID, true);
                }
            }
        }
    }

}

public class BuffHandle : BuffAndDebuffHandleParent
{
    public void CheckBuffListValue(int type)
    {

    }
}
