/*
 * Fires the UnityEvent that matches the button of a pointer click delivered by the EventSystem
 * through IPointerClickHandler. It reacts only when the EventSystem routes a click to this object,
 * and each click fires at most one of the three events.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
/// <summary>2D圖片或是文字 透過這個屬性 按出來的滑鼠</summary>
public class MouseClickEventVision : MyMonoBehaviour, IPointerClickHandler
{   //有按下headCG 為了可以看到顯示的訊息差別
    public UnityEvent leftClick;
    public UnityEvent middleClick;
    public UnityEvent rightClick;
    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left && leftClick != null)
        {
            leftClick.Invoke();
        }
        else if (eventData.button == PointerEventData.InputButton.Middle && middleClick != null)
        {
            middleClick.Invoke();
        }
        else if (eventData.button == PointerEventData.InputButton.Right && rightClick != null)
        {
            rightClick.Invoke();
        }
    }
}
