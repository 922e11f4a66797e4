/*
 * Drives one quest list entry. On pointer enter it records its index as the last chosen quest,
 * fills the description panel from the sorted quest data at that index, and shows the panel. The
 * index is the button's sibling index taken in Start, so it relies on the entries being laid out
 * in the same order as GlobalValues.GameValues.SortedQuestPanelDataList, which QuestPanel fills.
 * Start also saves the anchored position, and OnEnable snaps the entry back to it on later
 * enables.
 */
using Doozy.Engine;
using Doozy.Engine.UI;
using SimpleJSON;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
  

/// <summary> 
/// 任務按鈕
/// </summary>
public class BtnQuestUnit : MyMonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// 按鈕索引 
    /// </summary>
    private int btnIndex = 0;

    /// <summary>
    /// 有初始化過
    /// </summary>
    private bool isInit = false;

    /// <summary>
    /// 初始座標
    /// </summary>
    private Vector2 oPos = new Vector2();


    #region 滑鼠移動顯示文字 
    /// <summary>
    /// 滑鼠Hover
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        OnMouseOver();
    }

    /// <summary>
    /// 當[滑鼠]開始hover
    /// </summary>
    public void OnMouseOver()
    {
        // Recorded on every hover, including hovers over locked entries.
        GlobalValues.GameValues.QuestBtnLastChosenIndex = btnIndex;

        //顯示任務提示Description
        if ((string)GlobalValues.GameValues.SortedQuestPanelDataList[btnIndex]["Textmesh_title"] != GlobalValues.QUEST_PARAMETER.NO_DATA_STR)
        { 
           // The description key is the quest ID followed by EVENT_DATA, looked up in the language
           // read from settings.
           GlobalFuncs.SetText(GlobalValues.GameObjs.QuestPanelObjsDict[GlobalValues.GameObjs.QuestPanelObjsDict_ENUM.DescriptionContent], GlobalValues.GameObjs.TextTableResLoadDic[GlobalValues.QUEST_PARAMETER.CLASS_NAME.ToLower()].GetFieldTextForLanguage(GlobalValues.GameValues.SortedQuestPanelDataList[btnIndex]["ID"] + GlobalValues.QUEST_PARAMETER.EVENT_DATA, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), true, true);
        }
        else
        {
            GlobalFuncs.SetText(GlobalValues.GameObjs.QuestPanelObjsDict[GlobalValues.GameObjs.QuestPanelObjsDict_ENUM.DescriptionContent], GlobalValues.QUEST_PARAMETER.NO_DATA_STR, false, true);
        }
        GlobalValues.GameObjs.QuestPanelObjsDict[GlobalValues.GameObjs.QuestPanelObjsDict_ENUM.DescriptionPanel].GetComponent<UIView>().Show(false);
    }

    /// <summary>
    /// 滑鼠離開
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    { 
    }
    #endregion

    //使按鈕位置跟前一個產生的位子一樣 從結束頁回來會有偏移
    private void Start()
    {
        // Start runs once per object, so the index is fixed at the first start and is not re-read
        // if the entry is moved later.
        btnIndex = CachedTransform().GetSiblingIndex();

        // Only the first recorded position is kept; this is the position OnEnable restores.
        if (!isInit)
        {
            oPos = CachedGameObject().GetComponent<RectTransform>().anchoredPosition;
        }

        isInit = true;
    }

    //還原本來位置
    private void OnEnable()
    {
        // In Unity, OnEnable runs before Start on the first activation, so isInit is still false
        // and nothing is restored; later enables restore the position saved in Start.
        if (isInit)
        {
            RectTransform thisrect = CachedGameObject().GetComponent<RectTransform>();
            if (thisrect.anchoredPosition != oPos)
                thisrect.anchoredPosition = oPos;
        }
    }
}
