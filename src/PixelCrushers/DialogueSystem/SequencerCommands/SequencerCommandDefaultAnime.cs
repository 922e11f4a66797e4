/*
 * Plays a named Animator state on the portrait image of one subtitle panel, then stops at once.
 * The second parameter chooses the panel. A number indexes the dialogue UI's subtitle panel list.
 * A name is matched against the DialogueActor components under this object's first child. When the
 * parameter is missing, the panel that the current subtitle uses is taken. The state is played on
 * every Animator layer that contains it.
 */
namespace PixelCrushers.DialogueSystem.SequencerCommands {
    using UnityEngine;
    using DG.Tweening;

    using Doozy.Engine.UI;

    /// <summary>
    /// Plays an animator state on the portrait image of a subtitle panel. Parameters: state name, [panel number or actor name].
    /// </summary>
    public class SequencerCommandDefaultAnime : SequencerCommand
    {

        public void Awake() {
            StandardDialogueUI dialogueUI = DialogueManager.dialogueUI as StandardDialogueUI;
            Subtitle subtitle = DialogueManager.currentConversationState.subtitle;
            DialogueActor actor;
            StandardUISubtitlePanel targetPanel=null;
            string key = GetParameter(0);
            
            int panmap;
            // GetParameter(1) is null when no second parameter was given, which sends control to
            // the GetPanel branch at the bottom.
            if (GetParameter(1) != null) {
                // A negative or too-large index throws inside the try. The exception is logged and
                // targetPanel stays null.
                if (int.TryParse(GetParameter(1), out panmap)) {
                    try {
                        targetPanel = DialogueManager.DisplaySettings.dialogueUI.GetComponent<StandardDialogueUI>().conversationUIElements.subtitlePanels[panmap];
                    } catch (System.Exception exc) {
                        Debug.LogError(exc.ToString()+"\nAninme第二參數輸入了不能讀取的數字,可能超過subtitle數量也可能負數");
                    }
                } else {
                    // Each child of this object's first child is expected to carry a
                    // DialogueActor. Actor names are compared without regard to case.
                    Transform subTitleList = transform.GetChild(0);
                    int subTitleListL = subTitleList.childCount;
                    bool haveTarget = false;
                    for (int i = 0; i < subTitleListL; i++) {
                        if (subTitleList.GetChild(i).GetComponent<DialogueActor>().actor.ToLower() == GetParameter(1).ToLower()) {
                            // The panel number enum is printed, split on "Panel", and its last
                            // piece is parsed. For example, a value printing as "Panel2" gives 2.
                            // A value with no number after "Panel" fails TryParse, and the search
                            // moves on to the next child.
                            string[] res = System.Text.RegularExpressions.Regex.Split(subTitleList.GetChild(i).GetComponent<DialogueActor>().standardDialogueUISettings.subtitlePanelNumber.ToString(), "Panel", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                            haveTarget = int.TryParse(res[res.Length-1],out panmap);
                            if (haveTarget) {
                                break;
                            }
                        }
                    }
                    if (haveTarget) {
                        targetPanel = DialogueManager.DisplaySettings.dialogueUI.GetComponent<StandardDialogueUI>().conversationUIElements.subtitlePanels[panmap];
                    } else {
                        Debug.LogError(GetParameter(1)+"不存在場上任一subtitle");
                    }
                }
            } else {
                // GetPanel picks the panel for the current subtitle's speaker. The actor it
                // outputs is not used afterwards.
                targetPanel=dialogueUI.conversationUIElements.standardSubtitleControls.GetPanel(subtitle, out actor);
            }
            
            // targetPanel is used without a null check, so the earlier error paths that leave it
            // null end in an exception here.
            Animator animePart = targetPanel.portraitImage.GetComponent<Animator>();
            int animeLayerCount=animePart.layerCount;
            bool haveAnime = false;
            // Every layer that has the state plays it, so one name can drive several layers at
            // once. The error is logged on the last layer only when no layer matched. An Animator
            // with zero layers logs nothing.
            for (int i = 0; i < animeLayerCount; i++) {
                if (animePart.HasState(i, Animator.StringToHash(key))) {
                    animePart.Play(key, i);
                    haveAnime = true;
                }
                if (i == animeLayerCount-1 && !haveAnime) {
                    Debug.LogError("[" + animePart.transform.parent.name + "]所有Layer都沒有動畫[" + key + "]");
                }
            }
            // Stop is called right after Play is issued. The animation keeps running on the
            // Animator after the command ends.
            Stop();
        }
    }

}
