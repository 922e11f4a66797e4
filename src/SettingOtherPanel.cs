/*
 * A Unity settings panel for language, window mode, resolution, dialogue-box opacity, typing
 * speed, auto-advance wait and volume sliders. OnEnable reads the saved settings through
 * GlobalFuncs.GetSettingValue and pushes them into labels, arrow-button states and slider values.
 * The button and slider handlers write changes back with SetSettingValue and apply them to Screen,
 * the Dialogue System and shared objects in GameObjs. LanguageIndex, ScreenIndex and
 * ResolutionIndex are state shared between OnEnable and the handlers, and the arrow handlers clamp
 * them to their valid ranges. The value-changed handlers do nothing while their slider is inactive
 * in the hierarchy, so OnEnable activates each slider before assigning its value.
 */
using Doozy.Engine.Soundy;
using PixelCrushers.DialogueSystem;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using GlobalValues;
using static GlobalValues.GameValues;
using static GlobalValues.SETTING_PARAMETER;

public class SettingOtherPanel : MyMonoBehaviour
{
    #region View
    public TextMeshProUGUI TextLanguage;
    public Button BtnLanguageLeft, BtnLanguageRight;
    /// <summary>
    /// Position in SETTING_PARAMETER.LanguageTypeArr. The arrow handlers clamp it to 0 through
    /// Length - 1.
    /// </summary>
    public int LanguageIndex;
    public TextMeshProUGUI TextScreen;
    public Button BtnScreenLeft, BtnScreenRight;
    /// <summary>
    /// 0 means fullscreen and 1 means windowed, matching the mapping in OnEnable and the
    /// "Textmesh_ChosenTitle_" label keys.
    /// </summary>
    public int ScreenIndex;
    public TextMeshProUGUI TextResolution;
    public Button BtnResolutionLeft, BtnResolutionRight;
    /// <summary>
    /// Index into ResolutionList. Item1 and Item2 of each entry are shown as "Item1XItem2" and
    /// passed to Screen.SetResolution as width and height.
    /// </summary>
    public int ResolutionIndex;
    public CanvasGroup TalkFrameCanvasGroup;
    /// <summary>
    /// Preview typewriter on this panel. The speed and auto-wait handlers restart it so the player
    /// can see the effect of a setting.
    /// </summary>
    public TextMeshProTypewriterEffect TalkTextEffect;
    public Slider SliderVolume, SliderBGM, SliderSound, SliderVoice;
    public Slider SliderSpeed;
    public TextMeshProUGUI TextSliderSpeedNumber;
    public Slider SliderDialogue;
    public TextMeshProUGUI TextSliderDialogueNumber;
    public Slider SliderAutoWait;
    public TextMeshProUGUI TextSliderAutoWaitNumber;

    /// <summary>
    /// One-shot flag read by the next OnEnable, which forces fullscreen and then clears it.
    /// </summary>
    public bool IsFromReset;
    #endregion

    #region Event
    public void OnEnable()
    {
        // FindIndex returns -1 when the saved language string is not in the array, and the
        // left-button check below treats that like the first entry.
        LanguageIndex = Array.FindIndex(SETTING_PARAMETER.LanguageTypeArr, x => x == GlobalFuncs.GetSettingValue<string>(GET_VALUE_ENUM.LANGUAGE));

        // Labels come from the loaded UITextTable when there is one, otherwise from the table
        // stored under "uitext" in TextTableResLoadDic. The key is the prefix plus the index, so
        // index 2 reads "Textmesh_language_2" in the saved language.
        if (GameObjs.UITextTable != null)
        {
            GlobalFuncs.SetText(TextLanguage.gameObject, GameObjs.UITextTable.GetFieldTextForLanguage("Textmesh_language_" + LanguageIndex, GlobalFuncs.GetSettingValue<string>(GET_VALUE_ENUM.LANGUAGE)));
        }
        else
        {
            GlobalFuncs.SetText(TextLanguage.gameObject, GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("Textmesh_language_" + LanguageIndex, GlobalFuncs.GetSettingValue<string>(GET_VALUE_ENUM.LANGUAGE)));
        }

        // When the index lies strictly between the ends, neither branch runs and both arrows keep
        // their previous interactable state.
        if (LanguageIndex <= 0)
        {
            BtnLanguageLeft.interactable = false;
            BtnLanguageRight.interactable = true;
        }
        if (LanguageIndex >= SETTING_PARAMETER.LanguageTypeArr.Length - 1)
        {
            BtnLanguageRight.interactable = false;
            BtnLanguageLeft.interactable = true;
        }

        if (!Screen.fullScreen)
        {
            ScreenIndex = 1;
        }
        else
        {
            ScreenIndex = 0;
        }

        // The reset path forces fullscreen and applies the saved characters-per-second to the
        // preview. The normal path sets 10000 characters per second, so the preview text appears
        // almost at once.
        if (IsFromReset)
        {
            ScreenIndex = 0;
            Screen.fullScreen = true;
            IsFromReset = false;
            TalkTextEffect.charactersPerSecond = GlobalFuncs.GetSettingValue<float>(GET_VALUE_ENUM.TALK_CPS);
        }
        else
        {
            TalkTextEffect.charactersPerSecond = 10000f;
        }

        if (GameObjs.UITextTable != null)
        {
            GlobalFuncs.SetText(TextScreen.gameObject, GameObjs.UITextTable.GetFieldTextForLanguage("Textmesh_ChosenTitle_" + ScreenIndex, GlobalFuncs.GetSettingValue<string>(GET_VALUE_ENUM.LANGUAGE)));
        }
        else
        {
            GlobalFuncs.SetText(TextScreen.gameObject, GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("Textmesh_ChosenTitle_" + ScreenIndex, GlobalFuncs.GetSettingValue<string>(GET_VALUE_ENUM.LANGUAGE)));
        }

        // ScreenIndex is only 0 or 1 here, so exactly one of these two branches runs.
        if (ScreenIndex <= 0)
        {
            BtnScreenLeft.interactable = false;
            BtnScreenRight.interactable = true;
        }
        if (ScreenIndex >= 1)
        {
            BtnScreenRight.interactable = false;
            BtnScreenLeft.interactable = true;
        }

        // The saved index is used directly as a ResolutionList index, with no range check.
        ResolutionIndex = GlobalFuncs.GetSettingValue<int>(GET_VALUE_ENUM.RESOLUTION_INDEX);
        GlobalFuncs.SetText(TextResolution.gameObject, ResolutionList[ResolutionIndex].Item1.ToString() + "X" + ResolutionList[ResolutionIndex].Item2.ToString());
        if (ResolutionIndex <= 0)
        {
            BtnResolutionLeft.interactable = false;
            BtnResolutionRight.interactable = true;
        }
        if (ResolutionIndex >= ResolutionList.Count - 1)
        {
            BtnResolutionRight.interactable = false;
            BtnResolutionLeft.interactable = true;
        }

        // TALK_FRAME_ALPHA drives both this preview alpha and the SliderDialogue position set
        // further down.
        TalkFrameCanvasGroup.alpha = GlobalFuncs.GetSettingValue<float>(GET_VALUE_ENUM.TALK_FRAME_ALPHA);

        SliderVolume.gameObject.SetActive(true);
        SliderVolume.value = GlobalFuncs.GetSettingValue<float>(GET_VALUE_ENUM.VOLUME_ALL);
        SliderBGM.gameObject.SetActive(true);
        SliderBGM.value = GlobalFuncs.GetSettingValue<float>(GET_VALUE_ENUM.VOLUME_BGM);
        SliderSound.gameObject.SetActive(true);
        SliderSound.value = GlobalFuncs.GetSettingValue<float>(GET_VALUE_ENUM.VOLUME_SOUND);
        SliderVoice.gameObject.SetActive(true);
        SliderVoice.value = GlobalFuncs.GetSettingValue<float>(GET_VALUE_ENUM.VOLUME_VOICE);

        SliderSpeed.gameObject.SetActive(true);
        SliderSpeed.value = GlobalFuncs.GetSettingValue<float>(GET_VALUE_ENUM.TALK_SPEED);
        SliderDialogue.gameObject.SetActive(true);
        SliderDialogue.value = GlobalFuncs.GetSettingValue<float>(GET_VALUE_ENUM.TALK_FRAME_ALPHA);
        SliderAutoWait.gameObject.SetActive(true);
        SliderAutoWait.value = GlobalFuncs.GetSettingValue<float>(GET_VALUE_ENUM.AUTO_WAIT_SPEED);
    }
    #endregion

    #region BtnEvent
    /// <summary>
    /// Steps one language back and clamps at 0, disabling the left arrow there. The right arrow is
    /// always re-enabled because a step left always leaves a later entry.
    /// </summary>
    public void OnBtnLanguageLeft()
    {
        LanguageIndex--;
        if (LanguageIndex <= 0)
        {
            LanguageIndex = 0;
            BtnLanguageLeft.interactable = false;
        }
        BtnLanguageRight.interactable = true;

        setTextLanguageNow();
    }

    /// <summary>
    /// Mirror of OnBtnLanguageLeft: clamps at the last array index, disables the right arrow there,
    /// re-enables the left arrow, then applies the language.
    /// </summary>
    public void OnBtnLanguageRight()
    {
        LanguageIndex++;
        if (LanguageIndex >= SETTING_PARAMETER.LanguageTypeArr.Length - 1)
        {
            LanguageIndex = SETTING_PARAMETER.LanguageTypeArr.Length - 1;
            BtnLanguageRight.interactable = false;
        }
        BtnLanguageLeft.interactable = true;

        setTextLanguageNow();
    }

    /// <summary>
    /// Applies LanguageIndex to the Dialogue System, the running conversation, actor names, this
    /// panel's labels, other menus, the logo, the dialogue font and the explore or fight labels.
    /// The saved LANGUAGE value changes only partway through, so the steps before the save still
    /// see the old language.
    /// </summary>
    private void setTextLanguageNow()
    {
        DialogueManager.SetLanguage(SETTING_PARAMETER.LanguageTypeArr[LanguageIndex]);
        // The running conversation's text is rebuilt only while a conversation state exists.
        if (DialogueManager.currentConversationState != null)
        {
            GameObject textTalkObj = GameObjs.AVGPanelObjsDict[GameObjs.AVGPanelObjsDict_ENUM.Text_Talk];
            // During Synenix talk, the robot's text mesh replaces the AVG talk text as the object
            // that receives the subtitle.
            if(GameValues.IsInSynenixTalk)
            {
                textTalkObj = GameObjs.RobotObjsDict[GameObjs.RobotObjsDict_ENUM.SynenixTalkTextMesh];
            }
            TextMeshProTypewriterEffect effect = textTalkObj.GetComponent<TextMeshProTypewriterEffect>();
            // The typewriter is stopped and disabled while the text is swapped, and re-enabled
            // after both branches.
            effect.StopTyping();
            effect.enabled = false;

            // Every language except "Default" reads currentLocalizedDialogueText. "Default" reads
            // currentDialogueText. FormattedText.ParseCode processes the entry's markup codes
            // before display.
            if (SETTING_PARAMETER.LanguageTypeArr[LanguageIndex] != "Default")
            {
                textTalkObj.GetComponent<TextMeshProUGUI>().text = FormattedText.ParseCode(DialogueManager.currentConversationState.subtitle.dialogueEntry.currentLocalizedDialogueText);
                if (DialogueManager.currentConversationState.pcResponses.Length > 0)
                {
                    // HadChangedLang is set before the loop and cleared whenever a response label
                    // is updated. It stays true only when the number of text children in
                    // Group_Response differs from the number of responses, for example 4 labels
                    // for 3 responses, so no label gets updated.
                    GameValues.HadChangedLang = true;
                    for (int i = 0; i < DialogueManager.currentConversationState.pcResponses.Length; i++)
                    {
                        // Font and size come from FontDict and AVGTalkSizeDict, keyed by the
                        // language string. fontSizeMax and fontSize are both set to the same
                        // value.
                        TextMeshProUGUI[] textRespAry = GameObjs.AVGPanelObjsDict[GameObjs.AVGPanelObjsDict_ENUM.Group_Response].GetComponentsInChildren<TextMeshProUGUI>();
                        if (textRespAry.Length == DialogueManager.currentConversationState.pcResponses.Length)
                        {
                            textRespAry[i].text = FormattedText.ParseCode(DialogueManager.currentConversationState.pcResponses[i].destinationEntry.currentLocalizedDialogueText);
                            textRespAry[i].font = GameObjs.FontDict[SETTING_PARAMETER.LanguageTypeArr[LanguageIndex]];
                            textRespAry[i].fontSizeMax = GameValues.AVGTalkSizeDict[SETTING_PARAMETER.LanguageTypeArr[LanguageIndex]];
                            textRespAry[i].fontSize = GameValues.AVGTalkSizeDict[SETTING_PARAMETER.LanguageTypeArr[LanguageIndex]];
                            GameValues.HadChangedLang = false;
                        }
                    }
                }
            }
            else
            {
                textTalkObj.GetComponent<TextMeshProUGUI>().text = FormattedText.ParseCode(DialogueManager.currentConversationState.subtitle.dialogueEntry.currentDialogueText);
                if (DialogueManager.currentConversationState.pcResponses.Length > 0)
                {
                    GameValues.HadChangedLang = true;
                    for (int i = 0; i < DialogueManager.currentConversationState.pcResponses.Length; i++)
                    {
                        TextMeshProUGUI[] textRespAry = GameObjs.AVGPanelObjsDict[GameObjs.AVGPanelObjsDict_ENUM.Group_Response].GetComponentsInChildren<TextMeshProUGUI>();
                        if (textRespAry.Length == DialogueManager.currentConversationState.pcResponses.Length)
                        {
                            textRespAry[i].text = FormattedText.ParseCode(DialogueManager.currentConversationState.pcResponses[i].destinationEntry.currentDialogueText);
                            textRespAry[i].font = GameObjs.FontDict[SETTING_PARAMETER.LanguageTypeArr[LanguageIndex]];
                            textRespAry[i].fontSizeMax = GameValues.AVGTalkSizeDict[SETTING_PARAMETER.LanguageTypeArr[LanguageIndex]];
                            textRespAry[i].fontSize = GameValues.AVGTalkSizeDict[SETTING_PARAMETER.LanguageTypeArr[LanguageIndex]];
                            GameValues.HadChangedLang = false;
                        }
                    }
                }
            }

            effect.enabled = true;

            // A HashSet collects each distinct ActorID in the current conversation, so each
            // actor's display name is re-localized once.
            if (GameValues.IsInAVG)
            {
                var conversation = DialogueManager.masterDatabase.GetConversation(DialogueManager.currentConversationState.subtitle.dialogueEntry.conversationID);
                HashSet<int> actorIDs = new HashSet<int>();
                conversation.dialogueEntries.ForEach(entry =>
                {
                    actorIDs.Add(entry.ActorID);
                });

                foreach (int id in actorIDs)
                {
                    var actor = DialogueManager.conversationModel.GetCharacterInfo(id);
                    actor.Name = PixelCrushers.DialogueSystem.CharacterInfo.GetLocalizedDisplayNameInDatabase(actor.nameInDatabase);
                }
                // The name plate is set from the speaker of the current subtitle entry.
                GameObjs.AVGPanelObjsDict[GameObjs.AVGPanelObjsDict_ENUM.Text_Name].GetComponent<TextMeshProUGUI>().text = PixelCrushers.DialogueSystem.CharacterInfo.GetLocalizedDisplayNameInDatabase(DialogueManager.conversationModel.GetCharacterInfo(DialogueManager.currentConversationState.subtitle.dialogueEntry.ActorID).nameInDatabase);
            }
        }

        if (GameObjs.UITextTable != null)
        {
            // At this point the saved LANGUAGE still holds the previous language, so the label is
            // looked up in that language. The lookup after the save below redraws it in the new
            // language.
            GlobalFuncs.SetText(TextLanguage.gameObject, GameObjs.UITextTable.GetFieldTextForLanguage("Textmesh_language_" + LanguageIndex, GlobalFuncs.GetSettingValue<string>(GET_VALUE_ENUM.LANGUAGE)));
        }
        else
        {
            GlobalFuncs.SetText(TextLanguage.gameObject, GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("Textmesh_language_" + LanguageIndex, GlobalFuncs.GetSettingValue<string>(GET_VALUE_ENUM.LANGUAGE)));
        }

        // From here on, GetSettingValue(LANGUAGE) returns the new language, which the menu
        // refreshes below depend on.
        GlobalFuncs.SetSettingValue(GET_VALUE_ENUM.LANGUAGE, SETTING_PARAMETER.LanguageTypeArr[LanguageIndex]);

        if (GameObjs.UITextTable != null)
        {
            GlobalFuncs.SetText(TextScreen.gameObject, GameObjs.UITextTable.GetFieldTextForLanguage("Textmesh_ChosenTitle_" + ScreenIndex, GlobalFuncs.GetSettingValue<string>(GET_VALUE_ENUM.LANGUAGE)));
        }
        else
        {
            GlobalFuncs.SetText(TextScreen.gameObject, GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("Textmesh_ChosenTitle_" + ScreenIndex, GlobalFuncs.GetSettingValue<string>(GET_VALUE_ENUM.LANGUAGE)));
        }

        // The start menu, logo and game UI refresh after the save, so they read the new language.
        StartMenuInit.UILang();
        GameObjs.LogoObj.GetComponent<LogoLanguage>().SetLogoLanguage();
        GameInit.UILang();

        if (GameObjs.UITextTable != null)
        {
            GlobalFuncs.SetText(TextLanguage.gameObject, GameObjs.UITextTable.GetFieldTextForLanguage("Textmesh_language_" + LanguageIndex, GlobalFuncs.GetSettingValue<string>(GET_VALUE_ENUM.LANGUAGE)));
        }
        else
        {
            GlobalFuncs.SetText(TextLanguage.gameObject, GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("Textmesh_language_" + LanguageIndex, GlobalFuncs.GetSettingValue<string>(GET_VALUE_ENUM.LANGUAGE)));
        }
        GlobalFuncs.SetText(TextResolution.gameObject, ResolutionList[ResolutionIndex].Item1.ToString() + "X" + ResolutionList[ResolutionIndex].Item2.ToString());
        GameInit.ChangDialogueFont();
        // Explore and fight labels are fetched again with GetLangText from their stored keys. The
        // fight dictionaries map each text component to its key.
        if (GameValues.IsExploreMode)
        {
            GameValues.ExploreManager.TextName.text = GlobalFuncs.GetLangText("ExploreInfo", NowExploreTitleKey);
        }
        if(GameValues.IsFight)
        {
            foreach(var itemKV in NowFightTurnEffectNameKeyDict)
            {
                itemKV.Key.text = GlobalFuncs.GetLangText("TurnEffectInfo", itemKV.Value);
            }
            foreach (var itemKV in NowFightEnemyNameKeyDict)
            {
                itemKV.Key.text = GlobalFuncs.GetLangText("EnemyInfo", itemKV.Value);
            }
        }
    }

    /// <summary>
    /// Switches to fullscreen. It also resets the resolution to DEFAULT_RESOLUTION_INDEX, saves
    /// that index, sets the resolution arrows for it and applies it fullscreen.
    /// </summary>
    public void OnBtnScreenLeft()
    {
        ScreenIndex--;
        if (ScreenIndex <= 0)
        {
            ScreenIndex = 0;
            BtnScreenLeft.interactable = false;
        }
        BtnScreenRight.interactable = true;

        if (GameObjs.UITextTable != null)
        {
            GlobalFuncs.SetText(TextScreen.gameObject, GameObjs.UITextTable.GetFieldTextForLanguage("Textmesh_ChosenTitle_" + ScreenIndex, GlobalFuncs.GetSettingValue<string>(GET_VALUE_ENUM.LANGUAGE)));
        }
        else
        {
            GlobalFuncs.SetText(TextScreen.gameObject, GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("Textmesh_ChosenTitle_" + ScreenIndex, GlobalFuncs.GetSettingValue<string>(GET_VALUE_ENUM.LANGUAGE)));
        }

        Screen.fullScreen = true;

        ResolutionIndex = SETTING_PARAMETER.DEFAULT_RESOLUTION_INDEX;
        GlobalFuncs.SetSettingValue(GET_VALUE_ENUM.RESOLUTION_INDEX, ResolutionIndex);
        GlobalFuncs.SetText(TextResolution.gameObject, ResolutionList[ResolutionIndex].Item1.ToString() + "X" + ResolutionList[ResolutionIndex].Item2.ToString());
        BtnResolutionLeft.interactable = false;
        BtnResolutionRight.interactable = true;

        Screen.SetResolution(ResolutionList[ResolutionIndex].Item1, ResolutionList[ResolutionIndex].Item2, true);
    }

    /// <summary>
    /// Switches to windowed mode and applies the current ResolutionIndex. The resolution index is
    /// not saved here.
    /// </summary>
    public void OnBtnScreenRight()
    {
        ScreenIndex++;
        if (ScreenIndex >= 1)
        {
            ScreenIndex = 1;
            BtnScreenRight.interactable = false;
        }
        BtnScreenLeft.interactable = true;

        if (GameObjs.UITextTable != null)
        {
            GlobalFuncs.SetText(TextScreen.gameObject, GameObjs.UITextTable.GetFieldTextForLanguage("Textmesh_ChosenTitle_" + ScreenIndex, GlobalFuncs.GetSettingValue<string>(GET_VALUE_ENUM.LANGUAGE)));
        }
        else
        {
            GlobalFuncs.SetText(TextScreen.gameObject, GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("Textmesh_ChosenTitle_" + ScreenIndex, GlobalFuncs.GetSettingValue<string>(GET_VALUE_ENUM.LANGUAGE)));
        }

        Screen.fullScreen = false;
        Screen.SetResolution(ResolutionList[ResolutionIndex].Item1, ResolutionList[ResolutionIndex].Item2, false);
    }

    /// <summary>
    /// Steps to the previous resolution, clamping at 0, saves the index and then calls
    /// OnBtnScreenRight. Any resolution change therefore also switches to windowed mode: from index
    /// 3, a press saves 2 and applies ResolutionList[2] windowed.
    /// </summary>
    public void OnBtnResolutionLeft()
    {
        ResolutionIndex--;
        if (ResolutionIndex <= 0)
        {
            ResolutionIndex = 0;
            BtnResolutionLeft.interactable = false;
        }
        BtnResolutionRight.interactable = true;

        GlobalFuncs.SetSettingValue(GET_VALUE_ENUM.RESOLUTION_INDEX, ResolutionIndex);
        GlobalFuncs.SetText(TextResolution.gameObject, ResolutionList[ResolutionIndex].Item1.ToString() + "X" + ResolutionList[ResolutionIndex].Item2.ToString());

        OnBtnScreenRight();
    }

    /// <summary>
    /// Mirror of OnBtnResolutionLeft, clamping at ResolutionList.Count - 1. It also ends by
    /// switching to windowed mode at the new size.
    /// </summary>
    public void OnBtnResolutionRight()
    {
        ResolutionIndex++;
        if (ResolutionIndex >= ResolutionList.Count - 1)
        {
            ResolutionIndex = ResolutionList.Count - 1;
            BtnResolutionRight.interactable = false;
        }
        BtnResolutionLeft.interactable = true;

        GlobalFuncs.SetSettingValue(GET_VALUE_ENUM.RESOLUTION_INDEX, ResolutionIndex);
        GlobalFuncs.SetText(TextResolution.gameObject, ResolutionList[ResolutionIndex].Item1.ToString() + "X" + ResolutionList[ResolutionIndex].Item2.ToString());

        OnBtnScreenRight();
    }

    /// <summary>
    /// Saves the alpha and applies it to the preview frame and, when the AVG panel exists, to its
    /// talk frame. The label rounds value × 100 with Math.Round's default ties-to-even, so 0.456
    /// shows "46%" and 0.125 shows "12%".
    /// </summary>
    public void TalkFrameOnSliderValueChanged(float value)
    {
        if (SliderDialogue.gameObject.activeInHierarchy)
        {
            GlobalFuncs.SetSettingValue(GET_VALUE_ENUM.TALK_FRAME_ALPHA, value);
            TalkFrameCanvasGroup.alpha = value;
            if (TextSliderDialogueNumber != null)
            {
                TextSliderDialogueNumber.text = Math.Round(value * 100f).ToString() + "%";
            }
            if (GameObjs.AVGPanelObjsDict != null)
            {
                GameObjs.AVGPanelObjsDict[GameObjs.AVGPanelObjsDict_ENUM.Talk_Frame].GetComponent<CanvasGroup>().alpha = value;
            }
        }
    }

    /// <summary>
    /// Saves the raw 0–1 slider value and the derived characters-per-second.
    /// </summary>
    public void TalkSpeedOnSliderValueChanged(float value)
    {
        if (SliderSpeed.gameObject.activeInHierarchy)
        {
            GlobalFuncs.SetSettingValue(GET_VALUE_ENUM.TALK_SPEED, value);
            float rangeValue = value;
            float realTalkCPS = 15f;
            // The mapping is piecewise linear through three anchors: 0 → [0], 0.5 → [1], 1 → [2].
            // With anchors 10, 30, 90, a value of 0.25 gives 10 + 0.5 × 20 = 20, and 0.75 gives 30
            // + 0.5 × 60 = 60.
            if (rangeValue < 0.5f)
            {
                realTalkCPS = SETTING_PARAMETER.DEFAULT_TALK_SPEED_RANGE_ARR[0] + (rangeValue / 0.5f) * (SETTING_PARAMETER.DEFAULT_TALK_SPEED_RANGE_ARR[1] - SETTING_PARAMETER.DEFAULT_TALK_SPEED_RANGE_ARR[0]);
            }
            else
            {
                realTalkCPS = SETTING_PARAMETER.DEFAULT_TALK_SPEED_RANGE_ARR[1] + ((rangeValue - 0.5f) / 0.5f) * (SETTING_PARAMETER.DEFAULT_TALK_SPEED_RANGE_ARR[2] - SETTING_PARAMETER.DEFAULT_TALK_SPEED_RANGE_ARR[1]);
            }
            GlobalFuncs.SetSettingValue(GET_VALUE_ENUM.TALK_CPS, realTalkCPS);
            TalkTextEffect.charactersPerSecond = realTalkCPS;
            // The preview and the AVG typewriter get the unscaled rate. The Dialogue System
            // subtitle rate is multiplied by the MODIFIED_TALK_SPEED_ARR factor for the saved
            // language.
            if (GameObjs.AVGPanelObjsDict != null && GameObjs.AVGPanelObjsDict[GameObjs.AVGPanelObjsDict_ENUM.Text_Talk] != null && DialogueManager.displaySettings != null)
            {
                GameObjs.AVGPanelObjsDict[GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponent<TextMeshProTypewriterEffect>().charactersPerSecond = realTalkCPS;
                DialogueManager.displaySettings.subtitleSettings.subtitleCharsPerSecond = realTalkCPS * SETTING_PARAMETER.MODIFIED_TALK_SPEED_ARR[GlobalFuncs.GetSettingValue<string>(GET_VALUE_ENUM.LANGUAGE)];
            }
            if (TextSliderSpeedNumber != null)
            {
                TextSliderSpeedNumber.text = Math.Round(value * 100f).ToString() + "%";
            }
        }
    }

    /// <summary>
    /// Runs when the speed slider is released. It re-enables the preview and, if it is already
    /// playing, stops and replays it so the new rate shows from the start.
    /// </summary>
    public void TalkSpeedSliderPointerUp()
    {
        TalkTextEffect.enabled = true;
        TalkTextEffect.Start();
        TalkTextEffect.playOnEnable = true;
        if (TalkTextEffect.isPlaying)
        {
            TalkTextEffect.Stop();
            TalkTextEffect.Play();
            TalkTextEffect.Start();
        }
    }

    /// <summary>
    /// Only the 0–1 slider value is stored. It is converted to seconds when used, through
    /// GetMySliderRealValue and the three AUTO_WAIT_SPEED_RANGE_ARR anchors.
    /// </summary>
    public void AutoWaitOnSliderValueChanged(float value)
    {
        if (SliderAutoWait.gameObject.activeInHierarchy)
        {
            GlobalFuncs.SetSettingValue(GET_VALUE_ENUM.AUTO_WAIT_SPEED, value);
            if (TextSliderAutoWaitNumber != null)
            {
                TextSliderAutoWaitNumber.text = Math.Round(value * 100f).ToString() + "%";
            }
        }
    }

    /// <summary>
    /// Runs when the auto-wait slider is released. After the configured delay, ua restarts the
    /// preview and hooks tempUA to onEnd. When typing ends, tempUA schedules one more restart after
    /// the same delay and clears onEnd, so the preview plays twice, each time after the wait.
    /// </summary>
    public void AutoWaitSliderPointerUp()
    {
        UnityEngine.Events.UnityAction ua = delegate ()
        {
            TalkTextEffect.charactersPerSecond = GlobalFuncs.GetSettingValue<float>(GET_VALUE_ENUM.TALK_CPS);
            TalkTextEffect.enabled = true;
            TalkTextEffect.Start();
            TalkTextEffect.playOnEnable = true;
            if (TalkTextEffect.isPlaying)
            {
                TalkTextEffect.Stop();
                TalkTextEffect.Play();
                TalkTextEffect.Start();
            }

            UnityEngine.Events.UnityAction tempUA = delegate ()
            {
                UnityEngine.Events.UnityAction ua = delegate ()
                {
                    TalkTextEffect.charactersPerSecond = GlobalFuncs.GetSettingValue<float>(GET_VALUE_ENUM.TALK_CPS);
                    TalkTextEffect.enabled = true;
                    TalkTextEffect.Start();
                    TalkTextEffect.playOnEnable = true;
                    if (TalkTextEffect.isPlaying)
                    {
                        TalkTextEffect.Stop();
                        TalkTextEffect.Play();
                        TalkTextEffect.Start();
                    }
                };
                // Cancels any pending delayed restart on the slider object before scheduling a new
                // one, so only the latest delay is kept.
                GlobalFuncs.StopMyAllCoroutine(SliderAutoWait.gameObject);
                float delaySec = GlobalFuncs.GetMySliderRealValue(GlobalFuncs.GetSettingValue<float>(GET_VALUE_ENUM.AUTO_WAIT_SPEED), SETTING_PARAMETER.AUTO_WAIT_SPEED_RANGE_ARR[0], SETTING_PARAMETER.AUTO_WAIT_SPEED_RANGE_ARR[1], SETTING_PARAMETER.AUTO_WAIT_SPEED_RANGE_ARR[2]);
                GlobalFuncs.RunMyCoroutine(SliderAutoWait.gameObject, ua, delaySec);
                TalkTextEffect.onEnd.RemoveAllListeners();
            };

            // Listeners are cleared before adding tempUA, so repeated slider releases leave only
            // one end handler.
            TalkTextEffect.onEnd.RemoveAllListeners();
            TalkTextEffect.onEnd.AddListener(tempUA);
        };
        // Cancels coroutines from an earlier release, so dragging again restarts the wait instead
        // of queuing another preview.
        GlobalFuncs.StopMyAllCoroutine(SliderAutoWait.gameObject);
        float delaySec = GlobalFuncs.GetMySliderRealValue(GlobalFuncs.GetSettingValue<float>(GET_VALUE_ENUM.AUTO_WAIT_SPEED), SETTING_PARAMETER.AUTO_WAIT_SPEED_RANGE_ARR[0], SETTING_PARAMETER.AUTO_WAIT_SPEED_RANGE_ARR[1], SETTING_PARAMETER.AUTO_WAIT_SPEED_RANGE_ARR[2]);
        GlobalFuncs.RunMyCoroutine(SliderAutoWait.gameObject, ua, delaySec);
    }

    /// <summary>
    /// Plays the "Select Menu Ding" sound from the "Example Alerts" Soundy database when a slider
    /// is released.
    /// </summary>
    public void SliderPointerUp()
    {
        SoundyManager.Play("Example Alerts", "Select Menu Ding");
    }
    #endregion
}
