/*
 * Sample button whose Awake turns on long press and wires both the click handler and the
 * long-press handler directly; both handlers only log.
 */
using UnityEngine;

public class BtnCtrlTest : BtnCtrlParent
{
    void Awake()
    {
        setLongPress(true);

        GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnBtn);
        //增加長按監聽
        LongPressValues lv = new LongPressValues();
        lv.btn_obj = CachedGameObject();
        init(lv, longPressFunc, OnBtn); //放開執行OnBtn 滑鼠觸發執行longPressFunc

    }
    override public void OnBtn()
    {
        Debug.Log("OnBtn");
    }

    override public void longPressFunc()
    {
        Debug.Log("enter longPressFunc()");
    }
}
