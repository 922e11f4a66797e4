using UnityEngine;
/* 標記 設定文字 Obj類別標記*/
public class MarkToSetTextObj : MyMonoBehaviour
{
    /// <summary>
    /// Plain holder of references that other code reads; it has no behaviour of its own.
    /// </summary>
    public GameObject TextMainObj;
    public GameObject[] TextArr;
}
