/*
 * Binds the invention action to InventDoExecute.
 */
using UnityEngine;

public class InventExecute : PlayerActionExecuteAbstract
{
    public InventExecute()
    {
        this.playerActionDoExecute = new InventDoExecute();
    }
}
