/*
 * Closes the quest description panel when pressed, then marks every entry of the player's quest
 * new-tip list as not new and hides the main panel's new-quest tip object.
 */
using Doozy.Engine;
using Doozy.Engine.UI;
using Doozy.Engine.UI.Animation;
using SimpleJSON;
using PixelCrushers.DialogueSystem;
using UIWidgets;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>  
/// 關閉面板按鈕事件(要自己加上UIView)
/// </summary>
public class BtnCloseQuestPanel : BtnCtrlParent
{
    /// <summary>
    /// 按下按鈕
    /// </summary>
    public override void OnBtn()
    {
        //關閉面板
        GlobalValues.GameObjs.QuestPanelObjsDict[GlobalValues.GameObjs.QuestPanelObjsDict_ENUM.DescriptionPanel].GetComponent<UIView>().Hide(true);

        //更改任務提示
        for (int i = 0; i < GlobalValues.GameValues.PlayerData.HasQuestNewTipList.Count; i++)
        {
            // Entries are overwritten by index rather than removed, so the list keeps one value
            // per quest slot, which QuestPanel reads with the same index.
            GlobalValues.GameValues.PlayerData.HasQuestNewTipList[i] = (int)GlobalValues.QUEST_PARAMETER.QUEST_NEW_ENUM.NOT_NEW;
        }

        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.NewQuestTip].SetActive(false);
    }
}
