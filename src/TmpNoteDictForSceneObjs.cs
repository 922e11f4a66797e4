/*
 * Holds an inspector-serializable string-to-GameObject dictionary for referencing scene objects by
 * key.
 */
using UnityEngine;
public class TmpNoteDictForSceneObjs : MyMonoBehaviour
{
    [System.Serializable]
    public class TmpDictClass : RotaryHeart.Lib.SerializableDictionary.SerializableDictionaryBase<string, GameObject>
    {

    }
    public TmpDictClass tmpDict;
}
