/*
 * Mute toggle button. On Awake it restores the saved mute setting and applies it to every audio
 * source; on each press it keeps the button sprite and PlayerPrefs in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnMute : MyMonoBehaviour
{

    Button btn;
    public Sprite[] btnImageArr;
    bool on = false;

    void Awake()
    {

        btn = CachedGameObject().GetComponent<Button>();
        string buff = PlayerPrefs.GetString("IsAudioMute");
        //有紀錄靜音資料?
        if (PlayerPrefs.HasKey("IsAudioMute"))
        {
            //讀取靜音資料
            if (buff == "1")
            {
                GlobalValues.AudioValues.IsAudioMute = true;
            }
            else
            {
                GlobalValues.AudioValues.IsAudioMute = false;
            }
        }
        else
        {
            // With no saved key, audio starts unmuted and a "0" entry is written so later runs
            // find it.
            GlobalValues.AudioValues.IsAudioMute = false;
            PlayerPrefs.SetString("IsAudioMute", "0");
            PlayerPrefs.Save();
        }
        //確認是否靜音中
        if (GlobalValues.AudioValues.IsAudioMute)
        {
            on = false;
        }
        else
        {
            on = true;
        }
        //靜音開啟或關閉狀態圖更換
        OnBtn();
    }

    public void OnBtn()
    {
        // on being false means this press turns muting on. After either branch, on is true exactly
        // when audio is muted.
        if (!on)//開啟
        {

            on = true;
            btn.image.sprite = btnImageArr[1];
            // Requires AudioPlayerObj to carry an AudioPlayer and btnImageArr to hold at least two
            // sprites.
            GlobalValues.AudioValues.AudioPlayerObj.GetComponent<AudioPlayer>().setMuteAll(true);
            PlayerPrefs.SetString("IsAudioMute", "1");

        }
        else //關閉
        {

            on = false;
            btn.image.sprite = btnImageArr[0];
            GlobalValues.AudioValues.AudioPlayerObj.GetComponent<AudioPlayer>().setMuteAll(false);
            PlayerPrefs.SetString("IsAudioMute", "0");

        }
        PlayerPrefs.Save();
    }

}
