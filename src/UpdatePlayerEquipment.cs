/*
 * Binds the equipment add, remove and init strategies into UpdateItemAbstract's fields.
 */
using UnityEngine;

public class UpdatePlayerEquipment : UpdateItemAbstract
{
    public UpdatePlayerEquipment()
    {
        addItem = new AddPlayerEquipment();
        removeItem = new RemovePlayerEquipment();
        initBehaviour = new InitPlayerHasEquipmentUnit();
    }
}
