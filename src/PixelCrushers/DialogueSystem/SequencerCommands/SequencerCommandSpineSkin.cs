/*
 * Switches a Spine character's skin from a dialogue sequence. Start resolves the subject, reads an
 * optional skin=name parameter that defaults to "default", and looks up the SkeletonMecanim under
 * the subject. When the skeleton data contains that skin, it builds one delegate and hands it to
 * GlobalFuncs.RunMyCoroutine on the subject. That delegate first reinitializes the skeleton with
 * the new skin, then reapplies the slot attachments and alphas stored in the AVGBeforeNewSkinSlot
 * dictionaries. The command stops right after scheduling, without waiting for the delegate.
 */
using UnityEngine;
using Spine.Unity;
using System.Text.RegularExpressions;
using UnityEngine.Events;
using System.Collections.Generic;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
	[AddComponentMenu("")] // Use this attribute to omit from menu, but keep script on same GameObject.
    public class SequencerCommandSpineSkin : SequencerCommand
    {
        private Transform subject;
        private Dictionary<string, string> varDict = new Dictionary<string, string>();
        private string commandName;

        public void Start()
        {
            var array = Regex.Split(this.GetType().Name, "SequencerCommand", RegexOptions.IgnoreCase);
            commandName = array[array.Length - 1];

            try
            {
                subject = GetSubject(0);
            }
            catch (System.Exception e)
            {
                GlobalFuncs.ErrorLog("Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + commandName + "函式的Tag錯誤[" + GetParameter(0, null) + "]\nparameters[" + GetParameters() + "]" + e.ToString());
                // A failed lookup ends the command immediately instead of continuing with a null
                // subject.
                Stop();
                return;
            }

            if (subject == null)
            {
                GlobalFuncs.ErrorLog("Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + commandName + "Tag物件不存在" + "parameters[" + GetParameters() + "]");
                Stop();
                return;
            }

            varDict.Add("skin", "default");
            // Parameter 0 is the subject and later ones are key=value pairs; only the skin key is
            // recognised.
            int parameterCount = GetParameters().Split(',').Length;
            for (int i = 1; i < parameterCount; i++)
            {
                string[] value = GetParameter(i, null).Split('=');
                string key = value[0].ToLower();
                if (varDict.ContainsKey(key))
                {
                    varDict[key] = value[1];
                }
            }
            string skin = varDict["skin"];
            SkeletonMecanim skelM = subject.GetComponentInChildren<SkeletonMecanim>();
            if (skelM == null)
            {
                // Only logged; execution falls through to the Stop at the end.
                GlobalFuncs.ErrorLog("Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + commandName + "所用的物件裡沒有SkeletonMecanim," + "prameters[" + GetParameters() + "]" + "parameters[" + GetParameters() + "]");
            }
            else
            {
                bool isSkinExist = false;
                // An empty starting delegate gives Combine a non-null base, so when the skin is
                // missing the scheduled action does nothing.
                UnityAction unityAction = () =>
                {

                };
                if (skelM.skeleton.Data.FindSkin(skin) != null)
                {
                    isSkinExist = true;
                    UnityAction part1UnityAction = () =>
                    {
                        skelM.initialSkinName = skin;
                        skelM.Initialize(true);//需要true來Overwrite intialize來改變角色搭配，不然的話重讀入看起來不會有新的角色搭配
                    };
                    // Delegate.Combine keeps call order, so the reinitialize step runs before the
                    // slot restore. In the reverse order, Initialize would wipe out the restored
                    // attachments and alphas.
                    unityAction = (UnityAction)System.Delegate.Combine(unityAction, part1UnityAction);
                }
                else
                {
                    isSkinExist = false;
                    GlobalFuncs.ErrorLog("Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + commandName + "呼叫[" + skelM.transform.parent.name + "]的skin[" + skin + "]名字不存在");
                }

                if (isSkinExist)
                {
                    UnityAction part2UnityAction = () =>
                    {
                        // Stored slot states are keyed by SkeletonDataAsset name and then by slot
                        // name, so every character built from the same asset reads the same
                        // records.
                        string skeletonDataAssetName = skelM.SkeletonDataAsset.name;
                        //-------Alpha與slot,attachment模式
                        foreach (var slot in skelM.skeleton.Slots)
                        {
                            if (GlobalValues.GameValues.AVGBeforeNewSkinSlotAttachmentDict.ContainsKey(skeletonDataAssetName) && GlobalValues.GameValues.AVGBeforeNewSkinSlotAttachmentDict[skeletonDataAssetName].ContainsKey(slot.ToString()))
                            {
                                // Replaces the attachment the new skin chose with the one last
                                // recorded for this slot, which may be null and then keeps the
                                // slot hidden.
                                slot.Attachment = GlobalValues.GameValues.AVGBeforeNewSkinSlotAttachmentDict[skeletonDataAssetName][slot.ToString()];
                            }
                            if (GlobalValues.GameValues.AVGBeforeNewSkinSlotAlphaDict.ContainsKey(skeletonDataAssetName) && GlobalValues.GameValues.AVGBeforeNewSkinSlotAlphaDict[skeletonDataAssetName].ContainsKey(slot.ToString()))
                            {
                                slot.A = GlobalValues.GameValues.AVGBeforeNewSkinSlotAlphaDict[skeletonDataAssetName][slot.ToString()];
                            }
                        }
                    };
                    unityAction = (UnityAction)System.Delegate.Combine(unityAction, part2UnityAction);
                }
                // The delegate captures skelM and skin, so it still works after the Stop below
                // ends this command; 0.01f is passed to RunMyCoroutine along with it.
                GlobalFuncs.RunMyCoroutine(subject.gameObject, unityAction, 0.01f);
            }
            Stop();
        }
    }
}
