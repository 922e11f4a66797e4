/*
 * Plays a looping sound each time the object is enabled, either at once or after a delay that runs
 * as a coroutine on this object.
 */
using UnityEngine;
using UnityEngine.Events;

public class AnimeResetAudioPlayWithSoundy : MyMonoBehaviour
{

    public string Kind;
    public string AudioName;
    public float delay = 0; //在畫面出現多秒才執行播放        
    public float FadeIn = 0f;

    protected void OnEnable()
    {
        // Kind and AudioName are read when the action runs, so values other code sets before
        // enabling, or during the delay, take effect.
        UnityAction action = () =>
        {
            if (Kind != "" && AudioName != "")
            {
                GlobalFuncs.PlayAudio(Kind, AudioName, true, FadeIn, 0.5f);
            }
        };

        // Only an exact zero plays at once; any other value, such as 1.5, waits that many seconds
        // first.
        if (delay == 0)
        {
            action(); //直接播
        }
        else
        {
            //等時間播
            GlobalFuncs.RunMyCoroutine(CachedGameObject(), action, delay);
        }
    }
}
