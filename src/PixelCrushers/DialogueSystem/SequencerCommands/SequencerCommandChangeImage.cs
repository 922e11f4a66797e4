/*
 * Runs once in Awake: it finds the subject, takes the first Image under it, applies a sprite, a
 * hit-test threshold and a color from key=value parameters, and then stops. Parameters after the
 * subject are merged over defaults in a dictionary whose keys are lowercase. Unknown keys are
 * ignored. Sprites come from a shared preloaded sprite dictionary looked up by lowercase name.
 * Each failure is written both to the in-game system message list and to the Unity console, with
 * the current conversation title and entry id. Stop is called at the end of Awake whichever branch
 * ran.
 */
namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using DG.Tweening;
    using Image = UnityEngine.UI.Image;
    using Doozy.Engine.UI;
    using System.Text.RegularExpressions;
    using System;

    /// <summary>
    /// Changes the sprite, type and color of the first Image under the subject. Parameters: subject, name=, type=, color=.
    /// </summary>
    public class SequencerCommandChangeImage : SequencerCommand
    {
        /// <summary>
        /// Filled in Awake with the part of the class name after "SequencerCommand", so that error
        /// messages name the command.
        /// </summary>
        protected string commandName = "";
        /// <summary>
        /// The subject's GameObject. It is set only when the subject was found.
        /// </summary>
        protected GameObject setObj;
        private UIView theUIView = null;

        protected void Awake()
        {
            // The split ignores case and the last piece is kept. For example,
            // "SequencerCommandChangeImage" splits into "" and "ChangeImage", which gives
            // "ChangeImage".
            string[] nowCmdArray = Regex.Split(GetType().Name, "SequencerCommand", RegexOptions.IgnoreCase);
            commandName = nowCmdArray[nowCmdArray.Length - 1];
            // GetSubject(0) resolves the first parameter to a transform. When it returns null,
            // only the error branch at the bottom runs.
            if (GetSubject(0) != null)
            {

                setObj = GetSubject(0).gameObject;
                // GetComponentInChildren also checks the subject itself. By default it searches
                // only active objects, so an Image on an inactive child is not found.
                Image changeImg = setObj.GetComponentInChildren<Image>();
                if (changeImg != null)
                {
                    // Defaults apply when a key is not given: name "null" clears the sprite, type
                    // "img" leaves the hit-test threshold alone, and the color is opaque white.
                    Dictionary<string, string> valDic = new Dictionary<string, string>();
                    valDic.Add("name", "null");
                    valDic.Add("type", "img");
                    valDic.Add("color", "#FFFFFFFF");
                    // This counts the comma-separated entries. Entry 0 is the subject, so the loop
                    // starts at 1. For example, "Portrait, name=Hero, color=#FF0000FF" has 3
                    // entries and reads parameters 1 and 2. Keys are lowercased and values keep
                    // their case. When a key repeats, the later value wins.
                    int valDicL = GetParameters().Split(',').Length;
                    for (int i = 1; i < valDicL; i++)
                    {
                        String[] val = GetParameter(i).Split('=');
                        var key = val[0].ToLower();
                        if (valDic.ContainsKey(key))
                        {
                            valDic[key] = val[1];
                        }
                    }

                    string setName = valDic["name"];

                    // The name is lowercased before the lookup. A match in the sprite dictionary
                    // is checked before the literal "null", so a sprite stored under "null" would
                    // be used instead of clearing.
                    if (GlobalValues.GameObjs.SprResLoadDic.ContainsKey(setName.ToLower()))
                    {
                        changeImg.sprite = GlobalValues.GameObjs.SprResLoadDic[setName.ToLower()];
                    }
                    else if (setName.ToLower() == "null")
                    {
                        changeImg.sprite = null;
                    }
                    else
                    {
                        // The message reads the current conversation state from DialogueManager,
                        // so it relies on a conversation being active while the command runs. The
                        // sprite is left unchanged on this path.
                        string erStr = "Dialogue System的Conversation Title為" +
                            "[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]"
                            + "裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName
                            + "函式未找到第2個參數所指定的外讀物件:" + setName;

                        GlobalFuncs.SystemMsgAddWords(erStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(erStr);
                    }

                    // Only "btn" changes the image. It raises alphaHitTestMinimumThreshold, so
                    // raycasts pass through fully transparent pixels. Unity requires the sprite's
                    // texture to be readable for this. Any other type keeps the current threshold.
                    if (valDic["type"].ToLower() == "btn")
                    {
                        changeImg.alphaHitTestMinimumThreshold = 0.001f;
                    }

                    Color setColor;
                    // TryParseHtmlString accepts forms such as "#RGB", "#RRGGBB", "#RRGGBBAA" and
                    // named colors like "red". When parsing fails, the image keeps its current
                    // color and an error is reported.
                    if (ColorUtility.TryParseHtmlString(valDic["color"], out setColor))
                    {
                        changeImg.color = setColor;
                    }
                    else
                    {
                        string erStr = "\nDialogue System的Conversation Title為" +
                            "[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]"
                            + "裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName
                            + "Color的Html語法不對,請參考:https://docs.unity3d.com/ScriptReference/ColorUtility.TryParseHtmlString.html";

                        GlobalFuncs.SystemMsgAddWords(erStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(erStr);
                    }
                }
                else
                {
                    // This branch runs when the subject exists but has no Image on itself or on
                    // any searched child.
                    string erStr = "Dialogue System的Conversation Title為" +
                        "[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]"
                        + "裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName
                        + "此命令需要[" + GetParameter(0) + "]有任何有Image的子物件";

                    GlobalFuncs.SystemMsgAddWords(erStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(erStr);
                }


            }
            else
            {
                string erStr = "Dialogue System的Conversation Title為" +
                        "[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]"
                        + "裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName
                        + "函式未找到第1個參數所指定的物件:" + GetParameter(0);

                GlobalFuncs.SystemMsgAddWords(erStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(erStr);
            }
            // Because Stop is called from Awake, the command finishes in the same frame it starts.
            Stop();
        }

    }

}
