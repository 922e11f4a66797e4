/*
 * Binds equipment to the BODY slot; Equip runs the shared slot-swap logic from EquipmentParent.
 */
using GlobalValues;
using static GlobalValues.GAME_PARAMETER;
public class BodyEquipment : EquipmentParent
{
    public BodyEquipment()
    {
        eqType = EquipmentType_ENUM.BODY;
    }

    public override void Equip(PlayerData PlayerData, int itemID)
    {
        base.Equip(PlayerData, itemID);
    }
}
