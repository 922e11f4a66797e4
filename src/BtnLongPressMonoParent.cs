using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Base of every button script: tells a long press from a click.
/// A left press held for LongPressValues.long_press_second (real time, so a changed
/// Time.timeScale does not matter) runs the long-press action once; an ordinary press-and-release
/// runs the click action. With long press off, every click runs the click action.
/// The button's own onClick listener for the click action is replaced at init by one that skips
/// the click ending a long press, so a click is never handled twice.
/// </summary>
public abstract class BtnLongPressMonoParent : MyMonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    LongPressValues longPressValues;
    UnityAction longPressAction;//長按事件
    UnityAction clickAction;//點擊(放開)事件
    Button btn;//btn_obj上的Button,沒有的話由OnPointerUp執行點擊
    bool isLongPressOn = false;//是否有長按功能
    bool isPressing = false;//是否按住中
    bool isLongPressed = false;//這次按住是否已經執行過長按
    IEnumerator waitLongPressRoutine;

    /// <summary>
    /// 設定長按與點擊事件
    /// </summary>
    /// <param name="values">btn_obj是按鈕,long_press_second是按住多久算長按</param>
    /// <param name="longPressAction">按住超過時間執行</param>
    /// <param name="clickAction">一般點擊放開後執行</param>
    public void init(LongPressValues values, UnityAction longPressAction, UnityAction clickAction)
    {
        longPressValues = values;
        this.longPressAction = longPressAction;
        this.clickAction = clickAction;

        GameObject btnObj = (values != null && values.btn_obj != null) ? values.btn_obj : CachedGameObject();
        btn = btnObj.GetComponent<Button>();
        if (btn != null)
        {
            // The callers add clickAction to onClick themselves; it is swapped for OnButtonClick,
            // which runs it unless the press was a long press.
            btn.onClick.RemoveListener(clickAction);
            btn.onClick.RemoveListener(OnButtonClick);
            btn.onClick.AddListener(OnButtonClick);
        }
    }

    /// <summary>
    /// 開關長按功能
    /// </summary>
    public void setLongPress(bool isOn)
    {
        isLongPressOn = isOn;
        if (!isOn)
        {
            stopWaitLongPress();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (eventData != null && eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }
        isPressing = true;
        isLongPressed = false;
        stopWaitLongPress();
        if (isLongPressOn && longPressAction != null && (btn == null || btn.interactable))
        {
            waitLongPressRoutine = waitLongPress();
            StartCoroutine(waitLongPressRoutine);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (eventData != null && eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }
        bool wasPressing = isPressing;
        isPressing = false;
        stopWaitLongPress();
        // Without a Button nothing else reports the click, so the release does.
        if (btn == null && wasPressing && !isLongPressed && clickAction != null)
        {
            clickAction();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Leaving the button cancels the press, as a Button does not click when released outside.
        isPressing = false;
        stopWaitLongPress();
    }

    /// <summary>
    /// Button.onClick的事件: 剛執行過長按的放開不算點擊
    /// </summary>
    void OnButtonClick()
    {
        if (isLongPressed)
        {
            isLongPressed = false;
            return;
        }
        if (clickAction != null)
        {
            clickAction();
        }
    }

    IEnumerator waitLongPress()
    {
        float second = (longPressValues != null) ? longPressValues.long_press_second : GlobalValues.BtnValues.LONG_PRESSED_SECOND;
        yield return new WaitForSecondsRealtime(second);
        waitLongPressRoutine = null;
        if (isPressing && isLongPressOn)
        {
            isLongPressed = true;
            longPressAction();
        }
    }

    void stopWaitLongPress()
    {
        if (waitLongPressRoutine != null)
        {
            StopCoroutine(waitLongPressRoutine);
            waitLongPressRoutine = null;
        }
    }
}
