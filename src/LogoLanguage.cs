/// <summary>
/// Shows only the child logo named "Logo_" plus the current language setting and hides every other
/// child; if no child name matches, all logos end up hidden.
/// </summary>
public class LogoLanguage : MyMonoBehaviour
{
    public void SetLogoLanguage()
    {
        for (int i = 0; i < CachedTransform().childCount; i++)
        {
            if (CachedTransform().GetChild(i).name == "Logo_" + GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE))
            {
                CachedTransform().GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                CachedTransform().GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
