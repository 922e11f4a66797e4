/*
 * Restores the game session from loaded save data and drives the loading screen until every
 * resource load has finished. InitGame resets per-session values in GlobalValues.GameValues and
 * rebuilds the per-equipment-type lists. It then applies saved button and panel states, copies
 * saved dialogue variables into the Dialogue System's Lua variables, picks the background views
 * for the current time, rebuilds the buff and debuff displays, and restores the date digits and
 * audio volumes. loadRes queues addressable loads by label into the shared resource dictionaries.
 * The Bootstrap coroutine polls LoadTaskList each frame and calls loadResCompleted once every task
 * reports IsDone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Doozy.Engine.UI;
using PixelCrushers.DialogueSystem;

public partial class GameInit : MyMonoBehaviour
{
    /// <summary>
    /// 初始化遊戲
    /// </summary>
    public static void InitGame()
    {
        GlobalValues.GameValues.isGameOver = false;

        GlobalValues.GameValues.GotJobMoneyNow = 0;
        GlobalValues.GameValues.GotJobPointNow = 0;
        // The outer index of these lists is the equipment type; they start empty and get one inner
        // list per type in the loop below.
        GlobalValues.GameValues.HasEquipmentWithTypeList = new List<List<int>> { };
        GlobalValues.GameValues.HasConceptListWithTypeList = new List<List<int>> { };
        GlobalValues.GameValues.EquipmentPanelLastChooseIDList = new List<int> { };
        GlobalValues.GameValues.EquipmentPanelLastChosenKind = 0;

        GlobalValues.GameValues.NowDisplayInventionList = new List<List<List<InventionData>>> { };

        // The number of equipment types sets how many slots each per-type list gets; EquipNowList
        // must hold at least this many entries, or the index on the worn-item read throws.
        int tmpTypeCount = Enum.GetNames(typeof(GlobalValues.GAME_PARAMETER.EquipmentType_ENUM)).Length;

        //讀取穿在身上的裝備，並加入清單中
        for (int i = 0; i < tmpTypeCount; i++)
        {
            // One empty list per type is created first, so the ownership pass below can add to
            // HasEquipmentWithTypeList[type] directly.
            GlobalValues.GameValues.HasEquipmentWithTypeList.Add(new List<int> { });
            int tmpDataNow = GlobalValues.GameValues.PlayerData.EquipNowList[i];
            // The equipment panel's remembered choice for each type starts as the item currently
            // worn in that type.
            GlobalValues.GameValues.EquipmentPanelLastChooseIDList.Add(tmpDataNow);

            GlobalValues.GameValues.HasConceptListWithTypeList.Add(new List<int> { });//塞入長度，確保之後Add會有東西

            GlobalValues.GameValues.NowDisplayInventionList.Add(new List<List<InventionData>> { });
        }
        // The object is built only for what its constructor does and is then discarded; it runs
        // after every per-type concept slot exists.
        new UpdatePlayerConcept();

        //讀取玩家擁有的裝備，並加入清單中(EquipTypeHasList(for事件Buff功能，且為整批類型玩家的持有裝備))
        {
            int length = GlobalValues.GameValues.PlayerData.HasEquipmentList.Count;
            for (int i = 0; i < length; i++)
            {
                // The type is the second character of the ID's decimal text; for example, ID 31205
                // gives "31205".Substring(1,1) = "1", so type 1. An ID with fewer than two
                // characters makes Substring throw.
                int tmpValue = int.Parse(GlobalValues.GameValues.PlayerData.HasEquipmentList[i].ID.ToString().Substring(1, 1));
                // A type digit at or above the type count has no slot, so that item is left out of
                // the per-type lists.
                if (tmpValue < tmpTypeCount)
                {
                    GlobalValues.GameValues.HasEquipmentWithTypeList[tmpValue].Add(GlobalValues.GameValues.PlayerData.HasEquipmentList[i].ID);
                }
            }
        }


        //初始化設定按鈕
        foreach (var item in GlobalValues.GameValues.PlayerData.SetActiveDict.ToDictionary(i => i.Key, i => i.Value))
        {
            // Saved keys that don't name a member of the panel enum are skipped, so stale keys in
            // old saves do no harm here.
            if (Enum.TryParse(item.Key, out GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM tmpEnum_SetActive))
            {
                // Looking up an enum member that has no registered object throws
                // KeyNotFoundException.
                GameObject tmpGObj_SetActive = GlobalValues.GameObjs.SetActivePanelObjsDict[
                (GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM)Enum.Parse(typeof(GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM), (item.Key).ToString())];
                Button tmpBtn_SetActive = tmpGObj_SetActive.GetComponent<Button>();

                // The key's first underscore-separated segment decides the mode. An "Active_..."
                // key, or an object without a Button, is shown or hidden. Any other key only sets
                // the button's interactable, so a locked button stays visible but greyed.
                if (item.Key.Split('_')[0] != "Active" && tmpBtn_SetActive != null)
                {
                    tmpBtn_SetActive.interactable = GlobalValues.GameValues.PlayerData.SetActiveDict[item.Key];
                }
                else
                {
                    tmpGObj_SetActive.SetActive(GlobalValues.GameValues.PlayerData.SetActiveDict[item.Key]);
                }
            }
        }

        //初始化通關設定按鈕
        foreach (var item in GlobalValues.GameValues.AchievementData.SetActiveDict.ToDictionary(i => i.Key, i => i.Value))
        {
            if (Enum.TryParse(item.Key, out GlobalValues.GameObjs.AchievementSetActivePanelObjsDict_ENUM tmpEnum_AchievementSetActivePanelObjsDict))
            {
                GameObject tmpGObj_SetActive = GlobalValues.GameObjs.AchievementSetActivePanelObjsDict[
                (GlobalValues.GameObjs.AchievementSetActivePanelObjsDict_ENUM)Enum.Parse(typeof(GlobalValues.GameObjs.AchievementSetActivePanelObjsDict_ENUM), (item.Key).ToString())];
                Button tmpBtn_SetActive = tmpGObj_SetActive.GetComponent<Button>();

                // Unlike the player pass, a button entry here is also forced visible before its
                // interactable flag is set from the achievement data.
                if (item.Key.Split('_')[0] != "Active" && tmpBtn_SetActive != null)
                {
                    tmpGObj_SetActive.SetActive(true);
                    tmpBtn_SetActive.interactable = GlobalValues.GameValues.AchievementData.SetActiveDict[item.Key];
                }
                else
                {
                    tmpGObj_SetActive.SetActive(GlobalValues.GameValues.AchievementData.SetActiveDict[item.Key]);
                }
            }
        }

        // Any panel object that has no saved entry at all defaults to locked. A button becomes
        // non-interactable and any other object is hidden.
        foreach (var item in GlobalValues.GameObjs.SetActivePanelObjsDict.ToDictionary(i => i.Key, i => i.Value))
        {
            // The key is matched by the enum member's name, which is the same form the saved
            // dictionary keys are parsed from above.
            if (!GlobalValues.GameValues.PlayerData.SetActiveDict.ContainsKey(Enum.GetName(typeof(GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM), item.Key)))
            {
                GameObject tmpGObj_SetActive = GlobalValues.GameObjs.SetActivePanelObjsDict[item.Key];
                Button tmpBtn_SetActive = tmpGObj_SetActive.GetComponent<Button>();

                if (tmpBtn_SetActive != null)
                {
                    tmpBtn_SetActive.interactable = false;
                }
                else
                {
                    tmpGObj_SetActive.SetActive(false);
                }
            }
        }

        //初始化對話變數
        foreach (PixelCrushers.DialogueSystem.Variable item in PixelCrushers.DialogueSystem.DialogueManager.databaseManager.masterDatabase.variables)
        {
            // Saved values are strings, so each is converted according to the type declared for
            // the variable in the dialogue database.
            if (GlobalValues.GameValues.PlayerData.DialogueVarDict.ContainsKey(item.Name))
            {
                if (item.Type == FieldType.Number)
                {
                    // Integer text is stored as an int; anything else is parsed as a float with
                    // the invariant culture, so "1.5" reads the same on every locale, and
                    // non-numeric text throws FormatException.
                    if (int.TryParse(GlobalValues.GameValues.PlayerData.DialogueVarDict[item.Name], out int tmpIntValue))
                        DialogueLua.SetVariable(item.Name, tmpIntValue);
                    else
                        DialogueLua.SetVariable(item.Name, float.Parse(GlobalValues.GameValues.PlayerData.DialogueVarDict[item.Name],
                        System.Globalization.CultureInfo.InvariantCulture));
                }
                else if (item.Type == FieldType.Text)
                {
                    DialogueLua.SetVariable(item.Name, GlobalValues.GameValues.PlayerData.DialogueVarDict[item.Name]);

                    if (item.Name == "PlayerName")
                    {
                        // The player name is also written to the Display Name field of actor "0",
                        // so the dialogue shows the saved name.
                        DialogueLua.SetActorField("0", "Display Name", GlobalValues.GameValues.PlayerData.DialogueVarDict[item.Name]);
                    }
                }
                else if (item.Type == FieldType.Boolean)
                {
                    bool tmpBoolValue = false;
                    // Only the text "true", in any letter case, gives true; every other saved
                    // value, including "1", gives false.
                    if (GlobalValues.GameValues.PlayerData.DialogueVarDict[item.Name].ToLower() == "true")
                    {
                        tmpBoolValue = true;
                    }

                    DialogueLua.SetVariable(item.Name, tmpBoolValue);
                }
            }
            else
            {
                // A variable missing from the save keeps its database value, and that value is
                // written back as text, so the dictionary covers every database variable
                // afterwards.
                GlobalValues.GameValues.PlayerData.DialogueVarDict.Add(item.Name, DialogueLua.GetVariable(item.Name).luaValue.ToString());
            }

            // PwrSave and IdolSync are read back from Lua after either branch, so PlayerData
            // matches the value that is now in Lua.
            if (item.Name == "PwrSave")
            {
                GlobalValues.GameValues.PlayerData.PwrSave = DialogueLua.GetVariable(item.Name).asInt;
            }

            if (item.Name == "IdolSync")
            {
                GlobalValues.GameValues.PlayerData.IdolSync = DialogueLua.GetVariable(item.Name).asInt;
            }
        }


        UIView tmpUIView1, tmpUIView2, tmpUIView3, tmpExploreBGView;
        // The views are found by child position: children 1 to 3 of Group_BG_Main and child 1 of
        // the adventure BG. Reordering those hierarchies changes which view each variable holds.
        tmpUIView1 = GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main].transform.GetChild(1).GetComponentInChildren<UIView>();
        tmpUIView2 = GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main].transform.GetChild(2).GetComponentInChildren<UIView>();
        tmpUIView3 = GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main].transform.GetChild(3).GetComponentInChildren<UIView>();
        tmpExploreBGView = GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.BG].transform.GetChild(1).gameObject.GetComponentInChildren<UIView>();
        

        // At or past VALUE_2, view 2 and FX child 2 are shown and the explore background appears;
        // FX child 3 is turned off in every branch.
        if (GlobalValues.GameValues.PlayerData.TimeNow >= GlobalValues.TimeStateValues.TIME_NOW_BG_VALUE_2)
        {
            tmpUIView2.InstantShow();
            tmpUIView1.InstantHide();
            tmpUIView3.InstantHide();
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(0).gameObject.SetActive(false);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(1).gameObject.SetActive(false);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(2).gameObject.SetActive(true);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(3).gameObject.SetActive(false);

            tmpExploreBGView.InstantShow();
        }
        else if (GlobalValues.GameValues.PlayerData.TimeNow >= GlobalValues.TimeStateValues.TIME_NOW_BG_VALUE_1 &&
            GlobalValues.GameValues.PlayerData.TimeNow < GlobalValues.TimeStateValues.TIME_NOW_BG_VALUE_2)
        {
            // In the middle band, view 1 and FX child 1 are shown, while the explore background
            // view is left in whatever state it was in.
            tmpUIView2.InstantHide();
            tmpUIView1.InstantShow();
            tmpUIView3.InstantHide();
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(0).gameObject.SetActive(false);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(1).gameObject.SetActive(true);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(2).gameObject.SetActive(false);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(3).gameObject.SetActive(false);
        }
        else if (GlobalValues.GameValues.PlayerData.TimeNow <= GlobalValues.TimeStateValues.TIME_NOW_BG_VALUE_1)
        {
            // Below VALUE_1, all three views are hidden and FX child 0 is shown. When VALUE_1 is
            // below VALUE_2, a TimeNow equal to VALUE_1 has already matched the middle branch.
            tmpUIView2.InstantHide();
            tmpUIView1.InstantHide();
            tmpUIView3.InstantHide();
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(0).gameObject.SetActive(true);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(1).gameObject.SetActive(false);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(2).gameObject.SetActive(false);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(3).gameObject.SetActive(false);

            tmpExploreBGView.InstantHide();
        }

        //初始化裝備眾表層
        for (int i = 0; i < GlobalValues.GameValues.PlayerData.EquipNowList.Count; i++)
        {
            // Each worn item's visuals are applied, one equipment slot after another.
            GlobalFuncs.EquipSurface(GlobalValues.GameValues.PlayerData.EquipNowList[i]);

            // 如果璧櫃清單沒有這個穿戴裝備，手動加入
            if (!GlobalValues.GameValues.AchievementData.EquipmentList.Contains(GlobalValues.GameValues.PlayerData.EquipNowList[i]))
            {
                // A worn item is added to the achievement equipment list if it is missing, so the
                // list holds everything the player has worn.
                GlobalValues.GameValues.DataManager.AddAchivementDataList(GlobalValues.GameValues.AchievementData.EquipmentList, GlobalValues.GameValues.PlayerData.EquipNowList[i]);
            }
        }
        // This reads the item worn at index 1, so EquipNowList needs at least two entries.
        GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.PlayerData.EquipNowList[1], 0, 0, 0);

        GlobalFuncs.CheckJobBtn();

        GlobalFuncs.RobotMaterial("null", "");

        GlobalFuncs.ShowAllPlayerData();

        // The dialogue log starts empty for the restored session.
        GlobalValues.GameValues.AVGLogList.Clear();

        //清除Debuff區Debuff顯示
        foreach (Transform child in GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_Debuff].transform.Cast<Transform>().ToList())
        {
            // The children are copied with ToList before destroying, so the destroy does not
            // change the collection being looped over. DestroyImmediate removes them before the
            // saved debuffs below add new icons.
            GameObject.DestroyImmediate(child.gameObject);
        }

        //刷新玩家Debuff
        DebuffHandle debuffHandle = new DebuffHandle();
        for (int i = 0; i < GlobalValues.GameValues.PlayerData.HasDebuffList.Count; i++)
        {
            // Each saved debuff is added again by ID through DebuffHandle, which rebuilds the
            // icons that were just removed.
            debuffHandle.Add(GlobalValues.GameValues.PlayerData.HasDebuffList[i].ID, true);
        }

        //清除buff區buff顯示
        GlobalFuncs.DestroyChildren(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_Buff].transform, false);

        //刷新玩家Buff
        BuffHandle buffHandle = new BuffHandle();
        for (int i = 0; i < GlobalValues.GameValues.PlayerData.HasBuffList.Count; i++)
        {
            // As with debuffs, the buff area is cleared first and each saved buff is then added
            // again by ID.
            buffHandle.Add(GlobalValues.GameValues.PlayerData.HasBuffList[i].ID, true);
        }

        // With ActionTimeNow 1, every marker from ActionTime1 to ActionTimeN plays "Normal", where
        // N is ACTION_TIME_STATE_ARR.Length.
        if (GlobalValues.GameValues.PlayerData.ActionTimeNow == 1)
        {
            for (int i = 1; i <= GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length; i++)
            {
                GlobalValues.GameObjs.MainPanelObjsDict[(GlobalValues.GameObjs.MainPanelObjsDict_ENUM)Enum.Parse(typeof(GlobalValues.GameObjs.MainPanelObjsDict_ENUM), "ActionTime" + (i).ToString())].GetComponent<Animator>().Play("Normal");
            }
        }
        else
        {
            // Otherwise the markers before the current one play "Light"; for example,
            // ActionTimeNow 3 lights ActionTime1 and ActionTime2 and leaves the rest as they are.
            // Each "ActionTime" name must exist in the enum, or Enum.Parse throws.
            for (int i = 1; i < GlobalValues.GameValues.PlayerData.ActionTimeNow; i++)
            {
                GlobalValues.GameObjs.MainPanelObjsDict[(GlobalValues.GameObjs.MainPanelObjsDict_ENUM)Enum.Parse(typeof(GlobalValues.GameObjs.MainPanelObjsDict_ENUM), "ActionTime" + (i).ToString())].GetComponent<Animator>().Play("Light");
            }
        }

        //還原日期月份
        int tmpMonthInt_In10sPlace = int.Parse(GlobalValues.GameValues.Month[0].ToString());
        // Month and Day are read as two-character strings, one digit per text child; for example,
        // Month "07" puts "0" in child 0 and "7" in child 1. A non-digit character makes int.Parse
        // throw.
        int tmpMonthInt_In1sPlace = int.Parse(GlobalValues.GameValues.Month[1].ToString());

        int tmpDayInt_In10sPlace = int.Parse(GlobalValues.GameValues.Day[0].ToString());
        int tmpDayInt_In1sPlace = int.Parse(GlobalValues.GameValues.Day[1].ToString());

        GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnMonth].transform.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text = tmpMonthInt_In10sPlace.ToString();
        GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnMonth].transform.GetChild(1).GetComponent<TMPro.TextMeshProUGUI>().text = tmpMonthInt_In1sPlace.ToString();
        GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnDay].transform.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text = tmpDayInt_In10sPlace.ToString();
        GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnDay].transform.GetChild(1).GetComponent<TMPro.TextMeshProUGUI>().text = tmpDayInt_In1sPlace.ToString();

        // Background music is started only when isGameStart is false.
        if (!GlobalValues.GameValues.isGameStart)
            GlobalFuncs.PlayAudio("BGM", GlobalValues.GAME_PARAMETER.BGM_INGAME, false, 0.5f, 0.5f);

        // The effective music volume is the music setting times the master setting; for example,
        // 0.8 × 0.5 = 0.4. The same value is used for the video player below.
        float tmpNowValue = GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_BGM) *
            GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_ALL);
        GlobalFuncs.SetNowBGMVolume(tmpNowValue);

        GlobalFuncs.SetDatabaseSoundsVolume(
            GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_SOUND) *
            GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_ALL)
        );

        // Voice volume is the product of three settings (sound, master and voice), so lowering any
        // one of them lowers the voice.
        GlobalFuncs.SetDatabaseVoiceVolume(
            GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_SOUND) *

            GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_ALL) *
            
            GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_VOICE)
        );

        // Audio track 0 of the video player follows the music volume instead of the sound volume.
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.VideoPlayer].GetComponent<VideoPlayer>().SetDirectAudioVolume(0, tmpNowValue);

        //一些人生方針控制布林值
        GlobalValues.GameValues.IsThisPlayerJobGood = false;
        // Both "all good" and "all bad" job flags start true for the session.
        GlobalValues.GameValues.PlayerJobAllGood = true;
        GlobalValues.GameValues.PlayerJobAllBad = true;
        GlobalValues.GameValues.PlayerData.LeftActionTime = 0;
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_AssessmentDay].SetActive(false);
        // The end-day group is shown only when IsPublicInSteamNextFest is set; otherwise it starts
        // hidden.
        if (GlobalValues.GAME_PARAMETER.IsPublicInSteamNextFest)
        {
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_EndDay].SetActive(true);
        }
        else
        {
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_EndDay].SetActive(false);
        }

        //一些布林值控制
        GlobalValues.GameValues.PlayerActionNow = GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.NOTHING;

        // The adventure menu tip follows CheckAdventureAVG's result; both arguments are true only
        // when this turn has adventure story IDs.
        if (GlobalValues.GameValues.PlayerData.ThisTurnAdventureAVGIDList.Count != 0)
        {
            GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.MenuBtnTip].SetActive(
            AVGManager.CheckAdventureAVG(true, true)
            );
        }
        else
        {
            GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.MenuBtnTip].SetActive(
            AVGManager.CheckAdventureAVG(false, false)
            );
        }

        // The new-quest tip is shown when HasQuestNewTipList contains the value 1.
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.NewQuestTip].SetActive(
        GlobalValues.GameValues.PlayerData.HasQuestNewTipList.Contains(1));

        if (GlobalValues.GameValues.isGameStart)
        {
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(false);
        }
        else
        {
            // Outside the start state, the settings button is shown at full opacity and unit scale
            // with its toggle enabled, so it appears fully visible and usable.
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(true);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponent<CanvasGroup>().alpha = 1;
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<Toggle>().interactable = true;
        }

        GlobalValues.GameValues.IsInitInventionPanel = true;
        // Seeing story 10003 unlocks the equipment menu. This runs after the SetActiveDict pass
        // above, so the button is enabled here directly as well as being recorded for the next
        // save.
        if (GlobalValues.GameValues.PlayerData.HasAVGList.Contains(10003))
        {
            GlobalValues.GameValues.PlayerData.SetActiveDict["BtnEquipOpen"] = true;
            GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.MenuBtn].GetComponent<Button>().interactable = true;
        }

        // The remaining session flags are reset, and IsInGame is set true at the very end, after
        // all the setup above.
        GlobalValues.GameValues.IsFirstInitUsedChipPanel = true;
        GlobalValues.GameValues.DaySkipLeftAction = 0;

        GlobalValues.GameValues.IsUseItemDayBugsAdd = false;
        GlobalValues.GameValues.IsBtnDaySkipNormal = false;
        GlobalValues.GameValues.IsStayUp = false;
        GlobalValues.GameValues.IsSaveLoaded = false;
        GlobalValues.GameValues.IsInGame = true;
        GlobalValues.GameValues.IsInitExploreAP = false;
        GlobalValues.GameValues.IsDayFirstTurn = false;
    }


    /// <summary>
    /// 開始讀取資源
    /// </summary>
    private void loadRes()
    {
        //讀取必讀資源
        GlobalFuncs.LoadAddressableListRes<TextAsset>(GlobalValues.GameObjs.DataResLoadDic, "Data", true);
        // Sprites tagged "Image" and "HImage" go into the same dictionary.
        GlobalFuncs.LoadAddressableListRes<Sprite>(GlobalValues.GameObjs.SprResLoadDic, "Image", true);
        GlobalFuncs.LoadAddressableListRes<GameObject>(GlobalValues.GameObjs.AVGRoleResLoadDic, "Role", true);
        GlobalFuncs.LoadAddressableListRes<GameObject>(GlobalValues.GameObjs.AnimeResLoadDic, "Anime", true);

        if (GlobalValues.GameValues.IsConversationTest)
        {
            // In conversation-test mode, the "ForRelease" objects are also added to the anime
            // dictionary.
            GlobalFuncs.LoadAddressableListRes<GameObject>(GlobalValues.GameObjs.AnimeResLoadDic, "ForRelease", true);
        }

        GlobalFuncs.LoadAddressableListRes<GameObject>(GlobalValues.GameObjs.PrefabResLoadDic, "Prefab", true);
        GlobalFuncs.LoadAddressableListRes<PixelCrushers.TextTable>(GlobalValues.GameObjs.TextTableResLoadDic, "TextTable", true);
        GlobalFuncs.LoadAddressableListRes<GameObject>(GlobalValues.GameObjs.EquipmentResLoadDic, "Equipment", true);
        GlobalFuncs.LoadAddressableListRes<Material>(GlobalValues.GameObjs.MaterialResLoadDic, "Material", true);
        GlobalFuncs.LoadAddressableListRes<Sprite>(GlobalValues.GameObjs.SprResLoadDic, "HImage", true);
        // Each call passes true as its last argument, and each one loads a single label into its
        // dictionary; Bootstrap watches their progress through LoadTaskList.
        GlobalFuncs.LoadAddressableListRes<NodeCanvas.StateMachines.FSM>(GlobalValues.GameObjs.ExploreFSMResLoadDic, "ExploreFSM", true);
    }

    /// <summary>
    /// 開始時進入讀取＆開始遊戲
    /// </summary>
    IEnumerator Bootstrap()
    {
        // Waiting a moment before the first check keeps the loop from seeing an empty or finished
        // list before any load has started.
        yield return new WaitForSeconds(0.001f);
        //避免一開始就載入完成

        bool start = false;
        float percent = 1;

        // The loop checks once per frame and stops only after every task is done.
        while (!start)
        {
            // While LoadTaskList is empty, nothing is updated and the loop just waits for the next
            // frame.
            if (GlobalValues.GameObjs.LoadTaskList.Count != 0)//數量不等0，代表有東西再讀取
            {
                bool[] tmpBool = new bool[GlobalValues.GameObjs.LoadTaskList.Count];

                for (int i = 0; i < GlobalValues.GameObjs.LoadTaskList.Count; i++)
                {
                    if (i == 0)
                    {
                        // The product is reset at the first task of each pass, so the previous
                        // frame's value is not carried over.
                        percent = 1;
                    }

                    // Overall progress is the product of each task's fraction; for example, 0.5
                    // and 0.8 give 0.4. It reaches 1 only when every task is at 1.
                    percent *= GlobalFuncs.CalculatePercentComplete(GlobalValues.GameObjs.LoadTaskList[i]);

                    if (GlobalValues.GameObjs.LoadTaskList[i].IsDone)
                    {
                        tmpBool[i] = true;
                    }
                    else
                    {
                        tmpBool[i] = false;
                    }
                }

                GlobalValues.GameValues.LoadingPercent2 = percent;
                // The displayed value is the average of the two stages; for example,
                // LoadingPercent1 0.6 and LoadingPercent2 0.4 give 0.5.
                GlobalValues.GameValues.LoadingPercent = (GlobalValues.GameValues.LoadingPercent1 * 0.5f + GlobalValues.GameValues.LoadingPercent2 * 0.5f);

                // The check stops at the first unfinished task, so start becomes true only if the
                // last index is reached, which means every task is done.
                for (int i = 0; i < tmpBool.Length; i++)//一但只要有一個沒Load完
                {
                    if (!tmpBool[i])
                    {
                        break;
                    }

                    if ((i == tmpBool.Length - 1) && tmpBool[i])
                    {
                        start = true;

                        // loadResCompleted runs exactly once, because start ends the loop.
                        loadResCompleted();
                    }
                }
            }

            // After completion, the coroutine still yields one more frame before the loop
            // condition ends it.
            yield return null;
        }
    }
}
