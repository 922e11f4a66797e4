/*
 * Drives one adventure entry button. Hovering previews the action time the entry would cost and
 * shows its location name, a click runs the entry's AVG, and the explore button starts an
 * exploration. Start resolves the button's index once, and every handler uses that index to read
 * AdventureDataArr and this turn's ID lists, so Start must run before any hover or click.
 */
using System;
using System.Linq;
using UnityEngine.UI;
using TMPro;
using Doozy.Engine.UI;
using UnityEngine;
using Doozy.Engine;

public class BtnAdventureUnitCtrl : BtnCtrlParent
{
    AdventurePanel thisPanel;
    int btnIndex;
    UIView thisPanelUIView;

    [SerializeField]
    public GameObject GroupOuterBtnObj;
    [SerializeField]
    public TextMeshProUGUI TextBtnAVG, TextBtnExplore;
    [SerializeField]
    public GameObject BtnExploreObj;
    void Awake()
    {
    }
    private void Start()
    {
        thisPanel = GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.AdventurePanel].GetComponent<AdventurePanel>();
        thisPanelUIView = GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.AdventurePanel].GetComponent<UIView>();

        // In custom mode the index is the button's position in custom_create_units, which matches
        // the order AdventurePanel uses for its data; otherwise it is the sibling order. IndexOf
        // gives -1 if the object is not listed.
        if (thisPanel.is_custom)
        {
            btnIndex = Array.IndexOf(thisPanel.custom_create_units, CachedGameObject());
        }
        else
        {
            btnIndex = CachedTransform().GetSiblingIndex();
        }
    }
    public override void OnBtn()//click this btn
    {
        GlobalValues.GameValues.isCouldRightClick = false;

        GlobalValues.GameValues.AdventureBtnIndex = btnIndex;

        // Only entries in HasAdventureList start their AVG; for any other entry the click has no
        // effect beyond the two assignments above.
        if (GlobalValues.GameValues.PlayerData.HasAdventureList.Any(ListUnit => ListUnit == GlobalValues.GameValues.AdventureDataArr[btnIndex].ID))
        {
            GlobalFuncs.RevertActionTimeImage(false);
            AVGManager aVGManager = new AVGManager();
            aVGManager.AdventureAVGExecute(GlobalValues.GameValues.stateController);
        }

    }

    public void MouseEnter()
    {
        // An ID of -1 means there is no exploration this turn, so the explore button is hidden.
        if (GlobalValues.GameValues.PlayerData.ThisTurnAdventureExploreIDList[btnIndex] != -1)
        {
            BtnExploreObj.SetActive(true);
        }
        else
        {   
            BtnExploreObj.SetActive(false);
        }

        if (!thisPanelUIView.IsHidden&&!thisPanelUIView.IsHiding)
        {
            int needTime = GlobalValues.GameValues.AdventureDataArr[btnIndex].NeedActionTime;
            bool isOverNight = false;
            // A NeedActionTime of 0 means the rest of the day: with a four-slot
            // ACTION_TIME_STATE_ARR and ActionTimeNow 2, it becomes 4 - 2 + 1 = 3.
            if (GlobalValues.GameValues.AdventureDataArr[btnIndex].NeedActionTime == 0)
            {
                needTime = GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length - GlobalValues.GameValues.PlayerData.ActionTimeNow +1;
            }

            // A cost that runs past the last slot is capped to what remains and flagged as
            // overnight. For example, with four slots, ActionTimeNow 3 and a need of 3, 6 > 5, so
            // needTime becomes 2.
            if (needTime + GlobalValues.GameValues.PlayerData.ActionTimeNow > GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length + 1)
            {
                isOverNight = true;
                needTime = GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length - GlobalValues.GameValues.PlayerData.ActionTimeNow + 1;
            }

            // The preview runs after a 0.01 second delay and rechecks that the panel is still
            // active and not hiding, since it may have closed in between.
            UnityEngine.Events.UnityAction timer = () => {
                if (GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.AdventurePanel].activeInHierarchy&&!thisPanelUIView.IsHidden && !thisPanelUIView.IsHiding)
                {                   
                    GlobalFuncs.ActionTimePreview(needTime, isOverNight);
                }
            };
            GlobalFuncs.RunMyCoroutine(thisPanel.gameObject, timer, 0.01f);

            // This is always empty here, so the label shows only the entry's localized name,
            // looked up as its ID plus _name.
            string modeNowText = "";

            GlobalFuncs.SetText(GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.Location], GlobalValues.GameObjs.TextTableResLoadDic["AdventureInfo".ToLower()].GetFieldTextForLanguage(GlobalValues.GameValues.AdventureDataArr[btnIndex].ID.ToString()+"_name", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE))
                + modeNowText, false, true);
        }
        else
        {
            MouseExit();
        }
    }

    public void MouseExit()
    {
        GlobalFuncs.RevertActionTimeImage(false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.Location], "", false, true);
        GroupOuterBtnObj.SetActive(false);
    }

    private void OnEnable()
    {
    }

    public void ExploreOnBtn()
    {
        GlobalValues.GameValues.NowExploreID = GlobalValues.GameValues.PlayerData.ThisTurnAdventureExploreIDList[btnIndex];
        GlobalValues.GameValues.NowExploreNodeID = 0;
        // The callback reads btnIndex when it runs. It spends the entry's NeedActionTime, logs
        // LeftActionTime, realigns the time state, fires time events and returns to the main
        // panel.
        GlobalValues.GameValues.ThisExploreEndAction = (Transform tra) =>
        {
            //探索後離開即消耗時間
            GlobalValues.GameValues.PlayerActionNow = GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.ADVENTURE;
            GlobalValues.GameValues.stateController.DealLeftTime(GlobalValues.GameValues.AdventureDataArr[btnIndex].NeedActionTime);

            GlobalFuncs.SystemMsgAddWords("玩家選擇了探索並已離開(已消耗" + GlobalValues.GameValues.PlayerData.LeftActionTime.ToString() + "點的時間)", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            // animeTimeStateArr is indexed by the position of TimeNow in ACTION_TIME_STATE_ARR, so
            // the two arrays must line up.
            GlobalValues.GameValues.stateController.TimeStateNow = GlobalValues.GameValues.stateController.animeTimeStateArr[Array.IndexOf(GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR, GlobalValues.GameValues.PlayerData.TimeNow)];
            GlobalValues.GameValues.stateController.HandleTimeEvent();

            GlobalFuncs.ReturnMainPanel();
        };
        GlobalFuncs.OpenBefeorePanel(GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.BeforeExplorePanel],"Normal");
    }
}
