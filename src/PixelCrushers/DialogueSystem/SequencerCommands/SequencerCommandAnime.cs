/*
 * Plays a named Animator state on a target picked from the sequencer parameters, then ends the
 * command. Parameter 0 is the state name. Parameter 1 picks the target: a non-negative integer
 * finds an object by a numbered tag. Other text is resolved differently in the robot talk mode and
 * in AVG mode. With no parameter 1, the speaker is found by its name used as a tag. An optional
 * third parameter can add the current language to the state name. Each failure reports the
 * conversation title and entry id to the system messages and the log, then stops.
 */
namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    using System;
    using System.Collections.Generic;
    using DialogueSystem;
    using UnityEngine;
    using System.Text.RegularExpressions;

    public class SequencerCommandAnime : SequencerCommand
    {
        /// <summary>
        /// Text left after "SequencerCommand" in the class name, used only in error messages.
        /// </summary>
        protected string commandName;

        public void Start()
        {
            // The split is case-insensitive, so "SequencerCommandAnime" gives ["", "Anime"] and
            // the last element is "Anime".
            string[] _ary = Regex.Split(this.GetType().Name, "SequencerCommand", RegexOptions.IgnoreCase);
            commandName = _ary[_ary.Length - 1];


            Transform _root = null;

            // The state name is looked up by hash later, so it must match the state name exactly.
            string _animeName = GetParameter(0);



            // A missing second parameter sends the lookup to the speaker branch below.
            if (GetParameter(1) != null)
            {
                int _chaID = 0;

                // For example, "2" parses and looks up the tag "AVG_POS_CHA_2"; text that does not
                // parse, such as "Tag=Robot", goes to the else branch.
                if (int.TryParse(GetParameter(1), out _chaID))
                {
                    if (_chaID >= 0)
                    {
                        // Unity throws if the tag is not defined in the project, and returns null
                        // if no active object carries it.
                        GameObject _cha = GameObject.FindGameObjectWithTag("AVG_POS_CHA_" + _chaID.ToString());

                        if (_cha == null)
                        {
                            string _msg = "\nDialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + ":Aninme第二參數輸入了不能讀取的數字-可能不存在場上的數字:" + _chaID.ToString();

                            GlobalFuncs.SystemMsgAddWords(_msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(_msg);

                            Stop();
                            return;
                        }
                        _root = _cha.transform;
                    }
                    else
                    {
                        // Negative numbers are rejected before any tag lookup.
                        string _msg = "\nDialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + ":Aninme第二參數輸入了不能讀取的數字-負數:" + _chaID.ToString();

                        GlobalFuncs.SystemMsgAddWords(_msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(_msg);

                        Stop();
                        return;
                    }
                }
                else
                {
                    GameObject _gameObject = null;

                    // The talk mode is checked before AVG mode; if neither flag is set,
                    // _gameObject stays null and the error path runs.
                    if (GlobalValues.GameValues.IsInSynenixTalk)
                    {
                        // Both sides are lowercased, so "tag=robot" also matches; any other text
                        // in this mode leaves the target null.
                        if (GetParameter(1).ToLower() == "Tag=Robot".ToLower())
                        {
                            _gameObject = GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.Robot];
                        }
                    }
                    else if (GlobalValues.GameValues.IsInAVG) //AVG
                    {
                        // GetSubject is called twice here; the second call repeats the same
                        // lookup.
                        if (GetSubject(1) != null)
                        {
                            _gameObject = GetSubject(1).gameObject;
                        }
                    }


                    if (_gameObject != null)
                    {
                        _root = _gameObject.transform;
                    }
                    else
                    {
                        // The error is reported only while a conversation state exists, but Stop
                        // runs either way.
                        if (DialogueManager.CurrentConversationState != null)
                        {
                            string _msg = "\nDialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + ":" + GetParameter(1) + "不存在場上";

                            GlobalFuncs.SystemMsgAddWords(_msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(_msg);
                        }
                        // Stopping here ends the command, so a bad target never reaches the
                        // animation step.
                        Stop();
                        return;
                    }
                }
            }
            else //Speaker
            {
                // The speaker's GameObject must carry a tag equal to the speaker's name.
                GameObject _speaker = GameObject.FindGameObjectWithTag(speaker.name);

                if (_speaker != null)
                {
                    _root = _speaker.transform;
                }
                else
                {
                    string _msg = "\nDialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + ":" + speaker.name + "不存在場上";

                    GlobalFuncs.SystemMsgAddWords(_msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(_msg);
                    Stop();
                    return;
                }
            }

            if (GetParameter(2) != null)
            {
                // The only recognised key is "islanguage", with default "0"; keys are lowercased,
                // so "IsLanguage=1" matches and unknown keys are ignored.
                Dictionary<string, string> _varDict = new Dictionary<string, string>();
                _varDict.Add("islanguage", "0");

                string[] _parameter = GetParameter(2).Split('=');
                string _varName = _parameter[0].ToLower();

                if (_varDict.ContainsKey(_varName))
                {
                    _varDict[_varName] = _parameter[1];
                }

                // Any value other than "0" adds the suffix; for example, "Wave" with a language
                // setting of "en" becomes "Wave_en".
                if (_varDict["islanguage"] != "0")
                {
                    _animeName += "_" + GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE);
                }
            }


            // Searches the root and its descendants, taking only Animators on active objects.
            Animator[] anims = _root.GetComponentsInChildren<Animator>();

            bool _aniExists = false;

            for (int i = 0; i < anims.Length; i++)
            {
                int _layerCount = anims[i].layerCount;

                for (int layer = 0; layer < _layerCount; layer++)
                {
                    // Every Animator and every layer that has the state plays it, so one call can
                    // start several animations at once.
                    if (anims[i].HasState(layer, Animator.StringToHash(_animeName)))
                    {
                        anims[i].Play(_animeName, layer);

                        _aniExists = true;
                    }
                }
            }

            // If no layer has the state the error is logged and the command stops.
            if (!_aniExists)
            {
                // The reported name includes any language suffix added above.
                string _msg = "\nDialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + ":所有Layer都沒有動畫[" + _animeName + "]";

                GlobalFuncs.SystemMsgAddWords(_msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(_msg);
                Stop();
                return;
            }

            // The command ends right after Play; the animation keeps running on the Animator by
            // itself.
            Stop();
        }
    }
}
