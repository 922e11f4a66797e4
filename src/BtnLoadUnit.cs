/*
 * Handles a press on one load-panel slot. It computes the slot index, stores it in
 * GlobalValues.GameValues.BtnLoadIndex and opens a shared yes/no message box for that slot.
 * Confirming reads the file for that index, where 0 is Save_auto and n is Save_(n-1). It then
 * rebuilds the player's stats from base values plus equipped items, installs the result as the
 * current PlayerData, reruns GameInit.InitGame and returns to the main panel. Start must run
 * before OnBtn, because OnBtn relies on the panel and page size found there.
 */
using System;
using System.Linq;
using Doozy.Engine.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;


public class BtnLoadUnit : BtnCtrlParent
{
    BtnCommonFunc btnCommonFunc = new BtnCommonFunc();
    /// <summary>
    /// Picks the panel Start reads its layout from and the message box OnBtn opens. On confirm it
    /// also decides whether the start menu is torn down.
    /// </summary>
    public bool isFromStartMenu;
    int thisBtnIndex;
    int onePageNumber = 1;
    int pageBtnIndex;
    LoadPanel loadPanel;

    void Start()
    {
        if (isFromStartMenu)
        {
            loadPanel = GlobalValues.GameObjs.StartMenuLoadPanelObj.GetComponent<LoadPanel>();
        }
        else
        {
            loadPanel = GlobalValues.GameObjs.LoadPanelObjsDict[GlobalValues.GameObjs.LoadPanelObjsDict_ENUM.LoadPanel]
                .GetComponent<LoadPanel>();
        }

        //每頁按鈕數量
        onePageNumber = loadPanel.one_page_rows * loadPanel.one_row_nums;
        // The slot index is page size × parent's sibling index + own sibling index. With 2 rows of
        // 3 (6 per page), a parent at 1 and this button at 2, the index is 8.
        int parentIndex = CachedTransform().parent.GetSiblingIndex();
        //設定該按鈕的index
        thisBtnIndex = onePageNumber * parentIndex + CachedTransform().GetSiblingIndex();

        //當是自訂義,並且有分頁,則設置頁面專屬的index
        if (loadPanel.is_custom && loadPanel.is_page)
        {
            pageBtnIndex = Array.IndexOf(loadPanel.custom_create_units, CachedGameObject());
        }
    }

    public override void OnBtn()
    {
        GameObject MsgBox;
        MsgBoxGetButton getMsg;
        // The index is recomputed on each press because the page can change while the button stays
        // the same object. With 6 custom units and pageBtnIndex 2 on page 3, the index is 2 + 6 ×
        // 2 = 14.
        if (loadPanel.is_custom && loadPanel.is_page)
        {
            //依分頁改變index
            thisBtnIndex = pageBtnIndex + loadPanel.custom_create_units.Length * (loadPanel.GetNowPage() - 1);
        }
        else
        {
            thisBtnIndex = onePageNumber * CachedTransform().parent.GetSiblingIndex() + CachedTransform().GetSiblingIndex();
        }

        // The index is stored globally as well, because the confirm action below reads
        // BtnLoadIndex when clicked. It therefore uses whatever value the latest OnBtn stored.
        GlobalValues.GameValues.BtnLoadIndex = thisBtnIndex;
        if (isFromStartMenu)
        {
            MsgBox = GlobalValues.GameObjs.StartMenuLoadConfirmPanelObj;
        }
        else
        {
            MsgBox = GlobalValues.GameObjs.MsgBoxObjsDict[
                GlobalValues.GameObjs.MsgBoxObjsDict_ENUM.SettingYesOrNo];
        }

        getMsg = MsgBox.GetComponent<MsgBoxGetButton>();
        Button Btn1 = getMsg.BtnArr[0];
        Button Btn2 = getMsg.BtnArr[1];
        
        // The UI text table is looked up once from the loaded text tables and cached for later
        // presses.
        if (GlobalValues.GameObjs.UITextTable == null)
        {
            GlobalValues.GameObjs.UITextTable = GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()];
        }

        //讀入訊息
        string temp = (thisBtnIndex - 1).ToString();
        // Index 0 is the auto-save slot and is shown as AUTO. Other slots show index - 1, so index
        // 3 reads 2.
        if (thisBtnIndex == 0)
        {
            temp = "AUTO";
        }

        GlobalFuncs.SetText(getMsg.MessageText.gameObject,
            string.Format(GlobalValues.GameObjs.UITextTable
                    .GetFieldTextForLanguage("LoadConfirm",
                        GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)),
                temp), false, true);

        if (Btn1 == null || Btn2 == null)
        {
            Debug.LogError("No Msg Load Button!!");
        }

        //開啟訊息
        UIView msgUIView = MsgBox.GetComponentInChildren<UIView>();
        MsgBox.SetActive(true);
        msgUIView.Show();

        //清空按鍵functins
        Btn1.onClick.RemoveAllListeners();
        // The message box is shared, so listeners from earlier presses are cleared here. Otherwise
        // confirming would also run the load actions of previously pressed slots.
        Btn2.onClick.RemoveAllListeners();
        //當按下msg關閉後,要關閉排版
        msgUIView.HideBehavior.OnFinished.Action = delegate(GameObject obj)
        {
            // Assigning Action replaces any earlier callback, so each hide deactivates the box
            // once and re-enables right-click.
            MsgBox.SetActive(false);
            GlobalValues.GameValues.isCouldRightClick = true;
        };

        //讀取檔案
        UnityAction action = delegate
        {
            //存入最後讀檔時的頁數
            GlobalValues.GameValues.LastTimeSavePanelPage = loadPanel.GetNowPage();
            GlobalValues.GameValues.IsSaveLoaded = false;
            GlobalFuncs.CheckToCloseWithReStasrt();

            GlobalValues.GameObjs.LoadPanelObjsDict[GlobalValues.GameObjs.LoadPanelObjsDict_ENUM.LoadAnimation].SetActive(true);

            string saveString = "";
            string saveIndex;
            // This uses the same mapping as the message text: BtnLoadIndex 0 reads
            // SaveFile/Save_auto and BtnLoadIndex 5 reads SaveFile/Save_4.
            saveIndex = (GlobalValues.GameValues.BtnLoadIndex - 1) + "";
            if (GlobalValues.GameValues.BtnLoadIndex == 0)
            {
                saveIndex = "auto";
            }

            saveString = DataManager.MyLoadFile("SaveFile/Save_" + saveIndex);

            PlayerData[] loadArr = null;
            DataManager.MySetValueFromSimpleJSON(typeof(PlayerData), ref loadArr, saveString);

            //讀基礎
            loadArr[0].Strength = loadArr[0].StrengthBase;
            loadArr[0].Drive = loadArr[0].DriveBase;
            loadArr[0].Performance = loadArr[0].PerformanceBase;
            loadArr[0].Calculation = loadArr[0].CalculationBase;
            loadArr[0].Armor = loadArr[0].ArmorBase;
            loadArr[0].Power = loadArr[0].PowerBase;
            loadArr[0].Digit = loadArr[0].DigitBase;
            loadArr[0].Tech = loadArr[0].TechBase;
            loadArr[0].ActionUnhide = loadArr[0].ActionUnhideBase;

            //讀入裝備數值並加入
            for (int i = 0; i < loadArr[0].EquipNowList.Count; i++)
            {
                // An equipped ID missing from the equipment table is reported to the system
                // message log and the error log. It is then replaced by a new EquipmentData so the
                // loop continues.
                EquipmentData equipmentData = Array.Find(GlobalValues.GameValues.EquipmentDataArr,
                    x => x.ID == loadArr[0].EquipNowList[i]);
                if (equipmentData == null)
                {
                    string errorMsg = "EquipmentData沒有這筆ID[" + loadArr[0].EquipNowList[i] + "]資料,可能是新舊資料的變動?";
                    GlobalFuncs.SystemMsgAddWords(errorMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(errorMsg);
                    equipmentData = new EquipmentData();
                }

                //瑕疵
                PlayerHasEquipItemUnit playerHasEquipmentData = Array.Find(loadArr[0].HasEquipmentList.ToArray(),
                    unit => unit.ID == loadArr[0].EquipNowList[i]);
                // The player's owned-equipment record supplies the Debuff level. When the ID is
                // not owned, the error is reported and a new record is used instead.
                if (playerHasEquipmentData == null)
                {
                    string errorMsg = "Save_" + saveIndex + "玩家記錄的裝備資料沒有這筆ID[" + loadArr[0].EquipNowList[i] +
                                      "]資料,可能是新舊資料的變動?";
                    GlobalFuncs.SystemMsgAddWords(errorMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(errorMsg);
                    playerHasEquipmentData = new PlayerHasEquipItemUnit();
                }


                // Only Strength, Drive, Performance and Calculation are scaled by 1 - debuff_rate
                // and rounded with Math.Round, which rounds halves to even. If debuff_rate were
                // 0.2, an item Strength of 7 would add round(5.6) = 6. The other stats are added
                // in full.
                float debuff_rate = GlobalValues.EQUIPMENT_PARAMETER.DEBUFF_RATE * playerHasEquipmentData.Debuff;
                loadArr[0].Strength += (int) Math.Round(equipmentData.Strength * (1 - debuff_rate));
                loadArr[0].Drive += (int) Math.Round(equipmentData.Drive * (1 - debuff_rate));
                loadArr[0].Performance += (int) Math.Round(equipmentData.Performance * (1 - debuff_rate));
                loadArr[0].Calculation += (int) Math.Round(equipmentData.Calculation * (1 - debuff_rate));
                loadArr[0].Armor += equipmentData.Armor;
                loadArr[0].Power += equipmentData.Power;
                loadArr[0].Digit += equipmentData.Digit;
                loadArr[0].Tech += equipmentData.Tech;
                loadArr[0].ActionUnhide += equipmentData.ActionUnhide;
            }

            //代換
            GlobalValues.GameValues.PlayerData = loadArr[0];
            GlobalValues.GameValues.PlayerData.Turns = GlobalValues.GameValues.PlayerData.Turns;

            //讀入遊玩時設定的難度相關參數
            GameInit.InitGame();

            GlobalValues.GameValues.IsSaveLoaded = true;
            
            //結束按鈕
            msgUIView.Hide();

            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting]
                .GetComponentInChildren<Toggle>().isOn = false;

            GlobalFuncs.ReturnMainPanel();

            // From the start menu, the load also removes the OPBlock and starts the in-game BGM.
            // It restores the setting button's visibility, alpha, scale and toggle, and hides both
            // the load panel's view and the start menu.
            if (isFromStartMenu)
            {
                msgUIView.Hide(true);
                
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.OPBlock].SetActive(false);

                GlobalFuncs.PlayAudio("BGM",
                    GlobalValues.GAME_PARAMETER.BGM_INGAME, false, .5f, .5f);
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting]
                    .SetActive(true);
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting]
                    .GetComponent<CanvasGroup>().alpha = 1;
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting]
                    .GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting]
                    .GetComponentInChildren<Toggle>().interactable = true;

                //將loadpanel整個關掉
                loadPanel.GetComponentInParent<UIView>().Hide(false);

                //關掉遊戲開始選單
                 GlobalValues.GameObjs.StartMenuObj.GetComponent<UIView>().Hide(false);

                GlobalValues.GameValues.IsAlbumMood = false;
                GlobalValues.GameValues.isGameStart = false;
            }
            else
            {
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting]
                    .SetActive(true);
                // In-game, the setting panel's own BtnSetting button is clicked through code,
                // which runs its listeners.
                GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnSetting]
                    .GetComponent<Button>().onClick.Invoke();
            }
        };
        // Yes runs the load. No only hides the box, which still triggers the hide callback set
        // above.
        Btn1.onClick.AddListener(action);

        UnityAction action3 = delegate { msgUIView.Hide(); };
        Btn2.onClick.AddListener(action3);
    }
}
