/*
 * Handles one sort-option button on the equipment screen. A click stores the option's enum name as
 * the player's EquipmentSortType. If the list panel is active, every active equipment tab goes
 * back to page 1 and rebuilds. A button is non-interactable while its option is the current one,
 * but this is only recomputed when the button is enabled.
 */
using UnityEngine;
using GlobalValues;
using UnityEngine.UI;
using static GlobalValues.GAME_PARAMETER;
using static GlobalValues.SETTING_PARAMETER;
using static GlobalValues.SYSTEM_PARAMETER;
using static GlobalValues.GeneralValues;
using UnityEngine.UI.Extensions;
using UnityEngine.EventSystems;

public class BtnEquipmentSort : BtnCtrlParent
{

    public GlobalValues.EQUIPMENT_PARAMETER.SORT_TYPE_ENUM SortType;
    public Button Btn;

    string typeStr;
    private void Awake()
    {
        // The enum name is cached once and compared as a string with the saved sort type.
        typeStr = SortType.ToString();
    }

    public override void OnBtn()
    {
        GlobalValues.GameValues.PlayerData.EquipmentSortType = typeStr;

        if (GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentListPanel].activeInHierarchy)
        {
            for (int i = 0; i < GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentListPanel].transform.childCount; i++)
            {
                if (GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentListPanel].transform.GetChild(i).gameObject.activeInHierarchy)
                {
                    EquipmentPanel script = GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentListPanel].transform.GetChild(i).GetComponent<EquipmentPanel>();
                    // The page is reset before updateNewData so the re-sorted list opens on its
                    // first page.
                    script.pageNowNumber = 1;
                    script.updateNewData();
                }

            }
        }





    }

    private void OnEnable()
    {

        // The button for the active sort option cannot be clicked again.
        if (typeStr == GlobalValues.GameValues.PlayerData.EquipmentSortType)
        {
            Btn.interactable = false;
            return;
        }

        Btn.interactable = true;


    }

    private void OnDisable()
    {
        // Each disable leaves the button non-interactable until OnEnable sets it again.
        Btn.interactable = false;
    }

}
