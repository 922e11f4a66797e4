/*
 * Sets a UI object's anchored 3D position from posx, posy and posz parameters once in Awake, then
 * stops. When the subject or one of its children carries a MarkToGetGroupObj component, that
 * object is moved instead of the subject. Missing coordinates default to 0. Values are parsed with
 * the invariant culture, so the decimal separator is a dot in every locale. Parse and component
 * failures are caught and reported to the system message list and the console, and Stop is still
 * called.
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
    /// Sets the anchored position of the subject (or its group object). Parameters: subject, posx=, posy=, posz=.
    /// </summary>
    public class SequencerCommandChangePos : SequencerCommand
    {
        /// <summary>
        /// Filled in Awake with the class name minus its "SequencerCommand" prefix, for use in
        /// error messages.
        /// </summary>
        protected string commandName = "";
        /// <summary>
        /// The object whose RectTransform is moved: either the subject or the first
        /// MarkToGetGroupObj found under it.
        /// </summary>
        protected GameObject setObj;
        private UIView theUIView = null;

        /// <summary>
        /// The position is applied once in Awake, after which the command stops itself.
        /// </summary>
        protected void Awake()
        {

            string[] nowCmdArray = Regex.Split(GetType().Name, "SequencerCommand", RegexOptions.IgnoreCase);
            commandName = nowCmdArray[nowCmdArray.Length - 1];

            if (GetSubject(0) != null)
            {

                // GetComponentInChildren also checks the subject itself, so a marker on the
                // subject keeps setObj on the subject.
                if (GetSubject(0).GetComponentInChildren<MarkToGetGroupObj>() == null)
                {
                    setObj = GetSubject(0).gameObject;
                }
                else
                {
                    setObj = GetSubject(0).GetComponentInChildren<MarkToGetGroupObj>().gameObject;
                }

                string erPara = GetParameter(2);

                // Defaults place any axis that is not given at 0. For example, "posx=120" alone
                // gives (120, 0, 0), not the object's current y and z.
                Dictionary<string, string> valDic = new Dictionary<string, string>();
                valDic.Add("posx", "0");
                valDic.Add("posy", "0");
                valDic.Add("posz", "0");
                // Parameter 0 is the subject, so reading starts at 1. Keys are lowercased. Keys
                // other than posx, posy and posz are ignored, and a repeated key keeps its last
                // value.
                int valDicL = GetParameters().Split(',').Length;
                for (int i = 1; i < valDicL; i++)
                {
                    // Only the text between the first and second '=' is used. For example,
                    // "posx=10=2" gives "10".
                    String[] val = GetParameter(i).Split(new[] { "=" }, StringSplitOptions.None); ;
                    var key = val[0].ToLower();
                    var value = val[1];
                    if (valDic.ContainsKey(key))
                    {
                        valDic[key] = value;
                    }
                }

                // All three values are parsed before anything is assigned. A value such as
                // "posx=abc" therefore throws a FormatException and leaves the position untouched.
                // A missing RectTransform makes the assignment throw, which is caught here as
                // well.
                try
                {
                    float anchoredPositionX = float.Parse(valDic["posx"], System.Globalization.CultureInfo.InvariantCulture);
                    float anchoredPositionY = float.Parse(valDic["posy"], System.Globalization.CultureInfo.InvariantCulture);
                    float anchoredPositionZ = float.Parse(valDic["posz"], System.Globalization.CultureInfo.InvariantCulture);

                    // anchoredPosition3D is relative to the RectTransform's anchors, and z is the
                    // local z position.
                    setObj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(anchoredPositionX, anchoredPositionY, anchoredPositionZ);
                }
                catch (Exception e)
                {
                    string erStr = e.ToString() +
                    "\nDialogue System的Conversation Title為" +
                    "[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]"
                    + "裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName
                    + "函式的某項參數=後有可能並非數字或正確的字串所造成的錯誤";

                    GlobalFuncs.SystemMsgAddWords(erStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(erStr);
                }

            }
            else
            {
                // This branch runs when the first parameter resolves to no object. Only the
                // message is produced here.
                string erStr = "Dialogue System的Conversation Title為" +
                        "[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]"
                        + "裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName
                        + "函式未找到第1個參數所指定的物件:" + GetParameter(0);

                GlobalFuncs.SystemMsgAddWords(erStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(erStr);
            }
            // Stop runs on every path that reaches this point, so the command ends within Awake.
            Stop();
        }

    }

}
