/// <summary>
/// Adds nothing of its own; it only inherits the objArr array.
/// </summary>
public class PlayerActionMenuBtnUnlockManager : GameObjParent
{

}
