/*
 * Lets other code fire this object's Button click handlers or Toggle change handlers by calling
 * onBtn.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForDragToExecuteClicking : MyMonoBehaviour
{
    [Tooltip("提供相同風格的介面按鈕自動執行Button的onClick")]
    public Button thisBtn;
    [Tooltip("提供相同風格的介面按鈕自動執行Toggle的onValueChanged")]
    public Toggle thisToggle;

    protected void Awake()
    {
        // Awake overwrites any inspector values with the components found on this same object.
        thisBtn = this.CachedGameObject().GetComponent<Button>();
        thisToggle = this.CachedGameObject().GetComponent<Toggle>();
        if (thisBtn==null && thisToggle==null)
        {
            Debug.LogError("this object must has Button or Toggle component");
        }

    }

    public void onBtn()
    {
        if (thisBtn!=null)
        {
            thisBtn.onClick.Invoke();
        }
        if (thisToggle!=null)
        {
            // Reports the current isOn without changing it. When both components exist, both sets
            // of handlers run.
            bool temp = thisToggle.isOn;
            thisToggle.onValueChanged.Invoke(temp);        
        }
    }
}
