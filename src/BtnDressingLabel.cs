/*
 * Marks the clicked label as selected by disabling its own Button and enabling the Button on every
 * other sibling under the same parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnDressingLabel : BtnCtrlParent
{
    public override void OnBtn()
    {
        int clildCount = CachedTransform().parent.childCount;
        for (int i = 0; i < clildCount; i++)
        {
            if (CachedTransform().GetSiblingIndex() == i)
            {
                CachedGameObject().GetComponent<Button>().interactable = false;
            }
            else
            {
                CachedTransform().parent.GetChild(i).gameObject.GetComponent<Button>().interactable = true;
            }
        }
    }
}
