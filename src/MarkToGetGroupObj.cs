/*
 * Empty marker component that adds no members to MyMonoBehaviour.
 */
using UnityEngine;

public class MarkToGetGroupObj : MyMonoBehaviour
{
    
}
