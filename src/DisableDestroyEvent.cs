/*
 * When this component is disabled, destroys its own game object, or the parent's game object
 * instead if isDestroyParent is set.
 */
using UnityEngine;

/// <summary>
/// 附加此Script的物件在被失能時 銷毀,也可用來銷毀此物件的父物件
/// </summary>
public class DisableDestroyEvent : MyMonoBehaviour {

    public bool isDestroyParent = false;
    void OnDisable() {
        if (isDestroyParent == true) {
            // Requires a parent transform when isDestroyParent is true.
            Destroy(CachedTransform().parent.gameObject);     
        } else {
            Destroy(CachedGameObject());
        }
    }
}
