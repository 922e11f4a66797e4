/*
 * Polls input every frame and routes it to the game's modes through shared GlobalValues state. In
 * an AVG conversation whose title ends, after its last '/', in a number or "Common", Ctrl or the
 * fast-forward button raises Time.timeScale and auto-advances text that has been read or is
 * otherwise allowed. In that conversation, the mouse wheel opens the log or continues the
 * dialogue. Right-click takes a screenshot, shows the talk frame again or closes the album view.
 * Other blocks handle Escape, Ctrl speed-up in fight, explore and running-time states, wheel zoom
 * while exploring, video speed, the mouse tip and stopping music after game over. Several blocks
 * write Time.timeScale, so the last block that matches in a frame decides its value.
 */
using DG.Tweening;
using Doozy.Engine;
using Doozy.Engine.UI;
using PixelCrushers.DialogueSystem;
using SCPE;
using System;
using System.Linq;
using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public class UpdateManager : MyMonoBehaviour
{
    bool isStartVideoTimeRecord = false;
    float VideoTimeRecordStartTime;
    /// <summary>
    /// Tracks whether the editor-only Q toggle is showing the god mode panel; it flips on each
    /// press.
    /// </summary>
    bool isGodMode = false;

    private void OnApplicationQuit()
    {
        if (GlobalValues.GameValues.IsLog )
        {
            // The log is the text of the Text component on the system message scroll view's
            // content object.
            string chatLogText = GlobalValues.GameObjs.SystemMsgScrollViewObj.GetComponent<ScrollRect>().content.gameObject.GetComponent<Text>().text;
            // Square brackets and hyphens keep the timestamp free of colons, which Windows file
            // names reject.
            DataManager.WriteLog("Log_" + System.DateTime.Now.ToString("yyyy-MM-dd[HH-mm-ss]") + ".file", chatLogText);
        }
    }

    void Update()
    {
        //在avg熱鍵 
        {
            //set the curretn conversation title to dialogueState
            if (DialogueManager.currentConversationState != null && GlobalValues.GameValues.IsInAVG && !GlobalValues.GameValues.IsInPlayerTypeNameMode)
            {
                //set the curretn conversation title
                string Title = DialogueManager.masterDatabase.GetConversation(DialogueManager.currentConversationState.subtitle.dialogueEntry.conversationID ).Title;
                // Only the last '/' segment counts; for a title "A/12", nowConverSationTitle is
                // "12" and titleID is 12.
                string[] titleSplit = Title.Split('/');
                string nowConverSationTitle = titleSplit[titleSplit.Length - 1];
                int titleID = -1;
                // TryParse sets titleID to 0 when it fails, so for "Common" the read-list check
                // below looks up ID 0, not -1.
                if (int.TryParse(nowConverSationTitle, out titleID) || nowConverSationTitle == "Common") {
                    if ((Input.GetKeyDown(KeyCode.LeftControl) || Input.GetKeyDown(KeyCode.RightControl)) )
                    {
                        // A fresh Ctrl press clears the pause flag, so pressing Ctrl again resumes
                        // skipping after the flag was set.
                        GlobalValues.GameValues.IsAVGCommandStopFastForwardAWhile = false;
                    }
                    //判斷是否達成閱讀條件
                    if ( (GlobalValues.GameValues.AchievementData.AVGList.Contains(titleID) || GlobalValues.GameValues.IsAlbumMood || GlobalValues.GameValues.IsFastForward) && !GlobalValues.GameValues.IsAVGScreenClose && !GlobalValues.GameValues.IsAVGSetting && !GlobalValues.GameValues.IsAVGLog && !GlobalValues.GameValues.IsAVGCommandStopFastForwardAWhile) {
                        GlobalValues.GameValues.PlayerHasThisAVG = true;
                        //如果有按ctrl快速前進
                        if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl) || GlobalValues.GameValues.BtnFastForwardOn )
                        {
                            GlobalValues.GameValues.KeyCtrlFastForwardOn = true;
                            // timeScale stays at the AVG fast-forward value until Ctrl and the
                            // button are released while the fast-forward toggle is off.
                            Time.timeScale = GlobalValues.AVG_PARAMETER.AVG_FAST_FORWARD;
                            // CouldFastForward works as a gate: it is cleared here and this class
                            // never sets it back, so no further step is queued until it is set
                            // true again.
                            if (GlobalValues.GameValues.CouldFastForward)
                            {
                                GlobalValues.GameValues.CouldFastForward = false;
                                // Disables the typewriter on the talk text, then advances the
                                // conversation only if the typewriter reports it is not playing.
                                UnityAction forwardTypeWriterDone = () => 
                                {
                                   new UnityAction(() =>
                                   {
                                        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponentInChildren<TextMeshProTypewriterEffect>().enabled = false;
                                   }).Invoke();

                                   if ( !GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponentInChildren<TextMeshProTypewriterEffect>().isPlaying )
                                   {
                                        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<StandardDialogueUI>().OnContinueConversation();
                                   }
                                };

                                // The step runs on the auto toggle's parent object after 0.1
                                // seconds, and any coroutine already running there is stopped
                                // first.
                                GameObject obj = GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleAuto].transform.parent.gameObject;
                                GlobalFuncs.StopMyAllCoroutine(obj);
                                GlobalFuncs.RunMyCoroutine(obj, forwardTypeWriterDone, 0.1f);
                            }
                        } else
                        {
                            // With the fast-forward toggle on, releasing Ctrl leaves timeScale and
                            // KeyCtrlFastForwardOn as they are.
                            if (!GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleFastForward].GetComponent<Toggle>().isOn) { 
                                Time.timeScale = 1;
                                GlobalValues.GameValues.KeyCtrlFastForwardOn = false;
                            }    
                        }
                    } else
                    //可以讓被ctrl關掉自動再開或手動開啟      
                    {
                        // When skipping is not allowed, the typewriter is enabled again, undoing
                        // the disable from the fast-forward step.
                        GlobalValues.GameValues.PlayerHasThisAVG = false;
                        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponentInChildren<TextMeshProTypewriterEffect>().enabled = true;
                    }
                    //new toggle code check mouse scroll settometopannel and goto next talk
                    float scrollData;
                    // Positive wheel values open the log through its button when that button is
                    // visible; negative values continue the conversation.
                    scrollData = Input.GetAxis("Mouse ScrollWheel");
                    if (scrollData > 0.0f) // forward
                    {
                        if (!GlobalValues.GameValues.IsAVGScreenClose && GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.BtnLog].activeInHierarchy && !GlobalValues.GameValues.IsAVGLog && !GlobalValues.GameValues.IsAVGSetting && !GlobalValues.GameValues.IsAlbumSpine) {
                            GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.BtnLog].GetComponent<Button>().onClick.Invoke();
                        }
                    }
                    else if (scrollData < 0.0f) // backwards
                    {
                        // Backward scrolling does not check IsAlbumSpine, so it advances the
                        // dialogue even while the album view is open.
                        if (!GlobalValues.GameValues.IsAVGScreenClose && !GlobalValues.GameValues.IsAVGLog && !GlobalValues.GameValues.IsAVGSetting )
                        {
                            GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<StandardDialogueUI>().OnContinueConversation();
                        }
                    }
                }
            } else
            {
                // Outside an AVG conversation both flags are cleared, but timeScale is not
                // touched, so it keeps the value it last had.
                GlobalValues.GameValues.PlayerHasThisAVG = false;
                GlobalValues.GameValues.KeyCtrlFastForwardOn = false;
            }

            //右鍵
            if (Input.GetMouseButtonUp(1) )
            {
                // Right-click acts only in AVG and outside name entry, log, setting and album
                // view. Both buttons can fire on the same release, because the talk-frame check
                // runs after the screenshot click.
                if ( !GlobalValues.GameValues.IsInPlayerTypeNameMode  && !GlobalValues.GameValues.IsAVGLog && !GlobalValues.GameValues.IsAVGSetting && !GlobalValues.GameValues.IsAlbumSpine && GlobalValues.GameValues.IsInAVG )
                {
                    if ( !GlobalValues.GameValues.IsAVGScreenClose && GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Btn_screenshot].activeInHierarchy ) 
                    { 
                        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Btn_screenshot].GetComponent<Button>().onClick.Invoke();
                    }
                    if ( GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.MenuAndTalkFrame].GetComponent<UIView>().IsHidden && GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Btn_FromScreenToShowAVGTalk].activeInHierarchy)
                    {
                        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Btn_FromScreenToShowAVGTalk].GetComponent<Button>().onClick.Invoke();
                    }
                }
                // The album view's close button is clicked whatever the other AVG states are.
                if (GlobalValues.GameValues.IsAlbumSpine )
                {
                    GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.AlbumBtnClose].GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
                }
            }
        }
    

        //for godmode event
        if ( Application.isEditor && Input.GetKeyDown(KeyCode.Q) )
        {
            // Editor only: the panel is shown or hidden through alpha and raycast blocking, not by
            // activating the object. When shown, it refreshes its data and logs each condition the
            // AVG Ctrl block checks.
            if ( isGodMode )
            {
                isGodMode = false;
                GlobalValues.GameObjs.GodModeObj.GetComponent<CanvasGroup>().alpha = 0;
                GlobalValues.GameObjs.GodModeObj.GetComponent<CanvasGroup>().blocksRaycasts = false;
            } else
            {
                isGodMode = true;
                GlobalValues.GameObjs.GodModeObj.GetComponent<CanvasGroup>().alpha = 1;
                GlobalValues.GameObjs.GodModeObj.GetComponent<CanvasGroup>().blocksRaycasts = true;
                GlobalValues.GameObjs.GodModeObj.GetComponentInChildren<SetParameterPanel>().updateNewData();

                Debug.Log("以下三個都需有東西以及true才能進avg ctrl");
                Debug.Log(" DialogueManager.currentConversationState(not null) :" + DialogueManager.currentConversationState);
                Debug.Log(" GlobalValues.GameValues.IsInAVG :" + GlobalValues.GameValues.IsInAVG);
                Debug.Log(" GlobalValues.GameValues.IsInPlayerTypeNameMode :" + GlobalValues.GameValues.IsInPlayerTypeNameMode);
                if (DialogueManager.currentConversationState != null)
                {
                    //set the curretn conversation title
                    string Title = DialogueManager.masterDatabase.GetConversation(DialogueManager.currentConversationState.subtitle.dialogueEntry.conversationID).Title;
                    string[] titleSplit = Title.Split('/');
                    string nowConverSationTitle = titleSplit[titleSplit.Length - 1];
                    Debug.Log("以下需要是數字或 Common才能進才能進avg ctrl");
                    Debug.Log("nowConverSationTitle:" + nowConverSationTitle);
                    int titleID = -1;
                    // Parsing works as in the AVG block, so a title that fails to parse logs the
                    // read-list result for ID 0.
                    int.TryParse(nowConverSationTitle, out titleID);

                    Debug.Log("三個其中一個任一是true即可進avg ctrl");
                    Debug.Log("GlobalValues.GameValues.AchievementData.AVGList.Contains(titleID):" + GlobalValues.GameValues.AchievementData.AVGList.Contains(titleID));
                }
                Debug.Log("GlobalValues.GameValues.IsAlbumMood :" + GlobalValues.GameValues.IsAlbumMood );
                Debug.Log("GlobalValues.GameValues.IsFastForward:"+ GlobalValues.GameValues.IsFastForward);
                Debug.Log("以下一定要false即可進avg ctrl");
                Debug.Log("GlobalValues.GameValues.IsAVGScreenClose :" + GlobalValues.GameValues.IsAVGScreenClose);
                Debug.Log("GlobalValues.GameValues.IsAVGSetting :" + GlobalValues.GameValues.IsAVGSetting);
                Debug.Log("GlobalValues.GameValues.IsAVGLog :" + GlobalValues.GameValues.IsAVGLog);
                Debug.Log("以下是時間推進可否按ctrl");
                Debug.Log("GlobalValues.GameValues.IsRunningTimeState :" + GlobalValues.GameValues.IsRunningTimeState);
                Debug.Log("以下是戰鬥與探索可否按ctrl");
                Debug.Log("GlobalValues.GameValues.IsFight :" + GlobalValues.GameValues.IsFight);
                Debug.Log("GlobalValues.GameValues.IsExploreMode :" + GlobalValues.GameValues.IsExploreMode);
            }
        }

        // The object is activated before Show is called. The key is ignored during the good end
        // animation.
        if (Input.GetKeyDown("escape") && !GlobalValues.GameValues.IsGoodEndAnimating)
        {
            //確認退出遊戲 port過來所以為了方便沒改代碼 遊戲其它地方是confirm但這個例外是confiirm ending 
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Panel_Confirm_Ending_Game].SetActive(true);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Panel_Confirm_Ending_Game].GetComponent<UIView>().Show();
        }

        // Fight and explore set timeScale every frame and override any AVG value set earlier in
        // this frame. For example, releasing Ctrl in a fight forces it back to 1.
        if (GlobalValues.GameValues.IsFight || GlobalValues.GameValues.IsExploreMode)
        {
            if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl) )
            {
                Time.timeScale = GlobalValues.FIGHT_PARAMETER.FIGHT_SPEED_UP;
            }
            else
            {
                Time.timeScale = 1;
            }

            //test 是否能左右戰鬥解析度
            if ( Application.isEditor && Input.GetKeyDown(KeyCode.A))
            {
                // Editor-only A key toggles the fight scene's test group object.
                GlobalValues.GameValues.FightManager.FightScene.GroupTestModeObj.SetActive(!GlobalValues.GameValues.FightManager.FightScene.GroupTestModeObj.activeInHierarchy);
            }

            //在探索滑鼠滾輪縮放解析度
            if (GlobalValues.GameValues.IsExploreMode && !GlobalValues.GameValues.IsFight && !GlobalValues.GameValues.IsInTutorial)
            {
                // The wheel delta is added to the scrollbar value and clamped to 0..1; for
                // example, 0.95 plus 0.1 becomes 1, and 0.05 minus 0.1 becomes 0.
                float val = GlobalValues.GameValues.ExploreManager.MouseScrollBar.value + Input.GetAxis("Mouse ScrollWheel");
                if (val > 1) 
                { 
                    val = 1; 
                } else if (val < 0)
                {
                    val = 0;
                }
                GlobalValues.GameValues.ExploreManager.MouseScrollBar.value = val;
            }        
        }


        // During the good end animation, the settings button is hidden again in any frame where it
        // is active.
        if (GlobalValues.GameValues.IsGoodEndAnimating && GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].activeInHierarchy)
        {
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(false);
        }
              

        //test run time state
        if (GlobalValues.GameValues.IsRunningTimeState)
        {
            // Same rule as in fight: this runs after that block, so in the running-time state it
            // decides timeScale for the frame.
            if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
            {
                Time.timeScale = GlobalValues.FIGHT_PARAMETER.FIGHT_SPEED_UP;
            }
            else
            {
                Time.timeScale = 1;
            }
        }
        // The null and ContainsKey checks avoid an exception when the dictionary or the video
        // entry is absent.
        if ( GlobalValues.GameObjs.MainPanelObjsDict != null && GlobalValues.GameObjs.MainPanelObjsDict.ContainsKey(GlobalValues.GameObjs.MainPanelObjsDict_ENUM.VideoPlayer) && GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.VideoPlayer].activeInHierarchy ){
            //有正在撥影片
            if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl) || Input.GetMouseButton(0) )
            {
                // Holding Ctrl or the left mouse button plays the video at the fast-forward rate;
                // releasing both sets the speed back to 1.
                GlobalValues.GameValues.VideoPlayer.playbackSpeed = GlobalValues.GAME_PARAMETER.VEDUO_FAST_FORWARD;
            }else
            {
                GlobalValues.GameValues.VideoPlayer.playbackSpeed = 1;
            }
        }
        

        //滑鼠docu resize追蹤
        if (GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.MouseTip].activeInHierarchy )
        {
            // The mouse tip is moved to the cursor's UI position every frame it is active.
            GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.MouseTip].GetComponent<RectTransform>().anchoredPosition = GlobalFuncs.GetMousePositionInUI();
        }


        //遊戲為關閉時停止遊戲背景音樂，疑難排除
        if ( GlobalValues.GameValues.isGameOver && GlobalValues.GameObjs.AudioBGMCtrl != null )
        {
            // Stop is called again every frame while isGameOver is set.
            GlobalValues.GameObjs.AudioBGMCtrl.Stop();
        }
    }
}
