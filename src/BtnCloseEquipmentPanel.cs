/*
 * Closes the equipment screen and throws away unconfirmed choices. Each slot's pending choice is
 * reset to the currently worn ID, the worn surfaces are reapplied, and the panel flags are set
 * back to their first-entry state. The used chip slots are refreshed and the execute button is
 * disabled. Afterward the explore group or the fight scene is brought back, depending on the mode.
 */
using Doozy.Engine.UI;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using GlobalValues;
using static GlobalValues.GAME_PARAMETER;
using static GlobalValues.SETTING_PARAMETER;
using static GlobalValues.SYSTEM_PARAMETER;
using static GlobalValues.GeneralValues;
using UnityEngine.UI.Extensions;
using UnityEngine.EventSystems;

public class BtnCloseEquipmentPanel : BtnCtrlParent
{
    public override void OnBtn()
    {

        // The loop runs once per EquipmentType_ENUM name, so both lists need at least that many
        // entries.
        for (int i = 0; i < System.Enum.GetNames(typeof(EquipmentType_ENUM)).Length; i++)
        {
            GlobalValues.GameValues.EquipmentPanelLastChooseIDList[i] = GlobalValues.GameValues.PlayerData.EquipNowList[i];

            GlobalFuncs.EquipSurface(GlobalValues.GameValues.PlayerData.EquipNowList[i]);
            // Passes EquipNowList[1] on every pass, not entry i.
            GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.PlayerData.EquipNowList[1]);
        }

        GlobalValues.GameValues.isFirstInEquipPanel = true;
        GlobalValues.GameValues.IsFirstInitUsedChipPanel = true;
        // There is nothing left to confirm, so the execute button is disabled.
        GlobalValues.GameObjs.EquipmentPanelObjsDict[GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentBtnExecute].GetComponent<Button>().interactable = false;

        Transform TransUsedChipGroup = GlobalValues.GameObjs.EquipmentPanelObjsDict[GameObjs.EquipmentPanelObjsDict_ENUM.Group_UsedChip].transform;

        for (int i = 0; i < TransUsedChipGroup.childCount; i++)
        {
            TransUsedChipGroup.GetChild(i).GetComponent<BtnUsedChipUnit>().UpdateData();
        }




        // Replaces whatever action was set for the end of the hide animation with one that does
        // nothing.
        GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentPanel].GetComponentInChildren<Doozy.Engine.UI.UIView>().HideBehavior.OnFinished.Action = obj => { return; };



        if (GlobalValues.GameValues.IsExploreMode)
        {
            var tmp = GlobalValues.GameValues.PlayerActionNow;

            GlobalValues.GameObjs.ExploreObjsDict[GameObjs.ExploreObjsDict_ENUM.AllObjsGroup1].SetActive(true);
            GlobalValues.GameObjs.ExploreObjsDict[GameObjs.ExploreObjsDict_ENUM.AllObjsGroup1].GetComponent<Doozy.Engine.UI.UIView>().Show();



        }

        if (GlobalValues.GameValues.IsFight)
        {
            var tmp = GlobalValues.GameValues.PlayerActionNow;

            GameValues.FightManager.FightScene.gameObject.SetActive(true);
            GameValues.FightManager.FightScene.FightSceneUIView.Show();
            // During a fight the settings button is hidden while the fight scene is shown.
            GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(false);
        }




        // Every equipment list tab is marked so it treats the next visit as a first entry.
        for (int i = 0; i < GlobalValues.GameObjs.EquipmentPanelObjsDict[GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentListPanel].transform.childCount; i++)
        {
            GlobalValues.GameObjs.EquipmentPanelObjsDict[GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentListPanel].transform.GetChild(i).GetComponent<EquipmentPanel>().isFistInTheLabel = true;
        }


    }



}
