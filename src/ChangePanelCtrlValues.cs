using UnityEngine;

/// <summary>
/// 換頁按鈕的設定值: 按下後要帶的資料、要關閉的Panel、要打開的Panel。
/// CreateListParent passes the three fields to each created unit's addListener.
/// </summary>
[System.Serializable]
public class ChangePanelCtrlValues
{
    public string want_data;//要帶給下一個Panel的資料
    public GameObject panel_dis;//按下後關閉的Panel
    public GameObject panel_act;//按下後打開的Panel
}
