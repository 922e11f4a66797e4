/*
 * Binds the concept add, remove and init strategies into UpdateItemAbstract's fields.
 */
using UnityEngine;

public class UpdatePlayerConcept : UpdateItemAbstract
{
    public UpdatePlayerConcept()
    {
        addItem = new AddPlayerConcept();
        removeItem = new RemovePlayerConcept();
        initBehaviour = new InitPlayerHasConceptUnit();
    }
}
