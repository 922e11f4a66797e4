/*
 * Sets up the shared font and talk-size tables for every language. The constructor fills in
 * defaults for the first three languages. In Awake, any language missing a font entry is logged,
 * each language's AVG, Synenix talk and tutorial sizes are copied into the global dictionaries,
 * and this FontDict is published as GlobalValues.GameObjs.FontDict.
 */
using UnityEngine;

public class FontDictInit : MyMonoBehaviour
{
    public GlobalValues.GameObjs.FontDictClass FontDict;
    public GlobalValues.GameObjs.FontSizeDictClass AVGFontSize;
    public GlobalValues.GameObjs.FontSizeDictClass SynenixTalkFontSize;
    public GlobalValues.GameObjs.FontSizeDictClass TutorialFontSize;

    void Awake() {
        var avgCount = AVGFontSize.Count;
        var avgCount1 = GlobalValues.SETTING_PARAMETER.LanguageTypeArr.Length;
        var synenixCount = SynenixTalkFontSize.Count;
        var synenixCount1 = GlobalValues.SETTING_PARAMETER.LanguageTypeArr.Length;
        var tutCount = TutorialFontSize.Count;
        var tutCount1 = GlobalValues.SETTING_PARAMETER.LanguageTypeArr.Length;
        // The three size dictionaries are indexed by every language, so each one needs an entry
        // for every language in LanguageTypeArr.
        for (int i = 0; i < GlobalValues.SETTING_PARAMETER.LanguageTypeArr.Length; i++) {
            // Only a missing key is reported. An entry whose font is null passes this check.
            if (FontDict.ContainsKey(GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i]) == false) {
                Debug.LogError("語言[" + GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i] + "]需要有字型");
            }
            // Sizes are added only where a language has no global entry yet, so the first
            // FontDictInit to awake sets them and later ones leave them unchanged.
            if (GlobalValues.GameValues.AVGTalkSizeDict.ContainsKey(GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i]) == false) {
                GlobalValues.GameValues.AVGTalkSizeDict.Add(GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i], AVGFontSize[GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i]]);
            }
            if (GlobalValues.GameValues.SynenixTalkSizeDict.ContainsKey(GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i]) == false) {
                GlobalValues.GameValues.SynenixTalkSizeDict.Add(GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i], SynenixTalkFontSize[GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i]]);
            }
            if (GlobalValues.GameValues.TutorialSizeDict.ContainsKey(GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i]) == false) {
                GlobalValues.GameValues.TutorialSizeDict.Add(GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i], TutorialFontSize[GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i]]);
            }

        }
        // Assigned every time, so the FontDict of the most recent instance to awake replaces any
        // earlier one.
        GlobalValues.GameObjs.FontDict = FontDict;
    }

    /// <summary>
    /// Requires LanguageTypeArr to have at least three entries. Fonts start as null, and the sizes
    /// start at 40, 28 and 45. These serve as initial values for the serialized fields.
    /// </summary>
    public FontDictInit() {
        FontDict = new GlobalValues.GameObjs.FontDictClass
        {
            { GlobalValues.SETTING_PARAMETER.LanguageTypeArr[0], null },
            { GlobalValues.SETTING_PARAMETER.LanguageTypeArr[1], null },
            { GlobalValues.SETTING_PARAMETER.LanguageTypeArr[2], null }
        };
        AVGFontSize = new GlobalValues.GameObjs.FontSizeDictClass
        {
            { GlobalValues.SETTING_PARAMETER.LanguageTypeArr[0], 40 },
            { GlobalValues.SETTING_PARAMETER.LanguageTypeArr[1], 40 },
            { GlobalValues.SETTING_PARAMETER.LanguageTypeArr[2], 40 }
        };
        SynenixTalkFontSize = new GlobalValues.GameObjs.FontSizeDictClass
        {
            { GlobalValues.SETTING_PARAMETER.LanguageTypeArr[0], 28 },
            { GlobalValues.SETTING_PARAMETER.LanguageTypeArr[1], 28 },
            { GlobalValues.SETTING_PARAMETER.LanguageTypeArr[2], 28 }
        };
        TutorialFontSize = new GlobalValues.GameObjs.FontSizeDictClass
        {
            { GlobalValues.SETTING_PARAMETER.LanguageTypeArr[0], 45 },
            { GlobalValues.SETTING_PARAMETER.LanguageTypeArr[1], 45 },
            { GlobalValues.SETTING_PARAMETER.LanguageTypeArr[2], 45 }
        };
    }
}
