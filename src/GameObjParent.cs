/*
 * Holds an inspector-assigned GameObject array for subclasses to use.
 */
using UnityEngine;

public class GameObjParent : MyMonoBehaviour
{
    public GameObject[] objArr;
}
