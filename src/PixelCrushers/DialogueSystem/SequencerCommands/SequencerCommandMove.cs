/*
 * Tweens a UI group to a position as a dialogue sequencer command. Start resolves the subject and
 * moves its UIView's anchored offset onto the MarkToGetGroupObj child. It then tweens that child
 * instead of the subject, either to movexto/moveyto/movezto or to the group under a tag= object.
 * DOTween's DOLocalMove runs over moveduration seconds, and its OnComplete stops the command; when
 * no tween is created, Start stops the command itself. OnDestroy completes an unfinished tween and
 * snaps the group to the stored x, y, z.
 */
using UnityEngine;
using System.Globalization;
using PixelCrushers.DialogueSystem;
using DG.Tweening;
using DG.Tweening.Core;
using System;
using System.Collections.Generic;
using Doozy.Engine.UI;
using System.Text.RegularExpressions;
using Doozy.Engine.UI.Animation;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    /// <summary>
    /// Moves an object to a position.
    /// 
    /// Parameters: subject, [movexto=x], [moveyto=y], [movezto=z], [moveduration=seconds], [tag=target]
    /// </summary>
    [AddComponentMenu("")]
    public class SequencerCommandMove : SequencerCommand
    {

        private const float SmoothMoveCutoff = .05f;

        private Transform target;
        private Transform subject;

        private Rigidbody subjectRigidbody;

        private float duration, startTime, endTime;

        private Vector3 originalPosition;
        private Quaternion originalRotation;

        private string commandName;//紀錄命令名稱

        /// <summary>
        /// Maps lower-case parameter keys to string values. It is filled with defaults only when
        /// the subject has a MarkToGetGroupObj child.
        /// </summary>
        private Dictionary<string, string> varDict = new Dictionary<string, string>();//放是東西
        /// <summary>
        /// Holds the destination. Start and OnDestroy both use it, so OnDestroy can still place the
        /// group if the tween is cut short.
        /// </summary>
        private float x, y, z;//for DOTween
        private Vector3 targetPos;
        private Quaternion targetRot;

        private Tweener tweener;//當動畫未完成卻結束時,是無法正常顯示的,需要使用此功能把動畫縮短結束,才能正常顯示,搭配OnDestroy()
        public void Start()
        {
            string[] tokens = Regex.Split(this.GetType().Name, "SequencerCommand", RegexOptions.IgnoreCase);
            commandName = tokens[tokens.Length - 1];
            // An exception while resolving the first parameter is logged here and leaves subject
            // null, which skips all of the setup below.
            try
            {
                subject = GetSubject(0);
            }
            catch (Exception e)
            {
                GlobalFuncs.ErrorLog("Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title
                    + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式的Tag錯誤[" + GetParameter(0) +"]\n"+ e.ToString());
            }
            if (subject != null)
            {
                //讓整個UIV去順移
                UIView UIV = subject.GetComponentInChildren<UIView>();
                if (UIV!=null)
                {

                        // Same re-homing as the Loop command: the view's anchored offset is added
                        // to the group child, and the view is reset to zero.
                        MarkToGetGroupObj markToGetGoupObj = UIV.transform.GetComponentInChildren<MarkToGetGroupObj>();
                        if (markToGetGoupObj != null)
                        {
                            RectTransform markRT = markToGetGoupObj.transform.GetComponent<RectTransform>();
                            markRT.anchoredPosition3D += new Vector3(UIV.transform.GetComponent<RectTransform>().anchoredPosition3D.x,
                                UIV.transform.GetComponent<RectTransform>().anchoredPosition3D.y,
                                UIV.transform.GetComponent<RectTransform>().anchoredPosition3D.z);
                            UIV.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
                        }
                }
                MarkToGetGroupObj markToGetGoup = subject.GetComponentInChildren<MarkToGetGroupObj>();
                //但後面讓tag去抓就會檢查不到,所以只要把subject做個假象轉移即可
                if (markToGetGoup != null)
                {
                    // From here on, subject means the group child, so the tween and OnDestroy both
                    // act on it.
                    subject = markToGetGoup.transform;
                    varDict.Add("movexto", "0");
                    varDict.Add("moveyto", "0");
                    varDict.Add("movezto", "0");
                    varDict.Add("moveduration", "0.2");
                    // tag is present only so its key matches; its value is never parsed.
                    varDict.Add("tag", null);
                    // Index 0 is the subject. Keys are lower-cased, unknown keys are ignored, and
                    // later duplicates overwrite earlier ones. Example:
                    // moveyto=30,moveduration=0.5 moves to (0, 30, 0) over half a second.
                    for (int i = 1, ii = this.GetParameters().Split(',').Length; i < ii; i++)
                    {
                        string[] value = this.GetParameter(i).Split('=');
                        string key = value[0].ToLower();
                        if (varDict.ContainsKey(key))
                        {
                            varDict[key] = value[1];
                        }
                        if (key == "tag")
                        {
                            // The whole i-th parameter is passed to GetSubject. If what it returns
                            // has no MarkToGetGroupObj child, an error is reported, target stays
                            // null, and the coordinate parameters are used instead.
                            Transform tagSubject = GetSubject(i);
                            MarkToGetGroupObj markToGetGoupTarget = tagSubject != null ? tagSubject.GetComponentInChildren<MarkToGetGroupObj>() : null;
                            if (markToGetGoupTarget != null)
                            {
                                target = markToGetGoupTarget.transform;
                            }
                            else
                            {
                                string str1 = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title
                                                + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式所抓的物件:[" + GetParameter(i) +"]的孩子沒有MarkToGetGroupObj元件";
                                GlobalFuncs.SystemMsgAddWords(str1, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                                Debug.LogError(str1);
                            }
                        }
                           
                    }
                    //guard against variable errors
                    try
                    {
                        duration = float.Parse(varDict["moveduration"], CultureInfo.InvariantCulture);
                        x = float.Parse(varDict["movexto"], CultureInfo.InvariantCulture);
                        y = float.Parse(varDict["moveyto"], CultureInfo.InvariantCulture);
                        z = float.Parse(varDict["movezto"], CultureInfo.InvariantCulture);
                        // A found target overrides movexto, moveyto and movezto with the target
                        // group's anchoredPosition3D.
                        if (target != null)
                        {
                            x = target.GetComponent<RectTransform>().anchoredPosition3D.x;
                            y = target.GetComponent<RectTransform>().anchoredPosition3D.y;
                            z = target.GetComponent<RectTransform>().anchoredPosition3D.z;
                        }
                        //tween
                        subject.GetComponent<RectTransform>().DOKill(true);
                        // DOKill(true) on the previous line completes any tween already on this
                        // RectTransform, so a new move never competes with an old one. Snapping is
                        // off, and the tween drives localPosition.
                        tweener = subject.GetComponent<RectTransform>().DOLocalMove(new Vector3(x, y, z), duration, false);
                        tweener.OnComplete(OnComplete);
                    }
                    catch (Exception e)
                    {
                        string str = e.ToString() + "\nDialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title
                    + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式的某項參數=後有可能並非數字或正確的字串所造成的錯誤,prameters[" + GetParameters() +"]";
                        GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(str);
                    }



                }
            }


            if (DialogueDebug.logInfo)
            {
                Debug.Log(string.Format(CultureInfo.InvariantCulture, "{0}: Sequencer: MoveTo({1}, {2}, {3})", new System.Object[] { DialogueDebug.Prefix, target, subject, duration }));
            }
            if (subject == null && DialogueDebug.logWarnings)
            {
                Debug.LogWarning(string.Format("{0}: Sequencer: MoveTo() subject '{1}' wasn't found.", new System.Object[] { DialogueDebug.Prefix, GetParameter(0) }));
            }
            // tweener stays null when the subject was missing or had no group child, or when
            // parsing failed. The command then ends at once.
            if (tweener == null) Stop();
        }


        /// <summary>
        /// Stop is called on completion. If no tween was created, Start stops the command
        /// itself.
        /// </summary>
        private void OnComplete()
        {
            Stop();
        }
        //DOTween DKill
        public void OnDestroy()
        {
            // Kill(true) completes the tween first; setting localPosition afterwards leaves the
            // group at x, y, z even if the tween had not reached it.
            if (subject != null && tweener != null)
            {
                tweener.Kill(true);
                RectTransform rt = subject.GetComponent<RectTransform>();
                if (rt != null)
                    rt.localPosition = new Vector3(x, y, z);
                Stop();//結束這個命令
            }
        }

    }

}
