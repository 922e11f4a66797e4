/*
 * Toggles a Doozy UIView sort panel: it activates and shows the panel, or hides it and deactivates
 * its object once the hide finishes, while OnDisable stops any running show or hide.
 */
using UnityEngine;
using UnityEngine.UI;
using Doozy.Engine;
using Doozy.Engine.UI;

public class BtnShowOrHideSortPanel : BtnCtrlParent
{
    public UIView SortPanelUIView;
    public override void OnBtn()
    {
        if (SortPanelUIView.gameObject.activeInHierarchy)
        {
            SortPanelUIView.HideBehavior.OnFinished.Action = (GameObject obj) =>   {
                SortPanelUIView.gameObject.SetActive(false);
            };
            SortPanelUIView.Hide(false);
        }
        else
        {
            SortPanelUIView.gameObject.SetActive(true);
            SortPanelUIView.Show(false);
        }
    }

    private void OnDisable()
    {
        // Deactivates the panel directly so it does not stay half-animated.
        if (SortPanelUIView.IsShowing)
        {
            SortPanelUIView.StopAllCoroutines();
            SortPanelUIView.gameObject.SetActive(false);
        }
        if (SortPanelUIView.IsHiding)
        {
            SortPanelUIView.StopAllCoroutines();
            SortPanelUIView.gameObject.SetActive(false);
        }
    }
}
