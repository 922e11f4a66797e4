/*
 * Reacts to the Dialogue System's conversation messages (start, line preparation, line shown,
 * linked conversation start, end) by driving the game's panels, audio and portrait tinting through
 * the shared GlobalValues state. Which branch runs is picked from mode flags such as IsInAVG,
 * IsInSynenixTalk, IsInTutorial, IsAlbumMood and IsAlbumSpine, and often also from the last
 * '/'-separated segment of the conversation title. OnConversationStart sets up panels and
 * per-conversation state, OnPrepareConversationLine records the upcoming entry that
 * OnLinkedConversationStart later reads, and OnConversationLine tints speakers and measures
 * auto-play sound length. OnConversationEnd tears down temporary objects, restores the UI and
 * clears the mode flags. setPlayerDataVar copies the Lua variables into PlayerData and runs on
 * each prepared line and again at the end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;
using UnityEngine.UI;
using Doozy.Engine.UI;
using PixelCrushers.DialogueSystem;
using Doozy.Engine.Soundy;
using UnityEngine.Events;
using DG.Tweening;
using Spine;
using System.Linq;
using Doozy.Engine;
using TMPro;


public class MyDialogueEvent : MyMonoBehaviour
{
    /// <summary>
    /// Does nothing unless a conversation state exists, since the title is read from the current
    /// subtitle's dialogue entry.
    /// </summary>
    void OnConversationStart(Transform actor)
    {
        if (DialogueManager.currentConversationState != null)
        {
            // A fresh attachment dictionary for each conversation, so Spine attachments recorded
            // during an earlier conversation are not reused.
            GlobalValues.GameValues.SpineAttachmentDict = new Dictionary<string, Dictionary<string, Spine.Attachment>>();
            Time.timeScale = 1;

            // Only the last '/' segment of the title is kept. For example "Main/Chapter1/10003"
            // becomes "10003". A title with no '/' is kept whole, because Split then returns a
            // one-element array.
            var nowConverSationTitle = DialogueManager.MasterDatabase.GetConversation(DialogueManager.currentConversationState.subtitle.dialogueEntry.conversationID).Title;
            string[] nowConverSationTitleArr = nowConverSationTitle.Split('/');
            nowConverSationTitle = nowConverSationTitleArr[nowConverSationTitleArr.Length - 1];

            // The language is applied before any line is shown, so the first subtitle already uses
            // the player's setting.
            DialogueManager.SetLanguage(GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));

            #region 對話狀態變數
            if (GlobalValues.GameValues.IsInAVG)
            {
                GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.H_Slider].SetActive(false);

                // Outside explore mode, fight bookkeeping is reset: the init flag, both skill
                // cooldown lists and the player unit's Overload.
                if (GlobalValues.GameValues.IsExploreMode == false)
                {
                    GlobalValues.GameValues.IsHasInitedPlayerFightData = false;
                    GlobalValues.GameValues.SkillNewCoolDownList = new List<ToggleFightSkillUnit>();
                    GlobalValues.GameValues.SkillCoolDownList = new List<ToggleFightSkillUnit>();

                    GlobalValues.GameValues.FightManager.FightScene.playerUnit.Overload = 0;
                }

                // Fast-forward always starts off, and the toggle is set to match, so the UI and
                // the flag agree.
                GlobalValues.GameValues.BtnFastForwardOn = false;
                GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleFastForward].GetComponentInChildren<Toggle>().isOn = GlobalValues.GameValues.BtnFastForwardOn;

                // Finds the AVG record whose numeric ID, as a string, equals the title segment. It
                // is null when no record matches.
                GlobalValues.GameValues.NowExecuteAVGData = Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID.ToString() == nowConverSationTitle);

                GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ActScene].SetActive(true);
                // The forced hide puts the view into its hidden state first, so the following Show
                // runs from hidden even if the panel was already visible.
                GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ActScene].GetComponent<UIView>().Hide(true); // 沒有也不知道為什麼 但有關閉面板 會比較好
                GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ActScene].GetComponent<UIView>().Show();

                // The typewriter speed and the Dialogue System's subtitle speed come from the same
                // TALK_CPS setting.
                var nowTypewriter = GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponent<TextMeshProTypewriterEffect>();
                nowTypewriter.charactersPerSecond = GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_CPS);
                // The subtitle chars-per-second is TALK_CPS scaled by a per-language factor. For
                // example, a setting of 30 with a factor of 0.5 gives 15 here, while the
                // typewriter keeps 30.
                DialogueManager.displaySettings.subtitleSettings.subtitleCharsPerSecond = GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_CPS) * GlobalValues.SETTING_PARAMETER.MODIFIED_TALK_SPEED_ARR[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];

                GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Talk_Frame].GetComponent<CanvasGroup>().alpha = GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_FRAME_ALPHA);

                // Titles 10001 and 10002 both set IsInAVGOP. Only 10001 also turns on name-typing
                // mode and makes MenuAndTalkFrame fully transparent.
                if (nowConverSationTitle == "10001" || nowConverSationTitle == "10002")
                {
                    if (nowConverSationTitle == "10001")
                    {
                        GlobalValues.GameValues.IsInPlayerTypeNameMode = true;
                        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.MenuAndTalkFrame].GetComponent<CanvasGroup>().alpha = 0;
                    }

                    GlobalValues.GameValues.IsInAVGOP = true;
                }
                else
                {
                    // For any other title, the settings button is shown, save and load are hidden,
                    // the setting panel is opened, and its own settings button is made
                    // non-interactable so the panel stays in settings mode.
                    GlobalValues.GameValues.IsInAVGOP = false;

                    GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(true);

                    //存取檔關閉
                    GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnSave].SetActive(false);
                    GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnLoad].SetActive(false);

                    //設定面板開啟
                    GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.SettingPanel].SetActive(true);
                    //存取檔面板關閉
                    GlobalValues.GameObjs.LoadPanelObjsDict[GlobalValues.GameObjs.LoadPanelObjsDict_ENUM.LoadPanel].SetActive(false);
                    GlobalValues.GameObjs.SavePanelObjsDict[GlobalValues.GameObjs.SavePanelObjsDict_ENUM.SavePanel].SetActive(false);
                    //設定按鈕開啟
                    GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnSetting].GetComponent<Button>().interactable = false; // 進對話會重啟面板,所以一定是開啟設定面板模式,不可以交換設定按鈕二
                    GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnLoad].GetComponent<Button>().interactable = true;
                    GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnSave].GetComponent<Button>().interactable = true;

                    //右上角按鈕
                    GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<Toggle>().interactable = true;

                    //CG快轉開啟
                    GlobalValues.GameValues.CouldFastForward = true;
                }

                // In album mode, every onConversationEnd listener is removed and right-click is
                // blocked. The settings buttons are hidden and the album close button is shown.
                if (GlobalValues.GameValues.IsAlbumMood == true)
                {
                    GlobalValues.GameObjs.DialogueSystemObj.GetComponent<DialogueSystemEvents>().conversationEvents.onConversationEnd.RemoveAllListeners();

                    GlobalValues.GameValues.isCouldRightClick = false;

                    ////回憶模式時 把上下兩條線去掉
                    GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSettingAVG].SetActive(false);
                    GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(false);
                    GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.BtnBtnAlbumModeClose].SetActive(true);

                    // The Spine album view hides the talk group by making it transparent and
                    // moving it and the continue button far off-screen, instead of deactivating
                    // them. The page counter is shown instead of the click animation.
                    if (GlobalValues.GameValues.IsAlbumSpine == true)
                    {
                        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.GroupTalk].GetComponent<CanvasGroup>().alpha = 0;
                        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.GroupTalk].GetComponent<RectTransform>().anchoredPosition = new Vector2(10000, 10000);
                        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.BtnContinue].GetComponent<RectTransform>().anchoredPosition = new Vector2(-10000, -10000);
                        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Anime_Click].SetActive(false);
                        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.AlbumSpinePageNumber].SetActive(true);
                    }
                    else
                    {
                        // This branch and the non-album branch below set the same visible layout,
                        // with the talk group at (0, -480) and the continue button at (0, 480),
                        // undoing the off-screen placement.
                        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.GroupTalk].GetComponent<CanvasGroup>().alpha = 1;
                        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.GroupTalk].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -480);
                        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.BtnContinue].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 480);
                        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Anime_Click].SetActive(true);
                        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.AlbumSpinePageNumber].SetActive(false);
                    }
                }
                else
                {
                    GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.BtnBtnAlbumModeClose].SetActive(false);
                    GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.GroupTalk].GetComponent<CanvasGroup>().alpha = 1;
                    GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.GroupTalk].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -480);
                    GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.BtnContinue].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 480);
                    GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Anime_Click].SetActive(true);
                    GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.AlbumSpinePageNumber].SetActive(false);
                }
            }
            else if (nowConverSationTitle == "1001" || GlobalValues.GameValues.IsInTutorial)
            {
                // Only reached when not in AVG. Title 1001 or tutorial mode lock the main settings
                // toggle, and tutorial mode also blocks right-click and the tutorial button.
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<Toggle>().interactable = false;
                if (GlobalValues.GameValues.IsInTutorial)
                {
                    GlobalValues.GameValues.isCouldRightClick = false;
                    GlobalValues.GameValues.isCouldBtnTutorialClick = false;
                }

            }
            #endregion
        }
    }

    void OnPrepareConversationLine(DialogueEntry upcomingEntry)
    {
        // Stored before anything else, because OnLinkedConversationStart reads the conversation ID
        // from this entry instead of from the current state.
        GlobalValues.GameValues.NowDialogueEntry = upcomingEntry;

        if (GlobalValues.GameValues.IsInAVG == true)
        {
            // The typewriter component is re-enabled on every line, whatever state it was left in.
            GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponentInChildren<TextMeshProTypewriterEffect>().enabled = true;

            if (GlobalValues.GameValues.IsAlbumSpine == true && DialogueManager.currentConversationState != null)
            {
                // Page numbers count positions in the conversation's entry list. With 6 entries,
                // the entry at index 3 shows "3" over "5", the last index. If the entry is not in
                // the list, IndexOf gives -1 and "-1" is shown.
                var nowConversationEntries = DialogueManager.masterDatabase.GetConversation(DialogueManager.currentConversationState.subtitle.dialogueEntry.conversationID).dialogueEntries;
                var totalCount = nowConversationEntries.Count - 1;
                var nowCount = nowConversationEntries.IndexOf(upcomingEntry);

                var markToSetTextObj = GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.AlbumSpinePageNumber].GetComponent<MarkToSetTextObj>();
                markToSetTextObj.TextArr[0].GetComponent<TextMeshProUGUI>().text = nowCount.ToString();
                markToSetTextObj.TextArr[1].GetComponent<TextMeshProUGUI>().text = totalCount.ToString();
            }
        }
        else if (GlobalValues.GameValues.IsInSynenixTalk == true)
        {
            // The START entry is skipped, so no auto-continue is set up for it.
            if (upcomingEntry.Title != "START")
            {
                // Coroutines on the talk UI object are stopped before a new one is started for
                // this line.
                GlobalFuncs.StopMyAllCoroutine(GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.SynenixTalkDialogueUI]);

                // The callback re-checks the controller and both mode flags when it runs, because
                // by then the talk may have ended or an AVG may have begun. Either case skips the
                // continue call.
                UnityAction SynenixWaitForEndBtnClick = () =>
                {
                    if (DialogueManager.ConversationController != null && GlobalValues.GameValues.IsInAVG == false && GlobalValues.GameValues.IsInSynenixTalk == true)
                        GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.SynenixTalkDialogueUI].GetComponent<StandardDialogueUI>().OnContinueConversation();
                };

                GlobalFuncs.RunMyCoroutine(GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.SynenixTalkDialogueUI], SynenixWaitForEndBtnClick, GlobalValues.ROBOTACTION_PARAMETER.AUTO_CLOSE_TIME);
            }
        }

        // Runs on every prepared line, so PlayerData follows variable changes as the conversation
        // goes on.
        setPlayerDataVar();
    }

    void OnConversationLine(Subtitle subtitle)
    {
        if (GlobalValues.GameValues.IsInAVG)
        {
            //沒有字但是有設定自動播放,立刻換,避免spine沒換到這句對話,會有很久才換
            if (DialogueManager.currentConversationState.subtitle.dialogueEntry.currentDialogueText == "" &&
                DialogueManager.currentConversationState.subtitle.dialogueEntry.Sequence.Contains("None") == false &&
                DialogueManager.currentConversationState.subtitle.dialogueEntry.Sequence.Contains("Continue") == false &&
                DialogueManager.currentConversationState.subtitle.dialogueEntry.Title != "START" &&
                GlobalValues.GameValues.IsAutoPlay == true)
            {
                // Advances the stand-dialogue UI at once, so an empty line under auto-play does
                // not hold the display.
                GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<StandardDialogueUI>().OnContinueConversation();
            }

            // Entries with ActorID -1 have no speaker to highlight, so no tinting coroutine is
            // started for them.
            if (subtitle.dialogueEntry.ActorID != -1)
            {
                StartCoroutine(DoAfterSequence(subtitle));
            }


            // Reset for every line, so a line without a matched sound never keeps the previous
            // line's wait length.
            GlobalValues.GameValues.AutoPlayWaitSound = 0;
            // Splitting on ')' leaves one piece per command. For example "AudioPlay(a);Delay(1)"
            // gives "AudioPlay(a", ";Delay(1" and a trailing "".
            var sequenceArr = subtitle.sequence.Split(')');
            for (int i = 0; i < sequenceArr.Length; i++)
            {
                //聲音
                if (sequenceArr[i].Contains("AudioPlay"))
                {
                    // Only AudioPlay commands that contain the Soundy keyword, compared without
                    // case, are parsed for kind and name.
                    if (sequenceArr[i].ToLower().Contains(GlobalValues.AVG_PARAMETER.LOG_AUDIO_PLAY_SOUNDY_KEYWORD.ToLower()))
                    {
                        // The lowercase key is tried first, and is replaced by the capitalised
                        // pattern when "Kind" appears anywhere in the piece. \w+ stops at the
                        // first non-word character, so "kind=Voice_01," yields "Voice_01".
                        Match kindMatch = Regex.Match(sequenceArr[i], @"kind=(\w+)");
                        if (sequenceArr[i].Contains("Kind"))
                            kindMatch = Regex.Match(sequenceArr[i], @"Kind=(\w+)");

                        Match nameMatch = Regex.Match(sequenceArr[i], @"name=(\w+)");
                        if (sequenceArr[i].Contains("Name"))
                            nameMatch = Regex.Match(sequenceArr[i], @"Name=(\w+)");

                        // Groups[1].Value is "" when the pattern did not match, which the check
                        // below treats as missing.
                        var kindStr = kindMatch.Groups[1].Value;
                        var nameStr = nameMatch.Groups[1].Value;

                        if (kindStr != "" && nameStr != "")
                        {
                            // The database is found by name. For example a kind of "Voice" looks
                            // for "SoundDatabase_Voice".
                            var database = SoundySettings.Database.SoundDatabases.Find(x => x.name == "SoundDatabase_" + kindStr);
                            if (database == null)
                            {
                                Debug.LogError("Soundy has no this database:[" + kindStr + "]");
                                // This return leaves the whole method, not just the loop, so later
                                // commands in the same sequence are not examined.
                                return;
                            }
                            else
                            {
                                var nowData = database.GetData(nameStr);
                                if (nowData == null)
                                {
                                    Debug.LogError("Soundy database[" + kindStr + "]has no this Audio:[" + nameStr + "]");
                                    return;
                                }
                                else
                                {
                                    // Only the first sound in the entry is measured. Its clip
                                    // length in seconds becomes AutoPlayWaitSound, and the method
                                    // returns, so at most one AudioPlay command per line sets it.
                                    var sounds = nowData.Sounds[0];

                                    GlobalValues.GameValues.AutoPlayWaitSound = sounds.AudioClip.length;
                                    return;
                                }
                            }
                        }
                    }
                }

            }
        }
    }

    private IEnumerator DoAfterSequence(Subtitle subtitle)
    {
        yield return new WaitForEndOfFrame(); // 確保能先執行AVGRoleOnOffController把所有立繪關閉,然後再把說話的人打開

        // The speaker is matched to a role record by its actor ID.
        var talkActorID = subtitle.dialogueEntry.ActorID;
        var talkAVGRoleIDWithFileData = Array.Find(GlobalValues.GameValues.AVGRoleIDWithFileDataArr, x => x.ID == talkActorID);
        if (talkAVGRoleIDWithFileData == null)
        {
            // IDs -1 and 0 are allowed to have no role record, and only other unknown IDs are
            // logged as errors.
            if (talkActorID != -1 && talkActorID != 0)
            {
                Debug.LogError("AVGRoleIDWithFileData 沒有該角色流水號ID對照表:" + talkActorID);
            }
        }
        else
        {

            // Each file name of each role is used as a tag. Every on-screen object carrying it is
            // tinted, whether or not it belongs to the speaker.
            for (int i = 0; i < GlobalValues.GameValues.AVGRoleIDWithFileDataArr.Length; i++) // 要跑每個演出人物的所有檔名列表
            {
                for (int j = 0; j < GlobalValues.GameValues.AVGRoleIDWithFileDataArr[i].FileNameList.Count; j++) // 要跑每個演出人物的所有檔名列表
                {
                    var spineGameObjectArr = GameObject.FindGameObjectsWithTag(GlobalValues.GameValues.AVGRoleIDWithFileDataArr[i].FileNameList[j]); // 抓到暫時的Tag
                    // A tag with no objects in the scene is skipped before any colour is worked
                    // out.
                    if (spineGameObjectArr.Length == 0) // 沒有人物不執行
                        continue;

                    #region 設定顏色
                    Color roleColor = new Color(); // 運算出來的預設角色顏色
                    var isTalker = true; // 是否設定遮罩成有講話的顏色
                    // A portrait counts as talking when its file name is in the speaker's own
                    // FileNameList, so a speaker with several file names has all of them lit.
                    if (talkAVGRoleIDWithFileData.FileNameList.Contains(GlobalValues.GameValues.AVGRoleIDWithFileDataArr[i].FileNameList[j]))
                    {
                        roleColor = Color.white;
                    }
                    else
                    {
                        roleColor = GlobalValues.AVG_PARAMETER.NO_TALK_ROLE_COLOR; // 不是講話人物,就把沒有講話人物顏色設定進去
                        isTalker = false;
                    }
                    #endregion
                    #region 設定Tag暫時人物
                    // Every object that shares the tag is processed, not only the first found.
                    for (int k = 0; k < spineGameObjectArr.Length; k++) // 防止同個Tag的人物要全部執行
                    {
                        // GetComponentsInChildren also returns Images on the object itself, so the
                        // root Image is tinted too.
                        var uiImageArr = spineGameObjectArr[k].GetComponentsInChildren<Image>();

                        for (int l = 0; l < uiImageArr.Length; l++)
                        {
                            // Images whose material name is listed as digital are tinted through
                            // material.color. All other Images get the role colour through
                            // Image.color.
                            if (GlobalValues.AVG_PARAMETER.DIGITAL_MATERIAL_NAME_ARR.Contains(uiImageArr[l].material.name) == true) // 是電子裝材質
                            {
                                if (isTalker == true)
                                    uiImageArr[l].material.color = GlobalValues.AVG_PARAMETER.DIGITAL_ROLE_MATERIAL_COLOR;
                                else
                                    uiImageArr[l].material.color = GlobalValues.AVG_PARAMETER.NO_TALK_ROLE_COLOR;
                            }
                            else // 不是電子裝材質
                            {
                                uiImageArr[l].color = roleColor;
                            }
                        }
                    }
                    #endregion
                }
            }
        }
    }

    void OnLinkedConversationStart(Transform actor)
    {
        if (GlobalValues.GameValues.IsInAVG)
        {
            // The conversation ID comes from the entry stored in OnPrepareConversationLine, not
            // from the current conversation state.
            var nowConversationTitle = DialogueManager.MasterDatabase.GetConversation(GlobalValues.GameValues.NowDialogueEntry.conversationID).Title;
            int nowConverSationTitleNum = 0;

            try
            {
                // Reverse lookup: finds the key whose value equals the title and parses it as an
                // int. If no value matches, FirstOrDefault gives null, int.Parse throws, and the
                // catch records -1.
                nowConverSationTitleNum = int.Parse(GlobalValues.GameValues.ConversationTileDict.Where(x => x.Value == nowConversationTitle).Select(x => x.Key).FirstOrDefault());
            }
            catch (Exception e)
            {
                // A title that does not resolve to a number is recorded as -1, reported to the
                // in-game message log and logged as an error.
                nowConverSationTitleNum = -1;
                var msg = e.ToString() + "\nDialogue System的Conversation Title為[" + nowConversationTitle + "]的格式有誤,他並非數字";
                GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(msg);
            }

            // Every linked start in AVG adds one entry, including -1, so the list keeps one item
            // per linked conversation.
            GlobalValues.GameValues.resultAVGList.Add(nowConverSationTitleNum);
        }
    }

    void OnConversationEnd(Transform actor)
    {
        // The branches are checked in order: AVG without a robot talk, then robot talk, then
        // tutorial. Only the first that matches runs.
        if (GlobalValues.GameValues.IsInAVG && GlobalValues.GameValues.IsInSynenixTalk == false)
        {
            # region 要先做的事情

            GlobalValues.GameValues.AVGConversationCounter = 0;


            // SetActive(false) is called before Destroy because Destroy takes effect at the end of
            // the frame. Since the children stay in place until then, the index-based loop over
            // childCount stays valid.
            var nowAVGObjArr = GameObject.FindGameObjectsWithTag("AVG_Group");
            for (int i = 0, arrCount = nowAVGObjArr.Length; i < arrCount; i++) // 清掉所有暫時Tag物件
            {
                var nowTagAVG = nowAVGObjArr[i];
                for (int j = 0, childCount = nowTagAVG.transform.childCount; j < childCount; j++)
                {
                    var groupTrans = nowTagAVG.transform.GetChild(j);
                    // Each group is moved back to the origin before its children are removed.
                    groupTrans.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0);

                    for (int l = 0; l < groupTrans.childCount; l++)
                    {
                        groupTrans.GetChild(l).gameObject.SetActive(false);
                        GameObject.Destroy(groupTrans.GetChild(l).gameObject); // 不知道為什麼要抓到沒有向下滑開的對話,貼圖才可以被抓到,再做隱藏...
                    }
                }
            }
            #endregion
            // Stays "" when there is no current state. The title-based steps further down are then
            // skipped.
            string nowConverSationTitle = "";
            if (DialogueManager.currentConversationState != null)
            {
                nowConverSationTitle = DialogueManager.MasterDatabase.GetConversation(DialogueManager.currentConversationState.subtitle.dialogueEntry.conversationID).Title;
                string[] nowConverSationTitleArr = nowConverSationTitle.Split('/');
                nowConverSationTitle = nowConverSationTitleArr[nowConverSationTitleArr.Length - 1];

                // Title 10002 leaves the settings button and save/load state as they are. Every
                // other title restores them to visible, full alpha and unit scale.
                if (nowConverSationTitle != "10002")
                {
                    GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(true);

                    GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponent<CanvasGroup>().alpha = 1;
                    GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponent<RectTransform>().localScale = Vector3.one;

                    if (GlobalValues.GameValues.IsExploreMode == false) // 探索模式不開啟存取檔
                    {
                        GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnSave].SetActive(true);
                        GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnLoad].SetActive(true);
                    }

                    GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<Toggle>().interactable = true;
                    // BGM is restored only when a dialogue changed it and not in album mode. The
                    // explore BGM file is used in explore mode and the in-game track otherwise,
                    // and the flag is cleared so this runs once.
                    if (GlobalValues.GameValues.IsAlbumMood == false && GlobalValues.GameValues.isChangeBGMInDialogue == true)
                    {
                        if (GlobalValues.GameValues.IsExploreMode == true)
                        {
                            GlobalFuncs.PlayAudio("BGM", GlobalValues.GameValues.NowExploreBGMFile, false);
                        }
                        else
                        {
                            GlobalFuncs.PlayAudio("BGM", GlobalValues.GAME_PARAMETER.BGM_INGAME);
                        }
                        GlobalValues.GameValues.isChangeBGMInDialogue = false;
                    }


                }
            }
            #region 探索模式
            // In explore mode the robot face is refreshed, and the next map node can be chosen
            // only while the explore is unfinished.
            if (GlobalValues.GameValues.IsExploreMode == true)
            {
                GlobalValues.GameValues.ExploreManager.RenewRobotFace();
                if (GlobalValues.GameValues.IsFinishedThisExplore == false) // 還沒結束探索則可以繼續選下一個地圖選項
                    GlobalValues.GameValues.IsCouldClickExploreNodeBtn = true;
            }
            #endregion
            Time.timeScale = 1;
            // A last sync, so PlayerData holds the variable values as they stood at the end of the
            // conversation.
            setPlayerDataVar();

            #region 刪除AVG對話
            // Removes the oldest entries from the front until the limit holds. For example, with a
            // limit of 100 and 103 entries, indices 0 to 2 are removed.
            if (GlobalValues.GameValues.AVGLogList.Count > GlobalValues.AVG_PARAMETER.AVG_LOG_MAX) // 把超出限制的log做刪除,要整手做是因為他要往後排隊
            {
                while (GlobalValues.GameValues.AVGLogList.Count > GlobalValues.AVG_PARAMETER.AVG_LOG_MAX)
                {
                    GlobalValues.GameValues.AVGLogList.RemoveAt(0);
                }
            }
            #endregion

            // Album mode clears the whole log, shows the start menu with its BGM, and again
            // removes all onConversationEnd listeners.
            if (GlobalValues.GameValues.IsAlbumMood == true) // 回憶模式要打開右滑選項
            {
                GlobalValues.GameValues.isCouldRightClick = true;

                #region 清除對話Log
                GlobalValues.GameValues.AVGLogList.Clear();
                #endregion

                /*開始畫面要關上面的setting*/
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(false);

                GlobalFuncs.PlayAudio("BGM", GlobalValues.GAME_PARAMETER.BGM_START_MENU);

                //開始畫面
                GlobalValues.GameObjs.StartMenuObj.SetActive(true);
                GlobalValues.GameObjs.StartMenuObj.GetComponent<UIView>().Show(true);

                // The album panel is reopened, hidden then shown, except after the start-menu
                // member conversation.
                if (nowConverSationTitle != GlobalValues.AVG_PARAMETER.STARTMENU_MEMBER_AVG_ID)
                {
                    GlobalValues.GameObjs.AlbumObjsDict[GlobalValues.GameObjs.AlbumObjsDict_ENUM.PanelAlbum].SetActive(true);
                    GlobalValues.GameObjs.AlbumObjsDict[GlobalValues.GameObjs.AlbumObjsDict_ENUM.PanelAlbum].GetComponent<UIView>().Hide(true);
                    GlobalValues.GameObjs.AlbumObjsDict[GlobalValues.GameObjs.AlbumObjsDict_ENUM.PanelAlbum].GetComponent<UIView>().Show(true);
                }

                GlobalValues.GameObjs.DialogueSystemObj.GetComponent<DialogueSystemEvents>().conversationEvents.onConversationEnd.RemoveAllListeners();


            }
            else
            {
                GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.PlayerData.EquipNowList[1], 0, 0, 0);

            }

            // From here IsInAVG is false, so the shared camera, sound and cleanup steps below see
            // a conversation that is no longer running.
            GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ActScene].GetComponent<UIView>().Hide(false);
            GlobalValues.GameValues.BtnFastForwardOn = false;
            GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleFastForward].GetComponentInChildren<Toggle>().isOn = GlobalValues.GameValues.BtnFastForwardOn;
            GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.H_Slider].SetActive(false);
            GlobalValues.GameValues.IsInAVG = false;

            if (nowConverSationTitle != "")
            {
                #region 進菜單或死光
                // Titles in the bad-end list restart the game. When the title is the game-over ID,
                // that AVG is first recorded in PlayerData. The ID is compared as a string because
                // the title is a string.
                if (GlobalValues.AVG_PARAMETER.END_BAD_AVG_ID_ARR.Contains(nowConverSationTitle))
                {
                    if (nowConverSationTitle == GlobalValues.DEBUFF_PARAMETER.GAMEOVER_AVG_ID.ToString())
                        new UpdatePlayerAVG().Add(ref GlobalValues.GameValues.PlayerData, GlobalValues.DEBUFF_PARAMETER.GAMEOVER_AVG_ID, false, null);

                    GlobalFuncs.ReStart();
                }

                // The start-menu member conversation leaves album mode and plays the start-menu
                // animation.
                if (nowConverSationTitle == GlobalValues.AVG_PARAMETER.STARTMENU_MEMBER_AVG_ID)
                {
                    GlobalValues.GameValues.IsAlbumMood = false;
                    GlobalFuncs.StartMenuAnime();

                }

                #endregion

                //OP後提示訊息
                if (nowConverSationTitle == GlobalValues.AVG_PARAMETER.OP_AFTERFINISH_AVG && GlobalValues.GameValues.isGameStart == false)
                {
                    // Two tip texts are shown one after another. Their actions line up by index,
                    // so the first has no action and the second closes the ResultMessage object.
                    List<string> playTextList = new List<string>();
                    playTextList.Add(GlobalFuncs.GetLangText("ResultMessage", "AfterFinish_Tip_1"));
                    playTextList.Add(GlobalFuncs.GetLangText("ResultMessage", "AfterFinish_Tip_2"));

                    List<UnityAction> actionList = new List<UnityAction>();
                    actionList.Add(null);
                    UnityAction doCancelListen = () =>
                    {
                        GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.ResultMessage].SetActive(false);
                    };
                    actionList.Add(doCancelListen);


                    GlobalFuncs.MessageRecursive(GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.ResultMessage], playTextList, actionList, null);
                }


                #region Spine完畢後的卸除
                // Each preloaded Spine resource whose AVG list includes this title is removed from
                // AnimeResLoadDic under its lowercased name. The release call then runs once at
                // most, however many entries were removed.
                var releaseBool = false;
                for (int i = 0; i < GlobalValues.GameValues.AVGNotLoadInStartDataArr.Length; i++)
                {
                    if (GlobalValues.GameValues.AVGNotLoadInStartDataArr[i].AVGList.Contains(nowConverSationTitle) &&
                        GlobalValues.GameObjs.AnimeResLoadDic.ContainsKey(GlobalValues.GameValues.AVGNotLoadInStartDataArr[i].AddressableName.ToLower())
                        )
                    {
                        releaseBool = true;
                        Debug.Log(GlobalValues.GameValues.AVGNotLoadInStartDataArr[i].AddressableName + " removed");
                        GlobalValues.GameObjs.AnimeResLoadDic.Remove(GlobalValues.GameValues.AVGNotLoadInStartDataArr[i].AddressableName.ToLower());
                    }
                }
                if (releaseBool == true)
                    GlobalFuncs.ReleaseNotUseAddressableData();
                #endregion
            }

        }
        else if (GlobalValues.GameValues.IsInSynenixTalk == true)
        {
            #region 清除暫時檔案
            if (DialogueManager.currentConversationState != null)
            {
                var nowConverSationTitle = DialogueManager.MasterDatabase.GetConversation(DialogueManager.currentConversationState.subtitle.dialogueEntry.conversationID).Title;
                string[] nowConverSationTitleArr = nowConverSationTitle.Split('/');
                nowConverSationTitle = nowConverSationTitleArr[nowConverSationTitleArr.Length - 1];

                // Titles in the skip list clear both skip-related flags and refill HP to the
                // maximum.
                if (GlobalValues.AVG_PARAMETER.AINOTALK_BTN_SKIP_ID_ARR.Contains(nowConverSationTitle))
                {
                    GlobalValues.GameValues.IsUseItemDayBugsAdd = false;
                    GlobalValues.GameValues.IsBtnDaySkipNormal = false;
                    GlobalValues.GameValues.PlayerData.NowHP = GlobalFuncs.GetHPMax();
                }


            }

            // On the first turn of the day with TimeNow 2, in week 1 or week 5, the game is saved
            // once and IsDayFirstTurn is cleared so the save does not repeat.
            if (GlobalValues.GameValues.IsDayFirstTurn == true && GlobalValues.GameValues.PlayerData.TimeNow == 2)
            {
                if (GlobalValues.GameValues.PlayerData.Week == 1 || GlobalValues.GameValues.PlayerData.Week == 5)
                {
                    GlobalValues.GameValues.IsDayFirstTurn = false;
                    GlobalValues.GameValues.DataManager.Save(true);
                }
            }

            // Same teardown as the AVG_Group cleanup, applied to objects tagged SynenixGroup.
            var robotEffectObjArr = GameObject.FindGameObjectsWithTag("SynenixGroup");
            for (int i = 0, arrCount = robotEffectObjArr.Length; i < arrCount; i++) // 清掉所有暫時Tag物件
            {
                var nowTagRobotEffect = robotEffectObjArr[i];
                for (int j = 0, childCount = nowTagRobotEffect.transform.childCount; j < childCount; j++)
                {
                    var groupTrans = nowTagRobotEffect.transform.GetChild(j);
                    groupTrans.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0);

                    for (int l = 0; l < groupTrans.childCount; l++)
                    {
                        groupTrans.GetChild(l).gameObject.SetActive(false);
                        GameObject.Destroy(groupTrans.GetChild(l).gameObject); // 不知道為什麼要抓到沒有向下滑開的對話,貼圖才可以被抓到,再做隱藏...
                    }
                }
            }

            // Each animator layer is sent back to these named states. HasState guards every Play
            // call, so layers without the state are left untouched.
            var robotAnimatorArr = GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.Robot].GetComponentsInChildren<Animator>();
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<Toggle>().interactable = true;

            for (int i = 0; i < robotAnimatorArr.Length; i++)
            {
                var nowRobotAnimator = robotAnimatorArr[i];
                for (int k = 0, layerCount = nowRobotAnimator.layerCount; k < layerCount; k++)
                {
                    if (nowRobotAnimator.HasState(k, Animator.StringToHash("NV_1001_0")))
                        nowRobotAnimator.Play("NV_1001_0", k);
                    if (nowRobotAnimator.HasState(k, Animator.StringToHash("NV_Default")))
                        nowRobotAnimator.Play("NV_Default", k);
                }
            }

            // IsInSynenixTalk is cleared here, so the voice-stopping step further down also runs
            // after a robot talk.
            GlobalValues.GameValues.IsInSynenixTalk = false;
            // The in-game BGM is restored only when a dialogue changed it, and the flag is then
            // cleared.
            if (GlobalValues.GameValues.isChangeBGMInDialogue == true)
            {
                GlobalFuncs.PlayAudio("BGM", GlobalValues.GAME_PARAMETER.BGM_INGAME);
                GlobalValues.GameValues.isChangeBGMInDialogue = false;
            }

            #endregion



        }
        else if (GlobalValues.GameValues.IsInTutorial)
        {
            if (DialogueManager.currentConversationState != null)
            {
                var nowConverSationTitle = DialogueManager.MasterDatabase.GetConversation(DialogueManager.currentConversationState.subtitle.dialogueEntry.conversationID).Title;
                string[] nowConverSationTitleArr = nowConverSationTitle.Split('/');
                nowConverSationTitle = nowConverSationTitleArr[nowConverSationTitleArr.Length - 1];

                // Title 1000000 also hides the tutorial's dialogue block area.
                if (nowConverSationTitle == "1000000")
                {
                    GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.Tutorial_Block].SetActive(false); // 把巡禮的對話範圍關掉
                }

            }

            #region 清除暫時檔案
            // Every child of each group under the tutorial act scene is destroyed after the group
            // is moved back to the origin.
            var tutorialActTrans = GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.ActScene].transform;
            for (int i = 0, childCount = tutorialActTrans.childCount; i < childCount; i++)
            {
                var groupTrans = tutorialActTrans.GetChild(i);
                groupTrans.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0);

                for (int l = 0; l < groupTrans.childCount; l++)
                {
                    GameObject.Destroy(groupTrans.GetChild(l).gameObject); // 刪除檔案
                }
            }
            #endregion


            // The settings toggle, right-click and tutorial button are all re-enabled before the
            // tutorial flag is cleared.
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<Toggle>().interactable = true;

            GlobalValues.GameValues.isCouldRightClick = true;
            GlobalValues.GameValues.isCouldBtnTutorialClick = true;
            GlobalValues.GameValues.IsInTutorial = false;
        }

        #region 主相機相關
        //對話結束後只保留電子裝用的攝影效果component,其他的關掉
        foreach (var q in Camera.main.GetComponents<Behaviour>())
        {
            // UnityEngine.Object.ToString gives "name (Type)", so both lists must hold strings in
            // that form. Listed no-effect behaviours are left as they are. Other behaviours are
            // enabled only when a digital-outfit player owns them, and are disabled otherwise.
            if (GlobalValues.SYSTEM_PARAMETER.CAMERA_NONE_EFFECT_COMPONENT.Contains(q.ToString()) == false)
            {
                //用於分別電子裝和原本攝影效果用的component
                if (GlobalValues.GameValues.PlayerData != null && GlobalValues.GameValues.PlayerData.IsDigital == true && GlobalValues.SYSTEM_PARAMETER.CAMERA_EFFECT_DIGITAL_COMPONENT.Contains(q.ToString()) == true) // 有穿電子裝並且這個特效是賦予在電子裝身上
                {
                    q.enabled = true;
                }
                else
                {
                    q.enabled = false;
                }
            }
        }

        //每次進行完對話後後面關掉SCPE_Volume的Effect列表 ,連後線性光 
        foreach (var effect in GlobalValues.GameObjs.CameraEffectObjsDict[GlobalValues.GameObjs.CameraEffectObjsDict_ENUM.SCPE_Volume].GetComponent<UnityEngine.Rendering.Volume>().profile.components)
        {
            effect.active = false;
        }
        #endregion

        #region 對話撥放的聲音
        if (GlobalValues.GameValues.IsInSynenixTalk == false)
        {
            // Enumerating a Transform yields its children as object, hence the cast. A controller
            // is stopped when its clip name matches any recorded dialogue audio name, and the list
            // is then replaced with an empty one.
            foreach (var soundyChild in SoundyManager.Instance.transform)
            {
                SoundyController nowController = ((Transform)soundyChild).GetComponent<SoundyController>();
                if (nowController != null)
                {
                    for (int i = 0; i < GlobalValues.GameValues.DialoguePlayedAudioList.Count; i++)
                    {
                        if (nowController.AudioSource.clip.name == GlobalValues.GameValues.DialoguePlayedAudioList[i])
                        {
                            nowController.Stop();
                        }
                    }
                }
            }
            GlobalValues.GameValues.DialoguePlayedAudioList = new List<string>();
        }
        #endregion

        #region 其他

        // One-shot callback: it is invoked once and then set to null. An action assigned from
        // inside the callback is therefore overwritten by this null.
        if (GlobalValues.GameValues.AfterCurrentDialogueAction != null)
        {
            GlobalValues.GameValues.AfterCurrentDialogueAction(CachedTransform());
            GlobalValues.GameValues.AfterCurrentDialogueAction = null;
        }

        if (GlobalValues.GameValues.IsExploreMode == true)
        {
            GlobalValues.GameValues.isCouldRightClick = true;
        }



        #region 回憶模式下要換色的Spine相關設定
        // Both Spine skin dictionaries are replaced at the end of every conversation, so
        // album-mode colour changes do not carry over.
        GlobalValues.GameValues.AVGBeforeNewSkinSlotAttachmentDict = new Dictionary<string, Dictionary<string, Spine.Attachment>>();
        GlobalValues.GameValues.AVGBeforeNewSkinSlotAlphaDict = new Dictionary<string, Dictionary<string, float>>();
        #endregion

        // Time scale and IsAlbumSpine are reset here, after all branches, so they hold whichever
        // mode ended.
        Time.timeScale = 1;
        GlobalValues.GameValues.IsAlbumSpine = false;
        #endregion
    }

    /// <summary>
    /// For each database variable, its current Lua value is stored as a string in DialogueVarDict,
    /// adding the key or overwriting it. Nothing is copied while PlayerData is null.
    /// </summary>
    private void setPlayerDataVar()
    {
        foreach (Variable var in DialogueManager.databaseManager.masterDatabase.variables)
        {
            if (GlobalValues.GameValues.PlayerData != null)
            {
                if (GlobalValues.GameValues.PlayerData.DialogueVarDict.ContainsKey(var.Name) == true)
                {
                    GlobalValues.GameValues.PlayerData.DialogueVarDict[var.Name] = DialogueLua.GetVariable(var.Name).luaValue.ToString();
                }
                else
                {
                    GlobalValues.GameValues.PlayerData.DialogueVarDict.Add(var.Name, DialogueLua.GetVariable(var.Name).luaValue.ToString());
                }

                // PwrSave and IdolSync are also kept as ints by flooring the Lua number. For
                // example 2.7 becomes 2 and -0.5 becomes -1.
                if (var.Name == "PwrSave")
                {
                    GlobalValues.GameValues.PlayerData.PwrSave = (int)Math.Floor(DialogueLua.GetVariable(var.Name).asFloat);
                }
                if (var.Name == "IdolSync")
                {
                    GlobalValues.GameValues.PlayerData.IdolSync = (int)Math.Floor(DialogueLua.GetVariable(var.Name).asFloat);
                }
            }
        }
    }

    /// <summary>
    /// A null transform gives a fixed placeholder text instead of throwing.
    /// </summary>
    string GetActorName(Transform actor)
    {
        return (actor != null) ? actor.name : "(null transform)";
    }


}
