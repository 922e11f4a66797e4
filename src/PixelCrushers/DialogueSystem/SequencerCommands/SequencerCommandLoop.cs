/*
 * Configures and starts a looping Doozy UIView animation from a dialogue sequencer command, all
 * inside Awake. The first parameter names the object whose child UIView is animated. A mode=
 * parameter picks which of the Move, Rotate, Scale and Fade loops to enable, joined by '&'. Other
 * key=value parameters override per-animation defaults held as strings in a dictionary. Each value
 * is parsed only when its animation kind is selected. Errors are reported with the current
 * conversation title and entry id through GlobalFuncs.SystemMsgAddWords and Debug.LogError.
 */
using UnityEngine;
using System.Collections.Generic;
using Doozy.Engine.UI;
using System.Linq;
using System.Text.RegularExpressions;
using Doozy.Engine.UI.Animation;
using System;
using System.Globalization;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{

    public class SequencerCommandLoop : SequencerCommand
    {
        /// <summary>
        /// Holds the class name minus its SequencerCommand prefix, for use in error messages. It is
        /// set first in Awake so every error branch can show it.
        /// </summary>
        protected string commandName = "";
        /// <summary>
        /// Holds the GameObject of the first parameter's subject, set only when that subject is
        /// found.
        /// </summary>
        protected GameObject setObj;
        /// <summary>
        /// Set only when Fade is among the selected modes; fadeAlpha then holds the parsed fadeto
        /// value.
        /// </summary>
        bool isFade;
        float fadeAlpha;
        
        /// <summary>
        /// Holds the UIView found under the subject, or null when there is none.
        /// </summary>
        UIView theUIView;
        protected void Awake()
        {
            // For the type SequencerCommandLoop, the case-insensitive split yields an empty string
            // and "Loop", so the last token is the command name.
            string[] tokens = Regex.Split(this.GetType().Name, "SequencerCommand", RegexOptions.IgnoreCase);
            commandName = tokens[tokens.Length - 1];
            // GetSubject(0) resolves the first sequencer parameter; when it finds nothing, the
            // outermost else branch reports the missing object.
            if (GetSubject(0) != null)
            {
                setObj = GetSubject(0).gameObject;
                // Searches the subject and its children; the first UIView found is the one
                // animated.
                UIView UIV = setObj.GetComponentInChildren<UIView>();
                theUIView = UIV;
                if (UIV!=null)
                {
                    string mode = GetParameter(1);
                    string loop = GetParameter(2);
                    // Keys are the lower-case names a sequencer parameter may use, for example
                    // moveyby=20. Each value stays a string until its animation kind is selected
                    // and parsed, and delays and durations are in seconds.
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                        dic.Add("movedelay", "0"); //前置間隔
                        dic.Add("moveduration", "0.1"); //單次動畫時間(秒)
                        dic.Add("movetime", "1");//動畫次數
                        //LoopType
                        //Restart：重新做動畫
                        //Incremental：增量循環意味着每個循環將從上一個循環結束的地方開始。例如，如果你的動畫從0到5，一旦'完成：0 -> 5'，它會'完成：5 -> 10'，然後'完成：10 -> 15'等等
                        //Yoyo：yoyo類型意味着動畫將在每次第二次循環時被反轉
                        dic.Add("movetype", "Yoyo");//動畫方法
                        dic.Add("movexby", "0"); //偏移量X
                        dic.Add("moveyby", "10");//偏移量Y
                        dic.Add("movezby", "0"); //偏移量Z
                        dic.Add("rotatedelay", "0"); //前置間隔
                        dic.Add("rotateduration", "0.2"); //單次動畫時間(秒)
                        dic.Add("rotatetime", "-1");//動畫次數
                        dic.Add("rotatetype", "Incremental");//動畫方法
                        dic.Add("rotatexby", "0"); //旋轉量X
                        dic.Add("rotateyby", "0");//旋轉量Y
                        dic.Add("rotatezby", "90");//旋轉量Z
                        dic.Add("scaledelay", "0"); //前置間隔
                        dic.Add("scaleduration", "0.2"); //單次動畫時間(秒)
                        dic.Add("scaletype", "Yoyo");//動畫方法
                        dic.Add("scaletime", "-1");//動畫次數
                        dic.Add("scalexfrom", "1"); //起始縮放X
                        dic.Add("scaleyfrom", "1");//起始縮放Y
                        dic.Add("scalezfrom", "1");//起始縮放Z
                        dic.Add("scalexto", "1.05"); //目標縮放X
                        dic.Add("scaleyto", "1.05");//目標縮放Y
                        dic.Add("scalezto", "1.05");//目標縮放Z
                        dic.Add("fadedelay", "0"); //前置間隔
                        dic.Add("fadeduration", "0.2"); //單次動畫時間(秒)
                        dic.Add("fadetype", "Yoyo");//動畫方法
                        dic.Add("fadetime", "-1");//動畫次數
                        dic.Add("fadefrom", "0"); //起始透明度
                        dic.Add("fadeto", "1");//目標透明度
                    // This single-entry list from the project's default setting is used when no
                    // mode= parameter is present.
                    string[] timerange = { GlobalValues.NilDialogueSequenceSetting.DoozySequenceLoopModeDefault };
                    // Scans every comma-separated parameter, the subject included, and keeps the
                    // first whose lower-cased text contains mode=.
                    string newWords = Array.Find(this.GetParameters().Split(','), x => x.ToLower().Contains("mode="));//取得mode參數
                    // A bare mode= with nothing after it keeps the default list. For
                    // mode=Move&Scale, the text after the first '=' is Move&Scale, and the list
                    // becomes [Move, Scale].
                    if (newWords != null)
                        if (newWords.Length > "mode=".Length)
                        {
                            newWords = newWords.Split('=')[1];//丟棄mode=部分
                            timerange = newWords.Split('&');//把設定拆分並變套圖陣列
                        }
					// Starting at 1 skips the subject. Each parameter is split at '=', and its
					// lower-cased key replaces a default only if the dictionary has that key, so
					// mode= and unknown keys are ignored. A later duplicate overwrites an earlier
					// one; for example, moveyby=20 turns "10" into "20".
					for (int i = 1, ii = this.GetParameters().Split(',').Length; i < ii; i++)
					{
						string[] value = this.GetParameter(i).Split('=');
						string key = value[0].ToLower();
                        if (dic.ContainsKey(key))
                        {
                            dic[key] = value[1];
                        }
						
					}
                    // A parse failure below (float.Parse, Int32.Parse or Enum.Parse) lands in the
                    // catch, which reports the node and skips StartLoopAnimation. So does a Move
                    // selection on a view with no MarkToGetGroupObj child.
                    try
                    {
                        int setABIndex = timerange.Length;
                        // Stopping the running loop and building a fresh UIAnimation first means
                        // only the kinds listed this time end up enabled. Settings from an earlier
                        // Loop command on the same view do not carry over.
                        UIV.StopLoopAnimation();
                        UIV.LoopBehavior.Animation = new UIAnimation(AnimationType.Loop);
                        for (int i = 0; i < setABIndex; i++)
                        {
                            // Kinds are compared case-insensitively; an entry matching none of the
                            // four is skipped without error.
                            if (timerange[i].ToLower() == "Move".ToLower())
                            {
                                UIV.LoopBehavior.Animation.Move.StartDelay = float.Parse(dic["movedelay"], CultureInfo.InvariantCulture);//下一段動畫前置時間
                                UIV.LoopBehavior.Animation.Move.Duration = float.Parse(dic["moveduration"],CultureInfo.InvariantCulture);//動畫一次的時間
                                UIV.LoopBehavior.Animation.Move.NumberOfLoops = Int32.Parse(dic["movetime"]);//動畫次數(注意此參數>-1)
                                // Enum.Parse is case-sensitive here, so the value after
                                // FirstCharToUpper must spell a DOTween LoopType name such as
                                // Restart, Incremental or Yoyo.
                                UIV.LoopBehavior.Animation.Move.LoopType = (DG.Tweening.LoopType)System.Enum.Parse(typeof(DG.Tweening.LoopType), dic["movetype"].FirstCharToUpper());//動畫方法,有Restart(重新再做相同動作)/Incremental(增量循環意味着每個循環將從上一個循環結束的地方開始)/Yoyo(來回做動畫)
                                // Adds the view's anchored position to its MarkToGetGroupObj child
                                // and then zeroes the view's own position. For example, a view at
                                // (100, 50, 0) with the mark at (0, 0, 0) ends at (0, 0, 0), with
                                // the mark at (100, 50, 0).
                                RectTransform markRT = UIV.transform.GetComponentInChildren<MarkToGetGroupObj>().transform.GetComponent<RectTransform>();
                                markRT.anchoredPosition3D += new Vector3(UIV.transform.GetComponent<RectTransform>().anchoredPosition3D.x,
                                    UIV.transform.GetComponent<RectTransform>().anchoredPosition3D.y,
                                    UIV.transform.GetComponent<RectTransform>().anchoredPosition3D.z);
                                UIV.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
                                float x = float.Parse(dic["movexby"], CultureInfo.InvariantCulture);
                                float y = float.Parse(dic["moveyby"], CultureInfo.InvariantCulture);
                                float z = float.Parse(dic["movezby"], CultureInfo.InvariantCulture);
                                // By is an offset rather than a destination. With the defaults,
                                // each loop moves 10 units along Y from where the view starts.
                                UIV.LoopBehavior.Animation.Move.By = new Vector3(x, y, z);//往XYZ移動的值(-10~10,指定距離不是指定位置,感覺Z若非0很少會正常)
                                UIV.LoopBehavior.Animation.Move.Enabled = true;//要動畫生效?
                            }
                            else if (timerange[i].ToLower() == "Rotate".ToLower())
                            {

                                UIV.LoopBehavior.Animation.Rotate.StartDelay = float.Parse(dic["rotatedelay"], CultureInfo.InvariantCulture);//下一段動畫前置時間
                                UIV.LoopBehavior.Animation.Rotate.Duration = float.Parse(dic["rotateduration"], CultureInfo.InvariantCulture);//動畫一次的時間
                                UIV.LoopBehavior.Animation.Rotate.NumberOfLoops = Int32.Parse(dic["rotatetime"]);//動畫次數(注意此參數>-1)
                                UIV.LoopBehavior.Animation.Rotate.LoopType = (DG.Tweening.LoopType)System.Enum.Parse(typeof(DG.Tweening.LoopType), dic["rotatetype"].FirstCharToUpper());//動畫方法,有Restart(重新再做相同動作)/Incremental(增量循環意味着每個循環將從上一個循環結束的地方開始)/Yoyo(來回做動畫)
                                // Rotation is also relative; the default turns 90 degrees about Z
                                // per loop, and Incremental makes each loop continue from the last
                                // angle.
                                UIV.LoopBehavior.Animation.Rotate.By = new Vector3(float.Parse(dic["rotatexby"], CultureInfo.InvariantCulture),
                                    float.Parse(dic["rotateyby"], CultureInfo.InvariantCulture), float.Parse(dic["rotatezby"], CultureInfo.InvariantCulture));//往XYZ旋轉的值(-180~180,指定角度不是指定位置)
                                UIV.LoopBehavior.Animation.Rotate.Enabled = true;//要動畫生效?
                            }
                            else if (timerange[i].ToLower() == "Scale".ToLower())
                            {
                                UIV.LoopBehavior.Animation.Scale.StartDelay = float.Parse(dic["scaledelay"], CultureInfo.InvariantCulture);//下一段動畫前置時間
                                UIV.LoopBehavior.Animation.Scale.Duration = float.Parse(dic["scaleduration"],CultureInfo.InvariantCulture);//動畫一次的時間
                                UIV.LoopBehavior.Animation.Scale.NumberOfLoops = Int32.Parse(dic["scaletime"]);//動畫次數(注意此參數>-1)
                                UIV.LoopBehavior.Animation.Scale.LoopType = (DG.Tweening.LoopType)System.Enum.Parse(typeof(DG.Tweening.LoopType), dic["scaletype"].FirstCharToUpper());//動畫方法,有Restart(重新再做相同動作)/Incremental(增量循環意味着每個循環將從上一個循環結束的地方開始)/Yoyo(來回做動畫)
                                // Scale runs from From to To; the defaults pulse from 1 to 1.05 on
                                // every axis.
                                UIV.LoopBehavior.Animation.Scale.From = new Vector3(float.Parse(dic["scalexfrom"], CultureInfo.InvariantCulture),
                                    float.Parse(dic["scaleyfrom"], CultureInfo.InvariantCulture), float.Parse(dic["scalezfrom"], CultureInfo.InvariantCulture));//動畫起始縮放值
                                UIV.LoopBehavior.Animation.Scale.To = new Vector3(float.Parse(dic["scalexto"], CultureInfo.InvariantCulture),
                                    float.Parse(dic["scaleyto"], CultureInfo.InvariantCulture), float.Parse(dic["scalezto"], CultureInfo.InvariantCulture));//動畫目標縮放值
                                UIV.LoopBehavior.Animation.Scale.Enabled = true;//要動畫生效?
                            }
                            else if (timerange[i].ToLower() == "Fade".ToLower())
                            {
                                UIV.LoopBehavior.Animation.Fade.StartDelay = float.Parse(dic["fadedelay"], CultureInfo.InvariantCulture);//下一段動畫前置時間
                                UIV.LoopBehavior.Animation.Fade.Duration = float.Parse(dic["fadeduration"], CultureInfo.InvariantCulture);//動畫一次的時間
                                UIV.LoopBehavior.Animation.Fade.NumberOfLoops = Int32.Parse(dic["fadetime"]);//動畫次數(注意此參數>-1)
                                UIV.LoopBehavior.Animation.Fade.LoopType = (DG.Tweening.LoopType)System.Enum.Parse(typeof(DG.Tweening.LoopType), dic["fadetype"].FirstCharToUpper());//動畫方法,有Restart(重新再做相同動作)/Incremental(增量循環意味着每個循環將從上一個循環結束的地方開始)/Yoyo(來回做動畫)
                                UIV.LoopBehavior.Animation.Fade.From = float.Parse(dic["fadefrom"], CultureInfo.InvariantCulture);//ANIME原本應該就是跟From=1一樣設置,不用多加設置,當然From=0也可以(其ANIME是透明)
                                UIV.LoopBehavior.Animation.Fade.To = float.Parse(dic["fadeto"], CultureInfo.InvariantCulture);//動畫目標透明度
                                UIV.LoopBehavior.Animation.Fade.Enabled = true;//要動畫生效?
                                // Records that a fade loop was configured and the alpha it
                                // targets.
                                isFade = true;
                                fadeAlpha = float.Parse(dic["fadeto"], CultureInfo.InvariantCulture);
                            }
                        }
                        // When the view reports the loop finished, this command is stopped.
                        UIV.LoopBehavior.OnFinished.Action = obj =>//當做完所有設置勾選的動畫後對UIV做的動作
                        {
                            Stop();
                        };
                        UIV.UseCustomStartAnchoredPosition = true;//使用相對位置當基準點
                        UIV.StartLoopAnimation();
                    }
                    catch (Exception e)
                    {
                        // The message carries the conversation title and current entry id so the
                        // node with the bad parameter can be found.
                        string str = e.ToString() + "\nDialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title
                        + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式的某項參數=後有可能並非數字或正確的字串所造成的錯誤";
                        GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(str);
                    }
                    
                    
                }
                else
                {
                    //輸入參數錯誤的處理
                    string str = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title
                    + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "出問題,此命令需要[" + GetParameter(0) + "]有任何有UI View的子物件";
                    GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(str);
                }
            }
            else
            {
                //輸入參數錯誤的處理
                string str = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title
                    + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式未找到第1個參數所指定的物件:" + GetParameter(0);
                GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(str);
            }
            // Stop runs on every branch once Awake finishes, whether or not the loop started; the
            // loop itself was started on the UIView, not on this command.
            Stop();

        }
        /// <summary>
        /// Ends the command; the GameObject argument is taken only to fit a callback with that
        /// shape.
        /// </summary>
        private void OnLoopFinished(GameObject obj)
        {
            Stop();
        }
    }
}
