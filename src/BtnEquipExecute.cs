/*
 * Confirms the choices made on the equipment screen. It equips every slot whose pending ID differs
 * from the worn one and rebuilds chip bonuses from the chip slots. It then refreshes the visible
 * lists and rolls the stability loss stored in EquipDownBugs. Afterward it returns to fight or
 * explore mode, or runs the normal dialogue flow. OnEnable sets which type labels are shown,
 * depending on the mode and test flags.
 */
using Doozy.Engine.UI;
using System;
using System.Collections.Generic;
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

public class BtnEquipExecute : BtnCtrlParent
{
    private int equipmentCounts;

    void Awake()
    {
        // Slot count equals the number of EquipmentType_ENUM names, matching the indexes of
        // EquipNowList and EquipmentPanelLastChooseIDList.
        equipmentCounts = Enum.GetNames(typeof(GAME_PARAMETER.EquipmentType_ENUM)).Length;

    }
    public override void OnBtn()
    {

        bool isEquipSet = true;

        //判斷是要變換裝備 還是保持現狀
        GlobalValues.GameValues.BeforeEquipmentCheckHPPercent = (float)GlobalValues.GameValues.PlayerData.NowHP / (float)GlobalFuncs.GetHPMax();


        if (GlobalValues.GameValues.IsExploreMode == false && GlobalValues.GameValues.IsFight == false)
        {
            GlobalValues.GameValues.PlayerActionNow = GAME_PARAMETER.PlayerAction_ENUM.EQUIPEMNT;
        }

        GlobalFuncs.SystemMsgAddWords("目前玩家選擇執行裝備", SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

        GlobalValues.GameValues.EquipmentNowNewList = new List<int>();

        for (int i = 0; i < equipmentCounts; i++)
        {
            // Only slots whose pending ID differs are equipped and added to EquipmentNowNewList.
            // isEquipSet stays true only when no slot changed.
            if (GlobalValues.GameValues.PlayerData.EquipNowList[i] != GlobalValues.GameValues.EquipmentPanelLastChooseIDList[i])
            {
                isEquipSet = false;
                GlobalValues.GameValues.EquipmentsClassList[i].Equip(GlobalValues.GameValues.PlayerData, GlobalValues.GameValues.EquipmentPanelLastChooseIDList[i]);
                GlobalValues.GameValues.EquipmentNowNewList.Add(GlobalValues.GameValues.EquipmentPanelLastChooseIDList[i]);
            }


        }


        Transform TransUsedChipGroup = GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Group_UsedChip].transform;

    
        // First every inserted chip's bonus is taken away and its slot index cleared. The second
        // loop then adds bonuses back only for chips in the UI slots, so bonuses are not counted
        // twice.
        for (int i = 0; i < GlobalValues.GameValues.PlayerData.HasChipList.Count; i++)
        {
            if (GlobalValues.GameValues.PlayerData.HasChipList[i].InsertIndex>=0)
            {
                var tmpItemSetAttr = new ItemSetAttr();
                tmpItemSetAttr.SetItemAttr(GlobalValues.GameValues.PlayerData, ItemDataType_ENUM.CHIP, GlobalValues.GameValues.PlayerData.HasChipList[i].ID, ValueSet_ENUM.MINUS);
            }

            GlobalValues.GameValues.PlayerData.HasChipList[i].InsertIndex = -1;
        }



        // Group_UsedChip needs at least ChipMax children. A negative PlayerDataChipIndex marks an
        // empty slot.
        for (int i = 0; i < GlobalValues.GameValues.PlayerData.ChipMax; i++)
        {

            var tmpBtnUsedChipUnit = TransUsedChipGroup.GetChild(i).GetComponent<BtnUsedChipUnit>();
            if (tmpBtnUsedChipUnit.PlayerDataChipIndex >= 0)
            {
                GlobalValues.GameValues.PlayerData.HasChipList[tmpBtnUsedChipUnit.PlayerDataChipIndex].InsertIndex = i;
                var tmpItemSetAttr = new ItemSetAttr();
                tmpItemSetAttr.SetItemAttr(GlobalValues.GameValues.PlayerData, ItemDataType_ENUM.CHIP, GlobalValues.GameValues.PlayerData.HasChipList[tmpBtnUsedChipUnit.PlayerDataChipIndex].ID, ValueSet_ENUM.PLUS);
            }
        }

        GlobalFuncs.ShowAllPlayerData();



        int EquipmentPanelCount = GlobalValues.GameObjs.EquipmentPanelObjsDict[GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentListPanel].transform.childCount;
        GlobalValues.GameValues.isFirstInEquipPanel = true;
        GlobalValues.GameValues.IsFirstInitUsedChipPanel = true;
        for (int i = 0; i < EquipmentPanelCount; i++)
        {
            if (GlobalValues.GameObjs.EquipmentPanelObjsDict[GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentListPanel].transform.GetChild(i).gameObject.activeSelf)
            {
                GlobalValues.GameObjs.EquipmentPanelObjsDict[GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentListPanel].transform.GetChild(i).gameObject.GetComponent<EquipmentPanel>().updateNewData();
            }

        }

        // Integer Random.Range excludes its upper bound, so +1 makes Item2 reachable. A range of
        // (1, 3) yields 1, 2 or 3.
        int random = UnityEngine.Random.Range(EQUIPMENT_PARAMETER.EQUIPED_DOWN_BUGS_RANGE.Item1, EQUIPMENT_PARAMETER.EQUIPED_DOWN_BUGS_RANGE.Item2 + 1);

        if (isEquipSet)
        {
            random = 0;
        }

        GlobalFuncs.SystemMsgAddWords("機器人換完裝備會下降穩定值:" + "\n" + random, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        // With the EQUIP_BUGS_DOWN debuff, a roll at or below EQUIPED_DOWN_BUG_RATE multiplies the
        // loss. For example, 2 with a multiple of 3 becomes 6.
        if (GlobalValues.GameValues.PlayerData.HasDebuffList.Find(x => x.ID == (int)DEBUFF_PARAMETER.TYPE_ENUM.EQUIP_BUGS_DOWN) != null)
        {
            GlobalFuncs.SystemMsgAddWords("機器人因為不穩定所以有機率增強低穩定值," + "\n" + "機率是:" + DEBUFF_PARAMETER.EQUIPED_DOWN_BUG_RATE, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            if (UnityEngine.Random.Range(0f, 1f) <= DEBUFF_PARAMETER.EQUIPED_DOWN_BUG_RATE)
            {
                random = random * DEBUFF_PARAMETER.EQUIPED_DOWN_BUG_MULTIPLE;
                GlobalFuncs.SystemMsgAddWords("機器人中了機率陷入減少穩定值加" + DEBUFF_PARAMETER.EQUIPED_DOWN_BUG_MULTIPLE + "倍的狀況," + "\n" + "穩定值將會改為下降:" + random, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            }
            else
            {
                GlobalFuncs.SystemMsgAddWords("機器人未中了陷入減少穩定值加" + DEBUFF_PARAMETER.EQUIPED_DOWN_BUG_MULTIPLE + "倍的狀況", SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            }


        }

        // Zeroed again after the debuff roll, so an unchanged loadout always records 0 even though
        // the roll and its log messages still run.
        if (isEquipSet)
        {
            random = 0;
        }

        GlobalValues.GameValues.EquipDownBugs = random;


        if (GlobalValues.GameValues.IsFight == true || GlobalValues.GameValues.IsExploreMode == true || GlobalValues.GameValues.IsFightTest == true)
        {
            var tmp = GlobalValues.GameValues.PlayerActionNow;

            if (GlobalValues.GameValues.IsFight)
            {
                GameValues.FightManager.FightScene.gameObject.SetActive(true);
                GameValues.FightManager.FightScene.FightSceneUIView.Show();
                GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(false);
            }
            if (GlobalValues.GameValues.IsExploreMode)
            {
                GlobalValues.GameObjs.ExploreObjsDict[GameObjs.ExploreObjsDict_ENUM.AllObjsGroup1].SetActive(true);
                GlobalValues.GameObjs.ExploreObjsDict[GameObjs.ExploreObjsDict_ENUM.AllObjsGroup1].GetComponent<Doozy.Engine.UI.UIView>().Show();

                GlobalValues.GameValues.ExploreManager.CheckAllCouldChosenNode();

            }

            // The fight data is re-initialised in both fight and explore mode, after the explore
            // nodes are checked.
            GlobalValues.GameValues.FightManager.FightSceneInitPlayerData(false);



            

            GlobalFuncs.ReturnMainPanel();






        }
        else
        {
            // Outside fight, explore and fight-test, confirming moves the normal dialogue flow on
            // instead of returning to the main panel.
            new AVGManager().NormalAVGExecute();
        }

        GlobalFuncs.ShowAllPlayerData();



        // The changes are applied, so the execute button stays disabled until a new choice enables
        // it.
        GlobalValues.GameObjs.EquipmentPanelObjsDict[GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentBtnExecute].GetComponent<Button>().interactable = false;

    }



    private void OnEnable()
    {

        Transform transform = GlobalValues.GameObjs.EquipmentPanelObjsDict[GameObjs.EquipmentPanelObjsDict_ENUM.Group_Btns_Type].transform;
        int count = transform.childCount;
        for (int i = 0; i < count; i++)
        {
            var tmp = transform.GetChild(i);
            var label = tmp.GetComponent<BtnEquipmentLabel>();

            // In explore or fight mode without test flags, equipment labels are hidden and
            // non-equipment labels are shown and clicked automatically. With a test flag set, the
            // labels keep their current state.
            if (GlobalValues.GameValues.IsExploreMode || GlobalValues.GameValues.IsFight)
            {

                if (GlobalValues.GameValues.IsExploreTest)
                {
                    GlobalValues.GameValues.isCouldRightClick = true;//治證測試用
                }


                if (GlobalValues.GameValues.IsFightTest == false && GlobalValues.GameValues.IsExploreTest==false)
                {
                    GlobalValues.GameValues.isCouldRightClick = true;
                    if (label.IsEquipment)
                    {
                        label.CachedGameObject().SetActive(false);
                    }
                    else
                    {
                        label.CachedGameObject().SetActive(true);
                        UnityAction tmpAction = () =>
                        {
                            label.btn.onClick.Invoke();
                           return;
                        };
                        // The click goes through RunMyCoroutine with 0.1f rather than firing
                        // straight away.
                        GlobalFuncs.RunMyCoroutine(label.CachedGameObject(), tmpAction, 0.1f);

                    }

                }






            }
            else
            {
                // Outside explore and fight, every type label is shown.
                label.CachedGameObject().SetActive(true);
            }


            
        }


    }



}
