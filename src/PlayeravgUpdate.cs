/*
 * Records that the player has seen an AVG ID and applies the side effects of a first viewing.
 * These are unlocking a panel for any of three specific IDs, adding achievement and Steam
 * achievement entries, starting a quest, and unlocking shop goods whose AVG conditions are now
 * met. A repeat viewing only reports an error, and only when the AVG's type is marked unique and
 * no suppression flag is set. An ID missing from AVGDataArr throws. Remove follows the same table
 * check, and UpdatePlayerAVG wires the add, remove and init behaviours into its base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public class AddPlayerAVG : AddItemInterface
{
    #region --------AVG--------
    public void Add(ref PlayerData playerData, int ID, bool isFirst = false, DataParent data = null)
    {

        // 在AVGData中是否有此ID
        AVGData hasThisIDInAVGData = Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == ID);
        // A found record leads either to a first-viewing add or to the repeat check. List.Find
        // returns the matching value or 0, so 0 below means the AVG has not been seen yet.
        if (hasThisIDInAVGData != null)
        {
            // 玩家是否有此AVG
            if (GlobalValues.GameValues.PlayerData.HasAVGList.Find(x => x == ID) == 0)
            {
                // 增加
                if (isFirst == true)
                {
                    playerData.HasAVGList.Insert(0, ID);
                }
                else
                {
                    playerData.HasAVGList.Add(ID);
                }

                // The three ID checks are independent. Each one sets the saved SetActiveDict flag,
                // keyed by the enum name, and shows the matching panel at once.
                if (ID == GlobalValues.AVG_PARAMETER.IDOL_SYNCH_AVG_ID)
                {
                    GlobalValues.GameValues.PlayerData.SetActiveDict[System.Enum.GetName(typeof(GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM),
                        GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.AVGValue_Idol_Synchronize)] = true;
                    GlobalValues.GameObjs.SetActivePanelObjsDict[GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.AVGValue_Idol_Synchronize].SetActive(true);
                }
                if (ID == GlobalValues.AVG_PARAMETER.IDOL_POPULARITY_AVG_ID)
                {
                    GlobalValues.GameValues.PlayerData.SetActiveDict[System.Enum.GetName(typeof(GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM),
                        GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.AVGValue_Idol_Popularity)] = true;
                    GlobalValues.GameObjs.SetActivePanelObjsDict[GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.AVGValue_Idol_Popularity].SetActive(true);
                }
                if (ID == GlobalValues.AVG_PARAMETER.WEAPON_AVG_ID)
                {
                    GlobalValues.GameValues.PlayerData.SetActiveDict[System.Enum.GetName(typeof(GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM),
                        GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.AVGValue_Weapon)] = true;
                    GlobalValues.GameObjs.SetActivePanelObjsDict[GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.AVGValue_Weapon].SetActive(true);
                }

                GlobalValues.GameValues.DataManager.AddAchivementDataList<int>(GlobalValues.GameValues.AchievementData.AVGList, ID);

                List<string> tempStrList = new List<string>();
                // The entry is "kind^ID" with the kind written as its int, so kind 2 and ID 105
                // give "2^105".
                tempStrList.Add((int)GlobalValues.GAME_PARAMETER.STEAM_ACHIEVEMENT_KIND.AVG + "^" + ID.ToString());
                GlobalFuncs.SteamAchievement(tempStrList);

                GlobalFuncs.NewQuest(ID);

                // A shop condition "kind^A&B" where A and B are like "1or2" passes only when every
                // &-part contains an AVG the player has seen and one part names this ID. A good with
                // no AVG condition is never unlocked here.
                for (int i = 0; i < GlobalValues.GameValues.ShopDataArr.Length; i++)
                {
                    bool willAdd = true;
                    for (int j = 0; j < GlobalValues.GameValues.ShopDataArr[i].ConditionList.Count; j++)
                    {
                        // Only entries whose text before '^' equals the AVGID kind number are
                        // examined. willAdd is shared across all entries of one good, so one
                        // failed AVG entry also blocks later entries of that good.
                        if (GlobalValues.GameValues.ShopDataArr[i].ConditionList[j].Split('^')[0] == ((int)GlobalValues.SHOP_PARAMETER.DATA_KIND.AVGID).ToString())
                        {
                            // 分開條件與條件的參數
                            string[] conditionsStr = GlobalValues.GameValues.ShopDataArr[i].ConditionList[j].Split('^')[1].Split('&');
                            // 需要檢查的條件
                            int conditionsStrLength = conditionsStr.Length;
                            bool namesThisID = false;
                            for (int k = 0; k < conditionsStrLength; k++)
                            {
                                int[] conditionTypeNumberList;
                                try
                                {
                                    // Splits on "or" in any letter case and parses each piece.
                                    // int.Parse accepts surrounding spaces, so "101 or 102" gives
                                    // [101, 102], but an empty piece, as in "101or", throws into
                                    // the catch.
                                    conditionTypeNumberList = Regex.Split(conditionsStr[k], "or", RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
                                }
                                catch (System.Exception e)
                                {
                                    // An empty array makes the loop below do nothing, so a
                                    // malformed part neither passes nor fails the condition.
                                    conditionTypeNumberList = new int[0];
                                    string errorTxt = e.ToString() + "\n格式有誤，請檢查ShopData.xlsx,ID為[" +
                                        GlobalValues.GameValues.ShopDataArr[i].ID + "]的觸發條件參數有打錯[非中文字或多打&與or]";
                                    GlobalFuncs.SystemMsgAddWords(errorTxt, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                                    Debug.LogError(errorTxt);

                                }
                                namesThisID |= conditionTypeNumberList.Contains(ID);
                                int conditionTypeNumberListLength = conditionTypeNumberList.Length;
                                // A part passes on its first owned ID. Reaching the last ID
                                // without a match fails the whole condition.
                                for (int h = 0; h < conditionTypeNumberListLength; h++)
                                {
                                    if (playerData.HasAVGList.Contains(conditionTypeNumberList[h]))
                                    {
                                        break;
                                    }
                                    else if (h == conditionTypeNumberListLength - 1)
                                    {
                                        willAdd = false;
                                    }
                                }
                            }
                            // For "kind^101or102&103" with ID 103, where 102 and 103 have been
                            // seen, both parts pass and namesThisID is true, so the good unlocks.
                            // With neither 101 nor 102 seen, it stays locked. This check runs once
                            // for each passing entry, and each pass adds the shop ID.
                            if (willAdd && namesThisID)
                            {
                                // The shop tip flag uses a literal key here, while the panel flags
                                // above use enum-name keys.
                                GlobalValues.GameValues.PlayerData.SetActiveDict["Btn_Shop_Tip"] = true;
                                GlobalValues.GameObjs.SetActivePanelObjsDict[GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.Btn_Shop_Tip].SetActive(true);
                                GlobalValues.GameValues.DayShopIDUnlockList.Add(GlobalValues.GameValues.ShopDataArr[i].ID);
                            }
                        }
                    }
                }
            }
            else
            {
                // A repeat viewing is reported only when both NowAddAVGNotShowError and
                // IsAlbumMood are false.
                if (GlobalValues.GameValues.NowAddAVGNotShowError == false)
                {
                    if (GlobalValues.GameValues.IsAlbumMood == false)
                    {
                        // 當該AVG是AVG追加時，玩家有再次接觸到該AVG不會報錯
                        if (hasThisIDInAVGData.ID != 10002)
                        {
                            // 該AVGID如果是不能重複就打出錯誤彈出視窗
                            if (GlobalValues.AVG_PARAMETER.TYPE_IS_UNIQUE[hasThisIDInAVGData.Type])
                            {
                                string errorTxt = "你已經經歷過該AVG,且該AVG是不能重複的,此AVG ID:" + ID.ToString();
                                GlobalFuncs.SystemMsgAddWords(errorTxt, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                                Debug.LogError(errorTxt);
                            }
                        }

                    }
                }
            }
        }
        else
        {
            Debug.LogError("AVGData沒有該ID的資料:" + ID.ToString());
            GlobalFuncs.SystemMsgAddWords("<i><color='#ff0000'>*****Error*****\n" + "AVGData沒有該ID的資料:" + ID.ToString() +
               "\n*****Error*****</color></i>", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            // An unknown ID throws after it is reported, so callers must validate the ID first or
            // catch the exception.
            throw new System.Exception();
        }
    }

    #endregion
}

public class InitPlayerHasAVGUnit : InitUnitInterface
{

    /// <summary>
    /// 初始化PlayerHasAVG
    /// </summary>
    /// <param name="ID"></param>
    /// <param name="data"></param>
    /// <returns></returns>
    public DataParent InitUnit(int ID, DataParent data = null)
    {
        // Returns null for every ID.
        return null;
    }
}

public class RemovePlayerAVG : RemoveItemInterface
{

    public void Remove(ref PlayerData playerData, int removeID)
    {
        // 在AVGData中是否有此ID
        AVGData hasThisIDInAVGData = Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == removeID);
        if (hasThisIDInAVGData != null)
        {
            // 玩家是否有此AVG
            int index = GlobalValues.GameValues.PlayerData.HasAVGList.Find(x => x == removeID);
            // Find yields removeID when it is held, so Remove(index) deletes the first element
            // equal to it. An unknown ID is only reported.
            if (index == 0)
            {
                GlobalFuncs.SystemMsgAddWords("玩家沒有該ID的資料可以刪除:" + removeID.ToString(), GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            }
            else
            {
                // 刪除
                GlobalValues.GameValues.PlayerData.HasAVGList.Remove(index);

                return;
            }
        }
        else
        {
            GlobalFuncs.SystemMsgAddWords("沒有該ID的資料:" + removeID.ToString(), GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        }
    }
}

public class UpdatePlayerAVG : UpdateItemAbstract
{

    /// <summary>
    /// constructor
    /// </summary>
    public UpdatePlayerAVG()
    {
        this.addItem = new AddPlayerAVG();
        this.removeItem = new RemovePlayerAVG();
        this.initBehaviour = new InitPlayerHasAVGUnit();
    }
}
