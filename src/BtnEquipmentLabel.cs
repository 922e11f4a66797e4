/*
 * Handles one type tab on the equipment screen. Clicking it disables its own button, enables its
 * siblings and, for an equipment tab, records the tab as the chosen kind and shows that kind's
 * pending item info. Unless dressing is in progress, it switches the right-hand side between the
 * equipment panel and the chip panel. The outgoing panel is deactivated only when its hide
 * animation finishes.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using GlobalValues;
using static GlobalValues.GAME_PARAMETER;
using static GlobalValues.SETTING_PARAMETER;
using static GlobalValues.SYSTEM_PARAMETER;
using static GlobalValues.GeneralValues;
using Doozy.Engine.UI;
using UnityEngine.UI;


public class BtnEquipmentLabel : BtnCtrlParent
{


    public GameObject PanelRightEquipment;
    public GameObject PanelRightChip;
    private UIView PanelRightEquipmentUIView;
    private UIView PanelRightChipUIView;

    public Button btn;

    void Awake()
    {
        // The views are cached only when both panels are assigned.
        if (PanelRightEquipment!= null && PanelRightChip!= null)
        {
            PanelRightEquipmentUIView = PanelRightEquipment.GetComponent<UIView>();
            PanelRightChipUIView = PanelRightChip.GetComponent<UIView>();


        }

    }


    /// <summary>
    /// Decides whether this tab shows equipment info and the equipment panel, or the chip panel.
    /// </summary>
    public bool IsEquipment = true;

    public override void OnBtn()
    {
        GlobalValues.GameValues.isFirstInEquipPanel = false;
        for (int i = 0; i < CachedTransform().parent.childCount; i++)
        {
            // Only the clicked tab becomes non-interactable, so exactly one tab in the group looks
            // selected.
            if (CachedTransform().GetSiblingIndex() == i)
            {
                CachedGameObject().GetComponent<Button>().interactable = false;
                if (IsEquipment)
                {
                    // The tab's sibling index is used as the equipment kind, so tab order has to
                    // match the order of the pending ID list.
                    GlobalValues.GameValues.EquipmentPanelLastChosenKind = i;

                    var tmpID = GlobalValues.GameValues.EquipmentPanelLastChooseIDList[GlobalValues.GameValues.EquipmentPanelLastChosenKind];
                    var arr = GlobalValues.GameValues.EquipmentDataArr;
                    // Shows the data for the pending choice of this kind, not the worn item.
                    GlobalFuncs.showAllVarValue((EquipmentData)GlobalFuncs.IDFindData(tmpID, arr, true), GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentInfo], false);

                }
            }
            else
            {
                CachedTransform().parent.GetChild(i).gameObject.GetComponent<Button>().interactable = true;
            }




        }


        if (GlobalValues.GameValues.IsDressing == false)
        {
            if (IsEquipment)
            {
                // Panels are swapped only when the other panel is active. Clicking the tab of the
                // panel already showing changes nothing here.
                if (PanelRightChip.activeInHierarchy)
                {
                    // The chip panel is deactivated after its hide animation ends rather than
                    // right away, so the animation can play.
                    PanelRightChipUIView.HideBehavior.OnFinished.Action = o =>
                    {
                        PanelRightChip.SetActive(false);
                        return;
                    };
                    PanelRightChipUIView.Hide();
                    PanelRightEquipment.SetActive(true);
                    PanelRightEquipmentUIView.Show();
                    
                }

            }
            else
            {
                if (PanelRightEquipment.activeInHierarchy)
                {

                    // Same swap in the other direction: the equipment panel is deactivated once
                    // its hide finishes, and the chip panel is shown.
                    PanelRightEquipmentUIView.HideBehavior.OnFinished.Action = o =>
                    {
                        PanelRightEquipment.SetActive(false);
                        return;
                    };
                    PanelRightEquipmentUIView.Hide();

                    PanelRightChip.SetActive(true);
                    PanelRightChipUIView.Show();


                }

            }

        }


    }




}
