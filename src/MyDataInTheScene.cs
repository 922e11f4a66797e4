/*
 * Holds two integer indexes and a Hashtable of arbitrary data on a scene object.
 */
using System.Collections;
using UnityEngine;
using GlobalValues;

/// <summary>放在佈景中,該物件內存有Hashtable,可以用來區分何種物件</summary>
public class MyDataInTheScene : MyMonoBehaviour
{
    public int ParentI;
    public int ChildI;
    public Hashtable DataHT = new Hashtable();
    //目前放音樂的在用,主要可配合 證物的Find index
}
