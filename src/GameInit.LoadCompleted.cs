/*
 * Finishes game startup once resources are loaded. It sorts the album spine names, loads every
 * data table through dataManager and copies each into the shared GameValues and GameObjs stores,
 * then builds the dressing lists and the conversation short-title map. It also wires the
 * typewriter begin and end listeners that log AVG lines and schedule auto or fast-forward
 * continues. It fades out the loading panel and either runs newGameInit or opens the album panel,
 * then builds the album CG list and deserializes the save slots. Start chooses between loading
 * resources first and calling loadResCompleted straight away; AfterOPAction starts conversation
 * "10002" with its own end listener.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using GlobalValues;
using PixelCrushers.DialogueSystem;
using TMPro;
using UnityEngine.Video;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
using static GlobalValues.GameObjs;
using static GlobalValues.GameValues;
using static GlobalValues.SETTING_PARAMETER;
using static GlobalFuncs;
using static DataManager;
using UnityEngine.AddressableAssets;

public partial class GameInit : MyMonoBehaviour
{
    /// <summary>
    /// Steps depend on each other: dataManager.Load must run before any of its arrays are read, and
    /// ConversationTileDict must be filled before AfterOPAction looks up "10002". Because Start can
    /// call this again when resources already exist, every listener list and one-time collection
    /// below is either cleared or guarded by a Count check.
    /// </summary>
    void loadResCompleted()
    {
        #region //DataManager

        // Sorts by the letters of each name, then by the number formed from its digits, so "a2"
        // comes before "a10". For example ["b2","a10","a2"] gives letter keys "b","a","a" and ends
        // as ["a2","a10","b2"]. A name with no digits, or with a digit run too long for int, gets
        // -1 and sorts first within its letter group.
        GlobalValues.GameValues.AllAlbumSpineList = GlobalValues.GameValues.AllAlbumSpineList.OrderBy(x => new string(x.Where(char.IsLetter).ToArray())).ThenBy(x => int.TryParse(new string(x.Where(char.IsDigit).ToArray()), out int num) ? num : -1).ToList();

        dataManager.Load();

        #region PlayerData

        GlobalValues.GameValues.PlayerData = dataManager.PlayerData;

        #endregion

        // The dialogue language comes from the saved LANGUAGE setting and is set before UILang()
        // is called.
        PixelCrushers.DialogueSystem.DialogueManager.SetLanguage(GlobalFuncs.GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));

        UILang();

        GlobalValues.GameValues.SteamDataArr = dataManager.SteamDataArr;
        GlobalValues.GameValues.JobDataArr = dataManager.JobDataArr;
        GlobalValues.GameValues.EquipmentDataArr = dataManager.EquipmentDataArr;
        GlobalValues.GameValues.BackpackItemDataArr = dataManager.BackpackItemDataArr;
        GlobalValues.GameValues.InventionDataArr = dataManager.InventionDataArr;
        GlobalValues.GameValues.ShopDataArr = dataManager.ShopDataArr;
        GlobalValues.GameValues.AVGDataArr = dataManager.AVGDataArr;
        GlobalValues.GameValues.AVGCloseDataArr = dataManager.AVGCloseDataArr;
        GlobalValues.GameValues.AfterFinishAVGCloseDataArr = dataManager.AfterFinishAVGCloseDataArr;
        GlobalValues.GameValues.AdventureDataArr = dataManager.AdventureDataArr;
        GlobalValues.GameValues.SkillDataArr = dataManager.SkillDataArr;
        GlobalValues.GameValues.QuestDataArr = dataManager.QuestDataArr;
        GlobalValues.GameValues.SynenixTalkDataArr = dataManager.SynenixTalkDataArr;
        GlobalValues.GameValues.AlbumMemoryDataArr = dataManager.AlbumMemoryDataArr;

        GlobalValues.GameValues.AchievementData = dataManager.AchievementData;
        GlobalValues.GameValues.AVGNotLoadInStartDataArr = dataManager.AVGNotLoadInStartDataArr;
        // A positive PassTime in the achievement data hides StartMenuBtnStart1 and shows
        // StartMenuBtnStart2, and this happens before StartMenuAnime runs.
        if(GlobalValues.GameValues.AchievementData.PassTime > 0)
        {
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart1].SetActive(false);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart2].SetActive(true);
        }
        GlobalFuncs.StartMenuAnime();

        GlobalValues.GameValues.AVGRoleIDWithFileDataArr = dataManager.AVGRoleIDWithFileDataArr;
        GlobalValues.GameValues.EquipBugDataArr = dataManager.EquipBugDataArr;
        GlobalValues.GameValues.ChipDataArr = dataManager.ChipDataArr;
        GlobalValues.GameValues.EnemyDataArr = dataManager.EnemyDataArr;
        GlobalValues.GameValues.EnemyActionDataArr = dataManager.EnemyActionDataArr;
        GlobalValues.GameValues.FightDataArr = dataManager.FightDataArr;
        GlobalValues.GameValues.ExploreDataArr = dataManager.ExploreDataArr;
        GlobalValues.GameValues.BuffDataArr = dataManager.BuffDataArr;
        GlobalValues.GameValues.AfterFinishDataArr = dataManager.AfterFinishDataArr;
        // The lookup key is lower-cased to "uitext", so the text table has to have been stored
        // under that lower-case name, otherwise the indexer throws KeyNotFoundException.
        GlobalValues.GameObjs.UITextTable = GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()];

        GlobalValues.GameValues.DataManager = dataManager;

        #endregion
        #region Dressing
        // Three buckets, indexed by the second digit of the equipment ID (0, 1, 2). Worked
        // example: ID 2107 has '1' as its second character, so it goes to bucket 1. An ID whose
        // second digit is 3 to 9 lands in no bucket.
        GlobalValues.GameValues.DressingWithTypeList = new List<List<int>>();
        GlobalValues.GameValues.DressingWithTypeList.Add(new List<int>());
        GlobalValues.GameValues.DressingWithTypeList.Add(new List<int>());
        GlobalValues.GameValues.DressingWithTypeList.Add(new List<int>());

        for (int i = 0; i < GlobalValues.GameValues.EquipmentDataArr.Length; i++)
        {
            // IDs whose first digit is 9 are never offered for dressing. Every other ID needs at
            // least two digits, because Substring(1, 1) below throws on a one-digit ID.
            if (GlobalValues.GameValues.EquipmentDataArr[i].ID.ToString().Substring(0, 1) == "9")
                continue;

            // Only equipment whose ID string is a key of EquipmentResLoadDic, meaning a loaded
            // resource exists for it, is listed.
            if (GlobalValues.GameObjs.EquipmentResLoadDic.ContainsKey(GlobalValues.GameValues.EquipmentDataArr[i].ID.ToString()))
            {
                if (GlobalValues.GameValues.EquipmentDataArr[i].ID.ToString().Substring(1, 1) == "0")
                {
                    GlobalValues.GameValues.DressingWithTypeList[0].Add(GlobalValues.GameValues.EquipmentDataArr[i].ID);
                }
                else if (GlobalValues.GameValues.EquipmentDataArr[i].ID.ToString().Substring(1, 1) == "1")
                {
                    GlobalValues.GameValues.DressingWithTypeList[1].Add(GlobalValues.GameValues.EquipmentDataArr[i].ID);
                }
                else if (GlobalValues.GameValues.EquipmentDataArr[i].ID.ToString().Substring(1, 1) == "2") //肢體
                {
                    GlobalValues.GameValues.DressingWithTypeList[2].Add(GlobalValues.GameValues.EquipmentDataArr[i].ID);
                }
            }
        }

        #endregion
        #region Conversation

        // Filled only while empty, so a second run through this method does not hit
        // Dictionary.Add's duplicate-key exception. The key is the last '/' segment of the title;
        // for example "Main/10002" is stored as "10002" → "Main/10002". Two conversations whose
        // titles end in the same segment would make Add throw.
        if (GlobalValues.GameValues.ConversationTileDict.Count == 0)
        {
            foreach (var item in PixelCrushers.DialogueSystem.DialogueManager.masterDatabase.conversations)
            {
                var key = item.Title;
                string[] values = key.Split('/');
                GlobalValues.GameValues.ConversationTileDict.Add(values[values.Length - 1], key);
            }
        }
        #endregion

        #region CheckFile //File有沒有更動
        
        // File checking is skipped whenever a conversation test is running, even if IsCheckFile is
        // set.
        if (GlobalValues.GameValues.IsCheckFile && !GlobalValues.GameValues.IsConversationTest)
        {
            CheckFile();
        }
        #endregion

        InitGame();

        #region OnLineBeginTextEffectEnd

        // Runs each time the typewriter finishes a line. It shows the click indicator unless an
        // album spine is being played. It logs the line to AVGLogList at most once, and then
        // schedules the continue step on the Panel_Dialogue coroutine.
        UnityAction OnLinkStop = delegate
        {
            Subtitle sb = DialogueManager.currentConversationState.subtitle;
            if (!GlobalValues.GameValues.IsAlbumSpine)
            {
                GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Anime_Click].SetActive(true);

            }
            else
            {
                GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Anime_Click].SetActive(false);
            }

            bool couldAdd = true;

            // Blocks logging when the newest log entry already has the same conversation title and
            // node id, so the same line is never added twice in a row.
            if (GlobalValues.GameValues.AVGLogList.Count != 0
                && GlobalValues.GameValues.AVGLogList[GlobalValues.GameValues.AVGLogList.Count - 1].ConverSationTitle
                == DialogueManager.masterDatabase.GetConversation(DialogueManager.currentConversationState.subtitle.dialogueEntry.conversationID).Title
                && GlobalValues.GameValues.AVGLogList[GlobalValues.GameValues.AVGLogList.Count - 1].NodeID == sb.dialogueEntry.id)
            {
                couldAdd = false;
            }

            if (GlobalValues.GameValues.IsInAVG && couldAdd)
            {
                // AVGConversationCounter and the log are only updated while in an AVG and only for
                // a line that is not a repeat.
                GlobalValues.GameValues.AVGConversationCounter++;

                GlobalValues.GameObjs.MainCanvas.renderMode = RenderMode.ScreenSpaceOverlay;
                GlobalValues.GameObjs.MainCanvas.renderMode = RenderMode.ScreenSpaceCamera;

                GlobalValues.GameValues.CouldFastForward = true;
                string name = "";
                string talk = "";
                // A named speaker other than "Player" is logged with its name and text. A line
                // spoken by "Player" keeps both values empty and is not logged. An unnamed line
                // with text is logged with an empty name.
                if (sb.speakerInfo.Name != "")
                {
                    if (sb.speakerInfo.Name != "Player" && sb.formattedText.text != "")
                    {
                        name = sb.speakerInfo.Name;
                        talk = sb.formattedText.text;
                    }
                }
                else
                {
                    if (sb.formattedText.text != "")
                    {
                        name = sb.speakerInfo.Name;
                        talk = sb.formattedText.text;
                    }
                }

                // Lines whose sequence contains None() or Continue() (lower or upper first letter)
                // are left out of the log, as are lines with no text.
                if (talk != "" && !sb.sequence.Contains("None()") && !sb.sequence.Contains("none()") && !sb.sequence.Contains("Continue()") && !sb.sequence.Contains("continue()"))
                {
                    AVGLogUnit aU = new AVGLogUnit();
                    aU.Name = name;
                    // Removes the Dialogue System's RPG Maker-style pause codes (\, \. \> \< \^)
                    // so the log shows plain text.
                    aU.Talk = talk.Replace(@"\,", "").Replace(@"\.", "").Replace(@"\>", "").Replace(@"\<", "").Replace(@"\^", "");

                    aU.ConverSationTitle
                        = DialogueManager.masterDatabase.GetConversation(DialogueManager.currentConversationState.subtitle.dialogueEntry.conversationID).Title;

                    aU.NodeID = sb.dialogueEntry.id;

                    // Splitting on ')' yields one sequencer command per piece. Only AudioPlay
                    // commands that also contain LOG_AUDIO_PLAY_SOUNDY_KEYWORD (compared
                    // case-insensitively) are read. For a piece such as "AudioPlay(kind=Voice,
                    // name=V01" the regexes give kind "Voice" and name "V01", because \w+ stops at
                    // the comma.
                    string[] sequenceStr = sb.sequence.Split(')');
                    for (int j = 0; j < sequenceStr.Length; j++)
                    {
                        if (sequenceStr[j].Contains("AudioPlay") && sequenceStr[j].ToLower().Contains(GlobalValues.AVG_PARAMETER.LOG_AUDIO_PLAY_SOUNDY_KEYWORD.ToLower()))
                        {
                            string kind = "", name2 = "";
                            Match kindRegex = Regex.Match(sequenceStr[j], @"kind=(\w+)");
                            // The capitalised pattern is used whenever "Kind" appears anywhere in
                            // the piece; otherwise the lower-case "kind=" match is kept.
                            if (sequenceStr[j].Contains("Kind"))
                            {
                                kindRegex = Regex.Match(sequenceStr[j], @"Kind=(\w+)");
                            }
                            kind = kindRegex.Groups[1].Value;

                            Match nameRegex = Regex.Match(sequenceStr[j], @"name=(\w+)");
                            if (sequenceStr[j].Contains("Name"))
                            {
                                nameRegex = Regex.Match(sequenceStr[j], @"Name=(\w+)");
                            }
                            name2 = nameRegex.Groups[1].Value;

                            // Only the first command that yields both values is stored, because of
                            // the break. Each line therefore records at most one sound, and Add
                            // never sees a duplicate key.
                            if (kind != "" && name2 != "")
                            {
                                aU.SoundyDict.Add(kind, name2);
                                break;
                            }
                            
                        }
                    }

                    GlobalValues.GameValues.AVGLogList.Add(aU);
                }
                // Runs only while HadChangedLang is set. It rebuilds the response buttons in the
                // current language and then clears the flag, so the refresh happens once per
                // language change.
                if (GlobalValues.GameValues.HadChangedLang && GlobalValues.GameValues.HadChangedLang) //所有選項被生出來之前沒有選項可選，並且有改變過語言才做 (會更新選項)
                {
                    DialogueManager.UpdateResponses();
                    GlobalValues.GameValues.HadChangedLang = false;
                }

            }
            // Runs 0.1 s after the line ends and acts only if still in an AVG and the typewriter
            // is not playing again. With auto-play or Ctrl fast-forward on, it replaces any
            // pending auto-continue on ToggleAuto with a new one delayed by waitTime.
            UnityAction Continue = delegate
            {
                if (GlobalValues.GameValues.IsInAVG && !GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponentInChildren<TextMeshProTypewriterEffect>().isPlaying)
                {
                    if (GlobalValues.GameValues.IsAutoPlay || GlobalValues.GameValues.KeyCtrlFastForwardOn)
                    {
                        UnityAction fun = delegate
                        {
                            // Because && binds tighter than ||, this reads (IsInAVG && IsAutoPlay)
                            // || (KeyCtrlFastForwardOn && PlayerHasThisAVG). So holding Ctrl on an
                            // AVG the player has not seen continues only if auto-play is also on.
                            if (GlobalValues.GameValues.IsInAVG && GlobalValues.GameValues.IsAutoPlay || GlobalValues.GameValues.KeyCtrlFastForwardOn && GlobalValues.GameValues.PlayerHasThisAVG)
                            {
                                GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<StandardDialogueUI>().OnContinueConversation();
                            }
                        };
                        StopMyAllCoroutine(GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleAuto]);
                        float waitTime = 0;
                        // Fast-forward timing applies only to an AVG the player already has.
                        // Otherwise the auto-wait slider value is mapped through
                        // AUTO_WAIT_SPEED_RANGE_ARR, and raised to AutoPlayWaitSound when that is
                        // larger or equal. For example, a slider result of 1.5 with
                        // AutoPlayWaitSound 3.0 waits 3.0 s.
                        if (GlobalValues.GameValues.KeyCtrlFastForwardOn && GlobalValues.GameValues.PlayerHasThisAVG)
                        {
                            waitTime = GlobalValues.AVG_PARAMETER.AVG_FASTFORWARD_WAIT_Time;
                        }
                        else
                        {
                            waitTime = GetMySliderRealValue(GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.AUTO_WAIT_SPEED), GlobalValues.SETTING_PARAMETER.AUTO_WAIT_SPEED_RANGE_ARR[0], GlobalValues.SETTING_PARAMETER.AUTO_WAIT_SPEED_RANGE_ARR[1], GlobalValues.SETTING_PARAMETER.AUTO_WAIT_SPEED_RANGE_ARR[2], false);
                            if (GlobalValues.GameValues.AutoPlayWaitSound >= waitTime)
                            {
                                waitTime = GlobalValues.GameValues.AutoPlayWaitSound;
                            }
                        }
                        RunMyCoroutine(GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleAuto], fun, waitTime);
                    }
                }
            };
            // Cancelling the pending step first keeps a Continue from an earlier line from firing
            // after this one.
            StopMyAllCoroutine(GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Panel_Dialogue]);
            RunMyCoroutine(GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Panel_Dialogue], Continue, 0.1f);
        };

        // Clearing before adding keeps listeners from stacking when loadResCompleted runs more
        // than once.
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponentInChildren<TextMeshProTypewriterEffect>().onEnd.RemoveAllListeners();
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponentInChildren<TextMeshProTypewriterEffect>().onEnd.AddListener(OnLinkStop);
        #endregion
        #region OnLineBegin
        // Hides the click indicator as each line starts typing; OnLinkStop shows it again when
        // typing ends.
        UnityAction onLineBegin = delegate
        {
            GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Anime_Click].SetActive(false);
        };
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponentInChildren<TextMeshProTypewriterEffect>().onBegin.RemoveAllListeners();
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponentInChildren<TextMeshProTypewriterEffect>().onBegin.AddListener(onLineBegin);
        #endregion

        #region EnemyAllGoodArr
        // Names are one-based: index 0 gives "Job_1_AllGood" and "Job_1_AllBad", with one pair per
        // entry in JobDataArr.
        int jobCount = GlobalValues.GameValues.JobDataArr.Length;
        GlobalValues.GameValues.JobAllGoodStrArr = new string[jobCount];
        GlobalValues.GameValues.JobAllBadStrArr = new string[jobCount];
        for (int i = 0; i < jobCount; i++)
        {
            GlobalValues.GameValues.JobAllGoodStrArr[i] = "Job_" + (i + 1).ToString() + "_AllGood";
            GlobalValues.GameValues.JobAllBadStrArr[i] = "Job_" + (i + 1).ToString() + "_AllBad";

        }
        #endregion

        GlobalValues.GameValues.LoadingPercent = 1;
        // Fades the loading panel's CanvasGroup alpha to 0 over 1 second, calling
        // LoadingPanelOnStart when the tween starts and LoadingPanelOnComplete when it ends.
        DG.Tweening.Core.TweenerCore<float, float, DG.Tweening.Plugins.Options.FloatOptions> tween = DG.Tweening.DOTweenModuleUI.DOFade(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Panel_Loading].GetComponent<CanvasGroup>(), 0, 1);
        tween.OnStart(LoadingPanelOnStart);
        tween.OnComplete(LoadingPanelOnComplete);

        // In album mode the player state is not initialised and right-click stays unchanged; only
        // the album panel is opened.
        if (!GlobalValues.GameValues.IsAlbumMood)
        {
            GlobalValues.GameValues.isCouldRightClick = true;
            newGameInit();
        }
        else
        {
            GlobalValues.GameObjs.AlbumObjsDict[GlobalValues.GameObjs.AlbumObjsDict_ENUM.PanelAlbum].SetActive(true);
        }

        #region AlbumCGList
        // Built only once. Each sprite key is split on '_': the first part is the kind, and the
        // second is parsed as the id only when there are at least three parts, so other keys count
        // under id 0. The first sprite of an id stores 0 and each further one adds 1. For example
        // "cg_3_a", "cg_3_b" and "cg_3_c" give cg id 3 a count of 2.
        if (GlobalValues.GameValues.AlbumCGList.Count == 0)
        {
            Dictionary<string, Dictionary<int, int>> idAndNumberCountDict = new Dictionary<string, Dictionary<int, int>>()
            {
                {"cg" ,   new Dictionary<int, int>()     },
                {"aqcg",  new Dictionary<int, int>()     }
            };
            foreach (var item in GlobalValues.GameObjs.SprResLoadDic)
            {
                string[] spirt = item.Key.Split('_');
                string kind = spirt[0];
                int id = 0;
                if (spirt.Length >= 3)
                    int.TryParse(spirt[1], out id);
                if (kind == "cg" || kind == "aqcg")
                {
                    if (idAndNumberCountDict[kind].ContainsKey(id))
                    {
                        idAndNumberCountDict[kind][id]++;
                    }
                    else
                    {
                        idAndNumberCountDict[kind].Add(id, 0);
                        //sort
                        Dictionary<int, int> dic = idAndNumberCountDict[kind].OrderBy(o => o.Key).ToDictionary(o => o.Key, p => p.Value);
                        idAndNumberCountDict[kind] = dic;
                    }
                }
            }

            // All "cg" entries are appended before the "aqcg" entries.
            runAllAlbumCGList(idAndNumberCountDict, "cg");
            runAllAlbumCGList(idAndNumberCountDict, "aqcg");
        }
        #endregion
        #region SaveFile
        // A non-null slot node is wrapped in brackets so it parses as a one-element PlayerData
        // array, and element 0 becomes the slot's data. A null node clears the slot. AllSaveData
        // must be at least as long as SaveFileJSONNodeArr.
        for (int i = 0; i < GlobalValues.GameValues.SaveFileJSONNodeArr.Length; i++)
        {
            if (!ReferenceEquals(GlobalValues.GameValues.SaveFileJSONNodeArr[i], null))
            {
                PlayerData[] pd = null;
                MySetValueFromSimpleJSON<PlayerData>(typeof(PlayerData), ref pd, "[" + GlobalValues.GameValues.SaveFileJSONNodeArr[i].ToString() + "]");
                GlobalValues.GameValues.AllSaveData[i] = pd[0];
            }
            else
            {
                GlobalValues.GameValues.AllSaveData[i] = null;
            }
        }
        #endregion

        GlobalValues.GameValues.IsInitFinish = true;

    }
    /// <summary>
    /// Adds one AlbumCGData per id of the given kind, in the dictionary's enumeration order. The
    /// name is kind plus "_" plus id, and Max is the counted value; with the example above that
    /// gives "cg_3" with Max 2, one less than its sprite count.
    /// </summary>
    void runAllAlbumCGList(Dictionary<string, Dictionary<int, int>> cgMaxDict, string kind)
    {
        foreach (var item in cgMaxDict[kind])
        {
            AlbumCGData cgData = new AlbumCGData();
            cgData.Name = kind + "_" + item.Key.ToString();
            cgData.Max = cgMaxDict[kind][item.Key];
            GlobalValues.GameValues.AlbumCGList.Add(cgData);
        }
    }

    /// <summary>
    /// Hides the video player and replaces every onConversationEnd listener with one that clears
    /// isGameStart, plays the in-game BGM, hides OPBlock and hands control to
    /// stateController.HandleTimeEvent. It then starts the conversation whose short title is
    /// "10002", which needs ConversationTileDict to have been filled by loadResCompleted.
    /// </summary>
    void AfterOPAction(VideoPlayer vp)
    {
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.VideoPlayer].SetActive(false);

        UnityAction<Transform> ConversationEnd = delegate (Transform tra2)
        {
            GlobalValues.GameValues.isGameStart = false;
            GlobalFuncs.PlayAudio("BGM", GlobalValues.GAME_PARAMETER.BGM_INGAME, false);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.OPBlock].SetActive(false);
            GlobalValues.GameValues.stateController.HandleTimeEvent();

        };
        DialogueSystemEvents systemEvent = GlobalValues.GameObjs.DialogueSystemObj.GetComponent<DialogueSystemEvents>();
        systemEvent.conversationEvents.onConversationEnd.RemoveAllListeners();
        systemEvent.conversationEvents.onConversationEnd.AddListener(ConversationEnd);

        GlobalValues.GameValues.IsInAVG = true;
        GlobalValues.GameValues.IsInSynenixTalk = false;

        DialogueManager.StartConversation(GlobalValues.GameValues.ConversationTileDict["10002"]);
    }
    void Start()
    {
        // An empty DataResLoadDic means resources have not been loaded yet, so loadRes runs and
        // the Bootstrap coroutine is started.
        if (GlobalValues.GameObjs.DataResLoadDic.Count == 0)
        {
            loadRes();
            StartCoroutine(Bootstrap());
        }
        else //有做過PC了，就直接開始
        {
            loadResCompleted();
        }

    }
    /// <summary>
    /// Points the Dialogue System at the AVG panel's StandardDialogueUI, creates a fresh
    /// StateController and shows OPBlock. It resets the player's stats to their base values and
    /// re-applies the worn equipment. When IsInherit is set, it carries money, equipment, concepts
    /// and matching shop items over into the new run.
    /// </summary>
    void newGameInit()
    {
        DialogueManager.dialogueUI = GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<StandardDialogueUI>();

        GlobalValues.GameValues.stateController = new StateController();

        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.OPBlock].SetActive(true);




        // A fresh player gets one quest slot and one new-tip slot per quest type, up to the
        // highest Type in QuestDataArr; for example a highest Type of 5 adds five zeros to each
        // list. Max throws if QuestDataArr is empty.
        if (GlobalValues.GameValues.PlayerData.HasQuestList.Count == 0)
        {
            int questCount = GlobalValues.GameValues.QuestDataArr.Max(x => x.Type);
            for (int i = 0; i < questCount; i++)
            {
                GlobalValues.GameValues.PlayerData.HasQuestList.Add(0);
                GlobalValues.GameValues.PlayerData.HasQuestNewTipList.Add(0);
            }
        }

        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(false);
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSettingAVG].SetActive(false);
        // IsInitFinish is held false while stats and equipment are reset, and set true again once
        // equipment is applied.
        GlobalValues.GameValues.IsInitFinish = false;

        GlobalValues.GameValues.PlayerData.Strength = GlobalValues.GameValues.PlayerData.StrengthBase;
        GlobalValues.GameValues.PlayerData.Drive = GlobalValues.GameValues.PlayerData.DriveBase;
        GlobalValues.GameValues.PlayerData.Calculation = GlobalValues.GameValues.PlayerData.CalculationBase;
        GlobalValues.GameValues.PlayerData.Performance = GlobalValues.GameValues.PlayerData.PerformanceBase;
        GlobalValues.GameValues.PlayerData.Armor = GlobalValues.GameValues.PlayerData.ArmorBase;
        GlobalValues.GameValues.PlayerData.Power = GlobalValues.GameValues.PlayerData.PowerBase;
        GlobalValues.GameValues.PlayerData.Digit = GlobalValues.GameValues.PlayerData.DigitBase;
        GlobalValues.GameValues.PlayerData.Tech = GlobalValues.GameValues.PlayerData.TechBase;
        GlobalValues.GameValues.PlayerData.ActionUnhide = GlobalValues.GameValues.PlayerData.ActionUnhideBase;

        #region Equip
        // EquipNowList is read as head at 0, body at 1 and limbs at 2, so it needs at least three
        // entries. Equipping happens after the stats are reset to base.
        GlobalValues.GameValues.BodyEquipment.Equip(GlobalValues.GameValues.PlayerData,
            GlobalValues.GameValues.PlayerData.EquipNowList[1]);
        GlobalValues.GameValues.LimbsEquipment.Equip(GlobalValues.GameValues.PlayerData,
            GlobalValues.GameValues.PlayerData.EquipNowList[2]);
        GlobalValues.GameValues.HeadEquipment.Equip(GlobalValues.GameValues.PlayerData,
           GlobalValues.GameValues.PlayerData.EquipNowList[0]);
        #endregion



        GlobalValues.GameValues.IsInitFinish = true;

        GlobalFuncs.PlayAudio("BGM", GlobalValues.GAME_PARAMETER.BGM_START_MENU, false);

        if (GlobalValues.GameValues.IsInherit)
        {
            // Money is replaced, not added to, by the carried-over amount.
            GlobalValues.GameValues.PlayerData.Money =
                GlobalValues.GameValues.LastPassMoneyPart;

            for (int i = 0; i < GlobalValues.GAME_PARAMETER.HERIT_EQUIPMENT_ARR.Length; i++)
            {
                UpdatePlayerEquipment um = new UpdatePlayerEquipment();
                um.Add(ref GlobalValues.GameValues.PlayerData, GlobalValues.GAME_PARAMETER.HERIT_EQUIPMENT_ARR[i]);
            }

            // Union merges the achievement concepts into the player's list without duplicates.
            GlobalValues.GameValues.PlayerData.HasConceptList = GlobalValues.GameValues.PlayerData.HasConceptList
                .Union(GlobalValues.GameValues.AchievementData.ConceptList).ToList();

            for (int i = 0; i < GlobalValues.GameValues.ShopDataArr.Length; i++)
            {
                // Every Type 1 shop entry whose SellID is now a held concept is added to the
                // player's shop list with zero inventory.
                if (GlobalValues.GameValues.PlayerData.HasConceptList.Contains(GlobalValues.GameValues.ShopDataArr[i].SellID)
                    && GlobalValues.GameValues.ShopDataArr[i].Type == 1)
                {
                    PlayerHasShopUnit shopUnit = new PlayerHasShopUnit();
                    shopUnit.ID = GlobalValues.GameValues.ShopDataArr[i].ID;
                    shopUnit.Inventory = 0;
                    GlobalValues.GameValues.PlayerData.HasShopList.Add(shopUnit);

                }

            }

        }

    }
}
