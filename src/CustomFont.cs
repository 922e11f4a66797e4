/*
 * Holds per-language font, material, size and character-spacing dictionaries for a TextMeshProUGUI
 * on the same game object, and remembers that text's starting font size and character spacing.
 * Awake records both starting values once and marks them cached. A getter called before Awake
 * reads the component itself. NormalHandle pads a language dictionary so it has an entry for every
 * language in LanguageTypeArr.
 */
using UnityEngine;
using UnityEngine.UI;
using RotaryHeart.Lib.SerializableDictionary;
using TMPro;

public class CustomFont : MyMonoBehaviour {

    #region 
    bool isAwakeFirst = true;

    bool isFirstInitDefaultFontSize = false;
    float _DefaultFontSize = 0;
    /// <summary>
    /// Returns the size read once from the component, so later changes to the text's fontSize never
    /// show here.
    /// </summary>
    public float DefaultFontSize {
        get {
            if (isFirstInitDefaultFontSize == false) {
                isFirstInitDefaultFontSize = true;
                _DefaultFontSize = CachedGameObject().GetComponent<TextMeshProUGUI>().fontSize;
            }
            return _DefaultFontSize;
        }
    }

    bool isFirstInitDefaultFontCharSpacing = false;
    float _DefaultFontCharSpacing = 0;
    public float DefaultFontCharSpacing {
        get {
            if (isFirstInitDefaultFontCharSpacing == false) {
                isFirstInitDefaultFontCharSpacing = true;
                _DefaultFontCharSpacing = CachedGameObject().GetComponent<TextMeshProUGUI>().characterSpacing;
            }
            return _DefaultFontCharSpacing;
        }
    }
    #endregion

    #region 
    void Awake() {
        // A later call returns at once, so the recorded values are not re-read.
        if (isAwakeFirst != true)
            return;
        var tex = CachedGameObject().GetComponent<TextMeshProUGUI>();


        isAwakeFirst = false;
        // Overwrites any value a getter cached earlier and sets both flags, so from here on the
        // getters return these readings.
        _DefaultFontSize = tex.fontSize;
        _DefaultFontCharSpacing = tex.characterSpacing;

        isFirstInitDefaultFontCharSpacing = true;
        isFirstInitDefaultFontSize = true;
    }

    /// <summary>
    /// Adds defultValue for languages dict lacks, then logs an error for each language that is
    /// still missing as a key.
    /// </summary>
    void NormalHandle<T>(SerializableDictionaryBase<string, T> dict, T defultValue) {
        var dictCount = dict.Count;
        // The check compares dict's own count, so each dictionary is padded whenever it is
        // out of step.
        if (dictCount != GlobalValues.SETTING_PARAMETER.LanguageTypeArr.Length) {
            // Padding assumes the existing keys are the leading entries of LanguageTypeArr, in
            // order. For example, with one entry and three languages, count is 2, so
            // LanguageTypeArr[1] and [2] are added. A dict with more entries than the array gets
            // nothing added.
            if (GlobalValues.SETTING_PARAMETER.LanguageTypeArr.Length > dictCount) {
                int count = GlobalValues.SETTING_PARAMETER.LanguageTypeArr.Length - dictCount;
                for (int i = 0; i < count; i++) {
                    dict.Add(GlobalValues.SETTING_PARAMETER.LanguageTypeArr[dictCount + i], defultValue);
                }
            }
            string dictName = "dict";
            // Reports by name any language that padding did not supply, such as when a stored
            // key's string differs from the one in LanguageTypeArr.
            for (int i = 0; i < GlobalValues.SETTING_PARAMETER.LanguageTypeArr.Length; i++) {
                if (dict.ContainsKey(GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i]) == false) {
                    Debug.LogError(transform.name + " " + dictName + ":語言[" + GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i] + "]在此物件的[" + GlobalValues.SETTING_PARAMETER.LanguageTypeArr[i] + "]語言可能有動到,字串和GlobalValues.SETTING_PARAMETER不一樣");
                }
            }
        }
    }
    #endregion


    #region 
    public GlobalValues.GameObjs.FontDictClass FontDict = new GlobalValues.GameObjs.FontDictClass();
    public GlobalValues.GameObjs.FontMaterialDictClass FontMaterialDict = new GlobalValues.GameObjs.FontMaterialDictClass();
    public GlobalValues.GameObjs.FontSizeDictClass FontSizeDict = new GlobalValues.GameObjs.FontSizeDictClass();
    public GlobalValues.GameObjs.FontCharSpacingDictClass FontCharSpacingDict = new GlobalValues.GameObjs.FontCharSpacingDictClass();
    #endregion
}
