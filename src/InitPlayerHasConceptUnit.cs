/*
 * Concepts need no setup, so the given data is returned unchanged.
 */
using UnityEngine;

public class InitPlayerHasConceptUnit : InitUnitInterface
{
    public DataParent InitUnit(int ID, DataParent data = null)
    {
        return data;
    }
}
