/*
 * Sequencer command built on SequencerCommandSetParent that puts a preloaded sprite onto the
 * created object's Image. Awake sets the file name and the transparent-on-create flag before
 * handing control to the base Awake, and FinishAddFunc does the sprite work. The sprite name from
 * the second parameter must be a key in GlobalValues.GameObjs.SprResLoadDic; it may then be
 * rewritten by the player's time of day and by the language setting, and each rewrite reverts if
 * its variant is not loaded. Names with the CG, HCG or AQCG prefix are recorded in the achievement
 * CG list, then the sprite is assigned, sized natively and made fully opaque.
 */
using PixelCrushers.DialogueSystem;
using System;
using UnityEngine;
using UnityEngine.UI;



namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    /// <summary>
    /// 設定母物件與附帶的子物件圖片,需確保ＦＩＬＥ與ＬＯＧＩＣ做ＫＥＥＰ正常
    /// </summary>
    public class SequencerCommandSetImage : SequencerCommandSetParent
    {
        /// <summary>
        /// Holds the sprite name; FinishAddFunc overwrites it with any time and language variants,
        /// so it ends up as the key actually used.
        /// </summary>
        private string imgName = "";

        #region 覆寫
        protected override void Awake()
        {
            // Both values are set before base.Awake so they are already in place when the base
            // Awake runs.
            fileName = "SetImage".ToLower();

            isSetTransparentInCreate = true;
            base.Awake();
        }

        protected override void FinishAddFunc()
        {
            // A null second parameter goes to the error branch at the end, and no sprite is shown.
            imgName = GetParameter(1);
            if (imgName != null)
            {
                // Lookups use the lowercased name; the base name must be loaded even when a
                // variant is used later, otherwise the method logs the problem and returns.
                if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey(imgName.ToLower()))
                {
                    string tmpMesg = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為["
                                     + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式未找到第2個參數所指定的外讀物件:" + imgName + ",parameters["
                                     + GetParameters() + "]";
                    GlobalFuncs.SystemMsgAddWords(tmpMesg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(tmpMesg);
                    return;
                }
                else
                {
                    if (isTimeChange)
                    {
                        string lastStrs = imgName.Substring(imgName.Length - 2, 2);

                        // A TimeNow exactly equal to TIME_NOW_BG_VALUE_1 matches this first branch
                        // and gets "01", not "02".
                        if (GlobalValues.GameValues.PlayerData.TimeNow <= GlobalValues.TimeStateValues.TIME_NOW_BG_VALUE_1)
                        {
                            lastStrs = "01";
                        }
                        else if (GlobalValues.GameValues.PlayerData.TimeNow >= GlobalValues.TimeStateValues.TIME_NOW_BG_VALUE_1
                             && GlobalValues.GameValues.PlayerData.TimeNow < GlobalValues.TimeStateValues.TIME_NOW_BG_VALUE_2)
                        {
                            lastStrs = "02";
                        }
                        else if (GlobalValues.GameValues.PlayerData.TimeNow >= GlobalValues.TimeStateValues.TIME_NOW_BG_VALUE_2)
                        {
                            lastStrs = "03";
                        }
                        string noTimeName = imgName;
                        // The last two characters are treated as a time suffix and replaced; for
                        // example "bg_room01" becomes "bg_room02" when TimeNow is above
                        // TIME_NOW_BG_VALUE_1 but below TIME_NOW_BG_VALUE_2.
                        imgName = imgName.Substring(0, imgName.Length - 2) + lastStrs;

                        // The miss is logged and the name before the time change is used instead.
                        if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey(imgName.ToLower()))
                        {
                            string tmpMesg = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為["
                                             + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式未找到第2個參數所指定的外讀物件:" + imgName + "此檔名是經過[時間]變化之後,parameters["
                                             + GetParameters() + "]";
                            GlobalFuncs.SystemMsgAddWords(tmpMesg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(tmpMesg);
                            imgName = noTimeName;
                        }
                    }

                    // Any language other than "Default" appends "_" plus the setting, so "title"
                    // with "en" looks up "title_en"; this runs after the time change, so both
                    // suffixes can combine.
                    if (IsLanguage && GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE) != "Default")
                    {

                        string noLangName = imgName;
                        imgName = imgName + "_" + GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE);
                        if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey(imgName.ToLower()))
                        {
                            string tmpMesg = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為["
                                             + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式未找到第2個參數所指定的外讀物件:" + imgName + "此檔名是經過[語言]變化之後,parameters["
                                             + GetParameters() + "]";
                            GlobalFuncs.SystemMsgAddWords(tmpMesg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(tmpMesg);
                            imgName = noLangName;
                        }
                    }

                    // The prefix before the first underscore is compared case-sensitively, so
                    // "CG_01" counts but "cg_01" does not; a name without an underscore is
                    // compared whole.
                    var regName = imgName.Split('_')[0];
                    if (regName == "CG" || regName == "HCG" || regName == "AQCG")
                    {//舊限制在CG文件的才會解開成就檔值
                        // This check uses the name in its original case, while sprite lookups are
                        // lowercased; a failed write is only logged, and the image is still shown.
                        if (!GlobalValues.GameValues.AchievementData.CGList.Contains(imgName))
                        {
                            var cgData = imgName;
                            try
                            {
                                GlobalValues.GameValues.DataManager.AddAchivementDataList(GlobalValues.GameValues.AchievementData.CGList, cgData);
                            }
                            catch (Exception ex)
                            {
                                string tmpMesg = ex + "\nDialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為["
                                                 + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用SetImage函式放圖片[" + cgData + "]要寫入成就檔時出現無法寫入狀況,parameters["
                                                 + GetParameters() + "]";
                                GlobalFuncs.SystemMsgAddWords(tmpMesg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                                Debug.LogError(tmpMesg);
                            }
                        }
                    }
                    // A time or language variant reported missing above has already fallen back
                    // to the name before that change.
                    Sprite loadSpriteObj = GlobalValues.GameObjs.SprResLoadDic[imgName.ToLower()];

                    // createObj comes from the base class; the first Image on it or its children
                    // gets the sprite, and SetNativeSize resizes that Image to the sprite's pixel
                    // size.
                    var createImageObj = createObj.GetComponentInChildren<Image>();
                    createImageObj.sprite = loadSpriteObj;
                    createImageObj.SetNativeSize();
                    // Opacity is raised only after the sprite and size are in place;
                    // isSetTransparentInCreate was set to true in Awake.
                    createObj.GetComponent<CanvasGroup>().alpha = 1;
                }
            }
            else
            {

                // Reached only when the second parameter is null.
                string tmpMesg = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為["
                             + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式未使用第1個參數,parameters["
                             + GetParameters() + "]";
                GlobalFuncs.SystemMsgAddWords(tmpMesg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(tmpMesg);
            }

        }
        #endregion
    }
}
