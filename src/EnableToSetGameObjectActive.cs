/*
 * Each time this component is enabled, sets Obj's active state to IsActive.
 */
using UnityEngine;

public class EnableToSetGameObjectActive : MyMonoBehaviour
{
    public GameObject Obj;
    public bool IsActive;

    void OnEnable() {
        Obj.SetActive(IsActive);
    }
}
