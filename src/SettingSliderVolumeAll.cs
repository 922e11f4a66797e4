/*
 * Master volume slider. It stores the value and rescales BGM, sound and voice, each as master
 * times its own setting, with voice also multiplied by the sound setting, and plays a ding when
 * released.
 */
using Doozy.Engine.Soundy;
using System;
using TMPro;

public class SettingSliderVolumeAll : MyMonoBehaviour
{
    public TextMeshProUGUI TextSliderVolumeNumber;

    public void OnSliderValueChanged(float value)
    {
        // Changes arriving while the object is inactive in the hierarchy are ignored and do not
        // rewrite the settings.
        if (gameObject.activeInHierarchy)
        {
            GlobalFuncs.SetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_ALL, value);

            GlobalFuncs.SetNowBGMVolume(value * GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_BGM));
            GlobalFuncs.SetDatabaseSoundsVolume(value * GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_SOUND));
            GlobalFuncs.SetDatabaseVoiceVolume(value * GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_VOICE) * GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_SOUND));

            if (TextSliderVolumeNumber != null)
            {
                // For example, 0.756 becomes 75.6, which rounds to 76 and is shown as "76%".
                TextSliderVolumeNumber.text = (Math.Round(value * 100)).ToString() + "%";
            }
        }
    }

    public void PointerUp()
    {
        SoundyManager.Play("Example Alerts", "Select Menu Ding");
    }
}
