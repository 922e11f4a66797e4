/*
 * Returns a new job unit that holds only the ID parameter.
 */
using UnityEngine;

public class InitPlayerHasJobUnit : InitUnitInterface
{
    public DataParent InitUnit(int ID, DataParent data = null)
    {
        return new PlayerHasJobUnit()
        {
            ID = ID
        };
    }
}
