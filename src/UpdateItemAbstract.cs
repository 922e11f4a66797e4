/*
 * Splits item updates into three interfaces: building unit data, adding an item to PlayerData and
 * removing one. UpdateItemAbstract forwards each call to the implementation assigned to the
 * matching public field.
 */
using System.Collections.Generic;

public interface InitUnitInterface
{
    DataParent InitUnit(int ID, DataParent referenceData);
}

public interface AddItemInterface
{
    void Add(ref PlayerData playerData, int ID, bool isFirst, DataParent data);
}

public interface RemoveItemInterface
{
    void Remove(ref PlayerData playerData, int removeID);
}

public abstract class UpdateItemAbstract {

    /// <summary>
    /// All three must be assigned before use, or the matching forwarder throws
    /// NullReferenceException.
    /// </summary>
    public InitUnitInterface initBehaviour;
    public AddItemInterface addItem;
    public RemoveItemInterface removeItem;

    public DataParent InitUnit(int ID, DataParent referenceData = null)
    {
        return initBehaviour.InitUnit(ID, referenceData);
    }

    public void Add(ref PlayerData playerData ,int ID, bool isFirst = false, DataParent data = null)
    {         
        addItem.Add(ref playerData, ID, isFirst, data);
    }

    public void Remove(ref PlayerData playerData ,int removeID)
    {
        removeItem.Remove(ref playerData, removeID);
    }
}
