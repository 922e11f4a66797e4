/*
 * Runs one equipped-chip slot button. The button's sibling index is its slot number. Slots at or
 * past PlayerData.ChipMax are shown locked. Open slots find the chip in HasChipList whose
 * InsertIndex matches the slot and show its localized name and Ammo. Clicking a filled slot
 * unequips it: the slot is cleared, the matching unit on ChipPanel's current page becomes
 * clickable again, and the panel's execute button is re-evaluated.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class BtnUsedChipUnit : BtnCtrlParent
{
    /// <summary>
    /// Index into PlayerData.HasChipList of the chip shown here, or -1 when the slot is empty or
    /// locked; ChipPanel reads it to disable list units that are already in a slot.
    /// </summary>
    [HideInInspector]
    public int PlayerDataChipIndex = -1;

    public TextMeshProUGUI NameText;
    public TextMeshProUGUI LeftTimeText;
    public Animator animeCtrl, unLockAnimeCtrl;

    /// <summary>
    /// Slot number, taken from the sibling index and compared with each chip's InsertIndex and with
    /// ChipMax.
    /// </summary>
    int thisIndex;
    Button thisBtn;
    /// <summary>
    /// When set, the next UpdateData on an open slot plays OpenLock and returns without loading
    /// chip data; the flag is cleared, so only that one call is affected.
    /// </summary>
    public bool isStartUnlcokAnime=false;
    void Awake() {
        thisIndex = CachedTransform().GetSiblingIndex();
        thisBtn = CachedTransform().GetComponent<Button>();
    }
    void OnEnable()
    {
        // The refresh is handed to GlobalFuncs.RunMyCoroutine with 0.01 instead of running inline.
        // Locked slots are always reset, but open slots reload only while IsFirstInitUsedChipPanel
        // is set, and OnBtn and ChipPanel page changes clear that flag.
        GlobalFuncs.RunMyCoroutine(CachedGameObject(),
            ()=> {
                thisIndex = CachedTransform().GetSiblingIndex();
                thisBtn = CachedTransform().GetComponent<Button>();
                // Example: with ChipMax 3, children at sibling index 0, 1 and 2 are open and index
                // 3 onward are locked.
                if (thisIndex >= GlobalValues.GameValues.PlayerData.ChipMax)
                {
                    thisBtn.interactable = false;
                    unLockAnimeCtrl.Play("Normal");
                    GlobalFuncs.SetText(NameText.gameObject, "", false, true);
                    GlobalFuncs.SetText(LeftTimeText.gameObject, "", false, true);
                    PlayerDataChipIndex = -1;
                    if (CachedGameObject().activeInHierarchy)
                    {
                        animeCtrl.Play("ChipDataOut");
                    }
                    return;
                }
                else {
                    //第一次要初始化
                    if (GlobalValues.GameValues.IsFirstInitUsedChipPanel)
                    {
                        UpdateData();
                    }
                    return;
                }
            },0.01f);
    }
    /// <summary>
    /// Rebuilds the slot from PlayerData: locked slots are cleared, and open slots show the first
    /// chip whose InsertIndex equals this slot with ChipDataIn, or ChipDataOut when none matches.
    /// </summary>
    public void UpdateData() {
        thisIndex = CachedTransform().GetSiblingIndex();
        thisBtn = CachedTransform().GetComponent<Button>();
        if (thisIndex >= GlobalValues.GameValues.PlayerData.ChipMax)
        {
            thisBtn.interactable = false;
            if (CachedGameObject().activeInHierarchy)
            {
                unLockAnimeCtrl.Play("Normal");
            }
            GlobalFuncs.SetText(NameText.gameObject, "", false, true);
            GlobalFuncs.SetText(LeftTimeText.gameObject, "", false, true);
            PlayerDataChipIndex = -1;
            if (CachedGameObject().activeInHierarchy)
            {
                animeCtrl.Play("ChipDataOut");
            }
            return;
        }
        else
        {
            // Reset first, so a slot whose chip was removed ends up empty when no match is found
            // below.
            PlayerDataChipIndex = -1 ;
            if(isStartUnlcokAnime)
            {
                if (CachedGameObject().activeInHierarchy)
                {
                    unLockAnimeCtrl.Play("OpenLock");
                }
                isStartUnlcokAnime = false;
                return;
            }

            thisBtn.interactable = true;
            // With an empty HasChipList the loop never runs, and the else branch below clears the
            // slot.
            for (int i = 0; i < GlobalValues.GameValues.PlayerData.HasChipList.Count; i++)
            {
                if (GlobalValues.GameValues.PlayerData.HasChipList[i].InsertIndex == thisIndex)
                {

                    PlayerDataChipIndex = i;
                    break;
                }
                if (i == GlobalValues.GameValues.PlayerData.HasChipList.Count - 1)
                {
                    GlobalFuncs.SetText(NameText.gameObject, "", false, true);
                    GlobalFuncs.SetText(LeftTimeText.gameObject, "", false, true);
                    PlayerDataChipIndex = -1;
                    if (CachedGameObject().activeInHierarchy)
                    {
                        animeCtrl.Play("ChipDataOut");
                    }
                }
            }
            if (PlayerDataChipIndex >= 0)
            {
                PlayerHasChipUnit thisUnit = null;
                // On a failed lookup the error goes to the system messages and the console,
                // thisUnit stays null, and the texts are left as they were.
                try
                {
                    thisUnit = GlobalValues.GameValues.PlayerData.HasChipList[PlayerDataChipIndex];
                }
                catch (System.Exception e)
                {
                    string errStr = e.ToString() + "要存取PlayerData的HasChipList並沒有[" + PlayerDataChipIndex.ToString() + "]index值";
                    GlobalFuncs.SystemMsgAddWords(errStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(errStr);
                }
                if (thisUnit != null)
                {
                    int unitID = thisUnit.ID;
                    // Name key is the chip ID plus "_name", e.g. ID 12 reads "12_name" from the
                    // "chipinfo" table in the language set in settings.
                    string str = GlobalValues.GameObjs.TextTableResLoadDic["ChipInfo".ToLower()].GetFieldTextForLanguage(unitID.ToString() + "_name", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));

                    GlobalFuncs.SetText(NameText.gameObject, str, false, true);
                    GlobalFuncs.SetText(LeftTimeText.gameObject, thisUnit.Ammo.ToString(), false, true);
                    if (CachedGameObject().activeInHierarchy)
                    {
                        animeCtrl.Play("ChipDataIn");
                    }
                }
            }
            else
            {
                GlobalFuncs.SetText(NameText.gameObject, "", false, true);
                GlobalFuncs.SetText(LeftTimeText.gameObject, "", false, true);
                if (CachedGameObject().activeInHierarchy)
                {
                    animeCtrl.Play("ChipDataOut");
                }
            }
        }
    }
    /// <summary>
    /// Unequips this slot's chip; an empty or locked slot does nothing.
    /// </summary>
    public override void OnBtn()
    {

        if (PlayerDataChipIndex >= 0)
        {
            // Clearing this flag makes later OnEnable calls skip reloading. It also makes
            // ChipPanel judge slotted chips from the slots' PlayerDataChipIndex values instead of
            // saved InsertIndex values.
            GlobalValues.GameValues.IsFirstInitUsedChipPanel = false;
            int index = PlayerDataChipIndex;

            PlayerHasChipUnit thisUnit = null;
            try
            {
                thisUnit = GlobalValues.GameValues.PlayerData.HasChipList[index];
            }
            catch (System.Exception e)
            {
                string errStr = e.ToString() + "要存取PlayerData的HasChipList並沒有[" + index.ToString() + "]index值";
                GlobalFuncs.SystemMsgAddWords(errStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(errStr);
            }

            if (thisUnit != null)
            {
                //卸裝
                LeftTimeText.text = "";
                NameText.text = "";
                if (CachedGameObject().activeInHierarchy)
                {
                    animeCtrl.Play("ChipDataOut");
                }

                ChipPanel chipPanel = GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.ChipPanel].GetComponent<ChipPanel>();
                for (int i = 0; i < chipPanel.custom_create_units.Length; i++)
                {
                    BtnChipUnit chipUnit = chipPanel.custom_create_units[i].GetComponent<BtnChipUnit>();
                    Button ScrollViewUnitBtn = chipPanel.custom_create_units[i].GetComponent<Button>();
                    // Maps a page-local unit to its HasChipList index: with 4 units per page on
                    // page 2, unit i=1 is 1+4*1 = 5.
                    if ((i+chipPanel.custom_create_units.Length*(chipPanel.GetNowPage()-1)) == PlayerDataChipIndex)
                    {
                        ScrollViewUnitBtn.interactable = true;
                    }
                }
            }
            // Cleared before the check below, so that check runs with this slot already empty.
            PlayerDataChipIndex = -1;



            //設定執行按鈕狀態
            bool interactable = false;
            // The execute button stays disabled only when both isEquipSame and IsSameChip return
            // true.
            if (!BtnEquipmentUnit.isEquipSame() || !BtnChipUnit.IsSameChip())
            {
                interactable = true;
            }
            GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentBtnExecute].GetComponent<Button>().interactable = interactable;
        }
    }
}
