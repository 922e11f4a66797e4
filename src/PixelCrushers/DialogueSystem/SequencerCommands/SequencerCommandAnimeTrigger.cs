namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    using UnityEngine;

    //Use in CONVERSATION or Sequencer
    public class SequencerCommandAnimeTrigger : SequencerCommand
    {
        /// <summary>
        /// Fires a trigger on the Animator of the portrait image in the panel that shows the
        /// current subtitle, then stops at once.
        /// </summary>
        public void Awake()
        {
            StandardDialogueUI _standardDialogueUi = DialogueManager.dialogueUI as StandardDialogueUI;
            Subtitle subtitle = DialogueManager.currentConversationState.subtitle;
            DialogueActor actor;
            StandardUISubtitlePanel _selectedPanel = _standardDialogueUi.conversationUIElements.standardSubtitleControls.GetPanel(subtitle, out actor);
            string _triggerName = GetParameter(0);
            Animator _anima = _selectedPanel.portraitImage.GetComponent<Animator>();
            // The trigger fires only when the Animator has a trigger parameter of that name; otherwise an error is
            // logged.
            if (System.Array.Exists(_anima.parameters, p => p.name == _triggerName && p.type == AnimatorControllerParameterType.Trigger)) _anima.SetTrigger(_triggerName);
            else Debug.LogError(("[" + speaker.name + "]沒有動畫Trigger[" + _triggerName + "]"));

            Stop();
        }
    }
}
