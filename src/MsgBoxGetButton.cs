using TMPro;
using UnityEngine.UI;

/// <summary>
/// Sits on a message-box prefab and holds its parts: the answer buttons (0 = first answer,
/// 1 = second) and the message text.
/// </summary>
public class MsgBoxGetButton : MyMonoBehaviour
{
    public Button[] BtnArr;//訊息框的按鈕
    public TextMeshProUGUI MessageText;//訊息內容
}
