/*
 * Loads the save slot chosen in GameValues.BtnLoadIndex into GameValues.PlayerData and restores
 * the system message text from GameValues.SaveFileJSONNodeArr. It then posts a load-complete
 * message, shows the player data and reinitialises the game before hiding the load panel.
 */
using UnityEngine;
using UnityEngine.UI;
using GlobalValues;
using static GlobalValues.GameObjs;
using static GlobalValues.SYSTEM_PARAMETER;

public class BtnLoadExecute : BtnCtrlParent
{
    public override void OnBtn()
    {
        //讀取存檔並存進GameValues內
        PlayerData[] playerData = null;
        DataManager.MySetValueFromSimpleJSON(typeof(PlayerData), ref playerData, DataManager.ReadFromFile("SaveFile/Save_" + GameValues.BtnLoadIndex + ".json", true));

        // Only the first record parsed from the save file becomes the active player data.
        GameValues.PlayerData = playerData[0];

        //讀取你在系統訊息區打的字
        SystemMsgScrollViewObj.GetComponent<ScrollRect>().content.gameObject.GetComponent<Text>().text = GameValues.SaveFileJSONNodeArr[GameValues.BtnLoadIndex]["SystemStr"];

        GlobalFuncs.SystemMsgAddWords("<i><color='#00ff00'>讀檔完畢</color></i>", SYSYEM_MSG_ENUM.NOTHING);

        GlobalFuncs.ShowAllPlayerData();
        // Game initialisation runs after PlayerData has been replaced, so it works on the loaded
        // values.
        GameInit.InitGame();
        //關掉讀檔視窗
        LoadPanelObjsDict[LoadPanelObjsDict_ENUM.LoadPanel].SetActive(false);
    }
}
