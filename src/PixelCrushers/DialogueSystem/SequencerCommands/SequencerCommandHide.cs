/*
 * Hides a Doozy UIView found under the subject with a hide animation built from parameters, then
 * destroys the view's parent and stops. A mode= parameter picks animations joined by '&' (Move,
 * Rotate, Scale, Fade), and the configured default mode is added when missing. Other key=value
 * parameters override defaults in a lowercase-keyed dictionary, where null means a value was not
 * given. Before hiding, the view's position and scale are folded into its MarkToGetGroupObj child.
 * The command ends from OnFinished, at once for an already hidden view, or from Update once
 * theUIView is null.
 */
namespace PixelCrushers.DialogueSystem.SequencerCommands {
    using System.Collections.Generic;
    using UnityEngine;
    using DG.Tweening;
    using System.Text.RegularExpressions;
    using Doozy.Engine.UI;
    using System.Linq;
    using System;

    /// <summary>
    /// Hides the UI View under the subject with Doozy hide animations (move, rotate, scale, fade), then destroys its parent.
    /// Parameters: subject, mode=, and key=value settings for each animation.
    /// </summary>
    public class SequencerCommandHide : SequencerCommand
    {
        /// <summary>
        /// Filled in Awake with the class name minus its "SequencerCommand" prefix, for use in
        /// error messages.
        /// </summary>
        protected string commandName = "";
        protected GameObject setObj;
        /// <summary>
        /// State shared with Update and OnDestroy. While it is null, Update stops the command.
        /// While it is non-null, OnDestroy hides the view instantly.
        /// </summary>
        private UIView theUIView = null;

        protected void Awake()
        {
            string[] nowCmdArray = Regex.Split(GetType().Name, "SequencerCommand", RegexOptions.IgnoreCase);
            commandName = nowCmdArray[nowCmdArray.Length - 1];
            if (GetSubject(0) != null)
            {

                setObj = GetSubject(0).gameObject;
                UIView findUIView = setObj.GetComponentInChildren<UIView>();
                // This is assigned before the null check, so a subject with no UIView leaves the
                // field null and Update stops the command on the next frame.
                theUIView = findUIView;
                if (findUIView != null)
                {
                    string tmpPara = GetParameter(2);
                    // A null default marks a value as not given. The branches below then either
                    // fill it in from the current transform or leave Doozy's own start value in
                    // place. Move defaults to the Left direction. Rotate ends at z 90, Scale ends
                    // at 0 and Fade ends at 0, each over 0.2 seconds with no delay.
                    Dictionary<string, string> valDic = new Dictionary<string, string>();
                    valDic.Add("movedelay", "0");
                    valDic.Add("moveduration", "0.2");
                    valDic.Add("moveto", "Left");
                    valDic.Add("movexfrom", null);
                    valDic.Add("moveyfrom", null);
                    valDic.Add("movezfrom", null);
                    valDic.Add("movexto", null);
                    valDic.Add("moveyto", null);
                    valDic.Add("movezto", null);
                    valDic.Add("rotatedelay", "0");
                    valDic.Add("rotateduration", "0.2");
                    valDic.Add("rotatexfrom", null);
                    valDic.Add("rotateyfrom", null);
                    valDic.Add("rotatezfrom", null);
                    valDic.Add("rotatexto", "0");
                    valDic.Add("rotateyto", "0");
                    valDic.Add("rotatezto", "90");
                    valDic.Add("scaledelay", "0");
                    valDic.Add("scaleduration", "0.2");
                    valDic.Add("scalexfrom", null);
                    valDic.Add("scaleyfrom", null);
                    valDic.Add("scalezfrom", null);
                    valDic.Add("scalexto", "0");
                    valDic.Add("scaleyto", "0");
                    valDic.Add("scalezto", "0");
                    valDic.Add("fadedelay", "0");
                    valDic.Add("fadeduration", "0.2");
                    valDic.Add("fadefrom", null);
                    valDic.Add("fadeto", "0");

                    //將輸入的param整理成陣列
                    string[] HideMode = { GlobalValues.NilDialogueSequenceSetting.DoozySequenceHideModeDefault };
                    //找到有輸入mode=且不為空白的參數

                    string parameterList = System.Array.Find(GetParameters().Split(','), x => x.ToLower().Contains("mode="));
                    // Array.Find takes the first comma-separated entry whose lowercase text
                    // contains "mode=". The length check skips an empty "mode=". Without a usable
                    // entry, HideMode holds only the configured default mode.
                    if (parameterList != null && parameterList.Length > "mode=".Length) {
                        //取mode=後面的值以進行後續判斷
                        parameterList = parameterList.Split('=')[1];

                        // For example, "mode=Fade&Scale" becomes the array ["Fade", "Scale"]. Only
                        // the text between the first and second '=' is kept.
                        HideMode = parameterList.Split('&');

                        //如果沒輸入預設模式則自動添加
                        if (!HideMode.Contains(GlobalValues.NilDialogueSequenceSetting.DoozySequenceHideModeDefault)) {
                            // The default mode is put first. For example, "Fade&Scale" becomes
                            // [default, "Fade", "Scale"]. This Contains check compares case
                            // exactly.
                            HideMode = (GlobalValues.NilDialogueSequenceSetting.DoozySequenceHideModeDefault + '&' + parameterList).Split('&');
                        }

                    }

                    // This loop also reads mode=. Its key is not in the dictionary, so the value
                    // is ignored here. A parameter with no '=' is skipped.
                    int valDicL = GetParameters().Split(',').Length;
                    for (int i = 1; i < valDicL; i++)
                    {
                        String[] val = GetParameter(i).Split(new[] { "=" }, StringSplitOptions.None); ;
                        // Keys are lowercased and values keep their case, so "MoveDuration=0.5"
                        // sets moveduration. When a key repeats, the last value wins.
                        var key = val[0].ToLower();
                        var value = val.Length > 1 ? val[1] : null;
                        if (val.Length > 1 && valDic.ContainsKey(key))
                        {
                            valDic[key] = value;
                        }
                    }

                    try
                    {
                        // Modes run in array order. Names are compared without regard to case, and
                        // unknown names are skipped silently. Each matched animation is switched
                        // on. Animations that are not listed keep whatever Enabled state the view
                        // already had.
                        int HideModeLength = HideMode.Length;
                        for (int i = 0; i < HideModeLength; i++)
                        {
                            if (HideMode[i].ToLower() == "Move".ToLower())
                            {

                                // Every float.Parse uses the invariant culture. A bad value throws
                                // a FormatException, which is caught below. Modes configured
                                // before the bad one have already been changed on the view at that
                                // point.
                                findUIView.HideBehavior.Animation.Move.StartDelay = float.Parse(valDic["movedelay"], System.Globalization.CultureInfo.InvariantCulture);
                                findUIView.HideBehavior.Animation.Move.Duration = float.Parse(valDic["moveduration"], System.Globalization.CultureInfo.InvariantCulture);

                                // When no from/to value is given, the custom values are
                                // turned off and only moveto is used as a Doozy direction.
                                if (valDic["movexto"] != null || valDic["moveyto"] != null || valDic["movezto"] != null
                                || valDic["movexfrom"] != null || valDic["moveyfrom"] != null || valDic["movezfrom"] != null)
                                {
                                    RectTransform viewRectTransform = findUIView.RectTransform;
                                    // The view needs a MarkToGetGroupObj child here. Without one
                                    // this throws and ends in the catch. Missing start values are
                                    // the sum of the view's and the group's anchored positions.
                                    // For example, view (100,0,0) plus group (-20,50,0) gives a
                                    // start of (80,50,0). Missing end values become 0.
                                    RectTransform viewGroupRectTransform = findUIView.GetComponentInChildren<MarkToGetGroupObj>().GetComponent<RectTransform>();

                                    if (valDic["movexfrom"] == null)
                                    {
                                        valDic["movexfrom"] = (viewRectTransform.anchoredPosition3D.x + viewGroupRectTransform.anchoredPosition3D.x).ToString(System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    if (valDic["moveyfrom"] == null)
                                    {
                                        valDic["moveyfrom"] = (viewRectTransform.anchoredPosition3D.y + viewGroupRectTransform.anchoredPosition3D.y).ToString(System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    if (valDic["movezfrom"] == null)
                                    {
                                        valDic["movezfrom"] = (viewRectTransform.anchoredPosition3D.z + viewGroupRectTransform.anchoredPosition3D.z).ToString(System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    if (valDic["movexto"] == null)
                                    {
                                        valDic["movexto"] = "0";
                                    }
                                    if (valDic["moveyto"] == null)
                                    {
                                        valDic["moveyto"] = "0";
                                    }
                                    if (valDic["movezto"] == null)
                                    {
                                        valDic["movezto"] = "0";
                                    }

                                    findUIView.HideBehavior.Animation.Move.UseCustomFromAndTo = true;
                                    findUIView.HideBehavior.Animation.Move.From = new Vector3(float.Parse(valDic["movexfrom"], System.Globalization.CultureInfo.InvariantCulture), float.Parse(valDic["moveyfrom"], System.Globalization.CultureInfo.InvariantCulture), float.Parse(valDic["movezfrom"], System.Globalization.CultureInfo.InvariantCulture));
                                    findUIView.HideBehavior.Animation.Move.To = new Vector3(float.Parse(valDic["movexto"], System.Globalization.CultureInfo.InvariantCulture), float.Parse(valDic["moveyto"], System.Globalization.CultureInfo.InvariantCulture), float.Parse(valDic["movezto"], System.Globalization.CultureInfo.InvariantCulture));
                                }
                                else
                                {
                                    findUIView.HideBehavior.Animation.Move.UseCustomFromAndTo = false;
                                    // moveto goes through GlobalFuncs.FirstCharToUpper and is
                                    // parsed by name as a Doozy Direction. For example, "left"
                                    // becomes Left. Enum.Parse throws for a name that is not in
                                    // the enum, and that error is caught below.
                                    findUIView.HideBehavior.Animation.Move.Direction = (Doozy.Engine.UI.Animation.Direction)Enum.Parse(typeof(Doozy.Engine.UI.Animation.Direction), GlobalFuncs.FirstCharToUpper(valDic["moveto"]));
                                }
                                findUIView.HideBehavior.Animation.Move.Enabled = true;
                            }
                            else if (HideMode[i].ToLower() == "Rotate".ToLower())
                            {

                                findUIView.HideBehavior.Animation.Rotate.StartDelay = float.Parse(valDic["rotatedelay"], System.Globalization.CultureInfo.InvariantCulture);
                                findUIView.HideBehavior.Animation.Rotate.Duration = float.Parse(valDic["rotateduration"], System.Globalization.CultureInfo.InvariantCulture);

                                // The end angle is always set, either from the parameters or from
                                // the defaults (0, 0, 90). Only the start angle decides whether
                                // custom from/to values are used.
                                findUIView.HideBehavior.Animation.Rotate.To = new Vector3(float.Parse(valDic["rotatexto"], System.Globalization.CultureInfo.InvariantCulture), float.Parse(valDic["rotateyto"], System.Globalization.CultureInfo.InvariantCulture), float.Parse(valDic["rotatezto"], System.Globalization.CultureInfo.InvariantCulture));

                                // When a start angle is given, the custom from and to values are
                                // used and any missing angle starts at 0; with none given, Doozy
                                // uses its own start.
                                if (valDic["rotatexfrom"] != null || valDic["rotateyfrom"] != null || valDic["rotatezfrom"] != null)
                                {
                                    if (valDic["rotatexfrom"] == null)
                                    {
                                        valDic["rotatexfrom"] = "0";
                                    }
                                    if (valDic["rotateyfrom"] == null)
                                    {
                                        valDic["rotateyfrom"] = "0";
                                    }
                                    if (valDic["rotatezfrom"] == null)
                                    {
                                        valDic["rotatezfrom"] = "0";
                                    }

                                    findUIView.HideBehavior.Animation.Rotate.UseCustomFromAndTo = true;
                                    findUIView.HideBehavior.Animation.Rotate.From = new Vector3(float.Parse(valDic["rotatexfrom"], System.Globalization.CultureInfo.InvariantCulture), float.Parse(valDic["rotateyfrom"], System.Globalization.CultureInfo.InvariantCulture), float.Parse(valDic["rotatezfrom"], System.Globalization.CultureInfo.InvariantCulture));
                                }
                                else
                                {
                                    findUIView.HideBehavior.Animation.Rotate.UseCustomFromAndTo = false;
                                }
                                findUIView.HideBehavior.Animation.Rotate.Enabled = true;
                            }
                            else if (HideMode[i].ToLower() == "Scale".ToLower())
                            {

                                findUIView.HideBehavior.Animation.Scale.StartDelay = float.Parse(valDic["scaledelay"], System.Globalization.CultureInfo.InvariantCulture);
                                findUIView.HideBehavior.Animation.Scale.Duration = float.Parse(valDic["scaleduration"], System.Globalization.CultureInfo.InvariantCulture);

                                // The end scale is always set and defaults to (0, 0, 0).
                                findUIView.HideBehavior.Animation.Scale.To = new Vector3(float.Parse(valDic["scalexto"], System.Globalization.CultureInfo.InvariantCulture), float.Parse(valDic["scaleyto"], System.Globalization.CultureInfo.InvariantCulture), float.Parse(valDic["scalezto"], System.Globalization.CultureInfo.InvariantCulture));


                                // As with rotation, a start value given turns the custom values
                                // on, and the gaps are filled from the current localScale, which is
                                // read before it is set to zero below.
                                if (valDic["scalexfrom"] != null || valDic["scaleyfrom"] != null || valDic["scalezfrom"] != null)
                                {
                                    // For example, with localScale (1,1,1) and only "scalexfrom=2"
                                    // given, the start becomes (2, 1, 1).
                                    Vector3 tmpScale = findUIView.gameObject.GetComponent<RectTransform>().localScale;

                                    if (valDic["scalexfrom"] == null)
                                    {
                                        valDic["scalexfrom"] = tmpScale.x.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    if (valDic["scaleyfrom"] == null)
                                    {
                                        valDic["scaleyfrom"] = tmpScale.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    if (valDic["scalezfrom"] == null)
                                    {
                                        valDic["scalezfrom"] = tmpScale.z.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                    }

                                    findUIView.HideBehavior.Animation.Scale.UseCustomFromAndTo = true;
                                    findUIView.HideBehavior.Animation.Scale.From = new Vector3(float.Parse(valDic["scalexfrom"], System.Globalization.CultureInfo.InvariantCulture), float.Parse(valDic["scaleyfrom"], System.Globalization.CultureInfo.InvariantCulture), float.Parse(valDic["scalezfrom"], System.Globalization.CultureInfo.InvariantCulture));
                                }
                                else
                                {
                                    findUIView.HideBehavior.Animation.Scale.UseCustomFromAndTo = false;
                                }
                                findUIView.HideBehavior.Animation.Scale.Enabled = true;
                            }
                            else if (HideMode[i].ToLower() == "Fade".ToLower())
                            {

                                findUIView.HideBehavior.Animation.Fade.StartDelay = float.Parse(valDic["fadedelay"], System.Globalization.CultureInfo.InvariantCulture);
                                findUIView.HideBehavior.Animation.Fade.Duration = float.Parse(valDic["fadeduration"], System.Globalization.CultureInfo.InvariantCulture);
                                // fadeto is always applied and defaults to 0. fadefrom is
                                // optional. Without it, Doozy starts from its own value.
                                findUIView.HideBehavior.Animation.Fade.To = float.Parse(valDic["fadeto"], System.Globalization.CultureInfo.InvariantCulture);

                                if (valDic["fadefrom"] != null)
                                {
                                    findUIView.HideBehavior.Animation.Fade.UseCustomFromAndTo = true;
                                    findUIView.HideBehavior.Animation.Fade.From = float.Parse(valDic["fadefrom"], System.Globalization.CultureInfo.InvariantCulture);
                                }
                                else
                                {
                                    findUIView.HideBehavior.Animation.Fade.UseCustomFromAndTo = false;
                                }
                                findUIView.HideBehavior.Animation.Fade.Enabled = true;
                            }
                        }

                        // OnFinished destroys the view's parent, which takes the view with it, and
                        // then ends the command. Unity completes the Destroy at the end of the
                        // frame. After that, the null checks on theUIView in Update and OnDestroy
                        // see the view as gone.
                        findUIView.HideBehavior.OnFinished.Action = (obj) =>
                        {
                            Destroy(findUIView.transform.parent.gameObject);

                            this.Stop();
                        };
                        findUIView.UseCustomStartAnchoredPosition = false;


                        // This lookup needs a MarkToGetGroupObj under the view. Without one, the
                        // next line throws and the error is reported through the catch.
                        var subtitleGroup = findUIView.transform.GetComponentInChildren<MarkToGetGroupObj>();

                        //取位置與尺寸
                        RectTransform centerRectTransform = findUIView.transform.GetComponent<RectTransform>();
                        RectTransform groupRectTransform = subtitleGroup.transform.GetComponent<RectTransform>();

                        // Positions and scales are read before any of them is changed, because the
                        // folding below writes to both transforms.
                        Vector3 cenPos = (centerRectTransform.anchoredPosition3D);
                        Vector3 groupPos = (groupRectTransform.anchoredPosition3D);

                        // The view's new position is the view position times its own scale plus
                        // the group position times both scales, and the group is reset to the
                        // origin. For example, with the view at x 100 and scale 2 and the group at
                        // x 10 and scale 1, the view moves to 100*2 + 10*1*2 = 220.
                        Vector3 cenScale = centerRectTransform.localScale;
                        Vector3 groupScale = groupRectTransform.localScale;


                        //計算中心點與組別物件差距
                        centerRectTransform.anchoredPosition3D = new Vector3(cenPos.x * cenScale.x + groupPos.x * groupScale.x * cenScale.x,
                               cenPos.y * cenScale.y + groupPos.y * groupScale.y * cenScale.y,
                               cenPos.z * cenScale.z + groupPos.z * groupScale.z * cenScale.z);

                        //組別物件回歸原點
                        subtitleGroup.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);


                        //調整大小

                        groupRectTransform.localScale = new Vector3(cenScale.x * groupScale.x,
                            cenScale.y * groupScale.y,
                            cenScale.z * groupScale.z);


                        // The group now carries the combined scale (view scale times group scale),
                        // and the view's own scale is set to zero. Nothing in this command
                        // restores the view's scale afterwards.
                        centerRectTransform.localScale = new Vector3(0, 0, 0);

                        // A view that is still showing hides at once when its show ends. A view
                        // that is already hiding gets no new Hide call, so the command ends only
                        // when the existing hide calls OnFinished, or when the view is gone and
                        // Update stops it. A view that is already hidden is destroyed at once.
                        if (theUIView.IsShowing || theUIView.IsHiding || theUIView.IsHidden)
                        {
                            if (theUIView.IsHidden)
                            {
                                Destroy(findUIView.transform.parent.gameObject);
                                this.Stop();
                            }
                            if (theUIView.IsShowing)
                            {
                                findUIView.AutoHideAfterShow = true;
                                findUIView.AutoHideAfterShowDelay = 0;
                            }

                        }
                        else
                        {
                            // The view is neither showing, hiding nor hidden, so a hide is started
                            // here. It finishes through the OnFinished action set above.
                            findUIView.Hide();
                        }

                    }
                    catch (Exception e)
                    {
                        // Any exception from parsing, enum lookup or a missing component ends
                        // here. The view may already have been partly reconfigured by then.
                        string erStr = e.ToString() +
                       "\nDialogue System的Conversation Title為" +
                       "[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]"
                       + "裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName
                       + "函式的某項參數=後有可能並非數字或正確的字串所造成的錯誤";

                        // Clearing the field makes Update stop the command on the next frame and
                        // keeps OnDestroy from hiding the view.
                        theUIView = null;

                        GlobalFuncs.SystemMsgAddWords(erStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(erStr);
                    }
                }
                else
                {
                    string erStr = "Dialogue System的Conversation Title為" +
                        "[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]"
                        + "裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName
                        + "此命令需要[" + GetParameter(0) + "]有任何有UI View的子物件";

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
        }
        /// <summary>
        /// Update ends the command when setup found no view, when setup failed, or when the view
        /// has been destroyed. Unity's null check treats a destroyed object as null.
        /// </summary>
        public void Update() {
            if (theUIView == null) {
                Stop();
            }
        }

        public void OnDestroy() {
            // If this component is destroyed while the view still exists, for example when the
            // sequence is cut short, the view is hidden instantly. If OnFinished already destroyed
            // the view, this check skips the call.
            if (theUIView != null) {
                theUIView.Hide(true);
            }
        }

    }

}
