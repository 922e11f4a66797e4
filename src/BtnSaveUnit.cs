/*
 * Handles a press on one save-panel slot. It works out the slot index the same way as the load
 * buttons, stores it in GlobalValues.GameValues.BtnSaveIndex, and opens the shared yes/no message
 * box for that slot. Confirming saves through the shared DataManager, remembers the panel page and
 * hides the box. Hiding, after either choice, deactivates the box and rebuilds the save panel's
 * list.
 */
using System;
using Doozy.Engine.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BtnSaveUnit : BtnCtrlParent
{
    BtnCommonFunc btnCommonFunc = new BtnCommonFunc();
    int thisBtnIndex; //index
    int onePageNumber = 1; //每頁按鈕數量
    int pageBtnIndex;
    SavePanel savePanel;

    void Start()
    {
        savePanel = GlobalValues.GameObjs.SavePanelObjsDict[GlobalValues.GameObjs.SavePanelObjsDict_ENUM.SavePanel]
            .GetComponent<SavePanel>();

        //每頁按鈕數量
        onePageNumber = savePanel.one_page_rows * savePanel.one_row_nums;
        int parentIndex = CachedTransform().parent.GetSiblingIndex();
        //設定該按鈕的index
        thisBtnIndex = onePageNumber * parentIndex + CachedTransform().GetSiblingIndex();

        //當是自訂義,並且有分頁,則設置頁面專屬的index
        if (savePanel.is_custom && savePanel.is_page)
        {
            pageBtnIndex = Array.IndexOf(savePanel.custom_create_units, CachedGameObject());
        }
    }

    public override void OnBtn()
    {
        // The index is recomputed on each press because the page may have changed. With 6 custom
        // units and pageBtnIndex 1 on page 2, the index is 1 + 6 = 7.
        if (savePanel.is_custom && savePanel.is_page)
        {
            //依分頁改變index
            thisBtnIndex = pageBtnIndex + savePanel.custom_create_units.Length * (savePanel.GetNowPage() - 1);
        }
        else
        {
            thisBtnIndex = onePageNumber * CachedTransform().parent.GetSiblingIndex() + CachedTransform().GetSiblingIndex();
        }

        UnityAction action;
        // Save is called below with no arguments, so this global is the only way this code passes
        // on the chosen slot.
        GlobalValues.GameValues.BtnSaveIndex = thisBtnIndex;
        GameObject MsgBox =
            GlobalValues.GameObjs.MsgBoxObjsDict[GlobalValues.GameObjs.MsgBoxObjsDict_ENUM.SettingYesOrNo];

        MsgBoxGetButton getMsg = MsgBox.GetComponent<MsgBoxGetButton>();
        Button Btn1 = getMsg.BtnArr[0];
        Button Btn2 = getMsg.BtnArr[1];

        //讀入訊息
        string temp = (thisBtnIndex - 1).ToString();
        // Index 0 is labelled AUTO, and other slots show index - 1.
        if (thisBtnIndex == 0)
        {
            temp = "AUTO";
        }

        GlobalFuncs.SetText(getMsg.MessageText.gameObject,
            string.Format(GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()]
                .GetFieldTextForLanguage("SaveConfirm",
                    GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), temp),
            false, true);

        if (Btn1 == null || Btn2 == null)
        {
            Debug.LogError("No Msg Save Button!!");
        }


        //開啟訊息
        UIView msgUIView = MsgBox.GetComponentInChildren<UIView>();
        MsgBox.SetActive(true);
        msgUIView.Show();


        //清空按鍵functins
        Btn1.onClick.RemoveAllListeners();
        // Listeners from earlier presses are cleared because the box is shared, so only this
        // slot's save runs on confirm.
        Btn2.onClick.RemoveAllListeners();
        //當按下msg關閉後,要關閉排版
        msgUIView.HideBehavior.OnFinished.Action = delegate(GameObject obj)
        {
            // Rebuilding the list after the box hides lets the slots reflect the save just made.
            MsgBox.SetActive(false);
            GlobalValues.GameObjs.SavePanelObjsDict[GlobalValues.GameObjs.SavePanelObjsDict_ENUM.SavePanel]
                .GetComponent<SavePanel>().updateNewData();
        };

        action = delegate
        {
            //執行存檔
            GlobalValues.GameValues.DataManager.Save();
            //存入最後存檔時的頁數
            GlobalValues.GameValues.LastTimeSavePanelPage = savePanel.GetNowPage();
            //結束按鈕
            msgUIView.Hide();
        };
        Btn1.onClick.AddListener(action);

        UnityAction action3 = delegate
        {
            //按取消時會關掉本窗
            msgUIView.Hide();
        };
        Btn2.onClick.AddListener(action3);
    }
}
