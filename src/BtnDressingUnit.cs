/*
 * Handles a click on one equipment entry in a dressing list: it maps the button to an equipment
 * ID, records that ID as the last choice and as the worn item for its type, repaints the robot
 * surface and updates the list's button states. Start must run before OnBtn, because it caches the
 * equipment type and the controlling DressingPanel. The Execute button's state is decided before
 * the worn list is updated, so it reflects whether the new choices differ from what was worn
 * before the click.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static GlobalValues.GameObjs;

public class BtnDressingUnit : BtnCtrlParent
{


    BtnCommonFunc btnCommonFunc = new BtnCommonFunc();
    int thisBtnIndex;
    int pageBtnIndex;
    int thisEquipmentType;
    int thiseqID;
    EquipmentData thisEqIndexInData;
    GameObject thisEqTypeTextObj;
    DressingPanel ctrlPanel;
    public TMPro.TextMeshProUGUI Text;

    void Start()
    {
        // The equipment type is the grandparent's index among its siblings, and it must line up
        // with the child order under the DressingPanel container used on the next line.
        thisEquipmentType = CachedTransform().parent.parent.GetSiblingIndex();
        ctrlPanel = DressingObjsDict[DressingObjsDict_ENUM.DressingPanel].transform.GetChild(thisEquipmentType).gameObject.GetComponent<DressingPanel>();
        if (ctrlPanel.is_custom && ctrlPanel.is_page)
        {
            // This button's slot among the panel's reused page units, or -1 if it is not one of
            // them.
            pageBtnIndex = System.Array.IndexOf(ctrlPanel.custom_create_units, CachedGameObject());
        }
    }

    public override void OnBtn()
    {
        // Entries labelled "????" are ignored; DressingPanel uses that label for equipment the
        // player can't access.
        if (Text.text != "????")
        {
            if (ctrlPanel.is_custom && ctrlPanel.is_page)
            {
                // Turns a page slot into an index in the full list: with 6 units per page, slot 2
                // on page 3 gives 2 + 6 * (3 - 1) = 14.
                thisBtnIndex = pageBtnIndex + (ctrlPanel.custom_create_units.Length * (ctrlPanel.GetNowPage() - 1));
            }
            else
            {
                thisBtnIndex = CachedTransform().GetSiblingIndex();
            }
            // Maps the list index to an equipment ID through the owned equipment list for this
            // type.
            thiseqID = GlobalValues.GameValues.HasEquipmentWithTypeList[thisEquipmentType][thisBtnIndex];
            thisEqIndexInData = System.Array.Find(GlobalValues.GameValues.EquipmentDataArr, x => x.ID == thiseqID);

            thisEqTypeTextObj = EquipmentPanelObjsDict[EquipmentPanelObjsDict_ENUM.EquipmentRobotBody].transform.GetChild(thisEquipmentType).gameObject;
            GlobalValues.GameValues.EquipmentPanelLastChooseIDList[thisEquipmentType] = thiseqID;

            // isEquipSame compares every type's last choice with EquipNowList, which still holds
            // the pre-click items here.
            if (!isEquipSame())
            {
                EquipmentPanelObjsDict[EquipmentPanelObjsDict_ENUM.EquipmentBtnExecute].GetComponent<Button>().interactable = true;
            }
            else
            {
                EquipmentPanelObjsDict[EquipmentPanelObjsDict_ENUM.EquipmentBtnExecute].GetComponent<Button>().interactable = false;
            }
            if (ctrlPanel.is_custom && ctrlPanel.is_page)
            {
                // Paged mode passes the unit array, this unit's slot, the current page and the
                // total owned count, so Toggle can pick the selected unit across pages.
                btnCommonFunc.Toggle(ctrlPanel.custom_create_units, System.Array.IndexOf(ctrlPanel.custom_create_units, CachedGameObject()), ctrlPanel.GetNowPage(), GlobalValues.GameValues.HasEquipmentWithTypeList[thisEquipmentType].Count);
            }
            else
            {
                btnCommonFunc.Toggle(CachedGameObject(), CachedTransform());
            }


            GlobalFuncs.EquipSurface(thiseqID);
            GlobalValues.GameValues.PlayerData.EquipNowList[thisEquipmentType] = thiseqID;


            // The bug check runs only while the bug value is below the first bug entry's Max; the
            // BODY choice is passed as both the first and second argument.
            if (GlobalValues.GameValues.PlayerData.Bugs < GlobalValues.GameValues.EquipBugDataArr[0].Max)
            {
                GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.EquipmentPanelLastChooseIDList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.BODY],
                 GlobalValues.GameValues.EquipmentPanelLastChooseIDList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.HEAD],
                 GlobalValues.GameValues.EquipmentPanelLastChooseIDList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.BODY],
                  GlobalValues.GameValues.EquipmentPanelLastChooseIDList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.LIMBS]);
            }
        }


    }

    /// <summary>
    /// Returns true only when every type's last chosen ID equals the worn ID; the first mismatch
    /// ends the loop. EquipNowList is indexed up to the chosen list's count, so it must be at least
    /// that long.
    /// </summary>
    private bool isEquipSame()
    {
        bool is_same = true;
        for (int num = 0, maxnum = GlobalValues.GameValues.EquipmentPanelLastChooseIDList.Count; num < maxnum; num++)
        {
            if (GlobalValues.GameValues.EquipmentPanelLastChooseIDList[num] != GlobalValues.GameValues.PlayerData.EquipNowList[num])
            {
                is_same = false;
                break;
            }
        }

        return is_same;
    }
}
