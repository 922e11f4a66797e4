/*
 * Binds the chip add, remove and init strategies into UpdateItemAbstract's fields.
 */
using UnityEngine;

public class UpdatePlayerChip : UpdateItemAbstract
{
    public UpdatePlayerChip()
    {
        addItem = new AddPlayerChip();
        removeItem = new RemovePlayerChip();
        initBehaviour = new InitPlayerHasChipUnit();
    }
}
