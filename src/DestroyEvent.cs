/*
 * Lets any caller destroy the game object this component is on.
 */
using UnityEngine;

/// <summary>
/// 任何Obj可以執DoDestroy
/// </summary>
public class DestroyEvent : MyMonoBehaviour {
    public void DoDestroy() {
        Destroy(CachedGameObject());
    }
}
