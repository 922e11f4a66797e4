/*
 * Keeps this game object alive across scene loads after Start.
 */
using UnityEngine;

public class AlwaysInTheScene : MyMonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }

}
