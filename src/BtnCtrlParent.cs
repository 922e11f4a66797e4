/*
 * Base for buttons that run OnBtn on click and can also register a long-press handler through the
 * parent class's init.
 */
using UnityEngine;
using UnityEngine.Events;


public abstract class BtnCtrlParent : BtnLongPressMonoParent
{
    protected bool is_add_long_press_func = false;//是否有長按事件
    virtual public void addListener(object[] ht)
    {
        GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnBtn);
        // The flag is only read here, so setAddLongPressFunc must be called before addListener for
        // the long press to be wired.
        if (is_add_long_press_func)
        {
            LongPressValues lv = new LongPressValues();
            lv.btn_obj = this.gameObject;
            init(lv, longPressFunc, OnBtn);
        }
    }

   

    public abstract void OnBtn();//滑鼠放開後執行的事件

    virtual public void sendSetLongPress() //是否有長按功能
    {
        setLongPress(true);
    }
    //組合這類長按事件的初始化參數
    public void setAddLongPressFunc(bool is_add)
    {
        is_add_long_press_func = is_add;
    }

    virtual public void longPressFunc()//長按事件指定
    {
        Debug.Log("longPress");
    }



}
