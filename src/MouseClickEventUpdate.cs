/*
 * Each frame, polls for mouse button releases and fires the matching UnityEvent. Left and middle
 * releases fire without further checks. A right release is held back while this object's UIView is
 * animating, and then passes only through global panel and log checks. Because of the else-if
 * chain, at most one button is handled per frame, with left first, then middle, then right.
 */
using UnityEngine;
using UnityEngine.Events;
using GlobalValues;
using Doozy.Engine.UI;
public class MouseClickEventUpdate : MyMonoBehaviour
{   //註冊按下時需要對應的事件
    public UnityEvent leftClick;
    public UnityEvent middleClick;
    public UnityEvent rightClick;
    /// <summary>
    /// This is optional. Without a UIView both animation flags stay false, so animation never
    /// blocks a right click.
    /// </summary>
    protected UIView thisPanelUIView = null;
    bool isShowAnimating = false;
    bool isHideAnimating = false;
    protected void Awake()
    {
        thisPanelUIView = CachedGameObject().GetComponent<UIView>();
    }
    public void Update()
    {
        if (thisPanelUIView != null)
        {
            // The flags are refreshed every frame before any click check, so a show or hide in
            // progress blocks the right click in that same frame.
            isShowAnimating = thisPanelUIView.IsShowing;
            isHideAnimating = thisPanelUIView.IsHiding;
        }
        //縮短判斷時間
        if (Input.GetKeyUp(KeyCode.Mouse0) && leftClick != null)
        {   //滑鼠左鍵
            // A left release in the same frame as a right release takes this branch, so the right
            // click is dropped for that frame.
            leftClick.Invoke();
        }
        else if (Input.GetKeyUp(KeyCode.Mouse2) && middleClick != null)
        {  //滑鼠中鍵
            middleClick.Invoke();
        }
        else if (isShowAnimating == false && isHideAnimating == false && GlobalValues.GameValues.isCouldRightClick && Input.GetKeyUp(KeyCode.Mouse1))
        {  //滑鼠右鍵
            if (rightClick != null && isShowAnimating == false && isHideAnimating == false)
            {
                // Any visible hover tip is hidden before the right-click action runs.
                MouseOverTipEvent.CancleTip();
                // The three checks below are separate ifs, but at most one can pass. The first
                // needs the settings panel active, and the other two need it inactive. The second
                // needs IsAVGLog and the third needs it false. So each release invokes rightClick
                // at most once.
                if (GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.GroupPanelSetting].activeInHierarchy 
                    && CachedGameObject() == GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.GroupPanelSetting] 
                    && GlobalValues.GameValues.RightClickCounter <= 1)
                {   //設定面板的話.只出現一個按鈕.
                    rightClick.Invoke();
                }
                if (!GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.GroupPanelSetting].activeInHierarchy 
                    && GlobalValues.GameValues.IsAVGLog 
                    && this.CachedGameObject() == GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Panel_Log])
                {   //遊戲面板 開Log 才去執行按鈕功能.
                    rightClick.Invoke();
                }
                if (!GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.GroupPanelSetting].activeInHierarchy 
                    && !GlobalValues.GameValues.IsAVGLog 
                    && GlobalValues.GameValues.RightClickCounter <= 1)
                {   //遊戲面板 只有出現隱藏一個按鈕.
                    rightClick.Invoke();
                }
            }
        }
    }
}
