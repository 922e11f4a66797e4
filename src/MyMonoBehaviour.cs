/*
 * Base component that lazily caches its GameObject and Transform, so the getters return them even
 * when called before Awake has run.
 */
using UnityEngine;
using UnityEngine.UI;
public class MyMonoBehaviour : MonoBehaviour
{   //原本該類別是用來記錄 Awake的gameObject和該gameobject的Tranform,
    //原本在Awake紀錄Gameobject和Tranform,
    //但發現有時候Awake沒被執行到就被叫用...
    //所以現在都改在Start去自己叫CachedGameObject()
    //CachedTransform() 去紀錄
    GameObject _cachedGo;
    UnityEngine.Transform _cachedTransform;
    public GameObject CachedGameObject()
    {
        if (_cachedGo == null)
        {
            _cachedGo = this.gameObject;
        }
        return _cachedGo;
    }
    public Transform CachedTransform()
    {
        if (_cachedTransform == null)
        {
            _cachedTransform = this.transform;
        }
        return _cachedTransform;
    }
    /// <summary>
    /// Fills both caches up front. The getters refill them on demand if they are still empty.
    /// </summary>
    void Awake()
    {
        _cachedGo = this.gameObject;
        _cachedTransform = this.transform;
    }
}
