/*
 * Voice volume slider that saves its value, applies voice times master times sound, and on release
 * replays the NV_103 line on MainVoice so the new level can be heard.
 */
using Doozy.Engine.Soundy;
using System;
using TMPro;

public class SettingSliderVolumeVoice : MyMonoBehaviour
{
    public TextMeshProUGUI TextSliderSoundNumber;

    public void OnSliderValueChanged(float value)
    {
        if (gameObject.activeInHierarchy)
        {
            GlobalFuncs.SetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_VOICE, value);
            // For example, voice 0.5, master 0.8 and sound 0.5 give 0.2.
            GlobalFuncs.SetDatabaseVoiceVolume(value * GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_ALL) * GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_SOUND));

            if (TextSliderSoundNumber != null)
                TextSliderSoundNumber.text = (Math.Round(value * 100)).ToString() + "%";
        }
    }

    public void PointerUp()
    {
        // The sample line is closed and then played again on each release.
        GlobalFuncs.AudioClose("MainVoice", "NV_103");
        GlobalFuncs.PlayAudio("MainVoice", "NV_103", false, 0.5f, 0.5f);
    }
}
