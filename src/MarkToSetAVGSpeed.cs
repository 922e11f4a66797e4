/*
 * Keeps an Animator reference and, if none is assigned, takes the Animator that RequireComponent
 * guarantees on this object.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class MarkToSetAVGSpeed : MyMonoBehaviour
{
    public Animator Animator;

    // Use this for initialization
    void Start ()
    {
		if(Animator == null)
        {
            Animator = CachedGameObject().GetComponent<Animator>();
        } 
	}
}
