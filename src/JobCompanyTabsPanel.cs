/*
 * Tracks whether the job company tabs are open and refreshes the per-job icons each time they are
 * shown. OnEnable sets IsinJobTabPanel and, for each job ID in JobIDSetNormalIconDict, shows child
 * 1 of its transform when the player holds that job and child 0 when not. OnDisable clears the
 * flag and, outside the tutorial, closes any running conversation and points DialogueManager back
 * to the AVG panel's StandardDialogueUI.
 */
using PixelCrushers.DialogueSystem;
using RotaryHeart.Lib.SerializableDictionary;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class JobCompanyTabsPanel : MyMonoBehaviour
{
    [System.Serializable]
    public class JobIDSetIconDictClass : SerializableDictionaryBase<int, Transform> { };
    /// <summary>
    /// Maps job IDs to icon transforms; each transform must have at least two children.
    /// </summary>
    public JobIDSetIconDictClass JobIDSetNormalIconDict;

    private void OnDisable()
    {
        GlobalValues.GameValues.IsinJobTabPanel = false;

        if (!GlobalValues.GameValues.IsInTutorial)
        {
            if (DialogueManager.currentConversationState != null)
            {
                DialogueManager.ConversationController.Close();
                DialogueManager.dialogueUI = GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<StandardDialogueUI>();
            }
        }
    }

    public void OnEnable()
    {
        GlobalValues.GameValues.IsinJobTabPanel = true;

        foreach (KeyValuePair<int, Transform> element in JobIDSetNormalIconDict)
        {
            if (GlobalValues.GameValues.PlayerData.HasJobList.Find(x => x.ID == element.Key) != null)
            {
                element.Value.GetChild(0).gameObject.SetActive(false);
                element.Value.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                element.Value.GetChild(0).gameObject.SetActive(true);
                element.Value.GetChild(1).gameObject.SetActive(false);
            }
        }
    }
}
