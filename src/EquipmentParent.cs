/*
 * Base for slot-bound equipment: Equip swaps the ID in the EquipNowList slot picked by eqType,
 * removing the old item's effect with MINUS, then applying the new one with PLUS.
 */
using GlobalValues;
using static GlobalValues.GAME_PARAMETER;
using static GlobalFuncs;


public abstract class EquipmentParent : ItemForSetAttrInterface, ItemInterface
{
    protected EquipmentType_ENUM eqType;
    public string name { get; }
    public int ID { get; }
    /// <summary>
    /// Each read builds a new ItemSetAttr, so nothing it stores outlives one call.
    /// </summary>
    public ItemSetAttr setAttr { get { return new ItemSetAttr(); } }

    public virtual void Equip(PlayerData PlayerData, int itemID)
    {
        int oldID = GameValues.PlayerData.EquipNowList[(int)eqType];
        
        // Until GameValues.IsInitFinish is true, the previous item is not subtracted and only the
        // new one is applied.
        if (GameValues.IsInitFinish)
        {
            setAttr.SetItemAttr(PlayerData, ItemDataType_ENUM.EQUIPMENT_DATAS, oldID, GeneralValues.ValueSet_ENUM.MINUS);
            GameValues.PlayerData.EquipNowList[(int)eqType] = 0;
        }
        setAttr.SetItemAttr(PlayerData, ItemDataType_ENUM.EQUIPMENT_DATAS, itemID, GeneralValues.ValueSet_ENUM.PLUS);
        GameValues.PlayerData.EquipNowList[(int)eqType] = itemID;
        GlobalFuncs.ShowAllPlayerData();
    }
}
