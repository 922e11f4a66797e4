/*
 * Lets this button disable itself and re-enable its sibling buttons.
 */
using UnityEngine;

public class BtnCommonFuncMono : MyMonoBehaviour
{

    BtnCommonFunc btnFunc = new BtnCommonFunc();
    public void Toggle()
    {
        btnFunc.Toggle(CachedGameObject(), CachedTransform());
    }

}
