/// <summary>
/// 訊息框按鈕的設定值。CreateListParent passes the whole object, after the ChangePanelCtrlValues
/// fields, to each created unit's addListener when the list's buttons open a message box.
/// </summary>
[System.Serializable]
public class MsgBoxCtrlValues
{
}
