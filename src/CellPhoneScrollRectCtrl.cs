/*
 * Five public handlers for pointer, drag, drop and scroll events, each only logging its own name
 * to the Unity console.
 */
using UnityEngine;

public class CellPhoneScrollRectCtrl : MonoBehaviour
{
    public void PointerDown()
    {
        Debug.Log("PointerDown");
    }

    public void Drag()
    {
        Debug.Log("Drag");
    }

    public void BeginDrag()
    {
        Debug.Log("BeginDrag");
    }

    public void Drop()
    {
        Debug.Log("Drop");
    }

    public void Scroll()
    {
        Debug.Log("Scroll");
    }
}
