/*
 * Extends the SetParent command to put a loaded animation prefab inside the created view and play
 * named Animator states on it. Awake sets the file name and transparency flag before the base
 * Awake runs. The FinishAddFunc override looks up the second parameter in AnimeResLoadDic and
 * instantiates it. It moves the prefab's particle renderers to the UI layer, records hcg_ names
 * for achievements and parents the prefab under the view's MarkToGetGroupObj. Finally, it plays
 * each '&'-separated name from Anime on every Animator layer that has that state.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;
using System.Linq;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public class SequencerCommandSetAnime : SequencerCommandSetParent
    {
        protected override void Awake()
        {
            // Both fields are set before base.Awake so the base class sees them when it runs.
            fileName = "SetAnime".ToLower();
            isSetTransparentInCreate = true;//將ＵＩＶｉｅｗ立即設置此值
            base.Awake();
        }
        string animeName = "";
        protected override void FinishAddFunc()
        {
            // Parameter 1 serves as both the lower-cased lookup key and the name checked for hcg_
            // below.
            animeName = GetParameter(1);
            if (animeName != null)
            {
                if (!GlobalValues.GameObjs.AnimeResLoadDic.ContainsKey(animeName.ToLower()))
                {
                    string str = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title
                        + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式未找到第2個參數所指定的外讀物件:" + animeName;
                    GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(str);
                    return;
                };
                // Each run instantiates a new copy from the loaded prefab.
                GameObject anime = Object.Instantiate(GlobalValues.GameObjs.AnimeResLoadDic[animeName.ToLower()]);
                //把ＳＲ全部換成層級為ＵＩ材料
                ParticleSystemRenderer[] psrs = anime.GetComponentsInChildren<ParticleSystemRenderer>();
                // Every particle renderer is moved to the UI layer and given the sorting layer
                // name and order held by the base command.
                for (int i = 0; i < psrs.Length; i++)
                {
                    psrs[i].gameObject.layer = LayerMask.NameToLayer("UI");
                    psrs[i].sortingLayerName = sortingLayerName;
                    psrs[i].sortingOrder = sortingLayer;
                }
                if (createObj == null)
                {
                    string str = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title
                        + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式時可能發生createObj不存在(原因未知)而要Set的物件為:" + GetParameter(1);
                    GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(str);
                    return;
                }
                string hCGName = GetParameter(1);
                //為了成就 計算HCG
                if (hCGName.ToLower().Contains("hcg_"))
                {
                    GlobalValues.GameValues.DataManager.AddAchivementDataList(GlobalValues.GameValues.AchievementData.HSpineList, hCGName);
                }

                //取得表情容器
                MarkToGetGroupObj markToGetGoup = createObj.GetComponentInChildren<MarkToGetGroupObj>();
                //把表情放到容器中 
                anime.transform.SetParent(markToGetGoup.transform, false);
                //改變UIV透明值(也可以在play之後再改,試過兩種方法都可以)
                createObj.GetComponent<CanvasGroup>().alpha = 1;
                //取出參數的表情名稱
                if (Anime != "")
                {
                    // Example: Anime set to Smile&Blink, with IsLanguage on and a language setting
                    // value L, gives the state names Smile_L and Blink_L.
                    string[] animeNames = Anime.Split('&');
                    for (int j = 0; j < animeNames.Length; j++)
                    {
                        //(如果使用語言版本)處理animeName部分(繁中||日||英)=>所有表情都是[動畫名稱_語言]
                        if (IsLanguage)
                            animeNames[j] = animeNames[j] + "_" + GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE);


                        // Animators are gathered from all of createObj, so the new prefab and any
                        // existing children are searched. A state is played on every animator and
                        // layer that has it, not just the first.
                        Animator[] animators = createObj.transform.GetComponentsInChildren<Animator>();
                        bool find = false;//找不到不動作
                                          //播放指定動畫
                        for (int i = 0; i < animators.Length; i++)//for所有子物體的animator
                        {
                            for (int ii = animators[i].layerCount, iii = 0; iii < ii; iii++)//for物體的所有層別
                            {
                                if (animators[i].HasState(iii, Animator.StringToHash(animeNames[j])))
                                {
                                    animators[i].Play(animeNames[j], iii);
                                    find = true;
                                }
                            }
                        }
                        // A name found on no layer is reported, and the loop moves on to the next
                        // name.
                        if (!find)
                        {
                            string str = "\nDialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title
                            + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + ":所有Layer都沒有動畫[" + animeNames[j] + "]";
                            GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(str);
                        }
                    }
                }
            }
            else
            {
                string content = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title
                    + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式未使用第1個參數";
                GlobalFuncs.SystemMsgAddWords(content, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(content);
            }
        }
    }
}
