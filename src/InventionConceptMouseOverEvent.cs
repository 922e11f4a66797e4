/*
 * Shows the tooltip for one concept slot on the invention panel, using the description stored at
 * the slot's sibling index.
 */
using Doozy.Engine.UI;
using UnityEngine;

public class InventionConceptMouseOverEvent : MouseOverTipEvent
{
    private int index;

    private UIView PanelUIView;

    void Start()
    {
        index = this.CachedTransform().GetSiblingIndex();

        PanelUIView = GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionPanel].GetComponent<UIView>();
    }

    public override void OnMouseEnter()
    {
        // The tooltip appears only when the panel is neither hiding, hidden nor still showing. The
        // index is checked because slots past the filled entries have no description.
        if (!(PanelUIView.IsHiding) && !(PanelUIView.IsHidden) && !(PanelUIView.IsShowing))
        {
            if (GlobalValues.GameValues.InventionConceptDesList.Count > index)
            {
                content = GlobalValues.GameValues.InventionConceptDesList[index];

                base.OnMouseEnter();
            }
        }
    }
}
