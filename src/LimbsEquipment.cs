/*
 * Binds equipment to the LIMBS slot; Equip runs the shared slot-swap logic from EquipmentParent.
 */
using GlobalValues;
using static GlobalValues.GAME_PARAMETER;
public class LimbsEquipment : EquipmentParent
{
    public LimbsEquipment()
    {
        eqType = EquipmentType_ENUM.LIMBS;
    }

    public override void Equip(PlayerData PlayerData, int itemID)
    {
        base.Equip(PlayerData, itemID);
    }

}
