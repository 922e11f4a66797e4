/*
 * Marks the equipment slot as HEAD; equipping uses the inherited slot-swap logic.
 */
using GlobalValues;
using static GlobalValues.GAME_PARAMETER;
public class HeadEquipment : EquipmentParent
{
    public HeadEquipment()
    {
        eqType = EquipmentType_ENUM.HEAD;
    }
    public void Equip2(PlayerData PlayerData, int itemID)
    {

    }
}
