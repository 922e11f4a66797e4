/*
 * Sound-effect volume slider. It saves its value, reapplies sound and voice volumes scaled by
 * master, shows a rounded percentage, and plays a ding on release.
 */
using Doozy.Engine.Soundy;
using System;
using TMPro;

public class SettingSliderVolumeSound : MyMonoBehaviour
{
    public TextMeshProUGUI TextSliderSoundNumber;

    public void OnSliderValueChanged(float value)
    {
        if (gameObject.activeInHierarchy)
        {
            GlobalFuncs.SetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_SOUND, value);

            GlobalFuncs.SetDatabaseSoundsVolume(value * GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_ALL));
            // Voice volume also depends on the sound setting, so it is recomputed here; for
            // example, sound 0.5, master 0.8 and voice 1 give 0.4.
            GlobalFuncs.SetDatabaseVoiceVolume(value * GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_ALL) * GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_VOICE));

            if (TextSliderSoundNumber != null)
                TextSliderSoundNumber.text = (Math.Round(value * 100)).ToString() + "%";
        }
    }

    public void PointerUp()
    {
        SoundyManager.Play("Example Alerts", "Select Menu Ding");
    }
}
