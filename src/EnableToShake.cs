/*
 * Starts a DOTween position shake every time the object is enabled. It shakes a RectTransform if
 * one is assigned or found on this object, and otherwise a plain Transform, which also falls back
 * to this object's own.
 */
using UnityEngine;
using DG.Tweening;

public class EnableToShake : MyMonoBehaviour {
    public RectTransform ShakeObjRecTra;
    public Transform ShakeObjTra;

    public float Duration = 0.3f;
    public float Strength = 15;
    public int Vibrato = 50;
    public float Randomness = 50;
    public bool IsFadeout = true;

    void OnEnable() {
        // A component found here is stored in the field, so later enables reuse it. A
        // RectTransform on this object also means ShakeObjTra is never used.
        if (ShakeObjRecTra == null) {
            ShakeObjRecTra = CachedGameObject().GetComponent<RectTransform>();
        }
        if (ShakeObjRecTra != null) {
            // Strength is applied on x and y only, with zero on z.
            ShakeObjRecTra.DOShakePosition(Duration, new Vector3(Strength, Strength, 0), Vibrato, Randomness, IsFadeout, true);
        } else {
            if (ShakeObjTra == null) {
                ShakeObjTra = CachedTransform();
            }
            ShakeObjTra.DOShakePosition(Duration, new Vector3(Strength, Strength, 0), Vibrato, Randomness, IsFadeout, true);
        }
    }
}
