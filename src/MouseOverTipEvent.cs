/*
 * Shows a shared tip panel near the mouse with the text in content, and hides it on mouse exit or
 * when disabled. The tip's UIView is kept in a static field, so the static CancleTip can hide it
 * from other classes. Subclasses fill content before calling OnMouseEnter.
 */
using TMPro;
using UnityEngine;
using GlobalValues;
using Doozy.Engine.UI;
/// <summary>這個類別是"滑鼠指到能有Tip功能的case"時,傳入Tip文字</summary>
public class MouseOverTipEvent : MyMonoBehaviour
{
    protected Vector2 DeltaPos = new Vector2(0, 0);
    protected string content = "";
    /// <summary>
    /// This is static, so every instance's Awake overwrites it with the same Tip panel's UIView.
    /// </summary>
    private static UIView tipUIView;
    private TextMeshProUGUI tipTextMesh;
    protected RectTransform tipRectTra;
    public Vector3 SetTipDeltaPos = Vector3.zero;
    protected void Awake()
    {
        tipUIView = GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.Tip].GetComponentInChildren<UIView>();
        tipTextMesh = GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.Tip].GetComponentInChildren<TextMeshProUGUI>();
        tipRectTra = GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.Tip].GetComponent<RectTransform>();
        // SetTipDeltaPos is read only here, so changing it after Awake does not move the tip. Its
        // z is dropped.
        DeltaPos += (Vector2)SetTipDeltaPos;
    }
    public virtual void OnMouseEnter()
    {
        // When content is empty, no tip is shown.
        if (content != "")
        {
            GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.Tip].SetActive(true);
            GlobalFuncs.SetText(tipTextMesh.gameObject, content);
            // The tip position is the mouse position in UI space, plus the global offset, plus
            // this instance's offset.
            tipRectTra.anchoredPosition = GlobalFuncs.GetMousePositionInUI() + GlobalValues.TIP_PARAMETER.TIP_O_POSITION + DeltaPos;
            tipUIView.Show(false);
        }
    }
    public void OnMouseExit()
    {
        CancleTip();
    }
    public void OnDisable()
    {
        CancleTip();
    }
    public static void CancleTip()
    {
        if (tipUIView != null && tipUIView.gameObject.activeInHierarchy)
        {
            // The tip object is deactivated only after the hide animation finishes. Each call
            // replaces the callback rather than adding to it.
            tipUIView.HideBehavior.OnFinished.Action = gameObject => { GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.Tip].SetActive(false); };
            tipUIView.Hide(false);
        }
    }
}
