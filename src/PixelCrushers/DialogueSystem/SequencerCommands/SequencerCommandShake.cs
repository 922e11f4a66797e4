/*
 * Shakes a dialogue subject's UI group during a conversation. Start resolves the subject from
 * parameter 0 and swaps in the robot object in one special case. It then narrows the target to the
 * MarkToGetGroupObj child of the subject's UIView, after moving the UIView's anchored offset onto
 * that child. The remaining key=value parameters override the defaults held in varDict, are
 * parsed, and drive a DOTween DOShakePosition tween whose completion calls Stop. Failures along
 * the way go both to the in-game system message list and to the Unity console.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using DG.Tweening;
using Doozy.Engine.UI;
using TMPro;
using System.Collections.Generic;
using System.Globalization;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    /// <summary>
    /// 過場時劇烈搖晃
    /// </summary>    
	[AddComponentMenu("")] // Use this attribute to omit from menu, but keep script on same GameObject.
    public class SequencerCommandShake : SequencerCommand
    {
        private const float SmoothMoveCutoff = .05f;
        private Transform target;
        private Transform subject;
        private Rigidbody subjectRigidbody;
        private float startTime;
        private float endTime;
        private Vector3 originalPosition;
        private Quaternion originalRotation;
        private string commandName;

        /// <summary>
        /// Defaults keyed by lowercase parameter name; values stay strings until the parse step in
        /// Start.
        /// </summary>
        private Dictionary<string, string> varDict = new Dictionary<string, string>();

        float duration;
        float strength;
        int vibrato;
        float randomness;
        bool fadeout;
        Vector3 targetPos;
        Quaternion targetRot;

        public void Start()
        {
            // The class name splits into "" and "Shake", so commandName is the last piece; it is
            // used only in error messages.
            var array = Regex.Split(this.GetType().Name, "SequencerCommand", RegexOptions.IgnoreCase);
            commandName = array[array.Length - 1];
            
            try
            {
                subject = GetSubject(0);
            }
            catch (System.Exception e)
            {
                // Execution continues after logging with subject left null, so the not-found
                // branch further down reports it again.
                GlobalFuncs.ErrorLog("Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + commandName + "函式的Tag錯誤[" + GetParameter(0 , null) + "]\n" + e.ToString());
            }
            //請注意這裡的Robot只是在你忘記在DS的編輯器裡我寫Robot而選用地名代替了的情況下
            if (GlobalValues.GameValues.IsInSynenixTalk && GetParameter(0,null).ToLower() == "tag=Robot".ToLower())
            {
                // Both sides are lowercased, so "Tag=robot" also matches, and this overrides any
                // subject that GetSubject returned.
                subject = GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.Robot].transform;
            }

            if (subject != null)
            {
                UIView uiv = subject.GetComponentInChildren<UIView>();
                if (uiv != null)
                {
                    MarkToGetGroupObj mtggo = uiv.transform.GetComponentInChildren<MarkToGetGroupObj>();
                    if (mtggo != null)
                    {
                        RectTransform rtMTGGO = mtggo.transform.GetComponent<RectTransform>();
                        //把MarkToGetGroupObj與UIView的anchoredPosition3D相加,並把MarkToGetGroupObj與UIView的anchoredPosition3D都改成(0,0,0)
                        rtMTGGO.anchoredPosition3D = new Vector3(
                            rtMTGGO.anchoredPosition3D.x + uiv.transform.GetComponent<RectTransform>().anchoredPosition3D.x,
                            rtMTGGO.anchoredPosition3D.y + uiv.transform.GetComponent<RectTransform>().anchoredPosition3D.y,
                            rtMTGGO.anchoredPosition3D.z + uiv.transform.GetComponent<RectTransform>().anchoredPosition3D.z);
                        // Example: a UIView at (100,50,0) and a marker at (10,0,0) end as (0,0,0)
                        // and (110,50,0), so the combined offset now sits on the marker, which is
                        // shaken from here on. If either lookup fails, subject stays the root
                        // object.
                        uiv.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
                        //讓物件改為用有抓MarkToGetGroupObj的物件來執行縮放等
                        subject = subject.GetComponentInChildren<MarkToGetGroupObj>().transform;
                    }
                    else
                    {
                        string str = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + commandName + "函式,想要shake的子物件裡沒有MarkToGetGroupObj,你輸入的參數為:" + GetParameter(0, null);
                        GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(str);
                    }
                }
                else
                {
                    string str = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + commandName + "函式,想要shake的子物件裡沒有UIView,你輸入的參數為:" + GetParameter(0, null);
                    GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(str);
                }
            }
            else
            {
                string str = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + commandName + "函式,想要shake的物件不存在,你輸入的參數為:" + GetParameter(0, null);
                GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(str);
            }

            varDict.Add("duration", "0.3");
            varDict.Add("strength", "15");
            varDict.Add("vibrato", "50");
            varDict.Add("randomness", "50");
            varDict.Add("fadeout", "1");
            // Parameter 0 is the subject, so options start at index 1; "tag=A, duration=1,
            // strength=30" splits into 3 parts and reads indexes 1 and 2.
            int parameterCount = GetParameters().Split(',').Length;
            for (int i = 1; i < parameterCount; i++)
            {
                string[] value = GetParameter(i, null).Split('=');
                string key = value[0].ToLower();
                // Unknown keys are ignored, and a repeated key keeps its last value.
                if (varDict.ContainsKey(key))
                {
                    varDict[key] = value[1];
                }
            }
            try
            {
                // Floats use the invariant culture, so "0.3" is read with a dot whatever the
                // system locale.
                duration = float.Parse(varDict["duration"], CultureInfo.InvariantCulture);
                strength = float.Parse(varDict["strength"], CultureInfo.InvariantCulture);
                vibrato = int.Parse(varDict["vibrato"]);
                randomness = float.Parse(varDict["randomness"], CultureInfo.InvariantCulture);
                // Any integer other than 0 turns fade-out on; a non-integer such as "true" throws
                // into the catch below.
                if (int.Parse(varDict["fadeout"]) == 0)
                {
                    fadeout = false;
                }
                else
                {
                    fadeout = true;
                }
                // The same strength is used on x and y while z stays 0, so the shake never moves
                // in depth. A null subject throws here and is handled by the catch.
                Tweener tweener = subject.GetComponent<RectTransform>().DOShakePosition(duration, new Vector3(strength, strength, 0), vibrato, randomness, fadeout);
                if (duration > 5)
                {
                    // For shakes longer than 5 seconds the command is stopped at once, so the
                    // sequence does not wait for the whole tween; shorter ones finish through
                    // OnComplete.
                    Stop();
                }
                tweener.OnComplete(OnComplete);
            }
            catch (System.Exception e)
            {
                // Reached on a parse failure or a null target; Stop ends the command so the
                // sequence is not left waiting.
                string str = e.ToString() + "\nDialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + commandName + "函式的某項參數=後有可能並非數字或正確的字串所造成的錯誤";
                GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(str);
                Stop();
            }
        }
        /// <summary>
        /// Tween completion callback that ends the command when the shake finishes.
        /// </summary>
        private void OnComplete()
        {
            Stop();
        }
    }
}
