/*
 * Starts a new game run and sets the dialogue text fonts for the chosen language. GameStart resets
 * the dialogue Lua variables to their database defaults, loads a fresh PlayerData from the loaded
 * JSON resources, and either plays an opening conversation or calls the start callback directly.
 * The start callback re-enables the main UI and creates a new StateController; when a conversation
 * is played, it is attached to that conversation's end event so it runs afterwards. When the
 * player is in the after-finish state, concepts, items, equipment, AVGs and quest slots from every
 * saved slot are merged into the new PlayerData before the conversation starts. ChangDialogueFont
 * is independent and reads the language setting on each assignment.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using PixelCrushers.DialogueSystem;
using TMPro;
using DG.Tweening;
using Spine.Unity;

public partial class GameInit : MyMonoBehaviour
{
    /// <summary>
    /// Every path ends with startcallback running, either right away when IsSkipOP is true or when
    /// the opening conversation ends. isGameStart stays true until then.
    /// </summary>
    public void GameStart()
    {
        // Resets each Number, Text and Boolean database variable to its initial value in Lua.
        // Variables of any other FieldType keep whatever value the last session left.
        foreach (var source in DialogueManager.masterDatabase.variables)
        {
            if (source.Type == FieldType.Number)
            {
                PixelCrushers.DialogueSystem.DialogueLua.SetVariable(source.Name, source.InitialFloatValue);
            }
            else if (source.Type == FieldType.Text)
            {
                PixelCrushers.DialogueSystem.DialogueLua.SetVariable(source.Name, source.InitialValue);
            }
            else if (source.Type == FieldType.Boolean)
            {
                PixelCrushers.DialogueSystem.DialogueLua.SetVariable(source.Name, source.InitialBoolValue);
            }
        }

        GlobalValues.GameValues.isGameStart = true;

        string j_str = GlobalValues.GameObjs.DataResLoadDic["PlayerData".ToLower()].ToString();
        PlayerData[] _PlayerDatas = null;
        DataManager.MySetValueFromSimpleJSON<PlayerData>(typeof(PlayerData), ref _PlayerDatas, j_str);
        GlobalValues.GameValues.PlayerData = _PlayerDatas[0];
        newGameInit();
        InitGame();
        // NowHP is set after newGameInit and InitGame have both run, so GetHPMax reads the data in
        // the state they leave it.
        GlobalValues.GameValues.PlayerData.NowHP = GlobalFuncs.GetHPMax();
        GlobalValues.GameValues.IsAlbumMood = false;

        // Closes any conversation that is still open before the end-of-conversation listeners are
        // replaced further down.
        if (DialogueManager.currentConversationState != null)
        {
            DialogueManager.ConversationController.Close();
        }

        // The Transform argument is ignored. The callback clears the start flag, starts the
        // in-game BGM and unlocks the settings and menu buttons. It then rebuilds the
        // StateController, so any earlier controller is replaced at this point.
        UnityEngine.Events.UnityAction<Transform> startcallback = delegate (Transform tra)
         {
             GlobalValues.GameValues.isGameStart = false;
             GlobalFuncs.PlayAudio("BGM", GlobalValues.GAME_PARAMETER.BGM_INGAME, false, 0.5f,0.5f);
             GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(true);
             GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.OPBlock].SetActive(false);
             GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.MenuBtn].GetComponent<Button>().interactable = true;
             // Only players who are not in the after-finish state get the two fixed AVG IDs and
             // the first tutorial.
             if (GlobalValues.GameValues.PlayerData.IsAfterFinish == false)
             {
                 new UpdatePlayerAVG().Add(ref GlobalValues.GameValues.PlayerData, 10001);
                 new UpdatePlayerAVG().Add(ref GlobalValues.GameValues.PlayerData, 10002);
                 GlobalValues.GameValues.TutorialObj.Execute("1000000",true);
             }

             GlobalValues.GameValues.stateController = new StateController();
             GlobalValues.GameValues.stateController.HandleTimeEvent();
         };

        // When the registry lookup returns a non-empty string, each ID from the fixed equipment
        // list in GAME_PARAMETER is granted unless the player already owns it.
        if (GlobalFunc.DotNet4Func.GetRegValue(@"Software\Ralsarel\RoboLife-Days with Synenix", "Screenmanager Fullscreen mode Default_h401710285", false) != "")
        {
            for (int i = 0; i < GlobalValues.GAME_PARAMETER.PASS_SYNENIX_EQUIPMENT_ARR.Length; i++)
            {
                var u_eq = new UpdatePlayerEquipment();
                if (GlobalValues.GameValues.PlayerData.HasEquipmentList.Find(x =>
                  x.ID == GlobalValues.GAME_PARAMETER.PASS_SYNENIX_EQUIPMENT_ARR[i]) == null)
                {
                    u_eq.Add(ref GlobalValues.GameValues.PlayerData, GlobalValues.GAME_PARAMETER.PASS_SYNENIX_EQUIPMENT_ARR[i], false);
                }
            }
        }

        if (GlobalValues.GameValues.IsSkipOP == false)
        {
            if (GlobalValues.GameValues.IsSkipOP == false)
            {
                if (GlobalValues.GameValues.IsConversationTest == false)
                {
                    // Starts from the normal opening conversation. The after-finish branch below
                    // may swap it for a different one.
                    var s = GlobalValues.GameValues.ConversationTileDict[GlobalValues.AVG_PARAMETER.OP_AVG];

                    // IsSetIsAfterFinish is a one-shot request: it is cleared here and turned into
                    // the persistent IsAfterFinish flag on PlayerData.
                    if (GlobalValues.GameValues.IsSetIsAfterFinish == true)
                    {
                        GlobalValues.GameValues.IsSetIsAfterFinish = false;
                        GlobalValues.GameValues.PlayerData.IsAfterFinish = true;
                    }

                    // The after-finish run resets Turns to 1 and swaps in the after-finish
                    // opening. It marks that AVG as owned by parsing its string ID, which throws
                    // if the ID is not numeric.
                    if (GlobalValues.GameValues.PlayerData.IsAfterFinish == true)
                    {
                        GlobalValues.GameValues.PlayerData.Turns = 1;
                        s = GlobalValues.GameValues.ConversationTileDict[GlobalValues.AVG_PARAMETER.OP_AFTERFINISH_AVG];
                        new UpdatePlayerAVG().Add(ref GlobalValues.GameValues.PlayerData, int.Parse(GlobalValues.AVG_PARAMETER.OP_AFTERFINISH_AVG));

                        // allData is the accumulator for the merge. It starts from
                        // GlobalFuncs.Clone of AchievementData, and every non-null save slot is
                        // added to it.
                        var allData = GlobalFuncs.Clone(GlobalValues.GameValues.AchievementData);
                        for (int i = 0; i < GlobalValues.GameValues.AllSaveData.Length; i++)
                        {
                            if (GlobalValues.GameValues.AllSaveData[i] != null)
                            {
                                // Union drops duplicates: a ConceptList of [1,2] merged with a
                                // slot's [2,3] gives [1,2,3].
                                allData.ConceptList = allData.ConceptList.Union(GlobalValues.GameValues.AllSaveData[i].HasConceptList).ToList();
                                for (int j = 0; j < GlobalValues.GameValues.AllSaveData[i].HasBackpackItemList.Count; j++)
                                {
                                    // Carries over only backpack items whose data is flagged
                                    // IsAfterFinishNeed and that are not already in the
                                    // accumulator. IDs that have no BackpackItemData entry are
                                    // skipped.
                                    var additem = Array.Find(GlobalValues.GameValues.BackpackItemDataArr, x => x.ID == GlobalValues.GameValues.AllSaveData[i].HasBackpackItemList[j]);
                                    if (additem != null)
                                    {
                                        if (additem.IsAfterFinishNeed == true && !allData.BackpackItemList.Contains(additem.ID))
                                        {
                                            allData.BackpackItemList.Add(additem.ID);
                                        }
                                    }
                                }
                                // Equipment from each slot goes straight onto PlayerData, skipping
                                // IDs the player already holds. It does not pass through allData.
                                var u_eq = new UpdatePlayerEquipment();
                                for (int eqi = 0; eqi < GlobalValues.GameValues.AllSaveData[i].HasEquipmentList.Count; eqi++)
                                {
                                    if (GlobalValues.GameValues.PlayerData.HasEquipmentList.Find(x =>
                              x.ID == GlobalValues.GameValues.AllSaveData[i].HasEquipmentList[eqi].ID) == null)
                                    {
                                        u_eq.Add(ref GlobalValues.GameValues.PlayerData, GlobalValues.GameValues.AllSaveData[i].HasEquipmentList[eqi].ID, false);
                                    }
                                }
                                allData.AVGList = allData.AVGList.Union(GlobalValues.GameValues.AllSaveData[i].HasAVGList).ToList();
                            }
                        }
                        GlobalValues.GameValues.PlayerData.HasConceptList = GlobalValues.GameValues.PlayerData.HasConceptList.Union(allData.ConceptList).ToList();
                        // Replaces the player's backpack list as a whole with a new list built
                        // from the accumulated item IDs.
                        GlobalValues.GameValues.PlayerData.HasBackpackItemList = allData.BackpackItemList.ToList();
                        for (int i = 0; i < GlobalValues.GameValues.ShopDataArr.Length; i++)
                        {
                            // For each shop entry whose SellID is now owned as an item or a
                            // concept, a Type 1 entry gets a HasShopList unit with zero inventory.
                            // Entries of other types add nothing.
                            if(GlobalValues.GameValues.PlayerData.HasBackpackItemList.Contains(GlobalValues.GameValues.ShopDataArr[i].SellID) || GlobalValues.GameValues.PlayerData.HasConceptList.Contains(GlobalValues.GameValues.ShopDataArr[i].SellID))
                            {
                                if(GlobalValues.GameValues.ShopDataArr[i].Type == 1)
                                {
                                    PlayerHasShopUnit psh = new PlayerHasShopUnit(); ;
                                    psh.ID = GlobalValues.GameValues.ShopDataArr[i].ID;
                                    psh.Inventory = 0;
                                    GlobalValues.GameValues.PlayerData.HasShopList.Add(psh);
                                }
                            }
                        }

                        // Grants accumulated equipment and then the inherited equipment list. Each
                        // ID is checked against the player's current equipment list before Add is
                        // called.
                        var u_equipment = new UpdatePlayerEquipment();
                        for (int eqi = 0; eqi < allData.EquipmentList.Count; eqi++)
                        {
                            if (GlobalValues.GameValues.PlayerData.HasEquipmentList.Find(x =>
                      x.ID == allData.EquipmentList[eqi]) == null)
                            {
                                u_equipment.Add(ref GlobalValues.GameValues.PlayerData, allData.EquipmentList[eqi], false);
                            }
                        }

                        for (int i = 0; i < GlobalValues.GAME_PARAMETER.HERIT_EQUIPMENT_ARR.Length; i++)
                        {
                            if (GlobalValues.GameValues.PlayerData.HasEquipmentList.Find(x =>
                            x.ID == GlobalValues.GAME_PARAMETER.HERIT_EQUIPMENT_ARR[i]) == null)
                            {
                                u_equipment.Add(ref GlobalValues.GameValues.PlayerData, GlobalValues.GAME_PARAMETER.HERIT_EQUIPMENT_ARR[i], false);
                            }
                        }

                        // Every job and every adventure ID in the data tables is passed to Add,
                        // with no filtering here.
                        var u_job = new UpdatePlayerJob();
                        for (int i = 0; i < GlobalValues.GameValues.JobDataArr.Length; i++)
                        {
                            u_job.Add(ref GlobalValues.GameValues.PlayerData, GlobalValues.GameValues.JobDataArr[i].ID);
                        }
                        var u_adv = new UpdatePlayerAdventure();
                        for (int i = 0; i < GlobalValues.GameValues.AdventureDataArr.Length; i++)
                        {
                            u_adv.Add(ref GlobalValues.GameValues.PlayerData, GlobalValues.GameValues.AdventureDataArr[i].ID);
                        }
                        var u_apfArr = new List<int>();
                        for (int i = 0; i < GlobalValues.GameValues.AfterFinishDataArr.Length; i++)
                        {
                            // Takes the first quest whose Type equals the entry's QuestType. For
                            // example, with QuestType 3, a seen AVGID puts that quest's ID into
                            // HasQuestList[2] and adds 3 to u_apfArr.
                            var nowAvg = Array.Find(GlobalValues.GameValues.QuestDataArr, x => x.Type == GlobalValues.GameValues.AfterFinishDataArr[i].QuestType);
                            if (nowAvg != null)
                            {
                                if (allData.AVGList.Contains(GlobalValues.GameValues.AfterFinishDataArr[i].AVGID))
                                {
                                    // QuestType is 1-based here, so it must be at least 1 and
                                    // within the size of HasQuestList.
                                    GlobalValues.GameValues.PlayerData.HasQuestList[GlobalValues.GameValues.AfterFinishDataArr[i].QuestType - 1] = nowAvg.ID;
                                    u_apfArr.Add(nowAvg.Type);
                                }
                                else
                                {
                                    // When the entry's AVG was never seen, the types of all quests
                                    // tied to that AVGID are excluded instead.
                                    var q_arr = Array.FindAll(GlobalValues.GameValues.QuestDataArr, x => x.AVGID == GlobalValues.GameValues.AfterFinishDataArr[i].AVGID);
                                    for (int j = 0; j < q_arr.Length; j++)
                                    {
                                        u_apfArr.Add(q_arr[j].Type);
                                    }
                                }
                            }
                            else
                            {
                                // Reports a QuestType that has no matching QuestData type to the
                                // in-game system messages and the Unity log, then moves on to the
                                // next entry.
                                var str = "AfterFinifhData裡ID為[" + GlobalValues.GameValues.AfterFinishDataArr[i].ID + "]的QuestType[" + GlobalValues.GameValues.AfterFinishDataArr[i].QuestType + "]不存在QuestData裡的Type";
                                GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                                Debug.LogError(str);
                            }
                        }


                        // Copies each accumulated AVG ID into HasAVGList, with three exceptions.
                        // IDs with no AVGData entry are skipped. So are AVGs with ModeType 2 and
                        // AVGs whose quest type is in u_apfArr. AVGs that have no quest are always
                        // copied.
                        for (int avgi = 0; avgi < allData.AVGList.Count; avgi++)
                        {
                            var q = Array.Find(GlobalValues.GameValues.QuestDataArr, x => x.AVGID == allData.AVGList[avgi]);
                            var a = Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == allData.AVGList[avgi]);
                            if (a != null)
                            {
                                if (a.ModeType != 2)
                                {
                                    if (q == null)
                                    {
                                        GlobalValues.GameValues.PlayerData.HasAVGList.Add(allData.AVGList[avgi]);
                                    }
                                    else
                                    {
                                        if (u_apfArr.Contains(q.Type) == false)
                                        {
                                            GlobalValues.GameValues.PlayerData.HasAVGList.Add(allData.AVGList[avgi]);
                                        }
                                    }
                                }
                            }

                        }

                        // Replaces the tutorial history with a fixed set of IDs and sets ChipMax
                        // to 3 for the after-finish run.
                        GlobalValues.GameValues.PlayerData.HasTutorialList = new List<string>();
                        GlobalValues.GameValues.PlayerData.HasTutorialList.Add("1000000");
                        GlobalValues.GameValues.PlayerData.HasTutorialList.Add("1100000");
                        GlobalValues.GameValues.PlayerData.HasTutorialList.Add("1100001");
                        GlobalValues.GameValues.PlayerData.HasTutorialList.Add("1110000");
                        GlobalValues.GameValues.PlayerData.HasTutorialList.Add("1111100");
                        GlobalValues.GameValues.PlayerData.HasTutorialList.Add("1111110");
                        GlobalValues.GameValues.PlayerData.HasTutorialList.Add("2000000");
                        GlobalValues.GameValues.PlayerData.HasTutorialList.Add("3000000");
                        GlobalValues.GameValues.PlayerData.ChipMax = 3;
                    }



                    DialogueSystemEvents DialogueSystemEvents = GlobalValues.GameObjs.DialogueSystemObj.GetComponent<DialogueSystemEvents>();
                    {
                        // Clears all existing end listeners so that startcallback is the only
                        // handler attached when the opening conversation ends.
                        DialogueSystemEvents.conversationEvents.onConversationEnd.RemoveAllListeners();
                        DialogueSystemEvents.conversationEvents.onConversationEnd.AddListener(startcallback);
                    }
                    // IsInAVG is set before the conversation starts, so it is already true for
                    // anything the conversation start triggers.
                    GlobalValues.GameValues.IsInAVG = true;
                    DialogueManager.StartConversation(s);

                }
            }
        }
        else {

            // The skip path runs the same start callback at once without playing any conversation.
            startcallback(CachedTransform());

        }



    }

    /// <summary>
    /// Applies the current language's font and sizes to the AVG talk, name and response texts, the
    /// robot talk text and the tutorial talk text. Each dictionary must contain the language key,
    /// or the lookup throws.
    /// </summary>
    public static void ChangDialogueFont()
    {
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponent<TextMeshProUGUI>().font = GlobalValues.GameObjs.FontDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Name].GetComponent<TextMeshProUGUI>().font = GlobalValues.GameObjs.FontDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Response].GetComponent<TextMeshProUGUI>().font = GlobalValues.GameObjs.FontDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];

        // Both fontSizeMax and fontSize are set, so text that auto-sizes and text that does not
        // both end up with the per-language size.
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponent<TextMeshProUGUI>().fontSizeMax = GlobalValues.GameValues.AVGTalkSizeDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponent<TextMeshProUGUI>().fontSize = GlobalValues.GameValues.AVGTalkSizeDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Name].GetComponent<TextMeshProUGUI>().fontSizeMax = GlobalValues.GameValues.AVGTalkSizeDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Name].GetComponent<TextMeshProUGUI>().fontSize = GlobalValues.GameValues.AVGTalkSizeDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Response].GetComponent<TextMeshProUGUI>().fontSizeMax = GlobalValues.GameValues.AVGTalkSizeDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Response].GetComponent<TextMeshProUGUI>().fontSize = GlobalValues.GameValues.AVGTalkSizeDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];


        // The robot talk text takes its size from SynenixTalkSizeDict instead of the AVG size
        // table.
        GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.SynenixTalkTextMesh].GetComponent<TextMeshProUGUI>().font = GlobalValues.GameObjs.FontDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];

        GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.SynenixTalkTextMesh].GetComponent<TextMeshProUGUI>().fontSizeMax = GlobalValues.GameValues.SynenixTalkSizeDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.SynenixTalkTextMesh].GetComponent<TextMeshProUGUI>().fontSize = GlobalValues.GameValues.SynenixTalkSizeDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        // The tutorial text uses the same font table but its own size table, TutorialSizeDict.
        GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.TalkTextMesh].GetComponent<TextMeshProUGUI>().font = GlobalValues.GameObjs.FontDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];

        GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.TalkTextMesh].GetComponent<TextMeshProUGUI>().fontSizeMax = GlobalValues.GameValues.TutorialSizeDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.TalkTextMesh].GetComponent<TextMeshProUGUI>().fontSize = GlobalValues.GameValues.TutorialSizeDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
    }
}
