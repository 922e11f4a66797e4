/*
 * Resets language, resolution, talk, volume and auto-wait settings to their defaults when pressed,
 * writing each one through GlobalFuncs.SetSettingValue. Fullscreen is switched on at once, but the
 * resolution change is queued as a coroutine on this object that runs after 0.1 seconds. Once the
 * stored values have changed, the settings panel is flagged as coming from a reset and run through
 * OnEnable so its controls reload. The UI language text is then reapplied on both the start menu
 * and the in-game UI.
 */
using UnityEngine;
using UnityEngine.Events;


public class BtnSettingReset : BtnCtrlParent
{
    /// <summary>
    /// Settings panel that is refreshed at the end of OnBtn; if it is unassigned, the IsFromReset
    /// write throws.
    /// </summary>
    public SettingOtherPanel panel;

    public override void OnBtn()
    {
        GlobalFuncs.SetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE, GlobalFuncs.GetDefaultLanguage());

        Screen.fullScreen = true;
        UnityAction setResolutionEvent = new UnityAction(() =>
        {
            //fullscreen WH
            Screen.SetResolution(GlobalValues.SETTING_PARAMETER.ResolutionList[GlobalValues.SETTING_PARAMETER.DEFAULT_RESOLUTION_INDEX].Item1, GlobalValues.SETTING_PARAMETER.ResolutionList[GlobalValues.SETTING_PARAMETER.DEFAULT_RESOLUTION_INDEX].Item2, true);
        });
        // Stops any coroutine still pending on this object before queuing the delayed resolution
        // change, so repeated presses don't stack.
        GlobalFuncs.StopMyAllCoroutine(this.CachedGameObject());
        GlobalFuncs.RunMyCoroutine(this.CachedGameObject(), setResolutionEvent , 0.1f);

        // The stored index is written right away, even though the resolution itself is applied 0.1
        // seconds later.
        GlobalFuncs.SetSettingValue<int>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.RESOLUTION_INDEX, GlobalValues.SETTING_PARAMETER.DEFAULT_RESOLUTION_INDEX);
        GlobalFuncs.SetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_FRAME_ALPHA, GlobalValues.SETTING_PARAMETER.DEFAULT_TALK_FRAME_ALPHA);

        GlobalFuncs.SetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_SPEED, GlobalValues.SETTING_PARAMETER.DEFAULT_TALK_SPEED);
        // Characters per second has no default constant of its own and takes element 1 of the
        // default talk speed range array.
        GlobalFuncs.SetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_CPS, GlobalValues.SETTING_PARAMETER.DEFAULT_TALK_SPEED_RANGE_ARR[1]);

        GlobalFuncs.SetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_ALL, GlobalValues.SETTING_PARAMETER.DEFAULT_VOLUME_ALL);
        GlobalFuncs.SetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_BGM, GlobalValues.SETTING_PARAMETER.DEFAULT_VOLUME_BGM);
        GlobalFuncs.SetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_SOUND, GlobalValues.SETTING_PARAMETER.DEFAULT_VOLUME_SOUND);
        GlobalFuncs.SetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.AUTO_WAIT_SPEED, GlobalValues.SETTING_PARAMETER.DEFAULT_AUTO_WAIT_SPEED);
        GlobalFuncs.SetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_VOICE, GlobalValues.SETTING_PARAMETER.DEFAULT_VOLUME_VOICE);
        //set panel value with local data
        panel.IsFromReset = true;
        // OnEnable is called directly to reload the controls from the values just stored, with
        // IsFromReset already set when it runs.
        panel.OnEnable();
        // Runs the talk speed slider's pointer-up handler as if the slider had just been released.
        panel.TalkSpeedSliderPointerUp();

        //reinit name
        StartMenuInit.UILang();
        // After the language reset, the labels are rebuilt on both the start menu and the in-game
        // UI.
        GameInit.UILang();
    }
}
