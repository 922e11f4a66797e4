/*
 * BGM volume slider that saves its value, applies it times the master volume to the playing music,
 * and shows it as a rounded percentage.
 */
using System;
using TMPro;

public class SettingSliderVolumeBGM : MyMonoBehaviour
{
    public TextMeshProUGUI TextSliderBGMNumber;

    public void OnSliderValueChanged(float value)
    {
        if (gameObject.activeInHierarchy)
        {
            GlobalFuncs.SetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_BGM, value);

            // For example, BGM 0.5 with master 0.8 gives a music volume of 0.4.
            GlobalFuncs.SetNowBGMVolume(value * GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_ALL));

            if (TextSliderBGMNumber != null)
                TextSliderBGMNumber.text = (Math.Round(value * 100)).ToString() + "%";
        }
    }
}
