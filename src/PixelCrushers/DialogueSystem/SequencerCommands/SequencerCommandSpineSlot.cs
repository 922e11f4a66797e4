/*
 * Fades one named slot of a Spine skeleton from a dialogue sequence, and can hide or restore its
 * attachment. Start resolves the subject, reads the slot, alpha, alphaduration and active options,
 * finds the SkeletonMecanim, and searches its slots for a case-insensitive name match. On a match
 * it tweens the slot's alpha with DOTween and stores the slot's first-seen attachment in
 * SpineAttachmentDict, so a later active=1 can bring it back. It also writes the resulting alpha
 * and attachment into the AVGBeforeNewSkinSlot dictionaries, which the skin command reapplies
 * after a skin change. The tween's completion, or the component's destruction, ends the command.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using Spine;
using Spine.Unity;
using DG.Tweening;
using System.Collections.Generic;
using System.Globalization;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    [AddComponentMenu("")] // Use this attribute to omit from menu, but keep script on same GameObject.
    public class SequencerCommandSpineSlot : SequencerCommand
    {
        Transform subject;
        /// <summary>
        /// The slot found by the name match; read and written by the tween's getter and setter and
        /// by OnDestroy.
        /// </summary>
        Spine.Slot slot;
        string slotName = "";
        Tween tweener;
        Dictionary<string, string> varDict = new Dictionary<string, string>();
        string commandName;
        /// <summary>
        /// Target alpha; forced to 0 when active=0 and reapplied in OnDestroy.
        /// </summary>
        float alpha;
        float alphaDuration;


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
                GlobalFuncs.ErrorLog("Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + commandName + "函式的Tag錯誤[" + GetParameter(0, null) + "]" + "\nparameters[" + GetParameters() + "]" + e.ToString());
                Stop();
                return;
            }

            if (subject == null)
            {
                GlobalFuncs.ErrorLog("Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + commandName + "Tag物件[" + GetParameter(0, null) + "]不存在" + "parameters[" + GetParameters() + "]");
                Stop();
                return;
            }

            // Defaults are no slot name, full opacity, a 0.2-second fade and the attachment shown;
            // parameter values replace them only for these four keys.
            varDict.Add("slot", "");
            varDict.Add("alpha", "1");
            varDict.Add("alphaduration", "0.2");
            varDict.Add("active", "1");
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
            slotName = varDict["slot"];

            SkeletonMecanim skelM = subject.GetComponentInChildren<SkeletonMecanim>();
            if (skelM == null)
            {
                GlobalFuncs.ErrorLog("Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + commandName + "所用的物件裡沒有SkeletonMecanim(很可能是當你使用此語法時該呼叫容器已無物件或被改物件),目前容器抓到的物件名字為[" + subject.name + "],prameters[" + GetParameters() + "]");
                Stop();
                return;
            }
            string skeletonDataAssetName = skelM.SkeletonDataAsset.name;
            // Attachment records are grouped per SkeletonDataAsset name, and the group is created
            // on first use so later lookups by asset name always find it.
            if (!GlobalValues.GameValues.SpineAttachmentDict.ContainsKey(skeletonDataAssetName))
            {
                GlobalValues.GameValues.SpineAttachmentDict.Add(skeletonDataAssetName, new Dictionary<string, Attachment>());
            }
            bool isSlotNameExist = false;
            foreach (var s in skelM.skeleton.Slots)
            {
                //確認Skelton裡的各個Slot有無呼叫的slotName
                if (s.ToString().ToLower() == slotName.ToLower())
                {
                    // Slot.ToString returns the slot's name, so "Hair" and "hair" both match; only
                    // the first matching slot is handled because of the break below.
                    slot = s;
                    try
                    {
                        alphaDuration = float.Parse(varDict["alphaduration"], CultureInfo.InvariantCulture);
                        alpha = float.Parse(varDict["alpha"], CultureInfo.InvariantCulture);
                        if (tweener != null)
                        {
                            tweener.Kill(true);
                        }
                        // Fades slot.A from its current value to alpha over alphaDuration; for
                        // example, alpha=0 takes a fully shown slot from 1 to 0 in the default 0.2
                        // seconds.
                        tweener = DG.Tweening.DOTween.To(
                            () => slot.A,
                            x => slot.A = x,
                            alpha, alphaDuration);

                        tweener.OnComplete(OnComplete);
                        //對Attachment進行紀錄
                        if (!GlobalValues.GameValues.SpineAttachmentDict[skeletonDataAssetName].ContainsKey(slotName))
                        {
                            // Records the current attachment; if the slot shows none, it records
                            // the setup attachment named in the slot data, or null if there is
                            // neither. This runs only the first time the slot is seen, so later
                            // calls restore that first attachment.
                            Attachment attachment = (slot.Attachment == null) ? (slot.Data.AttachmentName == null) ? null : s.Skeleton.GetAttachment(slotName, slot.Data.AttachmentName) : slot.Attachment;
                            GlobalValues.GameValues.SpineAttachmentDict[skeletonDataAssetName].Add(slotName, attachment);
                        }
                        Attachment savedAttachment = null;
                        // Hiding: Kill(true) completes the tween, which fires OnComplete and Stop.
                        // Then alpha and slot.A are forced to 0 so the slot ends invisible with no
                        // attachment, and savedAttachment stays null.
                        if (varDict["active"] == "0")
                        {
                            slot.Attachment = null;
                            tweener.Kill(true);
                            alpha = 0;
                            slot.A = 0;
                        }
                        else
                        {
                            // Showing puts back the attachment recorded for this slot, which is
                            // null if the slot had none when first seen.
                            savedAttachment = GlobalValues.GameValues.SpineAttachmentDict[skeletonDataAssetName][slotName];
                            //改換Attachment的模式並非廣角模式,但也不是保存不忘記模式(因為如果是保存模式的話,不確定是否有Bug,不使用,重讀會直接仍是保存資料)
                            slot.Attachment = GlobalValues.GameValues.SpineAttachmentDict[skeletonDataAssetName][slotName];
                        }

                        if (!GlobalValues.GameValues.AVGBeforeNewSkinSlotAlphaDict.ContainsKey(skeletonDataAssetName))
                        {
                            GlobalValues.GameValues.AVGBeforeNewSkinSlotAlphaDict.Add(skeletonDataAssetName, new Dictionary<string, float>());
                        }
                        // Slot states are saved for the skin command to reapply. An empty slot
                        // name is never saved, and an existing entry is overwritten with the
                        // newest alpha.
                        if (slotName != "" && !GlobalValues.GameValues.AVGBeforeNewSkinSlotAlphaDict[skeletonDataAssetName].ContainsKey(slotName))
                        {
                            GlobalValues.GameValues.AVGBeforeNewSkinSlotAlphaDict[skeletonDataAssetName].Add(slotName, alpha);
                        }
                        else if (slotName != "")
                        {
                            GlobalValues.GameValues.AVGBeforeNewSkinSlotAlphaDict[skeletonDataAssetName][slotName] = alpha;
                        }
                        if (!GlobalValues.GameValues.AVGBeforeNewSkinSlotAttachmentDict.ContainsKey(skeletonDataAssetName))
                        {
                            GlobalValues.GameValues.AVGBeforeNewSkinSlotAttachmentDict.Add(skeletonDataAssetName, new Dictionary<string, Attachment>());
                        }
                        // The attachment saved here is null after active=0, so a later skin change
                        // leaves the slot hidden.
                        if (slotName != "" && !GlobalValues.GameValues.AVGBeforeNewSkinSlotAttachmentDict[skeletonDataAssetName].ContainsKey(slotName))
                        {
                            GlobalValues.GameValues.AVGBeforeNewSkinSlotAttachmentDict[skeletonDataAssetName].Add(slotName, savedAttachment);
                        }
                        else if (slotName != "")
                        {
                            GlobalValues.GameValues.AVGBeforeNewSkinSlotAttachmentDict[skeletonDataAssetName][slotName] = savedAttachment;
                        }
                        isSlotNameExist = true;
                        break;
                    }
                    catch (System.Exception e)
                    {
                        string str = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + commandName + "函式的某項參數=後有可能並非數字或正確的字串所造成的錯誤" + ",parameters[" + GetParameters() + "]" + e.ToString();
                        GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(str);
                    }
                }
            }
            // Reached when no slot name matches, and also when the matching slot's parameters fail
            // to parse, since the flag is set only at the end of the try.
            if (!isSlotNameExist)
            {
                string str = "\nDialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id.ToString() + "]的節點在使用" + commandName + "呼叫[" + skelM.transform.parent.name + "]的Slot name[" + slotName + "]不存在";
                GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(str);
            }

        }

        private void OnComplete()
        {
            Stop();
        }
        /// <summary>
        /// If the component is destroyed mid-fade, the tween is completed and the target alpha
        /// applied, so the slot is not left partly faded.
        /// </summary>
        public void OnDestroy()
        {
            if (tweener != null && slot != null)
            {
                tweener.Kill(true);
                slot.A = alpha;
            }
            Stop();
        }
    }
}
