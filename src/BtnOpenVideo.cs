/*
 * Starts the shared video player from a button, stopping the background music and resuming it when
 * the video ends. Each press installs a new end-of-video action and wires a skip button: the first
 * skip jumps to a set share of the length, the next one to the end. It also sets the video volume
 * from the settings and shows the video panels.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;

public class BtnOpenVideo : BtnCtrlParent
{
    /// <summary>
    /// Static, so the skip listener added by any earlier press, from any instance, can be removed
    /// before a new one is added.
    /// </summary>
    private static UnityEngine.Events.UnityAction skipAction;

    public override void OnBtn()
    {

        //停止背景音樂且做記錄
        string nowBGM = "";
        //播放視訊前做的事
        if (GlobalValues.GameObjs.AudioBGMCtrl != null)
        {
            // The BGM object's name must contain a bracketed part. For example, "BGM[Title]"
            // splits into "BGM", "Title" and "", and "Title" is kept.
            string[] temp = GlobalValues.GameObjs.AudioBGMCtrl.name.Split('[', ']');
            nowBGM = temp[1];
            GlobalValues.GameObjs.AudioBGMCtrl.Stop();
        }



        //移除監聽
        GlobalValues.GameValues.VideoPlayer.loopPointReached -= GlobalFuncs.VideoEndPlay; //先移除監聽，不管影片播完，針對強迫結束的變動設定
                                                                                          //增加影片播完觸發的事件
        GlobalFuncs.VideoEndAction = ()=> {
            //影片播完觸發
            if (nowBGM != "")
            {
                // nowBGM is captured by this closure. It stays empty when no BGM control existed,
                // so nothing is resumed.
                GlobalFuncs.PlayAudio("BGM", nowBGM); //播放被停止的背景音樂
            }
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.VideoBlock].SetActive(false);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.VideoPlayer].SetActive(false);
            // Frees the render texture's resources once the video has ended.
            GlobalValues.GameValues.VideoPlayer.targetTexture.Release();  //釋放Video之Render Texture
        };



        //回復btn
        Button btn = GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.VideoPlayer].GetComponentInChildren<Button>();
        // A press that jumped to the end left the button disabled, so each new video enables it
        // again.
        btn.interactable = true;

        //增加 防止點滑鼠聲音被跳掉到結尾
        UnityEngine.Events.UnityAction ua = () =>
        {

            // Example: a 120-second video with a skip share of 0.8 gives 96 seconds. A press
            // before that point jumps to 96 seconds; a press after it jumps to the end.
            double checkPoint = (GlobalValues.GameValues.VideoPlayer.length) * (GlobalValues.AVG_PARAMETER.GOOD_ENDING_SKIP_TIME_PERCENT);

            if (GlobalValues.GameValues.VideoPlayer.time < checkPoint)
            {
                GlobalValues.GameValues.VideoPlayer.time = checkPoint;
            }       
            else
            {
                GlobalValues.GameValues.VideoPlayer.time = GlobalValues.GameValues.VideoPlayer.length;
                btn.interactable = false; //按了後按鈕不給按
            }

            
        };
        // The listener from the previous press is removed before the new one is added.
        if (skipAction != null)
        {
            // The end-of-video listener above is removed before being added again, and the skip
            // listener is handled the same way here. Repeated presses therefore leave one of each,
            // not a growing stack of handlers.
            btn.onClick.RemoveListener(skipAction);
        }
        skipAction = ua;
        btn.onClick.AddListener(ua);

        //增加監聽
        GlobalValues.GameValues.VideoPlayer.loopPointReached += GlobalFuncs.VideoEndPlay; //影片播放結束後觸發

        //播影片
        float bgmVolumFin = (GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_BGM) * GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_ALL));
        // Track 0 volume is the BGM setting times the master setting; for example, 0.5 × 0.8 gives
        // 0.4.
        GlobalValues.GameValues.VideoPlayer.SetDirectAudioVolume(0, bgmVolumFin);

        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.VideoBlock].SetActive(true);
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.VideoPlayer].SetActive(true);
        // Hiding first and then showing makes the player's view run its show step from a hidden
        // state on every press.
        GlobalValues.GameValues.VideoPlayerUIView.Hide(true);
        GlobalValues.GameValues.VideoPlayerUIView.Show(false);
       
    }


}
