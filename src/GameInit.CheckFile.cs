/*
 * Checks every loaded data table against the other tables and against the loaded assets. Each
 * problem is logged with Debug.LogError, and parse failures are also sent to
 * GlobalFuncs.SystemMsgAddWords. The tables are walked in a fixed order: AVG rows, close tables,
 * talk rows, jobs, album, backpack items, skills, equipment, inventions, shops, quests,
 * adventures, AVG roles, chips, enemy actions, enemies, fights, explore rows, Steam rows,
 * after-finish rows, and last every node of every loaded explore FSM. All GlobalValues.GameValues
 * arrays, the GameObjs resource dictionaries, the Dialogue System database, the Soundy database
 * and the Fight and Explore managers must be ready before the call. Along the way the method
 * changes shared state (PlayerJobIndex, the fight scene's active flag, TargetNowEffectFile) and
 * puts only PlayerJobIndex back. Errors never stop a loop, so one run reports every bad row it can
 * reach.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class GameInit : MyMonoBehaviour
{
    /// <summary>
    /// 用來檢查AVGDataArr裡的檔名是否有誤和其他目標功能呼叫的AVG ID有誤的檔案
    /// </summary>
    public void CheckFile()
    {
        #region 檢查AVGDataArr裡所有資料有沒有格式打錯的地方 
        // One AVGManager instance is reused for every row's result pre-check. CheckConditionMatch
        // is called on the class itself, while DealAndGetAVGResultMSG needs this instance.
        AVGManager m_AVGMgr = new AVGManager();
        // The row index i, not the row's ID, is passed to CheckConditionMatch below, so this loop
        // must walk AVGDataArr by position in its stored order.
        for (int i = 0; i < GlobalValues.GameValues.AVGDataArr.Length; i++)
        {
            // Rows of type FOLLOW_EXPLORESCENE or FIGHTING are skipped entirely, so none of the
            // checks below (dialogue, icon, Turn/TimeState, conditions, results) run for them.
            if (GlobalValues.GameValues.AVGDataArr[i].Type != (int)GlobalValues.AVG_PARAMETER.TYPE_ENUM.FOLLOW_EXPLORESCENE &&
                GlobalValues.GameValues.AVGDataArr[i].Type != (int)GlobalValues.AVG_PARAMETER.TYPE_ENUM.FIGHTING)
            {
                // Dialogue System conversation titles are keyed by the AVG ID as a string, so ID
                // 1203 must exist as the key "1203".
                if (!GlobalValues.GameValues.ConversationTileDict.ContainsKey(GlobalValues.GameValues.AVGDataArr[i].ID + ""))
                {
                    // A missing conversation is only logged. The row still goes through every
                    // later check, so a single bad row can produce several separate errors.
                    Debug.LogError("AVGData的ID[" + GlobalValues.GameValues.AVGDataArr[i].ID + "]沒有在DialogueSystem");
                }

                // A TipIcon of 0 means the row has no tip icon; any other value must exist as
                // sprite "adventure_tip_<TipIcon>".
                if (GlobalValues.GameValues.AVGDataArr[i].TipIcon != 0
                   && !GlobalValues.GameObjs.SprResLoadDic.ContainsKey(
                    "adventure_tip_" + GlobalValues.GameValues.AVGDataArr[i].TipIcon))
                {
                    // The logged name is built from the same TipIcon number as the lookup, so
                    // TipIcon 4 is reported as Adventure_Tip_4 while the key searched was
                    // adventure_tip_4.
                    Debug.LogError("AVGData的ID[" + GlobalValues.GameValues.AVGDataArr[i].ID + "]裡欄位TipIcon [Adventure_Tip_" + GlobalValues.GameValues.AVGDataArr[i].TipIcon +
                                   "]的這張圖沒有在addressable的圖集管理器,有可能打錯或addreable沒有加入該圖片");
                }

                // The int is cast to the enum before IsDefined, so any number outside the declared
                // members is reported along with the full list of allowed values.
                if (!System.Enum.IsDefined(typeof(GlobalValues.AVG_PARAMETER.TYPE_ENUM), (GlobalValues.AVG_PARAMETER.TYPE_ENUM)
                    GlobalValues.GameValues.AVGDataArr[i].Type))
                {
                    // The allowed list is rebuilt from TYPE_ENUM on every report, so adding a
                    // member to the enum widens the accepted range without any change here.
                    Debug.LogError("AVGData的ID[" + GlobalValues.GameValues.AVGDataArr[i].ID + "]裡欄位Type [" + GlobalValues.GameValues.AVGDataArr[i].Type + "]輸入的值的範圍必須是["
                         + string.Join(",", (int[])System.Enum.GetValues(typeof(GlobalValues.AVG_PARAMETER.TYPE_ENUM))) + "]");
                }

                #region 回合或時間狀態有無寫錯
                // The parsed result is thrown away; the split and parse only check that Turn is a
                // list of integers joined by "or".
                try
                {
                    // The split ignores case, so "1or2", "1OR2" and "1Or2" all become [1, 2]. An
                    // empty field or stray spaces make int.Parse throw, and the row is then
                    // reported.
                    System.Text.RegularExpressions.Regex.Split(GlobalValues.GameValues.AVGDataArr[i].Turn,
                        "or", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
                }
                catch (System.Exception ex)
                {
                    // The exception text goes first, so its message and stack trace sit above the
                    // row ID in both the console and the in-game message list.
                    string _exMsg = ex + "\nAVGData裡ID為["
                      + GlobalValues.GameValues.AVGDataArr[i].ID
                      + "]的回合狀態格式有誤[可能輸入了非or又非數字的字串]";

                    // Each format error goes both to the in-game system message list and to the
                    // Unity console.
                    GlobalFuncs.SystemMsgAddWords(_exMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);

                    Debug.LogError(_exMsg);
                }
                // TimeState gets the same "or"-list check as Turn. The two try blocks are
                // separate, so a bad Turn does not hide a bad TimeState on the same row, and both
                // can be reported.
                try
                {
                    System.Text.RegularExpressions.Regex.Split(GlobalValues.GameValues.AVGDataArr[i].TimeState,
                        "or", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
                }
                catch (System.Exception ex)
                {
                    // Same message shape as the Turn failure. Only the wording tells the two
                    // fields apart, since both carry the same row ID.
                    string _exMsg = ex + "\nAVGData裡ID為["
                      + GlobalValues.GameValues.AVGDataArr[i].ID
                      + "]的時間狀態格式有誤[可能輸入了非or又非數字的字串]";

                    GlobalFuncs.SystemMsgAddWords(_exMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);

                    Debug.LogError(_exMsg);
                }
                #endregion
                // Runs the shared condition matcher on AVGData row i in check mode; the last
                // argument is false here and true for the ExploreData pass.
                AVGManager.CheckConditionMatch(i, true, false);
                #region 預檢查該結果是否有錯
                // Processes the row's results only to check them beforehand, so broken result
                // entries are reported now rather than when the event plays.
                m_AVGMgr.DealAndGetAVGResultMSG(GlobalValues.GameValues.AVGDataArr[i], true);
                #endregion
            }
        }

        #endregion


        #region 檢查AVGCloseDataArr裡所有資料有沒有格式打錯的地方 

        // Close table rows: the row's own ID and every CloseIDList entry must be AVGData IDs. Each
        // Array.Find scans AVGDataArr from the start, so the cost grows with the number of rows
        // times the list lengths.
        for (int AVGCI = 0; AVGCI < GlobalValues.GameValues.AVGCloseDataArr.Length; AVGCI++)
        {
            // Array.Find returns null when no AVGData row has this ID, which is treated as a
            // dangling reference.
            if (System.Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == GlobalValues.GameValues.AVGCloseDataArr[AVGCI].ID) == null)
            {
                // The CloseIDList loop below still runs when the row's own ID is missing, so its
                // entries are checked either way.
                Debug.LogError("AVGCloseData ID為[" + GlobalValues.GameValues.AVGCloseDataArr[AVGCI].ID + "]不存在AVGData裡");
            }
            // Every ID in CloseIDList must also be an existing AVGData ID.
            for (int AVGCCI = 0; AVGCCI < GlobalValues.GameValues.AVGCloseDataArr[AVGCI].CloseIDList.Count; AVGCCI++)
            {

                // The lambda reads AVGCI and AVGCCI while Array.Find runs, which happens inside
                // this iteration, so it always compares against the current list entry.
                if (System.Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == GlobalValues.GameValues.AVGCloseDataArr[AVGCI].CloseIDList[AVGCCI]) == null)
                {
                    // The message names both the close row ID and the missing list entry, e.g.
                    // close row 50 with entry 777 reports both numbers.
                    Debug.LogError("AVGCloseData ID為["
                        + GlobalValues.GameValues.AVGCloseDataArr[AVGCI].ID + "]的CloseIDList裡ID為[" +
                        GlobalValues.GameValues.AVGCloseDataArr[AVGCI].CloseIDList[AVGCCI] + "不存在AVGData裡");
                }
            }
        }

        #endregion
        #region 檢查AfterFinishAVGCloseDataArr裡所有資料有沒有格式打錯的地方 
        // Same rules as AVGCloseData, applied to the after-finish close table.
        for (int AVGCI = 0; AVGCI < GlobalValues.GameValues.AfterFinishAVGCloseDataArr.Length; AVGCI++)
        {
            // The messages in this loop use the same AVGCloseData wording as the loop above, so
            // only the ID in the message shows which row was checked.
            if (System.Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == GlobalValues.GameValues.AfterFinishAVGCloseDataArr[AVGCI].ID) == null)
            {
                Debug.LogError("AVGCloseData ID為[" + GlobalValues.GameValues.AfterFinishAVGCloseDataArr[AVGCI].ID + "]不存在AVGData裡");
            }

            // Each CloseIDList entry of an after-finish row must also be an existing AVGData ID,
            // with no exempt values such as 0.
            for (int AVGCCI = 0; AVGCCI < GlobalValues.GameValues.AfterFinishAVGCloseDataArr[AVGCI].CloseIDList.Count; AVGCCI++)
            {

                if (System.Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == GlobalValues.GameValues.AfterFinishAVGCloseDataArr[AVGCI].CloseIDList[AVGCCI]) == null)
                {
                    Debug.LogError("AVGCloseData ID為["
                        + GlobalValues.GameValues.AfterFinishAVGCloseDataArr[AVGCI].ID + "]的CloseIDList裡ID為[" +
                        GlobalValues.GameValues.AfterFinishAVGCloseDataArr[AVGCI].CloseIDList[AVGCCI] + "不存在AVGData裡");
                }
            }
        }
        #endregion


        #region 檢查AinoTalkDataArr裡所有資料有沒有格式打錯的地方 
        // Each SynenixTalk row is checked in turn for its conversation key, TimeNow list, Type,
        // ModeType and two condition strings. None of these checks stops the others.
        for (int i = 0; i < GlobalValues.GameValues.SynenixTalkDataArr.Length; i++)
        {
            // Same string-key rule as AVGData: talk ID 57 needs the conversation key "57".
            if (!GlobalValues.GameValues.ConversationTileDict.ContainsKey(
                GlobalValues.GameValues.SynenixTalkDataArr[i].ID + ""))
            {
                Debug.LogError("SynenixTalkData的ID[" +
                    GlobalValues.GameValues.SynenixTalkDataArr[i].ID + "]沒有在DialogueSystem");
            }
            // Declared outside the try so that both the success path and the catch assign it
            // before the Except below reads it.
            int[] timeNowArr;
            try
            {
                // TimeNow uses the same "or"-separated integer format as Turn, e.g. "1or3" gives
                // [1, 3].
                timeNowArr = System.Text.RegularExpressions.Regex.Split(GlobalValues.GameValues.SynenixTalkDataArr[i].TimeNow,
                    "or", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
            }
            catch (System.Exception ex)
            {

                // The message shows the raw TimeNow text so the author can see the exact
                // characters that failed to parse.
                string _errMsg = ex.ToString()
                                + "\n格式有誤，請檢查AinoTalk.xlsx, ID為["
                                + GlobalValues.GameValues.SynenixTalkDataArr[i].ID + "]的TimeNow:["
                                + GlobalValues.GameValues.SynenixTalkDataArr[i].TimeNow
                                + "]是否參數有打錯[非中文字或多打&與or]";
                // On a parse failure the array is left empty, so the allowed-value check below
                // adds no second error for the same row.
                timeNowArr = new int[0];
                // Parse failures go to the in-game message list as well. The enum and conversation
                // errors in this loop only go to the console.
                GlobalFuncs.SystemMsgAddWords(_errMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(_errMsg);
            }
            // 0 is accepted on top of the action time states.
            int[] tmpFinalArr = new int[] { 0 };
            // Union also removes duplicates. If ACTION_TIME_STATE_ARR already holds 0, the allowed
            // set and the list printed in the message show it only once.
            int[] okTimeStateArr = GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Union(tmpFinalArr).ToArray();
            // Except keeps only values that are not in the allowed set. With allowed {0,1,2,3} and
            // TimeNow "1or5", the result is [5] and the row is reported.
            int[] noOKIndexArr = timeNowArr.Except(okTimeStateArr).ToArray();
            // Except also removes duplicates, so "5or5" yields [5], and each row gets at most one
            // allowed-value message however many bad values it has.
            if(noOKIndexArr.Length!=0)
            {
                // The message joins the allowed values with "、" and repeats the row's raw TimeNow
                // text rather than only the rejected numbers.
                Debug.LogError("SynenixTalk.xlsx的ID[" +
                    GlobalValues.GameValues.SynenixTalkDataArr[i].ID
                              + "]的TimeNow只能輸入" + string.Join("、", okTimeStateArr)
                              + ",不能輸入[" + GlobalValues.GameValues.SynenixTalkDataArr[i].TimeNow + "]");
            }

            // The int is cast before IsDefined, so any number that is not an AINOTALK_TYPE_ENUM
            // member is reported together with the full member list.
            if (!System.Enum.IsDefined(typeof(GlobalValues.ROBOTACTION_PARAMETER.AINOTALK_TYPE_ENUM),
                (GlobalValues.ROBOTACTION_PARAMETER.AINOTALK_TYPE_ENUM)
                    GlobalValues.GameValues.SynenixTalkDataArr[i].Type))
            {
                Debug.LogError("SynenixTalkData的ID[" +
                GlobalValues.GameValues.SynenixTalkDataArr[i].ID
                + "]裡欄位Type [" + GlobalValues.GameValues.SynenixTalkDataArr[i].Type
                + "]輸入的值的範圍必須是["
                + string.Join(",", (int[])System.Enum.GetValues(typeof(GlobalValues.ROBOTACTION_PARAMETER.AINOTALK_TYPE_ENUM))) + "]");
            }
            // Talk rows check ModeType with IsDefined against MODE_TYPE. ExploreData further below
            // checks the same enum with a numeric 1-to-count range instead.
            if (!System.Enum.IsDefined(typeof(GlobalValues.AVG_PARAMETER.MODE_TYPE),
                (GlobalValues.AVG_PARAMETER.MODE_TYPE)
                   GlobalValues.GameValues.SynenixTalkDataArr[i].ModeType))
            {
                Debug.LogError("SynenixTalkData的ID[" +
                GlobalValues.GameValues.SynenixTalkDataArr[i].ID
                + "]裡欄位ModeType [" + GlobalValues.GameValues.SynenixTalkDataArr[i].ModeType
                + "]輸入的值的範圍必須是["
                + string.Join(",", (int[])System.Enum.GetValues(typeof(GlobalValues.AVG_PARAMETER.MODE_TYPE))) + "]");
            }

            // Both condition fields of the row go through the same AND/OR condition checker,
            // labelled with the table, the row ID and the column name.
            CheckAVGAndOrCondition(GlobalValues.GameValues.SynenixTalkDataArr[i].SkipAVGCondition,
                            "SynenixTalkData.xlsx",
                            GlobalValues.GameValues.SynenixTalkDataArr[i].ID,
                            "SkipAVGCondition");
            // AVGCondition is checked after SkipAVGCondition. Each call logs its own problems
            // under the column name passed in.
            CheckAVGAndOrCondition(GlobalValues.GameValues.SynenixTalkDataArr[i].AVGCondition,
                            "SynenixTalkData.xlsx",
                            GlobalValues.GameValues.SynenixTalkDataArr[i].ID,
                            "AVGCondition");

        }



        #endregion
        #region JobData.xlsx 檢查
        // PlayerJobIndex is global state. It is saved here because the loop points it at each job
        // in turn.
        int tmpOldJobInex = GlobalValues.GameValues.PlayerJobIndex;
        // For each job row the loop checks the icon sprite, PassAttribute, the money skill lookup
        // and two text keys.
        for (int i = 0; i <
            GlobalValues.GameValues.JobDataArr.Length; i++)
        {
            // Sprite keys are stored in lowercase, so the Icon field is lowercased before the
            // lookup.
            if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey(GlobalValues.GameValues.JobDataArr[i].Icon.ToLower()))
            {
                // The message shows Icon exactly as typed, while the lookup used its lowercase
                // form, so a casing difference alone never causes this error.
                Debug.LogError("JobData的ID[" + GlobalValues.GameValues.JobDataArr[i].ID + "]裡欄位Icon [" + GlobalValues.GameValues.JobDataArr[i].Icon +
                                   "]的這張圖沒有在addressable的圖集管理器,有可能打錯或addreable沒有加入該圖片");
            }
            // PassAttribute must equal one string in PASS_ATTRIBUTE_STR_ARR. Contains on a string
            // array compares exactly, so case and spaces matter.
            if (!GlobalValues.JOB_PARAMETER.PASS_ATTRIBUTE_STR_ARR.Contains(GlobalValues.GameValues.JobDataArr[i].PassAttribute))
            {
                Debug.LogError("JobData裡ID為[" + GlobalValues.GameValues.JobDataArr[i].ID + "]的PassAttribute填錯了資料["
                               + GlobalValues.GameValues.JobDataArr[i].PassAttribute + "]");
            }

            //取得金錢技能加成
            GlobalValues.GameValues.PlayerJobIndex = i;
            // Runs the money skill lookup once for each job, while PlayerJobIndex points at that
            // job, so any problem with that job's data surfaces during the check.
            JobExecute.GetMoneySkillMultiple();


            // Job text keys follow the pattern "<ID>_name" and "<ID>_description" in the JobInfo
            // table, which is looked up by its lowercase name.
            if (!GlobalValues.GameObjs.TextTableResLoadDic["JobInfo".ToLower()]
                                     .HasField(GlobalValues.GameValues.JobDataArr[i].ID + "_name"))
            {
                // Job 3 needs the key "3_name" in the jobinfo table. The ID is joined as a number,
                // so no leading zeros are added.
                Debug.LogError("JobInfo語言表裡沒有" + GlobalValues.GameValues.JobDataArr[i].ID + "_name,這不是JobData裡ID打錯就是語言表沒有該名字");
            }
            // The description key follows the same pattern, e.g. "3_description". Either key can
            // be missing on its own and each is reported separately.
            if (!GlobalValues.GameObjs.TextTableResLoadDic["JobInfo".ToLower()]
                                     .HasField(GlobalValues.GameValues.JobDataArr[i].ID + "_description"))
            {
                Debug.LogError("JobInfo語言表裡沒有" + GlobalValues.GameValues.JobDataArr[i].ID + "_description,這不是JobData裡ID打錯就是語言表沒有該描述");
            }

        }




        // Restores the player's real job index. Without this, the player would be left on the last
        // job in JobDataArr.
        GlobalValues.GameValues.PlayerJobIndex = tmpOldJobInex;
        #endregion

        #region AlbumMemoryData.xlsx 檢查
        // For each album row, the image must be a sprite key and the AVGID must be an AVGData row.
        for (int i = 0; i <
            GlobalValues.GameValues.AlbumMemoryDataArr.Length; i++)
        {

            // The FileName field is lowercased to match the sprite keys, and each album entry must
            // also point at an existing AVG ID.
            if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey(GlobalValues.GameValues.AlbumMemoryDataArr[i].FileName.ToLower()))
            {
                Debug.LogError("AlbumMemoryData的ID[" + GlobalValues.GameValues.AlbumMemoryDataArr[i].ID + "]裡欄位.FileName [" + GlobalValues.GameValues.AlbumMemoryDataArr[i].FileName +
                                   "]的這張圖沒有在addressable的圖集管理器,有可能打錯或addreable沒有加入該圖片");
            }
            // Only AVGID is cross-checked. The album row's own ID is used only in the message.
            if (System.Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == GlobalValues.GameValues.AlbumMemoryDataArr[i].AVGID) == null)
            {
                Debug.LogError("AlbumMemoryData ID為[" + GlobalValues.GameValues.AlbumMemoryDataArr[i].ID
                    + "]的欄位AVGID裡的[" + GlobalValues.GameValues.AlbumMemoryDataArr[i].AVGID
                    + "]不存在AVGData裡"
                        );
            }
        }
        #endregion

        #region backPackItemData.xlsx 檢查
        // For each backpack item the loop checks Type, one or two icon sprites, and the name and
        // description keys.
        for (int i = 0; i < GlobalValues.GameValues.BackpackItemDataArr.Length; i++)
        {
            if (!System.Enum.IsDefined(typeof(GlobalValues.BACKPACKITEM_PARAMETER.TYPE_ENUM), (GlobalValues.BACKPACKITEM_PARAMETER.TYPE_ENUM)
                GlobalValues.GameValues.BackpackItemDataArr[i].Type))
            {
                // A Type outside the enum is still reported here, and the icon checks below run
                // anyway.
                Debug.LogError("BackPackItemData的ID[" + GlobalValues.GameValues.BackpackItemDataArr[i].ID + "]裡欄位Type [" + GlobalValues.GameValues.BackpackItemDataArr[i].Type + "]輸入的值的範圍必須是["
                    + string.Join(",", (int[])System.Enum.GetValues(typeof(GlobalValues.BACKPACKITEM_PARAMETER.TYPE_ENUM))) + "]");
            }

            // Icons in the ignore list skip the image check. Every other item needs the sprite
            // "backpackitem_<Icon>_1".
            if (!GlobalValues.BACKPACKITEM_PARAMETER.CHECK_IGNORE_IMAGE_FILE_ID_ARR.Contains(GlobalValues.GameValues.BackpackItemDataArr[i].Icon) &&
                !GlobalValues.GameObjs.SprResLoadDic.ContainsKey("backpackitem_" + GlobalValues.GameValues.BackpackItemDataArr[i].Icon + "_1"))
            {
                // The message shows the full sprite key that was looked up, e.g. Icon 12 reports
                // backpackitem_12_1.
                Debug.LogError("BackpackItemData的ID[" + GlobalValues.GameValues.BackpackItemDataArr[i].ID + "]裡欄位Icon [backpackitem_" + GlobalValues.GameValues.BackpackItemDataArr[i].Icon +
                               "_1]的這張圖沒有在addressable的圖集管理器,有可能打錯或addreable沒有加入該圖片");
            }
            // Quest items also need a second sprite, "backpackitem_<Icon>_0".
            if (GlobalValues.GameValues.BackpackItemDataArr[i].Type == (int)GlobalValues.BACKPACKITEM_PARAMETER.TYPE_ENUM.Quest)
            {
                // The _0 sprite is checked even when Icon is in the ignore list that the _1 check
                // above honours.
                if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey("backpackitem_" + GlobalValues.GameValues.BackpackItemDataArr[i].Icon + "_0"))
                {
                    Debug.LogError("BackpackItemData的ID[" + GlobalValues.GameValues.BackpackItemDataArr[i].ID + "]裡欄位Icon [backpackitem_" + GlobalValues.GameValues.BackpackItemDataArr[i].Icon +
                                 "_0]的這張圖沒有在addressable的圖集管理器,有可能打錯或addreable沒有加入該圖片");
                }
            }
            // Item 301 needs "301_name" and "301_description" in the backpackiteminfo table.
            if (!GlobalValues.GameObjs.TextTableResLoadDic["BackpackItemInfo".ToLower()]
                                     .HasField(GlobalValues.GameValues.BackpackItemDataArr[i].ID + "_name"))
            {
                Debug.LogError("BackpackItemInfo語言表裡沒有" + GlobalValues.GameValues.BackpackItemDataArr[i].ID + "_name,這不是BackpackitemData裡ID打錯就是語言表沒有他的名字");
            }
            if (!GlobalValues.GameObjs.TextTableResLoadDic["BackpackItemInfo".ToLower()]
                                     .HasField(GlobalValues.GameValues.BackpackItemDataArr[i].ID + "_description"))
            {
                Debug.LogError("BackpackItemInfo語言表裡沒有" + GlobalValues.GameValues.BackpackItemDataArr[i].ID + "_description,這不是BackpackitemData裡ID打錯就是語言表沒有該描述");
            }
        }

        #endregion

        #region SkillData.xlsx 檢查

        // For each skill row not in the ignore list, the loop checks the icon, the name, Target
        // and every effect entry.
        for (int i = 0; i < GlobalValues.GameValues.SkillDataArr.Length; i++)
        {
            // Skill IDs in the ignore list skip every skill check below.
            if (!GlobalValues.FIGHT_PARAMETER.CHECK_SKILL_ID_IGNORE_ARR.Contains(GlobalValues.GameValues.SkillDataArr[i].ID))
            {
                // Placeholder test images count as valid icons even when they are not in the
                // sprite dictionary.
                if (!GlobalValues.FIGHT_PARAMETER.TEST_IMAGE_ARR.Contains(GlobalValues.GameValues.SkillDataArr[i].IconFile.ToLower())
                    && !GlobalValues.GameObjs.SprResLoadDic.ContainsKey(GlobalValues.GameValues.SkillDataArr[i].IconFile.ToLower()))
                {
                    // The message shows IconFile exactly as typed, while both lookups used its
                    // lowercase form.
                    Debug.LogError("SkillData的ID[" + GlobalValues.GameValues.SkillDataArr[i].ID + "]裡欄位IconFile [" + GlobalValues.GameValues.SkillDataArr[i].IconFile +
                           "]的這張圖沒有在addressable的圖集管理器,有可能打錯或addreable沒有加入該圖片");
                }
                // A missing skill name is only reported when at least one EnemyActionData
                // SkillList entry matches this skill ID. Unused skills may lack a name.
                if (!GlobalValues.GameObjs.TextTableResLoadDic["SkillInfo".ToLower()].HasField(GlobalValues.GameValues.SkillDataArr[i].ID + "_name"))
                {
                    // Set only when some EnemyActionData row lists this skill. It stays false when
                    // no action references the skill, and then nothing is logged.
                    bool Test = false;
                    for (int j = 0; j < GlobalValues.GameValues.EnemyActionDataArr.Length; j++)
                    {
                        // This is an exact string match against whole SkillList entries, so an
                        // entry that carries "^" parameters does not match the bare ID.
                        if (GlobalValues.GameValues.EnemyActionDataArr[j].SkillList.Contains(GlobalValues.GameValues.SkillDataArr[i].ID + ""))
                        {
                            // Stops at the first action that references the skill, since one
                            // reference is enough to report it.
                            Test = true;
                            break;
                        }
                    }
                    if (Test)
                    {
                        Debug.LogError("SkillInfo語言表裡沒有" + GlobalValues.GameValues.SkillDataArr[i].ID + "_name,這不是SkillData裡ID打錯就是語言表沒有該名字");
                    }
                }
                // Target is validated for every non-ignored skill, whether or not the skill is
                // used anywhere.
                if (!System.Enum.IsDefined(typeof(GlobalValues.FIGHT_PARAMETER.TARGET_ENUM), (GlobalValues.FIGHT_PARAMETER.TARGET_ENUM)GlobalValues.GameValues.SkillDataArr[i].Target))
                {
                    Debug.LogError("SkillData的ID[" + GlobalValues.GameValues.SkillDataArr[i].ID + "]裡欄位Target [" + GlobalValues.GameValues.SkillDataArr[i].Target + "]輸入的值的範圍必須是["
                  + string.Join(",", (int[])System.Enum.GetValues(typeof(GlobalValues.FIGHT_PARAMETER.TARGET_ENUM))) + "]");
                }
                // EffectList entries come first and OverLoadEffectList entries follow, so an index
                // j tells which column an entry came from.
                List<string> AllSkillEffectList = GlobalValues.GameValues.SkillDataArr[i].EffectList.Concat(GlobalValues.GameValues.SkillDataArr[i].OverLoadEffectList).ToList();
                // Each effect entry is parsed in its own try, so a malformed entry does not stop
                // the checks on the next one.
                for (int j = 0; j < AllSkillEffectList.Count; j++)
                {
                    // These defaults only give the variables a value. The try block assigns all
                    // five before any check reads them.
                    GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM SKillEffectKind = GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_POWER;
                    int parA = 0;
                    int parB = 0;
                    GlobalValues.FIGHT_PARAMETER.SKILL_KIND_ENUM skillKind = GlobalValues.FIGHT_PARAMETER.SKILL_KIND_ENUM.HURT;
                    string SkillEffectFile = "";
                    // Effect format: "kind^paramA^paramB^skillKind^effectFile", for example
                    // "3^10^0^1^hit01". Fewer than five parts throws, and the catch below reports
                    // it.
                    string[] SplitArr = AllSkillEffectList[j].Split('^');
                    // Entries start out labelled EffectList and are relabelled just below when the
                    // index passes into the overload part.
                    string logMsg = "EffectList";
                    // Any index past the EffectList count belongs to OverLoadEffectList. The
                    // column name is only used in the log message.
                    if (j >= GlobalValues.GameValues.SkillDataArr[i].EffectList.Count)
                    {
                        // With two EffectList entries and one overload entry, j = 2 is labelled
                        // OverLoadEffectList, and the message counts it as entry 3 because j + 1
                        // is the position in the combined list.
                        logMsg = "OverLoadEffectList";
                    }
                    try
                    {
                        // The raw number is kept separately so the message can show what the
                        // author typed, even when it is not a defined enum member.
                        int forErrOver = int.Parse(SplitArr[0]);
                        // Casting an int to the enum never fails, so an undefined kind gets
                        // through here and is reported by the IsDefined check below.
                        SKillEffectKind = (GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM)int.Parse(SplitArr[0]);
                        // paramA and paramB must be whole numbers. Text such as "1.5" or "x" makes
                        // int.Parse throw, and the catch reports the whole entry.
                        parA = int.Parse(SplitArr[1]);
                        parB = int.Parse(SplitArr[2]);
                        // Like the effect kind, any integer casts into SKILL_KIND_ENUM. Membership
                        // is checked further down.
                        skillKind = (GlobalValues.FIGHT_PARAMETER.SKILL_KIND_ENUM)int.Parse(SplitArr[3]);
                        // Parts after the fifth are never read, so the parse succeeds whatever
                        // follows the effect file name.
                        SkillEffectFile = (string)SplitArr[4];
                        // Writes the effect file name into a global value as part of parsing.
                        GlobalValues.GameValues.TargetNowEffectFile = SkillEffectFile;
                        // For a kind such as 999 this logs once, and the rule checks below still
                        // run with that undefined value.
                        if (!System.Enum.IsDefined(typeof(GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM), (GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM)SKillEffectKind))
                        {
                            Debug.LogError("SkillData的ID[" + GlobalValues.GameValues.SkillDataArr[i].ID + "]裡欄位" + logMsg + "第" + (j + 1) + "個效果第一格效果種類[" + forErrOver + "]輸入的值的範圍必須是["
                          + string.Join(",", (int[])System.Enum.GetValues(typeof(GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM))) + "]");
                        }
                        // j is the index in the combined list, so only the very first EffectList
                        // entry is barred from being a DOT effect.
                        if (GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_DOT_TURN_ENUM_ARR.Contains(SKillEffectKind) && j == 0)
                        {
                            // An entry at j = 0 that is in the DOT kind list gets this error and
                            // then continues through the remaining checks for the same entry.
                            Debug.LogError("SkillData的ID[" + GlobalValues.GameValues.SkillDataArr[i].ID + "]裡欄位" + logMsg + "第" + (j + 1) + "個效果第一格效果種類[" + forErrOver + "]因為是Dot效果所以不能放第一個");
                        }
                        // Listed effect kinds need paramA greater than 0; 0 and negative values
                        // are both rejected.
                        if (GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_PARA_A_NOT_ZERO_ENUM_ARR.Contains(SKillEffectKind) && parA <= 0)
                        {
                            // The message prints forErrOver, the raw number typed in the kind
                            // column, so the author can find the rule for that kind.
                            Debug.LogError("SkillData的ID[" + GlobalValues.GameValues.SkillDataArr[i].ID + "]裡欄位" + logMsg + "第" + (j + 1) + "個效果第2格不能是0,(網頁才有寫的,該效果ID為["
                                                                        + forErrOver + "])");
                        }
                        // Same rule for paramB: kinds in the B list need paramB above 0, so both 0
                        // and negative values are reported.
                        if (GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_PARA_B_NOT_ZERO_ENUM_ARR.Contains(SKillEffectKind) && parB <= 0)
                        {

                            Debug.LogError("SkillData的ID[" + GlobalValues.GameValues.SkillDataArr[i].ID + "]裡欄位" + logMsg + "第" + (j + 1) + "個效果第3格不能是0,(網頁才有寫的,該效果ID為["
                                                                        + forErrOver + "])");
                        }
                        // CHANGE_NEXT_ENEMYACTIONS must be the last entry of the combined list,
                        // and its paramA must be an existing EnemyActionData ID.
                        if (SKillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.CHANGE_NEXT_ENEMYACTIONS)
                        {
                            // With two EffectList entries and no overload entries,
                            // CHANGE_NEXT_ENEMYACTIONS is accepted only at j = 1. At j = 0 it is
                            // reported, though its paramA is still checked.
                            if (j != AllSkillEffectList.Count - 1)
                            {
                                Debug.LogError("SkillData的ID[" + GlobalValues.GameValues.SkillDataArr[i].ID + "]裡欄位" + logMsg + "第" + (j + 1) + "個效果第一格效果種類[" + forErrOver + "]因為是替換行動他必須要是最後一格效果");
                            }
                            // paramA is treated as an action group ID here, e.g. "x^400^0^1^0"
                            // needs an EnemyActionData row with ID 400.
                            if (System.Array.Find(GlobalValues.GameValues.EnemyActionDataArr, x => x.ID == parA) == null)
                            {
                                Debug.LogError("SkillData的ID[" + GlobalValues.GameValues.SkillDataArr[i].ID + "]裡欄位" + logMsg + "第" + (j + 1) + "個效果第3格的行動組ID["
                                                                 + parA + "]不存在於EnemyActionData");

                            }
                        }
                        // CHANGE_THIS_ACTION must also be the last entry of the combined list, and
                        // its paramA must be an existing SkillData ID.
                        if (SKillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.CHANGE_THIS_ACTION)
                        {
                            // Same last-position rule as the enemy-action switch. If both kinds
                            // are in one list, at most one of them can be last.
                            if (j != AllSkillEffectList.Count - 1)
                            {
                                Debug.LogError("SkillData的ID[" + GlobalValues.GameValues.SkillDataArr[i].ID + "]裡欄位" + logMsg + "第" + (j + 1) + "個效果第一格效果種類[" + forErrOver + "]因為是替換技能行動他必須要是最後一格效果");
                            }
                            // paramA is looked up among SkillData IDs, so a skill may refer to
                            // itself without an error.
                            if (System.Array.Find(GlobalValues.GameValues.SkillDataArr, x => x.ID == parA) == null)
                            {
                                Debug.LogError("SkillData的ID[" + GlobalValues.GameValues.SkillDataArr[i].ID + "]裡欄位" + logMsg + "第" + (j + 1) + "個效果第3格的技能行動組ID["
                                                                 + parA + "]不存在於SkillActionData");

                            }
                        }
                        // Validates the fourth part. The message shows the raw text SplitArr[3]
                        // rather than the cast value.
                        if (!System.Enum.IsDefined(typeof(GlobalValues.FIGHT_PARAMETER.SKILL_KIND_ENUM), (GlobalValues.FIGHT_PARAMETER.SKILL_KIND_ENUM)skillKind))
                        {
                            Debug.LogError("SkillData的ID[" + GlobalValues.GameValues.SkillDataArr[i].ID + "]裡欄位" + logMsg + "第"
                                + (j + 1) + "個效果第4格的效果種類[" + SplitArr[3] + "]輸入的值的範圍必須是["
                                                      + string.Join(",", (int[])System.Enum.GetValues(typeof(GlobalValues.FIGHT_PARAMETER.SKILL_KIND_ENUM))) + "]");
                        }
                        // An empty effect file or "0" means no effect. Any other name must be a
                        // lowercase key in the Anime dictionary.
                        if (SkillEffectFile != "" && SkillEffectFile != "0" && !GlobalValues.GameObjs.AnimeResLoadDic.ContainsKey(SkillEffectFile.ToLower()))
                        {
                            // The message shows the file name as typed, while the Anime lookup
                            // used its lowercase form.
                            Debug.LogError("SkillData的ID[" + GlobalValues.GameValues.SkillDataArr[i].ID + "]裡欄位" + logMsg + "第" + (j + 1) + "個效果第5格的技能特效檔名[" + SkillEffectFile + "]不存在於Addressable Anime");
                        }

                    }
                    catch (System.Exception ex)
                    {
                        // Any parse or index failure in the entry is reported with the raw entry
                        // text.
                        string _exMsg = ex + "\nSkillData裡ID["
                            + GlobalValues.GameValues.SkillDataArr[i].ID + "]的[" + logMsg + "]欄位第" +
                            (j + 1) + "個效果結果為[" + AllSkillEffectList[j] + "]的格式打錯了,可能是非數字的字串";
                        // Parse failures go to both the in-game message list and the console. Rule
                        // violations inside the try go only to the console.
                        GlobalFuncs.SystemMsgAddWords(_exMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(_exMsg);
                    }
                }
            }

        }
        #endregion
        #region EquipmentData.xlsx 檢查(武器主動技被動技正確性)與它的說明語言表有無打錯
        // The fight scene is switched on so the player unit's animator can be queried for states.
        // It is switched off again after the loop.
        GlobalValues.GameValues.FightManager.FightScene.gameObject.SetActive(true);
        // For each non-test equipment row the loop checks its skills' animation states, its name
        // key, Quality, and its prefab.
        for (int i = 0; i < GlobalValues.GameValues.EquipmentDataArr.Length; i++)
        {
            // Test equipment IDs skip all equipment checks.
            if (!GlobalValues.EQUIPMENT_PARAMETER.TEST_ID_ARR.Contains(GlobalValues.GameValues.EquipmentDataArr[i].ID))
            {
                // SkillList entries come first and PassiveSkillList entries follow, so the index j
                // tells which column an entry came from, as in the SkillData loop.
                List<string> AllSkillEquipmentList = GlobalValues.GameValues.EquipmentDataArr[i].SkillList.Concat(GlobalValues.GameValues.EquipmentDataArr[i].PassiveSkillList).ToList();
                for (int j = 0; j < AllSkillEquipmentList.Count; j++)
                {

                    // Starts at 0 so the lambda below always reads an assigned value; the parse
                    // overwrites it before the lookup.
                    int skillID = 0;
                    string logMsg = "SkillList";
                    if (j >= GlobalValues.GameValues.EquipmentDataArr[i].SkillList.Count)
                    {
                        logMsg = "PassiveSkillList";
                    }
                    try
                    {
                        // Only the first "^" part of each equipment skill entry is read, as a
                        // SkillData ID.
                        skillID = int.Parse(AllSkillEquipmentList[j].Split('^')[0]);
                        // The lambda reads skillID, which is set on the line above, so the search
                        // uses this entry's parsed ID.
                        SkillData tmpSkillData = System.Array.Find(GlobalValues.GameValues.SkillDataArr,
                            x => x.ID == skillID);

                        // A missing skill is reported, and the animation checks are skipped for
                        // it.
                        if (tmpSkillData == null)
                        {
                            Debug.LogError("EquipmentData裡ID為[" + GlobalValues.GameValues.EquipmentDataArr[i].ID
                                + "]的" + logMsg + "的第一格填的SkillID["
                                + skillID + "]不存在於SkillData");
                        }
                        else
                        {
                            // An empty anime state means the skill plays no animation. Otherwise
                            // the state must exist on the player's main animator.
                            if (tmpSkillData.ActorAnimeState != ""
                                && !GlobalFuncs.CheckHadAnimeState(GlobalValues.GameValues.FightManager.FightScene.playerUnit.PlayerMainAnimeCtrl,
                                 tmpSkillData.ActorAnimeState))
                            {

                                // The check calls the actor state the active-skill animation and
                                // reports both the skill ID and the state name.
                                Debug.LogError("EquipmentData裡ID為[" + GlobalValues.GameValues.EquipmentDataArr[i].ID
                                    + "]的" + logMsg + "填的SkillID["
                                    + skillID + "]會輸入的主動技動畫[" + tmpSkillData.ActorAnimeState + "]並不存在於玩家動畫的動畫狀態"
                                    );
                            }
                            // The target state is also looked up on the player's main animator,
                            // the same controller as the actor state above.
                            if (tmpSkillData.TargetAnimeState != ""
                                 && !GlobalFuncs.CheckHadAnimeState(GlobalValues.GameValues.FightManager.FightScene.playerUnit.PlayerMainAnimeCtrl,
                                 tmpSkillData.TargetAnimeState))
                            {
                                Debug.LogError("EquipmentData裡ID為[" + GlobalValues.GameValues.EquipmentDataArr[i].ID
                                    + "]的" + logMsg + "填的SkillID["
                                    + skillID + "]會輸入的被動技的動畫[" + tmpSkillData.TargetAnimeState + "]並不存在於玩家動畫的動畫狀態"
                                    );
                            }
                        }

                    }
                    catch (System.Exception ex)
                    {
                        // Only int.Parse on the first part can fail in this try, so the message
                        // points at that first number.
                        string _exMsg = ex + "\nEquipmentData資料ID為["
                          + GlobalValues.GameValues.EquipmentDataArr[i].ID + "]的" + logMsg
                         + "格式[" + AllSkillEquipmentList[j] + "]有誤[應該是欄位資料第一格該數字不是數字]";
                        GlobalFuncs.SystemMsgAddWords(_exMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(_exMsg);
                    }
                }


                // Equipment needs only a "<ID>_name" key in equipmentinfo. No description key is
                // checked here.
                if (!GlobalValues.GameObjs.TextTableResLoadDic["EquipmentInfo".ToLower()]
                                     .HasField(GlobalValues.GameValues.EquipmentDataArr[i].ID + "_name"))
                {
                    Debug.LogError("EquipmentInfo語言表裡沒有" + GlobalValues.GameValues.EquipmentDataArr[i].ID + "_name,這不是EquipmentData裡ID打錯就是語言表沒有該名字");
                }

                // temp only forces the index read. A Quality of -1, or one equal to the array
                // length, throws and is reported with the array length.
                try
                {
                    // Quality is used as an index into INVENTION_FINISH_ASSESSMENT. A value
                    // outside 0..Length-1 throws, and the catch reports it.
                    int temp = GlobalValues.EQUIPMENT_PARAMETER.INVENTION_FINISH_ASSESSMENT[GlobalValues.GameValues.EquipmentDataArr[i].Quality];
                }
                catch (System.Exception ex)
                {
                    string _exMsg = ex + "\n武器ID為["
                        + GlobalValues.GameValues.EquipmentDataArr[i].ID + "]的Quality數值["
                         + GlobalValues.GameValues.EquipmentDataArr[i].Quality
                         + "]超過了EQUIPMENT_PARAMETER. INVENTION_FINISH_ASSESSMENT陣列長度(或不存在):" +
                         GlobalValues.EQUIPMENT_PARAMETER.INVENTION_FINISH_ASSESSMENT.Length;
                    Debug.LogError(_exMsg);
                }
                // The equipment prefab dictionary is keyed by the ID as a string, e.g. "1001".
                if (!GlobalValues.GameObjs.EquipmentResLoadDic.ContainsKey(GlobalValues.GameValues.EquipmentDataArr[i].ID + ""))
                {
                    // Equipment whose ID starts with the digit 9 does not need a prefab in
                    // Addressables.
                    if ((GlobalValues.GameValues.EquipmentDataArr[i].ID + "").Substring(0, 1) != "9")
                    {
                        // ID 1001 without a prefab is reported, while 9001 passes because its text
                        // starts with "9".
                        Debug.LogError("\n武器ID為[" + GlobalValues.GameValues.EquipmentDataArr[i].ID + "]不存在Addressable");
                    }

                }
            }
        }
        // Keeps the fight scene hidden once the animation checks are done.
        GlobalValues.GameValues.FightManager.FightScene.gameObject.SetActive(false);
        #endregion

        #region InventionData.xlsx 檢查
        // For each invention row the loop checks GotID, the item and condition lists, and
        // BaseEquipment, each against its own table.
        for (int i = 0; i < GlobalValues.GameValues.InventionDataArr.Length; i++)
        {
            // GotID has no 0 exemption, so every invention must produce an existing equipment.
            if (System.Array.Find(GlobalValues.GameValues.EquipmentDataArr, x => x.ID == GlobalValues.GameValues.InventionDataArr[i].GotID) == null)
            {
                Debug.LogError("InventionData裡ID為[" +
                           GlobalValues.GameValues.InventionDataArr[i].ID + "]裡的GotID [" + GlobalValues.GameValues.InventionDataArr[i].GotID + "]不存在於EquipmentData");
            }
            // With the list [301, 0, 999], 0 is skipped, and only 999 is reported if no item has
            // that ID.
            for (int j = 0; j < GlobalValues.GameValues.InventionDataArr[i].NeedInconsumableList.Count; j++)
            {
                // 0 in NeedInconsumableList marks an empty slot and is not looked up.
                if (System.Array.Find(GlobalValues.GameValues.BackpackItemDataArr, x => x.ID == GlobalValues.GameValues.InventionDataArr[i].NeedInconsumableList[j]) == null && GlobalValues.GameValues.InventionDataArr[i].NeedInconsumableList[j] != 0)
                {
                    Debug.LogError("InventionData裡ID為[" +
                           GlobalValues.GameValues.InventionDataArr[i].ID + "]的NeedInconsumableList欄位裡面的BackpackItem ID [" + GlobalValues.GameValues.InventionDataArr[i].NeedInconsumableList[j] + "]不存在於BackpackItemData");
                }
            }

            // "12" matches AVG ID 12, but "012" or " 12" does not, because both sides are compared
            // as text.
            for (int j = 0; j < GlobalValues.GameValues.InventionDataArr[i].ConditionAVGIDList.Count; j++)
            {
                // The condition lists hold strings, so IDs are compared as text, and "0" is
                // treated as empty.
                if (System.Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID.ToString() == GlobalValues.GameValues.InventionDataArr[i].ConditionAVGIDList[j]) == null && GlobalValues.GameValues.InventionDataArr[i].ConditionAVGIDList[j] != "0")
                {
                    Debug.LogError("InventionData裡ID為[" +
                        GlobalValues.GameValues.InventionDataArr[i].ID + "]的ConditionAVGIDList欄位裡面的AVG ID [" + GlobalValues.GameValues.InventionDataArr[i].ConditionAVGIDList[j] + "]不存在於AVGData");
                }
            }

            // Equipment condition entries follow the same text comparison and the same "0"
            // exemption as the AVG list above.
            for (int j = 0; j < GlobalValues.GameValues.InventionDataArr[i].ConditionEquipmentIDList.Count; j++)
            {
                if (System.Array.Find(GlobalValues.GameValues.EquipmentDataArr, x => x.ID.ToString() == GlobalValues.GameValues.InventionDataArr[i].ConditionEquipmentIDList[j]) == null && GlobalValues.GameValues.InventionDataArr[i].ConditionEquipmentIDList[j] != "0")
                {
                    Debug.LogError("InventionData裡ID為[" +
                        GlobalValues.GameValues.InventionDataArr[i].ID + "]的ConditionEquipmentIDList欄位裡面的Equipment ID [" + GlobalValues.GameValues.InventionDataArr[i].ConditionEquipmentIDList[j] + "]不存在於EquipmentData");
                }
            }

            // A BaseEquipment of 0 means no base equipment.
            if (System.Array.Find(GlobalValues.GameValues.EquipmentDataArr, x => x.ID == GlobalValues.GameValues.InventionDataArr[i].BaseEquipment) == null && GlobalValues.GameValues.InventionDataArr[i].BaseEquipment != 0)
            {
                Debug.LogError("InventionData裡ID為[" +
                          GlobalValues.GameValues.InventionDataArr[i].ID + "]的BaseEquipment欄位裡面的Equipment ID [" + GlobalValues.GameValues.InventionDataArr[i].BaseEquipment + "]不存在於EquipmentData");
            }

        }
        #endregion

        #region ShopData.xlsx
        // The SellID check depends on Type. Rows of any other Type only get the condition checks
        // below.
        for (int i = 0; i < GlobalValues.GameValues.ShopDataArr.Length; i++)
        {
            // SellID is looked up in the table that matches the shop row's Type: BackpackItemData
            // for BACKPACKITEM, ChipData for CHIP.
            if (GlobalValues.GameValues.ShopDataArr[i].Type == (int)GlobalValues.SHOP_PARAMETER.TYPE_ENUM.BACKPACKITEM &&
                System.Array.Find(GlobalValues.GameValues.BackpackItemDataArr, x => x.ID == GlobalValues.GameValues.ShopDataArr[i].SellID) == null)
            {
                Debug.LogError("ShopData裡的ID為 [" + GlobalValues.GameValues.ShopDataArr[i].ID + "]的SellID[" + GlobalValues.GameValues.ShopDataArr[i].SellID + "]不存在於BackpackItemData");
            }
            if (GlobalValues.GameValues.ShopDataArr[i].Type == (int)GlobalValues.SHOP_PARAMETER.TYPE_ENUM.CHIP &&
               System.Array.Find(GlobalValues.GameValues.ChipDataArr, x => x.ID == GlobalValues.GameValues.ShopDataArr[i].SellID) == null)
            {
                Debug.LogError("ShopData裡的ID為 [" + GlobalValues.GameValues.ShopDataArr[i].ID + "]的SellID[" + GlobalValues.GameValues.ShopDataArr[i].SellID + "]不存在於ChipData");
            }

            // len is read once, before the loop. The list is not changed inside it.
            for (int j = 0, len = GlobalValues.GameValues.ShopDataArr[i].ConditionList.Count; j < len; j++)
            {
                // Each ConditionList entry is checked on its own, and any entry can fail without
                // affecting the others.
                string ConditionUnit = GlobalValues.GameValues.ShopDataArr[i].ConditionList[j];
                // The condition kind is the first "^" part of each entry; only NO_CONDITION and
                // HAD_REQUEST_OR are accepted.
                if (!int.TryParse(ConditionUnit.Split('^')[0], out int ConditionKind))
                {
                    // continue moves to the next entry, so the switch below never sees an unparsed
                    // kind.
                    Debug.LogError("ShopData裡ID為[" + GlobalValues.GameValues.ShopDataArr[i].ID + "]裡的List_ConditionList種類填錯,填成[" + ConditionUnit + "](目前只允許0和2)");
                    continue;
                }
                // The switch only validates the kind; the two accepted kinds do nothing here.
                switch (ConditionKind)
                {
                    case (int)GlobalValues.SHOP_PARAMETER.CONDITIONKIND_ENUM.NO_CONDITION:
                        {
                            break;
                        }
                    case (int)GlobalValues.SHOP_PARAMETER.CONDITIONKIND_ENUM.HAD_REQUEST_OR:
                        {
                            break;
                        }
                    default:
                        {
                            // Unknown kinds are reported with the parsed number, while parse
                            // failures above show the whole entry.
                            Debug.LogError("ShopData裡ID為[" + GlobalValues.GameValues.ShopDataArr[i].ID + "]裡的List_ConditionList種類填錯,填成[" + ConditionKind + "](目前只允許0和2)");
                            break;
                        }
                }

                // Only HAD_REQUEST_OR entries carry AVG IDs to check. NO_CONDITION entries and
                // unknown kinds end here.
                if (ConditionKind == (int)GlobalValues.SHOP_PARAMETER.CONDITIONKIND_ENUM.HAD_REQUEST_OR)
                {
                    // HAD_REQUEST_OR format: "kind^A or B&C", where "&" separates groups and "or"
                    // separates alternatives within a group. "2^10or11&12" gives the groups [10,
                    // 11] and [12].
                    string[] tmpConditionPartArr = ConditionUnit.Split('^');
                    // An entry such as "2" with no "^" part is reported, and the loop moves to the
                    // next entry.
                    if (tmpConditionPartArr.Length < 2)
                    {
                        Debug.LogError("ShopData裡ID為[" + GlobalValues.GameValues.ShopDataArr[i].ID + "]裡的List_ConditionList格式有誤[" + ConditionUnit + "]");
                        continue;
                    }
                    // "10or11&12" splits into the groups "10or11" and "12".
                    string[] OrConditionArr = tmpConditionPartArr[1].Split('&');

                    // k holds the group count for the loop bound.
                    for (int k = OrConditionArr.Length, OrConditionArrI = 0; OrConditionArrI < k; OrConditionArrI++)
                    {
                        // Starts empty, so the lookup loop below has nothing to do unless the
                        // parse succeeds.
                        int[] tmpOrIDArr = new int[] { };
                        try
                        {
                            tmpOrIDArr = System.Text.RegularExpressions.Regex.Split(OrConditionArr[OrConditionArrI],
                                "or", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
                        }
                        catch (System.Exception ex)
                        {
                            // On a parse failure the group is emptied, so no AVG lookups run for
                            // it.
                            tmpOrIDArr = new int[] { };
                            string _exMsg = ex + "\n格式有誤，請檢查ShopData.xlsx,"
                                           + "ID為[" + GlobalValues.GameValues.ShopDataArr[i].ID + "]的觸發條件參數有打錯[非中文字或多打&與or]";

                            GlobalFuncs.SystemMsgAddWords(_exMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);

                            Debug.LogError(_exMsg);
                        }
                        // Each alternative in the group is looked up separately.
                        for (int tmpOrIDArrI = 0, tmpOrIDArrLen = tmpOrIDArr.Length; tmpOrIDArrI < tmpOrIDArrLen; tmpOrIDArrI++)
                        {
                            // With "2^10or11" and no AVG 11, only 11 is reported. A group that
                            // failed to parse was already logged and is empty here.
                            if (System.Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == tmpOrIDArr[tmpOrIDArrI]) == null)
                            {
                                Debug.LogError("ShopData裡ID為[" + GlobalValues.GameValues.ShopDataArr[i].ID + "]裡的List_ConditionList的AVG ID為["
                                    + tmpOrIDArr[tmpOrIDArrI] + "]不存在於AVGData");
                            }
                        }
                    }
                }
            }

        }
        #endregion
        #region QuestData.xlsx
        // For each quest row the loop checks AVGID, two sprites and two text keys.
        for (int i = 0; i < GlobalValues.GameValues.QuestDataArr.Length; i++)
        {
            // AVG IDs in NOT_IGNORE_AVG_ID_ARR are exempt from the existence check.
            if (!GlobalValues.QUEST_PARAMETER.NOT_IGNORE_AVG_ID_ARR.Contains(GlobalValues.GameValues.QuestDataArr[i].AVGID)
                 && System.Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == GlobalValues.GameValues.QuestDataArr[i].AVGID) == null)
            {
                // The message shows the AVGID as stored, so exempt IDs never reach this line.
                Debug.LogError("QuestData裡ID為[" + GlobalValues.GameValues.QuestDataArr[i].ID + "]裡的AVGID [" + GlobalValues.GameValues.QuestDataArr[i].AVGID + "]不存在於AVGData");
            }

            // The quest background sprite is "quest_bg_<Color>" and the quest icon sprite is
            // "common_<Icon>".
            if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey("quest_bg_"
                                          + GlobalValues.GameValues.QuestDataArr[i].Color))
            {
                // Color is joined as written, so Color "red" needs the sprite key "quest_bg_red",
                // with no lowercasing.
                Debug.LogError("QuestData的ID[" + GlobalValues.GameValues.QuestDataArr[i].ID + "]裡欄位Color[quest_bg_"
                                           + GlobalValues.GameValues.QuestDataArr[i].Color + "]的這張圖沒有在addressable的圖集管理器,有可能打錯或addreable沒有加入該圖片");
            }
            // Icon is likewise joined unchanged into "common_<Icon>", with no lowercasing.
            if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey("common_"
                                          + GlobalValues.GameValues.QuestDataArr[i].Icon))
            {
                Debug.LogError("QuestData的ID[" + GlobalValues.GameValues.QuestDataArr[i].ID + "]裡欄位Icon[common_"
                                            + GlobalValues.GameValues.QuestDataArr[i].Icon +
                                           "]的這張圖沒有在addressable的圖集管理器,有可能打錯或addreable沒有加入該圖片");
            }
            // Quest 5 needs "5_title" and "5_content" in questinfo; each missing key is a separate
            // error.
            if (!GlobalValues.GameObjs.TextTableResLoadDic["QuestInfo".ToLower()]
                                    .HasField(GlobalValues.GameValues.QuestDataArr[i].ID + "_title"))
            {
                Debug.LogError("QuestInfo語言表裡沒有" + GlobalValues.GameValues.QuestDataArr[i].ID + "_title,這不是QuestData裡ID打錯就是語言表沒有該標題");
            }
            if (!GlobalValues.GameObjs.TextTableResLoadDic["QuestInfo".ToLower()]
                                         .HasField(GlobalValues.GameValues.QuestDataArr[i].ID + "_content"))
            {
                Debug.LogError("QuestInfo語言表裡沒有" + GlobalValues.GameValues.QuestDataArr[i].ID + "_content,這不是QuestData裡ID打錯就是語言表沒有該內容");
            }
        }
        #endregion

        #region AdventureData.xlsx
        // For each adventure row the loop checks OpenWeek's upper bound and the name key.
        for (int i = 0; i < GlobalValues.GameValues.AdventureDataArr.Length; i++)
        {
            // OpenWeek may be at most 7. The message calls the field NeedActionTime.
            if (GlobalValues.GameValues.AdventureDataArr[i].OpenWeek > 7)
            {
                // OpenWeek 8 is reported. Nothing here rejects 0 or negative values.
                Debug.LogError("AdventureData的ID[" + GlobalValues.GameValues.AdventureDataArr[i].ID
                    + "]裡欄位NeedActionTime [" + GlobalValues.GameValues.AdventureDataArr[i].OpenWeek + "]輸入超過上限,目前上限為"
                    + 7);
            }

            // Adventure 20 needs the key "20_name" in adventureinfo.
            if (!GlobalValues.GameObjs.TextTableResLoadDic["AdventureInfo".ToLower()].HasField(GlobalValues.GameValues.AdventureDataArr[i].ID + "_name"))
            {
                Debug.LogError("AdventureInfo語言表裡沒有" + GlobalValues.GameValues.AdventureDataArr[i].ID + "_name,這不是AdventureData裡ID打錯就是語言表沒有該名字");
            }
        }
        #endregion

        #region AVGRoleIDWithType.xlsx

        // For each role row the loop checks that its ID is a Dialogue System actor and that each
        // file name has an AVG role prefab.
        for (int i = 0; i < GlobalValues.GameValues.AVGRoleIDWithFileDataArr.Length; i++)
        {
            // Each role ID must match the id of an actor in the Dialogue System master database.
            if (PixelCrushers.DialogueSystem.DialogueManager.masterDatabase.actors.Find(x => x.id == GlobalValues.GameValues.AVGRoleIDWithFileDataArr[i].ID) == null)
            {
                // The role ID is compared with the actor's id field, not with its name.
                Debug.LogError("AVGRoleIDWithFileData裡ID[" + GlobalValues.GameValues.AVGRoleIDWithFileDataArr[i].ID + "]不是Dialogue裡Actor的流水號");
            }
            // Each FileNameList entry is checked on its own. The comparisons with "Robot" and "0"
            // are exact, so "robot" is still looked up.
            for (int j = 0; j < GlobalValues.GameValues.AVGRoleIDWithFileDataArr[i].FileNameList.Count; j++)
            {
                // Entries in the ignore list, "Robot", "0" and empty strings need no AVG role
                // prefab.
                if (!GlobalValues.AVG_PARAMETER.CHECK_ROLE_ID_IGNORE.Contains(GlobalValues.GameValues.AVGRoleIDWithFileDataArr[i].FileNameList[j])
                    && GlobalValues.GameValues.AVGRoleIDWithFileDataArr[i].FileNameList[j] != "Robot"
                    && GlobalValues.GameValues.AVGRoleIDWithFileDataArr[i].FileNameList[j] != "0"
                    && GlobalValues.GameValues.AVGRoleIDWithFileDataArr[i].FileNameList[j] != ""
                    && !GlobalValues.GameObjs.AVGRoleResLoadDic.ContainsKey(GlobalValues.GameValues.AVGRoleIDWithFileDataArr[i].FileNameList[j]))
                {
                    // The message names the entry as written, and the lookup uses it unchanged,
                    // with no lowercasing.
                    Debug.LogError("AVGRoleIDWithFileData的ID[" + GlobalValues.GameValues.AVGRoleIDWithFileDataArr[i].ID + "]裡欄位FileNameList["
                                                 + GlobalValues.GameValues.AVGRoleIDWithFileDataArr[i].FileNameList[j]
                                                 + "]的這個角色沒有在addressable的AVG角色管理器,有可能打錯或addreable沒有加入該圖片");
                }
            }
        }


        #endregion

        #region ChipData.xlsx
        // For each chip row the loop checks its name and description keys, and that its skill
        // exists and has ammo.
        for (int i = 0; i < GlobalValues.GameValues.ChipDataArr.Length; i++)
        {

            if (!GlobalValues.GameObjs.TextTableResLoadDic["ChipInfo".ToLower()].HasField(GlobalValues.GameValues.ChipDataArr[i].ID + "_name"))
            {
                Debug.LogError("ChipInfo語言表裡沒有" + GlobalValues.GameValues.ChipDataArr[i].ID + "_name,這不是ChipData裡ID打錯就是語言表沒有該名字");
            }

            if (!GlobalValues.GameObjs.TextTableResLoadDic["ChipInfo".ToLower()].HasField(GlobalValues.GameValues.ChipDataArr[i].ID + "_description"))
            {
                Debug.LogError("ChipInfo語言表裡沒有" + GlobalValues.GameValues.ChipDataArr[i].ID + "_description,這不是ChipData裡ID打錯就是語言表沒有該名字");
            }
            // The Ammo check below only runs when the skill is found, so a missing skill gives one
            // error, not two.
            SkillData tmpSkillData = System.Array.Find(GlobalValues.GameValues.SkillDataArr, x => x.ID == GlobalValues.GameValues.ChipDataArr[i].SkillID);
            if (tmpSkillData == null)
            {
                Debug.LogError("ChipData的ID[" + GlobalValues.GameValues.ChipDataArr[i].ID + "]裡欄位SkillID[" + GlobalValues.GameValues.ChipDataArr[i].SkillID + "]不存在於SkillData");
            }
            else if (tmpSkillData.Ammo <= 0)
            {
                // Ammo of 0 or -1 is reported. A chip skill must have at least 1 ammo.
                Debug.LogError("ChipData的ID[" + GlobalValues.GameValues.ChipDataArr[i].ID + "]裡欄位SkillID[" + GlobalValues.GameValues.ChipDataArr[i].SkillID + "]在於SkillData 的Ammo不該是["
                    + tmpSkillData.Ammo + "]");
            }
        }
        #endregion
        #region EnemyActionData.xlsx 檢查

        // For each action group, SkillList must be non-empty and every entry's first part must be
        // an existing skill.
        for (int i = 0; i < GlobalValues.GameValues.EnemyActionDataArr.Length; i++)
        {
            if (GlobalValues.GameValues.EnemyActionDataArr[i].SkillList.Count == 0)
            {
                Debug.LogError("EnemyActionData的ID[" + GlobalValues.GameValues.EnemyActionDataArr[i].ID + "]裡欄位SkillList不能完全沒資料");
            }
            else
            {
                // len is read once for the loop bound; the list is not changed inside the loop.
                for (int j = 0, len = GlobalValues.GameValues.EnemyActionDataArr[i].SkillList.Count; j < len; j++)
                {

                    try
                    {
                        // Only the first "^" part is read. "105^2" gives skill 105, and the rest
                        // is ignored here.
                        int SkillID = int.Parse(GlobalValues.GameValues.EnemyActionDataArr[i].SkillList[j].Split('^')[0]);
                        SkillData tmpSkillData = System.Array.Find(GlobalValues.GameValues.SkillDataArr, x => x.ID == SkillID);
                        // A missing skill is reported, and the TargetAttr check is skipped for it.
                        if (tmpSkillData == null)
                        {
                            Debug.LogError("\nEnemyActionData裡ID["
                                                        + GlobalValues.GameValues.EnemyActionDataArr[i].ID + "]的使用的SkillList的["
                                                        + SkillID + "]這個Skill ID不存在於SkillData");
                        }
                        else if (tmpSkillData.Class == (int)GlobalValues.FIGHT_PARAMETER.CLASS_ENUM.ACTIVE && !System.Enum.IsDefined(typeof(GlobalValues.FIGHT_PARAMETER.FIGHT_ATTR), (GlobalValues.FIGHT_PARAMETER.FIGHT_ATTR)
                                    tmpSkillData.TargetAttr))
                        {
                            // Only skills whose Class is ACTIVE need a defined TargetAttr. Other
                            // classes skip this check. This error also goes to the in-game message
                            // list.
                            string _exMsg = "EnemyActionData裡ID[" + GlobalValues.GameValues.EnemyActionDataArr[i].ID + "]的使用的SkillList的["
                                + SkillID + "]這個SkillData Class為主動技[1]的AttrTarget屬性icon為["
                                + tmpSkillData.TargetAttr + "]的格式打錯了,他不符合"
                                + string.Join(",", (int[])System.Enum.GetValues(typeof(GlobalValues.FIGHT_PARAMETER.FIGHT_ATTR))) + "這幾種戰鬥用屬性";
                            GlobalFuncs.SystemMsgAddWords(_exMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(_exMsg);
                        }

                    }
                    catch (System.Exception ex)
                    {
                        // The exception text is appended after the message. This failure goes only
                        // to the console.
                        Debug.LogError(
                            "EnemyActionData裡ID[" + GlobalValues.GameValues.EnemyActionDataArr[i].ID + "]SkilList["
                            + GlobalValues.GameValues.EnemyActionDataArr[i].SkillList[j] + "]第0筆資料無法轉數字,格式可能打錯了,可能是非數字的字串或用錯符號" + ex);

                    }
                }
            }


        }
        #endregion
        #region EnemyData.xlsx 檢查
        // For each enemy the loop checks its prefab, its name, its ActSkillList with animation
        // states, and its PassiveSkillList, then destroys the temporary prefab instance. Every
        // error is logged only when a reachable fight contains the enemy.
        for (int i = 0; i < GlobalValues.GameValues.EnemyDataArr.Length; i++)
        {
            // Stays null when no prefab exists. That turns off the animator checks below and the
            // Destroy at the end of the iteration.
            GameObject tmpGameObject = null;
            // Enemy prefabs are keyed "enemy_<Pic>" in the AVG role dictionary.
            string tmpImgName = "enemy_" + GlobalValues.GameValues.EnemyDataArr[i].Pic;
            if (!GlobalValues.GameObjs.AVGRoleResLoadDic.ContainsKey(tmpImgName))
            {
                // An enemy problem is only reported when at least one fight containing the enemy
                // is reachable, meaning an AVG result or an explore node result refers to that
                // fight. A non-empty return from either check means it is referenced. The loop
                // stops at the first hit so each problem is logged once.
                var FightIDList = GetFightIDListWithEnemyID(GlobalValues.GameValues.EnemyDataArr[i].ID);

                // GetFightIDListWithEnemyID supplies the fights that contain this enemy. With an
                // empty list nothing is logged, however broken the row is.
                for (int y = 0; y < FightIDList.Count; y++)
                {

                    if (CheckAVGResults("FightData", FightIDList[y]) != "" ||
                       CheckExploreFSMActNodeResults("FightData", FightIDList[y]) != "")
                    {
                        // The message shows the full key looked up, e.g. Pic "boss1" reports
                        // enemy_boss1.
                        Debug.LogError("EnemyData的ID[" + GlobalValues.GameValues.EnemyDataArr[i].ID
                                                + "]addreable Role沒有加入該敵人角色[" + tmpImgName + "]");
                        break;
                    }
                }
            }
            else
            {
                // The prefab is instantiated so its Animator can be inspected. The instance is
                // destroyed at the end of this enemy's iteration.
                tmpGameObject = UnityEngine.Object.Instantiate(GlobalValues.GameObjs.AVGRoleResLoadDic[tmpImgName]);
            }
            // Enemy IDs in the ignore list skip the name check.
            if (!GlobalValues.FIGHT_PARAMETER.CHECK_ENEMY_INFO_ID_IGNORE_ARR.Contains(GlobalValues.GameValues.EnemyDataArr[i].ID) && !GlobalValues.GameObjs.TextTableResLoadDic["EnemyInfo".ToLower()]
                                    .HasField(GlobalValues.GameValues.EnemyDataArr[i].ID + "_name"))
            {
                // The same reachability gate is reused for a missing "<ID>_name" key in enemyinfo.
                var FightIDList = GetFightIDListWithEnemyID(GlobalValues.GameValues.EnemyDataArr[i].ID);

                for (int y = 0; y < FightIDList.Count; y++)
                {

                    if (CheckAVGResults("FightData", FightIDList[y]) != "" ||
                       CheckExploreFSMActNodeResults("FightData", FightIDList[y]) != "")
                    {
                        Debug.LogError("EnemyInfo語言表裡沒有" + GlobalValues.GameValues.EnemyDataArr[i].ID + "_name,這不是EnemyData裡ID打錯就是語言表沒有該名字");
                        break;
                    }
                }

            }
            #region 檢查ActSkillList裡是否有打錯ID,圖片檔名有無打錯
            // An empty ActSkillList is only an error for enemies that appear in a reachable fight.
            if (GlobalValues.GameValues.EnemyDataArr[i].ActSkillList.Count == 0)
            {
                // The gate is the same as above, so an enemy never placed in a reachable fight may
                // have an empty ActSkillList.
                var FightIDList = GetFightIDListWithEnemyID(GlobalValues.GameValues.EnemyDataArr[i].ID);

                for (int y = 0; y < FightIDList.Count; y++)
                {
                    if (CheckAVGResults("FightData", FightIDList[y]) != "" ||
                       CheckExploreFSMActNodeResults("FightData", FightIDList[y]) != "")
                    {
                        Debug.LogError("EnemyData的ID[" + GlobalValues.GameValues.EnemyDataArr[i].ID + "]裡欄位ActSkillList不能完全沒資料");
                        break;
                    }
                }



            }
            else
            {

                // Each ActSkillList entry is checked in its own try, so a bad entry does not stop
                // the checks on the next.
                for (int j = 0, len = GlobalValues.GameValues.EnemyDataArr[i].ActSkillList.Count; j < len; j++)
                {

                    try
                    {
                        // Only the first "^" part of each ActSkillList entry is read, as an
                        // EnemyActionData ID.
                        int enemyActionID = int.Parse(GlobalValues.GameValues.EnemyDataArr[i].ActSkillList[j].Split('^')[0]);
                        // "400^1" gives action group 400. Only the first part is read.
                        EnemyActionData tmpEnemayActionData = System.Array.Find(GlobalValues.GameValues.EnemyActionDataArr, x => x.ID == enemyActionID);
                        if (tmpEnemayActionData == null)
                        {
                            // The message is built first and logged only when a reachable fight
                            // holds this enemy.
                            string _exMsg = "\nEnemyData裡ID["
                                                        + GlobalValues.GameValues.EnemyDataArr[i].ID + "]的使用的ActSkillList的["
                                                        + enemyActionID + "]這個 ID不存在於EnemyActionData";
                            var FightIDList = GetFightIDListWithEnemyID(GlobalValues.GameValues.EnemyDataArr[i].ID);

                            for (int y = 0; y < FightIDList.Count; y++)
                            {
                                if (CheckAVGResults("FightData", FightIDList[y]) != "" ||
                                    CheckExploreFSMActNodeResults("FightData", FightIDList[y]) != "")
                                {
                                    Debug.LogError(_exMsg);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // int.Parse on an action's SkillList entry can throw too. That failure
                            // lands in the outer catch and is reported as an ActSkillList parse
                            // error for this enemy.
                            for (int x = 0; x < tmpEnemayActionData.SkillList.Count; x++)
                            {
                                // Each skill of the action group is checked against this enemy's
                                // prefab animator. This only happens when both the prefab and the
                                // skill were found.
                                int SkillID = int.Parse(tmpEnemayActionData.SkillList[x].Split('^')[0]);
                                // The lambda parameter is s because x is already the name of the
                                // loop variable in this scope.
                                SkillData tmpSkillData = System.Array.Find(GlobalValues.GameValues.SkillDataArr, s => s.ID == SkillID);
                                //check動畫有無打錯或未放到Addreable 上的物件
                                if (tmpGameObject != null && tmpSkillData != null)
                                {
                                    // Takes the first Animator found on the prefab or its
                                    // children.
                                    Animator tmpAnimator = tmpGameObject.GetComponentInChildren<Animator>();

                                    // The Animator is looked up again for every skill, so a prefab
                                    // without one can be reported once for each skill it would
                                    // play.
                                    if (tmpAnimator == null)
                                    {
                                        var FightIDList = GetFightIDListWithEnemyID(GlobalValues.GameValues.EnemyDataArr[i].ID);

                                        for (int y = 0; y < FightIDList.Count; y++)
                                        {
                                            if (CheckAVGResults("FightData", FightIDList[y]) != "" ||
                                                CheckExploreFSMActNodeResults("FightData", FightIDList[y]) != "")
                                            {
                                                // The message names Pic as written, not the full
                                                // enemy_ key.
                                                Debug.LogError("\nEnemyData裡ID[" + GlobalValues.GameValues.EnemyDataArr[i].ID + "]在Addressable Anime Prefab["
                                                    + GlobalValues.GameValues.EnemyDataArr[i].Pic + "]沒有放Animator控制器");
                                                break;

                                            }
                                        }

                                    }
                                    else
                                    {
                                        // An empty ActorAnimeState means no animation, so it is
                                        // not looked up on the enemy's Animator.
                                        if (tmpSkillData.ActorAnimeState != ""
                                            && !GlobalFuncs.CheckHadAnimeState(tmpAnimator, tmpSkillData.ActorAnimeState))
                                        {
                                            var FightIDList = GetFightIDListWithEnemyID(GlobalValues.GameValues.EnemyDataArr[i].ID);

                                            for (int y = 0; y < FightIDList.Count; y++)
                                            {
                                                if (CheckAVGResults("FightData", FightIDList[y]) != "" ||
                                                    CheckExploreFSMActNodeResults("FightData", FightIDList[y]) != "")
                                                {
                                                    // The message names the action group, the skill's
                                                    // position in it, the state, the enemy and the
                                                    // controller, so the author can find the missing
                                                    // state.
                                                    Debug.LogError(
                                    "\nEnemyActionData裡ID["
                                    + tmpEnemayActionData.ID + "]的使用的SkillList的第["
                                    + (x + 1) + "]個填["
                                    + tmpSkillData.ID + "]這個 SkillData ID裡呼叫的Actor動畫State["
                                    + tmpSkillData.ActorAnimeState + "]並不存在於裡EnemyData ID"
                                    + GlobalValues.GameValues.EnemyDataArr[i].ID + "這個["
                                    + tmpImgName + "]prefab使用的動畫控制器[" + tmpAnimator.runtimeAnimatorController.name + "]");
                                                    break;
                                                }
                                            }


                                        }
                                        // Target states are looked up on the same enemy Animator
                                        // as the actor state above.
                                        if (tmpSkillData.TargetAnimeState != ""
                                           && !GlobalFuncs.CheckHadAnimeState(tmpAnimator, tmpSkillData.TargetAnimeState))
                                        {
                                            var FightIDList = GetFightIDListWithEnemyID(GlobalValues.GameValues.EnemyDataArr[i].ID);

                                            for (int y = 0; y < FightIDList.Count; y++)
                                            {
                                                if (CheckAVGResults("FightData", FightIDList[y]) != "" ||
                                                    CheckExploreFSMActNodeResults("FightData", FightIDList[y]) != "")
                                                {
                                                    Debug.LogError(
                                     "\nEnemyActionData裡ID["
                                     + tmpEnemayActionData.ID + "]的使用的SkillList的第["
                                    + (x + 1) + "]個填["
                                    + tmpSkillData.ID + "]這個 SkillData ID裡呼叫的Target動畫State["
                                    + tmpSkillData.TargetAnimeState + "]並不存在於裡EnemyData ID"
                                    + GlobalValues.GameValues.EnemyDataArr[i].ID + "這個["
                                    + tmpImgName + "]prefab使用的動畫控制器[" + tmpAnimator.runtimeAnimatorController.name + "]");
                                                    break;
                                                }
                                            }


                                        }

                                    }

                                }
                            }
                        }

                    }
                    catch (System.Exception ex)
                    {

                        // This catch handles parse failures in the ActSkillList entry and in the
                        // action group's SkillList entries, and gates both by reachability.
                        var FightIDList = GetFightIDListWithEnemyID(GlobalValues.GameValues.EnemyDataArr[i].ID);

                        for (int y = 0; y < FightIDList.Count; y++)
                        {
                            if (CheckAVGResults("FightData", FightIDList[y]) != "" ||
                                CheckExploreFSMActNodeResults("FightData", FightIDList[y]) != "")
                            {
                                Debug.LogError(
                                "EnemyData裡ID[" + GlobalValues.GameValues.EnemyDataArr[i].ID + "]ActSkilList["
                                + GlobalValues.GameValues.EnemyDataArr[i].ActSkillList[j] + "]第0筆資料無法轉數字,格式可能打錯了,可能是非數字的字串或用錯符號" + ex);
                                break;
                            }
                        }

                    }
                }
            }
            #endregion
            #region 檢查PassiveList 裡是否有打錯ID

            // PassiveSkillList is checked even when ActSkillList is empty, and each entry in its
            // own try.
            for (int j = 0, len = GlobalValues.GameValues.EnemyDataArr[i].PassiveSkillList.Count; j < len; j++)
            {

                try
                {
                    // Only the first "^" part of a passive entry is read, as a SkillData ID.
                    int SkillID = int.Parse(GlobalValues.GameValues.EnemyDataArr[i].PassiveSkillList[j].Split('^')[0]);
                    SkillData tmpSkillData = System.Array.Find(GlobalValues.GameValues.SkillDataArr, x => x.ID == SkillID);
                    if (tmpSkillData == null)
                    {
                        // The message is logged only when a reachable fight holds this enemy. The
                        // text that locates the fight is appended to it.
                        string _exMsg = "\nEnemyData裡ID["
                                                        + GlobalValues.GameValues.EnemyDataArr[i].ID + "]的使用的PassiveSkillList的["
                                                        + SkillID + "]這個Skill ID不存在於SkillData";
                        var FightIDList = GetFightIDListWithEnemyID(GlobalValues.GameValues.EnemyDataArr[i].ID);

                        for (int y = 0; y < FightIDList.Count; y++)
                        {
                            // For passive skills, the messages that show where the fight is
                            // referenced are appended to the log line.
                            string tmpMsg = CheckAVGResults("FightData", FightIDList[y]);
                            string tmpMsg2 = CheckExploreFSMActNodeResults("FightData", FightIDList[y]);
                            if (tmpMsg != "" || tmpMsg2 != "")
                            {
                                // The base message comes first, then any text returned by the AVG
                                // and explore lookups.
                                Debug.LogError(_exMsg + tmpMsg + tmpMsg2);
                                break;
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // A parse failure in a passive entry is gated by reachability but logged
                    // without the locating text.
                    string _exMsg = "EnemyData裡ID[" + GlobalValues.GameValues.EnemyDataArr[i].ID + "]PassiveSkillist["
                                                + GlobalValues.GameValues.EnemyDataArr[i].PassiveSkillList[j] + "]第0筆資料無法轉數字,格式可能打錯了,可能是非數字的字串或用錯符號" + ex;

                    var FightIDList = GetFightIDListWithEnemyID(GlobalValues.GameValues.EnemyDataArr[i].ID);

                    for (int y = 0; y < FightIDList.Count; y++)
                    {
                        if (CheckAVGResults("FightData", FightIDList[y]) != "" ||
                            CheckExploreFSMActNodeResults("FightData", FightIDList[y]) != "")
                        {
                            Debug.LogError(_exMsg);
                            break;
                        }
                    }

                }
            }
            #endregion

            // Only an instance created earlier in this iteration is destroyed. No prefab means
            // nothing to remove.
            if (tmpGameObject != null)
            {
                // Removes the temporary instance made for the animator checks.
                GameObject.Destroy(tmpGameObject);
            }
        }
        #endregion

        #region FightData.xlsx 檢查
        // For each fight row the loop checks BGM, background, win and lose conditions, follow-up
        // AVGs, reward lists and the three enemy slots.
        for (int i = 0; i < GlobalValues.GameValues.FightDataArr.Length; i++)
        {
            // Finds the Soundy database named "SoundDatabase_BGM". GetData returning null means no
            // sound with that name exists.
            if (Doozy.Engine.Soundy.SoundySettings.Database.SoundDatabases.Find(x => x.name == "SoundDatabase_BGM").GetData(GlobalValues.GameValues.FightDataArr[i].BGMFile) == null)
            {
                // The message names the BGM database and the file name as written.
                Debug.LogError("FightData的ID[" + GlobalValues.GameValues.FightDataArr[i].ID + "]裡欄位BGMfile" + "[Soundy database["
                       + "BGM" + "]沒有該音樂檔:[" + GlobalValues.GameValues.FightDataArr[i].BGMFile + "]");
            }

            // Background file names are lowercased to match the sprite keys.
            if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey(GlobalValues.GameValues.FightDataArr[i].BGFile.ToLower()))
            {
                // The message shows BGFile as typed, while the lookup used its lowercase form.
                Debug.LogError("FightData的ID[" + GlobalValues.GameValues.FightDataArr[i].ID + "]裡欄位BGfile["
                      + GlobalValues.GameValues.FightDataArr[i].BGFile +
                      "]addreable沒有加入該圖片");
            }
            // Only the first entry's type is validated, and an empty list is reported instead.
            if (GlobalValues.GameValues.FightDataArr[i].WinConditionList.Count == 0)
            {
                Debug.LogError("FightData的ID[" + GlobalValues.GameValues.FightDataArr[i].ID
                                                + "]裡欄位WinCondition不能是空的");
            }
            else if (!System.Enum.IsDefined(typeof(GlobalValues.FIGHT_PARAMETER.WIN_CONDITION_TYPE), (GlobalValues.FIGHT_PARAMETER.WIN_CONDITION_TYPE)GlobalValues.GameValues.FightDataArr[i].WinConditionList[0]))
            {
                Debug.LogError("FightData的ID[" + GlobalValues.GameValues.FightDataArr[i].ID + "]裡欄位WinConditionList第一格 [" + GlobalValues.GameValues.FightDataArr[i].WinConditionList[0] + "]輸入的值的範圍必須是["
                      + string.Join(",", (int[])System.Enum.GetValues(typeof(GlobalValues.FIGHT_PARAMETER.WIN_CONDITION_TYPE))) + "]");
            }

            // The lose conditions follow the same rule: an empty list is reported, otherwise the
            // first entry must be a defined type.
            if (GlobalValues.GameValues.FightDataArr[i].LoseConditionList.Count == 0)
            {
                Debug.LogError("FightData的ID[" + GlobalValues.GameValues.FightDataArr[i].ID
                                                + "]裡欄位LoseCondition不能是空的");
            }
            else
            {
                if (!System.Enum.IsDefined(typeof(GlobalValues.FIGHT_PARAMETER.LOSE_CONDITION_TYPE),
                         (GlobalValues.FIGHT_PARAMETER.LOSE_CONDITION_TYPE)
                             GlobalValues.GameValues.FightDataArr[i].LoseConditionList[0]))
                {
                    Debug.LogError("FightData的ID[" +
                                   GlobalValues.GameValues.FightDataArr[i].ID
                                   + "]裡欄位LoseConditionList第一格 [" +
                                   GlobalValues.GameValues.FightDataArr[i].LoseConditionList[0]
                                   + "]輸入的值的範圍必須是["
                                   + string.Join(",", (int[])System.Enum.GetValues(typeof(GlobalValues.FIGHT_PARAMETER.LOSE_CONDITION_TYPE))) + "]");
                }
                // TURN (a turn-count limit) needs a second entry holding the turn count, e.g. "type&5". A
                // list with only the type is reported.
                if (GlobalValues.GameValues.FightDataArr[i].LoseConditionList[0] ==
                           (int)GlobalValues.FIGHT_PARAMETER.LOSE_CONDITION_TYPE.TURN
                           && GlobalValues.GameValues.FightDataArr[i].LoseConditionList.Count <= 1)
                {
                    // A list holding only the TURN type is reported, while [TURN, 5] passes. The
                    // count itself is not range-checked here.
                    Debug.LogError("FightData的ID[" +
                                  GlobalValues.GameValues.FightDataArr[i].ID
                                  + "]裡欄位LoseConditionList若輸入" + (int)GlobalValues.FIGHT_PARAMETER.LOSE_CONDITION_TYPE.TURN
                                  + "則後面一定要加&與回合數");
                }
            }



        // 0 means no AVG follows the battle; any other value must exist in AVGData.
        if (GlobalValues.GameValues.FightDataArr[i].WinAVG != 0 &&
                System.Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == GlobalValues.GameValues.FightDataArr[i].WinAVG) == null)
            {
                // A WinAVG of 12 with no AVG 12 is reported; 0 is skipped by the condition above.
                Debug.LogError("FightData的ID[" + GlobalValues.GameValues.FightDataArr[i].ID + "]裡欄位WinAVG["
                                                + GlobalValues.GameValues.FightDataArr[i].WinAVG + "]不存在於AVGData");

            }
            // LoseAVG follows the same rule as WinAVG, with 0 meaning no AVG.
            if (GlobalValues.GameValues.FightDataArr[i].LoseAVG != 0
              && System.Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == GlobalValues.GameValues.FightDataArr[i].LoseAVG) == null)
            {
                Debug.LogError("FightData的ID[" + GlobalValues.GameValues.FightDataArr[i].ID + "]裡欄位LoseAVG["
                                                + GlobalValues.GameValues.FightDataArr[i].LoseAVG + "]不存在於AVGData");

            }
            // Reward item lists have no 0 exemption, so every entry must be an existing item ID.
            for (int j = 0; j < GlobalValues.GameValues.FightDataArr[i].ResultBackpackItemIDList.Count; j++)
            {
                if (System.Array.Find(GlobalValues.GameValues.BackpackItemDataArr, x => x.ID == GlobalValues.GameValues.FightDataArr[i].ResultBackpackItemIDList[j]) == null)
                {
                    Debug.LogError("FightData的ID[" + GlobalValues.GameValues.FightDataArr[i].ID + "]裡欄位.ResultBackpackItemIDList輸入的背包ID["
                       + GlobalValues.GameValues.FightDataArr[i].ResultBackpackItemIDList[j]
                       + "]不存在於BackpackItemData");
                }
            }
            // Chip rewards follow the same rule against ChipData, also with no 0 exemption.
            for (int j = 0; j < GlobalValues.GameValues.FightDataArr[i].ResultChipIDList.Count; j++)
            {
                if (System.Array.Find(GlobalValues.GameValues.ChipDataArr, x => x.ID == GlobalValues.GameValues.FightDataArr[i].ResultChipIDList[j]) == null)
                {
                    Debug.LogError("FightData的ID[" + GlobalValues.GameValues.FightDataArr[i].ID + "]裡欄位.ResultChipIDList輸入的背包ID["
                        + GlobalValues.GameValues.FightDataArr[i].ResultChipIDList[j]
                        + "]不存在於ChipData");
                }
            }
            // Enemy2 is the required slot: 0 is rejected, and the ID must exist. Enemy0 and Enemy1
            // may be 0 to leave the slot empty.
            if (GlobalValues.GameValues.FightDataArr[i].Enemy2 == 0)
            {
                // Enemy2 = 0 usually gives two messages, this one and the existence check below,
                // unless EnemyData has a row with ID 0.
                Debug.LogError("FightData的ID[" + GlobalValues.GameValues.FightDataArr[i].ID
                    + "]裡欄位[Enemy2]ID不能輸入0");
            }
            // The existence check runs for every Enemy2 value, including 0.
            if (System.Array.Find(GlobalValues.GameValues.EnemyDataArr, x => x.ID == GlobalValues.GameValues.FightDataArr[i].Enemy2) == null)
            {
                Debug.LogError("FightData的ID[" + GlobalValues.GameValues.FightDataArr[i].ID + "]裡欄位[Enemy2]ID["
                                       + GlobalValues.GameValues.FightDataArr[i].Enemy2 + "]不存在於EnemyData");
            }

            // Enemy1 = 0 leaves the slot empty and skips the lookup.
            if (GlobalValues.GameValues.FightDataArr[i].Enemy1 != 0
                && System.Array.Find(GlobalValues.GameValues.EnemyDataArr, x => x.ID == GlobalValues.GameValues.FightDataArr[i].Enemy1) == null)
            {
                Debug.LogError("FightData的ID[" + GlobalValues.GameValues.FightDataArr[i].ID + "]裡欄位[Enemy1]ID["
                                       + GlobalValues.GameValues.FightDataArr[i].Enemy1 + "]不存在於EnemyData");
            }

            // Enemy0 follows the same rule as Enemy1.
            if (GlobalValues.GameValues.FightDataArr[i].Enemy0 != 0
                && System.Array.Find(GlobalValues.GameValues.EnemyDataArr, x => x.ID == GlobalValues.GameValues.FightDataArr[i].Enemy0) == null)
            {
                Debug.LogError("FightData的ID[" + GlobalValues.GameValues.FightDataArr[i].ID + "]裡欄位[Enemy0]ID["
                                        + GlobalValues.GameValues.FightDataArr[i].Enemy0 + "]不存在於EnemyData");
            }
        }
        #endregion



        #region ExploreData.xlsx 檢查
        // For each explore row the loop checks the FSM asset, ModeType, the Turn and TimeState
        // lists, and the row's conditions.
        for (int i = 0; i < GlobalValues.GameValues.ExploreDataArr.Length; i++)
        {
            // Each explore row needs an FSM keyed by its ID as a string.
            if (!GlobalValues.GameObjs.ExploreFSMResLoadDic.ContainsKey(GlobalValues.GameValues.ExploreDataArr[i].ID + ""))
            {
                // Explore row 7 needs the FSM key "7".
                Debug.LogError("ExploreData的ID[" + GlobalValues.GameValues.ExploreDataArr[i].ID + "]沒有在Addressable ExploreFSM");
            }

            // ModeType must lie in 1..member count. With 3 members, the values 1, 2 and 3 pass.
            // This assumes the enum values run from 1 upward.
            int LenModeType = System.Enum.GetValues(typeof(GlobalValues.AVG_PARAMETER.MODE_TYPE)).Length;
            // With 3 members, 0 and 4 are reported, and 1, 2 and 3 pass.
            if (GlobalValues.GameValues.ExploreDataArr[i].ModeType > LenModeType ||
               GlobalValues.GameValues.ExploreDataArr[i].ModeType <= 0)
            {
                Debug.LogError("ExploreData的ID[" + GlobalValues.GameValues.ExploreDataArr[i].ID +
                               "]裡欄位ModeType [" + GlobalValues.GameValues.ExploreDataArr[i].ModeType +
                               "]輸入超過上限或輸入小於等於0");
            }

            #region ExploreData.xlsx裡的回合狀態與時間狀態可以輸入的值是否有打錯
            // Same "or"-list format as AVGData Turn: "1or2" passes, while "" or "1, 2" throws and
            // is reported.
            try
            {
                System.Text.RegularExpressions.Regex.Split(GlobalValues.GameValues.ExploreDataArr[i].Turn,
                    "or", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
            }
            catch (System.Exception ex)
            {
                // Turn parse failures go to both the in-game message list and the console, like
                // the AVGData equivalents.
                string _exMsg = ex + "\nExploreData裡ID為["
                  + GlobalValues.GameValues.ExploreDataArr[i].ID
                  + "]的Turn回合狀態格式有誤[可能輸入了非or又非數字的字串]";

                GlobalFuncs.SystemMsgAddWords(_exMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);

                Debug.LogError(_exMsg);
            }

            try
            {
                System.Text.RegularExpressions.Regex.Split(GlobalValues.GameValues.ExploreDataArr[i].TimeState,
                    "or", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
            }
            catch (System.Exception ex)
            {
                // TimeState failures are reported separately, so a row can show both Turn and
                // TimeState errors.
                string _exMsg = ex + "\nExploreData裡ID為["
                  + GlobalValues.GameValues.ExploreDataArr[i].ID
                  + "]的TimeSate時間狀態格式有誤[可能輸入了非or又非數字的字串]";

                GlobalFuncs.SystemMsgAddWords(_exMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);

                Debug.LogError(_exMsg);
            }
            #endregion
            #region 檢查該Condition上的check或ischcek有沒有打錯
            // The same condition matcher used for AVGData, with the last flag set to true for
            // ExploreData row i.
            AVGManager.CheckConditionMatch(i, true, true);
            #endregion
        }
        #endregion

        #region SteamData.xlsx

        // For each Steam row the loop checks the first condition's kind and its AVG ID.
        for (int i = 0; i < GlobalValues.GameValues.SteamDataArr.Length; i++)
        {
            if (GlobalValues.GameValues.SteamDataArr[i].ConditionList.Count == 0)
            {
                // Steam rows have no numeric ID, so they are identified by APIName in every
                // message.
                Debug.LogError("SteamData的APIName[" + GlobalValues.GameValues.SteamDataArr[i].APIName + "]裡欄位ConditionList不能完全沒資料");
            }
            else
            {
                // The first condition holds "kind^AVGID". TryParse is used here, so a bad number
                // is logged instead of throwing.
                string[] SplitArr = GlobalValues.GameValues.SteamDataArr[i].ConditionList[0].Split('^');
                // SplitArr always has at least one part, so index 0 is always readable.
                string tmpKindStr = SplitArr[0];
                // "x^5" is reported here, and the AVG ID part is still checked below.
                if (!int.TryParse(tmpKindStr, out int tmpKind))
                {
                    Debug.LogError("SteamData的APIName[" + GlobalValues.GameValues.SteamDataArr[i].APIName + "]裡欄位ConditionList_0輸入的不是數字[" + tmpKindStr + "]");
                }
                else
                {
                    // The int is cast before IsDefined, so any number outside
                    // STEAM_ACHIEVEMENT_KIND is reported with the allowed list.
                    if (!System.Enum.IsDefined(typeof(GlobalValues.GAME_PARAMETER.STEAM_ACHIEVEMENT_KIND), (GlobalValues.GAME_PARAMETER.STEAM_ACHIEVEMENT_KIND)tmpKind))
                    {
                        Debug.LogError("SteamData的APIName[" + GlobalValues.GameValues.SteamDataArr[i].APIName + "]裡欄位ConditionList_0輸入錯的數字 ["
                                                             + tmpKind + "]輸入的值的範圍必須是["
                                                  + string.Join(",", (int[])System.Enum.GetValues(typeof(GlobalValues.GAME_PARAMETER.STEAM_ACHIEVEMENT_KIND))) + "]");
                    }
                }
                // "3" has no second part, so the AVG ID becomes "", which fails TryParse and is
                // reported as not a number.
                string tmpAVGIDStr = SplitArr.Length > 1 ? SplitArr[1] : "";
                if (!int.TryParse(tmpAVGIDStr, out int tmpAVGID))
                {
                    Debug.LogError("SteamData的APIName[" + GlobalValues.GameValues.SteamDataArr[i].APIName + "]裡欄位ConditionList_1輸入的不是數字[" + tmpAVGIDStr + "]");
                }
                else
                {
                    // With "3^120", AVG ID 120 must exist in AVGData.
                    if (System.Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == tmpAVGID) == null)
                    {
                        Debug.LogError("SteamData的APIName[" + GlobalValues.GameValues.SteamDataArr[i].APIName + "]裡欄位ConditionList_1輸入的AVG ID[" + tmpAVGID + "]不存在於AVGData");
                    }
                }

            }

        }
           #endregion

            #region AfterFinishData.xlsx AVG結束時檢查
            // For each after-finish row, QuestType must match some quest's Type, and then AVGID
            // must be reachable.
            for (int i = 0; i < GlobalValues.GameValues.AfterFinishDataArr.Length; i++)
        {
            // The AVGID check only runs when the QuestType exists. AVG IDs listed in
            // AchievementData.AVGList count as valid even when no quest uses them.
            if (System.Array.Find(GlobalValues.GameValues.QuestDataArr, x => x.Type == GlobalValues.GameValues.AfterFinishDataArr[i].QuestType) == null)
            {
                // A missing QuestType skips the AVGID check for the row, so each row gets at most
                // one of these errors.
                string _exMsg = "AfterFinifhData裡ID為[" + GlobalValues.GameValues.AfterFinishDataArr[i].ID + "]的QuestType["
                    + GlobalValues.GameValues.AfterFinishDataArr[i].QuestType + "]不存在QuestData裡的Type";
                GlobalFuncs.SystemMsgAddWords(_exMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(_exMsg);

            }
            else if (!GlobalValues.GameValues.AchievementData.AVGList.Contains(GlobalValues.GameValues.AfterFinishDataArr[i].AVGID)
                && System.Array.Find(GlobalValues.GameValues.QuestDataArr, x => x.AVGID == GlobalValues.GameValues.AfterFinishDataArr[i].AVGID) == null)
            {
                // The AVGID passes if it is in AchievementData.AVGList or equals some quest's
                // AVGID.
                string _exMsg = "AfterFinifhData裡ID為[" + GlobalValues.GameValues.AfterFinishDataArr[i].ID + "]AVGID["
                   + GlobalValues.GameValues.AfterFinishDataArr[i].AVGID + "]不存在QuestData裡的AVGID";
                GlobalFuncs.SystemMsgAddWords(_exMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(_exMsg);
            }
        }
        #endregion
        #region 探索模式裡的fsm檔案檢查
        // Every loaded explore FSM is walked, whether or not an ExploreData row refers to it.
        foreach (KeyValuePair<string, NodeCanvas.StateMachines.FSM> fsmFile in GlobalValues.GameObjs.ExploreFSMResLoadDic)
        {
            NodeCanvas.StateMachines.FSM tmpFSM = fsmFile.Value;
            // FSMs whose name is in NOT_CHECK_ID_ARR are skipped.
            if (!GlobalValues.EXPLORE_PARAMETER.NOT_CHECK_ID_ARR.Contains(tmpFSM.name))
            {

                // Every node is checked: the START node for its init data, all others for node
                // data.
                for (int i = 0; i < tmpFSM.allNodes.Count; i++)
                {
                    // The START node must hold a variable named exactly "ExploreInitData"; every
                    // other node must hold one named "NodeData".
                    if (tmpFSM.allNodes[i].ID == (int)GlobalValues.EXPLORE_PARAMETER.FSM_NODE_ID_ENUM.START)
                    {
                        GlobalValues.ExploreInitData m_ExploreInitData = null;
                        // CheckFSMNodeHasValueName fills m_ExploreInitData through ref and leaves
                        // it null when the node has no matching variable.
                        GlobalFuncs.CheckFSMNodeHasValueName(tmpFSM, tmpFSM.allNodes[i].ID, "ExploreInitData", ref m_ExploreInitData, false);
                        if (m_ExploreInitData == null)
                        {
                            // A missing START data error goes to both the message list and the
                            // console. A missing NodeData error on other nodes goes only to the
                            // console.
                            string _exMsg = "ExploreFSM裡檔案為[" + tmpFSM.name + "的Start Node一定要放ExploreInitData,若有放還是有這個錯可能是忘了將變數名稱也改為ExploreInitData";
                            GlobalFuncs.SystemMsgAddWords(_exMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(_exMsg);
                        }
                        else
                        {
                            #region init
                            // Same Soundy lookup as for fights: the BGM database must contain
                            // BGMFile.
                            if (Doozy.Engine.Soundy.SoundySettings.Database.SoundDatabases.Find(x => x.name == "SoundDatabase_BGM").GetData(m_ExploreInitData.BGMFile)
                                == null)
                            {
                                Debug.LogError("ExploreFSM裡檔案為[" + tmpFSM.name + "]裡ExploreInitData BGMFile, Soundy database["
                                  + "BGM" + "]沒有該音樂檔:[" + m_ExploreInitData.BGMFile + "]");
                            }

                            // NameKey is used as given, with no "_name" suffix added.
                            if (!GlobalValues.GameObjs.TextTableResLoadDic["ExploreInfo".ToLower()]
                                    .HasField(m_ExploreInitData.NameKey))
                            {
                                Debug.LogError("ExploreFSM裡檔案為[" + tmpFSM.name + "]裡ExploreInitData NameKey [" + m_ExploreInitData.NameKey
                                    + "]不存在於ExploreInfo語言表");

                            }


                            // Sprites are checked by reference only; a missing sprite is reported
                            // once per FSM.
                            if (m_ExploreInitData.BGSpr == null)
                            {
                                Debug.LogError("ExploreFSM裡檔案為[" + tmpFSM.name + "]裡ExploreInitData 沒有背景圖片BGSpr");

                            }
                            if (m_ExploreInitData.IconSpr == null)
                            {
                                Debug.LogError("ExploreFSM裡檔案為[" + tmpFSM.name + "]裡ExploreInitData 沒有Icon圖片IconSpr");

                            }

                            #endregion
                        }

                    }
                    else
                    {
                        GlobalValues.ExploreNodeData m_ExploreNodeData = null;
                        // Other nodes must hold a variable named "NodeData". A node without one
                        // gets no further checks.
                        GlobalFuncs.CheckFSMNodeHasValueName(tmpFSM, tmpFSM.allNodes[i].ID, "NodeData", ref m_ExploreNodeData, false);
                        if (m_ExploreNodeData == null)
                        {
                            Debug.LogError("ExploreFSM裡檔案為[" + tmpFSM.name + "的 Node ID" + tmpFSM.allNodes[i].ID + "一定要放ExploreNodeData,若有放還是有這個錯可能是忘了將變數名稱也改為NodeData");
                        }
                        else
                        {
                            #region unlock condition
                            // A null list is skipped, while an empty list is still passed to
                            // CheckNodeCondition.
                            if (m_ExploreNodeData.UnlockConditionList != null)
                            {
                                // -1 marks the node's unlock conditions. Action conditions below
                                // pass their action index j instead.
                                GlobalValues.GameValues.ExploreManager.CheckNodeCondition(m_ExploreNodeData.UnlockConditionList, tmpFSM, tmpFSM.allNodes[i].ID, -1);
                            }
                            #endregion
                            if (m_ExploreNodeData.ActNodeDataList != null)
                            {
                                // Each action gets its own condition, result and message checks,
                                // all labelled with its index j.
                                for (int j = 0; j < m_ExploreNodeData.ActNodeDataList.Count; j++)
                                {
                                    // The action index j is passed where unlock conditions pass
                                    // -1.
                                    if (m_ExploreNodeData.ActNodeDataList[j].ChosenConditionList != null)
                                    {
                                        GlobalValues.GameValues.ExploreManager.CheckNodeCondition(m_ExploreNodeData.ActNodeDataList[j].ChosenConditionList, tmpFSM, tmpFSM.allNodes[i].ID, j);
                                    }
                                    #region check result有沒有格式錯誤
                                    if (m_ExploreNodeData.ActNodeDataList[j].ResultList != null)
                                    {
                                        // A do-nothing callback, so result processing can run
                                        // purely as a check with no UI effect.
                                        UnityAction<Transform> tmpFunc = (tra) =>
                                        {
                                            return;
                                        };
                                        // The returned message is not used. The call gets the node
                                        // ID and the action's index j, matching the index passed
                                        // to CheckNodeCondition above.
                                        GlobalValues.GameValues.ExploreManager.DealAndGetResultMSG(tmpFSM, tmpFSM.allNodes[i].ID,
                                            m_ExploreNodeData.ActNodeDataList[j], tmpFunc, false, true, j);

                                    }
                                    if (m_ExploreNodeData.ActNodeDataList[j].ResultMessageList != null)
                                    {
                                        for (int k = 0; k < m_ExploreNodeData.ActNodeDataList[j].ResultMessageList.Count; k++)
                                        {
                                            // An empty key skips the message entirely, including
                                            // the placeholder count.
                                            if (m_ExploreNodeData.ActNodeDataList[j].ResultMessageList[k].ExploreInfoKey != "")
                                            {
                                                if (!GlobalValues.GameObjs.TextTableResLoadDic["ExploreInfo".ToLower()]
                                                                           .HasField(m_ExploreNodeData.ActNodeDataList[j].ResultMessageList[k].ExploreInfoKey))
                                                {
                                                    Debug.LogError("ExploreFSM裡檔案為[" + tmpFSM.name + "]裡Node ID為["
                                                     + tmpFSM.allNodes[i].ID + "]ResultMessageList index ["
                                                     + k + " ]的ExploreInfoKey["
                                                        + m_ExploreNodeData.ActNodeDataList[j].ResultMessageList[k].ExploreInfoKey
                                                        + "]不存在於ExploreInfo語言表");
                                                }
                                                else
                                                {
                                                    // Every supported language is checked, since each
                                                    // translation must contain the same number of
                                                    // placeholders.
                                                    for (int l = 0; l < GlobalValues.SETTING_PARAMETER.LanguageTypeArr.Length; l++)
                                                    {
                                                        // The same key is read once per language, so each
                                                        // translation is counted separately.
                                                        string msg = GlobalValues.GameObjs.TextTableResLoadDic["ExploreInfo".ToLower()].
                                                            GetFieldTextForLanguage(m_ExploreNodeData.ActNodeDataList[j].ResultMessageList[k].ExploreInfoKey, GlobalValues.SETTING_PARAMETER.LanguageTypeArr[l]);
                                                        // Counts {...} placeholders. "{0} found {1}" gives
                                                        // 2, so ParameterList must hold exactly 2 entries.
                                                        string pattern = @"{(.*?)}";
                                                        // The lazy match counts each brace pair, so "{a}{b}"
                                                        // gives 2 and "{}" counts as 1, while a "{" without
                                                        // a closing "}" is not counted.
                                                        int cnt = System.Text.RegularExpressions.Regex.Matches(msg, pattern).Count;
                                                        // A translation with "{0} found {1}" and a
                                                        // ParameterList of one entry is reported for that
                                                        // language only.
                                                        if (cnt != m_ExploreNodeData.ActNodeDataList[j].ResultMessageList[k].ParameterList.Count)
                                                        {
                                                            Debug.LogError("ExploreFSM裡檔案為[" + tmpFSM.name + "]裡Node ID為["
                                                            + tmpFSM.allNodes[i].ID + "]ResultMessageList index ["
                                                            + k + " ]ExploreInfo語言表 的ExploreInfoKey["
                                                            + m_ExploreNodeData.ActNodeDataList[j].ResultMessageList[k].ExploreInfoKey
                                                            + "]使用語言["
                                                            + GlobalValues.SETTING_PARAMETER.LanguageTypeArr[l]
                                                            + "]有使用ParameterList參數但數量可能對不上來,該內容為["
                                                            + msg + "]有["
                                                            + cnt
                                                            + "]個{}這樣需要輸入參數的內容,但ParameterList你輸入的數量是["
                                                            + m_ExploreNodeData.ActNodeDataList[j].ResultMessageList[k].ParameterList.Count + "]"
                                                            );
                                                        }
                                                    }
                                                }

                                            }
                                        }
                                    }
                                    #endregion
                                }
                            }
                            #region tipKey
                            // An empty TipKey means the node has no tip; any other key must exist
                            // in ExploreInfo.
                            if (m_ExploreNodeData.TipKey != "")
                            {
                                // TipKey is used as given, with no suffix, and must be a field of
                                // the exploreinfo table.
                                if (!GlobalValues.GameObjs.TextTableResLoadDic["ExploreInfo".ToLower()]
                                                     .HasField(m_ExploreNodeData.TipKey))
                                {
                                    // The message names the FSM, the node ID and the key, which is
                                    // enough to find the tip in the editor.
                                    Debug.LogError("ExploreFSM裡檔案為[" + tmpFSM.name + "]裡Node ID為["
                                     + tmpFSM.allNodes[i].ID + "] NodeData的TipKey ["
                                        + m_ExploreNodeData.TipKey
                                        + "]不存在於ExploreInfo語言表");

                                }
                            }
                            #endregion
                        }
                    }
                }
            }
        }
        #endregion

    }


}
