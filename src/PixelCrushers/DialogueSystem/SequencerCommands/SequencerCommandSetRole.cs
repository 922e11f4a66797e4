/*
 * Runs after the inherited placement step and starts animations on the created object. Each
 * '&'-separated name in Anime, optionally given a language suffix, is played on every Animator
 * layer under createObj that holds a state of that name. A name found on no layer is reported as
 * an error.
 */
using UnityEngine;
using DG.Tweening;
using Doozy.Engine.UI;
using Spine.Unity;
using Spine;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public class SequencerCommandSetRole : SequencerCommandSetParent
    {
        protected override void FinishAddFunc()
        {
            if (Anime != "")
            {
                string[] animeArray = Anime.Split('&');
                for (int i = 0; i < animeArray.Length; i++)
                {
                    if (IsLanguage)//這裡因為只有在DS/Sequencer才可以呼叫,所以selected的資訊是DS/Sequencer的,因此不去用selectInx來呼叫
                    {
                        // The suffix is written back into the array, so with language "en" the
                        // name "Idle" is searched for, played and reported as "Idle_en".
                        animeArray[i] = animeArray[i] + "_" + GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE);
                    }
                    // GetComponentsInChildren includes createObj itself but skips inactive
                    // objects, so an Animator on a disabled child never counts.
                    Animator[] animatorArray = createObj.transform.GetComponentsInChildren<Animator>();
                    bool hasState = false;
                    for (int q = 0; q < animatorArray.Length; q++)
                    {
                        int layerCount = animatorArray[q].layerCount;
                        for (int j = 0; j < layerCount; j++)
                        {
                            // Every matching layer of every Animator is played, not only the first
                            // one, and the lookup uses the hash of the exact state name.
                            if (animatorArray[q].HasState(j, Animator.StringToHash(animeArray[i])))
                            {
                                animatorArray[q].Play(animeArray[i], j);
                                hasState = true;
                            }
                        }
                    }
                    if (!hasState)
                    {
                        string str = "\nDialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + commandName + ":所有Layer都沒有動畫[" + animeArray[i] + "]";
                        GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(str);
                    }
                }
            }
        }
    }
}
