/*
 * Full-screen viewer for the CG set stored in NowCGSliderShowData. On enable it collects, in
 * order, the numbered images of that set that appear in the achievement CG list, shows the first
 * unlocked one and sets the page labels. The left and right buttons and a left click step through
 * the collected list, and a left click past the end hides the panel. Right-click cancel is blocked
 * while the panel is enabled and allowed again when it is disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Doozy.Engine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class CGSliderShowPanel : MyMonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Holds only unlocked image names, so nowListIndex counts unlocked images, not page numbers.
    /// </summary>
    private List<string> CGList = new List<string>();
    public Image CGImage;
    public Button BtnLeft;
    public Button BtnRight;
    public TextMeshProUGUI TextPageNow;
    public TextMeshProUGUI TextPageMax;
    private int nowListIndex = 0;
    public UIView thisPanelUIView;
    public void Awake()
    {

    }
    public void OnEnable()
    {
        // 不允許右鍵取消
        GlobalValues.GameValues.isCouldRightClick = false;

        CGList = new List<string>();
        nowListIndex = 0;

        // Stays 1 when nothing is unlocked, so the first numbered image is still tried.
        int beforeIndex = 1;
        bool isStart = false;

        for (int i = 1; i <= GlobalValues.GameValues.NowCGSliderShowData.Max; i++)
        {
            // The unlock check compares upper case. For example, name cg with Max 3 checks CG_1,
            // CG_2 and CG_3; if only the last two are unlocked, it keeps cg_2 and cg_3, and
            // beforeIndex becomes 2.
            if (GlobalValues.GameValues.AchievementData.CGList.Contains((GlobalValues.GameValues.NowCGSliderShowData.Name + "_" + i).ToUpper()))
            {
                // 找出就關起來
                if (!isStart)
                {
                    beforeIndex = i;
                    isStart = true;
                }
                CGList.Add(GlobalValues.GameValues.NowCGSliderShowData.Name + "_" + i);
            }
        }

        TextPageNow.text = beforeIndex.ToString();
        // The page label shows Max, which counts locked images too.
        TextPageMax.text = GlobalValues.GameValues.NowCGSliderShowData.Max.ToString();

        string thisName = GlobalValues.GameValues.NowCGSliderShowData.Name.ToLower()+"_"+ beforeIndex;
        setImage(thisName);

    }

    void OnDisable()
    {
        // 恢復右鍵取消
        GlobalValues.GameValues.isCouldRightClick = true;
    }

    public void OnBtnLeft()
    {
        // Clamps at 0 and disables the left button at the first image; stepping back always
        // enables the right button again.
        nowListIndex--;
        if (nowListIndex <= 0)
        {
            nowListIndex = 0;
            BtnLeft.interactable = false;
        }
        BtnRight.interactable = true;

        string thisName = CGList[nowListIndex];
        setImage(thisName);
        setPages(thisName);
    }
    public void OnBtnRight()
    {
        // Clamps at the last unlocked image and disables the right button there; stepping forward
        // always enables the left button.
        nowListIndex++;
        if (nowListIndex >= CGList.Count - 1)
        {
            nowListIndex = CGList.Count - 1;
            BtnRight.interactable = false;
        }
        BtnLeft.interactable = true;

        string thisName = CGList[nowListIndex];
        setImage(thisName);
        setPages(thisName);
    }

    private void setImage(string sprName)
    {
        try
        {
            CGImage.sprite = GlobalValues.GameObjs.SprResLoadDic[sprName];
        }
        catch (System.Exception e)
        {
            string msg = e.ToString() + "no this image in Dict:" + sprName;
            GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(msg);
        }
    }

    private void setPages(string nowSprName)
    {
        // cg_001
        string[] labelList = nowSprName.Split('_');
        // The page label is the text after the last underscore, so cg_2 shows 2.
        string pageString = labelList[labelList.Length - 1];
        TextPageNow.text = pageString;
    }

    public void MouseLeftClick()
    {
        nowListIndex++;
        // Moves through the unlocked images and hides the panel once past the last one; the arrow
        // buttons are not updated here.
        if (nowListIndex >= CGList.Count)
        {
            thisPanelUIView.Hide(false);
            return;
        }
        string thisName = CGList[nowListIndex];
        setImage(thisName);
        setPages(thisName);
    }
    public UnityEvent leftClick;
    public UnityEvent rightClick;
    public void OnPointerClick(PointerEventData eventData)
    {
        // Left and right clicks are passed to UnityEvents set in the scene; other buttons are
        // ignored.
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            leftClick.Invoke();
        }
        else if (eventData.button == PointerEventData.InputButton.Right)
        {
            rightClick.Invoke();
        }
    }

}
