/*
 * Binds the job add, remove and init strategies into UpdateItemAbstract's fields.
 */
using UnityEngine;

public class UpdatePlayerJob : UpdateItemAbstract
{
    public UpdatePlayerJob()
    {
        addItem = new AddPlayerJob();
        removeItem = new RemovePlayerJob();
        initBehaviour = new InitPlayerHasJobUnit();
    }
}
