/*
 * Builds one UI object from a prefab under the first sequencer parameter's object and configures
 * how it appears, then fixes its draw order and ends the sequencer command. Awake picks a prefab
 * dictionary from the command name, which is the part of the concrete class name after
 * "SequencerCommand". It clears the target's old children, instantiates the prefab and reads
 * key=value parameters into a table of defaults. That table drives the Doozy UIView show
 * animation, the position and the scale. Start then runs FinishAddFunc, which each subclass
 * supplies, and the SortLayer coroutine, which waits, copies the computed sorting layer and order
 * onto every Canvas, SortingGroup and Renderer under the new object, and finally calls Stop.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;
using System.Collections;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
using Doozy.Engine.UI;
using TMPro;
using PixelCrushers.DialogueSystem;
using System.Globalization;
using Doozy.Engine.UI.Animation;
namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    /// <summary>
    /// Shared base for the set-style sequencer commands; the concrete subclass name decides which
    /// prefab dictionary Awake uses and how fileName is resolved.
    /// </summary>
    abstract public class SequencerCommandSetParent : SequencerCommand
    {
        /// <summary>
        /// A subclass may preset this; Awake reads parameter 1 into it only while it is still the
        /// empty string.
        /// </summary>
        protected string fileName = "";
        /// <summary>
        /// Filled in Awake from the runtime class name and compared against "SetAnime", "SetRole"
        /// and "SetImage" to choose the prefab dictionary.
        /// </summary>
        protected string commandName = "";
        /// <summary>
        /// setObj is the parent resolved from parameter 0; createObj is the prefab instance placed
        /// under it, and stays null if Awake stops before instantiating.
        /// </summary>
        protected  GameObject setObj,createObj;
        /// <summary>
        /// When a subclass sets this true, Awake gives createObj a CanvasGroup with alpha 0.
        /// </summary>
        protected bool isSetTransparentInCreate = false;
        /// <summary>
        /// Set true in Awake when an istimechange parameter is present with a value other than "0".
        /// </summary>
        protected bool isTimeChange = false;
        /// <summary>
        /// Sorting layer name copied to the new object's canvases and renderers; Awake sets it to
        /// the text "null" when setObj's parent has no Canvas, and SortLayer then skips all sorting
        /// changes.
        /// </summary>
        protected string sortingLayerName = "UI";
        /// <summary>
        /// Base sorting order, computed in Awake as the parent Canvas order plus setObj's sibling
        /// index.
        /// </summary>
        protected int sortingLayer = 0;
        /// <summary>
        /// Raw value of the anime parameter, stored as given with no check.
        /// </summary>
        protected string Anime = "";
        /// <summary>
        /// Set true in Awake when an islanguage parameter is present with a value other than "0".
        /// </summary>
        protected bool IsLanguage = false;
        /// <summary>
        /// The first UIView found under createObj, kept so subclasses can reach the view that plays
        /// the show animation.
        /// </summary>
        protected UIView theUiView;
        /// <summary>
        /// Subclass hook that Start calls right after starting SortLayer, so it runs before the 0.2
        /// second wait ends and before sorting is applied.
        /// </summary>
        abstract protected void FinishAddFunc();
        /// <summary>
        /// Does all construction work at once; every failure path logs a message naming the
        /// conversation title and entry id and returns without throwing, so Start and SortLayer
        /// still run and Stop is still reached.
        /// </summary>
        protected virtual void Awake()
        {
            // Splitting the type name on "SequencerCommand" case-insensitively and taking the last
            // piece turns "SequencerCommandSetRole" into ["", "SetRole"], giving "SetRole".
            string[] temp = Regex.Split(this.GetType().Name, "SequencerCommand", RegexOptions.IgnoreCase);
            commandName = temp[temp.Length - 1];
            // Parameter 0 names the parent object; if it resolves to nothing, only the error
            // branch at the bottom runs.
            if (GetSubject(0, null) != null)
            {
                setObj = GetSubject(0, null).gameObject;
                // An empty fileName means no subclass preset it, so parameter 1 supplies the
                // prefab key; GetParameter returns the default null when that parameter is
                // missing.
                if (fileName == "")
                {
                    fileName = GetParameter(1, null);
                }
                // A null fileName skips everything below and goes to the error that parameter 1
                // was not given.
                if (fileName != null)
                {
                    // Any command name other than the three handled here keeps this empty
                    // dictionary, so the key check below fails and the command only logs an error.
                    Dictionary<string, GameObject> resDic = new Dictionary<string, GameObject>();
                    
                    // SetAnime and SetImage ignore parameter 1 for the lookup and use a fixed key
                    // equal to the command name in the shared prefab dictionary.
                    if (commandName == "SetAnime")
                    {
                        resDic = GlobalValues.GameObjs.PrefabResLoadDic;
                        fileName = "SetAnime";
                    }
                    else if (commandName == "SetRole")
                    {
                        // Comparison is case-insensitive, so "robot", "Robot" and "ROBOT" all take
                        // the robot branch.
                        if (fileName.ToLower()!=GlobalValues.GameObjs.RobotObjsDict_ENUM.Robot.ToString().ToLower())
						{
                            resDic = GlobalValues.GameObjs.AVGRoleResLoadDic;
                        }
                        else
						{
                            // Builds a one-entry dictionary keyed by the lowercase robot name, so
                            // the lookup below succeeds using the same lowercased fileName.
                            resDic.Add(GlobalValues.GameObjs.RobotObjsDict_ENUM.Robot.ToString().ToLower(), GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.Robot]);
                        }
                    }
                    else if (commandName == "SetImage")
                    {
                        resDic = GlobalValues.GameObjs.PrefabResLoadDic;
                        fileName = "SetImage";
                    }
                    // Every dictionary lookup uses the lowercased fileName, so keys in these
                    // dictionaries have to be stored in lowercase to be found.
                    if (!resDic.ContainsKey(fileName.ToLower()))
                    {
                        Debug.Log(resDic);
                        string tempMsg = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" +GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + commandName + "函式未找到第2個參數所指定的外讀物件:" + fileName + ",parameters[" + GetParameters() + "]";

                        GlobalFuncs.SystemMsgAddWords(tempMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(tempMsg);
                      return;
                    }
                    #region 删除节点并上节点隐藏动画
                    // Children are copied to a list first because DestroyImmediate detaches them
                    // from setObj while the loop is still walking its children.
                    GameObject prefab = resDic[fileName.ToLower()];
                    foreach (Transform child in setObj.transform.Cast<Transform>().ToList())
                    {
                        // Inactive children are removed at once, since they have nothing visible
                        // to animate out.
                        if (!child.gameObject.activeSelf)
                        {
                            Destroy(child.gameObject);
                        }
                        else
                        {
                            // An active child with a UIView that is still showing is hidden with
                            // its hide animation and destroyed only when that animation finishes;
                            // already-hidden views and children without a UIView are removed
                            // immediately.
                            UIView tempUIView = child.GetComponentInChildren<UIView>();
                            if (tempUIView != null)
                            {
                                if (tempUIView.IsHidden)
                                {
                                    DestroyImmediate(child.gameObject);
                                }
                                else
                                {
                                    // The foreach variable is captured per iteration, so each
                                    // callback destroys its own child; assigning Action replaces
                                    // any callback the view already had.
                                    tempUIView.HideBehavior.OnFinished.Action = delegate (GameObject obj) {
                                        Destroy(child.gameObject);
                                    };
                                    tempUIView.Hide(true);//將其隱藏
                                }
                            }
                            else
                            {
                                DestroyImmediate(child.gameObject);
                            }
                        }
                    }
                    #endregion
                    // Instantiated without a parent, then anchored, pivoted and positioned at the
                    // centre before parenting.
                    createObj = (GameObject)Instantiate(prefab);//創造場景畫面
                    RectTransform setObjRT = createObj.GetComponent<RectTransform>();
                    // Centered anchors and pivot with a zero anchored position put the new
                    // object's pivot at the centre of setObj once it is parented.
                    setObjRT.anchorMin = new Vector2(0.5f, 0.5f);
                    setObjRT.anchorMax = new Vector2(0.5f, 0.5f);
                    setObjRT.pivot= new Vector2(0.5f, 0.5f);
                    setObjRT.anchoredPosition= new Vector2(0f,0f);

                    createObj.SetActive(true);
                    // worldPositionStays false keeps the centred local values just set instead of
                    // recomputing them to preserve the world position.
                    createObj.transform.SetParent(setObj.transform,false);
                    // Robot prefabs get the robot tag, and the child marked with
                    // MarkToGetAVGRobotSetSize gets the fixed scale and position from
                    // GlobalValues.
                    if (fileName.ToLower()== GlobalValues.GameObjs.RobotObjsDict_ENUM.Robot.ToString().ToLower())
                    {
                        createObj.tag = GlobalValues.GameObjs.RobotObjsDict_ENUM.Robot.ToString();
                        // This needs that marker somewhere under the robot prefab; the result is
                        // used directly with no null check.
                        RectTransform tempRobotRT = createObj.GetComponentInChildren<MarkToGetAVGRobotSetSize>().transform.GetComponent<RectTransform>();
                        tempRobotRT.localScale = GlobalValues.AVG_PARAMETER.AVG_ROBOT_SIZE;
                        tempRobotRT.anchoredPosition = GlobalValues.AVG_PARAMETER.AVG_ROBOT_POS;
                    }
                    #region 宣告dicTemp字典並給予預設值
                    // A null value means the parameter was not given; later steps test for null to
                    // tell "use built-in behaviour" apart from an explicit value.
                    Dictionary<string, string> dicTemp = new Dictionary<string, string>();
                    dicTemp.Add("movedelay","0");
                    dicTemp.Add("moveduration","0.2");
                    dicTemp.Add("movefrom","Right");

                    // Move from/to axes start as null so the Move setup can tell whether any
                    // custom coordinate was supplied at all.
                    dicTemp.Add("movexfrom",null);
                    dicTemp.Add("moveyfrom",null);
                    dicTemp.Add("movezfrom",null);

                    dicTemp.Add("movexto",null);
                    dicTemp.Add("moveyto",null);
                    dicTemp.Add("movezto",null);


                    // Rotate and Scale have concrete "from" defaults but null "to" values, so they
                    // use custom from/to only when at least one "to" axis is given.
                    dicTemp.Add("rotatedelay", "0");
                    dicTemp.Add("rotateduration", "0.2");
                    dicTemp.Add("rotatexfrom", "0");
                    dicTemp.Add("rotateyfrom", "0");
                    dicTemp.Add("rotatezfrom", "90");

                    dicTemp.Add("rotatexto", null);
                    dicTemp.Add("rotateyto", null);
                    dicTemp.Add("rotatezto", null);


                    dicTemp.Add("scaledelay", "0");
                    dicTemp.Add("scaleduration", "0.2");
                    dicTemp.Add("scalexfrom", "0");
                    dicTemp.Add("scaleyfrom", "0");
                    dicTemp.Add("scalezfrom", "0");

                    dicTemp.Add("scalexto", null);
                    dicTemp.Add("scaleyto", null);
                    dicTemp.Add("scalezto", null);


                    dicTemp.Add("fadedelay", "0");
                    dicTemp.Add("fadeduration", "0.2");
                    dicTemp.Add("fadefrom", "0");

                    dicTemp.Add("fadeto", null);

                    dicTemp.Add("scale", null);
                    dicTemp.Add("scalex", null);
                    dicTemp.Add("scaley", null);
                    dicTemp.Add("scalez", null);


                    dicTemp.Add("tag", null);

                    dicTemp.Add("posx", null);
                    dicTemp.Add("posy", null);
                    dicTemp.Add("posz", null);

                    // istimechange and islanguage are compared to the text "0", so any other
                    // value, including "false", turns the matching flag on.
                    dicTemp.Add("istimechange", "0");

                    dicTemp.Add("islanguage", "0");

                    dicTemp.Add("anime", "0");

                    #endregion
                    //預設參數從第2個開始,因為0為Object,1為生成檔名
                    int defaultParameterNum = 2;
                    // Animation modes default to just the configured default mode name from
                    // GlobalValues.
                    string[] nowMode = new string[]
                    {GlobalValues.NilDialogueSequenceSetting.DoozySequenceShowModeDefault };
                    #region mode为前值加预设值
                    // A mode=A&B parameter lists extra animation types joined by '&'; the search
                    // matches the first comma piece that contains "mode=" in any letter case.
                    string[] tempSplitStrings = GetParameters().Split(',');
                    string modeStrData= System.Array.Find<string>(tempSplitStrings,(string x) => x.ToLower().Contains("mode="));
                    // A bare "mode=" with nothing after it is ignored and the default mode list
                    // stays.
                    if(modeStrData!=null && modeStrData.Length > "mode=".Length)
					{
                        modeStrData = modeStrData.Split('=')[1];
                        // For example "mode=Move&Fade" gives ["Move", "Fade"].
                        nowMode = modeStrData.Split('&');
                        // If the default mode is missing from the list it is put first, so with a
                        // default named D, "Move&Fade" becomes [D, Move, Fade]; the default mode
                        // is always applied.
                        if (!nowMode.Contains(GlobalValues.NilDialogueSequenceSetting.DoozySequenceShowModeDefault))
                        {
                            nowMode = (GlobalValues.NilDialogueSequenceSetting.DoozySequenceShowModeDefault + "&" + modeStrData).Split('&');
                        }
                    }
                    #endregion
                    // The loop bound is the number of comma pieces of the whole parameter string,
                    // and each index is then read back with GetParameter.
                    int paramCount = tempSplitStrings.Length;
                    #region 抓取并放入参数
                    int tagKeyIndex = -1;
                    // Indices 0 and 1 are the parent object and the prefab key, so key=value
                    // parsing starts at index 2.
                    for (int i = defaultParameterNum; i <paramCount ; i++)
                    {
                        // Keys are lowercased and values kept as written; for "MoveXFrom=-300" the
                        // key is "movexfrom" and the value "-300".
                        string[] split = GetParameter(i, null).Split('=');
                        string key = split[0].ToLower();
                        // Keys not in the defaults table, such as mode, are skipped here, so
                        // misspelled keys are silently ignored.
                        if (dicTemp.ContainsKey(key))
                        {
                            dicTemp[key] = split[1];
                        }
                        // The index of the tag parameter is remembered so the tagged object can be
                        // looked up later from that exact parameter.
                        if(key=="tag")
                        {
                            tagKeyIndex = i;
                        }
                        if(key=="istimechange" && dicTemp[key] != "0")
                        {
                            isTimeChange = true;
                        }
                        if (key == "islanguage" && dicTemp[key] != "0")
                        {
                            IsLanguage = true;
                        }
                        // The anime value is stored exactly as given, so it has to match the
                        // animation name character for character.
                        if (key == "anime")//傳過來的字串,一定要跟動畫名稱一致
                        {
                            Anime = dicTemp[key];
                        }
                    }
                    #endregion
                    try
                    {
                        int nowModeCount = nowMode.Length;

                        // The UIView is looked up on createObj and its children; if there is none,
                        // the null access below throws and is reported by the catch.
                        UIView nowUIViw = createObj.GetComponentInChildren<UIView>();
                        theUiView = nowUIViw;
                        // A random number string as the view category makes it unlikely to share a
                        // category with any other view.
                        nowUIViw.ViewCategory = UnityEngine.Random.Range(0f,1f).ToString();

                        // The view plays its show animation when it starts, using the settings
                        // configured below.
                        nowUIViw.BehaviorAtStart = Doozy.Engine.UI.UIViewStartBehavior.PlayShowAnimation;
                        // Each listed mode enables and configures one show-animation channel; a
                        // name matching none of the four does nothing.
                        for (int i = 0; i < nowModeCount; i++)
                        {
                            if (nowMode[i].ToLower()== "Move".ToLower())
                            {
                                nowUIViw.ShowBehavior.Animation.Move.StartDelay = float.Parse(dicTemp["movedelay"], CultureInfo.InvariantCulture);
                                nowUIViw.ShowBehavior.Animation.Move.Duration = float.Parse(dicTemp["moveduration"], CultureInfo.InvariantCulture);
                            
                                // If any of the six move coordinates was given, the missing ones
                                // become "0" and an explicit from/to is used; for example
                                // movexfrom=-500 alone moves from (-500,0,0) to (0,0,0).
                                if (dicTemp["movexfrom"] != null || dicTemp["moveyfrom"] != null|| dicTemp["movezfrom"] != null
                                    || dicTemp["movexto"] != null || dicTemp["moveyto"] != null || dicTemp["movezto"] != null)
                                {
                                    if (dicTemp["movexfrom"] == null)
                                    {
                                        dicTemp["movexfrom"] = "0";
                                    }
                                    if (dicTemp["moveyfrom"] == null)
                                    {
                                        dicTemp["moveyfrom"] = "0";
                                    }
                                    if (dicTemp["movezfrom"] == null)
                                    {
                                        dicTemp["movezfrom"] = "0";
                                    }

                                    if (dicTemp["movexto"] == null)
                                    {
                                        dicTemp["movexto"] = "0";
                                    }
                                    if (dicTemp["moveyto"] == null)
                                    {
                                        dicTemp["moveyto"] = "0";
                                    }
                                    if (dicTemp["movezto"] == null)
                                    {
                                        dicTemp["movezto"] = "0";
                                    }

                                    nowUIViw.ShowBehavior.Animation.Move.UseCustomFromAndTo = true;
                                    nowUIViw.ShowBehavior.Animation.Move.From = new Vector3(float.Parse(dicTemp["movexfrom"], CultureInfo.InvariantCulture), float.Parse(dicTemp["moveyfrom"], CultureInfo.InvariantCulture), float.Parse(dicTemp["movezfrom"], CultureInfo.InvariantCulture));
                                    nowUIViw.ShowBehavior.Animation.Move.To = new Vector3(float.Parse(dicTemp["movexto"], CultureInfo.InvariantCulture), float.Parse(dicTemp["moveyto"], CultureInfo.InvariantCulture), float.Parse(dicTemp["movezto"], CultureInfo.InvariantCulture));
                                }
                                else
                                {
                                    nowUIViw.ShowBehavior.Animation.Move.UseCustomFromAndTo = false;
                                    // With no coordinates, the view slides in from a named
                                    // direction: the movefrom text, "Right" by default, gets its
                                    // first letter capitalised and is parsed as a Direction enum
                                    // name, so an unknown name throws into the catch.
                                    nowUIViw.ShowBehavior.Animation.Move.Direction = (Direction)System.Enum.Parse(typeof(Direction), GlobalFuncs.FirstCharToUpper(dicTemp["movefrom"]));
                                }
                                nowUIViw.ShowBehavior.Animation.Move.Enabled = true;
                            }
                            else  if (nowMode[i].ToLower() == "Rotate".ToLower())
                            {
                                nowUIViw.ShowBehavior.Animation.Rotate.StartDelay = float.Parse(dicTemp["rotatedelay"], CultureInfo.InvariantCulture);
                                nowUIViw.ShowBehavior.Animation.Rotate.Duration = float.Parse(dicTemp["rotateduration"], CultureInfo.InvariantCulture);
                                // Rotation always starts from rotate?from, which is (0,0,90) by
                                // default, whether or not a custom "to" is given.
                                nowUIViw.ShowBehavior.Animation.Rotate.From = new Vector3(float.Parse(dicTemp["rotatexfrom"], CultureInfo.InvariantCulture), float.Parse(dicTemp["rotateyfrom"], CultureInfo.InvariantCulture), float.Parse(dicTemp["rotatezfrom"], CultureInfo.InvariantCulture));

                                // If any rotate "to" axis is given, the missing ones default to
                                // "0"; otherwise Doozy's own end rotation is used.
                                if (dicTemp["rotatexto"] != null || dicTemp["rotateyto"] != null|| dicTemp["rotatezto"] != null)
                                {
                                    if (dicTemp["rotatexto"] == null)
                                    {
                                        dicTemp["rotatexto"] = "0";
                                    }
                                    if (dicTemp["rotateyto"] == null)
                                    {
                                        dicTemp["rotateyto"] = "0";
                                    }
                                    if (dicTemp["rotatezto"] == null)
                                    {
                                        dicTemp["rotatezto"] = "0";
                                    }

                                    nowUIViw.ShowBehavior.Animation.Rotate.UseCustomFromAndTo = true;
                                    nowUIViw.ShowBehavior.Animation.Rotate.To = new Vector3(float.Parse(dicTemp["rotatexto"], CultureInfo.InvariantCulture), float.Parse(dicTemp["rotateyto"], CultureInfo.InvariantCulture), float.Parse(dicTemp["rotatezto"], CultureInfo.InvariantCulture));

                                }
                                else
                                {
                                    nowUIViw.ShowBehavior.Animation.Rotate.UseCustomFromAndTo = false;
                                }
                                nowUIViw.ShowBehavior.Animation.Rotate.Enabled = true;
                            }
                            else if (nowMode[i].ToLower() == "Scale".ToLower())
                            {
                                nowUIViw.ShowBehavior.Animation.Scale.StartDelay = float.Parse(dicTemp["scaledelay"], CultureInfo.InvariantCulture);
                                nowUIViw.ShowBehavior.Animation.Scale.Duration = float.Parse(dicTemp["scaleduration"], CultureInfo.InvariantCulture);
                                // Scale starts at (0,0,0) by default; if any "to" axis is given,
                                // the missing ones default to "1", so scalexto=2 alone gives
                                // To=(2,1,1).
                                nowUIViw.ShowBehavior.Animation.Scale.From = new Vector3(float.Parse(dicTemp["scalexfrom"], CultureInfo.InvariantCulture), float.Parse(dicTemp["scaleyfrom"], CultureInfo.InvariantCulture), float.Parse(dicTemp["scalezfrom"], CultureInfo.InvariantCulture));

                                if (dicTemp["scalexto"] != null || dicTemp["scaleyto"] !=null|| dicTemp["scalezto"] != null)
                                {
                                    if (dicTemp["scalexto"] == null)
                                    {
                                        dicTemp["scalexto"] = "1";
                                    }
                                    if (dicTemp["scaleyto"] == null)
                                    {
                                        dicTemp["scaleyto"] = "1";
                                    }
                                    if (dicTemp["scalezto"] == null)
                                    {
                                        dicTemp["scalezto"] = "1";
                                    }
                                    nowUIViw.ShowBehavior.Animation.Scale.UseCustomFromAndTo = true;
                                    nowUIViw.ShowBehavior.Animation.Scale.To= new Vector3(float.Parse(dicTemp["scalexto"], CultureInfo.InvariantCulture),float.Parse(dicTemp["scaleyto"], CultureInfo.InvariantCulture),float.Parse(dicTemp["scalezto"], CultureInfo.InvariantCulture));
                                }
                                else
                                {
                                    nowUIViw.ShowBehavior.Animation.Scale.UseCustomFromAndTo = false;
                                }
                                nowUIViw.ShowBehavior.Animation.Scale.Enabled = true;
                            }
                            else if (nowMode[i].ToLower() == "Fade".ToLower())
                            {
                                nowUIViw.ShowBehavior.Animation.Fade.StartDelay = float.Parse(dicTemp["fadedelay"], CultureInfo.InvariantCulture);
                                nowUIViw.ShowBehavior.Animation.Fade.Duration = float.Parse(dicTemp["fadeduration"], CultureInfo.InvariantCulture);
                                // Fade always starts from fadefrom, which is 0 by default, and
                                // uses a custom end value only when fadeto is given.
                                nowUIViw.ShowBehavior.Animation.Fade.From = float.Parse(dicTemp["fadefrom"], CultureInfo.InvariantCulture);

                                if (dicTemp["fadeto"] != null)
                                {
                                    nowUIViw.ShowBehavior.Animation.Fade.UseCustomFromAndTo = true;
                                    nowUIViw.ShowBehavior.Animation.Fade.To = float.Parse(dicTemp["fadeto"], CultureInfo.InvariantCulture);
                                }
                                else
                                {
                                    nowUIViw.ShowBehavior.Animation.Fade.UseCustomFromAndTo = false;
                                }
                                nowUIViw.ShowBehavior.Animation.Fade.Enabled = true;
                            }
                        }
                        // Replaces any callback already on the show behaviour with one that does
                        // nothing.
                        nowUIViw.ShowBehavior.OnFinished.Action=delegate (GameObject obj) {
                        };
                    }
                    catch (System.Exception e)
                    {
                        // Reached when a value is not a number, a movefrom name is not a
                        // Direction, or no UIView exists; settings applied before the failing one
                        // stay in place, and Awake goes on to positioning and scaling.
                        string tempMsg = e.ToString()+ "\nDialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" +GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + commandName + "函式的某項參數=後有可能並非數字或正確的字串所造成的錯誤,parameters[" + GetParameters() + "]";
                        GlobalFuncs.SystemMsgAddWords(tempMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(tempMsg);
                    }
                    #region 放大縮小關鍵字判定與例外處理
                    // A tag parameter takes priority over posx/posy/posz, so when both are present
                    // the pos values are ignored.
                    if (dicTemp["tag"] != null && tagKeyIndex != -1)
                    {
                        // The whole parameter text at the remembered index, including its "tag="
                        // prefix, is passed to GetSubject for the lookup.
                        Transform tempTransformObj=GetSubject(tagKeyIndex, null);
                        if (tempTransformObj != null)
                        {

                            // The object moved is the child marked with MarkToGetGroupObj if one
                            // exists, otherwise the root of the new object.
                            MarkToGetGroupObj tempGroupMark = createObj.transform.GetComponentInChildren<MarkToGetGroupObj>();
                            Transform tempPos = tempGroupMark != null ? tempGroupMark.transform : null;
                            if (tempPos == null)//如果沒有就以RootTransform做為Transform物件
                            {
                                tempPos = createObj.transform;
                            }
                            // Sets the world position, so the moved object lands exactly on the
                            // tagged object whatever its parents are.
                            tempPos.transform.position = tempTransformObj.position;//以自己為中心
                        }
                        else
						{
                            
                            string tempMsg = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" +GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + commandName + "函式的第" + (tagKeyIndex + 1) + "個參數輸入錯:" + dicTemp["tag"] + "[tag找不到],parameters[" + GetParameters() + "]";
                            GlobalFuncs.SystemMsgAddWords(tempMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(tempMsg);
                        }
                    }
                    else if (dicTemp["posx"] != null || dicTemp["posy"] != null || dicTemp["posz"] != null)
                    {
                        // Missing axes default to "0", so posx=100 alone means the point
                        // (100,0,0).
                        if (dicTemp["posx"] == null)
                        {
                            dicTemp["posx"] = "0";
                        }
                        if (dicTemp["posy"] == null)
                        {
                            dicTemp["posy"] = "0";
                        }
                        if (dicTemp["posz"] == null)
                        {
                            dicTemp["posz"] = "0";
                        }
                        float tempX = 0;
                        float tempY = 0;
                        float tempZ = 0;
                        // Each axis is parsed in turn and the first one that fails is reported by
                        // name; the position changes only if all three parse.
                        if (float.TryParse(dicTemp["posx"], NumberStyles.Float, CultureInfo.InvariantCulture, out tempX))
                        {
                            if (float.TryParse(dicTemp["posy"], NumberStyles.Float, CultureInfo.InvariantCulture, out tempY))
                            {
                                if (float.TryParse(dicTemp["posz"], NumberStyles.Float, CultureInfo.InvariantCulture, out tempZ))
                                {
                                    MarkToGetGroupObj tempGroupMark = createObj.transform.GetComponentInChildren<MarkToGetGroupObj>();
                                    Transform tempPos = tempGroupMark != null ? tempGroupMark.transform : null;
                                    if (tempPos == null)//如果沒有就以RootTransform做為Transform物件
                                    {
                                        tempPos = createObj.transform;
                                    }
                                    // The offset is converted through createObj's own transform,
                                    // so (100,0,0) means 100 of createObj's local units along its
                                    // x axis, after its rotation and scale.
                                    tempPos.position=createObj.transform.TransformPoint(new Vector3(tempX, tempY, tempZ));
                                }
                                else
                                {
                                    string tempMsg = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" +GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + commandName + "函式的PosZ坐標位置參數輸入錯:" + dicTemp["posz"] + "[不是數字],parameters[" + GetParameters() + "]";
                                    GlobalFuncs.SystemMsgAddWords(tempMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                                    Debug.LogError(tempMsg);
                                }
                            }
                            else
                            {
                                string tempMsg = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" +GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + commandName + "函式的PosY坐標位置參數輸入錯:" + dicTemp["posy"] + "[不是數字],parameters[" + GetParameters() + "]";
                                GlobalFuncs.SystemMsgAddWords(tempMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                                Debug.LogError(tempMsg);
                            }
                        }
                        else
                        {
                            string tempMsg = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" +GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + commandName + "函式的PosX坐標位置參數輸入錯:" + dicTemp["posx"] + "[不是數字],parameters[" + GetParameters() + "]";
                            GlobalFuncs.SystemMsgAddWords(tempMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(tempMsg);
                        }

                    }
                    #endregion
                    
                    // A uniform scale value takes priority over the per-axis values and overwrites
                    // them.
                    if (dicTemp["scale"] != null || dicTemp["scalex"] != null|dicTemp["scaley"] != null| dicTemp["scalez"] != null)
                    {
                        float tempScaleValue = 1;
                        if (dicTemp["scale"]!=null)
                        {
                            if (float.TryParse(dicTemp["scale"], NumberStyles.Float, CultureInfo.InvariantCulture, out tempScaleValue))
                            {
                                // A negative uniform scale flips only horizontally: scale=-1.5
                                // gives x -1.5 with y and z 1.5.
                                if (tempScaleValue < 0)//如果為負數,則為水平翻轉
                                {
                                    dicTemp["scalex"] = dicTemp["scale"];
                                    dicTemp["scaley"] = (tempScaleValue* -1).ToString() ;
                                    dicTemp["scalez"] = (tempScaleValue * -1).ToString() ;
                                }
                                else
                                {
                                dicTemp["scalex"] = dicTemp["scale"];
                                dicTemp["scaley"] = dicTemp["scale"];
                                dicTemp["scalez"] = dicTemp["scale"];
                                }
                            }
                            else
                            {
                                string tempMsg = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" +GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + commandName + "函式的Scale參數輸入錯:" + dicTemp["scale"] + "[不是數字],parameters[" + GetParameters() + "]";
                                GlobalFuncs.SystemMsgAddWords(tempMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                                Debug.LogError(tempMsg);
                            }
                        }
                        else
                        {
                            // With no uniform scale, missing axes default to "1", so scalex=2
                            // alone gives (2,1,1).
                            if (dicTemp["scalex"] == null)
                            {
                                dicTemp["scalex"] = "1";
                            }
                            if (dicTemp["scaley"] == null)
                            {
                                dicTemp["scaley"] = "1";
                            }
                            if (dicTemp["scalez"] == null)
                            {
                                dicTemp["scalez"] = "1";
                            }
                        }
                        float tempXScale = 1;
                        float tempYScale = 1;
                        float tempZScale = 1;
                        // The scale is applied only if all three axes parse, and the first axis
                        // that fails is reported by name.
                        if (float.TryParse(dicTemp["scalex"], NumberStyles.Float, CultureInfo.InvariantCulture, out tempXScale))
                        {
                            if (float.TryParse(dicTemp["scaley"], NumberStyles.Float, CultureInfo.InvariantCulture, out tempYScale))
                            {
                                if (float.TryParse(dicTemp["scalez"], NumberStyles.Float, CultureInfo.InvariantCulture, out tempZScale))
                                {
                                    // The same marker-or-root rule as positioning, so position and
                                    // scale act on the same object.
                                    MarkToGetGroupObj tempGroupMark = createObj.transform.GetComponentInChildren<MarkToGetGroupObj>();
                                    Transform tempPos = tempGroupMark != null ? tempGroupMark.transform : null;
                                    if (tempPos == null)//如果沒有就以RootTransform做為Transform物件
                                    {
                                        tempPos = createObj.transform;
                                    }
                                    // Set as localScale on the chosen transform, which is separate
                                    // from the Scale show-animation values configured earlier.
                                    tempPos.localScale=new Vector3(tempXScale,tempYScale,tempZScale);
                                }
                                else
                                {
                                    string tempMsg = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" +GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + commandName + "函式的scaleZ參數輸入錯:" + dicTemp["scalez"] + "[不是數字],parameters[" + GetParameters() + "]";
                                    GlobalFuncs.SystemMsgAddWords(tempMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                                    Debug.LogError(tempMsg);
                                }
                            }
                            else
                            {
                                string tempMsg = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" +GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + commandName + "函式的scaleY參數輸入錯:" + dicTemp["scaley"] + "[不是數字],parameters[" + GetParameters() + "]";
                                GlobalFuncs.SystemMsgAddWords(tempMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                                Debug.LogError(tempMsg);
                            }
                        }
                        else
                        {
                            string tempMsg = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" +GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + commandName + "函式的scaleX參數輸入錯:" + dicTemp["scalex"] + "[不是數字],parameters[" + GetParameters() + "]";
                            GlobalFuncs.SystemMsgAddWords(tempMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(tempMsg);
                        }

                    }
                    //處理透明物件到一半時跳出不顯示,需等待漸隱結束才會顯示
                    if (isSetTransparentInCreate)
                    {
                        // A CanvasGroup is added only if the root does not already have one.
                        CanvasGroup tempCanvasGroup = createObj.GetComponent<CanvasGroup>();
                        if (tempCanvasGroup == null)
                        {
                            tempCanvasGroup = createObj.AddComponent<CanvasGroup>();
                        }
                        // Alpha 0 hides the whole object and its children until something raises
                        // the alpha again.
                        tempCanvasGroup.alpha = 0;
                    }
                    // The sorting base comes from a Canvas on setObj's parent; setObj needs a
                    // parent here or this line throws.
                    Canvas tempCanvas = setObj.transform.parent.GetComponent<Canvas>();
                    if (tempCanvas != null)
                    {
                        // Later siblings draw above earlier ones: a parent Canvas order of 10 and
                        // setObj at sibling index 3 gives order 13.
                        sortingLayer = tempCanvas.sortingOrder + setObj.transform.GetSiblingIndex();
                        sortingLayerName = tempCanvas.sortingLayerName;
                    }
                    else
                    {
                        // The text "null" tells SortLayer to leave every sorting setting
                        // unchanged.
                        sortingLayerName = "null";
                    }
                }
                else
                {
                    // Reached when parameter 1 is missing and no subclass preset fileName.
                    string tempMsg = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" +GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + commandName + "函式未使用第1個參數";
                    GlobalFuncs.SystemMsgAddWords(tempMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(tempMsg);
                }
                         
            }
            else
            {
                // Reached when parameter 0 names no object that GetSubject can find.
                string tempMsg = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" +GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + commandName + "函式未找到第1個參數所指定的物件:" + GetParameter(0, null) + ",parameters[" + GetParameters() + "]";
                GlobalFuncs.SystemMsgAddWords(tempMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(tempMsg);
            }
            
        }
        /// <summary>
        /// Runs after Awake from Start; its arguments are the field values as they stood when Start
        /// ran, and it always finishes by calling Stop.
        /// </summary>
        private IEnumerator SortLayer(string sortingLayerName,int sortingLayer)
		{
            // The wait uses real time, so a time scale of 0 does not stall it.
            yield return new WaitForSecondsRealtime(0.2f);
            if (setObj != null)
            {
                // setObj is switched back on after the wait in case it was inactive.
                setObj.SetActive(true);
            }
            // Waiting to the end of the frame lets the object's components finish their setup
            // before their sorting is overwritten.
            yield return new WaitForEndOfFrame();
            #region 轉換排序層級
            try
            {
                // createObj stays null if Awake returned early; the resulting exception is caught
                // below and Stop still runs.
                Canvas[] tempCanvas = createObj.GetComponentsInChildren<Canvas>();
                for (int i = 0; i < tempCanvas.Length; i++)
                {
                    // Override sorting makes each nested Canvas use the computed layer and order
                    // instead of inheriting its parent canvas's.
                    if (sortingLayerName != "null")
                    {
                        tempCanvas[i].overrideSorting = true;
                        tempCanvas[i].sortingLayerName = sortingLayerName;
                        tempCanvas[i].sortingOrder = sortingLayer;
                    }
                }
                UnityEngine.Rendering.SortingGroup[] tempSortingGroup = createObj.GetComponentsInChildren<UnityEngine.Rendering.SortingGroup>();
                for (int i = 0; i < tempSortingGroup.Length; i++)
                {
                    if (sortingLayerName != "null")
                    {
                        tempSortingGroup[i].sortingLayerName = sortingLayerName;
                        tempSortingGroup[i].sortingOrder = sortingLayer;
                    }
                }
                // Renderers are visited parent before children, so a marker that covers its
                // children is seen before they are.
                Renderer[] tempRender = createObj.GetComponentsInChildren<Renderer>();
                List<Renderer> tempSetFatherRenderList = new List<Renderer>();
                for (int i = 0; i < tempRender.Length; i++)
                {
                    if (sortingLayerName != "null")
                    {
                        tempRender[i].sortingLayerName = sortingLayerName;
                        int tempAddSortingOrder = 0;
                        // A MarkToSetSameSortingLayerAsParent on a renderer adds its SortingNumber
                        // to the base order.
                        MarkToSetSameSortingLayerAsParent tempMarkToSetSameSortingLayerAsParent = tempRender[i].gameObject.GetComponent<MarkToSetSameSortingLayerAsParent>();
                        if (tempMarkToSetSameSortingLayerAsParent != null)
                        {
                            tempAddSortingOrder = tempMarkToSetSameSortingLayerAsParent.SortingNumber;
                            if (tempMarkToSetSameSortingLayerAsParent.isSetAllChildren)
                            {
                                // With isSetAllChildren on, every renderer under the marked object
                                // is listed to receive the marker's offset too.
                                tempSetFatherRenderList.AddRange(tempMarkToSetSameSortingLayerAsParent.gameObject.GetComponentsInChildren<Renderer>().ToList());
                            }
                        }
                        // For a listed renderer, the nearest marker at or above it supplies the
                        // offset, so a renderer with its own marker keeps its own number.
                        if (tempSetFatherRenderList.Contains(tempRender[i]))
                        {
                            // For example base 13 and SortingNumber 2 give a sortingOrder of 15
                            // for the marked object and each renderer it covers.
                            tempAddSortingOrder = tempRender[i].gameObject.GetComponentInParent<MarkToSetSameSortingLayerAsParent>().SortingNumber;
                        }
                        // Unmarked renderers that no marker covers get the base order with an
                        // offset of 0.
                        tempRender[i].sortingOrder = sortingLayer + tempAddSortingOrder;
                    }
                }
            }
            catch (System.Exception e)
            {
                // The error is logged only while a conversation is active, since the message reads
                // the current conversation state.
                if (DialogueManager.CurrentConversationState != null)
                {
                    string tempMsg = e.ToString() + "\nDialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" +GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + commandName + "函式時可能發生createObj不存在(原因未知)而要Set的物件為:" + GetParameter(1, null) + ",parameters[" + GetParameters() + "]";
                    GlobalFuncs.SystemMsgAddWords(tempMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(tempMsg);
                }

            }
            #endregion
            // Stop ends the sequencer command after the wait and sorting, whether or not the steps
            // above succeeded.
            Stop();
        }
        // Start is called before the first frame update
        protected void Start()
        {
            
            // The coroutine runs only until its first wait here, so FinishAddFunc below runs
            // before setObj is reactivated and before any sorting changes.
            StartCoroutine(SortLayer(sortingLayerName, sortingLayer));
            // Subclass finishing step; it sees createObj, theUiView and the parsed flags exactly
            // as Awake left them.
            FinishAddFunc();
        }
    }
}
